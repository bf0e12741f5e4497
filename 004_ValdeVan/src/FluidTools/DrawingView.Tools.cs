/*
 * Switches the drawing view between editing tools and answers which tool is active, all through
 * the shared mode field _fdbf_, the sub-mode _fdc7_ and the permanent-mode flag _fdc0_. Most
 * Activate methods clear _fdc0_, set the mode, reset the sub-mode to _e41_ and then call
 * ReplayMouseMove. The flex-list, table and position-list tools first show a dialog or take a
 * definition, and call _f10e3_ when nothing is chosen. The Is...Active methods only compare _fdbf_
 * with mode values. The remaining methods check connector compatibility and diagnosis references,
 * delete selected connectors and decide whether a layer is read-only.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using SubEditMode = FluidTools.DrawingView._fdc1_;


namespace FluidTools
{
    public partial class DrawingView : Form
    {
        /// <summary>
        /// Forwards the click's X and Y to _ffdc_ together with the panel and the table-cell flag;
        /// this method does no zoom conversion, unlike StartSelectionRectangle.
        /// </summary>
        public void HandleClick(System.Drawing.Point p, Panel panel, bool enter_next_table_edit_cell)
        {
            _ffdc_(p.X, p.Y, panel, enter_next_table_edit_cell);
        }

        /// <summary>
        /// Stores the start corner in unzoomed coordinates. Each axis is divided by zoom and the
        /// int cast truncates toward zero, so location (101, 50) at zoom 2 gives (50, 25). Width
        /// and Height start at 0 so the rectangle grows from that corner. Then _fdb7_ is set, the
        /// mode switches to _e12_ and _fdac_ resets its component positions.
        /// </summary>
        public void StartSelectionRectangle(System.Drawing.Point location)
        {
            _fdba_.X = (int)(location.X / zoom);
            _fdba_.Y = (int)(location.Y / zoom);
            _fdba_.Width = _fdba_.Height = 0;
            _fdb7_ = true;
            _fdbf_ = EditMode._e12_;
            _fdac_.ResetAllCompPositions();
        }
        public bool IsPermanentMode()
        {
            return _fdc0_;
        }
        /// <summary>
        /// Sets only the flag; the mode and sub-mode stay as they are. Calling it before an
        /// Activate method that assigns _fdc0_ = false has no lasting effect.
        /// </summary>
        public void SetPermanentMode()
        {
            _fdc0_ = true;
        }

        /// <summary>
        /// Copies the arguments into _f1005_ to _f100e_ with no validation; option6 is stored in
        /// _f1009_ and option3 in _f100a_, so the field order differs from the parameter order.
        /// </summary>
        public void SetTerminalSettings(string terminal_designation, string next_terminal_designation, bool option1, bool option2, bool option3, int terminal_layer, bool option4, bool option5, bool option6, int terminal_level)
        {
            _f1005_ = terminal_designation;
            _f1006_ = next_terminal_designation;
            _f1007_ = option1;
            _f1008_ = option2;
            _f1009_ = option6;
            _f100a_ = option3;
            _f100b_ = terminal_layer;
            _f100c_ = option4;
            _f100d_ = option5;
            _f100e_ = terminal_level;
        }

        /// <summary>
        /// The only tool in the ReplayMouseMove group that takes permanent mode and
        /// currentSymbolType from its caller; the others force _fdc0_ to false.
        /// </summary>
        public void ActivateTypedToolA(GalriVia.FTObject.SymbolType type, bool permanent_mode)
        {
            _fdc0_ = permanent_mode;
            _fdbf_ = EditMode._e1d_;
            _fdc7_ = SubEditMode._e41_;
            currentSymbolType = type;
            // Each Activate method assigns the mode and sub-mode first and calls ReplayMouseMove last, so
            // that call sees the new state.
            ReplayMouseMove();
        }
        /// <summary>
        /// Like the simple Activate methods that follow, it differs from its neighbours only in the
        /// EditMode value it writes.
        /// </summary>
        public void ActivateToolA()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e1f_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolB()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e32_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        /// <summary>
        /// _fdc6_ is cleared before the replay, so the new polyline does not inherit whatever an
        /// earlier use left in it.
        /// </summary>
        public void ActivatePolyLineTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawPolyLine;
            _fdc7_ = SubEditMode._e41_;
            _fdc6_.Clear();
            ReplayMouseMove();
        }
        public void ActivateRectangleTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawRectangle;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateCircleTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawCircle;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateEllipseTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawEllipse;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateTextTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawText;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolC()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e21_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolD()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e22_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolE()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e23_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolF()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e24_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolG()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e26_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolH()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e25_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateFlexListTool()
        {
            try
            {
                // When the _f3369_ check for FlexList fails, nothing happens at all: mode,
                // sub-mode and permanent flag keep their earlier values and no dialog opens.
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FlexList))
                {
                    // The template dialog is shown again after each Edit round; the loop ends by
                    // return when a template is taken, or by break on any other selection.
                    while (true)
                    {
                        // The mode is set before the dialog, so IsFlexListToolActive already
                        // reports true while it is open. ParentWnd._f1aeb_ runs before each
                        // showing.
                        _fdbf_ = EditMode._e38_;
                        ParentWnd._f1aeb_();
                        _fdc8_ = FluidTools.GlobalTemplateOptionsHandling._f1865_(GalriVia.Options.SystemOptionsBase.ListTemplates, this, ParentWnd._f229d_, ParentWnd._f1a5f_, _fdac_, _fdac_.ID, "FluidDraw Professional", ParentWnd._f1a2e_);
                        // Arms the tool only when the dialog reports no special selection,
                        // DialogResult.OK and a non-empty file name; _fdc8_ keeps that result for
                        // the tool.
                        if (_fdc8_.UserSelection == ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog.SelectionResult.None && _fdc8_.DialogResult == DialogResult.OK && !string.IsNullOrEmpty(_fdc8_.FileName))
                        {
                            _fdc0_ = false;
                            _fdbf_ = EditMode._e38_;
                            _fdc7_ = SubEditMode._e41_;
                            ReplayMouseMove();
                            return;
                        }
                        else
                        {
                            // Any selection other than Edit leaves the loop, including None with
                            // an empty file name or a result other than OK.
                            if (_fdc8_.UserSelection != ValdeVan.FluidTools.Config.Controls.Templates.TemplateManagementDialog.SelectionResult.Edit)
                            {
                                break;
                            }

                            ValdeVan.FluidTools.FlexList.Base.FlexListDefinition pos_flex_list_definition = new ValdeVan.FluidTools.FlexList.Base.FlexListDefinition();

                            // The chosen definition is loaded, edited in a modal dialog bound to a
                            // project adapter and the current ID, and saved back to the same file
                            // name only on OK. A failed load shows a warning, and the loop then
                            // shows the template dialog again.
                            if (pos_flex_list_definition.Load(_fdc8_.FileName))
                            {
                                System.Drawing.Point location = new System.Drawing.Point(int.MinValue, int.MinValue);
                                ValdeVan.FluidTools.FlexList.Base.IFlexListObject adapter_item = new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(ParentWnd._f1a5f_, _fdac_, ParentWnd._f229d_);
                                using (ValdeVan.FluidTools.FlexList.Controls.FlexListDefinitionEditingDialog flexListDefinitionEditingDialog_Ctrl = new ValdeVan.FluidTools.FlexList.Controls.FlexListDefinitionEditingDialog(location, pos_flex_list_definition, adapter_item))
                                {
                                    flexListDefinitionEditingDialog_Ctrl.CurrentCircuitID = _fdac_.ID;
                                    if (flexListDefinitionEditingDialog_Ctrl.ShowDialog() == DialogResult.OK)
                                    {
                                        FluidTools.GlobalTemplateOptionsHandling.SaveListDefinition(flexListDefinitionEditingDialog_Ctrl.ListDefinition, _fdc8_.FileName);
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageFailedToLoadFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                    // Reached only after break, that is, when no template was taken.
                    _f10e3_();
                }
            }
            catch
            {
                // Any exception, from the dialogs or from loading and saving, drops the dialog
                // result but still arms the flex-list mode with permanent mode off.
                _fdc8_ = null;
                _fdc0_ = false;
                _fdbf_ = EditMode._e38_;
                _fdc7_ = SubEditMode._e41_;
                ReplayMouseMove();
            }
        }
        /// <summary>
        /// Follows the flex-list pattern without the option check or loop: the mode is set first,
        /// ParentWnd._f1aeb_ runs, then the insert dialog decides. OK stores the created table in
        /// _fdc9_ and arms the tool; any other result calls _f10e3_.
        /// </summary>
        public void ActivateTableTool()
        {
            try
            {
                _fdbf_ = EditMode._e20_;
                ParentWnd._f1aeb_();

                ValdeVan.FluidTools.Table.Controls.InsertTableDialog insert_table_dlg = new ValdeVan.FluidTools.Table.Controls.InsertTableDialog(new System.Drawing.Point(int.MinValue, int.MinValue),  6, 4);
                if (insert_table_dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _fdc9_ = insert_table_dlg.CreateTable();

                    _fdc0_ = false;
                    _fdbf_ = EditMode._e20_;
                    _fdc7_ = SubEditMode._e41_;
                    ReplayMouseMove();
                }
                else
                {
                    _f10e3_();
                }
            }
            catch
            {
                // On an exception _fdc9_ is cleared, yet the table mode is still armed, so
                // IsTableToolActive returns true with no table held.
                _fdc9_ = null;
                _fdc0_ = false;
                _fdbf_ = EditMode._e20_;
                _fdc7_ = SubEditMode._e41_;
                ReplayMouseMove();
            }
        }
        
        /// <summary>
        /// A null definition is handled like a cancelled dialog and calls _f10e3_; a non-null one
        /// is kept in _fdca_ and the tool is armed. The exception path arms the mode too.
        /// </summary>
        public void ActivatePositionListTool(ValdeVan.FluidTools.FlexList.Base.FlexListDefinition pos_flex_list)
        {
            try
            {
                _fdbf_ = EditMode._e3d_;
                ParentWnd._f1aeb_();

                if (pos_flex_list != null)
                {
                    _fdca_ = pos_flex_list;

                    _fdc0_ = false;
                    _fdbf_ = EditMode._e3d_;
                    _fdc7_ = SubEditMode._e41_;
                    ReplayMouseMove();
                }
                else
                {
                    _f10e3_();
                }
            }
            catch
            {
                _fdc9_ = null;
                _fdc0_ = false;
                _fdbf_ = EditMode._e3d_;
                _fdc7_ = SubEditMode._e41_;
                ReplayMouseMove();
            }
        }
        
        public void ActivateImageTool()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode.DrawImage;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolI()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e2d_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolJ()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e2e_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolK()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e2f_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolL()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e30_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateToolM()
        {
            _fdc0_ = false;
            _fdbf_ = EditMode._e31_;
            _fdc7_ = SubEditMode._e41_;
            ReplayMouseMove();
        }
        public void ActivateComponentTool(FTComponent.MeasuringChannelInfo.MeasuringChannel type)
        {
        }
        public void ResetComponentTool()
        {
        }
        public bool IsTypedToolAActive()
        {
            return _fdbf_ == EditMode._e1d_;
        }
        public bool IsToolAActive()
        {
            return _fdbf_ == EditMode._e1f_;
        }
        public bool IsToolBActive()
        {
            return _fdbf_ == EditMode._e32_;
        }
        public bool IsPolyLineToolActive()
        {
            return _fdbf_ == EditMode.DrawPolyLine;
        }
        public bool IsRectangleToolActive()
        {
            return _fdbf_ == EditMode.DrawRectangle;
        }
        public bool IsCircleToolActive()
        {
            return _fdbf_ == EditMode.DrawCircle;
        }
        public bool IsEllipseToolActive()
        {
            return _fdbf_ == EditMode.DrawEllipse;
        }
        public bool IsTextToolActive()
        {
            return _fdbf_ == EditMode.DrawText;
        }
        public bool IsToolCActive()
        {
            return _fdbf_ == EditMode._e21_;
        }
        public bool IsToolDActive()
        {
            return _fdbf_ == EditMode._e22_;
        }
        public bool IsToolEActive()
        {
            return _fdbf_ == EditMode._e23_;
        }
        public bool IsToolFActive()
        {
            return _fdbf_ == EditMode._e24_;
        }
        public bool IsToolGActive()
        {
            return _fdbf_ == EditMode._e26_;
        }
        public bool IsFlexListToolActive()
        {
            return _fdbf_ == EditMode._e38_;
        }
        public bool IsTableToolActive()
        {
            return _fdbf_ == EditMode._e20_;
        }
        public bool IsPositionListToolActive()
        {
            return _fdbf_ == EditMode._e3d_;
        }
        public bool IsToolHActive()
        {
            return _fdbf_ == EditMode._e25_;
        }
        public bool IsImageToolActive()
        {
            return _fdbf_ == EditMode.DrawImage;
        }
        public bool IsToolIActive()
        {
            return _fdbf_ == EditMode._e2d_;
        }
        public bool IsToolJActive()
        {
            return _fdbf_ == EditMode._e2e_;
        }
        public bool IsToolKActive()
        {
            return _fdbf_ == EditMode._e2f_;
        }
        public bool IsToolLActive()
        {
            return _fdbf_ == EditMode._e30_;
        }
        public bool IsToolMActive()
        {
            return _fdbf_ == EditMode._e31_;
        }
        public bool IsNormalMode()
        {
            return _fdbf_ == EditMode.NormalMode;
        }
        /// <summary>
        /// True only when the component mode is active and _fdcb_ equals the requested channel; the
        /// overload below ignores _fdcb_.
        /// </summary>
        public bool IsComponentToolActive(FTComponent.MeasuringChannelInfo.MeasuringChannel type)
        {
            return _fdbf_ == EditMode._e33_ && _fdcb_ == type;
        }
        public bool IsComponentToolActive()
        {
            return _fdbf_ == EditMode._e33_;
        }
        /// <summary>
        /// Treats the three modes _e35_, _e36_ and _e37_ as one group.
        /// </summary>
        public bool IsToolGroupActive()
        {
            return (_fdbf_ == EditMode._e35_ || _fdbf_ == EditMode._e36_ || _fdbf_ == EditMode._e37_);
        }
        public bool IsToolNActive()
        {
            return _fdbf_ == EditMode._e3a_;
        }
        /// <summary>
        /// Returns true when any component of class _e16f_ lists con.ID among the ConnectorIDs of
        /// its _e16f_ member, stopping at the first match. The search runs only when the _f3369_
        /// check for Diagnosis passes and con is not null. Otherwise, and on any exception, the
        /// result is false.
        /// </summary>
        public bool IsReferencedByDiagnosis(FTConnector con)
        {
            try
            {
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Diagnosis) && con != null)
                {
                    foreach (FTComponent comp in _fdac_.Components)
                    {
                        if (comp.ClassType == FTObject.ObjectType._e16f_ && comp._e16f_ != null && comp._e16f_.ConnectorIDs != null)
                        {
                            foreach (long cid in comp._e16f_.ConnectorIDs)
                            {
                                if (cid == con.ID)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Checks each connector of comp with the overload above, so the cost grows with connectors
        /// times components times listed IDs. The first referenced connector ends the search.
        /// </summary>
        public bool IsReferencedByDiagnosis(FTComponent comp)
        {
            try
            {
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.Diagnosis) && comp != null)
                {
                    foreach (FTConnector con in comp.GetAllConnectors())
                    {
                        if (IsReferencedByDiagnosis(con))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Applies the check to _fe0f_ through the overload that matches its type; both overloads
        /// return false for null.
        /// </summary>
        public bool IsReferencedByDiagnosis()
        {
            return IsReferencedByDiagnosis(_fe0f_);
        }

        /// <summary>
        /// Decides whether con may be joined to the current source. When _fdc5_ is positive, the
        /// source is the component with that ID; otherwise it is the channel in _fdcb_, unless that
        /// is _e14b_. With neither source the answer is true. Any exception also gives true,
        /// including a null con in the _fdcb_ branch, where reading ConnectionType throws.
        /// </summary>
        public bool CanConnect(FTConnector con)
        {
            try
            {
                if (con != null && _fdc5_ > 0)
                {
                    FTComponent comp = _fdac_.FindComponent(_fdc5_);
                    // A domain mismatch is allowed only for a source of symbol type _e1a9_: a
                    // pneumatic connector if the source has no hydraulic connector, or a hydraulic
                    // one if it has no pneumatic connector. A source of type _e19d_ skips the
                    // mismatch test.
                    if (comp != null && comp._e16f_.SymbolType != FTObject.SymbolType._e19d_ && comp._e16f_.SymbolType != con.ConnectionType)
                    {
                        if (comp._e16f_.SymbolType == FTObject.SymbolType._e1a9_ && con.ConnectionType == FTObject.SymbolType.Pneumatic && !comp._e16f_.HasConnectorOfDomain(_fdac_, FTObject.SymbolType.Hydraulic))
                        {
                            // Even when the domains fit, a connector whose component is of class
                            // _e164_ is accepted only if _f3a2a_ approves the source's
                            // MeasuringKind. Connectors of other classes are always accepted.
                            return con.component.ClassType != FTObject.ObjectType._e164_ ? true : FTComponent.MeasuringChannelInfo._f3a2a_(comp._e16f_.MeasuringKind);
                        }
                        else if (comp._e16f_.SymbolType == FTObject.SymbolType._e1a9_ && con.ConnectionType == FTObject.SymbolType.Hydraulic && !comp._e16f_.HasConnectorOfDomain(_fdac_, FTObject.SymbolType.Pneumatic))
                        {
                            return con.component.ClassType != FTObject.ObjectType._e164_ ? true : FTComponent.MeasuringChannelInfo._f3a2a_(comp._e16f_.MeasuringKind);
                        }
                        return false;
                    }
                    // comp is null here only when FindComponent found nothing for _fdc5_, and then
                    // any connector is accepted.
                    return comp == null || (con.component.ClassType != FTObject.ObjectType._e164_ ? true : FTComponent.MeasuringChannelInfo._f3a2a_(comp._e16f_.MeasuringKind));
                }
                else if (_fdcb_ != FTComponent.MeasuringChannelInfo.MeasuringChannel._e14b_)
                {
                    // Electric connectors need _f3a29_ to approve the channel, while pneumatic and
                    // hydraulic connectors both need _f3a28_. Any other connection type gives
                    // false.
                    if (con.ConnectionType == FTObject.SymbolType.Electric && FTComponent.MeasuringChannelInfo._f3a29_(_fdcb_))
                    {
                        return true;
                    }
                    else if (con.ConnectionType == FTObject.SymbolType.Pneumatic && FTComponent.MeasuringChannelInfo._f3a28_(_fdcb_))
                    {
                        return true;
                    }
                    else if (con.ConnectionType == FTObject.SymbolType.Hydraulic && FTComponent.MeasuringChannelInfo._f3a28_(_fdcb_))
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// This method and the ActivateTypedToolB, TypedToolC, R and S methods below set only the
        /// mode. They do not reset permanent mode, the sub-mode or call ReplayMouseMove.
        /// </summary>
        public void ActivateToolO()
        {
            _fdbf_ = EditMode._e2b_;
        }
        /// <summary>
        /// Uses Pneumatic with permanent mode off.
        /// </summary>
        public void ActivateTypedToolB()
        {
            ActivateTypedToolB(FTObject.SymbolType.Pneumatic, false);
        }
        public void ActivateTypedToolB(GalriVia.FTObject.SymbolType type, bool permanent_mode)
        {
            _fdbf_ = EditMode._e1a_;
            currentSymbolType = type;
            _fdc0_ = permanent_mode;
        }
        public bool IsTypedToolBActive()
        {
            return _fdbf_ == EditMode._e1a_;
        }
        public void ActivateTypedToolC(GalriVia.FTObject.SymbolType type, bool option, bool permanent_mode)
        {
            _fdbf_ = EditMode._e1e_;
            currentSymbolType = type;
            // Writes option to ParentWnd._f200c_, so this call changes state on the parent window
            // as well as on the view.
            ParentWnd._f200c_ = option;
            _fdc0_ = permanent_mode;
        }
        public bool IsTypedToolCActive()
        {
            return _fdbf_ == EditMode._e1e_;
        }
        public void ActivateToolR()
        {
            _fdbf_ = EditMode._e1b_;
        }
        public bool IsToolRActive()
        {
            return _fdbf_ == EditMode._e1b_;
        }
        public void ActivateToolS()
        {
            _fdb3_ = true;
            _fdbf_ = EditMode._e1c_;
        }
        public bool IsToolSActive()
        {
            return _fdbf_ == EditMode._e1c_;
        }
        public bool IsToolOActive()
        {
            return _fdbf_ == EditMode._e2b_;
        }
        /// <summary>
        /// Removes each selected connector from its component, unlinking it first.
        /// _fdac_._f2fb2_(true) is called before any change and _fdac_._f3009_ with the action text
        /// after all of them. If a step outside the per-connector try throws, _f3012_ is called
        /// instead of _f3009_. A null or empty selection does nothing.
        /// </summary>
        public void DeleteSelectedConnectors()
        {
            List<FTConnector> con_list = _fdac_.GetSelectedConnectors();

            if (con_list != null && con_list.Count > 0)
            {
                _fdac_._f2fb2_(true);
                try
                {
                    foreach (FTConnector con in con_list)
                    {
                        // Connectors without a component are skipped and stay linked.
                        if (con.component != null)
                        {
                            if (con.connection != null)
                            {
                                // Finds the end that holds the line: if con is linked but has no
                                // line of its own, its partner is used. Example: with A linked to
                                // B and the line stored on B, deleting A gives con1 = B. Then A's
                                // connection, B's connection and B's line are cleared, which
                                // breaks the link from both sides. If neither end holds a line,
                                // the link is left in place.
                                FTConnector con1 = con;
                                if (con1.connection != null && con1.line == null)
                                {
                                    con1 = con1.connection;
                                }
                                if (con1.line != null)
                                {
                                    if (con1.connection != null)
                                    {
                                        con1.connection.connection = null;
                                    }
                                    con1.connection = null;
                                    con1.line = null;
                                }
                            }
                            // The inner try skips a failing removal and continues with the rest.
                            // The component is flagged changed before removal and the ID is
                            // recorded after it, so a throw in RemoveConnector leaves that ID
                            // unrecorded.
                            try
                            {
                                con.component.changed = true;
                                con.component.RemoveConnector(con);
                                // The deleted connector IDs are collected in the component list's
                                // RemovedIDs set.
                                _fdac_.Components.RemovedIDs.Add(con.ID);
                            }
                            catch
                            {
                            }
                        }
                    }

                    // The changed flag and the action entry are written once for the whole batch,
                    // not once per connector.
                    _fdac_.SetChangedFlag();
                    _fdac_._f3009_("~ActionDeleteConnector");

                    FTProject proj = ParentWnd._f1456_(_fdac_);
                    // The project is marked changed only when it exists and its circuit_tree is set.
                    if (proj != null && proj.circuit_tree != null)
                    {
                        proj.SetChangedFlag(_fdac_);
                    }
                }
                catch
                {
                    _fdac_._f3012_();
                }
            }
        }
        /// <summary>
        /// Holding Control reports every layer as read-only, whatever its settings. Otherwise an
        /// existing layer entry is read-only when its editable flag is false, and a null entry
        /// counts as writable. Any exception from the lookup, such as an index the layer list
        /// cannot serve, gives false.
        /// </summary>
        private bool IsLayerReadOnly(int layer)
        {
            try
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    return true;
                }
                return _fdac_.DrawingLayers.Layers[layer] != null ? !_fdac_.DrawingLayers.Layers[layer].editable : false;
            }
            catch
            {
            }
            return false;
        }
    }
}
