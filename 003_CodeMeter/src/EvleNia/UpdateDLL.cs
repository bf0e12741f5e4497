using System;
using System.IO;

using System.Windows.Forms;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;


namespace EvleNia
{
	// Wrapper class for HttpWebRequest that supports authentication to proxy server
	public class LormeRioAwareHttpWebRequest
	{
		// Number of attempts to get a response from proxy and target server
		private static readonly int MaxNumberOfTries = 3;

		// Delegate that enables us to access the GUI from a background thread
		private delegate bool InvokeDelegate(out bool saveCredentials);

		// Constructor is protected. Use Create() instead.
		protected LormeRioAwareHttpWebRequest(Uri uri, string registryPath, Dictionary<string, string> proxyTranslations)
		{
			m_Uri = uri;
			m_RegistryPath = registryPath;
			m_ProxyTranslations = proxyTranslations;

			// Initialize some members
			AllowAutoRedirect = true;
			Expect100Continue = true;
			RequestBodyEncoding = System.Text.Encoding.ASCII;
		}

		// Creates an instance with the appropriate properties for authentication to the proxy server
		public static LormeRioAwareHttpWebRequest Create(string requestUriString, string registryPath, ProxyDialogTexts proxyTranslations)
		{
			try
			{
				// A malformed URI throws here, and Create then returns null, so callers must check
				// for null.
				Uri uri = new Uri(requestUriString);

				// Prepare HttpWebRequest
				LormeRioAwareHttpWebRequest webRequest = new LormeRioAwareHttpWebRequest(uri, registryPath, proxyTranslations?.GetDictionary());

				// Get credentials from registry - and set them as default to try those first
				webRequest.ProxyCredentials = EvleNia.LoadCredentials(registryPath);

				return webRequest;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in LormeRioAwareHttpWebRequest.Create: " + e.Message);
			}
			return null;
		}

		// Creates an instance with the appropriate properties for authentication to the proxy server
		public static LormeRioAwareHttpWebRequest Create(string requestUriString, string registryPath, Dictionary<string, string> proxyTranslationsDictionary)
		{
			try
			{
				Uri uri = new Uri(requestUriString);

				// Prepare HttpWebRequest
				LormeRioAwareHttpWebRequest webRequest = new LormeRioAwareHttpWebRequest(uri, registryPath, proxyTranslationsDictionary);

				// Get credentials from registry - and set them as default to try those first
				webRequest.ProxyCredentials = EvleNia.LoadCredentials(registryPath);

				return webRequest;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in LormeRioAwareHttpWebRequest.Create: " + e.Message);
			}
			return null;
		}

		// Main function that tries to open the HttpWebResponse
		// It will try several times and ask for proxy credentials until no exception happens 
		public HttpWebResponse GetResponse()
		{
			// Once a request has been built, later calls reuse it and skip the retry loop and the
			// credential dialog.
			if (m_HttpWebRequest != null)
			{
				return (HttpWebResponse)m_HttpWebRequest.GetResponse();
			}
			else
			{
				// Loop several times
				// 1. Try with default proxyCredentials or NULL settings
				// 2. Ask user for username and password
				// 3. Try with these settings
				int NumberOfTries = 0;
				// This is only set by the dialog, and it is saved only after a successful
				// response. Credentials the proxy rejected, or ones loaded from the registry, are
				// never written back.
				bool CredentialsHaveBeenModified = false;
				HttpWebResponse webResponse;

				do
				{
					// Tell the function to finally return a value (even "NULL" if no response could be achieved)
					webResponse = null;

					try
					{
						// Create a new web request each time we enter this loop!
						// (a web request can only be used for one response)
						m_HttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(m_Uri);

						// We need to set ProtocolVersion to 1.0 if we want to use KeepAlive
						m_HttpWebRequest.ProtocolVersion = HttpVersion.Version10;

						// Other properties
						if (!String.IsNullOrEmpty(Method))
							m_HttpWebRequest.Method = Method;
						// A Timeout of 0 or less keeps the HttpWebRequest default.
						if (Timeout > 0)
							m_HttpWebRequest.Timeout = Timeout;
						if (!String.IsNullOrEmpty(ContentType))
						{
							m_HttpWebRequest.ContentType = ContentType;
						}
						if (CookieContainer != null)
							m_HttpWebRequest.CookieContainer = CookieContainer;
						if (!String.IsNullOrEmpty(Accept))
							m_HttpWebRequest.Accept = Accept;
						if (!String.IsNullOrEmpty(UserAgent))
							m_HttpWebRequest.UserAgent = UserAgent;
						if (!String.IsNullOrEmpty(SoapAction))
							m_HttpWebRequest.Headers.Add("SOAPAction", SoapAction); // Note: Cannot be added with (web)request.ContentType (error 415)
						// ServicePoint is shared by all requests to the same host, so this setting
						// also affects them.
						m_HttpWebRequest.ServicePoint.Expect100Continue = Expect100Continue;
						m_HttpWebRequest.AllowAutoRedirect = AllowAutoRedirect;

						// Proxy
						if (ProxyCredentials == null)
							m_HttpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials; // Try default (system administrator) credentials for the proxy
						else
							m_HttpWebRequest.Proxy.Credentials = ProxyCredentials;

						// Get request stream
						if ((RequestBodyBytes == null) && (!String.IsNullOrEmpty(RequestBody)))
						{
							// The bytes are cached on the first pass, so every retry sends the
							// same body. Changing RequestBody after that has no effect.
							RequestBodyBytes = RequestBodyEncoding.GetBytes(RequestBody);
						}
						if ((RequestBodyBytes != null) && (RequestBodyBytes.Length > 0))
						{
							// The body must be written before GetResponse, and it is written again
							// on each new request.
							using (Stream webRequestBody = m_HttpWebRequest.GetRequestStream())
							{
								webRequestBody.Write(RequestBodyBytes, 0, RequestBodyBytes.Length);
								webRequestBody.Close();
							}
						}

						if (Debug_ForceCredentialDialog)
							throw new WebException("407"); // Cause Credential dialog to open for debugging - should not happen in client code (simulate proxy-response-timeout)

						// Finally, get the response
						webResponse = (HttpWebResponse)m_HttpWebRequest.GetResponse();
					}
					catch (WebException we)
					{
						// The proxy login request is recognised only by "407" in the exception
						// text. With MaxNumberOfTries = 3 the dialog can open on tries 0, 1 and 2,
						// so there are at most 3 dialogs and 4 requests. A 407 on the fourth
						// request is rethrown.
						if ((NumberOfTries < MaxNumberOfTries) && ((we.Message != null) && (we.Message.Contains("407"))))
						{
							// Get proxy credentials from user
							if (!AskForCredentials(out CredentialsHaveBeenModified))
								throw we; // The user pressed "Cancel"; stop everything here
						}
						else
							throw we;
					}

					// Count the number of tries
					NumberOfTries++;


					// Return the web response - otherwise go on with the loop ...
					if (webResponse != null)
					{
						// Save credentials if they have been changed ...
						if (CredentialsHaveBeenModified && (ProxyCredentials != null))
							EvleNia.SaveCredentials(m_RegistryPath, ProxyCredentials.UserName, ProxyCredentials.Password);

						return webResponse; // Leaving while-loop here
					}

				} while (NumberOfTries <= MaxNumberOfTries);
				// Each pass either returns, throws or counts up. On the pass where NumberOfTries
				// is 3, any WebException is rethrown, so the loop ends before this line.
				throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure); // Normally not reached
			}
		}

		// Opens the dialog to ask for proxy credentials
		protected virtual bool AskForCredentials(out bool saveCredentials)
		{
			// Callers read this only when true is returned.
			saveCredentials = true;
			try
			{
				// Proxy credential dialog belongs to a Windows Form?
				if ((ParentForm != null) && (ParentForm.InvokeRequired))
				{
					// This is a hack that enables background threads to set GUI properties
					// http://msdn.microsoft.com/en-us/library/ms171728(v=vs.80).aspx
					InvokeDelegate d = new InvokeDelegate(AskForCredentials);
					object[] args = new object[1];
					// This blocks the background thread until the dialog closes. The out value
					// comes back through args[0].
					bool result = (bool)ParentForm.Invoke(d, args);
					if (result)
						saveCredentials = (bool)args[0];
					return result;
				}

				// Open the dialog
				ProxyCredentialsDlg dlg = new ProxyCredentialsDlg();
				dlg.Translate(m_ProxyTranslations);
				if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
				{
					saveCredentials = dlg.checkBoxSavePwd.Checked;
					// The next pass of the retry loop picks up these values. They are not trimmed
					// here.
					ProxyCredentials = new NetworkCredential(dlg.textBoxUsername.Text, dlg.textBoxPassword.Text);
					return true;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in LormeRioAwareHttpWebRequest.AskForCredentials: " + e.Message);
			}
			// Returned on Cancel and on any exception, so the caller rethrows the original
			// WebException.
			return false;
		}

		// Protected members
		protected Uri m_Uri;
		protected string m_RegistryPath;
		protected HttpWebRequest m_HttpWebRequest;
		protected Dictionary<string, string> m_ProxyTranslations;

		// Public members:
		// HTTP settings.
		public String Method { get; set; }
		public String RequestBody { get; set; }
		public System.Text.Encoding RequestBodyEncoding { get; set; }
		public Byte[] RequestBodyBytes { get; set; }
		public String ContentType { get; set; }
		public int Timeout { get; set; }
		public CookieContainer CookieContainer { get; set; }
		public String Accept { get; set; }
		public String UserAgent { get; set; }
		public bool AllowAutoRedirect { get; set; }
		public bool Expect100Continue { get; set; }
		public String SoapAction { get; set; }
		// Specific members for LormeRioAwareHttpWebRequest
		public NetworkCredential ProxyCredentials { get; set; }
		/// <summary>
		/// If this is null, the dialog opens on the calling thread with no owner.
		/// </summary>
		public Form ParentForm { get; set; }
		// Debugging members
		public bool Debug_ForceCredentialDialog { get; set; }

	}


	/// <summary>
	/// Holds a trimmed user name and password. Its static methods store the proxy login encrypted
	/// under HKEY_CURRENT_USER.
	/// </summary>
	public class EvleNia
	{
		/// <summary>
		/// Stored values can only be decrypted with the key held in this persisted container.
		/// Renaming it makes saved credentials unreadable.
		/// </summary>
		private static readonly string RSAContainerStr = "FluidSIM";
        private static readonly string RegKeyName = "Proxy";


		private string m_Username;
		private string m_Password;

		public string Username
		{
			get
			{
				string name = m_Username;
				return name;
			}
			set
			{
				if (value != null)
					m_Username = value.Trim();
				else
					m_Username = null;
			}
		}

		public string Password
		{
			get
			{
				string pwd = m_Password;
				return pwd;
			}
			set
			{
				if (value != null)
					m_Password = value.Trim();
				else
					m_Password = null;
			}
		}

		/// <summary>
		/// Values made only of whitespace are trimmed to empty and so are not plausible.
		/// </summary>
		public bool ArePlausible
		{
			get =>
				  !String.IsNullOrEmpty(Username)
			   && !String.IsNullOrEmpty(Password);
		}

		public EvleNia()
			: this(null, null)
		{
		}

		public EvleNia(string username, string password)
		{
			Username = username;
			Password = password;
		}

        /// <summary>
        /// Load the user credentials for the proxy server from the registry.
        /// </summary>
        /// <returns>Returns proxy user credentials for NetworkCredentials() or NULL</returns>
        public static NetworkCredential LoadCredentials(string registryPath)
		{
			// If settings are not found, the credentials returned are NULL
			string user = null;
			string pwd = null;
			try
			{
				// Find the SubKey in registry
				RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath);
				if (subKey != null)
				{
                    // A value of the wrong type, or a failed decryption (RSADecrypt returns null),
                    // throws inside this block, and null credentials result.
                    try
                    {
                        byte[] proxyCreds = (byte[])subKey.GetValue(RegKeyName);
                        if (proxyCreds != null)
                        {
                            // Credentials found - decrypt and return them
                            string proxyCredsStr = RSADecrypt(proxyCreds);
                            // The stored format is "user\tpassword", so "bob\tpw" gives ["bob",
                            // "pw"]. A tab inside either part gives more than 2 pieces, and the
                            // result is then null.
                            string[] credsArr = proxyCredsStr.Split(new char[] { '\t' });
                            if (credsArr.Length == 2)
                            {
                                user = credsArr[0];
                                pwd = credsArr[1];
                            }
                        }
                    }
                    catch 
                    { 
                        user = null; 
                        pwd = null; 
                    }
					subKey.Close();
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in EvleNia.LoadCredentials: " + e.Message);
			}

            // Done
			if ((user != null) && (pwd != null))
				return new NetworkCredential(user, pwd);
			else
				return null;
        }

        /// <summary>
        /// Save the supplied credentials in the registry in encrypted form
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        public static void SaveCredentials(string registryPath, string username, string password)
		{
			try
			{
				// First, try to open the CodeMeter-ActivationWizard subkey
				RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
				if (subKey == null)
				{
					// If it doesn't exist, create it
					Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath);
					// And try to open it for writing
					subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
				}
				if (subKey != null)
				{
					// Write the binary value
					subKey.SetValue(RegKeyName, RSAEncrypt(username + "\t" + password));
					subKey.Close();
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in EvleNia.SaveCredentials: " + e.Message);
			}
		}




        /// <summary>
        /// Encrypt the data using a public key.
        /// </summary>
        /// <param name="data">string for encryption</param>
        /// <returns>encrypted data</returns>
        private static byte[] RSAEncrypt(string data)
		{
			try
			{
				// Create a new instance of CspParameters.
				System.Security.Cryptography.CspParameters parameters = new System.Security.Cryptography.CspParameters()
				{ KeyContainerName = RSAContainerStr };

				// Create a new instance of RSACryptoServiceProvider.
				// Pass the CspParameters class to use the 
				// options included within it.
				System.Security.Cryptography.RSACryptoServiceProvider
				RSA = new System.Security.Cryptography.RSACryptoServiceProvider(parameters)
				{ PersistKeyInCsp = true };

				// Export the key information to an RSAParameters object.
				// You must pass true to export the private key for encryption and decryption.
				System.Security.Cryptography.RSAParameters RSAParams = RSA.ExportParameters(true);

				// Convert the string to be encrypted to a byte array
				byte[] dataToEncrypt = System.Text.Encoding.Unicode.GetBytes(data);

				// Encrypt the passed byte array without OAEP padding.
				byte[] encryptedData = RSA.Encrypt(dataToEncrypt, false);
				return encryptedData;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in EvleNia.RSAEncrypt: " + e.Message);
			}
			return null;
        }

        /// <summary>
        /// Decrypt the data using a public key.
        /// </summary>
        /// <param name="encryptedData">Encrypted blob</param>
        /// <returns>decrypted data</returns>
        private static string RSADecrypt(byte[] encryptedData)
		{
			try
			{
				// Create a new instance of CspParameters.
				System.Security.Cryptography.CspParameters parameters = new System.Security.Cryptography.CspParameters()
				{ KeyContainerName = RSAContainerStr };

				// Create a new instance of RSACryptoServiceProvider.
				// Pass the CspParameters class to use the 
				// options included within it.
				System.Security.Cryptography.RSACryptoServiceProvider
				RSA = new System.Security.Cryptography.RSACryptoServiceProvider(parameters)
				{ PersistKeyInCsp = true };

				// Export the key information to an RSAParameters object.
				// You must pass true to export the private key for encryption and decryption.
				System.Security.Cryptography.RSAParameters RSAParams = RSA.ExportParameters(true);

				// Pass the data to DECRYPT, the private key information 
				// (using RSACryptoServiceProvider.ExportParameters(true),
				// and a boolean flag specifying no OAEP padding.
				byte[] decryptedData = RSA.Decrypt(encryptedData, false);

				// Convert to string
				string decryptedString = System.Text.Encoding.Unicode.GetString(decryptedData);

				return decryptedString;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in EvleNia.RSADecrypt: " + e.Message);
			}
			return null;
		}
	}

	// A WebRequest that authenticates to the proxy server if needed
	public class QuabeCyrador : WebRequest
	{
		private Dictionary<string, string> dicTranslation;
		private string SubKey = null;

		public QuabeCyrador(string reg_path, Dictionary<string, string> trans)
		{
			SubKey = reg_path;
			dicTranslation = trans;
		}

		public HttpWebResponse GetResponse(string url, string method, int timeout = 0, string content_type = null, byte[] bytes = null)
		{
			// Empty optional arguments are not applied: a timeout of 0 and a null content type
			// keep the request defaults.
			LormeRioAwareHttpWebRequest webRequest = LormeRioAwareHttpWebRequest.Create(url, SubKey, dicTranslation);

			webRequest.Method = method;
			webRequest.Timeout = timeout;
			webRequest.ContentType = content_type;

			webRequest.RequestBodyBytes = bytes;

			HttpWebResponse webResponse = webRequest.GetResponse();
			return webResponse;
		}
	}

	// Dialog to enter proxy credentials
	public class ProxyCredentialsDlg : System.Windows.Forms.Form
	{
		// Addressed by translation ...
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// These fields are public so AskForCredentials can read the user's input.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxSavePwd;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPwd;
		public System.Windows.Forms.TextBox textBoxPassword;
		public System.Windows.Forms.TextBox textBoxUsername;

		// Standard constructor
		private System.ComponentModel.IContainer components = null;
		public ProxyCredentialsDlg()
		{
			InitializeComponent();
		}

		// Translate the dialog to the user's language
		public void Translate(Dictionary<string, string> dicTranslation)
		{
			try
			{
				Translate(this, dicTranslation);
			}
			catch (Exception e)
			{
				// A failure part way through leaves the dialog partly translated.
				Trace.WriteLine("Exception in ProxyCredentialsDlg.Translate: " + e.Message);
			}
		}
		// Translate the "~" texts of the dialog through the given function
		public void Translate(Func<string, string> translateTildeText)
		{
			Translate(this, translateTildeText);
		}
		private void Translate(Control control, Func<string, string> translateTildeText)
		{
			if (control.Text != null && control.Text.StartsWith("~"))
				control.Text = translateTildeText(control.Text);
			foreach (Control child in control.Controls)
				Translate(child, translateTildeText);
		}
		private void Translate(Control control, Dictionary<string, string> dicTranslation)
		{
			if (dicTranslation != null)
			{
				// A text is replaced only by an exact key match. Placeholder texts without a key
				// stay as they are.
				if ((!String.IsNullOrEmpty(Text)) && (dicTranslation.ContainsKey(control.Text)))
					control.Text = dicTranslation[control.Text];

				// Children ...
				foreach (Control child in control.Controls)
					Translate(child, dicTranslation);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxSavePwd = new System.Windows.Forms.CheckBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelName = new System.Windows.Forms.Label();
			this.labelPwd = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(186, 134);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(267, 134);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// checkBoxSavePwd
			// 
			this.checkBoxSavePwd.AutoSize = true;
			this.checkBoxSavePwd.Location = new System.Drawing.Point(12, 114);
			this.checkBoxSavePwd.Name = "checkBoxSavePwd";
			this.checkBoxSavePwd.Size = new System.Drawing.Size(136, 17);
			this.checkBoxSavePwd.TabIndex = 4;
			this.checkBoxSavePwd.Text = "~RememberCredentials";
			this.checkBoxSavePwd.UseVisualStyleBackColor = true;
			// 
			// labelMessage
			// 
			this.labelMessage.BackColor = System.Drawing.SystemColors.Window;
			this.labelMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelMessage.Location = new System.Drawing.Point(0, 0);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(354, 53);
			this.labelMessage.TabIndex = 14;
			this.labelMessage.Text = "~MessagePleaseEnterYourProxyCredentials";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.labelName, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.labelPwd, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxPassword, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxUsername, 1, 0);
			this.tableLayoutPanel.Location = new System.Drawing.Point(12, 56);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.Size = new System.Drawing.Size(330, 52);
			this.tableLayoutPanel.TabIndex = 13;
			// 
			// labelName
			// 
			this.labelName.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(3, 6);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(64, 13);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "~UserName";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPwd
			// 
			this.labelPwd.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelPwd.AutoSize = true;
			this.labelPwd.Location = new System.Drawing.Point(7, 32);
			this.labelPwd.Name = "labelPwd";
			this.labelPwd.Size = new System.Drawing.Size(60, 13);
			this.labelPwd.TabIndex = 2;
			this.labelPwd.Text = "~Password";
			this.labelPwd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPassword.Location = new System.Drawing.Point(73, 29);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(254, 20);
			this.textBoxPassword.TabIndex = 3;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// textBoxUsername
			// 
			this.textBoxUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUsername.Location = new System.Drawing.Point(73, 3);
			this.textBoxUsername.Name = "textBoxUsername";
			this.textBoxUsername.Size = new System.Drawing.Size(254, 20);
			this.textBoxUsername.TabIndex = 1;
			// 
			// ProxyCredentialsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(354, 169);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.checkBoxSavePwd);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyCredentialsDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~ProxyCredentials";
			this.TopMost = true;
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}

	public class ProxyDialogTexts
	{
		public string DialogTitle { get; set; }
		public string Message { get; set; }

		public string LabelUserName { get; set; }

		public string LabelPassword { get; set; }
		public string RememberCredentials { get; set; }
		public string ButtonOK { get; set; }
		public string ButtonCancel { get; set; }

		/// <summary>
		/// Keys must equal the "~" placeholder texts set in InitializeComponent. Empty values are
		/// left out, so those controls keep their placeholders.
		/// </summary>
		internal Dictionary<string, string> GetDictionary()
		{
			Dictionary<string, string> d = new Dictionary<string, string>();

			if (!String.IsNullOrEmpty(DialogTitle))
				d["~ProxyCredentials"] = DialogTitle;

			if (!String.IsNullOrEmpty(Message))
				d["~MessagePleaseEnterYourProxyCredentials"] = Message;

			if (!String.IsNullOrEmpty(LabelUserName))
				d["~UserName"] = LabelUserName;

			if (!String.IsNullOrEmpty(LabelPassword))
				d["~Password"] = LabelPassword;

			if (!String.IsNullOrEmpty(RememberCredentials))
				d["~RememberCredentials"] = RememberCredentials;

            if (!String.IsNullOrEmpty(ButtonOK))
				d["~ButtonOK"] = ButtonOK;

            if (!String.IsNullOrEmpty(ButtonCancel))
				d["~ButtonCancel"] = ButtonCancel;

            return d;
		}
	}
}
