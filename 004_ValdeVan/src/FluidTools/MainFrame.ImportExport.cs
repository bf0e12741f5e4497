using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.IO.Compression;
using System.Security;
using System.Net.Http;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using FluidEditorDLL;
using System.Diagnostics.CodeAnalysis;
using GalriVia;
using Microsoft.Win32;
using System.Messaging;
using System.Xml.Linq;
using System.Web;
using System.Xml.XPath;
using System.Media;
using Microsoft.Identity.Client;

using Microsoft.Web.WebView2.Core;
using DevExpress.XtraGrid.Columns;
using System.Runtime.Caching;
using System.Security.Principal;
using Microsoft.Web.WebView2.WinForms;
using ValdeVan.Common.Controls;

namespace FluidTools
{
    public partial class MainFrame : System.Windows.Forms.Form
    {
        public void _f1fd7_(GalriVia.FTCircuit circ, GalriVia.FTComponent c)
        {
            this.Capture = false;
            try
            {
                String help_file = GalriVia.SharedResources.GetHelpFileName();
                if  (!System.IO.File.Exists(Path.Combine(GalriVia.SharedResources.bin_path, help_file)))
                    help_file = "FluidDrawENGB.chm";
                String[] strings = new String[]{
                    "203\t" + GalriVia.SharedResources._f3442_("~ButtonOK")+"\t",
                    "204\t" + GalriVia.SharedResources._f3442_("~ButtonCancel")+"\t",
                    "10363\t" + GalriVia.SharedResources._f3442_("~ButtonHelp")+"\t",
                    "401\t" + GalriVia.SharedResources._f3442_("~ButtonProperties")+"\t",
                    "421\t" + GalriVia.SharedResources._f3442_("~MenuItemOpenFile")+"\t",
                    "420\t" + GalriVia.SharedResources._f3442_("~MenuItemFileNew")+"\t",
                    "170\t" + GalriVia.SharedResources._f3442_("~MenuItemSaveFileAs")+"\t",
                    "0\t" + GalriVia.SharedResources._f3442_("~LabelWidth")+"\t",
                    "1\t" + GalriVia.SharedResources._f3442_("~LabelHeight")+"\t",
                    "2\t" + GalriVia.SharedResources._f3442_("~LabelColor")+"\t",
                    
                    "88\t" + GalriVia.SharedResources._f3442_("~LabelFontSize")+"\t",
                    "54\t" + GalriVia.SharedResources._f3442_("~LabelText")+"\t",
                    "51\t" + GalriVia.SharedResources._f3442_("~LabelLeft")+"\t",
                    "53\t" + GalriVia.SharedResources._f3442_("~LabelRight")+"\t",
                    "442\t" + GalriVia.SharedResources._f3442_("~LabelTop")+"\t",
                    "444\t" + GalriVia.SharedResources._f3442_("~LabelBottom")+"\t",
                    "338\t" + GalriVia.SharedResources._f3442_("~LabelCenter")+"\t",
                    "339\t" + GalriVia.SharedResources._f3442_("~LabelClose")+"\t",
                    "340\t" + GalriVia.SharedResources._f3442_("~MenuItemSaveFile")+"\t",
                    "341\t" + GalriVia.SharedResources._f3442_("~TitleFunctionalDiagram")+"\t",
                    
                    "342\t" + GalriVia.SharedResources._f3442_("~LabelDiagram")+"\t",
                    "343\t" + GalriVia.SharedResources._f3442_("~LabelStates")+"\t",
                    "344\t" + GalriVia.SharedResources._f3442_("~LabelNumber")+"\t",
                    "345\t" + GalriVia.SharedResources._f3442_("~LabelBaseState")+"\t",
                    "346\t" + GalriVia.SharedResources._f3442_("~OptionDisplayText1")+"\t",
                    "347\t" + GalriVia.SharedResources._f3442_("~OptionDisplayText2")+"\t",
                    "348\t" + GalriVia.SharedResources._f3442_("~LabelLineColor")+"\t",
                    "349\t" + GalriVia.SharedResources._f3442_("~LabelNumbering")+"\t",
                    "350\t" + GalriVia.SharedResources._f3442_("~LabelStartColumn")+"\t",
                    "351\t" + GalriVia.SharedResources._f3442_("~LabelStartNumber")+"\t",
                    
                    "352\t" + GalriVia.SharedResources._f3442_("~LabelStepWidth")+"\t",
                    "353\t" + GalriVia.SharedResources._f3442_("~TitleFunctionalDiagramProperties")+"\t",
                    "354\t" + GalriVia.SharedResources._f3442_("~LabelTextColumns")+"\t",
                    "355\t" + GalriVia.SharedResources._f3442_("~LabelRowHeight")+"\t",
                    "356\t" + GalriVia.SharedResources._f3442_("~LabelDiagramColumns")+"\t",
                    "357\t" + GalriVia.SharedResources._f3442_("~TitleSignalLink")+"\t",
                    "358\t" + GalriVia.SharedResources._f3442_("~TitleORConditionSignalBranching")+"\t",
                    "359\t" + GalriVia.SharedResources._f3442_("~TitleANDCondition")+"\t",
                    "360\t" + GalriVia.SharedResources._f3442_("~TitleSignalElement")+"\t",
                    "361\t" + GalriVia.SharedResources._f3442_("~TitleSignalType")+"\t",
                    
                    "362\t" + GalriVia.SharedResources._f3442_("~TitleSignalLine")+"\t",
                    "363\t" + GalriVia.SharedResources._f3442_("~OptionDisplayDescription")+"\t",
                    "364\t" + GalriVia.SharedResources._f3442_("~OptionStartWithArrow")+"\t",
                    "365\t" + GalriVia.SharedResources._f3442_("~OptionEndWithArrow")+"\t",
                    "366\t" + GalriVia.SharedResources._f3442_("~OptionDoFrame")+"\t",
                    "367\t" + GalriVia.SharedResources._f3442_("~LabelHorizontalAdjustment")+"\t",
                    "368\t" + GalriVia.SharedResources._f3442_("~LabelVerticalAdjustment")+"\t",
                    "369\t" + GalriVia.SharedResources._f3442_("~OptionLoop")+"\t",

                    "370\t" + GalriVia.SharedResources._f3442_("~ToolTipDSDEditMode")+"\t",
                    "371\t" + GalriVia.SharedResources._f3442_("~ItemDrawDiagramCurves")+"\t",
                    "372\t" + GalriVia.SharedResources._f3442_("~ItemInsertSignalElements")+"\t",
                    "373\t" + GalriVia.SharedResources._f3442_("~ItemInsertTextBoxes")+"\t",
                    "374\t" + GalriVia.SharedResources._f3442_("~ItemDrawSignalLinesConnections")+"\t",
                    "375\t" + GalriVia.SharedResources._f3442_("~ItemInsertAdditionalSignalLines")+"\t",
                    "376\t" + GalriVia.SharedResources._f3442_("~ItemInsertRow")+"\t",
                    "377\t" + GalriVia.SharedResources._f3442_("~ItemDeleteRow")+"\t",
                    "378\t" + GalriVia.SharedResources._f3442_("~MenuItemViewNoZoom")+"\t",
                    "379\t" + GalriVia.SharedResources._f3442_("~MenuItemViewZoomIn")+"\t",
                    
                    "380\t" + GalriVia.SharedResources._f3442_("~MenuItemViewZoomOut")+"\t",
                    "381\t" + GalriVia.SharedResources._f3442_("~MenuItemUndo")+"\t",
                    "382\t" + GalriVia.SharedResources._f3442_("~MenuItemRedo")+"\t",
                    "383\t" + GalriVia.SharedResources._f3442_("~LabelRepresentation")+"\t",
                    "384\t" + GalriVia.SharedResources._f3442_("~OptionDisplayArrows")+"\t",
                    "385\t" + GalriVia.SharedResources._f3442_("~OptionDisplayGrid")+"\t",
                    "386\t" + GalriVia.SharedResources._f3442_("~MessageMaximumWExceeded.")+"\t",
                    "387\t" + GalriVia.SharedResources._f3442_("~MessageDLLNotFound")+"\t",
                    "388\t" + GalriVia.SharedResources._f3442_("~QuestionDiscardChanges?")+"\t",
                    "389\t" + GalriVia.SharedResources._f3442_("~MessageMaximumHeightExceeded.")+"\t",
                    "390\t" + GalriVia.SharedResources._f3442_("~OptionDisplayText")+"\t",
                    "3\t" + GalriVia.SharedResources._f3442_("~LabelLineStyle")+"\t",
                    
                    "10000\t" + help_file+"\t",
                    "10002\tfd_\t"
                };
            
                // mi counts every drawing layer, including index 0; it sizes the layer entries
                // below and later bounds the layer number the editor may return.
                int mi = circ.DrawingLayers.Layers.Length;
                // Room for the fixed strings, one "20000" entry holding the component's current
                // layer, one entry per layer from index 1 up, and a trailing null terminator. With
                // 5 layers and 82 fixed strings the array has 82 + 5 + 1 = 88 slots.
                String[] str1 = new String[strings.Length + mi + 1];
                strings.CopyTo(str1, 0);
                // Slot strings.Length takes the current layer, so layer li lands at strings.Length
                // + li and index 0 never needs a description entry.
                str1[strings.Length] = "20000\t"+c.GraphProps.layer.ToString();
                for (int li = 1; li < circ.DrawingLayers.Layers.Length; li++)
                {
                    // Layers may hold null entries; a null layer or null description becomes an
                    // empty text so the entry is still "200nn<TAB>n ".
                    String desc = circ.DrawingLayers.Layers[li] == null ? null : circ.DrawingLayers.Layers[li].description;
                    if (desc == null)
                        desc = "";
                    str1[strings.Length + li] = (20000 + li).ToString() + "\t" + li.ToString() + " " + desc;
                }
                // The last slot stays null as an end marker; the byte loop below stops one short
                // of it.
                str1[str1.Length - 1] = null;
            
                // Paired with the call in the last line of the method, which runs even if anything
                // here throws.
                circ._f2f44_(false);

                // The working directory is switched to the shared resource folder for the editor
                // call and restored afterwards; an exception before the restore leaves it changed.
                String prev_dir = System.IO.Directory.GetCurrentDirectory();
                System.IO.Directory.SetCurrentDirectory(GalriVia.SharedResources.bin_path);

                int new_layer = 0;
                // Only the ID is kept, because the component is looked up again after editing and
                // the reference c is then replaced.
                long id = c.ID;

                GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> nc = null;

                // Holding Shift forces the external editor even when the built-in one is
                // available; without the built-in one the external editor is the only choice.
                bool try_cef  = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.NewFunctionalDiagramEditor))
                    try_cef = true;

                if (try_cef)
                {
                    string tempFileName = GalriVia.SharedResources.GetTempFileName();
                    // The diagram lines are handed to the external editor through a temporary
                    // file, which it rewrites in place and which is read back below.
                    System.IO.File.WriteAllLines(tempFileName, c.GraphProps.tags.ToArray());

                    try
                    {
                        // The strings are packed as consecutive UTF-16 strings, each followed by a
                        // two-byte zero, and the list ends with an extra two-byte zero. "0\tA"
                        // becomes 30 00 09 00 41 00 00 00.
                        List<byte> ByteArray =  new List<byte>(str1.Length*20);
                        for (int i=0;i<str1.Length - 1;i++)
                        {
                            // Two bytes per char plus two zero bytes; BlockCopy fills only the
                            // char part, so the terminator stays zero.
                            byte[] data = new Byte[str1[i].Length * 2 + 2];
                            System.Buffer.BlockCopy(str1[i].ToCharArray(), 0, data, 0, str1[i].Length * 2);
                            ByteArray.AddRange(data);
                        }
                        ByteArray.AddRange(new Byte[2]{0,0}); //zero Unicode string 0x0,0x0

                        // A result of 0 or less is treated as cancel or failure; a positive value
                        // is the layer chosen in the editor.
                        new_layer = NativeMethods.openDsdEditorW(GalriVia.SharedResources.bin_path, tempFileName, ByteArray.ToArray(), "FLUIDTOOLS", 0);
                    }
                    catch
                    {
                    }
                    // The temp file is imported only when the editor reported success; it is
                    // deleted in both cases.
                    if (new_layer > 0)
                    {
                        // Fixed buffer of 256 reference slots passed to the importer.
                        GalriVia.FTCircuit.DrawingLayer[] references = new GalriVia.FTCircuit.DrawingLayer[256];
                        GalriVia.LegacyCircuitReader.CircuitHeader import_info;
                        GalriVia.PageSettings import_header;
                        GalriVia.FTCircuit.PartsListConfiguration import_options;
                        nc = GalriVia.LegacyCircuitReader.ReadLegacyCircuit(tempFileName, _f132f_, references, out import_info, out import_header, out import_options, _f132f_ != null ? _f132f_._f22ea_ : null);
                    }
                    System.IO.File.Delete(tempFileName);
                }
                else if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.NewFunctionalDiagramEditor))
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(ms);
                    sw.Write(String.Join(Environment.NewLine, c.GraphProps.tags.ToArray()));
                    sw.Flush();

                    // Layer names for the built-in editor leave out layer 0, so list index li-1
                    // stands for layer li, and the current layer is passed as layer - 1.
                    string[] new_layers = new string[circ.DrawingLayers.Layers.Length - 1];
                    for (int li = 1; li < circ.DrawingLayers.Layers.Length; li++)
                    {
                        new_layers[li - 1] = li.ToString();
                        var desc = circ.DrawingLayers.Layers[li] == null ? null : circ.DrawingLayers.Layers[li].description;
                        if (!String.IsNullOrEmpty(desc))
                            new_layers[li - 1] += " "+desc;
                    }

                    // The stream is rewound before the dialog reads it and again before reading
                    // the result, because the dialog writes the edited diagram back into the same
                    // stream.
                    ms.Position = 0;
                    FunctionDiagramGUI.OpenHelp cbo = new FunctionDiagramGUI.OpenHelp(ShowHelpTopic);
                    functionDiagramGUI = new FunctionDiagramGUI.FunctionDiagramGUI(GalriVia.SharedResources.language_list[GalriVia.SharedResources.language_program], ms, cbo, new_layers, c.GraphProps.layer - 1, _f1aa9_._f25ad_);
                    functionDiagramGUI.Size = _f1aa9_._f25ae_;
                    if (functionDiagramGUI.ShowDialog(this) == DialogResult.OK)
                    {
                        _f1aa9_._f25ae_ = functionDiagramGUI.Size;
                        _f1aa9_._f25ad_ = functionDiagramGUI.Location;
                        // The dialog gives a zero-based index into the list, so +1 turns it back
                        // into a layer number.
                        new_layer = functionDiagramGUI._f5627_ + 1;
                        GalriVia.XMLInOut xmlio = new GalriVia.XMLInOut(_f132f_);
                        ms.Position = 0;
                        xmlio.OpenInputFromData(ms);
                        GalriVia.FTCircuit xnew = xmlio.ReadCircuitFile(null, null);
                        // The flag is cleared on every imported component before they are put into
                        // the circuit.
                        foreach (GalriVia.FTComponent nc2 in xnew.Components)
                            nc2._f127b_ = false;
                        nc = xnew.Components;
                    }
                    // Closing the writer also closes the memory stream, so this must come after
                    // the result has been read.
                    sw.Close();
                    functionDiagramGUI.Dispose();
                    functionDiagramGUI = null;
                }

                System.IO.Directory.SetCurrentDirectory(prev_dir);
                
                //Modify symbol
                if (nc != null && nc.Count > 0)
                {
                    // The first component marked by _f3993_ is the anchor that receives the old
                    // position, rotation and state; if none is marked the first component is used.
                    GalriVia.FTComponent nc0 = nc[0];
                    foreach (GalriVia.FTComponent c2 in nc)
                    {
                        if (c2._f3993_)
                        {
                            nc0 = c2;
                            break;
                        }
                    }

                    GalriVia.FTCircuit.ChangeBasicUnit(nc, circ.basic_unit, false);
                    circ._f2fb2_();

                    // A layer is applied only when it falls within the existing layers, 1 to mi-1;
                    // otherwise the imported layers are kept.
                    if (new_layer > 0 && new_layer < mi)
                    {
                        foreach (GalriVia.FTComponent c2 in nc)
                            c2.GraphProps.layer = new_layer;
                    }
                                
                    // Looked up by ID because c may no longer be the same object after the calls
                    // above; if it is gone nothing is replaced.
                    c = circ.FindComponent(id);
                    if (c != null)
                    {
                        // When the component sits inside a marked group, the whole group is
                        // replaced and its position is used.
                        if (c.GroupParent != null && c.GroupParent._f3993_)
                            c = c.GroupParent;
                        if (c != null)
                        {
                            // Moves the anchor by the offset between the two origins, so the new
                            // diagram takes the old one's place. Old origin (100,50) and new (0,0)
                            // give a shift of (100,50).
                            nc0.GraphProps.MoveOrigin(c.GraphProps.origin.X - nc0.GraphProps.origin.X, c.GraphProps.origin.Y - nc0.GraphProps.origin.Y);
                            nc0._f3912_(c.GraphProps.rotation, c.GraphProps.center.X, c.GraphProps.center.Y, false);
                            nc0.GraphProps.state = c.GraphProps.state;
                            // The old component and its member components are removed before the
                            // new ones are added, so no copies remain.
                            circ.Components.Remove(c);
                            if (c.group_members != null)
                            {
                                foreach (var mc in c.group_members)
                                    circ.Components.Remove(mc);
                            }
                            circ.Components.AddRange(nc);
                            circ._f3009_("~ActionEditFunctionalDiagram", true, false, -1, false, false);
                        }
                    }
                }
                // Runs also when nothing was changed, keeping the menu state current.
                _f1aeb_();
            }
            catch
            {
            }
            circ._f2f46_();
        }

        private void MenuItemAbout_Click(object sender, System.EventArgs e)
        {
            // The serial number is shown only in the plain about box; the V7 and V6 variants get
            // none.
            String sn = "";
            if (GalriVia.SharedResources._f1bb0_ != null && GalriVia.SharedResources._f1bb0_.Length > 0)
                sn = "S/N "+GalriVia.SharedResources._f1bb0_;

            // V7 is checked before V6; both use the same dialog, told apart by the last argument.
            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7))
            {
                AboutBoxFluidDraw6 about = new AboutBoxFluidDraw6(false,GalriVia.SharedResources.language_program, this, true);
                about.ShowDialog();
                return;
            }

            if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
            {
                AboutBoxFluidDraw6 about = new AboutBoxFluidDraw6(false, GalriVia.SharedResources.language_program, this, false);
                about.ShowDialog();

                return;
            }
            AboutBox2 about_box = new AboutBox2(sn, GalriVia.SharedResources.language_program);
            about_box.ShowDialog();
        }

        private void MenuItemEditDiagramComponent_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    _f1aca_._f10e3_();
                    // If the mode was not active this call turns it on; otherwise it only clears
                    // the checked state, so the item works as a toggle.
                    if (!MenuItemEditDiagramComponent.Checked)
                    {
                        _f1aca_._f1047_();
                        _f1aca_.InvalidateAllViews(false);
                    }
                    else
                    {
                        MenuItemEditDiagramComponent.Checked = false;
                    }
                    _f1aeb_();
                }
            }
            catch
            {
            }
        }

        private void MenuItemDeleteConnector_Click(object sender, System.EventArgs e)
        {
            // Without the DefineAndDeleteConnector feature the command does nothing.
            if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DefineAndDeleteConnector))
                return;
            try
            {
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    _f1aca_._f1050_();
                    _f1aca_.InvalidateAllViews(false);
                    _f1aeb_();
                }
            }
            catch
            {
            }
        }

        private void _f1fee_(object sender, System.EventArgs e)
        {
            if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DefineAndDeleteConnector))
                return;
            // A second click on a checked item leaves the mode without showing the dialog.
            if (MenuItemDefineAndDeleteConnector.Checked)
            {
                MenuItemDefineAndDeleteConnector.Checked = false;
                _f1aca_._f10e3_();
                _f1aeb_();
                return;
            }
            try
            {
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    DefineConnectionDialog d;
                    d = new DefineConnectionDialog(_f1aca_.currentSymbolType, false, false, false, 0, _f1aa9_._f2301_, _f1aa9_.GridSpacing(_f1aca_._fdac_.basic_unit), GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined, GalriVia.FTComponent.ComponentGraphics.TriConStyle.Undefined, false, false, false, false);
                    if (d.ShowDialog((System.Windows.Forms.IWin32Window)this) == System.Windows.Forms.DialogResult.OK)
                    {
                        _f1aca_._f10e3_();
                        if (!MenuItemDefineAndDeleteConnector.Checked)
                        {
                            _f1aca_._f1047_(d.ConnectionType, d.Multiple);
                            _f1aca_.InvalidateAllViews(false);
                        }
                        _f1aeb_();
                    }
                }
            }
            catch
            {
            }
        }
        
        void MenuItemImportDXF_Click(object sender, System.EventArgs e)
        {
            GalriVia.UIFileDialog d =new GalriVia.UIFileDialog(new GalriVia.XMLInOut(_f132f_)._f3c82_, false, "")
                {PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom, _f3c7d_ = { InitialDirectory = GetInitialDirectory(".DXF"), AddExtension = true, Filter = GalriVia.SharedResources.TransProg("~FileTypeDXFFiles") + " (*.dxf)|*.dxf|" + GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*" }}
            ;
            DialogResult dresult = d.ShowDialog(this);
            String fn = d._f3c7d_.FileName;
            d.Dispose();
            if (dresult == DialogResult.OK)
            {
                SetInitialDirectory(fn);
                bool bManualRoute;
                OpenDocument(fn, out bManualRoute, true, true, null);
            }
        }

        private void MenuItemExportCircuit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Ignored while an asynchronous export started by ExportCircuits is running.
                if (_f1aea_)
                    return;
                SaveRecoveryFile();
                
                GalriVia.FTCircuit ac = null;
                long component_id = -1;
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    ac = _f1aca_._fdac_;
                    component_id = _f1aca_._fdd4_;
                    // In this mode the export goes to CsvExportOptionsDialog instead of the image export.
                    if (_f1aca_._fdce_ == DrawingView.ViewKind._e48_)
                    {
                        CsvExportOptionsDialog(_f1aca_.partsListCtrl, ac);
                        return;
                    }
                    // An unsaved circuit is first offered for saving; if it still has no file name
                    // the export is abandoned.
                    if (ac.file_name == null || ac.file_name.Length < 1)
                        MenuItemSaveFileAs_Click(sender, e);
                    if (ac.file_name == null || ac.file_name.Length < 1)
                        return;
                }
                
                bool export_async = true;
                GalriVia.FTProject Project = ac != null?_f1456_(ac):_f1a5f_;
                // Without a project the export runs synchronously.
                if (Project == null)
                    export_async = false;

                _f1ff2_(Project, ac, component_id, export_async);
	            
            }
            catch {}
        }

        void _f1ff2_(FTProject Project, FTCircuit active_circ, long _fdd4_, bool export_async)
        {
	        try
	        {
		        // The three timers are halted during export and always restarted in finally, even
		        // on early return or error.
		        _f8fc_.Stop();
		        _f1b67_.Stop();
		        _f1b68_.Stop();
		        
		        SaveRecoveryFile();
		
		        FTCircuit circ = active_circ;
		        // With no active circuit the first circuit whose _f2daf_ flag is not set is used;
		        // if there is none nothing is exported.
		        if (circ == null && Project != null && Project.circuit_tree != null)
		        {
                    foreach (FTCircuit c in Project.circuit_tree)
                    {
                        if (c._f2daf_)
                            continue;
                        circ = c;
                        break;
                    }
		        }
		        if (circ != null)
		        {
                    GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions draw_options = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
			        draw_options._f37d4_ = true;
			        draw_options._f37c9_ = true;
			        draw_options._f37d8_ = circ._f2db5_;
			        GalriVia.RectangleD rect = circ.GetRealExtent(draw_options);

                    if (active_circ != null)
                        InvalidateAllViews(active_circ,true);
    			    
			        // Adds a margin of 4 units on every side of the drawn extent.
			        rect.Inflate(4, 4);
    				
			        var exp_prj = Project;
			        if (export_async && exp_prj != null)
			        {
				        // For an async export the project is prepared under a new reference, which
				        // may also change active_circ; null cancels the export.
				        exp_prj = CopyProjectForPrinting(Project, ref active_circ);
				        if (exp_prj == null)
				        {
					        return;
				        }
    				
			        }
			        if (exp_prj != null)
			        {
						var func = new Func<CancellableProgressDialog, CancellationToken, Task>((dlg, token) =>
						{
							try
							{
								UpdateAutomaticData(exp_prj, token, (int percent) =>
								{
									// The reported progress is capped at 100 percent.
									dlg.ProgressPosition = Math.Min(100, percent);
								});
							}
							catch
							{
							}
							// Errors inside the work are swallowed, but a cancel request still
							// ends the task as cancelled.
							token.ThrowIfCancellationRequested();
							return Task.CompletedTask;

						});
						using (var progressDialog = new CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), func))
						{
							progressDialog.OperationName = Project.file_name;
							progressDialog.InfoText = SharedResources.TransProg("~TitleWaitWhileLoading");
							var dr = progressDialog.ShowDialog(this);
                            // The views are refreshed whether or not the dialog finished, before a
                            // cancel returns.
                            if (display_delegate != null)
                                display_delegate._f1d74_(Project);
                            if (display_delegate_tabbed != null)
                                display_delegate_tabbed._f1d74_(Project);
                            if (connector_layout != null)
                                connector_layout.LayoutLibrary();
							if (dr != DialogResult.OK)
							{
								return;
							}
						}
			        }

					_f22d6_.ExportForm export_dlg = new _f22d6_.ExportForm(DxfExportRegKey, (int)rect.Width, (int)rect.Height, active_circ, _fdd4_, exp_prj, AppName, firstExport);

			        if (export_dlg.ShowDialog() == DialogResult.OK)
			        {
				        // The export dialog reports whether the next export still counts as the
				        // first one.
				        firstExport = export_dlg.onlyCountPrinted;

				        // Per-export PDF state is cleared before the export starts, so it starts fresh;
				        // an async export is still running when ExportCircuits returns.
				        SharedResources.pdf_doc = null;
				        SharedResources.PDFObjectRefPages = null;
				        SharedResources._f337e_ = false;

				        ExportCircuits(export_async, active_circ, draw_options, rect, exp_prj, export_dlg.exportParams, null);

				        _f1e66_(exp_prj, Project);
		                _f1aeb_();
			        }
		        }
	        }
	        catch 
	        {
	        }
	        finally
	        {
		        _f8fc_.Start();
		        _f1b67_.Start();
		        _f1b68_.Start();
	        }
        }

        bool ExportCircuits(bool export_async, GalriVia.FTCircuit active_circ, GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions draw_options, GalriVia.RectangleD rect, FTProject Project, VeldeVio.GraphicsExporter.ExportParams exportParams, string file_name)
        {
	        GalriVia.RectangleD extent = rect;
	        bool ret = false;

	        try
	        {
		        _f8fc_.Stop();
		        _f1b67_.Stop();
		        _f1b68_.Stop();
		        
		        DialogResult save_result = DialogResult.OK;

		        // A file name passed in skips the save dialog; otherwise the user picks one and
		        // cancelling ends without output.
		        if (String.IsNullOrEmpty(file_name))
		        {

			        var d = new UIFileDialog(new XMLInOut(_f132f_)._f3c82_, true, "");
			        d.SaveFile.FileName = exportParams.filename;
			        d.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
			        d.SaveFile.AddExtension = true;
			        string ext = exportParams.format.ToLower();
			        d.SaveFile.DefaultExt = ext;
			        if (exportParams.format == "DXF")
				        d.SaveFile.Filter = SharedResources.TransProg("~FileTypeDXFFiles") + " (*.dxf)|*.dxf|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
			        else
				        d.SaveFile.Filter = SharedResources.TransProg("~FileTypeImageFiles") + " (*." + ext + ")|*." + ext + "|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
			        save_result = d.ShowDialog(this);
			        file_name = d.SaveFile.FileName;
			        d.Dispose();
		        }
		        if (save_result == DialogResult.OK)
		        {
			        var is_pdf = exportParams.format == "PDF";
			        int print_collection_page = 0;
			        int all_print_collection_pages = 0;
			        bool for_all_branches = exportParams.useProjectTree;
        			
			        List<FTCircuit.CircuitModuleItem> circs = new List<FTCircuit.CircuitModuleItem>();
			        // With useProjectTree set every circuit in the print collection is exported;
			        // otherwise only the active circuit with its selected component.
			        if (exportParams.useProjectTree)
			        {
				        if (Project != null && Project.print_collection != null)
				        {
					        if (firstExport)
						        SharedResources.print_project = Project;
					        foreach (FTCircuit.CircuitModuleItem c in Project.print_collection)
					        {
						        circs.Add(c);
					        }
				        }
			        }
			        else
			        {
					   circs.Add( new  FTCircuit.CircuitModuleItem(active_circ, active_circ.FindComponent(_f1aca_._fdd4_)));
			        }
			        ret = false;
			        var eath = new Func<CancellableProgressDialog, CancellationToken, Task>((dlg, token) =>
			        {
#if OTHER_VERSION // left out: another version's page export loop (Project.print_collection/Schaltplan/GetBranchesFromSchaltplans, SharedResources.set_print_circuit_data/get_max_thread_count ...: no twin in this model)
				        {
					        bool include_connection_points = is_pdf && pdf_include_connection_points;
                            int thread_count = SharedResources.get_max_thread_count();
                            System.Collections.Concurrent.ConcurrentBag<TableRowComparer> print_pages = new System.Collections.Concurrent.ConcurrentBag<TableRowComparer>();

                            CollectionWithStringKeyLookup<FTCircuit.CircuitModuleItem> circs1 = null;
                            if (exportParams.useProjectTree)
                            {
                                foreach (GalriVia.FTProject.PrintSettings ps in Project.print_collection._f2baa_)
                                    SharedResources.set_print_circuit_data(ps);
                                foreach (var c1 in circs)
                                {
                                    c1.Circuit._f1472_ = true;
                                    FTCircuit.CircuitModuleItem c2 = c1;
                                    Project.GetBranchesFromSchaltplans(c1.Circuit, ref c2);
                                    // The branch lists of all circuits are joined into one
                                    // collection, which is rebuilt on each pass.
                                    if (circs1 == null)
                                        circs1 = new CollectionWithStringKeyLookup<FTCircuit.CircuitModuleItem>(c2);
                                    else
                                        circs1 = new CollectionWithStringKeyLookup<FTCircuit.CircuitModuleItem>(circs1.Concat(c2));
                                }
                                
                                foreach (var flc in circs1)
                                {
                                    flc.Circuit._f1472_ = true;
                                    var c1 = flc;

                                    int p1_to = -1, p1_max = 0;
                                    if (exportParams.referenceHeight)
                                    {
                                        p1_to = book.p1;
                                        GalriVia.JoinedSchaltplan js1 = flc.Circuit.Schaltplan;
                                        if (js1 != null && Project.print_collection._f2baa_ != null)
                                        {
                                            foreach (GalriVia.FTProject.PrintSettings ps in Project.print_collection._f2baa_)
                                                SharedResources.set_print_circuit_data(ps);

                                            // Retries until a non-zero page maximum is found or
                                            // the export is cancelled.
                                            for (int j = 0; p1_max == 0 && !is_canceled && !dlg._canceled; j++)
                                                p1_max = SharedResources._f3373_(SharedResources.pdf_doc, Project.Schaltplan, js1, js1._f1f95_ == flc.Circuit._f214d_ ? GalriVia.Schaltplan.PrintProgressType._f25bd_ : GalriVia.Schaltplan.PrintProgressType._b13_);
                                        }
                                        if (p1_to < 0)
                                            p1_to = p1_max;
                                    }

                                    // When _f37c8_ is set the stored page count is used; otherwise
                                    // it is counted with the current draw options.
                                    int page_count = draw_options._f37c8_ ? flc.Print.PageCount : flc.Print._f5cc7_(draw_options);
                                    if (p1_to < 0)
                                        p1_to = page_count;
                                    int thread_point_count;
                                    if (is_pdf)
                                    {
                                        thread_point_count = (int)print_pages._f2335_();
                                        foreach (var cp in print_pages)
                                        {
                                            if (cp.circ == flc.Circuit)
                                            {
                                                thread_point_count += cp.max1 * cp.max2;
                                            }
                                        }
                                        // PDF progress is scaled against twice the total page
                                        // count, so page work fills the first half of the range.
                                        thread_point_count = (int)(((double)thread_point_count) * 100 / ((double)(all_print_collection_pages*2)));
                                    }                                    
                                    else
                                    {
                                        thread_point_count = (100 * print_collection_page) / circs.Count;
                                    }

                                    // i0 counts pages inside the current batch of thread_count
                                    // pages.
                                    for (int i0 = 0, i = p1_from-1; i < p1_to; i++)
                                    {
                                        DialogResult prt_res = DialogResult.OK;
                                        _c155_ ci = FindWindowByTitle(
                                              (Project == null || Project.Size == 1 || Project.print_collection == null || !is_pdf) ? file_name : _f134a_(file_name, "_" + SharedResources._f33b6_.ToString("00"), null, false)
                                            , Project
                                            , true, ref prt_res, out ret, extent, exportParams
                                            , i, c1, circs1, draw_options, is_pdf
                                            , book, print_pages
                                            , (double in_percent) =>
                                            {
                                                if (!is_pdf)
                                                {
                                                    int thread_max1 = 0, thread_max2 = 0;

                                                    Point pt = print_pages._f3c31_(in_percent, ref thread_max1, ref thread_max2);

                                                    // Each thread gets an equal share of 100 points,
                                                    // rounded and at least 1. With 4 threads each gets
                                                    // 25.
                                                    int thread_count_max = (int)(100.0 / thread_count + .5);
                                                    if (thread_count_max < 1)
                                                        thread_count_max = 1;
                                                    int thread_points = (int)(((thread_count_max) * (pt.X - 1) + pt.Y * (double)thread_count_max / thread_max2));

                                                    // Page progress gives the first half and in_percent
                                                    // / 2 the second half of the shown value.
                                                    int percent = (int)(((thread_points + thread_count_max * print_collection_page) * 100.0) / (page_count * circs.Count) + in_percent / 2);

                                                    dlg.ProgressPosition = Math.Min(100, percent);
                                                }
                                                else
                                                {
                                                    int percent = (int)((100 * thread_point_count + in_percent) / 2);
                                                    dlg.ProgressPosition = Math.Min(100, percent);
                                                }
                                            }
                                            );
                                        // After the first page, a null result ends the page loop.
                                        if (i != p1_from-1 && ci == null)
                                            break;
                                        if (ci != null)
                                            soll.Add(ci.MenuItemLineEndNone);

                                        if (!is_pdf)
                                        {
                                            int thread_max1 = 0, thread_max2 = 0;
                                            Point pt = print_pages._f3c31_(99, ref thread_max1, ref thread_max2);
                                            int thread_count_max = (int)(100.0 / thread_count + .5);
                                            if (thread_count_max < 1)
                                                thread_count_max = 1;
                                            int thread_points = (int)(((thread_count_max) * (pt.X - 1) + pt.Y * (double)thread_count_max / thread_max2));

                                            int percent = (int)(((thread_points + thread_count_max * print_collection_page) * 100.0) / (page_count * circs.Count) + 49.5);
                                            dlg.ProgressPosition = Math.Min(100, percent);
                                        }

                                        // A cancel from either flag ends the work without
                                        // reporting failure.
                                        if (is_canceled || dlg._canceled)
                                            return Task.CompletedTask;
                                        {
                                            int percent = (int)((100.0 * (print_collection_page + 1.0)) / (circs.Count));
                                            dlg.ProgressPosition = Math.Min(100, percent);
                                        }
                                        // Connection points are drawn only for a PDF and only on
                                        // circuits whose _f1472_ flag is cleared.
                                        if (include_connection_points && !c1.Circuit._f1472_)
                                        {
                                            if (thread_count < 2)
                                            {
                                                FTCircuit maincircuit = c1.Circuit;

                                                maincircuit._f31dc_(false);

                                                if (!export_async)
                                                    ret = c1.Circuit.PrintCircuitAndDrawCircuitConnectionPoints(file_name, maincircuit.Components, extent, exportParams, SharedResources.pdf_doc, for_all_branches, false);
                                                else
                                                {
                                                    // In async mode the PDF page is opened here and must
                                                    // be closed with PDF_end_page_ext and then _f1108_
                                                    // in that order.
                                                    IntPtr stream_ptr = filepdf.MirrorSelectedObjects(file_name, extent.Width, extent.Height);
                                                    export_threads._f1097_ exp_th = new export_threads._f1097_(this, exportParams);
                                                    ret = c1.Circuit.PrintCircuitAndDrawCircuitConnectionPoints(file_name, stream_ptr, maincircuit.Components, extent, exportParams, SharedResources.pdf_doc, for_all_branches, false, exp_th);
                                                    pdflib.PDF_end_page_ext(stream_ptr, "");
                                                    filepdf._f1108_(file_name);
                                                }

                                                foreach (var cp in print_pages)
                                                {
                                                    if (cp.circ == flc.Circuit)
                                                        print_collection_page++;
                                                }

                                                if (!ret && export_async)
                                                {
                                                    return Task.CompletedTask;
                                                }

                                                if (!ret)
                                                    return Task.CompletedTask;

                                            }
                                        }

                                        i0++;
                                        // At the end of each batch of thread_count pages, progress
                                        // jumps by 100 points per thread.
                                        if (i0 == thread_count)
                                        {
                                            i0 = 0;
                                            thread_point_count += thread_count * 100;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!include_connection_points || active_circ._f1472_)
                                {
                                    var ci = FindWindowByTitle(file_name, Project
                                      , true, ref save_result, out ret, extent, exportParams
                                      , c_print_page_default, active_circ, circs, draw_options, is_pdf,
                                      null, null, null
                                      , (double in_percent) =>
                                      {
                                          {
                                              int percent = (int)(in_percent * 99 / 100);
                                              dlg.ProgressPosition = Math.Min(100, percent);
                                          }
                                      }
                                      );
                                    if (ci != null)
                                        soll.Add(ci.MenuItemLineEndNone);
                                    if (is_canceled || dlg._canceled)
                                        return Task.CompletedTask;
                                    {
                                        // Progress is reported as the default page plus one over
                                        // the page maximum, capped at 100.
                                        int percent = (int)(100 * (c_print_page_default + 1) / (c_print_page_max2));
                                        dlg.ProgressPosition = Math.Min(100, percent);
                                    }
                                    if (include_connection_points)
                                    {
                                        if (thread_count < 2)
                                        {
                                            if (!export_async)
                                                ret = active_circ.PrintCircuitAndDrawCircuitConnectionPoints(file_name, active_circ.Components, extent, exportParams, SharedResources.pdf_doc, for_all_branches, false);
                                            else
                                            {
                                                IntPtr stream_ptr = filepdf.MirrorSelectedObjects(file_name, extent.Width, extent.Height);
                                                export_threads._f1097_ exp_th = new export_threads._f1097_(this, exportParams);
                                                ret = active_circ.PrintCircuitAndDrawCircuitConnectionPoints(file_name, stream_ptr, active_circ.Components, extent, exportParams, SharedResources.pdf_doc, for_all_branches, exportParams.useProjectTree, exp_th);
                                                pdflib.PDF_end_page_ext(stream_ptr, "");
                                                filepdf._f1108_(file_name);
                                            }
                                            
                                            if (!ret && export_async)
                                            {
							        return Task.CompletedTask;
                                            }

                                            if (!ret)
                                                return Task.CompletedTask;
                                        }
                                    }
                                    else
                                    {
                                        // Without connection points a PDF file is still closed
                                        // here.
                                        if (is_pdf)
                                            filepdf._f1108_(file_name);
                                    }
                                }
                                
                                int percent1 = (int)(100 * (c_print_page_default + 1) / (c_print_page_max2));

                                dlg.ProgressPosition = Math.Min(100, percent1);
                            }

                        }
#else
				        // The pages are written by this version's exporter (VeldeVio.GraphicsExporter, as the command line export
				        // uses it): every page of the list, or the active one, in the chosen format.
				        var exporter = new VeldeVio.GraphicsExporter(exportParams, Project, _f229d_, FTConvert.GetLDataType(GalriVia.Options.FTOptions.GridStyle.Value), GalriVia.Options.FTOptions.GridWidth.Value,
					        FTConvert.GetFTUnitLength(GalriVia.Options.FTOptions.GridUnit.Value), this, AppName, _f1a2e_, null);
				        exporter._f2b95_ = token;
				        ret = exporter.ExportCircuits(circs, draw_options, extent, file_name, firstExport, InvalidateAllViews,
					        (int percent, string text) => { dlg.ProgressPosition = Math.Min(100, percent); });
				        token.ThrowIfCancellationRequested();
#endif
						return Task.CompletedTask;
			        });
			        // An async export shows a modeless dialog and returns true right away; the
			        // result is not checked here, and _f1aea_ blocks further exports until it closes.
			        if (export_async)
			        {
				        _f1aea_ = true;
				        _f1aeb_();
						var progressDialog = new CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), eath);
						progressDialog.OperationName = file_name;
						progressDialog.InfoText = SharedResources.TransProg("~MenuItemExportCircuit");
						progressDialog.FormClosed += (o, a) => _f1aea_ = false;
						progressDialog.Show(this);
						progressDialog.Location = this.PointToScreen(new Point(this.ClientRectangle.Right - progressDialog.Width, this.ClientRectangle.Top));
						return true;
			        }
			        using (var progressDialog = new CancellableProgressDialog(AppName, SharedResources.TransProg("~ButtonCancel"), eath))
			        {
				        progressDialog.OperationName = file_name;
				        progressDialog.InfoText = SharedResources.TransProg("~TitlePleaseWait");
				        var dr = progressDialog.ShowDialog(this);
				        // When the dialog does not end with OK the partial file is deleted and the
				        // export counts as failed.
				        if (dr != DialogResult.OK)
				        {
					        try
					        {
						        if (System.IO.File.Exists(file_name))
							        System.IO.File.Delete(file_name);
					        }
					        catch
					        {
					        }
					        ret = false;
				        }
			        }
			        _f1aeb_();
			        // On success the folder of the file is stored; on failure an error message is
			        // shown.
			        if (ret)
    			        SetInitialDirectory(file_name);
			        else
			        {
						_fd00_(file_name + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
			        }
			        return ret;
		        }
	        }
	        catch {}
	        finally
	        {
		        _f8fc_.Start();
		        _f1b67_.Start();
		        _f1b68_.Start();
	        }

	        return false;
        }

        private void ToggleDrawingTool(System.Windows.Forms.ToolStripMenuItem menu_item)
        {
            if (_f1aca_ != null && _f1aca_._fdac_ != null)
            {
                _f1aca_._f10e3_();
                _f1e54_(false);

                // Choosing a checked tool item unchecks it instead of starting the tool.
                if (!menu_item.Checked)
                {
                    if (menu_item == MenuItemDrawConductionLine)
                    {
                        try
                        {
                            // A negative distance means no settings were stored yet; defaults are
                            // taken from _f1aa9_.
                            if (_f2004_ < 0.0)
                            {
                                _f2004_ = _f1aa9_._f1198_;
                                _f2005_ = _f1aa9_._f2301_;
                            }
                            
                            DefineConnectionDialog d;
                            d = new DefineConnectionDialog(_f1aca_.currentSymbolType, false, true, false, _f2003_, _f2005_, _f2004_, _f2006_, _f2007_, _f2008_, _f200a_, _f2009_, _f200b_);
                            
                            bool change_global_settings = true;
                            if (d.ShowDialog((System.Windows.Forms.IWin32Window)this) == System.Windows.Forms.DialogResult.OK)
                            {
                                _f2003_ = d.LineCount;
                                _f2004_ = d.distance;
                                _f2005_ = d.unit;
                                _f2006_ = d.StartStyle;
                                _f2007_ = d.EndStyle;
                                _f2008_ = d.StartShowId;
                                _f2009_ = d.StartCrossReference;
                                _f200a_ = d.EndShowId;
                                _f200b_ = d.EndCrossReference;
                            }
                            else
                            {
                                change_global_settings = false;
                            }
                            // Settings are stored and the line tool started only when the dialog
                            // ends with OK.
                            if (change_global_settings)
                            {
                                _f1aca_._f1010_(d.ConnectionType, d.Multiple);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (menu_item == MenuItemDrawLine)
                        _f1aca_._f1011_();
                    else if (menu_item == MenuItemDrawRectangle)
                        _f1aca_._f1014_();
                    else if (menu_item == MenuItemDrawCircle)
                        _f1aca_._f1015_();
                    else if (menu_item == MenuItemDrawEllipse)
                        _f1aca_._f1016_();
                    else if (menu_item == MenuItemDrawText)
                        _f1aca_._f1017_();
                    else if (menu_item == MenuItemDrawStaticTable)
                        _f1aca_._f101f_();
                    else if (menu_item == MenuItemDrawImage)
                        _f1aca_._f1021_();
                    else if (menu_item == MenuItemDrawPolyLine)
                        _f1aca_._f1013_();
                    else if (menu_item == MenuItemDrawCable)
                        _f1aca_._f1012_();
                    else if (menu_item == MenuItemDrawTerminalAssignmentDiagram)
                        _f1aca_._f1019_();
                    else if (menu_item == MenuItemDrawCableMap)
                        _f1aca_._f101a_();
                    else if (menu_item == MenuItemDrawCableList)
                        _f1aca_._f101b_();
                    else if (menu_item == MenuItemDrawTubeList)
                        _f1aca_._f101c_();
                    else if (menu_item == MenuItemDrawWiringList)
                        _f1aca_._f101d_();
                    else if ((object)menu_item == (object)MenuItemDrawTerm)
                        _f1aca_._f104b_();
                    else if ((object)menu_item == (object)MenuItemDrawTerms)
                        _f1aca_._f104d_();
                    else if (menu_item == MenuItemDimH)
                        _f1aca_._f1022_();
                    else if (menu_item == MenuItemDimV)
                        _f1aca_._f1023_();
                    else if (menu_item == MenuItemDimD)
                        _f1aca_._f1024_();
                    else if (menu_item == MenuItemDimA)
                        _f1aca_._f1025_();
                    else if (menu_item == MenuItemDimF)
                        _f1aca_._f1026_();
                    else if ((object)menu_item == (object)MenuItemDrawFlexList)
                        _f1aca_._f101e_();
                    // Holding Shift passes the tool through SetPermanentMode after it is started.
                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                        _f1aca_.SetPermanentMode();
                    _f1aca_.InvalidateAllViews(false);
                }
                else
                    menu_item.Checked = false;

                _f1aeb_();
            }
        }
        private FunctionDiagramGUI.FunctionDiagramGUI functionDiagramGUI;
    }
}
