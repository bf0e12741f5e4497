using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Controls;
using ValdeVan.FluidTools.FlexList.Utility;
using ValdeVan.FluidTools.Table.Controls;
using BrowseObjectsCtrl;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using GalriVia;
using GalriVia.ListAndTables;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class DrawingView : Form
    {
        /// <summary>
        /// Sends the parts list of a single selected list object to the online basket. The list
        /// definition is extended with two ident-code columns for the duration of the export, and
        /// the finally block always puts the unmodified copy back, so the added columns never stay
        /// in the drawing. Every error is swallowed.
        /// </summary>
        private void AddToWebBasket_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> list = _fdac_._f331a_();
                if (list.Count == 1 && list[index: 0].GraphProps.text_box.FlexList != null)
                {
                    FlexListDefinition fjfd = list[index: 0].GraphProps
                        .text_box.FlexList.definition;
                    if (fjfd != null)
                    {
                        // The copy is taken before any column is inserted; it is what the finally
                        // block and the failure branch restore.
                        FlexListDefinition flex_copy = fjfd.CreateCopy();
                        try
                        {
                            bool had_wrong_category = false;
                            bool had_proposal_category = false;
                            // The template is indexed with the column index, so it must hold at
                            // least as many entries as the view has columns.
                            string[] posrow = fjfd.View.GetPositionRowTemplate();
                            for (int i = 0; i < fjfd.View.Columns.Count; i++)
                            {
                                if (!string.IsNullOrEmpty(posrow[i]))
                                {
                                    if (posrow[i]
                                        .Contains(
                                            "dki-attribute[~DKIIdentCode1]"))
                                    {
                                        had_wrong_category = true;
                                    }

                                    if (posrow[i]
                                        .Contains(
                                            "dki-attribute[~DKIIdentCode2]"))
                                    {
                                        had_proposal_category = true;
                                    }
                                }
                            }

                            // Each column is added only when no template cell already refers to
                            // it, so running this twice never yields duplicate columns. New
                            // columns are appended after the last existing one.
                            if (!had_wrong_category)
                            {
                                fjfd.View
                                    .InsertNewPropertyColumn(
                                                             fjfd.View.Columns
                                                                 .Count,
                                                             "~DKIIdentCode1",
                                                             "dki-attribute[~DKIIdentCode1]",
                                                             groupFunction:
                                                             "group");
                            }

                            if (!had_proposal_category)
                            {
                                fjfd.View
                                    .InsertNewPropertyColumn(
                                                             fjfd.View.Columns
                                                                 .Count,
                                                             "~DKIIdentCode2",
                                                             "dki-attribute[~DKIIdentCode2]",
                                                             groupFunction:
                                                             "group");
                            }

                            // The result is built from the extended definition, so it includes the
                            // two ident-code columns added above.
                            FlexListResult fixo = list[index: 0].GraphProps
                                .text_box.FlexList._f2e66_(_fdac_,
                                                          ParentWnd
                                                              ._f1a5f_,
                                                          ParentWnd
                                                              ._f229d_,
                                                          new FlexListAdapterFactory());
                            if (fixo != null)
                            {
                                XMLInOut xio =
                                    new XMLInOut(null);
                                IContentTranslator transl =
                                    ContentTranslatorFactory.GetTranslator(ParentWnd._f1456_(_fdac_));
                                List<string[]> lines;
                                int ci_sku;
                                int ci_pnr;
                                int ci_supl;
                                int ci_qty;
                                // On success, lines holds the basket rows and the four indexes
                                // give the positions of the SKU, part number, supplier and
                                // quantity in each row.
                                FlexListResult.PartsOrderExportResult fir =
                                    fixo
                                        .GetLinesForOnlineShoppingBasket(fjfd,
                                                                         transl,
                                                                         out lines,
                                                                         out ci_sku,
                                                                         out ci_pnr,
                                                                         out ci_supl,
                                                                         out ci_qty,
                                                                         true);
                                // On any failure the original definition is restored at once. Only
                                // the two missing-column results get a message; other failure
                                // codes close silently.
                                if (fir != FlexListResult.PartsOrderExportResult.Success)
                                {
                                    list[index: 0].GraphProps.text_box.FlexList.definition = flex_copy;
                                    if (fir ==
                                        FlexListResult.PartsOrderExportResult.PartNumberMissing)
                                    {
                                        MessageBox.Show(GalriVia
                                                            .SharedResources
                                                            .TransProg("~PartNumberMustBeIncludedInReport"),
                                                        GalriVia.SharedResources
                                                            .TransProg("~ButtonAddToWebBasket"),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon
                                                            .Asterisk);
                                    }

                                    if (fir == FlexListResult.PartsOrderExportResult.SupplierMissing)
                                    {
                                        MessageBox.Show(GalriVia
                                                            .SharedResources
                                                            .TransProg("~SupplierMustBeIncludedInReport"),
                                                        GalriVia.SharedResources
                                                            .TransProg("~ButtonAddToWebBasket"),
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon
                                                            .Asterisk);
                                    }
                                }
                                else
                                {
                                    if (lines != null)
                                    {
                                        // The basket page is opened only when writing the file
                                        // reports success.
                                        if (xio
                                            .OutputXMLToHTML("basket.html",
                                                     lines,
                                                     ci_sku,
                                                     ci_supl,
                                                     ci_qty,
                                                     ci_pnr))
                                        {
                                            // With more than 50 lines the user is warned, but the
                                            // basket is still opened. The "|" characters in the
                                            // translated text mark line breaks.
                                            if (lines.Count > 50)
                                            {
                                                MessageBox.Show(GalriVia.SharedResources
                                                                    .TransProg("~WarningPartsListTooLarge")
                                                                    .Replace("|",
                                                                        System.Environment
                                                                            .NewLine),
                                                                GalriVia.SharedResources
                                                                    .TransProg("~ButtonAddToWebBasket"),
                                                                MessageBoxButtons
                                                                    .OK,
                                                                MessageBoxIcon
                                                                    .Warning);
                                            }

                                            Process.Start("basket.html");
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Runs on success, on failure and on exceptions. The drawing is
                            // flagged as changed and redrawn, even though the restored definition
                            // matches the original.
                            list[index: 0].GraphProps.text_box.FlexList.definition = flex_copy;
                            _fdac_.SetChangedFlag();
                            InvalidateAllViews(true);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exports the parts list of a single selected object. A table-based list uses the table
        /// export dialog; otherwise a flexible list result is built and passed to the list export
        /// dialog. If the object has neither, nothing happens.
        /// </summary>
        private void ExportPartsList_Click(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> list = _fdac_._f331a_();
                if (list.Count == 1)
                {
                    if (list[index: 0].GraphProps.text_box.TableLink != null)
                    {
                        ExportTableDialog exptd =
                            new ExportTableDialog(_f11d4_,
                                                  list[index: 0].GraphProps
                                                      .text_box.TableLink.table,
                                                  ParentWnd._f1456_(_fdac_),
                                                  _fdac_);
                        if (exptd != null)
                        {
                            // The dialog starts from the stored export options.
                            exptd.Separator =
                                Options.FTOptions.PartsListExportDelimiter.Value;
                            exptd.IncludeHeader =
                                Options.FTOptions.PartsListExportHeader.Value;
                            exptd.QuoteStrings =
                                Options.FTOptions.PartsListExportQuotation.Value;
                            // The stored code page must be one that Encoding.GetEncoding accepts;
                            // an invalid value throws, and the empty catch then ends the export
                            // without a message.
                            exptd.Encoding =
                                System.Text.Encoding.GetEncoding(Options.FTOptions.PartsListExportEncodingCodePage.Value);
                            if (exptd
                                .ShowDialog((IWin32Window)this) ==
                                DialogResult.OK)
                            {
                                // The options and the dialog position are written back only when
                                // the user confirms, so a cancelled export leaves the earlier
                                // settings untouched.
                                Options.FTOptions.PartsListExportDelimiter.Value = exptd.Separator;
                                Options.FTOptions.PartsListExportHeader.Value = exptd.IncludeHeader;
                                Options.FTOptions.PartsListExportQuotation.Value = exptd.QuoteStrings;
                                Options.FTOptions.PartsListExportEncodingCodePage.Value = exptd.Encoding.CodePage;
                                _f11d4_ = exptd.Location;
                            }
                        }
                    }
                    else
                    {
                        if (list[index: 0].GraphProps.text_box.FlexList != null)
                        {
                            FlexListExportDialog fled =
                                new FlexListExportDialog(_f11d4_,
                                                         list[index: 0].GraphProps
                                                             .text_box.FlexList._f2e67_(_fdac_,
                                                                                       ParentWnd
                                                                                           ._f1a5f_,
                                                                                       ParentWnd
                                                                                           ._f229d_,
                                                                                       new FlexListAdapterFactory()));
                            if (fled != null)
                            {
                                fled.Separator =
                                    Options.FTOptions.PartsListExportDelimiter
                                        .Value;
                                fled.IncludeHeader =
                                    Options.FTOptions.PartsListExportHeader.Value;
                                fled.QuoteStrings =
                                    Options.FTOptions.PartsListExportQuotation
                                        .Value;
                                fled.Encoding =
                                    System.Text.Encoding.GetEncoding(Options.FTOptions
                                                                         .PartsListExportEncodingCodePage
                                                                         .Value);
                                if (fled
                                    .ShowDialog((IWin32Window)this) ==
                                    DialogResult.OK)
                                {
                                    Options.FTOptions.PartsListExportDelimiter.Value = fled.Separator;
                                    Options.FTOptions.PartsListExportHeader.Value = fled.IncludeHeader;
                                    Options.FTOptions.PartsListExportQuotation.Value = fled.QuoteStrings;
                                    Options.FTOptions.PartsListExportEncodingCodePage.Value = fled.Encoding.CodePage;
                                    _f11d4_ = fled.Location;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes one object so it can run as a thread or callback argument. Expected layout: [0]
        /// circuit, [1]–[4] route dictionaries, [5] a bool array whose first element receives an
        /// output flag. The circuit checked at [0] is not the one passed on; the routes are
        /// recalculated on this window's own circuit.
        /// </summary>
        private void RecalculateRoutes(object e)
        {
            try
            {
                object[] parameters = (object[])e;
                if ((GalriVia.FTCircuit)parameters[0] != null)
                {
                    Dictionary<int, List<Point>> r = (Dictionary<int, List<Point>>)parameters[1];
                    Dictionary<int, List<Point>> l = (Dictionary<int, List<Point>>)parameters[2];
                    Dictionary<int, List<Point>> r2 = (Dictionary<int, List<Point>>)parameters[3];
                    Dictionary<int, List<Point>> l2 = (Dictionary<int, List<Point>>)parameters[4];
                    bool[] flags = (bool[])parameters[5];
                    // flags[0] is passed by ref, so the caller reads the result back through the
                    // same array it handed in.
                    _fdac_.FindWireCrossings(_fdd4_, ref r, ref l, ref r2, ref l2, ref flags[0]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maximizes and fits the view only when the global option and this window's own flag are
        /// both set, then records that this has happened.
        /// </summary>
        private void MaximizeIfRequested(object sender, EventArgs e)
        {
            try
            {
                if (ParentWnd._f1aa9_._f25a7_ && _fdb9_)
                {
                    WindowState = FormWindowState.Maximized;
                    UpdatePageList();
                    FitToWindow(1.0);
                    _fdcc_ = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reassigns the parent object of the selected items. With just_check the method only asks
        /// whether anything would change: it returns true at the first change it finds and modifies
        /// nothing. Otherwise it asks for the new parent, rewrites the references and records one
        /// command.
        /// </summary>
        public bool SetParentObject(bool just_check)
        {
            bool flag = false;
            try
            {
                // The result says whether the circuit was already held before this call; only in
                // that case does the finally block skip the release.
                flag = _fdac_._f2f44_(false);
                FTProject project = ParentWnd._f1456_(_fdac_);
                List<long> ids = new List<long>();
                if (project != null)
                {
                    foreach (GalriVia.FTCircuit item in project.circuit_tree)
                    {
                        foreach (FTComponent component in item.Components)
                        {
                            if (component._f3965_ || component._f35fc_ || component._f35c2_)
                            {
                                ids.Add(component.ID);
                            }
                        }
                    }
                }
                else
                {
                    foreach (FTComponent component2 in _fdac_.Components)
                    {
                        if (component2._f3965_ || component2._f35fc_ || component2._f35c2_)
                        {
                            ids.Add(component2.ID);
                        }
                    }
                }

                GalriVia.FTCircuit.ComponentList<FTComponent> selection = _fdac_.GetSelectedComponents();
                foreach (FTComponent item2 in selection)
                {
                    ids.Add(item2.ID);
                }

                // Collects the parents of the selected child items. Parents that are themselves
                // selected children are removed next, so only parents outside the selection count.
                HashSet<long> with_parent = new HashSet<long>();
                HashSet<long> parent_ids = new HashSet<long>();
                HashSet<long> selected_ids = new HashSet<long>();
                foreach (FTComponent item3 in selection)
                {
                    selected_ids.Add(item3.ID);
                    if (item3._f34d7_._f39ce_ && item3._f34d7_._f14d8_ > 0)
                    {
                        with_parent.Add(item3.ID);
                        parent_ids.Add(item3._f34d7_._f14d8_);
                    }
                }

                parent_ids.ExceptWith(with_parent);
                long old_parent_id = -1L;
                string old_parent_name = null;
                // The old parent is known only when exactly one outside parent remains. With none,
                // or with several, the old name stays null and text references are not rewritten.
                if (parent_ids.Count == 1)
                {
                    old_parent_id = parent_ids.ElementAt(0);
                    GalriVia.FTCircuit other_circ;
                    FTComponent old_parent = project != null
                        ? project.FindComponent(old_parent_id, out other_circ)
                        : _fdac_.FindComponent(old_parent_id);
                    if (old_parent != null)
                    {
                        old_parent_name = old_parent.designation;
                    }
                }

                DialogResult dialogResult = DialogResult.OK;
                // In check mode no dialog is shown; this non-null placeholder lets the check go
                // past the null test below.
                string attrib_path = "dummy";
                long selected_id = 0L;
                if (!just_check)
                {
                    BrowseAttribs browseAttribs = new BrowseAttribs(project, _fdac_,
                                                                    ParentWnd._f1aa9_._f22fb_, true, false, false, false,
                                                                    false, old_parent_name, old_parent_id, null, null, false);
                    dialogResult = browseAttribs.ShowDialog(this);
                    attrib_path = browseAttribs._f2e_;
                    selected_id = browseAttribs._f2d_;
                }

                if (dialogResult == DialogResult.OK && attrib_path != null)
                {
                    if (!just_check)
                    {
                        _fdac_._f2fb2_(true);
                    }

                    // Removes everything up to the first dot, for example "circ.pressure" becomes
                    // "pressure". A dot at position 0 is left in place.
                    int dot_pos = attrib_path.IndexOf('.');
                    if (dot_pos > 0)
                    {
                        attrib_path = attrib_path.Remove(0, dot_pos + 1);
                    }

                    long parent_id = selected_id;

                    string new_parent_name = null;
                    string new_parent_file = null;
                    FTComponent new_parent = null;
                    // A selected id of 0 or less leaves the new parent name null, so text
                    // references are left alone while ids are still set to that value.
                    if (parent_id > 0)
                    {
                        GalriVia.FTCircuit other_circ2 = null;
                        new_parent = project != null
                            ? project.FindComponent(parent_id, out other_circ2)
                            : _fdac_.FindComponent(parent_id);
                        if (new_parent != null)
                        {
                            new_parent_name = new_parent.designation;
                            new_parent_file = project != null
                                ? project.circuit_tree._f4359_(other_circ2)
                                : _fdac_.file_name;
                        }
                    }

                    foreach (FTComponent comp in selection)
                    {
                        // A reference is moved only when it does not point into the selection, so
                        // links between selected items survive.
                        if (!string.IsNullOrEmpty(comp._f1d2c_) && !selected_ids.Contains(comp._f9de_))
                        {
                            if (just_check)
                            {
                                return true;
                            }

                            comp._f9de_ = parent_id;
                        }

                        // In check mode any item with a non-empty parent attribute is reported as
                        // changeable, even when its parent points into the selection.
                        if (!string.IsNullOrEmpty(comp._f34d7_._f1d2b_))
                        {
                            if (just_check)
                            {
                                return true;
                            }

                            if (comp._f34d7_._f39ce_ && !selected_ids.Contains(comp._f34d7_._f14d8_))
                            {
                                comp._f34d7_._f14d8_ = parent_id;
                            }
                        }
                        else if (comp.ClassType == FTObject.ObjectType.Text && comp.GraphProps.text_box != null
                                 && comp.GraphProps.text_box.IsLinkedText &&
                                 comp.GraphProps.text_box.LinkNames != null
                                 && !string.IsNullOrEmpty(old_parent_name) &&
                                 !string.IsNullOrEmpty(new_parent_name))
                        {
                            // The loop bound comes from TextLines, while LinkNames and LinkIds are
                            // indexed the same way, so all three must have at least that length.
                            for (int i = 0;
                                 i < comp.GraphProps.text_box.TextLines.Length;
                                 i++)
                            {
                                // A failure on one entry is ignored, so the remaining entries are
                                // still processed.
                                try
                                {
                                    if (comp.GraphProps.text_box.LinkNames[i]
                                        .Contains(old_parent_name + "."))
                                    {
                                        string input =
                                            comp.GraphProps.text_box.LinkNames[i];
                                        // Keeps only the final attribute name and replaces
                                        // everything before it with the new file and parent.
                                        // Example: "A.K1.pressure" with old parent "K1", new file
                                        // "B" and new parent "K2" gives "B.K2.pressure". A path
                                        // whose last segment does not directly follow the old name
                                        // is left unchanged.
                                        string replaced = Regex.Replace(input,
                                            "(?<pre>.*?)" +
                                            Regex.Escape(old_parent_name) +
                                            "\\.(?<attrib>[^\\.]+)$",
                                            new_parent_file + "." + new_parent_name + ".${attrib}");
                                        if (comp.GraphProps.text_box
                                                .LinkNames[i] != replaced)
                                        {
                                            if (just_check)
                                            {
                                                return true;
                                            }

                                            comp.GraphProps.text_box
                                                .LinkNames[i] = replaced;
                                            // The stored reference id becomes the parent id when
                                            // the path ends with FTConst.ObjectID, otherwise the
                                            // new parent's id for that attribute. It stays 0 when
                                            // the lookup gives no positive id.
                                            long ref_id = 0L;
                                            if (replaced.EndsWith(
                                                               FTConst
                                                                   .ObjectID))
                                            {
                                                ref_id = parent_id;
                                            }
                                            else
                                            {
                                                int last_dot = replaced.LastIndexOf(".");
                                                if (last_dot > 0 &&
                                                    last_dot < replaced.Length - 1)
                                                {
                                                    string attrib =
                                                        replaced.Substring(last_dot +
                                                                           1);
                                                    if (!string.IsNullOrEmpty(
                                                                              attrib))
                                                    {
                                                        long attrib_id =
                                                            new_parent
                                                                ._f351b_(attrib);
                                                        if (attrib_id > 0)
                                                        {
                                                            ref_id = attrib_id;
                                                        }
                                                    }
                                                }
                                            }

                                            comp.GraphProps.text_box
                                                .LinkIds[i] = ref_id;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    // True is returned only after the command has been recorded. A check that
                    // found nothing to change returns false.
                    if (!just_check)
                    {
                        _fdac_._f3009_("~MenuItemSetParentObject", true, false, -1L, false, false);
                        return true;
                    }

                    return false;
                }

                _fdac_._f3012_();
            }
            catch
            {
            }
            finally
            {
                // The circuit is released only if this call acquired it. Check mode skips the
                // window refresh.
                if (!flag)
                {
                    _fdac_._f2f46_();
                }

                if (!just_check)
                {
                    ParentWnd._f1aeb_();
                }
            }

            return false;
        }

        /// <summary>
        /// Looks in the current circuit first, then in the rest of the project. obj_circ stays the
        /// current circuit unless a project search replaces it. Ids of 0 or less, unknown ids and
        /// exceptions all give null.
        /// </summary>
        public FTComponent FindComponent(long id, out GalriVia.FTCircuit obj_circ)
        {
            obj_circ = _fdac_;
            try
            {
                if (id > 0)
                {
                    FTComponent comp = _fdac_.FindComponent(id);
                    if (comp != null)
                    {
                        return comp;
                    }

                    FTProject project = ParentWnd._f1456_(_fdac_);
                    if (project != null)
                    {
                        return project.FindComponent(id, out obj_circ);
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        public FTComponent FindComponent(long id) => FindComponent(id, out GalriVia.FTCircuit _);

        /// <summary>
        /// Resolves the component that comp refers to through _f9de_. When nothing is found the
        /// component itself is returned, so the result is never null for a non-null argument.
        /// </summary>
        public FTComponent FindReferencedComponent(FTComponent comp, out GalriVia.FTCircuit obj_circ)
        {
            obj_circ = _fdac_;
            try
            {
                FTComponent target = FindComponent(comp._f9de_, out obj_circ);
                if (target != null)
                {
                    return target;
                }
            }
            catch
            {
            }

            return comp;
        }

        public FTComponent FindReferencedComponent(FTComponent comp) => FindReferencedComponent(comp, out GalriVia.FTCircuit _);

        /// <summary>
        /// Opens part-number mapping for the selected item, or reports in check mode whether it
        /// could. Only runs when the extended-mapping feature is enabled; otherwise it returns
        /// false.
        /// </summary>
        public bool EditSymbolMapping(DrawingView.SymbolMappingKind mapping_kind, bool just_check)
        {
            if (SharedResources._f3369_(SharedResources._f3363_
                                            .ExtendedPartNumberMapping))
            {
                bool flag = false;
                List<FTComponent> list = null;
                try
                {
                    flag = _fdac_._f2f44_(false);
                    GalriVia.FTCircuit.ComponentList<FTComponent> selection = _fdac_._f331a_(2);
                    try
                    {
                        // A multi-selection is reduced to its first item when every selected item
                        // resolves to the same target object; otherwise it stays as it is, and the
                        // count check below then rejects it.
                        if (selection != null && selection.Count > 1)
                        {
                            bool all_same = true;
                            FTComponent first_target = FindReferencedComponent(selection[index: 0]);
                            foreach (FTComponent selected in selection)
                            {
                                if (!ReferenceEquals(FindReferencedComponent(selected), first_target))
                                {
                                    all_same = false;
                                    break;
                                }
                            }

                            if (all_same)
                            {
                                selection = new GalriVia.FTCircuit.ComponentList<FTComponent>()
                                    { selection[index: 0] };
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (selection != null && selection.Count == 1)
                    {
                        FTComponent target = selection[index: 0];
                        list = new List<FTComponent>();
                        // For a composite target, a single child with a part number is used
                        // instead. Children without a part number are skipped, and so is a child
                        // whose only connector is joined to nothing but its own parent. A second
                        // remaining candidate makes the whole call return false.
                        if (target.is_named_root_obj)
                        {
                            foreach (FTComponent item in target.group_members)
                            {
                                if (string.IsNullOrEmpty(item.DKI.part_nr))
                                {
                                    continue;
                                }

                                try
                                {
                                    if (item._f35ad_ &&
                                        item._f3a50_ == 1)
                                    {
                                        List<FTConnector> connections =
                                            item
                                                .GetAllConnectors()[0]
                                                ._f3aab_(_fdac_.Components);
                                        if (connections != null && connections.Count == 1 &&
                                            connections[index: 0].component.ID ==
                                            item._f34d7_._f14d8_)
                                        {
                                            continue;
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                if (list.Count <= 0)
                                {
                                    list.Add(item);
                                    continue;
                                }

                                return false;
                            }

                            if (list.Count > 0)
                            {
                                target = list[index: 0];
                            }
                        }

                        target = FindReferencedComponent(target);
                        string sym_name = target?.DKI?.sym_name?.ToUpper();
                        // Mapping applies only to a target that passes these flags and whose part
                        // number has a remapping entry marked as usable.
                        if (!target.is_move_packed && target._f34d7_._f39ce_
                                            && !target._f3965_ &&
                                            ((!string.IsNullOrEmpty(target
                                                                            ?.DKI
                                                                        ?.part_nr)
                                              && SharedResources
                                                             .PartNoRemapping
                                                             .ContainsKey(target
                                                                              .DKI
                                                                              .part_nr))
                                             && SharedResources
                                                 .PartNoRemapping[target
                                                                      .DKI
                                                                      .part_nr]
                                                 .HasEntries))
                        {
                            bool found = false;
                            foreach (SharedResources.PartNoRemap.PartNoRemapEntry current in
                                     SharedResources
                                         .PartNoRemapping[target.DKI
                                             .part_nr].Entries)
                            {
                                // && binds tighter than ||: an entry matches when the target has
                                // no symbol name and this is not a parent mapping, or the entry is
                                // "X_VARIANTS", or its symbol name equals the target's, ignoring
                                // case.
                                if (string.IsNullOrEmpty(sym_name) &&
                                    mapping_kind != SymbolMappingKind.Parent ||
                                    current
                                        .SymbolName
                                        .ToUpper() ==
                                    "X_VARIANTS" ||
                                    current
                                        .SymbolName
                                        .ToUpper() ==
                                    sym_name)
                                {
                                    // Parent mapping needs an entry with a positive ParentID_Value, and
                                    // secondary mapping accepts any matching entry. The _e3_ kind
                                    // needs an entry with ParentID_Value below 1 whose ObjectID_Value equals
                                    // another entry's ParentID_Value.
                                    if (mapping_kind == SymbolMappingKind.Parent &&
                                        current
                                            .ParentID_Value > 0)
                                    {
                                        found = true;
                                    }

                                    if (mapping_kind == SymbolMappingKind.Secondary)
                                    {
                                        found = true;
                                    }

                                    if (mapping_kind == SymbolMappingKind._e3_ &&
                                        current
                                            .ParentID_Value < 1)
                                    {
                                        foreach
                                            (SharedResources.PartNoRemap
                                                 .PartNoRemapEntry item2 in
                                             SharedResources
                                                 .PartNoRemapping[target
                                                     .DKI
                                                     .part_nr
                                                 ]
                                                 .Entries)
                                        {
                                            if (item2
                                                .ParentID_Value ==
                                                current
                                                    .ObjectID_Value)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (found)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (found)
                            {
                                if (just_check)
                                {
                                    return true;
                                }

                                // The resolved target and the originally selected item are both
                                // passed on, so the mapping window knows which item the user
                                // actually picked.
                                ParentWnd.OpenPartPicker(true,
                                                  mapping_kind == SymbolMappingKind.Parent,
                                                  mapping_kind == SymbolMappingKind._e3_, sym_name,
                                                  this, null, target,
                                                  selection[index: 0], null);
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (!flag)
                    {
                        _fdac_._f2f46_();
                    }

                    if (!just_check)
                    {
                        ParentWnd._f1aeb_();
                    }
                }
            }

            return false;
        }

        public bool EditSubSymbolMapping(bool just_check) => EditSymbolMapping(DrawingView.SymbolMappingKind._e3_,
                                                        just_check);

        private void ShowInProject_Click(object sender, EventArgs e)
        {
            try
            {
                if (_fdb5_ != null && ParentWnd._f1456_(_fdac_) != null)
                {
                    ParentWnd.SetActiveProjectWindow(this);
                    ParentWnd._f1d71_(_fdac_, _fdd4_);
                }
            }
            catch
            {
            }
        }

        private void ShowInProjectMenu_Click(object sender, EventArgs e)
        {
            ShowInProject_Click(sender, e);
        }

        public bool EditSecondarySymbolMapping(bool just_check) => EditSymbolMapping(SymbolMappingKind.Secondary,
                                                        just_check);

        public bool EditParentSymbolMapping(bool just_check) => EditSymbolMapping(SymbolMappingKind.Parent,
                                                        just_check);

        /// <summary>
        /// Anchors the selected texts to the first selected component, table, or item with _f35aa_,
        /// or detaches them. Texts inside a group with _f3997_ are not moved. In check mode it only
        /// reports whether the action applies; only this mode can return true.
        /// </summary>
        public bool AnchorSelectedTexts(bool do_anchor, bool check_only)
        {
            try
            {
                GalriVia.FTCircuit.ComponentList<FTComponent> selection = _fdac_.GetSelectedComponents(-1);
                List<FTComponent> texts = new List<FTComponent>();
                FTComponent anchor = null;
                bool has_anchored = false;
                foreach (FTComponent item in selection)
                {
                    if (item.ClassType == FTObject.ObjectType.Text && item.attached_object == null)
                    {
                        if (item.GroupParent == null || !item.GroupParent._f3997_)
                        {
                            texts.Add(item);
                            if (item._f397a_ > 0)
                            {
                                has_anchored = true;
                            }

                            continue;
                        }
                    }

                    // Only the first qualifying item becomes the anchor, and items with group_members
                    // set are never chosen.
                    if (do_anchor && anchor == null &&
                        (item.ClassType == FTObject.ObjectType.Component ||
                         item.ClassType == FTObject.ObjectType.Table || item._f35aa_) &&
                        item.group_members == null)
                    {
                        anchor = item;
                    }
                }

                if (check_only)
                {
                    if (do_anchor && anchor != null && texts.Count > 0)
                    {
                        return true;
                    }

                    if (!do_anchor && has_anchored)
                    {
                        return true;
                    }

                    return false;
                }

                _fdac_._f2fb2_();
                foreach (FTComponent text in texts)
                {
                    // A text is first removed from its current owner's list, so it never belongs
                    // to two owners. The owner is looked up only in the current circuit.
                    if (text._f397a_ > 0)
                    {
                        FTComponent owner = _fdac_.FindComponent(text._f397a_);
                        if (owner != null && owner._f3979_ != null)
                        {
                            owner._f3979_.Remove(text);
                        }

                        text._f397a_ = 0L;
                    }

                    if (do_anchor)
                    {
                        // With no anchor found, the texts are still detached.
                        anchor?._f35ae_(text);
                    }
                }

                _fdac_._f3009_(do_anchor ? "~MenuItemAnchorText" : "~MenuItemRemoveAnchor", true, false, -1L, false, false);
            }
            catch
            {
            }

            // Not reached in check mode, which returns from inside the try.
            ParentWnd._f1aeb_();
            return false;
        }

        private void AnchorText_Click(object sender, EventArgs e)
        {
            AnchorSelectedTexts(do_anchor: true, false);
        }

        private void RemoveAnchor_Click(object sender, EventArgs e)
        {
            AnchorSelectedTexts(do_anchor: false, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
