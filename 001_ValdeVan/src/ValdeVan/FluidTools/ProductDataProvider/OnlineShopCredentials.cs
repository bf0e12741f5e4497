using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ValdeVan.FluidTools.ProductDataProvider
{
    /// <summary>
    /// User name and password of an online shop account, remembered encrypted in the registry
    /// under the given key.
    /// </summary>
    public class OnlineShopCredentials
    {
        private const string RSAContainerStr = "FluidTools";
        private const string RegValueName = "OnlineShopCredentials";

        public string Username { get; set; }
        public string Password { get; set; }
        public bool RememberCredentials { get; set; }

        public OnlineShopCredentials()
        {
        }

        public OnlineShopCredentials(string username, string password, bool rememberCredentials)
        {
            Username = username;
            Password = password;
            RememberCredentials = rememberCredentials;
        }

        /// <summary>
        /// Stored credentials are remembered ones; without any, the fields stay empty.
        /// </summary>
        public void LoadCredentials(string registryPath)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
                {
                    byte[] encrypted = key?.GetValue(RegValueName) as byte[];
                    if (encrypted != null)
                    {
                        var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = RSAContainerStr }) { PersistKeyInCsp = true };
                        string[] parts = Encoding.Unicode.GetString(rsa.Decrypt(encrypted, false)).Split('\t');
                        if (parts.Length == 2)
                        {
                            Username = parts[0];
                            Password = parts[1];
                            RememberCredentials = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void DeleteCredentials(string registryPath)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath, true))
                {
                    key?.DeleteValue(RegValueName, false);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
