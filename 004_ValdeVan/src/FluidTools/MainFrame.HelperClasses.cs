using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.Win32;
using GalriVia;
using RenlaRix;

namespace FluidTools {
    public partial class MainFrame : Form {
        private void RenlaRix_Clicked(object sender, RibbonEventArgs e) {
            try {
                // Ribbon clicks are handled only when FinalVersion reports FluidDrawV6; otherwise
                // the whole handler does nothing.
                if (SharedResources.FinalVersion(SharedResources.FTVersion.FluidDrawV6)) {
                    string mi = e.ItemName;
                    // A ToolStripItem in the tag means the click came from a drop-down entry, not
                    // a plain button. Such clicks are fully handled in this block and end at the
                    // return below, so the mapping table further down never sees them.
                    if (e.Tag != null && e.Tag is ToolStripItem) {
                        // special handling of history buttons
                        if (mi.StartsWith(popupbarButtonItemUndo) && ToolStripSplitButtonUndo.DropDownItems.Contains((ToolStripItem)e.Tag)) {
                            ToolStripSplitButtonUndo_ButtonClick((ToolStripItem)e.Tag, new EventArgs());
                        } else if (mi.StartsWith(popupbarButtonItemRedo) && ToolStripSplitButtonRedo.DropDownItems.Contains((ToolStripItem)e.Tag)) {
                            ToolStripSplitButtonRedo_ButtonClick((ToolStripItem)e.Tag, new EventArgs());
                        }
#if OTHER_VERSION // left out: another ribbon's drop-down entries (recent files/projects/templates: popupItem*/popupbarButtonItemOpen* items and handlers, no twin)
                        // The recent-item handlers run through BeginInvoke, so they start only
                        // after this ribbon event has returned. Opening a file or project can
                        // rebuild the ribbon, and that should not happen while the ribbon is still
                        // delivering this click.
                        if (mi.StartsWith("popupbarButtonItemOpen")) {
                            ToolStripMenuItem tmi = e.Tag as ToolStripMenuItem;
                            if (tmi != null) {
                                // The three lists are checked one after another, not with else.
                                // EqualRibbonMenuItems takes tmi by ref, so each test may swap in
                                // the matching item before the handler is queued.
                                if (EqualRibbonMenuItems(popupItemRecentProjects, ref tmi)) {
                                    BeginInvoke(new ButtonClick(MenuItemRecentProject_Click), new object[] { tmi, new EventArgs() });
                                }
                                if (EqualRibbonMenuItems(popupItemRecentFiles, ref tmi)) {
                                    BeginInvoke(new ButtonClick(MenuItemRecentFile_Click), new object[] { tmi, new EventArgs() });
                                }
                                if (EqualRibbonMenuItems(popupItemRecentTemplates, ref tmi)) {
                                    BeginInvoke(new ButtonClick(popupbarButtonItemOpenTemplate_Click), new object[] { tmi, new EventArgs() });
                                }
                            }
                        }
#endif
                        // This handler is called directly, not deferred, unlike the open and new
                        // handlers around it.
                        if (mi.StartsWith("popupbarButtonItemInsertFromUserDatabase") && e.Tag is System.Windows.Forms.ToolStripMenuItem) {
                            InsertFromCustomDB_Click(e.Tag, new EventArgs());
                        }
#if OTHER_VERSION // left out: another ribbon's drop-down entries (simulation start, new: popupbarButtonItem* items and handlers, no twin)
                        if (mi.StartsWith("popupbarButtonItemSimulationStart")) {
                            ToolStripMenuItem tmi = e.Tag as ToolStripMenuItem;
                            if (tmi != null) {
                                this.BeginInvoke(new ButtonClick(popupbarButtonItemSimulationStart_Click), new object[] { tmi, new EventArgs() });
                            }
                        }
                        // The button entry and the sub-item entry below route the same way: the
                        // new-project item opens the project dialog, and every other item creates
                        // a document from its template.
                        if (mi.StartsWith("popupbarButtonItemNew")) {
                            ToolStripMenuItem tmi = e.Tag as ToolStripMenuItem;
                            if (tmi != null) {
                                if (tmi == toolStripMenuItemNewProject) {
                                    BeginInvoke(new ButtonClick(MenuItemProjectNew_Click), new object[] { tmi, new EventArgs() });
                                } else {
                                    this.BeginInvoke(new ButtonClick(popupbarButtonItemNew_Click), new object[] { tmi, new EventArgs() });
                                }
                            }
                        }
                        if (mi.StartsWith("popupbarSubItemNew")) {
                            ToolStripMenuItem tmi = e.Tag as ToolStripMenuItem;
                            if (tmi != null) {
                                if (tmi == toolStripMenuItemNewProject) {
                                    BeginInvoke(new ButtonClick(MenuItemProjectNew_Click), new object[] { tmi, new EventArgs() });
                                } else {
                                    this.BeginInvoke(new ButtonClick(popupbarButtonItemNew_Click), new object[] { tmi, new EventArgs() });
                                }
                            }
                        }
#endif
                        // While _f27c1_ (the gallery refresh) is set, style selections are not applied. Both
                        // the drop-down styles here and the colour, width and connector values
                        // below are skipped in that state.
                        if (!_f27c1_) {
                            if (mi.StartsWith(barEditItemLineStyle)) {
                                ToolStripMenuItem tb = (ToolStripMenuItem)e.Tag;
                                // A tag that matches none of the four items falls back to a solid
                                // line.
                                GalriVia.LineStyle r = GalriVia.LineStyle.STY_STDLINE;
                                if (tb == MenuItemPenStyleSolid) {
                                    r = GalriVia.LineStyle.STY_STDLINE;
                                }
                                if (tb == MenuItemPenStyleDash) {
                                    r = GalriVia.LineStyle.STY_DASH;
                                }

                                if (tb == MenuItemPenStyleDot) {
                                    r = GalriVia.LineStyle.STY_DOT;
                                }
                                if (tb == MenuItemPenStyleDashDot) {
                                    r = GalriVia.LineStyle.STY_DASHDOT;
                                }
                                _f1aa9_._f22ed_ = r;
                                ApplyLineStyle();
                            }
                            if (mi.StartsWith(barEditItemLineStart)) {
                                ToolStripMenuItem tb = (ToolStripMenuItem)e.Tag;
                                // A tag that matches none of the items falls back to no cap. The
                                // end-cap block below uses the same mapping with its own set of
                                // menu items.
                                GalriVia.LineEndCap r = GalriVia.LineEndCap.CAP_NONE;
                                if (tb == toolStripLineStart_None) {
                                    r = GalriVia.LineEndCap.CAP_NONE;
                                }
                                if (tb == toolStripLineStart_Arrow1) {
                                    r = GalriVia.LineEndCap.CAP_ARROW1;
                                }
                                if (tb == toolStripLineStart_Arrow2) {
                                    r = GalriVia.LineEndCap.CAP_ARROW2;
                                }
                                if (tb == toolStripLineStart_Arrow3) {
                                    r = GalriVia.LineEndCap.CAP_ARROW3;
                                }
                                if (tb == toolStripLineStart_BlindPlug0) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG0;
                                }
                                if (tb == toolStripLineStart_BlindPlug1) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG1;
                                }
                                if (tb == toolStripLineStart_BlindPlug2) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG2;
                                }
                                if (tb == toolStripLineStart_ArrowR1) {
                                    r = GalriVia.LineEndCap.CAP_ARROW1R;
                                }
                                if (tb == toolStripLineStart_ArrowR2) {
                                    r = GalriVia.LineEndCap.CAP_ARROW2R;
                                }
                                if (tb == toolStripLineStart_ArrowR3) {
                                    r = GalriVia.LineEndCap.CAP_ARROW3R;
                                }
                                _f1aa9_._f22f1_ = r;
                                set_line_start();
                            }
                            if (mi.StartsWith(barEditItemLineEnd)) {
                                ToolStripMenuItem tb = (ToolStripMenuItem)e.Tag;
                                GalriVia.LineEndCap r = GalriVia.LineEndCap.CAP_NONE;
                                if (tb == toolStripLineEnd_None) {
                                    r = GalriVia.LineEndCap.CAP_NONE;
                                }
                                if (tb == toolStripLineEnd_Arrow1) {
                                    r = GalriVia.LineEndCap.CAP_ARROW1;
                                }
                                if (tb == toolStripLineEnd_Arrow2) {
                                    r = GalriVia.LineEndCap.CAP_ARROW2;
                                }
                                if (tb == toolStripLineEnd_Arrow3) {
                                    r = GalriVia.LineEndCap.CAP_ARROW3;
                                }
                                if (tb == toolStripLineEnd_BlindPlug0) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG0;
                                }
                                if (tb == toolStripLineEnd_BlindPlug1) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG1;
                                }
                                if (tb == toolStripLineEnd_BlindPlug2) {
                                    r = GalriVia.LineEndCap.CAP_BLIND_PLUG2;
                                }
                                if (tb == toolStripLineEnd_ArrowR1) {
                                    r = GalriVia.LineEndCap.CAP_ARROW1R;
                                }
                                if (tb == toolStripLineEnd_ArrowR2) {
                                    r = GalriVia.LineEndCap.CAP_ARROW2R;
                                }
                                if (tb == toolStripLineEnd_ArrowR3) {
                                    r = GalriVia.LineEndCap.CAP_ARROW3R;
                                }
                                _f1aa9_._f22f2_ = r;
                                set_line_end();
                            }
                        }

                        // Clicks carrying a ToolStripItem tag stop here, whatever the item name
                        // is.
                        return;
                    }
                    if (!_f27c1_) {
                        if (mi.StartsWith(barEditItemLineColor)) {
                            // For these items the tag holds the value itself (a Color, a list
                            // index, a connector style), not a menu item.
                            System.Drawing.Color c = (Color)e.Tag;
                            _f1aa9_._f22ee_ = c;
                            ApplyLineColor();
                        }
                        if (mi.StartsWith(barEditItemLineWidth)) {
                            int t = (int)e.Tag;
                            double[] thicknesses = SharedResources.thickness_list();
                            // Negative indexes are clamped to the first width in the list. The
                            // index is not checked against the upper end.
                            if (t < 0) {
                                t = 0;
                            }
                            double newwidth = thicknesses[t];
                            _f1aa9_._f22ec_ = newwidth;
                            ApplyLineWidth();
                        }
                        if (mi.StartsWith(barEditItemTriCon)) {
                            GalriVia.FTComponent.ComponentGraphics.TriConStyle cs = (GalriVia.FTComponent.ComponentGraphics.TriConStyle)e.Tag;
                            _f1aa9_._f22f3_ = cs;
                            set_tri_con_style();
                        }
                    }

                    if (e.Tag != null && e.Tag is LayerItem) {
                        LayerItem lt = (LayerItem)e.Tag;
                        SelectLayer(lt.layer);
                    }
#if OTHER_VERSION // left out: another version's file links and project templates (FileLinkItem/OpenFileLink, ProjectTemplates.Path, CreateNewProject/LoadProject/GetCircuitFiles: no twin)
                    if (e.Tag != null && e.Tag is FileLinkItem) {
                        FileLinkItem lt = (FileLinkItem)e.Tag;
                        OpenFileLink(lt.owner, lt.file_name, lt.tag);
                    }
                    // A tag that is not a ProjectTemplates falls through to the normal name
                    // dispatch below.
                    if (mi.StartsWith(recentButtonItemNewCreateNewProject) || mi.StartsWith(recentButtonItemNewFolder)) {
                        if (e.Tag is ProjectTemplates) {
                            ProjectTemplates sm = (ProjectTemplates)e.Tag;
                            string tn = sm.Path;
                            bool failed;
                            // The template path is passed as the source of the new project.
                            CreateNewProject(tn, out failed, true, false, null);
                            if (failed) {
                                MessageBox.Show(sm + "\n" + SharedResources.TransProg("~MessageFailedToCreateProject"), MainFrame.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            } else if (activeProject != null && activeProject.file_name != tn && activeProject.GetCircuitFiles().Length > 0) {
                                LoadProject(activeProject.GetCircuitFiles()[0], loadSettings.waittime, true);
                            }
                            return;
                        }
                    }
#endif

                    // This compares against the zoom bar name exactly, not by prefix, unlike most
                    // checks above.
                    if (mi == barEditItemZoomBar && e.Tag != null && e.Tag is int) {
                        int z = (int)e.Tag;
                        if (activeView != null) {
                            double zoomWanted = 1;
                            try {
                                // If the bar value cannot be converted, the zoom falls back to 100
                                // %.
                                zoomWanted = ConvertZoomFactor(z);
                            } catch {
                                zoomWanted = 1;
                            }
                            // The current zoom is divided by dpi_scale so it is compared in bar
                            // units. The view is only zoomed when the bar position really differs,
                            // so a bar that is just updated to follow the view does not trigger
                            // another zoom. The negated scroll offset keeps the visible origin in
                            // place.
                            if (ConvertZoomToBarValue(activeView.GetZoom() / SharedResources.dpi_scale) != z) {
                                activeView.SetZoom(zoomWanted, new GalriVia.PointD(-activeView.ScrollOffset.X, -activeView.ScrollOffset.Y), false);
                            }
                        }
                    }

                    Keys k = Control.ModifierKeys;  // quickfix mit dieser (wirkungslosen) Operation, um falsche knopfzuweisung bei doppelbeschriftung zu vermeiden
                    // Quick access toolbar copies carry a "QAT" suffix. Stripping it makes them
                    // run the same command as the original button.
                    if (mi.EndsWith("QAT")) {
                        mi = mi.Substring(0, mi.Length - 3);
                    }
                    // The mapping table takes priority: a name found there never reaches the list
                    // of explicit handlers below.
                    if (RibbonMenuMapping.ContainsKey(mi)) {
                        RibbonMenuMapping[mi].PerformClick();
                    } else {
                        if (mi == barButtonItemFileCloseFile) {
                            MenuItemCloseProject_Click(MenuItemCloseProject, new EventArgs());
                        }
                        if (mi == barButtonItemFilePrintPreview) {
                            MenuItemPagePreview_Click(MenuItemPagePreview, new EventArgs());
                        }
                        if (mi == ribbonButtonFileNewProject) {
                            MenuItemProjectNew_Click(MenuItemProjectNew, new EventArgs());
                        }
#if OTHER_VERSION // left out: another ribbon's licence info command (MenuItemLicenseInfo_Click: no twin; the menu item has no handler in this version)
                        if (mi == barButtonItemLicenseInfo) {
                            MenuItemLicenseInfo_Click(MenuItemLicenseInfo, new EventArgs());
                        }
#endif
                        if (mi == recentButtonItemOpenBrowse) {
                            MenuItemOpenProject_Click(MenuItemOpenProject, new EventArgs());
                        }
                        if (mi == recentButtonItemOpenProject) {
                            MenuItemOpenProject_Click(MenuItemOpenProject, new EventArgs());
                        }
                        if (mi == recentButtonItemOpenProjectTemplate) {
                            MenuItemOpenFile_Click(MenuItemOpenFile, new EventArgs());
                        }
                        if (mi == barButtonItemZoomIn) {
                            MenuItemViewZoomIn_Click(MenuItemViewZoomIn, new EventArgs());
                        }
                        if (mi == barButtonItemZoomOut) {
                            MenuItemViewZoomOut_Click(MenuItemViewZoomOut, new EventArgs());
                        }
                        if (mi == barButtonItemZoomShowAll) {
                            MenuItemViewZoomAll_Click(MenuItemViewZoomAll, new EventArgs());
                        }
#if OTHER_VERSION // left out: another ribbon's commands (previous view, insert from cart/file, documentation lists: popupbarButtonItem* handlers, no twin)
                        if (mi == barButtonItemZoomLastView) {
                            MenuItemViewPreviousView_Click(MenuItemViewPreviousView, new EventArgs());
                        }
                        if (mi == barButtonItemInsertFromCart) {
                            popupbarButtonItemComponentCart_Click(popupbarButtonItemComponentCart, new EventArgs());
                        }
                        if (mi == barButtonItemInsertFromFile) {
                            popupbarButtonItemComponentFile_Click(popupbarButtonItemComponentFile, new EventArgs());
                        }
                        if (mi == barButtonItemInsertTerminalDiagram) {
                            popupbarButtonItemsDocumentation_Click("~MenuItemDrawTerminalAssignmentDiagram", new EventArgs());
                        }
                        if (mi == barButtonItemInsertPartsList) {
                            popupbarButtonItemsDocumentation_Click("~SinglePositionPartsList", new EventArgs());
                        }
                        if (mi == barButtonItemInsertCabelDiagram) {
                            popupbarButtonItemsDocumentation_Click("~ElectricCableMap", new EventArgs());
                        }
                        if (mi == barButtonItemInsertCableList) {
                            popupbarButtonItemsDocumentation_Click("~MenuItemDrawElectricCableList", new EventArgs());
                        }
                        if (mi == barButtonItemInsertWiringList) {
                            popupbarButtonItemsDocumentation_Click("~MenuItemDrawElectricWiringList", new EventArgs());
                        }
                        if (mi == barButtonItemInsertTubeList) {
                            popupbarButtonItemsDocumentation_Click("~MenuItemDrawPneumaticTubeList", new EventArgs());
                        }
#endif
                        if (mi == barButtonItemSave) {
                            MenuItemSaveFile_Click(MenuItemSaveFile, new EventArgs());
                        }
                        if (mi == recentButtonItemSave) {
                            MenuItemSaveFile_Click(MenuItemSaveFile, new EventArgs());
                        }
#if OTHER_VERSION // left out: another ribbon's cable command (popupbarButtonItemEdit_cables_Click, ButtonEditCables: no twin)
                        if (mi == barButtonItemPageManageCabel) {
                            popupbarButtonItemEdit_cables_Click(ButtonEditCables, new EventArgs());
                        }
#endif
                        if (mi == barButtonItemPageProperties) {
                            MenuItemCircuitProps_Click(MenuItemCircuitProps, new EventArgs());
                        }
                        if (mi == barButtonItemProjectProperties) {
                            MenuItemProjectProps_Click(MenuItemProjectProps, new EventArgs());
                        }
                    }
                    // This is checked outside the mapping branch, so customizing runs even if the
                    // name is also mapped. The layout is saved and the ribbon rebuilt only when
                    // the dialog reports a change.
                    if (mi == barButtonItemCustomizeRibbon) {
                        // The dialog (EditRibbonConfiguration) stores a changed layout and rebuilds the ribbon itself (ApplyRibbonConfiguration).
                        EditRibbonConfiguration(this, true);
                    }
                }
            } catch {
            }
        }
        /// <summary>
        /// The stored layout is given the current config version and then written to
        /// menuconfigname. Example: with a current version of 12, version="9" on the ribbon-control
        /// element becomes version="12". A config without a version (reported as 0 or less) gets
        /// version="12" added after ident="ribbon".
        /// </summary>
        private void MigrateRibbonConfig(string RibbonConfig) {
            try {
                int oldver = GetRibbonConfigVersion(RibbonConfig);
                int actver = GetRibbonConfigVersion(null);
                if (oldver != actver) {
                    if (oldver > 0) {
                        // The lazy .*? means only the first version attribute after ribbon-control
                        // is replaced.
                        RibbonConfig = System.Text.RegularExpressions.Regex.Replace(RibbonConfig, "(?<pre><ribbon-control.*?version=\")(\\d+)\"", "${pre}" + actver.ToString() + "\"");
                    } else {
                        RibbonConfig = System.Text.RegularExpressions.Regex.Replace(RibbonConfig, "ident=\"ribbon\"", "ident=\"ribbon\" version=\"" + actver.ToString() + "\"");
                    }
                }

                // now finally write config to disk
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // If the text is not valid XML, LoadXml throws and the write below is skipped, so
                // the existing file stays as it was. Every failure here is silent.
                doc.LoadXml(RibbonConfig);  // test if we have valid xml document
                XMLInOut.ReadWriteString(RibbonConfig, menuconfigname, true);
            } catch {

            }

        }
        internal void EmptyHook() {
        }
        /// <summary>
        /// All per-user settings files live in the same application data folder. The menu config
        /// name carries the ribbon generation, so other generations keep their own file.
        /// </summary>
        public static string WindowFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "WindowLayout.xml");
        public static string menuconfigname = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "MenuConfig7.xml");
        public static string CompLibFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "CompLib.xml");
        public static string CompParamsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "CompParams.xml");
        public static string ProfileSettingsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "ProfileSettings.xml");
        public static string GlobalOptionsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, GlobalOptionsHandling.globalfilename);
        public static string GlobalTemplateOptionsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, GlobalTemplateOptionsHandling.globalfilename);
        public static string ExerciseCircsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "ExerciseCircs.xml");
        public static string TreeNodeTabsFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "TreeNodeTabs.xml");
        public static string DefaultProfileFileName = System.IO.Path.Combine(SharedResources.UserFluidDrawAppDataFolder, "DefaultProfile.xml");

        internal static Bitmap play_slow_bmp = null;
        internal static Bitmap play_norm_bmp = null;

        public static Dictionary<string, object> ReadDBLock = new Dictionary<string, object>();
        private static BackgroundWorker loadWorker = new BackgroundWorker();
#if OTHER_VERSION // left out: a progress step of another model (ProgressContext: no twin); nothing calls it
        /// <summary>
        /// Progress is capped at 100. Values below 0 are passed on unchanged.
        /// </summary>
        private static void SetProgress(int percent, ref ProgressContext state) {
            state.dlg.progress = System.Math.Min(100, percent);
        }
#endif

        /// <summary>
        /// True if any connected neighbour has the group as its direct parent or as its group root.
        /// Open connectors are skipped. Any exception counts as not connected.
        /// </summary>
        internal static bool IsConnectedToGroup(FTComponent comp, FTComponent group) {
            try {
                foreach (FTConnector connector in comp.GetAllConnectors()) {
                    if (connector.connection != null) {
                        if (object.ReferenceEquals(connector.connection.component.GroupParent, group) || object.ReferenceEquals(connector.connection.component.GetTopParent(), group)) {
                            return true;
                        }
                    }
                }
            } catch {
            }
            return false;
        }

#if OTHER_VERSION // left out: copying table rows of another model (ComponentGraphics.Table: no twin); nothing calls it
        /// <summary>
        /// Table entries are copied from the component in the original circuit with the same
        /// designation, row by row in the same order. The entry lists are shared, not duplicated.
        /// Exceptions end the copy silently.
        /// </summary>
        internal static void CopyTableEntries(FTCircuit tmp_circ, FTCircuit ori_circ) {
            try {
                if (tmp_circ == null || ori_circ == null) {
                    return;
                }
                foreach (FTComponent comp in tmp_circ.Components) {
                    if (comp.ObjType == FTObject.ObjectType.Table) {
                        FTComponent original = ori_circ.FindComponent(comp.designation);
                        if (original != null && original.GraphProps.Table != null && original.GraphProps.Table.components != null) {
                            for (int i = 0; i < comp.GraphProps.Table.components.Count; i++) {
                                comp.GraphProps.Table.components[i].entries = original.GraphProps.Table.components[i].entries;
                            }
                        }
                    }
                }
            } catch {
            }
        }
#endif

        /// <summary>
        /// This is the fourth root of 1.25, about 1.0574, so four zoom steps multiply the zoom by
        /// exactly 1.25.
        /// </summary>
        private static double ZoomStep = System.Math.Sqrt(System.Math.Sqrt(1.25));

        private static Init3D_delegate Init3D = new Init3D_delegate(Init3D_32);
        static System.DateTime time = System.DateTime.UtcNow;
        private static int counter = 0;
        private static List<System.Windows.Forms.Timer> SimTimer = new List<System.Windows.Forms.Timer>();
        private static System.Windows.Forms.Timer simulationTimer = new System.Windows.Forms.Timer();

        private static System.Windows.Forms.Timer extraTimer1 = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer extraTimer2 = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer extraTimer3 = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer extraTimer4 = new System.Windows.Forms.Timer();
        private static int tickCount1 = 0;
        private static int tickCount2 = 0;
        private static bool staticFlag1 = false;
        private static bool staticFlag2 = false;
        public static bool globalFlag = false;
        private static long lastTicks = 0L;
        private static System.Random random = new System.Random();

        private static Handle3DEvent_delegate Handle3DEvent = new Handle3DEvent_delegate(Handle3DEvent_32);

        public static object syncObject = new object();

        private static Dictionary<string, string> IdentCode2PartNUmber = new Dictionary<string, string>();
        private static BackgroundWorker backgroundWorker1 = null;
        private static BackgroundWorker backgroundWorker2 = null;
        private static BackgroundWorker backgroundWorker3 = null;
        private static BackgroundWorker backgroundWorker4 = null;
        private static ValdeVan.FluidTools.Network.WebMessageBoxParameter webMessageParameter = null;
        private static string cachedText = "";

        public class StringEventArgs : EventArgs {
            public string str;

            public StringEventArgs(string _str) {
                str = _str;
            }

            public override string ToString() {
                return this.str;
            }
        }

        /// <summary>
        /// Library tab state is read from the registry: one subkey per tab, each with Expanded and
        /// Hidden folder lists beneath it. A null path leaves the object empty, with showAllSymbols
        /// true.
        /// </summary>
        public class TabSettings {
            public string selectedFile;
            public System.Collections.ArrayList tabs = new System.Collections.ArrayList();
            public bool showAllSymbols = true;

            public TabSettings(string reg_path) {
                if (reg_path == null) {
                    return;
                }


                int selectedtab = 0;

                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(reg_path);
                if (registryKey != null) {
                    try {
                        // The selected tab is read as a DWORD. A value of the wrong type falls
                        // back to tab 0.
                        selectedtab = (int)registryKey.GetValue(RegStringSelectedTab, selectedtab);
                    } catch {
                        selectedtab = 0;
                    }
                    try {
                        // SaveOptions stores a bool, which the registry keeps as "True" or
                        // "False", so it is parsed back from a string. An unreadable value turns
                        // the option off.
                        showAllSymbols = bool.Parse((string)registryKey.GetValue(RegStringShowAllSymbols, showAllSymbols.ToString()));
                    } catch {
                        showAllSymbols = false;
                    }
                    registryKey.Close();
                }

                // Tabs are numbered from 0 and read until the first missing index, with at most
                // 100. A gap in the numbering drops every tab after it.
                for (int i = 0; i < 100; i++) {
                    // Tabs are read through RegistryAccess (the current user's keys), like the top-level values above
                    // (read from Registry.CurrentUser).
                    RegistryKey registryKey2 = GalriVia.RegistryAccess.OpenSubKey(reg_path + System.IO.Path.DirectorySeparatorChar + SubKeyTab + i);
                    if (registryKey2 == null) {
                        break;
                    }
                    TabFolderSettings tf = new TabFolderSettings();
                    try {
                        tf.file_name = (string)registryKey2.GetValue(RegStringFile, null);
                        if (i == selectedtab) {
                            selectedFile = tf.file_name;
                        }
                        tabs.Add(tf);
                    } catch {
                    }
                    registryKey2.Close();
                    ReadFolders(reg_path, i.ToString() + System.IO.Path.DirectorySeparatorChar + SubKeyExpanded, tf, true);
                    // Hidden folders are read only when FinalVersion reports FluidDrawV7. Expanded
                    // folders are always read.
                    if (SharedResources.FinalVersion(SharedResources.FTVersion.FluidDrawV7)) {
                        ReadFolders(reg_path, i.ToString() + System.IO.Path.DirectorySeparatorChar + SubKeyHidden, tf, false);
                    }
                }
            }

            private void ReadFolders(string reg_path, string subkey, TabFolderSettings settings, bool get_expanded) {
                try {
                    RegistryKey registryKey3 = GalriVia.RegistryAccess.OpenSubKey(reg_path + System.IO.Path.DirectorySeparatorChar + SubKeyTab + subkey);
                    if (registryKey3 != null) {
                        try {
                            // Folder values are numbered from 1 and read until the first missing
                            // one, with at most 999. SaveOptions writes them without gaps.
                            for (int i = 1; i < 1000; i++) {
                                string str = (string)registryKey3.GetValue(RegStringFolder + i, null);
                                if (str == null) {
                                    break;
                                }
                                if (get_expanded) {
                                    settings.expanded.Add(str);
                                } else {
                                    settings.hidden.Add(str);
                                }
                            }
                        } catch {
                        }
                        registryKey3.Close();
                    }
                } catch {
                }
            }

            /// <summary>
            /// Returns false if writing fails partway. The old subtree is already gone by then, so
            /// the stored state may be incomplete.
            /// </summary>
            public bool SaveOptions(string reg_path, FTProject sel_lib, bool showAll) {
                // first remove complete subtree
                try {
                    // The whole subtree is deleted first, so tabs and folders that are no longer
                    // in the list do not survive from an earlier save.
                    Registry.CurrentUser.DeleteSubKeyTree(reg_path);
                } catch {
                }

                try {
                    int num = 0;
                    int num2 = 0;
                    // The counter also advances for tabs without a file name, so each tab keeps
                    // its list position as its key number. The selected index stays at 0 if the
                    // selected library is not found.
                    foreach (TabFolderSettings lf in tabs) {
                        if (lf.file_name != null) {
                            if (sel_lib != null && sel_lib.file_name != null && lf.file_name == sel_lib.file_name) {
                                num2 = num;
                            }
                            RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(reg_path + System.IO.Path.DirectorySeparatorChar + SubKeyTab + num);
                            if (registryKey != null) {
                                registryKey.SetValue(RegStringFile, lf.file_name);
                                registryKey.Close();
                            }
                        }
                        RegistryKey registryKey2 = Registry.CurrentUser.CreateSubKey(reg_path + System.IO.Path.DirectorySeparatorChar + SubKeyTab + num + System.IO.Path.DirectorySeparatorChar + SubKeyExpanded);
                        if (registryKey2 != null) {
                            int num3 = 1;
                            foreach (string str in lf.expanded) {
                                registryKey2.SetValue(RegStringFolder + num3, str);
                                num3++;
                            }
                            registryKey2.Close();
                        }

                        registryKey2 = Registry.CurrentUser.CreateSubKey(reg_path + System.IO.Path.DirectorySeparatorChar + SubKeyTab + num + System.IO.Path.DirectorySeparatorChar + SubKeyHidden);
                        if (registryKey2 != null) {
                            int num3 = 1;
                            foreach (string str in lf.hidden) {
                                registryKey2.SetValue(RegStringFolder + num3, str);
                                num3++;
                            }
                            registryKey2.Close();
                        }
                        num++;
                    }
                    RegistryKey registryKey3;
                    registryKey3 = Registry.CurrentUser.CreateSubKey(reg_path);
                    registryKey3.SetValue(RegStringSelectedTab, num2);
                    registryKey3.SetValue(RegStringShowAllSymbols, showAll);
                    registryKey3.Close();
                    return true;
                } catch {
                }
                return false;
            }

            public class TabFolderSettings {
                public string file_name;
                public System.Collections.Generic.List<string> expanded = new System.Collections.Generic.List<string>();
                public System.Collections.Generic.List<string> hidden = new System.Collections.Generic.List<string>();

                public TabFolderSettings() {
                }
            }
        }

        public class WindowLayout {
            public List<GalriVia.XMLInOut.WindowLayoutEntry> windows = new System.Collections.Generic.List<GalriVia.XMLInOut.WindowLayoutEntry>();
            public List<string> projects = new System.Collections.Generic.List<string>();

            /// <summary>
            /// The registry path is not used; the layout comes from the window layout file.
            /// </summary>
            public WindowLayout(string reg_path) {
                // read the layout of the windows within the window position file
                GalriVia.XMLInOut a = new GalriVia.XMLInOut(null);
                a.ReadWindowLayout(MainFrame.WindowFileName, out projects, out windows);
            }

            /// <summary>
            /// The layout is written to the user settings instead of the registry, and this always
            /// returns true. The projects are joined with tabs. An empty list is stored as null,
            /// not as an empty string.
            /// </summary>
            public bool Save(string reg_path) {
                List<ValdeVan.FluidTools.Config.Base.WindowState> windowState = new List<ValdeVan.FluidTools.Config.Base.WindowState>(windows.Count);
                windows.ForEach(x => {
                    var toorder = new ValdeVan.FluidTools.Config.Base.WindowState();
                    toorder.FileName = x.file;
                    toorder.Location = x.position;
                    toorder.Size = x.size;
                    toorder.Maximized = x.maximized;
                    toorder.Minimized = x.minimized;
                    toorder.ShowIndex = x.showindex;
                    toorder.Zoom = x.zoom;
                    toorder.ScrollPosition = new Point(x.scrollx, x.scrolly);
                    windowState.Add(toorder);
                });

                GalriVia.Options.UserSettings.WindowLayout.Value = windowState;

                if (projects != null && projects.Count > 0) {
                    GalriVia.Options.UserSettings.ProjectList.Value = String.Join("\t", projects.ToArray());
                } else {
                    GalriVia.Options.UserSettings.ProjectList.Value = null;
                }
                return true;
            }

        }

        public class LayerItem {
            public int layer;
            public string text;

            public LayerItem(int _layer, string _text) {
                layer = _layer;
                text = _text;
            }

            public override string ToString() {
                // Layer 0 shows just its text. Other layers get the translated layer label and
                // number in front.
                if (layer == 0) {
                    return text;
                }
                return SharedResources.TransProg("~LabelLayer") + " " + layer + " " + text;
            }
        }

#if OTHER_VERSION // left out: a load job of another model (LoadDialog, FTCircuit.CircuitInfo/CircuitState/Layer: no twin); nothing creates it
        public class LoadJob {

            public ulong id;
            public BackgroundWorker worker;
            public LoadDialog dialog;
            public FTCircuit ref_circ;
            public FTProject project;
            public FTCircuit.ComponentList<FTComponent> components;
            public bool flagA;
            public bool flagB;
            public int countA;
            public int countB;
            public FTCircuit.CircuitInfo circuitInfo;
            public string nameA;
            public string nameB;
            public FTCircuit.CircuitState state;
            public FTCircuit.Layer[] Layers;
            public bool flagC;
            public bool flagD;
            public bool flagE;
            public bool flagF;
            public bool flagG;
            public bool flagH;
            private bool flagI;
            public bool FlagI
            {
                get
                {
                    return this.flagI;
                }
                set
                {
                    if (value)
                    {
                        this.flagI = true;
                    }
                    else
                    {
                        this.flagI = false;
                    }
                }
            }
            public bool flagJ;
            private bool flagK;
            public bool FlagK
            {
                get
                {
                    return this.flagK;
                }
                set
                {
                    if (value)
                    {
                        this.flagK = true;
                    }
                    else
                    {
                        this.flagK = false;
                    }
                }
            }
            public bool flagL;
            public double[] scales;
            public bool flagM;
            public List<long> ids;
            public LoadJob(ulong jn) {
                id = jn;
            }

            /// <summary>
            /// Resets the job so it can be reused under the same id. The state gets a fresh
            /// instance instead of null, so later readers always find one.
            /// </summary>
            public void Clear() {
                worker = null;
                dialog = null;
                ref_circ = null;
                project = null;
                components = null;
                flagA = false;
                flagB = false;
                countA = 0;
                countB = 0;
                circuitInfo = null;
                nameA = null;
                nameB = null;
                state = new FTCircuit.CircuitState();
                Layers = null;
                flagD = false;
                flagE = false;
                flagF = false;
                flagG = false;
                flagH = false;
                FlagI = false;
                flagJ = false;
                flagC = false;
                FlagK = false;
                flagL = false;
                flagM = false;
                ids = null;
            }
        }
#endif
    }
}
