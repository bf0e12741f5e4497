/*
 * Partial code of the ProjectView form. It turns an identification code into component circuits,
 * either from the 2D symbol service or from local PritaToCode assembly. Service results are cached
 * as files in the temp folder, keyed by a SHA256 of the idents or the part number. After loading,
 * the groups are filtered by the wanted domain string, one of the MF0 or MFS/EFS alternatives is
 * dropped, the user may be asked to choose symbol types, and text components are given fonts from
 * the options. The async variant also remembers aborted lookups in _f13f1_ until
 * ResetAbortedIdentCodes clears them. The rest validates ident codes, fills in part numbers and
 * resets draw rectangles before a repaint.
 */
using GalriVia;
using FTZalleviaBomInfo = GalriVia.XMLInOut.DkiDbStruct.ZalleviaBomInfo;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Options = GalriVia.Options;
namespace FluidTools
{
    public partial class ProjectView : System.Windows.Forms.Form
    {
        /// <summary>
        ///식별코드 조합
        /// </summary>
        public GalriVia.FTCircuit.Sanitized<GalriVia.FTComponent> AssembleIdentCode(string ident_str, bool call_symbol_service, bool set_used_layer_debug, double dist_loc_to_rect, string domain, out string warnings, bool show_dialog = true)
        {
            // An out parameter must be assigned on every path, so this also covers the early
            // return when ident_str is empty.
            warnings = "";//warnings 초기화 했음...

            // A null or empty ident_str skips both lookups and returns null. An exception in
            // either path is swallowed and also yields null.
            if (!String.IsNullOrEmpty(ident_str))
            {
                try
                {
                    // The service path is taken only when the caller asks for it and the shared
                    // flag is on. Otherwise control goes to the local assembly block below.
                    if (call_symbol_service && SharedResources.use_2d_symbol_service) {
                        try
                        {
                            // The domain string is "MF0" when the legacy option is set and "MFS"
                            // otherwise. The callee keeps a group only if its key occurs in this
                            // string, so with "MFS" the "99", "PIM" and "MF0" groups are dropped.
                            // show_dialog is false here, so no symbol type dialog appears. The
                            // boolean result and the aborted flag are ignored; only the returned
                            // dictionary decides.
                            this.GetSymbolsFromSymbolService(Options.Current.InsertLegacyValveTerminalSymbols.Value ? "MF0" : "MFS", ident_str, null, null, null, dist_loc_to_rect, null, false, out warnings
                                , out Dictionary<string, FTCircuit.Sanitized<FTComponent>> cbrd_file_data2, out bool process_aborted_by_user);
                            // Warnings from the service are shown only outside demo mode and only
                            // when the caller allows dialogs.
                            if ((!GalriVia.SharedResources.DemoMode) && show_dialog)
                            {
                                if(!String.IsNullOrEmpty(warnings))MessageBox.Show(warnings, "FluidDraw Professional",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            // The null-conditional count treats a null dictionary and an empty one
                            // alike; both fall through to return null.
                            if ((cbrd_file_data2?.Count ?? 0) > 0)
                            {                               
                                return GalriVia.PritaToCode.ToCircuitList(cbrd_file_data2);
                            }
                        }
                        catch { }
                        // Once the service path is chosen, a miss ends here with null and the
                        // local assembly below is not tried.
                        return null;
                    }
                    {
                        // Local path. When AssembleIdentCodeFT gives null, the block is left and
                        // the method returns null at the end.
                        GalriVia.PritaToCode c2d = AssembleIdentCodeFT();
                        if (c2d != null)
                        {
                            GalriVia.FTCircuit.Sanitized<GalriVia.FTComponent> circs = c2d.AssembleIdentCode(ident_str, set_used_layer_debug, dist_loc_to_rect, domain, out warnings, show_dialog);
                            // If the first attempt ran with load_2d_server_env set and produced
                            // nothing, the flag is cleared on the same instance and assembly is
                            // run once more. Warnings from the second call replace those of the
                            // first, and the flag stays false on c2d afterwards.
                            if (c2d.load_2d_server_env && circs == null)
                            {
                                c2d.load_2d_server_env = false;
                                circs = c2d.AssembleIdentCode(ident_str, set_used_layer_debug, dist_loc_to_rect, domain, out warnings, show_dialog);
                            }
                            // Unlike the service path, demo mode does not suppress this message
                            // box.
                            if (show_dialog && !String.IsNullOrEmpty(warnings))
                            {
                                MessageBox.Show(warnings, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return circs;
                        }  
                    }
                } catch { }
            }
            return null;
        }
        /// <summary>
        /// Checks only the shape of the text, not whether the code exists. Null or empty input is
        /// rejected, and so is any input whose check throws.
        /// </summary>
        public static bool IsValidIdentCode(string ident_str, bool accept_order_id = false)
        {
            if (String.IsNullOrEmpty(ident_str))
            {
                return false;
            }
            try
            {
                // The patterns below see the trimmed copy, so leading or trailing spaces do not
                // cause a failure.
                ident_str = ident_str.Trim();
                if(accept_order_id)
                {
                    // The pattern is not anchored, so any trimmed string containing an upper-case
                    // C followed by seven digits passes. "C1234567" passes, and so does
                    // "XC1234567-z". A lower-case "c" does not match.
                    System.Text.RegularExpressions.Match m = Regex.Match(ident_str, @"C\d{7}");
                    if (m.Success)
                    {
                        return true;
                    }
                }
                // The remaining form needs 5 to 999 characters, at least one hyphen and no
                // lower-case letters, since ToUpper must leave the string unchanged.
                if (ident_str != null && ident_str.Length > 4 && ident_str.Length < 1000 && ident_str.Contains('-') && ident_str.ToUpper() == ident_str)
                {
                    // Example: "ABC-12/3" becomes "" and is valid, while "ABC-1;2" leaves ";" and
                    // is rejected. In .NET, \w also matches underscores and non-Latin letters, so
                    // those pass as well.
                    ident_str = System.Text.RegularExpressions.Regex.Replace(ident_str, "[\\w\\-\\+:/\" \\.]+", ""); //영숫자와 + - / " . : 를 제거하다가 보면 글자수...;
                    // Any character left over is outside the allowed set and makes the code
                    // invalid.
                    if (ident_str.Length < 1)
                    {
                        return true;
                    }
                }
            }
            catch { }
            // Reached when neither form matched or when an exception was caught.
            return false;
        }
        public HashSet<string> GetAllowedDKISymbolTypes() {
            // support2019 is true when the current project is not Version4. It decides which code
            // the pneumatic option contributes.
            bool support2019 = !mainFrame.CurrentData.Version4;
            HashSet<string> allowed_types = new HashSet<string>() { };
            // The pneumatic option adds "PIM" for non-Version4 projects and "MFS" otherwise.
            if (GalriVia.Options.Current.SymbolTypePneumatic.Value)
                allowed_types.Add(support2019 ? "PIM" : "MFS");
            if (GalriVia.Options.Current.SymbolTypeElectric.Value)
                allowed_types.Add("EFS");
            if (GalriVia.Options.Current.SymbolType2DConstruction.Value)
                allowed_types.Add("ELU");
            // The catalog option also adds "PIM". The set ignores the duplicate, so pneumatic plus
            // catalog on a non-Version4 project gives just {"PIM"}.
            if (GalriVia.Options.Current.SymbolTypeCatalog.Value)
                allowed_types.Add("PIM");
            // With no symbol type options enabled, the returned set is empty.
            if (GalriVia.Options.Current.SymbolTypePhoto.Value)
                allowed_types.Add("99");
            return allowed_types;
        }
        /// <summary>
        ///심볼 서비스에서 심볼 가져오기
        /// </summary>
        public bool GetSymbolsFromSymbolService(string domains, string ident1, string ident2, string part_nr, List<FTZalleviaBomInfo> bom, double dist_loc_to_rect, string lang, bool show_dialog, out string warnings, out Dictionary<string, FTCircuit.Sanitized<FTComponent>> cbrd_file_data, out bool process_aborted_by_user)
        {
            // Forwards to the tuple overload and drops the cache file path it reports. The tuple's
            // flag becomes the return value and its text becomes warnings.
            string file_name = null;
            (bool, string) result = GetSymbolsFromSymbolService(domains, ident1, ident2, part_nr, bom, dist_loc_to_rect, lang, show_dialog, out cbrd_file_data, out file_name, out process_aborted_by_user);
            warnings = result.Item2;
            return result.Item1;
        }
        /// <summary>
        ///심볼 서비스에서 심볼 가져오기
        /// </summary>
        public (bool, string) GetSymbolsFromSymbolService(string wanted_domains, string ident1, string ident2, string part_nr, List<FTZalleviaBomInfo> bom, double dist_loc_to_rect, string lang, bool show_dialog, out Dictionary<string, FTCircuit.Sanitized<FTComponent>> cbrd_file_data, out string file_name, out bool process_aborted_by_user)
        {
            // All out values are set first, so every early return leaves them null, false or
            // empty.
            string warnings = "";
            cbrd_file_data = null;
            file_name = null;
            process_aborted_by_user = false;
            // With the symbol service disabled, nothing is read from the cache or fetched.
            if (!GalriVia.SharedResources.use_2d_symbol_service)
            {
                return (false, warnings);
            }
            try
            {
                string file = null;
                {                    
                    // The cache file sits in the temp folder and is named by a SHA256 of
                    // "ident1;ident2", so the same pair reuses earlier data across calls. A null
                    // ident concatenates as empty: ident1 "A" with ident2 null hashes "A;".
                    file = Path.Combine(Path.GetTempPath(), "tmpimx_" + GalriVia.FTCircuit.ComputeSHA256(ident1 + ";" + ident2, "fdprj", false));
                    // When both idents are empty and a part number is given, the part number alone
                    // becomes the cache key.
                    if (String.IsNullOrEmpty(ident1) && String.IsNullOrEmpty(ident2) && !String.IsNullOrEmpty(part_nr))
                    {
                        file = Path.Combine(Path.GetTempPath(), "tmpimx_" + GalriVia.FTCircuit.ComputeSHA256(part_nr, "fdprj", false));
                    }
                    // The service is called only when no cache file exists. warnings and
                    // process_aborted_by_user come only from this call, so a cache hit leaves them
                    // empty and false.
                    if (file == null || !File.Exists(file))
                    {
                        string symbol_data = null;
                        symbol_data = ParentWnd.GetSymbolsFromSymbolService(ident1, ident2, part_nr, "", out warnings, out process_aborted_by_user);
                        // Only a non-null response is written, so a failed fetch leaves no file
                        // and is tried again on the next call.
                        if (symbol_data != null)
                        {
                            File.WriteAllText(file, symbol_data);
                        }
                    }
                    // If the fetch returned nothing there is still no file, and the method ends
                    // with false.
                    if (file != null && File.Exists(file))
                    {
                        GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(ParentWnd.components);
                        xmlio.AppIdForMsg = "FluidDraw Professional";

                        string file_content1 = File.ReadAllText(file);
                        // The file text is parsed into component groups keyed by strings, which
                        // are compared below against the domain codes.
                        cbrd_file_data = xmlio.ReadCBR_Data(dist_loc_to_rect, file_content1);                        
                        if (cbrd_file_data != null)
                        {
                            // These are substring tests on wanted_domains. For example, "MF0;PIM"
                            // keeps the "MF0" and "PIM" groups and drops "99" and "MFS". Groups
                            // with any other key are left in place.
                            if (!wanted_domains.Contains("99") && cbrd_file_data.ContainsKey("99"))
                            {
                                cbrd_file_data.Remove("99");
                            }
                            if (!wanted_domains.Contains("PIM") && cbrd_file_data.ContainsKey("PIM"))
                            {
                                cbrd_file_data.Remove("PIM");
                            }
                            if (!wanted_domains.Contains("MF0") && cbrd_file_data.ContainsKey("MF0"))
                            {
                                cbrd_file_data.Remove("MF0");
                            }
                            if (!wanted_domains.Contains("MFS") && cbrd_file_data.ContainsKey("MFS"))
                            {
                                cbrd_file_data.Remove("MFS");
                            }
                            if (!wanted_domains.Contains(PritaToCode.sIOLinkTypeName) && cbrd_file_data.ContainsKey(PritaToCode.sIOLinkTypeName))
                            {
                                cbrd_file_data.Remove(PritaToCode.sIOLinkTypeName);
                            }
                        }
                        else if (show_dialog)
                        {
                            // If the text does not parse, the raw file content is appended to
                            // warnings after a space, for the caller to show.
                            string s2 = File.ReadAllText(file);
                            warnings += " " + s2;
                        }
                    
                        // A null or empty result after filtering returns false. The dictionary
                        // still reaches the caller through the out parameter.
                        if (cbrd_file_data != null && cbrd_file_data.Count > 0)
                        {
                            // A result holding only the sTypeName group counts as having no usable
                            // symbols; it is cleared in the else branch below.
                            if (cbrd_file_data.Count > 1 || !cbrd_file_data.ContainsKey(PritaToCode.sTypeName))
                            {
                                // Collects the distinct non-empty domains of all components. A
                                // component whose DKI access throws is skipped.
                                HashSet<string> found_domains = new HashSet<string>();
                                foreach (var dq in cbrd_file_data)
                                {
                                    foreach (var c in dq.Value.ToArray())
                                    {
                                        try
                                        {
                                            if (!String.IsNullOrEmpty(c.DKI.domain))
                                            {
                                                found_domains.Add(c.DKI.domain);
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                // MF0 and the MFS/EFS pair are alternatives. Which of them
                                // survives depends on the legacy valve terminal option.
                                if (found_domains.Contains("MF0"))
                                {
                                    // Legacy mode keeps MF0 and removes the MFS and EFS
                                    // components. Their names also leave found_domains, so they do
                                    // not count toward the dialog check.
                                    if (GalriVia.Options.Current.InsertLegacyValveTerminalSymbols.Value)
                                    {
                                        foreach (var dq in cbrd_file_data)
                                        {
                                            // Looping over a ToArray copy lets dq.Value.Remove run
                                            // inside the loop without breaking the enumeration.
                                            foreach (var c in dq.Value.ToArray())
                                            {
                                                try
                                                {
                                                    if (!String.IsNullOrEmpty(c.DKI.domain))
                                                    {
                                                        if (c.DKI.domain == "MFS" || c.DKI.domain == "EFS")
                                                        {
                                                            dq.Value.Remove(c);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        found_domains.Remove("MFS");
                                        found_domains.Remove("EFS");
                                    }
                                    else
                                    {
                                        // Without legacy mode the MF0 components are removed
                                        // instead, and MF0 leaves found_domains.
                                        foreach (var dq in cbrd_file_data)
                                        {
                                            foreach (var c in dq.Value.ToArray())
                                            {
                                                try
                                                {
                                                    if (!String.IsNullOrEmpty(c.DKI.domain))
                                                    {
                                                        if (c.DKI.domain == "MF0")
                                                        {
                                                            dq.Value.Remove(c);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        found_domains.Remove("MF0");
                                    }
                                }
                                // The user is asked only when dialogs are allowed and at least two
                                // domains remain, for example MFS and PIM. With a single domain
                                // everything is kept without asking.
                                if (show_dialog && found_domains.Count > 1)
                                {
                                    HashSet<string> allowed_sym_types = GetAllowedDKISymbolTypes();
                                    // The dialog gets the types allowed by the options, the
                                    // first-available option and the short type computed from the
                                    // loaded data.
                                    SelectPlanTypeDlg.SelectSymbolTypeDlg dlg = new SelectPlanTypeDlg.SelectSymbolTypeDlg(ParentWnd.components, allowed_sym_types, GalriVia.Options.Current.SymbolTypeFirstAvailable.Value, PritaToCode.GetShortType(cbrd_file_data));
                                    // Any result other than OK returns false. The data filtered so
                                    // far stays in the out parameter, and file_name stays null.
                                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                    {
                                        return (false, warnings);
                                    }
                                    foreach (var dq in cbrd_file_data)
                                    {
                                        foreach (var c in dq.Value.ToArray())
                                        {
                                            try
                                            {
                                                // A component whose domain was not selected is
                                                // removed. A component with no domain is always
                                                // kept.
                                                if (!String.IsNullOrEmpty(c.DKI.domain) && !dlg.SelectedTypes.Contains(c.DKI.domain))
                                                {
                                                    dq.Value.Remove(c);
                                                }
                                                else
                                                {
                                                    // The build value is read and thrown away. If
                                                    // reading it throws, the catch swallows the
                                                    // exception and the component stays.
                                                    _ = c.DKI.build;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                // An empty sTypeName group is removed only when other groups
                                // exist; a lone empty group is left as it is.
                                if (cbrd_file_data.Count > 1 && cbrd_file_data.TryGetValue(PritaToCode.sTypeName, out FTCircuit.Sanitized<FTComponent> lv) && lv.Count < 1)
                                {
                                    cbrd_file_data.Remove(PritaToCode.sTypeName);
                                }
                                // Maps component ID to component across all groups. It is filled
                                // in full before the styling pass, so component_has_type can
                                // resolve any referenced ID; a duplicate ID overwrites the earlier
                                // entry.
                                Dictionary<long, FTComponent> cmap = new Dictionary<long, FTComponent>();
                                // A text counts as belonging to type t when its parent's exact
                                // runtime type is t, or when the component found under the first
                                // b_poses ID is exactly t. Derived types do not match. A null text
                                // box or an empty b_poses throws, and the result is false.
                                bool component_has_type(FTComponent c, Type t)
                                {
                                    try
                                    {
                                        if (c.parent != null && c.parent.GetType() == t) return true;

                                        if (cmap.TryGetValue(c.GraphProps.text_box.b_poses[0], out FTComponent fc) && fc.GetType() == t)
                                        {
                                            return true;
                                        }
                                    }
                                    catch { }
                                    return false;
                                }
                                foreach (var c in cbrd_file_data)
                                    foreach (var c2 in c.Value)
                                    {                                       
                                        cmap[c2.ID] = c2;
                                    }
                                // Second pass over every component. Components with a matching
                                // part number get the BOM attribute and a regeneration flag; other
                                // text components get fonts from the options.
                                foreach (var c in cbrd_file_data)
                                    foreach (var c2 in c.Value)
                                    {
                                        try
                                        {
                                            // This is plain string equality, so a null part_nr
                                            // also matches components whose DKI part number is
                                            // null.
                                            if (c2.DKI != null && c2.DKI.part_nr == part_nr)
                                            {
                                                // The BOM quantity attribute is written only for a
                                                // single BOM entry with a known language. The
                                                // attribute name is translated, and the value is
                                                // bom[0].ToString().
                                                if (bom != null && bom.Count == 1 && lang != null)
                                                {
                                                    c2.DKI.SetAttribute(FTConst.A017_TYPICAL_BOM_QTY, SharedResources.TranslateSamely(FTConst.A017_TYPICAL_BOM_QTY, lang, false), bom[0].ToString(), "");
                                                }
                                                // Every matching component is flagged for
                                                // regeneration, whether or not a BOM attribute was
                                                // written.
                                                c2.SetDoNeedRegenSubtree();
                                            }
                                            else if (c2.isText)
                                            {
                                                // The first matching rule wins: connector, then
                                                // line, then a component owner or a first text line
                                                // ending in FIP_PFEIL, and otherwise the default
                                                // text font. Putting a broader check first would
                                                // change which font connector and line texts get.
                                                if (component_has_type(c2, typeof(FTConnector)))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.ConnectorIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.ConnectorIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.ConnectorIDFontStyle.Value;
                                                }
                                                else if (component_has_type(c2, typeof(FTLine)))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.LineIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.LineIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.LineIDFontStyle.Value;
                                                }
                                                else if (component_has_type(c2, typeof(FTComponent)) || c2.GraphProps.text_box.text_lines[0].EndsWith(FTConst.FIP_PFEIL))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.ComponentIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.ComponentIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.ComponentIDFontStyle.Value;
                                                }
                                                else
                                                {
                                                    // Default font for texts with no recognised owner,
                                                    // and for texts whose checks threw inside
                                                    // component_has_type.
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.DefaultTextFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.DefaultTextFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.DefaultTextFontStyle.Value;
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                // file_name is set only on success, so callers get the cache file
                                // path only when symbols were returned.
                                file_name = file;
                                return (true, warnings);
                            }
                            else
                            {
                                // Clear empties the dictionary the caller receives, and the method
                                // then returns false at the end.
                                cbrd_file_data.Clear();
                            }
                        }
                    }
                }
            }
            catch { }
            // Reached after an exception, after a failed fetch, or after the data was cleared.
            return (false, warnings);
        }

        /// <summary>
        ///심볼 서비스에서 심볼 가져오기 (비동기)
        /// </summary>
        public async Task<(bool, string, Dictionary<string, FTCircuit.Sanitized<FTComponent>>, string, bool)> GetSymbolsFromSymbolServiceAsync(string wanted_domains, string ident1, string ident2, string part_nr, List<FTZalleviaBomInfo> bom, double dist_loc_to_rect, string lang, bool show_dialog, CancellationToken token,bool add_warnings = true)
        {
            // The tuple holds success, warnings, loaded groups, cache file path and the aborted
            // flag, in that order.
            string warnings = "";
            Dictionary<string, FTCircuit.Sanitized<FTComponent>> cbrd_file_data = null;
            string file_name = null;
            bool process_aborted_by_user = false;
            // Same guard as the synchronous overload: the service disabled means no cache access
            // and no fetch.
            if (!GalriVia.SharedResources.use_2d_symbol_service)
            {
                return (false, warnings, cbrd_file_data, file_name, process_aborted_by_user);
            }
            try
            {
                // Same cache key rule as the synchronous overload: ident pair, or part number when
                // both idents are empty.
                string file = Path.Combine(Path.GetTempPath(), "tmpimx_" + GalriVia.FTCircuit.ComputeSHA256(ident1 + ";" + ident2, "fdprj", false));
                if (String.IsNullOrEmpty(ident1) && String.IsNullOrEmpty(ident2) && !String.IsNullOrEmpty(part_nr))
                {
                    file = Path.Combine(Path.GetTempPath(), "tmpimx_" + GalriVia.FTCircuit.ComputeSHA256(part_nr, "fdprj", false));
                }
                try
                {
                    // _f13f1_ holds cache file paths of earlier aborted lookups. Such a lookup
                    // returns at once as aborted, without fetching, until ResetAbortedIdentCodes
                    // clears the set.
                    if (_f13f1_.Contains(file))
                    {
                        return (false, warnings, cbrd_file_data, file_name, true);
                    }
                    if (file == null || !File.Exists(file))
                    {
                        string cbrd_file_data2 =null;
                        // Item1 of the awaited result holds the warnings and Item2 the symbol
                        // payload.
                        var d1 = await ParentWnd.GetSymbolsFromSymbolServiceAsync(ident1, ident2, part_nr, "", token);
                        warnings = d1.Item1;
                        cbrd_file_data2 = d1.Item2;
                        // A cancelled token marks the lookup as aborted even if a payload arrived.
                        // That payload is still written and parsed below.
                        if (token.IsCancellationRequested)
                        {
                            process_aborted_by_user = true;
                        }
                        if (cbrd_file_data2 != null)
                        {
                            File.WriteAllText(file, cbrd_file_data2);
                        }
                        else if (warnings != null)
                        {
                            // Unlike the synchronous overload, the warning text is written when no
                            // payload came back. Later calls then read it from the cache instead
                            // of contacting the service again for this key.
                            File.WriteAllText(file, warnings);
                        }
                    }
                    if (file != null && File.Exists(file))
                    {
                        GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(ParentWnd.components);
                        xmlio.AppIdForMsg = "FluidDraw Professional";

                        string file_content1 = File.ReadAllText(file);
                        cbrd_file_data = xmlio.ReadCBR_Data(dist_loc_to_rect, file_content1);
                        if (cbrd_file_data != null)
                        {
                            if (!wanted_domains.Contains("99") && cbrd_file_data.ContainsKey("99"))
                            {
                                cbrd_file_data.Remove("99");
                            }
                            if (!wanted_domains.Contains("PIM") && cbrd_file_data.ContainsKey("PIM"))
                            {
                                cbrd_file_data.Remove("PIM");
                            }
                            if (!wanted_domains.Contains("MF0") && cbrd_file_data.ContainsKey("MF0"))
                            {
                                cbrd_file_data.Remove("MF0");
                            }
                            if (!wanted_domains.Contains("MFS") && cbrd_file_data.ContainsKey("MFS"))
                            {
                                cbrd_file_data.Remove("MFS");
                            }
                            if (!wanted_domains.Contains(PritaToCode.sIOLinkTypeName) && cbrd_file_data.ContainsKey(PritaToCode.sIOLinkTypeName))
                            {
                                cbrd_file_data.Remove(PritaToCode.sIOLinkTypeName);
                            }
                        }
                        else if (add_warnings)
                        {
                            string s2 = File.ReadAllText(file);
                            // Content that fails to parse is appended to warnings only when
                            // add_warnings is set, and only if it does not contain "INVALID".
                            if (!s2.Contains("INVALID"))
                            {
                                warnings += " " + s2;
                            }
                        }

                        // From here on the same domain filtering, MF0 choice, type dialog,
                        // empty-group removal and font styling run as in the synchronous overload;
                        // a change to one needs the same change in the other.
                        if (cbrd_file_data != null && cbrd_file_data.Count > 0)
                        {
                            if (cbrd_file_data.Count > 1 || !cbrd_file_data.ContainsKey(PritaToCode.sTypeName))
                            {
                                HashSet<string> found_domains = new HashSet<string>();
                                foreach (var dq in cbrd_file_data)
                                {
                                    foreach (var c in dq.Value.ToArray())
                                    {
                                        try
                                        {
                                            if (!String.IsNullOrEmpty(c.DKI.domain))
                                            {
                                                found_domains.Add(c.DKI.domain);
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                if (found_domains.Contains("MF0"))
                                {
                                    if (GalriVia.Options.Current.InsertLegacyValveTerminalSymbols.Value)
                                    {
                                        foreach (var dq in cbrd_file_data)
                                        {
                                            foreach (var c in dq.Value.ToArray())
                                            {
                                                try
                                                {
                                                    if (!String.IsNullOrEmpty(c.DKI.domain))
                                                    {
                                                        if (c.DKI.domain == "MFS" || c.DKI.domain == "EFS")
                                                        {
                                                            dq.Value.Remove(c);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        found_domains.Remove("MFS");
                                        found_domains.Remove("EFS");
                                    }
                                    else
                                    {
                                        foreach (var dq in cbrd_file_data)
                                        {
                                            foreach (var c in dq.Value.ToArray())
                                            {
                                                try
                                                {
                                                    if (!String.IsNullOrEmpty(c.DKI.domain))
                                                    {
                                                        if (c.DKI.domain == "MF0")
                                                        {
                                                            dq.Value.Remove(c);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        found_domains.Remove("MF0");
                                    }
                                }
                                if (show_dialog && found_domains.Count > 1)
                                {
                                    HashSet<string> allowed_sym_types = GetAllowedDKISymbolTypes();
                                    SelectPlanTypeDlg.SelectSymbolTypeDlg dlg = new SelectPlanTypeDlg.SelectSymbolTypeDlg(ParentWnd.components, allowed_sym_types, GalriVia.Options.Current.SymbolTypeFirstAvailable.Value, PritaToCode.GetShortType(cbrd_file_data));
                                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                    {
                                        // Cancelling the dialog returns false together with the
                                        // partly filtered data and the current aborted flag.
                                        return (false, warnings, cbrd_file_data, file_name, process_aborted_by_user);
                                    }
                                    foreach (var dq in cbrd_file_data)
                                    {
                                        foreach (var c in dq.Value.ToArray())
                                        {
                                            try
                                            {
                                                if (!String.IsNullOrEmpty(c.DKI.domain) && !dlg.SelectedTypes.Contains(c.DKI.domain))
                                                {
                                                    dq.Value.Remove(c);
                                                    // continue skips the build read for removed
                                                    // components; kept ones read it inside the try as
                                                    // before.
                                                    continue;
                                                }
                                                _ = c.DKI.build;
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                if (cbrd_file_data.Count > 1 && cbrd_file_data.TryGetValue(PritaToCode.sTypeName, out FTCircuit.Sanitized<FTComponent> lv) && lv.Count < 1)
                                {
                                    cbrd_file_data.Remove(PritaToCode.sTypeName);
                                }
                                Dictionary<long, FTComponent> cmap = new Dictionary<long, FTComponent>();
                                bool component_has_type(FTComponent c, Type t)
                                {
                                    try
                                    {
                                        if (c.parent != null && c.parent.GetType() == t) return true;

                                        if (cmap.TryGetValue(c.GraphProps.text_box.b_poses[0], out FTComponent fc) && fc.GetType() == t)
                                        {
                                            return true;
                                        }
                                    }
                                    catch { }
                                    return false;
                                }
                                foreach (var c in cbrd_file_data)
                                    foreach (var c2 in c.Value)
                                    {                                      
                                        cmap[c2.ID] = c2;
                                    }
                                foreach (var c in cbrd_file_data)
                                    foreach (var c2 in c.Value)
                                    {
                                        try
                                        {
                                            if (c2.DKI != null && c2.DKI.part_nr == part_nr)
                                            {
                                                if (bom != null && bom.Count == 1 && lang != null)
                                                {
                                                    c2.DKI.SetAttribute(FTConst.A017_TYPICAL_BOM_QTY, SharedResources.TranslateSamely(FTConst.A017_TYPICAL_BOM_QTY, lang, false), bom[0].ToString(), "");
                                                }
                                                c2.SetDoNeedRegenSubtree();
                                            }
                                            else if (c2.isText)
                                            {
                                                if (component_has_type(c2, typeof(FTConnector)))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.ConnectorIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.ConnectorIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.ConnectorIDFontStyle.Value;
                                                }
                                                else if (component_has_type(c2, typeof(FTLine)))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.LineIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.LineIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.LineIDFontStyle.Value;
                                                }
                                                else if (component_has_type(c2, typeof(FTComponent)) || c2.GraphProps.text_box.text_lines[0].EndsWith(FTConst.FIP_PFEIL))
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.ComponentIDFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.ComponentIDFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.ComponentIDFontStyle.Value;
                                                }
                                                else
                                                {
                                                    c2.GraphProps.text_box.font_name = GalriVia.Options.Current.DefaultTextFont.Value;
                                                    c2.GraphProps.text_box.height = GalriVia.Options.Current.DefaultTextFontSize.Value;
                                                    c2.GraphProps.text_box.font_style = (FontStyle)GalriVia.Options.Current.DefaultTextFontStyle.Value;
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                // The cache path is reported only on success, as in the
                                // synchronous overload.
                                file_name = file;
                                return (true, warnings, cbrd_file_data, file_name, process_aborted_by_user);
                            }
                            else
                            {
                                // The dictionary is cleared and the method falls through to the
                                // final false result.
                                cbrd_file_data.Clear();
                            }
                        }
                    }
                }
                finally
                {
                    // finally runs on every exit from the inner try, including the returns. An
                    // aborted lookup records its file path; otherwise the flag becomes true if the
                    // path was recorded earlier. Returns inside the try have already built their
                    // tuple, so this update reaches the caller only through the return at the end.
                    if (process_aborted_by_user)
                    {
                        _f13f1_.Add(file);
                    }
                    else
                    {
                        process_aborted_by_user = _f13f1_.Contains(file);
                    }
                }
            }
            catch { }
            // Reached after an exception, or when no usable data was loaded.
            return (false, warnings, cbrd_file_data, file_name, process_aborted_by_user);
        }
        public void ResetAbortedIdentCodes()
        {
            // After this, lookups that were aborted earlier contact the symbol service again.
            _f13f1_.Clear();
        }
        /// <summary>
        /// Returns true when a part number is available for a valid ident code pair. It may prompt
        /// for online access and look the part number up, passing it back through part_nr.
        /// </summary>
        public bool FillSymbolCodeDataIfNeeded(string ident1, string ident2, ref string part_nr)
        {
            try
            {
                // With the legacy valve terminal option set, no lookup is done and the result is
                // always false.
                if (GalriVia.Options.Current.InsertLegacyValveTerminalSymbols.Value)
                {
                    return false;
                }

                //팔레트심볼 식별코드 조립하기
                if (IsValidIdentCode(ident1, true)
                    && (String.IsNullOrWhiteSpace(ident2) || IsValidIdentCode(ident2, false)))
                {
                    // Reached only when ident1 is valid, with the order-ID form accepted, and
                    // ident2 is blank or valid without that form.
                    if (!GalriVia.SharedResources.RunOnline)
                    {
                        // Every "|" in the translated question becomes a line break. On Yes,
                        // online use is enabled in the shared resources, the current data and the
                        // options together, and the method runs again; RunOnline is then true, so
                        // the question is not repeated.
                        if (mainFrame.MyMsgBox(GalriVia.SharedResources.TransProg("~QuestionGrantInternetAccessForOnlineServices").Replace("|", Environment.NewLine), 60000, true) == System.Windows.Forms.DialogResult.Yes)
                        {
                            GalriVia.SharedResources.RunOnline = mainFrame.CurrentData.RunOnline = GalriVia.Options.Current.EnableZalleviaOnlineServices.Value = true;
                            return FillSymbolCodeDataIfNeeded(ident1, ident2, ref part_nr);
                        }
                        // Any answer other than Yes leaves the online settings unchanged and
                        // returns false.
                        return false;
                    }
                    string selected_bom = null;

                    // A lookup runs only when no part number was given. A non-blank incoming
                    // part_nr is kept as it is and leads straight to true.
                    if (String.IsNullOrWhiteSpace(part_nr))
                        part_nr = ParentWnd.GetPartNrFromIdentCode(ident1, ident2, out selected_bom);

                    // A found number has already been written to the ref parameter. If none was
                    // found but a BOM text came back, that text is shown and the method returns
                    // false.
                    if (!String.IsNullOrEmpty(part_nr))
                    {
                        return true;
                    }
                    else if (!String.IsNullOrEmpty(selected_bom))
                        ParentWnd.MyMsgBox(selected_bom, 1000, false);
                }
            } catch { }
            // False for invalid codes, a failed lookup, or a caught exception.
            return false;
        }
        private void FloatView_Click(object sender, EventArgs e)
        {
            // Undocks the form so it can float on its own.
            this.Dock = DockStyle.None;
        }
        public bool HasSelectedCircuits()
        {
            // True when at least one circuit is selected.
            return SelectedCircuits.Count > 0;
        }
        private void ProjectView_Activated(object sender, EventArgs e)
        {
            // Tells the main frame that this view is now the active one.
            mainFrame.SetActiveView(this);
        }
        private void View_Changed(object sender, EventArgs e)
        {
            // Marks the area for repainting, and Update paints it at once instead of waiting for
            // the message loop.
            _f3cd_.Invalidate(true);
            this.Update();
        }
        public void RedrawAll()
        {
            // Cached draw rectangles are cleared before the repaint is requested.
            ResetDrawRects();
            _f3cd_.Invalidate(true);
            this.Update();
        }
        /// <summary>
        /// Walks the tree depth first and sets each node's and circuit's draw_rect to an empty
        /// Rectangle. Null trees and null child collections are skipped; an exception stops the
        /// walk without notice.
        /// </summary>
        internal void ResetDrawRects(FTTreeNode tree)
        {
            try
            {
                if (tree != null)
                {
                    tree.draw_rect = default(Rectangle);
                    if (tree.Circuits != null)
                    {
                        foreach (FTCircuit circuit in tree.Circuits)
                        {
                            circuit.TreeProps.draw_rect = default(Rectangle);
                        }
                    }
                    if (tree.TreeNodes != null)
                    {
                        foreach (FTTreeNode child in tree.TreeNodes)
                        {
                            ResetDrawRects(child);
                        }
                    }
                }
            }
            catch { }
        }
        private void ResetDrawRects()
        {
            try
            {
                // Starts at the project's root node. With no project, nothing is reset.
                FTProject project = GetProject();
                if (project != null)
                {
                    ResetDrawRects(project.RootNode);
                }
            }
            catch { }
        }
        /// <summary>
        /// True only when every item enumerated from the tree is a drawn FTCircuit, and true for an
        /// empty tree. A null tree or an item that is not an FTCircuit throws, and the result is
        /// false.
        /// </summary>
        private static bool AllCircuitsDrawn(FTTreeNode tree)
        {
            try
            {
                foreach (FTCircuit circuit in (IEnumerable)tree)
                {
                    if (!circuit.TreeProps.is_drawn)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch { }
            return false;
        }
    }
}
