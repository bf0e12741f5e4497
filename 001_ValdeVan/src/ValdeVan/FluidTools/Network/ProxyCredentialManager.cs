/*
 * Keeps proxy credentials for the current user: it asks for them in a dialog, and loads and saves
 * them under a key in the current-user registry hive. The user name and password are joined with a
 * tab and encrypted with an RSA key kept in a named key container, so only that container can read
 * them back. Every failure is swallowed: asking returns false, loading leaves Credentials null,
 * and saving leaves the registry as it was. The registry is read at most once per instance, and
 * saving writes whatever Credentials holds at that moment.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace ValdeVan.FluidTools.Network
{
	public class ProxyCredentialManager : INetworkCredentialManager
	{
		public NetworkCredential Credentials { get; protected set; }
        public bool CredentialsShouldBeSaved { get; protected set; }
        public Form ParentForm { get; set; }


		public ProxyCredentialManager(string registryPath, Func<string, string> translateTildeText)
		{
			_registryPath = registryPath;
            _translateTildeText = translateTildeText;
        }

		public virtual bool AskForCredentials()
		{
			try
			{
                // This is reset first, so a cancelled or failed dialog never leaves an earlier
                // request to save.
                CredentialsShouldBeSaved = false;

                if (ParentForm != null && ParentForm.InvokeRequired)
                {
                    // Off the UI thread, the call is rerun on ParentForm's thread and its boxed
                    // bool result is returned.
                    return (bool)ParentForm.Invoke(new Func<bool>(() => { return AskForCredentials(); }));
                }
                    
                var dlg = new ProxyCredentialsDlg();
                dlg.Translate(_translateTildeText);
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
				{
                    CredentialsShouldBeSaved = dlg.checkBoxSavePwd.Checked;
					Credentials = new NetworkCredential(dlg.textBoxUsername.Text, dlg.textBoxPassword.Text);
                    return true;
                }
            }
			catch (Exception) { }

			return false;
		}

		public void LoadCredentials()
		{
			// The flag is set before reading, so a failed read is not retried and later calls keep
			// the current Credentials.
			if(credentialsLoaded)
			{
				return;
			}
			credentialsLoaded = true;

			string loadedUserName = null;
			string loadedPassword = null;
			try
			{
				var regKey = Registry.CurrentUser.OpenSubKey(_registryPath);
				if(regKey != null)
				{
					try
					{
						var byteArray = (byte[])regKey.GetValue(RegKeyName);
						if(byteArray != null)
						{
							var concatenatedString = RSADecrypt(byteArray);
							var loadedCredentials = concatenatedString.Split('\t');
							// Exactly two parts are accepted, so "user\tpass" loads but a tab
							// inside either value rejects the entry; a null decrypt result makes
							// Split throw, which the catch turns into no credentials.
							if(loadedCredentials.Length == 2)
							{
								loadedUserName = loadedCredentials[0];
								loadedPassword = loadedCredentials[1];
							}
						}
					}
					catch
					{
						loadedUserName = null;
						loadedPassword = null;
					}
					
					regKey.Close();
				}
			}
			catch (Exception)
			{ }

			// A blank user name counts as nothing loaded and clears Credentials.
			if(!string.IsNullOrWhiteSpace(loadedUserName))
			{
				Credentials = new NetworkCredential(loadedUserName, loadedPassword);
				return;
			}
			
			Credentials = null;
		}

		public void SaveCredentials()
		{
			try
			{
				// The key is opened writable; when it is missing, it is created and then reopened.
				var regKey = Registry.CurrentUser.OpenSubKey(_registryPath, true);
				if (regKey == null)
				{
					Registry.CurrentUser.CreateSubKey(_registryPath);
					regKey = Registry.CurrentUser.OpenSubKey(_registryPath, true);
				}
			
				if (regKey != null)
				{
					// Without a user name nothing is written and any stored value stays.
					if(Credentials != null && !string.IsNullOrWhiteSpace(Credentials.UserName))
					{
						var concatenatedString = Credentials.UserName + "\t" + Credentials.Password;
						regKey.SetValue(RegKeyName, RSAEncrypt(concatenatedString));
					}
					
					regKey.Close();
				}
			}
			catch (Exception)
			{ }
		}

		private static byte[] RSAEncrypt(string data)
		{
            try
            {
                CspParameters par = new CspParameters();
                par.KeyContainerName = RSAContainerStr;
                RSACryptoServiceProvider RSAKeys = new RSACryptoServiceProvider(par);
                // Persisting keeps the key pair in the named container, so later decryption uses
                // the same key; the first use creates it.
                RSAKeys.PersistKeyInCsp = true;
                RSAKeys.ExportParameters(true);

                var dataBytes = Encoding.Unicode.GetBytes(data);
                // false selects PKCS#1 v1.5 padding. The input is limited by key size, and UTF-16
                // uses two bytes per character, so long credentials can fail here and yield null.
                return RSAKeys.Encrypt(dataBytes, false);
            }
            catch (Exception)
            { }

            return null;
        }

		private static string RSADecrypt(byte[] encryptedData)
		{
            try
            {
                CspParameters par = new CspParameters();
                par.KeyContainerName = RSAContainerStr;
                RSACryptoServiceProvider RSAKeys = new RSACryptoServiceProvider(par);
                RSAKeys.PersistKeyInCsp = true;
                RSAKeys.ExportParameters(true);

                // Decryption needs the same container and padding that encryption used.
                var decryptedBytes = RSAKeys.Decrypt(encryptedData, false);
                return Encoding.Unicode.GetString(decryptedBytes);
            }
            catch (Exception)
            { }

            return null;
		}


		/// <summary>
		/// Set by the first LoadCredentials call on this instance.
		/// </summary>
		private bool credentialsLoaded;

		private const string RSAContainerStr = "FluidSIM";
		private const string RegKeyName = "Proxy";

		private readonly string _registryPath;
        private readonly Func<string, string> _translateTildeText;
	}
}
