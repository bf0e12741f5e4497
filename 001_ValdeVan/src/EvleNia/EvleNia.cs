/*
 * Sends HTTP requests that can recover from proxy authentication failures. Create loads any stored
 * proxy credentials, and GetResponse builds a fresh HttpWebRequest on each try. When a try fails
 * with a WebException whose message contains "407", GetResponse shows a credentials dialog and
 * tries again, up to a fixed limit. Credentials typed into the dialog are written back only after
 * a response arrives and only if the user ticked the save box. EvleNia joins username and password
 * with a tab, encrypts them with RSA keys kept in a named, persisted key container, and stores the
 * bytes under a current-user registry key. ZaldeTo wraps create, configure and send into one call
 * for a fixed registry path and dialog texts.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net;
using System.Collections.Generic;

//http://msdn.microsoft.com/en-us/library/system.security.cryptography.rsacryptoserviceprovider.encrypt.aspx





namespace EvleNia
{
    /// <summary>
    /// Public properties hold the request settings. They are copied onto a real HttpWebRequest only
    /// inside GetResponse, so setting them has no effect on the network until then.
    /// </summary>
    public class LormeRioAwareHttpWebRequest
    {
        /// <summary>
        /// With 3, a run of 407 failures gives three prompts and four sends. The fourth failure is
        /// rethrown to the caller.
        /// </summary>
        private static readonly int MaxNumberOfTries = 3;

        protected Uri m_Uri = null;
        protected String  m_RegistryPath = null;
        /// <summary>
        /// Built by the first GetResponse call and kept afterwards. A later call sends this same
        /// object again, so property changes made since then do not reach it.
        /// </summary>
        protected HttpWebRequest m_HttpWebRequest = null;
        /// <summary>
        /// Handed to the dialog's Translate. It is null when Create received null dialog texts.
        /// </summary>
        protected Dictionary<string, string> m_ProxyTranslations = null;

        public string Method { get; set; }        
        public string RequestBody { get; set; }
        public Encoding RequestBodyEncoding { get; set; }
        /// <summary>
        /// Takes precedence over RequestBody. When null, GetResponse fills it from RequestBody
        /// using RequestBodyEncoding, and the encoded bytes are then reused on later tries.
        /// </summary>
        public byte[] RequestBodyBytes { get; set; }

        public string ContentType { get; set; }
        /// <summary>
        /// Only values above zero are applied; zero or negative keeps the HttpWebRequest default.
        /// </summary>
        public int Timeout { get; set; }
        public CookieContainer CookieContainer { get; set; }
        public string Accept { get; set; }
        public string UserAgent { get; set; }
        public bool AllowAutoRedirect { get; set; }
        public bool Expect100Continue { get; set; }
        public string SoapAction { get; set; }        

        /// <summary>
        /// When null, the proxy is given the process's default credentials. AskForCredentials
        /// replaces it with what the user typed.
        /// </summary>
        public NetworkCredential ProxyCredentials { get; set; }        
        /// <summary>
        /// Owner of the credentials dialog. If it reports InvokeRequired, the prompt is marshalled
        /// onto its thread.
        /// </summary>
        public Form ParentForm { get; set; }
        /// <summary>
        /// When true, every try throws a WebException with message "407" before sending. The prompt
        /// path therefore runs up to three times and the fourth failure is rethrown.
        /// </summary>
        public bool Debug_ForceCredentialDialog { get; set; }

        /// <summary>
        /// Defaults are auto-redirect on, Expect100Continue on, and ASCII for turning RequestBody
        /// into bytes.
        /// </summary>
        protected LormeRioAwareHttpWebRequest(Uri uri, string registryPath, Dictionary<string, string> proxyTranslations)
        {
            m_Uri = uri;
            m_RegistryPath = registryPath;
            m_ProxyTranslations = proxyTranslations;

            AllowAutoRedirect = true;
            Expect100Continue = true;
            RequestBodyEncoding = Encoding.ASCII;
        }

        /// <summary>
        /// Returns null instead of throwing when the string is not a valid absolute URI or any
        /// other step fails, so callers must check the result. Stored credentials for registryPath
        /// are preloaded, or left null when none can be read.
        /// </summary>
        public static LormeRioAwareHttpWebRequest Create(string requestUriString, string registryPath, ProxyDialogTexts proxyTranslations)
        {
            try
            {
                LormeRioAwareHttpWebRequest instance = new LormeRioAwareHttpWebRequest(new Uri(requestUriString), registryPath, proxyTranslations?.GetDictionary());

                instance.ProxyCredentials = EvleNia.LoadCredentials(registryPath);                

                return instance;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Same steps as the overload above, but the dialog texts arrive as a ready dictionary.
        /// </summary>
        public static LormeRioAwareHttpWebRequest Create(string requestUriString, string registryPath, Dictionary<string, string> proxyTranslationsDictionary)
        {
            try
            {
                LormeRioAwareHttpWebRequest instance = new LormeRioAwareHttpWebRequest(new Uri(requestUriString), registryPath, proxyTranslationsDictionary);

                instance.ProxyCredentials = EvleNia.LoadCredentials(registryPath);                

                return instance;
            }
            catch (Exception) { }
            return null;
        }


        /// <summary>
        /// Either returns a response or throws. The loop repeats only after a 407 failure that the
        /// user answered with OK in the dialog.
        /// </summary>
        public HttpWebResponse GetResponse()
        {
            if (m_HttpWebRequest!=null)
                return (HttpWebResponse)m_HttpWebRequest.GetResponse();


            int numberOfTries = 0;
            // Carries the save choice from the most recent prompt through to the try that finally
            // gets a response.
            bool saveCredentials = false;
            do
            {
                HttpWebResponse resp = null;
                try
                {
                    // Each try starts from a new request whose properties can still be set,
                    // including any credentials just entered.
                    m_HttpWebRequest = (HttpWebRequest)WebRequest.Create(m_Uri);
                    m_HttpWebRequest.ProtocolVersion = HttpVersion.Version10;                    

                    if (!string.IsNullOrEmpty(Method))                    
                        m_HttpWebRequest.Method = Method;                    
                    if (Timeout > 0)                        
                        m_HttpWebRequest.Timeout = Timeout;                    
                    if (!string.IsNullOrEmpty(ContentType))                    
                        m_HttpWebRequest.ContentType = ContentType;                    
                    if (CookieContainer != null)                        
                        m_HttpWebRequest.CookieContainer = CookieContainer;                    
                    if (!string.IsNullOrEmpty(Accept))                    
                        m_HttpWebRequest.Accept = Accept;                    
                    if (!string.IsNullOrEmpty(UserAgent))                    
                        m_HttpWebRequest.UserAgent = UserAgent;                                        
                    // Added to the new request's own header collection, so retries do not pile up
                    // duplicate SOAPAction headers.
                    if (!string.IsNullOrEmpty(SoapAction))                    
                        m_HttpWebRequest.Headers.Add("SOAPAction", SoapAction);
                    
                    m_HttpWebRequest.ServicePoint.Expect100Continue = Expect100Continue;
                    m_HttpWebRequest.AllowAutoRedirect = AllowAutoRedirect;

                    if (ProxyCredentials == null)
                    {
                        m_HttpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                    else
                    {
                        m_HttpWebRequest.Proxy.Credentials = ProxyCredentials;
                    }
                    
                    // Encoding happens once, because RequestBodyBytes is no longer null on later
                    // tries.
                    if (RequestBodyBytes == null && !string.IsNullOrEmpty(RequestBody))
                        RequestBodyBytes = RequestBodyEncoding.GetBytes(RequestBody);
                    // An empty array sends no body, and the request stream is never opened.
                    if (RequestBodyBytes!=null && RequestBodyBytes.Length > 0)                    
                        using (var stream = m_HttpWebRequest.GetRequestStream())                        
                        {
                            stream.Write(RequestBodyBytes, 0, RequestBodyBytes.Length);
                            stream.Close();
                        }


                    if (Debug_ForceCredentialDialog)
                        throw new WebException("407");


                    // an diesen Punkt kommt man nur, wenn die Anfrage erfolgreich war oder ProxyAuthentificationFehler ist
                    resp = (HttpWebResponse)m_HttpWebRequest.GetResponse();
                }
                catch (WebException e)
                {
                    // don't save credential if maximum number of tries was reached and if query returns other errors than the proxy authentification error
                    if (numberOfTries < MaxNumberOfTries && e.Message != null && e.Message.Contains("407"))
                    {
                        // proxy authentification error
                        if (!AskForCredentials(out saveCredentials))
                            throw e;                                                                        
                    }
                    else
                    {
                        // Any other WebException, or a 407 after three prompts, goes straight to
                        // the caller.
                        throw e;
                    }
                }                
                // Counts tries that ended with either an accepted prompt or a response.
                numberOfTries++;

                if (resp!=null)
                {
                    // Credentials are stored only after they have worked and only if the last
                    // prompt had the save box ticked. saveCredentials stays false when no prompt
                    // was shown.
                    if (saveCredentials && ProxyCredentials!=null)
                        EvleNia.SaveCredentials(m_RegistryPath, ProxyCredentials.UserName, ProxyCredentials.Password);
                    return resp;
                }
            } while (numberOfTries <= MaxNumberOfTries);

            throw new WebException("Failed to get a response from server.", WebExceptionStatus.ConnectFailure);
        }




        /// <summary>
        /// Matches AskForCredentials, out parameter included, so that method can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate bool InvokeDelegate(out bool saveCredentials);

        /// <summary>
        /// Returns true and sets ProxyCredentials when the user confirms the dialog. It returns
        /// false on cancel or on any exception, and GetResponse then rethrows the 407.
        /// </summary>
        protected virtual bool AskForCredentials(out bool saveCredentials)
        {
            // An out parameter must be assigned before any return; its value only matters when the
            // method returns true.
            saveCredentials = true;
            try
            {
                if (ParentForm != null && ParentForm.InvokeRequired)
                {
                    // Make thread safe call
                    InvokeDelegate m_InvokeDelegate = new InvokeDelegate(AskForCredentials);
                    object[] args = new object[] { null };
                    // The nested call runs on the form's thread, where InvokeRequired is false, so
                    // it takes the dialog branch. Its out value is read back from args[0].
                    bool result = (bool)ParentForm.Invoke(m_InvokeDelegate, args);
                    if (result)
                        saveCredentials = (bool)args[0];
                    return result;
                }
                else
                {
                    // A new dialog is made for each prompt and translated with the stored texts
                    // before it is shown.
                    ProxyCredentialsDlg credDlg = new ProxyCredentialsDlg();
                    credDlg.Translate(m_ProxyTranslations);
                    if (credDlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        saveCredentials = credDlg.checkBoxSavePwd.Checked;
                        ProxyCredentials = new NetworkCredential(credDlg.textBoxUsername.Text, credDlg.textBoxPassword.Text);
                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }
    }



    
    
    
    /// <summary>
    /// Static members store and load one username/password pair per registry path. Instance members
    /// only hold a trimmed pair and check that both parts are non-empty.
    /// </summary>
    public class EvleNia
    {
        // der Name des Containers in dem der öffentliche und private Schlüssel gespeichert wird
        private const String RSAContainerStr = "FluidSIM";
        /// <summary>
        /// Name of the registry value, under registryPath, that holds the encrypted bytes.
        /// </summary>
        private const String RegKeyName = "Proxy";

        private string m_Username = null;
        public string Username
        {
            get { return m_Username; }
            // Trims surrounding whitespace; null stays null. A value of "  " therefore becomes "".
            set { if (value != null) m_Username = value.Trim(); else m_Username = null; }
        }

        private string m_Password = null;
        public string Password
        {
            get { return m_Password; }
            set { if (value != null) m_Password = value.Trim(); else m_Password = null; }
        }

        /// <summary>
        /// True only when both trimmed values are non-empty, so a whitespace-only password counts
        /// as missing.
        /// </summary>
        public bool ArePlausible
        {
            get
            {
                if (string.IsNullOrEmpty(Username))
                    return false;

                if (string.IsNullOrEmpty(Password))
                    return false;

                return true;
            }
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
        /// Returns null when the key or value is missing, the value is not a byte array, or
        /// decryption fails. It also returns null when the decrypted text does not split into
        /// exactly two parts on tab. For example, "ann\tpw" gives two parts, but a password
        /// containing a tab gives three, and the result is null.
        /// </summary>
        public static NetworkCredential LoadCredentials(string registryPath)
        {
            string username = null;
            string password = null;

            try
            {
                // Opened read-only; a missing key returns null, which simply skips the read.
                RegistryKey cRegKey = Registry.CurrentUser.OpenSubKey(registryPath);
                if (cRegKey != null)
                {
                    try
                    {
                        byte[] encryptedData = (byte[])cRegKey.GetValue(RegKeyName);
                        if (encryptedData != null)
                        {
                            string[] sData = RSADecrypt(encryptedData).Split('\t');
                            if (sData.Length == 2)
                            {
                                username = sData[0];
                                password = sData[1];
                            }
                        }
                    }
                    catch
                    {
                        username = null;
                        password = null;
                    }
                    cRegKey.Close();
                }
            }
            catch (Exception) { }
            // Empty strings pass this check; only missing parts produce null.
            if (username == null || password == null)
                return null;
            return new NetworkCredential(username, password);
        }

        /// <summary>
        /// Failures are swallowed and nothing is reported. If RSAEncrypt returns null, SetValue
        /// throws and that exception is swallowed too.
        /// </summary>
        public static void SaveCredentials(string registryPath, string username, string password)
        {
            try
            {
                RegistryKey cRegKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (cRegKey == null)
                {
                    // Creates the path, then opens it again with write access for SetValue below.
                    Registry.CurrentUser.CreateSubKey(registryPath);
                    cRegKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
                }
                if (cRegKey != null)
                {
                    // The tab separator matches the Split in LoadCredentials.
                    cRegKey.SetValue(RegKeyName, RSAEncrypt(username + "\t" + password));
                    cRegKey.Close();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keys come from the named key container and are persisted there after first use, so
        /// decryption needs the same container. PKCS#1 v1.5 padding (false) limits input size. With
        /// a 1024-bit key that is 117 bytes, or 58 UTF-16 characters for username, tab and password
        /// together; longer input makes Encrypt throw, and null is returned.
        /// </summary>
        private static byte[] RSAEncrypt(string data)
        {
            try
            {
                RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = RSAContainerStr });
                rsaCryptoServiceProvider.PersistKeyInCsp = true;
                rsaCryptoServiceProvider.ExportParameters(true);

                // UTF-16 here must match the decoding in RSADecrypt.
                byte[] dataToEncrypt = Encoding.Unicode.GetBytes(data);
                return rsaCryptoServiceProvider.Encrypt(dataToEncrypt, false);
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Returns null on any failure, such as bytes encrypted under different keys, and
        /// LoadCredentials then returns null.
        /// </summary>
        private static string RSADecrypt(byte[] encryptedData)
        {
            try
            {
                // die Schlüssel aus den sicheren Container holen
                RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = RSAContainerStr });
                // einen neuen Container erstellen, falls noch keiner existiert
                rsaCryptoServiceProvider.PersistKeyInCsp = true;
                rsaCryptoServiceProvider.ExportParameters(true);

                // Darstellung zu String
                byte[] decryptedData = rsaCryptoServiceProvider.Decrypt(encryptedData, false);
                return Encoding.Unicode.GetString(decryptedData);
            }
            catch (Exception) { }
            return null;
        }            
    }    // class EvleNia





    /// <summary>
    /// Adds one GetResponse overload that runs through LormeRioAwareHttpWebRequest with the
    /// registry path and dialog texts given to the constructor.
    /// </summary>
    public class ZaldeTo:WebRequest
    {
        private string SubKey;
        private Dictionary<string, string> dicTranslation;
        public ZaldeTo(string reg_path, Dictionary<string, string> trans)
        {
            SubKey = reg_path;
            dicTranslation = trans;
        }
        /// <summary>
        /// A timeout of 0 keeps the default. A null content type and null bytes mean no
        /// Content-Type is set and no body is sent.
        /// </summary>
        public HttpWebResponse GetResponse(string url, string method,int timeout=0,string content_type=null,byte[] bytes=null)
        {
            LormeRioAwareHttpWebRequest reguest = LormeRioAwareHttpWebRequest.Create(url, SubKey, dicTranslation);
            reguest.Method = method;
            reguest.Timeout = timeout;
            reguest.ContentType = content_type;
            reguest.RequestBodyBytes = bytes;
            return reguest.GetResponse();
        }
    }
}
