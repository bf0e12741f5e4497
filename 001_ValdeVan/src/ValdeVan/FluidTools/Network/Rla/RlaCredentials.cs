/*
 * Holds the identity and group credentials used for the login request and persists them per
 * Windows user under a registry path. LoadCredentials reads a stable user GUID, creating it once,
 * and the RSA-encrypted group name and password. SaveCredentials writes them back. The static
 * HasCredentials and DeleteCredentials check for or remove the stored value. Encryption uses a
 * persisted key in a named CSP key container. Registry and crypto errors are swallowed throughout,
 * leaving values unset instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ValdeVan.FluidTools.Network.Rla
{
    /// <summary>
    /// This class contains the credentials in order to login on the license server.
    /// </summary>
    public class RlaCredentials
    {

        /// <summary>
        /// Both RSAEncrypt and RSADecrypt open this container, so they share one persisted key
        /// pair; stored values decrypt only with that same key.
        /// </summary>
        private const string RSAContainerStr = "FluidTools";
        private const string RegKeyName = "RlaCredentials";

        /// <summary>
        /// User Id (a Guid)
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Group name
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public string GroupPassword { get; set; }

        public string UserName { get; set; } = "FluidX";


        public string Language { get; set; }
        public string TimeZoneId { get; set; }
        public int ProcessId { get; set; }

        public bool RememberCredentials { get; set; }


        /// <summary>
        /// Empty Constructor
        /// </summary>
        public RlaCredentials()
        {
            // A random id for this instance; LoadCredentials replaces it with the id stored in the
            // registry so it stays the same across runs.
            UserId = Guid.NewGuid().ToString();
            ProcessId = Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Name and password are cleared first, so a missing, unreadable or malformed value leaves
        /// them null instead of keeping earlier values. The decrypted text must split on tabs into
        /// exactly two parts, name and password. Text with a second tab, for example, gives three
        /// parts and is ignored.
        /// </summary>
        public void LoadCredentials(string registryPath)
        {
            GroupName = null;
            GroupPassword = null;

            UserId = LoadOrCreateUserIdFromRegistry(registryPath);

            // load credentials (if available)
            try
            {
                var ret = Registry.CurrentUser.OpenSubKey(registryPath);
                if (ret != null)
                {
                    try
                    {
                        var enc = ((byte[])ret.GetValue(RlaCredentials.RegKeyName));
                        if (enc != null)
                        {
                            // RSADecrypt returns null on failure; Split then throws, and the inner
                            // catch resets both values to null.
                            var dec = RSADecrypt(enc).Split('\t');
                            if (dec.Length == 2)
                            {
                                GroupName = dec[0];
                                GroupPassword = dec[1];
                            }
                        }
                    }
                    catch
                    {
                        GroupName = null;
                        GroupPassword = null;
                    }

                    ret.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the key if it is absent, then stores name, tab, password encrypted. Null values
        /// concatenate as empty text: two nulls store just a tab, which loads back as two empty
        /// strings. If encryption returns null, SetValue throws, the exception is swallowed, and
        /// nothing is written.
        /// </summary>
        public void SaveCredentials(string registryPath)
        {
            try
            {
                RegistryKey ret = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (ret == null)
                {
                    Registry.CurrentUser.CreateSubKey(registryPath);
                    ret = Registry.CurrentUser.OpenSubKey(registryPath, true);
                }

                if (ret != null)
                {
                    ret.SetValue(RlaCredentials.RegKeyName, RSAEncrypt(GroupName + "\t" + GroupPassword));
                    ret.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// DeleteValue throws when the value is missing; that is swallowed, so deleting twice does
        /// no harm.
        /// </summary>
        public static void DeleteCredentials(string registryPath)
        {
            try
            {
                var ret = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (ret != null)
                {
                    ret.DeleteValue(RlaCredentials.RegKeyName);
                    ret.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only checks that a binary value exists and does not decrypt it, so an unreadable value
        /// still counts. A non-binary value makes the cast throw, which yields false.
        /// </summary>
        public static bool HasCredentials(string registryPath)
        {
            try
            {
                var ret = Registry.CurrentUser.OpenSubKey(registryPath);
                if (ret != null)
                {
                    var ret2 = ((byte[])ret.GetValue(RlaCredentials.RegKeyName)) != null;
                    ret.Close();
                    return ret2;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        #region private methods

        /// <summary>
        /// Unicode encoding uses two bytes per character. PKCS#1 v1.5 padding (fOAEP false) limits
        /// the input to the key size minus 11 bytes. Any failure returns null.
        /// </summary>
        private byte[] RSAEncrypt(string data)
        {
            try
            {
                var cspEntry = new CspParameters {KeyContainerName = RSAContainerStr};
                var encryptor = new RSACryptoServiceProvider(cspEntry) {PersistKeyInCsp = true};
                encryptor.ExportParameters(true);
                var dataBytes = Encoding.Unicode.GetBytes(data);
                return encryptor.Encrypt(dataBytes, false);
            }
            catch (Exception)
            {
            }

            return null;
        }

        private string RSADecrypt(byte[] encryptedData)
        {
            try
            {
                var cspEntry = new CspParameters {KeyContainerName = RSAContainerStr};
                var encryptor = new RSACryptoServiceProvider(cspEntry) { PersistKeyInCsp = true };
                encryptor.ExportParameters(true);
                var dataBytes = encryptor.Decrypt(encryptedData, false);
                return Encoding.Unicode.GetString(dataBytes);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Loads or creates a Guid and saves it to registry.
        /// </summary>
        /// <returns>A valid guid.</returns>
        private string LoadOrCreateUserIdFromRegistry(string registryPath)
        {
            try
            {
                // CreateSubKey opens the key if it exists or creates it, writable. A stored
                // non-empty string GUID is reused; otherwise a new one is saved. If the registry
                // cannot be used, an unsaved GUID is returned, so the id changes on every run.
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(registryPath, true))
                {
                    if (regKey == null)
                    {
                        throw new InvalidOperationException($"Failed to access registry key: {registryPath}");
                    }

                    if (regKey.GetValue("GUID") is string tryGetGuid && !string.IsNullOrEmpty(tryGetGuid))
                    {
                        return tryGetGuid;
                    }
                    else
                    {
                        string newGuid = Guid.NewGuid().ToString();
                        regKey.SetValue("GUID", newGuid);
                        return newGuid;
                    }
                }
            }
            catch (Exception)
            {
            }

            return Guid.NewGuid().ToString();
        }
        #endregion
    }
}
