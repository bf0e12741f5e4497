using System;
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using EvleNia;

namespace VellaZo.EvviVan.Network
{
    /// <summary>
    /// Default implementation of <see cref="INetworkCredentialManager"/> interface.
    /// It creates a credential dialog to ask user for Proxy credentials.
    /// It also saves the credentials in Windows Registry under HKEY_CURRENT_USER\{registryPath}
    /// in the value Proxy.
    /// </summary>
    public class ProxyCredentialManager : INetworkCredentialManager
    {
        /// <summary>
        /// Creates an instance of the class. The <paramref name="registryPath"/> is used to
        /// save and retrieve proxy credentials out of Windows Registry under
        /// HKEY_CURRENT_USER\{registryPath}
        /// </summary>
        /// <param name="registryPath">The path in Windows Registry to save and retrieve proxy credentials out of.</param>
        public ProxyCredentialManager(string registryPath, Func<string, string> translateTildeText)
        {
            _registryPath = registryPath;
            _translateTildeText = translateTildeText;
        }

        /// <summary>
        /// This is an implementation of <see cref="INetworkCredentialManager"/> interface. This method
        /// asks the user to get their credentials. If the dialog box shows up, it returns true.
        /// It resets the credentials properties first.
        /// </summary>
        /// <returns><see langword="true"/> if user was asked to input the credentials. Otherwise <see langword="false"/>.</returns>
        public virtual bool AskForCredentials()
        {
            try
            {
                // Reset first so a cancelled dialog never leaves an earlier save request in place.
                this.CredentialsShouldBeSaved = false;
                if (this.ParentForm != null && this.ParentForm.InvokeRequired)
                {
                    // The dialog must run on the UI thread; a call from a worker thread is passed
                    // to the parent form and waits for its result.
                    return (bool)this.ParentForm.Invoke(new Func<bool>(() => { return this.AskForCredentials(); }));
                }
                else
                {
                    var dlg = new ProxyCredentialsDlg();
                    dlg.Translate(_translateTildeText);
                    // Cancel or close returns false and keeps the earlier Credentials unchanged.
                    if (dlg.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        this.CredentialsShouldBeSaved = dlg.checkBoxSavePwd.Checked;
                        this.Credentials = new NetworkCredential(dlg.textBoxUsername.Text, dlg.textBoxPassword.Text);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProxyCredentialManager.AskForCredentials: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads the credentials from Windows Registry.
        /// </summary>
        public void LoadCredentials()
        {
            // Reads the registry only once per instance; later calls keep whatever Credentials
            // hold now, even prompted ones.
            if (credentialsLoaded)
            {
                return;
            }
            credentialsLoaded = true;

            string username = null;
            string password = null;
            try
            {
                Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this._registryPath);
                if (subKey != null)
                {
                    try
                    {
                        // The value holds "user<TAB>password" encrypted with the RSA key from the
                        // named key container.
                        byte[] encrData = (byte[])subKey.GetValue(RegKeyName);
                        if (encrData != null)
                        {
                            string decrData = RSADecrypt(encrData);
                            string[] data = decrData.Split('\t');
                            // A password that contains a tab splits into more than two parts and
                            // the stored entry is then ignored.
                            if (data.Length == 2)
                            {
                                // Overriding proper strings
                                username = data[0];
                                password = data[1];
                            }
                        }
                    }
                    catch
                    {
                        // Unreadable or undecryptable data counts as no saved credentials, not as
                        // an error.
                        username = null;
                        password = null;
                    }
                    subKey.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProxyCredentialManager.LoadCredentials: " + ex.Message);
            }

            // A blank user name clears Credentials, so the proxy keeps its default network
            // credentials.
            if (!string.IsNullOrWhiteSpace(username))
            {
                this.Credentials = new NetworkCredential(username, password);
            }
            else
            {
                this.Credentials = null;
            }
        }

        /// <summary>
        /// Saves the <see cref="Credentials"/> in Windows Registry.
        /// </summary>
        public void SaveCredentials()
        {
            try
            {
                Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this._registryPath, true);
                if (subKey == null)
                {
                    // CreateSubKey may fail without rights; the second open then returns null and
                    // nothing is saved.
                    Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_registryPath);
                    subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this._registryPath, true);
                }

                if (subKey != null)
                {
                    // Without a user name the old stored value stays in place; it is never deleted
                    // here.
                    if (this.Credentials != null && !string.IsNullOrWhiteSpace(this.Credentials.UserName))
                    {
                        subKey.SetValue(RegKeyName, RSAEncrypt(this.Credentials.UserName + '\t' + this.Credentials.Password));
                    }
                    subKey.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProxyCredentialManager.SaveCredentials: " + ex.Message);
            }
        }

        private static byte[] RSAEncrypt(string data)
        {
            try
            {
                // A persisted named container gives the same key pair on every run, so data saved
                // earlier can still be decrypted.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(new CspParameters() { KeyContainerName = RSAContainerStr });
                RSA.PersistKeyInCsp = true;
                // Exporting the private part makes sure the key is usable here; if it fails, the
                // catch returns null.
                RSA.ExportParameters(true);

                byte[] bytesPlainTextData = System.Text.Encoding.Unicode.GetBytes(data);
                // With PKCS#1 v1.5 padding the plaintext size is limited by the key size, so very
                // long credentials make encryption fail and return null.
                return RSA.Encrypt(bytesPlainTextData, false);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProxyCredentialManager.RSAEncrypt: " + ex.Message);
            }
            return null;
        }

        private static string RSADecrypt(byte[] encryptedData)
        {
            try
            {
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(new CspParameters() { KeyContainerName = RSAContainerStr });
                RSA.PersistKeyInCsp = true;
                RSA.ExportParameters(true);
                byte[] bytesPlain = RSA.Decrypt(encryptedData, false);
                return Encoding.Unicode.GetString(bytesPlain);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ProxyCredentialManager.RSADecrypt: " + ex.Message);
            }
            return null;
        }

        private const string RSAContainerStr = "FluidSIM";
        private const string RegKeyName = "Proxy";
        private readonly string _registryPath;
        private readonly Func<string, string> _translateTildeText;

        private bool credentialsLoaded = false;

        /// <summary>
        /// Gets the credentials retrieved from prompt.
        /// </summary>
        public NetworkCredential Credentials { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether the credentials be saved in Windows Registry
        /// if the prompt receives the OK.
        /// </summary>
        public bool CredentialsShouldBeSaved { get; protected set; }

        /// <summary>
        /// When the prompt is waiting for credential input, this is its parent
        /// form and is optional.
        /// </summary>
        public Form ParentForm { get; set; }
    }
}
