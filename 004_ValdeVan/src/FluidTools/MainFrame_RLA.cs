/*
 * Lets the form exchange license data with a separate process through values under a current-user
 * registry key. RLA writes a masked request into "UPDATE". A caller-supplied progress procedure
 * then runs a worker that polls the same key once a second for "LicCount", "MESSAGE" or "CANCEL".
 * EncryptText, DecryptText and HandleRLAUpdate XOR characters with the shared static keyTable,
 * starting at an offset made by XOR-ing the characters of a string, so both sides of an exchange
 * must use the same string, which is _f1b81_ for updates. HandleRLAUpdate turns a reply back into
 * text and a number. Three small types follow: two data holders and an MDI container form.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using FluidTools_Cloud.WebApiClasses.AzureBlob.ToolUpdate.Download;
using FluidTools_Cloud.WebApiClasses.FTServer;
using FluidTools_Cloud.WebApiClasses.FTWebApi;
using GalriVia;
using Microsoft.Identity.Client;
using Microsoft.Win32;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using static DevExpress.Utils.Svg.CommonSvgImages;
using static DevExpress.XtraGrid.ColumnFilterPopupEnumDataSource;
using static DevExpress.XtraGrid.ColumnFilterPopupExcelDataSource;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region rla
        /// <summary>
        /// Each instance is bound to one registry subkey path given at construction; every registry
        /// method reopens that path under HKEY_CURRENT_USER for writing on each call.
        /// </summary>
        public class RLA
        {
            /// <summary>
            /// The progress procedure gets an args array whose only element is a
            /// WaitForRLAInfoDelegate to run on a BackgroundWorker; its object result is cast back
            /// to String, so a non-string result counts as null.
            /// </summary>
            public delegate Object CallProgressProcedureDelegate(object[] Args, bool cancel_button, bool topmost, String title);
            public delegate String WaitForRLAInfoDelegate(BackgroundWorker worker);

            public bool _f1b84_ = false;
            public DateTime _f1b82_ = DateTime.Now.Subtract(new TimeSpan(0, 1, 0));
            String registryPath;
            public ToolStripMenuItem _f1b86_ = null;
            public ToolStripMenuItem _f1b87_ = null;
            CallProgressProcedureDelegate callProgressProcedure;
            Random random;
            /// <summary>
            /// Starts at 456, the upper bound that WriteNextRLAUpdate allows; HandleRLAUpdate uses
            /// it as the index into XMLInOut.stat_str, so it must stay a valid index there.
            /// </summary>
            public int current_lic_index = 456;
            public bool _f1b83_ = true;
            public bool _f1b8d_;
            /// <summary>
            /// Holds the construction time until GetExpirationTime succeeds and replaces it with
            /// the SessionExp value in local time.
            /// </summary>
            public DateTime _f1b8c_ = DateTime.Now;
            /// <summary>
            /// Shared by every instance and by the static masking methods; the masking loops wrap
            /// their index to 0 once it reaches Length (258).
            /// </summary>
            static byte[] keyTable = new byte[258];

            /// <summary>
            /// The XOR of this string's characters picks the keyTable start offset for update
            /// requests and replies; it is static, so all instances share it.
            /// </summary>
            public static String _f1b81_ = "";
            public static long _f1b5a_ = 0;

            public RLA(String rk, CallProgressProcedureDelegate progressProcedure)
            {
                registryPath = rk;
                callProgressProcedure = progressProcedure;
                // Math.Max keeps the divisor at least 1, because Millisecond can be 0. A negative
                // hash code gives a negative seed, which Random accepts.
                random = new Random(rk.GetHashCode() % Math.Max(1, System.DateTime.Now.Millisecond));
            }

            /// <summary>
            /// Runs WaitForLicenseCount inside the progress procedure. A null result from
            /// cancelling, from a matching CANCEL value or from a failed read sets cancelled. An
            /// exception from the procedure returns null and leaves cancelled untouched.
            /// </summary>
            public String _f1b8a_(ref bool cancelled)
            {
                try
                {
                    Object[] args = new Object[1] {
                        (WaitForRLAInfoDelegate)this.WaitForLicenseCount
                    };

                    String result = callProgressProcedure(args, true, false, "~TitleWaitWhileSearchingLicenseServers") as String;
                    if (result == null)
                    {
                        cancelled = true;
                    }

                    return result;
                }
                catch
                {
                }
                return null;
            }

            private String WaitForLicenseCount(BackgroundWorker worker)
            {
                String result = null;

                // The id is read once before the loop. Only a CANCEL value equal to its decimal
                // text ends this wait; any other CANCEL value is ignored here, unlike in
                // GetNextRLAMessage.
                long cancelId = SharedResources._f33e5_;
                while (true)
                {
                    if (worker.CancellationPending)
                    {
                        return null;
                    }

                    try
                    {
                        RegistryKey regKey = Registry.CurrentUser.OpenSubKey(this.registryPath, true);
                        if (regKey != null)
                        {
                            try
                            {
                                String cancelValue = (String)regKey.GetValue("CANCEL", "");
                                if (!String.IsNullOrEmpty(cancelValue) && cancelValue == cancelId.ToString())
                                {
                                    result = null;
                                    break;
                                }

                                String licCount = (String)regKey.GetValue("LicCount", "");
                                if (!String.IsNullOrEmpty(licCount))
                                {
                                    result = licCount;
                                    // Clearing LicCount consumes the value, so a later wait does
                                    // not pick up the same count again.
                                    regKey.SetValue("LicCount", "");
                                    break;
                                }
                            }
                            catch
                            {
                            }
                            regKey.Close();
                        }
                    }
                    catch { }
                    // The loop ends only through worker cancellation, a matching CANCEL or a
                    // non-empty LicCount; registry errors are swallowed and retried after this
                    // pause.
                    System.Threading.Thread.Sleep(1000);
                }

                return result;
            }

            /// <summary>
            /// SessionExp is read as Unix seconds, so "3600" means 3600 seconds after the epoch,
            /// shown in local time. Values of three characters or fewer are ignored. A parse
            /// failure is caught, so found stays false and _f1b8c_ keeps its value.
            /// </summary>
            public bool GetExpirationTime()
            {
                bool found = false;

                try
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
                    if (regKey != null)
                    {
                        try
                        {
                            String sessionExp = (String)regKey.GetValue("SessionExp", "");
                            if (!String.IsNullOrEmpty(sessionExp) && sessionExp.Length > 3)
                            {
                                _f1b8c_ = DateTimeOffset.FromUnixTimeSeconds(long.Parse((sessionExp))).LocalDateTime;
                                found = true;
                            }
                            regKey.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }

                return found;
            }

            /// <summary>
            /// Works like _f1b8a_, but the worker returns the first registry message rather than a
            /// license count.
            /// </summary>
            private String WaitForRLAMessage(ref bool cancelled)
            {
                try
                {
                    Object[] args = new Object[1] {
                        (WaitForRLAInfoDelegate)this.WaitForRLAInfo
                    };

                    String result = callProgressProcedure(args, true, false, "~TitleWaitWhileSearchingLicenseServers") as String;
                    if (result == null)
                    {
                        cancelled = true;
                    }

                    return result;
                }
                catch
                {
                }
                return null;
            }

            /// <summary>
            /// Returns the first non-null result of GetNextRLAMessage, checking once a second. Any
            /// exception ends the wait with null, which the caller treats as cancelled.
            /// </summary>
            private String WaitForRLAInfo(BackgroundWorker worker)
            {
                try
                {
                    while (true)
                    {
                        if (worker.CancellationPending)
                        {
                            return null;
                        }

                        String message = GetNextRLAMessage();
                        if (message != null)
                        {
                            return message;
                        }

                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception)
                {
                }
                return null;
            }

            /// <summary>
            /// CANCEL takes priority and is returned without being cleared, so every call returns
            /// it until WriteNextRLAUpdate clears it. MESSAGE is cleared after it is read, so each
            /// message is returned once.
            /// </summary>
            public String GetNextRLAMessage()
            {
                String result = null;
                try
                {
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
                    if (regKey != null)
                    {
                        try
                        {
                            String cancelValue = (String)regKey.GetValue("CANCEL", "");
                            if (!String.IsNullOrEmpty(cancelValue))
                            {
                                result = cancelValue;
                            }
                            else
                            {
                                String message = (String)regKey.GetValue("MESSAGE", "");
                                if (!String.IsNullOrEmpty(message))
                                {
                                    result = message;
                                    regKey.SetValue("MESSAGE", "");
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        regKey.Close();
                    }
                }
                catch (Exception)
                {
                }

                return result;
            }

            /// <summary>
            /// Order does not matter and an empty string gives 0. A null string throws inside
            /// foreach, the exception is caught, and the result is 0. For example, "AB" gives 0x41
            /// ^ 0x42 = 3.
            /// </summary>
            public static int GetStartValue(String guid)
            {
                int startValue = 0;

                try
                {
                    foreach (char c in guid)
                    {
                        startValue ^= c;
                    }
                }
                catch (Exception)
                {
                }

                return startValue;
            }

            /// <summary>
            /// Each character is XOR-ed with keyTable bytes from the start offset onward and
            /// written as uppercase hex; from offset 3, three characters use keyTable[3], [4] and
            /// [5]. X2 is only a minimum width, so DecryptText's two-digit pairing holds only when
            /// each result fits in a byte. Null or empty text, or any exception, returns the input
            /// unchanged.
            /// </summary>
            public static String EncryptText(String txt, String strForHashCalc)
            {
                String result = txt;
                try
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        int val = GetStartValue(strForHashCalc);
                        StringBuilder sb = new StringBuilder();

                        int index = val;

                        foreach (char c in txt)
                        {
                            int value = keyTable[index++] ^ c;
                            sb.Append(String.Format("{0:X2}", value));

                            if (index >= keyTable.Length)
                            {
                                index = 0;
                            }
                        }

                        result = sb.ToString();
                    }
                }
                catch
                {
                }
                return result;
            }

            /// <summary>
            /// Reverses EncryptText by reading two hex digits per character with the same offset
            /// and wrap. Unlike EncryptText, null or empty input gives null. A parse error, or an
            /// odd length that makes Substring throw, returns txt unchanged.
            /// </summary>
            public static String DecryptText(String txt, String strForHashCalc)
            {
                String result = txt;
                try
                {
                    if (String.IsNullOrEmpty(txt))
                    {
                        return null;
                    }

                    int val = GetStartValue(strForHashCalc);
                    StringBuilder sb = new StringBuilder();

                    int index = val;
                    for (int i = 0; i < txt.Length; i += 2)
                    {
                        int value = keyTable[index++] ^ Int16.Parse(txt.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

                        sb.Append((char)value);

                        if (index >= keyTable.Length)
                        {
                            index = 0;
                        }
                    }

                    result = sb.ToString();
                }
                catch
                {
                }

                return result;
            }

            /// <summary>
            /// When _f1b83_ is false, a random index from 0 to 455 replaces current_lic_index;
            /// otherwise the current value is kept and values above 456 fall back to 0. The code is
            /// (2000 - index) XOR one keyTable byte, multiplied by the shared id, then written as
            /// hex and masked with _f1b81_. For index 456 the value before the XOR is 1544.
            /// </summary>
            public void WriteNextRLAUpdate()
            {
                try
                {
                    int val = SharedResources._f33e5_;

                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
                    if (regKey != null)
                    {
                        if (!_f1b83_)
                        {
                            current_lic_index = random.Next(456);
                        }

                        if (current_lic_index > 456)
                        {
                            current_lic_index = 0;
                        }
                        int code = (2000 - current_lic_index) ^ RLA.keyTable[val % RLA.keyTable.Length];
                        code *= val;

                        String codeHex = code.ToString("X");

                        // MESSAGE and CANCEL are cleared before the request is written, so later
                        // polls see only answers to this request.
                        regKey.SetValue("MESSAGE", "");
                        regKey.SetValue("CANCEL", "");
                        regKey.SetValue("UPDATE", "");
                        regKey.SetValue("UPDATE", RLA.EncryptText(codeHex, _f1b81_));
                        regKey.Close();

                        // Marks a request as outstanding. A failure here, or any call to
                        // HandleRLAUpdate, clears the flag again.
                        _f1b84_ = true;
                    }
                }
                catch (Exception)
                {
                    _f1b84_ = false;
                }
            }

            /// <summary>
            /// Skips the first four characters of buf and turns the rest into bytes from uppercase
            /// hex pairs, with at most 512 bytes. Each byte is XOR-ed with keyTable from the same
            /// offset GetStartValue would give for _f1b81_. The first four bytes are ASCII digits
            /// combined into a number, and that number is subtracted from 2000, which reverses the
            /// 2000 - index step in WriteNextRLAUpdate. Any exception returns -1.
            /// </summary>
            public int HandleRLAUpdate(String buf)
            {
                try
                {
                    String result = buf.Substring(4);
                    String s = RLA.DecryptText(buf, _f1b81_);

                    byte[] bytes = new byte[512];

                    for (int i = 0; i < (result.Length / 2); i++)
                    {
                        // Letters above '9' subtract 55, so 'A' (65) becomes 10, and digits
                        // subtract 48. The pair "A7" therefore gives (10 << 4) + 7 = 167.
                        int a = (result[2 * i] > '9') ? (result[2 * i] - 55) : (result[2 * i] - 48);
                        int b = (result[2 * i + 1] > '9') ? (result[2 * i + 1] - 55) : (result[2 * i + 1] - 48);

                        bytes[i] = (byte)((a << 4) + b);
                    }

                    int val = 0;
                    for (int i = 0; i < _f1b81_.Length; ++i)
                    {
                        val = val ^ _f1b81_[i];
                    }

                    for (int i = 0; i < (result.Length / 2); ++i)
                    {
                        bytes[i] = (byte)(keyTable[val++] ^ bytes[i]);
                        if (val >= keyTable.Length)
                        {
                            val = 0;
                        }
                    }


                    // The text starts after the four digit bytes and leaves out the last byte. For
                    // example, 20 hex characters make 10 bytes, which gives 5 text bytes from
                    // offset 4, decoded with the system default code page.
                    String statText = Encoding.Default.GetString(bytes, 4, (result.Length / 2) - 4 - 1);
                    XMLInOut.stat_str[current_lic_index] = statText;
                    int i16Liz = ((bytes[0] - 48) * 1000 + (bytes[1] - 48) * 100 + (bytes[2] - 48) * MaxLRUItems + bytes[3] - 48);
                    i16Liz = 2000 - i16Liz;
                    return i16Liz;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs on both success and failure, so a reply always closes the request that
                    // WriteNextRLAUpdate opened.
                    _f1b84_ = false;
                }

                return -1;
            }
        }

        /// <summary>
        /// Holds four flags that default to true and nine counters that default to zero; it has no
        /// logic.
        /// </summary>
        public class _ceb_
        {
            public bool _f1ba1_ = true;
            public bool _f1ba2_ = true;
            public bool _f1ba3_ = true;
            public bool _f1ba4_ = true;
            public int _f1ba5_ = 0;
            public int _f1ba6_ = 0;
            public int _f1ba7_ = 0;
            public int _f1ba8_ = 0;
            public int _f1ba9_ = 0;
            public int _f1baa_ = 0;
            public int _f1bab_ = 0;
            public int _f1bac_ = 0;
            public int _f1bad_ = 0;
        }

        /// <summary>
        /// Holds a parent form and a day count. The four-argument constructor also stores a string
        /// and a string array, which the two-argument constructor leaves null. _f1c39_ starts at
        /// -1.
        /// </summary>
        private class _cef_
        {
            public Form parent;
            public int _f1c36_;
            public String _f1c37_ = null;
            public String[] _f1c38_ = null;
            public int _f1c39_ = -1;

            public _cef_(Form p, int days)
            {
                parent = p;
                _f1c36_ = days;
            }

            public _cef_(Form p, int days, String w, String[] t)
            {
                parent = p;
                _f1c36_ = days;
                _f1c37_ = w;
                _f1c38_ = t;
            }
        }
        #endregion

        #region mdi_container
        /// <summary>
        /// Form that acts as an MDI container, so other forms can be opened as its children.
        /// </summary>
        public class _cf2_ : System.Windows.Forms.Form
        {
            public _cf2_()
            {
                IsMdiContainer = true; this.InitializeComponent();
            }

            private void InitializeComponent()
            {
                this.IsMdiContainer = true;
            }
        }
        #endregion
    }
}
