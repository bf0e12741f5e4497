/*
 * Nested helper types for MainFrame. UserOptions holds editor settings in three ways: some
 * properties read and write GalriVia.Options.FTOptions directly, some copy each new value into a
 * static SharedResources member, and the rest are plain fields. It also turns stored lengths into
 * grid spacing and keeps the snap choices as one set of SnapMode bit flags in _f2309_. _cee_ wraps
 * a TripleDES provider so callers can encrypt bytes, or UTF-8 text as Base64, and decrypt them
 * again. The other classes carry data or sort things: components by origin X, and tool strips by
 * row and then column.
 */
using CefSharp;
using CefSharp.WinForms;
using DevExpress.Utils;
using DevExpress.Utils.Formatting.Helpers;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using FluidTools_Cloud.Functions.Format;
using FluidTools_Cloud.WebApiClasses.AzureBlob.ToolUpdate.Download;
using FluidTools_Cloud.WebApiClasses.AzureBlob.ToolUpdate.Upload;
using FluidTools_Cloud.WebApiClasses.FTServer;
using FluidTools_Cloud.WebApiClasses.FTWebApi;
using GalriVia;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Desktop;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using static DevExpress.XtraGrid.ColumnFilterPopupEnumDataSource;
using static DevExpress.XtraGrid.ColumnFilterPopupExcelDataSource;

namespace FluidTools
{
    #region settings
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region _c1e8_
        public partial class UserOptions
        {
            private MainFrame _f23f_;
            /// <summary>
            /// Has no storage of its own. Reads and writes go straight to
            /// FTOptions.ClassicMenuStrip, so any other code that reads that option sees the change
            /// at once.
            /// </summary>
            public bool _f257a_
            {
                get
                {
                    return GalriVia.Options.FTOptions.ClassicMenuStrip.Value;
                }
                set
                {
                    GalriVia.Options.FTOptions.ClassicMenuStrip.Value = value;
                }
            }
            public bool _f22eb_ = false;
            /// <summary>
            /// Forwards to FTOptions.ShowDidaExplanations in the same way, with no local copy to
            /// keep in step.
            /// </summary>
            public bool _f257d_
            {
                get
                {
                    return GalriVia.Options.FTOptions.ShowDidaExplanations.Value;
                }
                set
                {
                    GalriVia.Options.FTOptions.ShowDidaExplanations.Value = value;
                }
            }
            public System.Drawing.FontStyle _f22f0_ = System.Drawing.FontStyle.Regular;
            public GalriVia.FTComponent.ComponentGraphics.TriConStyle _f22f3_ = GalriVia.FTComponent.ComponentGraphics.TriConStyle.None;
            public bool _f257c_ = true;
            public bool _f257e_ = false;
            public bool _f257f_ = false;
            public bool _f2580_ = false;
            public bool _f2581_ = false;
            public bool _f2582_ = true;
            /// <summary>
            /// The setter stores the value first and then checks it. Any value containing "%%" is
            /// shown to the user in a message box, and it stays stored either way. The getter just
            /// returns the stored field.
            /// </summary>
            public string _f22f5_
            {
                get
                {
                    return _f22f4_;
                }
                set
                {
                    _f22f4_ = value;
                    if (_f22f4_.Contains("%%"))
                    {
                        System.Windows.Forms.MessageBox.Show(_f22f4_);
                    }
                }
            }
            public bool _f22fe_ = false;
            /// <summary>
            /// Derived, never stored. It is true when _f2582_ is set, when _f2322_ is false, or
            /// when _f2323_ is true. For example, with _f2582_ false, _f2322_ true and _f2323_
            /// false, it is false.
            /// </summary>
            public bool _f2583_ { get { return _f2582_ || !_f2322_ || _f2323_; } }

            public bool _f2586_ = false;
            public bool _f2587_ = false;
            public GalriVia.FTUnitLength _f2301_ = GalriVia.FTUnitLength.Unit_none;
            /// <summary>
            /// Scales _f1198_ by the unit in _f2301_. Unit_in returns it unchanged, Unit_cm divides
            /// by 2.54, Unit_none divides by 25.4, and Unit_Modul divides by 25.4 and then
            /// multiplies by scale and 1.5. Any other unit falls through and returns _f1198_
            /// unchanged, like Unit_in. Only Unit_Modul uses scale.
            /// </summary>
            private double _f2305_(double scale)
            {
                if (_f2301_ == GalriVia.FTUnitLength.Unit_in)
                {
                    return _f1198_;
                }
                else if (_f2301_ == GalriVia.FTUnitLength.Unit_cm)
                {
                    return _f1198_ / 2.54;
                }
                else if (_f2301_ == GalriVia.FTUnitLength.Unit_none)
                {
                    return _f1198_ / 25.4;
                }
                else if (_f2301_ == GalriVia.FTUnitLength.Unit_Modul)
                {
                    return (_f1198_ / 25.4) * scale * 1.5;
                }
                return _f1198_;
            }
            /// <summary>
            /// Multiplies the scaled value by 25.4 * 4 and rounds to 4 decimals. Examples:
            /// Unit_none with _f1198_ = 5 gives 5/25.4*101.6 = 20. Unit_cm with 1 gives 40.
            /// Unit_Modul with 5 and scale 2 gives 5/25.4*2*1.5*101.6 = 60.
            /// </summary>
            public double GridSpacing(double scale)
            {
                return System.Math.Round(_f2305_(scale) * 25.4 * 4, 4);
            }
            public GalriVia.FTUnitLength _f2304_ = GalriVia.FTUnitLength.Unit_m;
            /// <summary>
            /// Does the same unit scaling for _f2303_, selected by _f2304_, but has no Unit_Modul
            /// case. The default Unit_m, and any unit not listed, returns _f2303_ unchanged.
            /// </summary>
            private double _f2307_
            {
                get
                {
                    if (_f2304_ == GalriVia.FTUnitLength.Unit_in)
                    {
                        return _f2303_;
                    }
                    else if (_f2304_ == GalriVia.FTUnitLength.Unit_cm)
                    {
                        return _f2303_ / 2.54;
                    }
                    else if (_f2304_ == GalriVia.FTUnitLength.Unit_none)
                    {
                        return _f2303_ / 25.4;
                    }
                    return _f2303_;
                }
            }
            /// <summary>
            /// Multiplies the scaled value by 100 and rounds to 4 decimals. For example, Unit_cm
            /// with _f2303_ = 2.54 gives 1 * 100 = 100.
            /// </summary>
            public double _f2308_()
            {
                return System.Math.Round(_f2307_ * 100.0, 4);
            }
            public bool _f2589_ = false;

            /// <summary>
            /// Each of the six snap properties here owns one SnapMode bit in the shared _f2309_.
            /// The getter tests that bit. The setter ORs it in or masks it out and leaves the other
            /// bits alone. For example, setting Grid true and then EndPoint false keeps Grid set.
            /// </summary>
            public bool _f230a_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.Grid) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.Grid;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.Grid;
                    }
                }
            }
            public bool _f230b_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.EndPoint) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.EndPoint;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.EndPoint;
                    }
                }
            }
            public bool _f230c_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.MidPoint) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.MidPoint;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.MidPoint;
                    }
                }
            }
            public bool _f230d_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.Center) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.Center;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.Center;
                    }
                }
            }
            public bool _f230e_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.Intersection) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.Intersection;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.Intersection;
                    }
                }
            }
            public bool _f230f_
            {
                get
                {
                    return (_f2309_ & GalriVia.FTCircuit.SnapMode.Connector) != 0;
                }
                set
                {
                    if (value)
                    {
                        _f2309_ |= GalriVia.FTCircuit.SnapMode.Connector;
                    }
                    else
                    {
                        _f2309_ &= ~GalriVia.FTCircuit.SnapMode.Connector;
                    }
                }
            }
            /// <summary>
            /// The unit is stored in the options as a string. FTConvert turns it into an
            /// FTUnitLength when read and back into a string when written, so the stored form is
            /// always the string form.
            /// </summary>
            public GalriVia.FTUnitLength _f2314_
            {
                get
                {
                    return GalriVia.FTConvert.GetFTUnitLength(GalriVia.Options.FTOptions.DimensionUnit.Value);
                }
                set
                {
                    GalriVia.Options.FTOptions.DimensionUnit.Value = GalriVia.FTConvert.GetUnitLengthStr(value);
                }
            }
            /// <summary>
            /// Forwards straight to the DimensionDecimals option, with no range check here.
            /// </summary>
            public int _f2316_
            {
                get { return GalriVia.Options.FTOptions.DimensionDecimals.Value; }
                set { GalriVia.Options.FTOptions.DimensionDecimals.Value = value; }
            }
            public bool _f2323_ = false;
            public bool _f2326_ = false;
            public bool _f2327_ = false;
            public bool _f25a8_ = false;
            public int _f2328_ = -1;
            public bool _f25a9_ = false;
            public bool _f232b_ = false;
            public bool _f232c_ = false;
            public bool _f2334_ = false;
            public bool _f2335_ = false;

            public bool _f25aa_ = false;
            public bool _f233a_ = false;
            public bool _f233b_ = false;
            public int _f2347_ = -1;
            public int _f2348_ = -1;
            /// <summary>
            /// These five properties, and the two groups of five after them, forward to the same
            /// five members of _f25b4_, _f25b5_ and _f25b6_. Only the target object differs, so
            /// reading them needs those objects to be assigned.
            /// </summary>
            public bool _f233c_
            {
                get
                {
                    return _f25b4_._f25af_;
                }
                set
                {
                    _f25b4_._f25af_ = value;
                }
            }
            public bool _f233d_
            {
                get
                {
                    return _f25b4_._f25b0_;
                }
                set
                {
                    _f25b4_._f25b0_ = value;
                }
            }
            public bool _f25b7_
            {
                get
                {
                    return _f25b4_._f25b1_;
                }
                set
                {
                    _f25b4_._f25b1_ = value;
                }
            }
            public System.Drawing.Point _f233e_
            {
                get
                {
                    return _f25b4_._f25b2_;
                }
                set
                {
                    _f25b4_._f25b2_ = value;
                }
            }
            public System.Drawing.Size _f233f_
            {
                get
                {
                    return _f25b4_._f25b3_;
                }
                set
                {
                    _f25b4_._f25b3_ = value;
                }
            }
            /// <summary>
            /// Same five-member forwarding pattern, aimed at _f25b5_.
            /// </summary>
            public bool _f2341_
            {
                get
                {
                    return _f25b5_._f25af_;
                }
                set
                {
                    _f25b5_._f25af_ = value;
                }
            }
            public bool _f2342_
            {
                get
                {
                    return _f25b5_._f25b0_;
                }
                set
                {
                    _f25b5_._f25b0_ = value;
                }
            }
            public bool _f25b8_
            {
                get
                {
                    return _f25b5_._f25b1_;
                }
                set
                {
                    _f25b5_._f25b1_ = value;
                }
            }
            public System.Drawing.Point _f2343_
            {
                get
                {
                    return _f25b5_._f25b2_;
                }
                set
                {
                    _f25b5_._f25b2_ = value;
                }
            }
            public System.Drawing.Size _f2344_
            {
                get
                {
                    return _f25b5_._f25b3_;
                }
                set
                {
                    _f25b5_._f25b3_ = value;
                }
            }
            /// <summary>
            /// Same five-member forwarding pattern, aimed at _f25b6_.
            /// </summary>
            public bool _f25b9_
            {
                get
                {
                    return _f25b6_._f25af_;
                }
                set
                {
                    _f25b6_._f25af_ = value;
                }
            }
            public bool _f25ba_
            {
                get
                {
                    return _f25b6_._f25b0_;
                }
                set
                {
                    _f25b6_._f25b0_ = value;
                }
            }
            public bool _f25bb_
            {
                get
                {
                    return _f25b6_._f25b1_;
                }
                set
                {
                    _f25b6_._f25b1_ = value;
                }
            }
            public System.Drawing.Point _f25bc_
            {
                get
                {
                    return _f25b6_._f25b2_;
                }
                set
                {
                    _f25b6_._f25b2_ = value;
                }
            }
            public System.Drawing.Size _f25bd_
            {
                get
                {
                    return _f25b6_._f25b3_;
                }
                set
                {
                    _f25b6_._f25b3_ = value;
                }
            }
            public int _f2371_ = 0;
            public int _f2372_ = 0;
            public int _f2373_ = 0;
            public int _f2374_ = 0;

            /// <summary>
            /// The chained assignment writes the value to the static SharedResources member and
            /// then to the backing field. The getter reads only the backing field, so a write made
            /// directly to SharedResources is not seen here. The next three properties follow the
            /// same pattern.
            /// </summary>
            public bool _f404_
            {
                get
                {
                    return _f25cf_;
                }
                set
                {
                    _f25cf_ = SharedResources._f404_ = value;
                }
            }
            public bool _f405_
            {
                get
                {
                    return _f25d0_;
                }
                set
                {
                    _f25d0_ = SharedResources._f405_ = value;
                }
            }
            public bool _f235a_
            {
                get
                {
                    return _f25d1_;
                }
                set
                {
                    _f25d1_ = SharedResources._f235a_ = value;
                }
            }
            public bool _f235b_
            {
                get
                {
                    return _f25d2_;
                }
                set
                {
                    _f25d2_ = SharedResources._f235b_ = value;
                }
            }

            public bool _f258b_ = true;
            public bool _f258c_ = false;
            public bool _f2595_ = false;
            public bool _f2596_ = false;
            public bool _fe45_ = false;
            public bool _f403_ = false;
            public bool _fed2_ = false;
            public bool _f2310_ = false;
            public bool _f2312_ = false;
            public bool _f2597_ = false;
            public bool _f2599_ = false;
            public bool _f259f_ = false;

            public bool _f83d_ = false;
            public bool _f783_ = false;

            #region _f25d3_
            /// <summary>
            /// Backing field for _f25d4_. Its setter copies each value to SharedResources too, the
            /// same way as the properties above.
            /// </summary>
            private bool _f25d3_ = false;

            public bool _f25d4_
            {
                get
                {
                    return _f25d3_;
                }
                set
                {
                    _f25d3_ = SharedResources._f25d4_ = value;
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion

    #region show_license
    #region rla
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region _c1ed_
        /// <summary>
        /// Data carrier with no behaviour. ret starts at -1, _f1bb0_ starts at 0, and the other
        /// numbers keep their default 0 until a caller fills them in.
        /// </summary>
        public class _cec_
        {
            public int ret = -1;
            public String domain;
            public GalriVia._c273_._f45f8_ lic;
            public int total;
            public int used;
            public int _f1baf_;
            public uint _f1bb0_ = 0;
        }
        /// <summary>
        /// Another field-only carrier. Nothing here checks that total, used and free agree with
        /// each other. Both strings start as null.
        /// </summary>
        public class _ced_
        {
            public int total;
            public int used;
            public int free;
            public GalriVia._c273_._f45f9_ _f1c25_;
            public String _f1bb0_ = null;
            public String _f1c26_ = null;
        }
        #endregion
    }
    #endregion
    #endregion

    #region encryption
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Thin wrapper around one TripleDESCryptoServiceProvider. Key, IV, Encrypt and Decrypt all
        /// go through the provider in symm, so swapping it through _f1c2d_ changes how every later
        /// call behaves.
        /// </summary>
        public class _cee_
        {
            TripleDESCryptoServiceProvider symm = null;
            /// <summary>
            /// A new TripleDESCryptoServiceProvider makes its own random key and IV. Data encrypted
            /// with this instance can only be decrypted by someone who has read Key and IV from it.
            /// </summary>
            public _cee_()
            {
                symm = new TripleDESCryptoServiceProvider();
                symm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            }
            /// <summary>
            /// Uses the given provider as it is. Its padding is not forced to PKCS7 as the other
            /// two constructors do.
            /// </summary>
            public _cee_(TripleDESCryptoServiceProvider provider)
            {
                symm = provider;
            }
            /// <summary>
            /// Key and IV are set after padding. The provider rejects sizes other than a 16- or
            /// 24-byte key and an 8-byte IV by throwing CryptographicException out of the
            /// constructor.
            /// </summary>
            public _cee_(Byte[] key, Byte[] iv)
            {
                symm = new TripleDESCryptoServiceProvider();
                symm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                symm.Key = key;
                symm.IV = iv;
            }
            public TripleDESCryptoServiceProvider _f1c2d_
            {
                set { symm = value; }
                get { return symm; }
            }
            /// <summary>
            /// Both properties pass through to the provider. The provider returns its own arrays,
            /// so a caller that edits the returned array may not change the key actually used.
            /// </summary>
            public Byte[] Key
            {
                set { symm.Key = value; }
                get { return symm.Key; }
            }
            public Byte[] IV
            {
                set { symm.IV = value; }
                get { return symm.IV; }
            }
            public Byte[] Encrypt(Byte[] data)
            {
                return Encrypt(data, data.Length);
            }
            /// <summary>
            /// Encrypts the first length bytes of data. The result is padded with PKCS7 to the next
            /// multiple of 8 bytes, for example 5 bytes become 8 and 16 bytes become 24. A
            /// CryptographicException is swallowed and null is returned.
            /// </summary>
            public Byte[] Encrypt(Byte[] data, int length)
            {
                try
                {
                    MemoryStream ms = new MemoryStream();
                    CryptoStream cs = new CryptoStream(ms, symm.CreateEncryptor(symm.Key, symm.IV), System.Security.Cryptography.CryptoStreamMode.Write);
                    cs.Write(data, 0, length);
                    // FlushFinalBlock writes the padded last block. Without it, ms would be
                    // missing the final bytes.
                    cs.FlushFinalBlock();

                    // The array is copied out before the streams are closed.
                    byte[] enc = ms.ToArray();

                    cs.Close();
                    ms.Close();

                    return enc;
                }
                catch (CryptographicException)
                {
                }
                return null;
            }
            /// <summary>
            /// Takes the UTF-8 bytes of text, encrypts them and returns the result as Base64. The
            /// output is always whole 8-byte blocks, so "abc" becomes 8 bytes, or 12 Base64
            /// characters.
            /// </summary>
            public String _f1c2e_(String text)
            {
                return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text)));
            }
            public Byte[] Decrypt(Byte[] data)
            {
                return Decrypt(data, data.Length);
            }
            /// <summary>
            /// The buffer is length bytes long, which is the ciphertext size. The plaintext is
            /// shorter by the padding, so the bytes after it stay zero. For example, 8 ciphertext
            /// bytes for "abc" leave 5 trailing zeros.
            /// </summary>
            public Byte[] Decrypt(Byte[] data, int length)
            {
                try
                {
                    CryptoStream cs = new CryptoStream(new MemoryStream(data), symm.CreateDecryptor(symm.Key, symm.IV), System.Security.Cryptography.CryptoStreamMode.Read);
                    byte[] rk = new byte[length];
                    cs.Read(rk, 0, rk.Length);
                    return rk;
                }
                catch (CryptographicException)
                {
                }
                return null;
            }
            /// <summary>
            /// Base64-decodes, decrypts and reads the bytes as UTF-8. TrimEnd('\0') then removes
            /// the zero bytes left by the padding gap in Decrypt. Text that really ends in NUL
            /// characters loses them too.
            /// </summary>
            public String _f1c2f_(String data)
            {
                return System.Text.Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(data))).TrimEnd('\0');
            }
        }
    }
    #endregion

    #region collect_bom
    public partial class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds a file name with two numbers. Nothing here enforces that they are unique.
        /// </summary>
        public class _cf0_
        {
            public String file_name;
            public long _f1163_;
            public long _fc96_;
            public _cf0_(String _t, long id, long number)
            {
                file_name = _t;
                _f1163_ = id;
                _fc96_ = number;
            }
            /// <summary>
            /// WinForms list controls show an item's ToString result, so this item appears as its
            /// file name.
            /// </summary>
            public override String ToString()
            {
                return file_name;
            }
        }
    }
    #endregion


    #region designer_diagram_editing_tools
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region calc_modules
        /// <summary>
        /// Work record keyed by the number passed to the constructor. _f1ce9_ starts as null, and
        /// the other references stay null until a caller sets them.
        /// </summary>
        private class _cf3_
        {
            public ulong jobNumber = 0;
            public GalriVia.FTProject.ReferenceTree _f1ce7_;
            public GalriVia.FTObject.ReferenceDictionary _f1ce8_;
            public System.Collections.Hashtable _f1ce9_ = null;
            public System.Collections.Generic.Dictionary<long, GalriVia.FTCircuit> common_comp_circs;
            public _cf3_(ulong jn)
            {
                jobNumber = jn;
            }
        }
        /// <summary>
        /// Holds a set of components, the minimum and maximum values passed in, and left and right
        /// connector lists.
        /// </summary>
        private class Module
        {
            public System.Collections.Generic.HashSet<GalriVia.FTComponent> comps;
            public double minimum;
            public double maximum;

            public System.Collections.Generic.List<GalriVia.FTConnector> _f1e04_ = null;
            public System.Collections.Generic.List<GalriVia.FTConnector> _f1e05_ = null;
            /// <summary>
            /// The constructor stores the references it is given and does not copy them. Later
            /// changes to the passed-in set or lists show through in the Module.
            /// </summary>
            public Module(System.Collections.Generic.HashSet<GalriVia.FTComponent> _comps, double _x_min, double _x_max, System.Collections.Generic.List<GalriVia.FTConnector> _left_cons, System.Collections.Generic.List<GalriVia.FTConnector> _right_cons)
            {
                comps = _comps;
                minimum = _x_min;
                maximum = _x_max;
                _f1e04_ = _left_cons;
                _f1e05_ = _right_cons;
            }
        }
        /// <summary>
        /// Sorts components by GraphProps.origin.X, smallest first.
        /// </summary>
        private class OriginXComparer : System.Collections.Generic.IComparer<GalriVia.FTComponent>
        {
            public int Compare(GalriVia.FTComponent a, GalriVia.FTComponent b)
            {
                // The difference is cut to int toward zero, so X values closer than 1 apart
                // compare as equal. For example, 10.7 against 10.2 gives 0.5, which becomes 0.
                return (int)(a.GraphProps.origin.X - b.GraphProps.origin.X);
            }
        }
        #endregion

        #region collect_reference_data
        /// <summary>
        /// Pairs a file with display text. The text is optional.
        /// </summary>
        public class _cf4_
        {
            public String file;
            public String text;

            public _cf4_(String _f, String _t)
            {
                file = _f;
                text = _t;
            }
            /// <summary>
            /// Non-blank text is shown after passing through SharedResources.TransProg. Null, empty
            /// or whitespace text falls back to the file name.
            /// </summary>
            public override String ToString()
            {
                if (!String.IsNullOrWhiteSpace(text))
                {
                    return GalriVia.SharedResources.TransProg(text, true);
                }
                return file;
            }
        }
        /// <summary>
        /// Orders tool strips top to bottom and then left to right. Each strip gets the key Y*1000
        /// + X, and the comparer returns the difference between the two keys.
        /// </summary>
        public class ToolStripLocationComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(object x, object y)
            {
                System.Windows.Forms.ToolStrip t1 = (System.Windows.Forms.ToolStrip)x;
                System.Windows.Forms.ToolStrip t2 = (System.Windows.Forms.ToolStrip)y;
                // For example, a strip at X=50, Y=25 has key 25050 and one at X=900, Y=0 has key
                // 900, so the second sorts first. This row-then-column order only holds while X
                // stays below 1000. An object that is not a ToolStrip throws InvalidCastException.
                return ((t1.Location.Y * 1000 + t1.Location.X) - (t2.Location.Y * 1000 + t2.Location.X));
            }
        }
        /// <summary>
        /// Record of text fields that all start as empty strings, plus one number, _f1f2c_, that
        /// starts at -1.
        /// </summary>
        private class _cf6_
        {
            public String _f1f25_ = "";
            public String type = "";
            public String _f1f2a_ = "";
            public String _f1f2b_ = "";
            public double _f1f2c_ = -1;
            public String _f1f2d_ = "";
            public String ident1 = "";
            public String ident2 = "";
            public String _f1918_ = "";
            public String designation = "";
            public String sym_name = "";
            public String description = "";
            public String _f1f2e_ = "";
            /// <summary>
            /// MemberwiseClone makes a shallow copy. Every field is a string or a double, so the
            /// clone is fully independent: changing a field on one copy never affects the other.
            /// </summary>
            public MainFrame._cf6_ Clone()
            {
                return (MainFrame._cf6_)this.MemberwiseClone();
            }
        }
        #endregion
    }
    #endregion
}
