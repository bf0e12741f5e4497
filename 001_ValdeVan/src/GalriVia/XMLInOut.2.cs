using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Data;
using FTDrawing;

using System.Threading.Tasks;

namespace GalriVia
{
    public partial class XMLInOut
    {        
        public static string _f47c7_ { get { return stat_str[399]; } }
        public static string _f47c8_ { get { return stat_str[400]; } }
        public static string _f47c9_ { get { return stat_str[401]; } }
        public static string _f47ca_ { get { return stat_str[402]; } }
        public static string _f47cb_ { get { return stat_str[403]; } }
        public static string _f47cc_ { get { return stat_str[404]; } }
        public static string _f47cd_ { get { return stat_str[405]; } }
        public static string _f47ce_ { get { return stat_str[406]; } }
        public static string _f47cf_ { get { return stat_str[407]; } }
        public static string _f47d0_ { get { return stat_str[408]; } }
        public static string _f47d1_ { get { return stat_str[409]; } }
        public static string _f47d2_ { get { return stat_str[410]; } }
        public static string _f47d3_ { get { return stat_str[411]; } }
        public static string _f47d4_ { get { return stat_str[412]; } }
        public static string _f47d5_ { get { return stat_str[413]; } }
        public static string _f47d6_ { get { return stat_str[414]; } }
        public static string _f47d7_ { get { return stat_str[415]; } }
        public static string _f47d8_ { get { return stat_str[416]; } }
        public static string _f47d9_ { get { return stat_str[417]; } }
        public static string _f47da_ { get { return stat_str[418]; } }
        public static string _f47db_ { get { return stat_str[419]; } }
        public static string _f47dc_ { get { return stat_str[420]; } }
        public static string _f47dd_ { get { return stat_str[421]; } }
        public static string _f47de_ { get { return stat_str[422]; } }
        public static string _f47df_ { get { return stat_str[423]; } }
        public static string _f47e0_ { get { return stat_str[424]; } }
        public static string _f47e1_ { get { return stat_str[425]; } }
        public static string _f47e2_ { get { return stat_str[426]; } }
        public static string _f47e3_ { get { return stat_str[427]; } }
        public static string _f47e4_ { get { return stat_str[428]; } }
        public static string _f47e5_ { get { return stat_str[429]; } }
        public static string _f47e6_ { get { return stat_str[430]; } }
        public static string _f47e7_ { get { return stat_str[431]; } }
        public static string _f47e8_ { get { return stat_str[432]; } }
        public static string _f47e9_ { get { return stat_str[433]; } }
        public static string _f47ea_ { get { return stat_str[434]; } }
        public static string _f47eb_ { get { return stat_str[435]; } }
        public static string _f47ec_ { get { return stat_str[436]; } }
        public static string _f47ed_ { get { return stat_str[437]; } }
        public static string _f47ee_ { get { return stat_str[438]; } }
        public static string _f47ef_ { get { return stat_str[439]; } }
        public static string _f47f0_ { get { return stat_str[440]; } }
        public static string _f47f1_ { get { return stat_str[441]; } }
        public static string _f47f2_ { get { return stat_str[442]; } }
        public static string _f47f3_ { get { return stat_str[443]; } }
        public static string _f47f4_ { get { return stat_str[444]; } }
        public static string _f47f5_ { get { return stat_str[445]; } }
        public static string _f47f6_ { get { return stat_str[446]; } }
        public static string _f47f7_ { get { return stat_str[447]; } }
        public static string _f47f8_ { get { return stat_str[448]; } }
        public static string _f47f9_ { get { return stat_str[449]; } }
        public static string _f47fa_ { get { return stat_str[450]; } }
        public static string _f47fb_ { get { return stat_str[451]; } }
        public static string _f47fc_ { get { return stat_str[452]; } }
        public static string _f4637_ { get { return stat_str[453]; } }
        public static string _f47fd_ { get { return stat_str[454]; } }
        public static string _f47fe_ { get { return stat_str[455]; } }
        public static string _f47ff_ { get { return stat_str[456]; } }
        public static string _f4800_ { get { return stat_str[457]; } }
        public static string _f4801_ { get { return stat_str[458]; } }
        public static string _f4802_ { get { return stat_str[459]; } }
        public static string _f4803_ { get { return stat_str[460]; } }
        public static string _f4804_ { get { return stat_str[461]; } }
        public static string _f4805_ { get { return stat_str[462]; } }
        public static string _f4806_ { get { return stat_str[463]; } }
        public static string _f4807_ { get { return stat_str[464]; } }
        public static string _f4808_ { get { return stat_str[465]; } }
        public static string _f4809_ { get { return stat_str[466]; } }
        public static string _f480a_ { get { return stat_str[467]; } }
        public static string _f480b_ { get { return stat_str[468]; } }
        public static string _f480c_ { get { return stat_str[469]; } }
        public static string _f480d_ { get { return stat_str[470]; } }
        public static string _f480e_ { get { return stat_str[471]; } }
        public static string _f480f_ { get { return stat_str[472]; } }
        public static string _f4810_ { get { return stat_str[473]; } }
        public static string _f4811_ { get { return stat_str[474]; } }
        public static string _f4812_ { get { return stat_str[475]; } }
        public static string _f4813_ { get { return stat_str[476]; } }
        public static string _f4814_ { get { return stat_str[477]; } }
        public static string _f4815_ { get { return stat_str[478]; } }
        public static string _f4816_ { get { return stat_str[479]; } }
        public static string _f4817_ { get { return stat_str[480]; } }
        public static string _f4818_ { get { return stat_str[481]; } }
        public static string _f4819_ { get { return stat_str[482]; } }
        public static string _f481a_ { get { return stat_str[483]; } }
        public static string _f481b_ { get { return stat_str[484]; } }
        public static string _f481c_ { get { return stat_str[485]; } }
        public static string _f481d_ { get { return stat_str[486]; } }
        public static string _f481e_ { get { return stat_str[487]; } }
        public static string _f481f_ { get { return stat_str[488]; } }
        public static string _f4820_ { get { return stat_str[489]; } }
        public static string _f4821_ { get { return stat_str[490]; } }
        public static string _f4822_ { get { return stat_str[491]; } }
        public static string _f4823_ { get { return stat_str[492]; } }
        public static string _f4824_ { get { return stat_str[493]; } }
        public static string _f4825_ { get { return stat_str[494]; } }
        public static string _f4826_ { get { return stat_str[495]; } }
        public static string _f4827_ { get { return stat_str[496]; } }
        public static string _f4828_ { get { return stat_str[497]; } }
        public static string _f4829_ { get { return stat_str[498]; } }
        public static string _f482a_ { get { return stat_str[499]; } }
        public static string _f482b_ { get { return stat_str[500]; } }
        public static string _f482c_ { get { return stat_str[501]; } }
        public static string _f482d_ { get { return stat_str[502]; } }
        public static string _f482e_ { get { return stat_str[503]; } }
        public static string _f482f_ { get { return stat_str[504]; } }
        public static string _f4830_ { get { return stat_str[505]; } }
        public static string _f4831_ { get { return stat_str[506]; } }
        public static string _f4832_ { get { return stat_str[507]; } }
        public static string _f4833_ { get { return stat_str[508]; } }
        public static string _f4834_ { get { return stat_str[509]; } }
        public static string _f4835_ { get { return stat_str[510]; } }
        public static string _f4836_ { get { return stat_str[511]; } }
        public static string _f4837_ { get { return stat_str[512]; } }
        public static string _f4838_ { get { return stat_str[513]; } }
        public static string _f4839_ { get { return stat_str[514]; } }
        public static string _f483a_ { get { return stat_str[515]; } }
        public static string _f483b_ { get { return stat_str[516]; } }
        public static string _f483c_ { get { return stat_str[517]; } }
        public static string _f483d_ { get { return stat_str[518]; } }
        public static string _f483e_ { get { return stat_str[519]; } }
        public static string _f483f_ { get { return stat_str[520]; } }
        public static string _f4840_ { get { return stat_str[521]; } }
        public static string _f4841_ { get { return stat_str[522]; } }
        public static string _f4842_ { get { return stat_str[523]; } }
        public static string _f4843_ { get { return stat_str[524]; } }
        public static string _f4844_ { get { return stat_str[525]; } }
        public static string _f4845_ { get { return stat_str[526]; } }
        public static string _f4846_ { get { return stat_str[527]; } }
        public static string _f4847_ { get { return stat_str[528]; } }
        public static string _f4848_ { get { return stat_str[529]; } }
        public static string _f4849_ { get { return stat_str[530]; } }
        public static string _f484a_ { get { return stat_str[531]; } }
        public static string _f484b_ { get { return stat_str[532]; } }
        public static string _f484c_ { get { return stat_str[533]; } }
        public static string _f484d_ { get { return stat_str[534]; } }
        public static string _f484e_ { get { return stat_str[535]; } }
        public static string _f484f_ { get { return stat_str[536]; } }
        public static string _f4850_ { get { return stat_str[537]; } }
        public static string _f4851_ { get { return stat_str[538]; } }
        public static string _f4852_ { get { return stat_str[539]; } }
        public static string _f4853_ { get { return stat_str[540]; } }
        public static string _f4854_ { get { return stat_str[541]; } }
        public static string _f4855_ { get { return stat_str[542]; } }
        public static string _f4856_ { get { return stat_str[543]; } }
        public static string _f4857_ { get { return stat_str[544]; } }
        public static string _f4858_ { get { return stat_str[545]; } }
        public static string _f4859_ { get { return stat_str[546]; } }
        public static string _f485a_ { get { return stat_str[547]; } }
        public static string _f485b_ { get { return stat_str[548]; } }
        public static string _f485c_ { get { return stat_str[549]; } }
        public static string _f485d_ { get { return stat_str[550]; } }
        public static string _f485e_ { get { return stat_str[551]; } }
        public static string _f485f_ { get { return stat_str[552]; } }
        public static string _f4860_ { get { return stat_str[553]; } }
        public static string _f4861_ { get { return stat_str[554]; } }
        public static string _f4862_ { get { return stat_str[555]; } }
        public static string _f4863_ { get { return stat_str[556]; } }
        public static string _f4864_ { get { return stat_str[557]; } }
        public static string _f4865_ { get { return stat_str[558]; } }
        public static string _f4866_ { get { return stat_str[559]; } }
        public static string _f4867_ { get { return stat_str[560]; } }
        public static string _f4868_ { get { return stat_str[561]; } }
        public static string _f4869_ { get { return stat_str[562]; } }
        public static string _f486a_ { get { return stat_str[563]; } }
        public static string _f486b_ { get { return stat_str[564]; } }
        public static string _f486c_ { get { return stat_str[565]; } }
        public static string _f486d_ { get { return stat_str[566]; } }
        public static string _f486e_ { get { return stat_str[567]; } }
        public static string _f486f_ { get { return stat_str[568]; } }
        public static string _f4870_ { get { return stat_str[569]; } }
        public static string _f4871_ { get { return stat_str[570]; } }
        public static string _f4872_ { get { return stat_str[571]; } }
        public static string _f4873_ { get { return stat_str[572]; } }
        public static string _f4874_ { get { return stat_str[573]; } }
        public static string _f4875_ { get { return stat_str[574]; } }
        public static string _f4876_ { get { return stat_str[575]; } }
        public static string _f4877_ { get { return stat_str[576]; } }
        public static string _f4878_ { get { return stat_str[577]; } }
        public static string _f4879_ { get { return stat_str[578]; } }
        public static string _f487a_ { get { return stat_str[579]; } }
        private string _f487b_ { get { return _f46f5_; } }
        
        private double _f33a0_ = 0.6;
        private bool _f487d_ = true;
        public bool _f487f_ = true;

        private Dictionary<long, FTComponent.ComponentAttribute> attrib_id_mapping = new Dictionary<long, FTComponent.ComponentAttribute>();
        private Dictionary<long, FTComponent> comp_id_mapping = new Dictionary<long, FTComponent>();
        private Dictionary<FTComponent, long[]> link_mapping = new Dictionary<FTComponent, long[]>();
        private Dictionary<long, long> circuit_mapping = new Dictionary<long, long>();
        public XMLInOut.AskForPasswordDelegate _f488a_ = new XMLInOut.AskForPasswordDelegate(_f1d60_);
        private static string _f1d60_(XMLInOut xml, string file_name) {
            try {
                if (xml._f4896_(file_name) && xml._f4897_(file_name, SharedResources._f33c0_))
                    return SharedResources._f33c0_;
                else if (xml._f4896_(file_name) && xml._f4897_(file_name, SharedResources._f33c1_))
                    return SharedResources._f33c1_;
            } catch { }
            return null;
        }

        private List<FTComponent.ComponentGraphics._c1b2_._s2d_> _f488f_ = new List<FTComponent.ComponentGraphics._c1b2_._s2d_>();

        private string _f490a_ = "entire-component";
        private string _f490b_ = "specific-failure";

        private static string _f2dde_(string label) {
            if (SharedResources._f33a1_) return label.ToUpper();
            return label;
        }

        private List<_c27c_> _f493d_ = new List<_c27c_>();
        private List<_c27d_> _f493e_ = new List<_c27d_>();
        private Dictionary<string, int[]> direction_offset = new Dictionary<string,int[]>() {
            { "N", new int[] { 0, -15 } },
            { "S", new int[] { 0, 15 } },
            { "W", new int[] { -15, -15 } },
            { "E", new int[] { 15, -15 } },
            { "NW", new int[] { -15, -15 } },
            { "SW", new int[] { -15, 15 } },
            { "NE", new int[] { 15, -15 } },
            { "SE", new int[] { 15, 15 } }
        };

        private string _f49e9_ = "password";
        private string _f49ea_ = "allow-intact-simulation";
        private string _f49eb_ = "failure-configuration";
        private string _f49ec_ = "suppress-line-animation";
        private string _f49ed_ = "title";
        private string _f49ee_ = "component-failure";
        private string _f49ef_ = "failure-case";
        private string _f49f0_ = "intact-col";
        private string _f49f1_ = "defect-col";
        private string _f49f2_ = "repair-mode";
        private string _f49f3_ = "display-repaired-duration";
        private string _f49f4_ = "display-false-diag-duration";
        private string _f4a0e_ = "failure-models";

        public XMLInOut(FTKB kb) {
            _f132f_ = kb;
            if (_f132f_ == null) _f132f_ = new FTKB();

            lock (_f487c_) {
                if (_f487c_[0] == 0) {
                    Random rand = new Random(13);
                    for (int i = 0; i < 256; i++) {
                        _f487c_[i] = rand.Next(1024, 32768);
                    }
                }
            }
        }

        private bool _f4890_() {
            for (int i = 2; i <= _f229a_; i++) {
                if (input.Name == _f46ba_ + i.ToString())
                    return true;
            }
            return input.Name == _f46ba_;
        }

        private static bool _f4891_(FileStream stream) {
            try {
                long currentPosition = stream.Position;
                byte[] headerBytes = SharedResources._f33a4_;
                byte[] buf = new byte[headerBytes.Length];
                bool ok = (stream.Read(buf, 0, headerBytes.Length) == headerBytes.Length);
                if (ok) {
                    for (int i = 0; i < headerBytes.Length; i++) {
                        if (headerBytes[i] != buf[i]) {
                            ok = false;
                            break;
                        }
                    }
                }
                if (!ok) stream.Position = currentPosition;
                return ok;
            } catch { }
            return false;
        }

        public static bool _f4895_(string xml_text, string filename, bool compress) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml_text);
                if (!doc.ChildNodes[0].Name.ToLower().Contains("xml")) {
                    XmlDeclaration xdec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.InsertBefore(xdec, doc.ChildNodes[0]);
                }
                if (!compress) doc.Save(filename);
                else {
                    using (FileStream fs = new FileStream(filename, FileMode.Create,
                        FileAccess.Write)) {
                        using (GZipStream gs = new GZipStream(fs, CompressionMode.Compress)) {
                            doc.Save(gs);
                        }
                    }
                }
                return true;
            } catch { }
            return false;
        }

        public bool _f4896_(string file_name) {
            try {
                using (FileStream fs = new FileStream(file_name, FileMode.Open,
                    FileAccess.Read, FileShare.Read)) {
                    return _f4891_(fs);
                }
            } catch { }
            return false;
        }

        public bool _f4897_(string file_name, string password) {
            bool ok = false;
            try {
                using (FileStream fs = new FileStream(file_name, FileMode.Open, FileAccess.Read, FileShare.Read, 1000000)) {
                    if (_f4891_(fs)) {
                        using (XMLInOut._c27b_ cstream = _f2da0_(fs, password)) {
                            byte[] buffer = new byte[1000000];
                            while (cstream.cs.Read(buffer, 0, buffer.Length) > 0) {
                                if (buffer[0] == 31 && buffer[1] == 139 && buffer[2] == 8) {
                                    ok = true;
                                }
                            }
                            return ok;
                        }
                    }
                }
            } catch { }
            return false;
        }

        private static RijndaelManaged _f2d9e_(string password) {
            RijndaelManaged rmCrypto = new RijndaelManaged();
            byte[] salt = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
            rmCrypto.Key = pdb.GetBytes(32);
            rmCrypto.IV = pdb.GetBytes(16);
            return rmCrypto;
        }

        private static XMLInOut._c27b_ _f2da0_(Stream inputStream, string key_password) {
            RijndaelManaged rmCrypto = _f2d9e_(key_password);
            ICryptoTransform decryptor = rmCrypto.CreateDecryptor(rmCrypto.Key, rmCrypto.IV);
            return new XMLInOut._c27b_(inputStream, decryptor, CryptoStreamMode.Read, rmCrypto);
        }
        private static XMLInOut._c27b_ _f2da1_(Stream outputStream, string key_password) {
            RijndaelManaged rmCrypto = _f2d9e_(key_password);
            ICryptoTransform encryptor = rmCrypto.CreateEncryptor(rmCrypto.Key, rmCrypto.IV);
            return new XMLInOut._c27b_(outputStream, encryptor, CryptoStreamMode.Write, rmCrypto);
        }

        public static XmlReader _f48a1_(string filename, bool close_input) {
            try {
                XMLInOut xml = new XMLInOut(null);
                xml.input = null;
                xml.password = null;
                if (filename != null && File.Exists(filename)) {
                    if (xml._f4896_(filename)) {
                        if (!xml._f4897_(filename, xml.password = SharedResources._f33c0_)) {
                            if (!xml._f4897_(filename, xml.password = SharedResources._f33c1_))
                                return null;
                        }
                    }
                    try {
                        string header_string = string.Empty;
                        using (StreamReader sr = new StreamReader(filename)) {
                            header_string = sr.ReadLine();
                        }
                        if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                            xml.input = XmlReader.Create(filename);
                        }
                        else {
                            GZipStream gzip = null;
                            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                            if (!string.IsNullOrEmpty(xml.password) && _f4891_(fs)) {
                                gzip = new GZipStream(_f2da0_(fs, xml.password).cs, CompressionMode.Decompress);
                            }
                            else {
                                if (!_f4aa7_(fs)) {
                                    fs.Close();
                                    return null;
                                }
                                gzip = new GZipStream(fs, CompressionMode.Decompress);
                            }
                            XmlReaderSettings xsettings = new XmlReaderSettings();
                            xsettings.CloseInput = close_input;
                            try {
                                xml.input = XmlReader.Create(gzip, xsettings);
                            } catch { fs.Close(); }
                        }
                    } catch { }
                }
                return xml.input;
            } catch { }
            return null;
        }
        public static byte[] _f48a3_(string filename, string key_password) {
            bool ignore_this;
            return _f48a3_(filename, key_password, out ignore_this);
        }
        public static byte[] _f48a3_(string filename, string key_password, out bool best_compression) {
            FileStream fs = null;
            best_compression = false;
            try {
                if (_c23e_._f419b_() < 1e9 &&
                    !filename.ToLower().EndsWith("img.db"))
                    return null;
                if (filename != null && File.Exists(filename)) {
                    string header_string = string.Empty;
                    using (StreamReader sr = new StreamReader(filename)) {
                        header_string = sr.ReadLine();
                    }
                    using (fs = new FileStream(filename, FileMode.Open,
                        FileAccess.Read, FileShare.Read, 1000000)) {
                        if (fs != null && fs.CanRead) {
                            if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                                int bytes_read = 0;
                                byte[] all = new byte[fs.Length];
                                try {
                                    bytes_read = fs.Read(all, 0, all.Length);
                                } catch { bytes_read = 0; }
                                if (bytes_read == all.Length) {
                                    return all;
                                }
                            }
                            else {
                                long total_bytes = 0;
                                List<byte[]> all_bytes = new List<byte[]>();
                                byte[] last_block = null;
                                int _last_bytes_read = 0;

                                XMLInOut._c27b_ cstream = null;
                                GZipStream gzip = null;
                                MemoryStream ms = null;
                                try {
                                    int _bsize = 1000000;
                                    long bsize = fs.Length;
                                    if (key_password != null && key_password.Length > 0 && _f4891_(fs)) {
                                        cstream = _f2da0_(fs, key_password);
                                        gzip = new GZipStream(cstream.cs, CompressionMode.Decompress);
                                    }
                                    else {
                                        byte[] initial = new byte[9];
                                        fs.Read(initial, 0, 9);
                                        fs.Position = 0;

                                        ushort check = BitConverter.ToUInt16(initial, 0);
                                        if (check == 35615) {
                                            if (initial[8] == 2)
                                                best_compression = true;
                                            gzip = new GZipStream(fs, CompressionMode.Decompress);
                                        }
                                    }
                                    if (gzip != null) {
                                        if (bsize < _bsize) bsize = _bsize;
                                        int bytes_read = 0;
                                        byte[] block;
                                        do {
                                            block = new byte[bsize];
                                            bytes_read = gzip.Read(block, 0, block.Length);
                                            if (bytes_read > 0) {
                                                total_bytes += bytes_read;
                                                all_bytes.Add(block);
                                                _last_bytes_read = bytes_read;
                                                last_block = block;
                                            }
                                        } while (bytes_read >= block.Length);
                                    }
                                }
                                catch {
                                    total_bytes = 0;
                                }
                                if (ms != null) {
                                    ms.Close();
                                    ms.Dispose();
                                }
                                if (gzip != null) {
                                    gzip.Close();
                                    gzip.Dispose();
                                }
                                if (cstream != null) {
                                    cstream.Close();
                                    cstream.Dispose();
                                }

                                if (total_bytes > 0) {
                                    try {
                                        byte[] result = new byte[total_bytes];
                                        int move = 0;
                                        foreach (byte[] bytes in all_bytes) {
                                            if (bytes != last_block) {
                                                Buffer.BlockCopy(bytes, 0, result, move, bytes.Length);
                                                move += bytes.Length;
                                            }
                                            else {
                                                Buffer.BlockCopy(bytes, 0, result, move, _last_bytes_read);
                                            }
                                        }
                                        return result;
                                    } catch { }
                                }
                            }
                        }
                    }
                }
            } catch { }
            return null;
        }

        public bool _f48a7_(Stream ms) {
            if (ms != null) {
                XmlReaderSettings xsettings = new XmlReaderSettings();
                xsettings.CloseInput = true;
                try {
                    if (ms != null) {
                        input = XmlReader.Create(ms, xsettings);
                    }
                } catch { }
                return input != null;
            }
            return false;
        }

        public bool _f48a7_(MemoryStream ms) {
            if (ms != null) {
                XmlReaderSettings xsettings = new XmlReaderSettings();
                xsettings.CloseInput = true;
                try {
                    input = XmlReader.Create(ms, xsettings);
                } catch { }
                return input != null;
            }
            return false;
        }

        public bool _f48a7_(byte[] all) {
            if (all != null && all.Length > 2) {
                MemoryStream ms;
                if (all[0] == 31 && all[1] == 139) {
                    ms = new MemoryStream(all, 0, all.Length, false);
                    GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress);
                    return _f48a7_(gzip);
                }
                else {
                    ms = new MemoryStream(all, 0, all.Length, false);
                    return _f48a7_(ms);
                }
            }
            return false;
        }

        private bool _f48a8_(string filename) {
            input = null;
            if (filename != null && File.Exists(filename)) {
                try {
                    byte[] all = _f48a3_(filename, password, out _f487e_);
                    if (all != null && _f48a7_(all)) {
                        return true;
                    }
                    string header_string = string.Empty;
                    using (StreamReader sr = new StreamReader(filename)) {
                        header_string = sr.ReadLine();
                    }
                    if (header_string.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase)) {
                        input = XmlReader.Create(filename);
                    }
                    else {
                        GZipStream gzip = null;
                        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                        if (password != null && password.Length > 0 && _f4891_(fs)) {
                            gzip = new GZipStream(_f2da0_(fs, password).cs, CompressionMode.Decompress);
                        }
                        else {
                            if (!_f4aa7_(fs)) {
                                fs.Close();
                                return false;
                            }
                            gzip = new GZipStream(fs, CompressionMode.Decompress);
                        }
                        XmlReaderSettings xsettings = new XmlReaderSettings();
                        xsettings.CloseInput = true;
                        try {
                            input = XmlReader.Create(gzip, xsettings);
                        } catch { fs.Close(); }
                    }
                }
                catch { }
                if (input != null) return true;
            }
            return false;
        }

        private List<System.Threading.Tasks.Task<FTCircuit>> _f4397_ = new List<System.Threading.Tasks.Task<FTCircuit>>();
        private Dictionary<System.Threading.Tasks.Task<FTCircuit>, FTTreeNode> _f4394_ = new Dictionary<System.Threading.Tasks.Task<FTCircuit>, FTTreeNode>();

        public static string _f48a9_(int alignment) {
            switch (alignment) {
                case 4:
                    return "L";
                case 6:
                    return "R";
                case 8:
                    return "T";
                case 2:
                    return "B";
                case 7:
                    return "TL";
                case 9:
                    return "TR";
                case 1:
                    return "BL";
                case 3:
                    return "BR";
                default:
                    return "";
            }
        }

        private static int _f48aa_(string alignment) {
            switch (alignment) {
                case "L":
                    return 4;
                case "R":
                    return 6;
                case "T":
                    return 8;
                case "B":
                    return 2;
                case "TL":
                    return 7;
                case "TR":
                    return 9;
                case "BL":
                    return 1;
                case "BR":
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
