namespace FluidTools {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Messaging;
    using System.Web.Script.Serialization;
    using System.Xml.Serialization;
    using GalriVia;

    /// <summary>
    /// Properties dialog for a single component.
    /// </summary>
    public partial class ObjectPropertiesDialog : System.Windows.Forms.Form
    {
        void CopyMainCompAttribs(GalriVia.FTComponent c)
        {
            try
            {
                GalriVia.FTCircuit c2 = circ;
                GalriVia.FTComponent i_componentOrigin = circ.FindComponent(_f14d8_);
                // If the origin is not in the current circuit, the whole project is searched; c2
                // then receives the circuit it was found in.
                if ((i_componentOrigin == null) && (prj != null))
                    i_componentOrigin = prj.FindComponent(_f14d8_, out c2);
                if (i_componentOrigin != null)
                {
                    // Attributes are copied before the checkbox and the link are updated, so the
                    // rebuilt dialog shows the copied values.
                    c.CopyCatalogDataFrom(i_componentOrigin, false);
                    checkBoxDisplayInPartsLists.Checked = i_componentOrigin._f127b_;
                    // Outside a browse, a newly chosen origin replaces the stored link in _f9de_,
                    // clears _f1d2c_ and rebuilds the controls from the updated component.
                    if (((!_f240_) && (_f14d8_ != c._f9de_)))
                    {
                        c._f9de_ = _f14d8_;
                        c._f1d2c_ = null;
                        SetupDialog(false);
                    };
                };
            }
            catch { }
        }

        private void buttonBrowseObjects_Click(Object sender, System.EventArgs e)
        {
            // If the edited component no longer exists in the circuit, the dialog closes instead
            // of working on stale data.
            var c = circ.FindComponent(this._f23d_);
            if (c == null)
            {
                this.Close();
                return;
            }
            bool b2 = false;
            // The flag makes the selection and text handlers return early while the object browser
            // runs, so they do not re-link the component midway.
            _f240_ = true;
            FTProject project = null;
            if (this.prj != null)
                project = this.prj;
            else
                project = new FTProject("");
            // The list collects the component IDs that are passed to the object browser.
            System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>() { };
            var s = "";
            long id = -1;
            if (!string.IsNullOrEmpty(comboBoxParentDesignation.Text))
            {
                s = comboBoxParentDesignation.Text;
                if (prj != null)
                {
                    foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                    {
                        foreach (GalriVia.FTComponent x in circ.Components) // search an existing component of the correct object type
                            if ((!x.is_move_packed) && x._f34d7_._f39ce_)
                            {
                                if (((x.ID != c.ID) && (!x._f3965_) && (!x._f35fc_) &&
                                    (s == x.designation)))
                                {
                                    // The display text becomes the circuit part from _f4359_ plus
                                    // "." plus the designation, and the match's ID is passed to
                                    // the browser as the current selection.
                                    s = project.circuit_tree._f4359_(circ) + "." + x.designation;
                                    id = x.ID;
                                    break;
                                }
                            };
                    }
                };
            };

            // Components are gathered from the whole project only if it contains this circuit;
            // otherwise only the current circuit is used.
            if (((prj != null) && (prj.circuit_tree != null) && (prj._f2e71_(circ))))
            {

                foreach (System.Object o in prj.circuit_tree)
                    foreach (GalriVia.FTComponent x in ((GalriVia.FTCircuit)o).Components)
                    {
                        if (((x._f3965_) || (x._f35fc_) || (x._f35c2_)))
                        {
                            list.Add(x.ID);
                        };
                    };
            }
            else
            {
                foreach (GalriVia.FTComponent x in circ.Components)
                {
                    if (((x._f3965_) || (x._f35fc_) || (x._f35c2_)))
                    {
                        list.Add(x.ID);
                    };
                };
            };
            // This component's own ID is always added after the IDs of components flagged _f3965_,
            // _f35fc_ or _f35c2_. All of them are passed to the browser together.
            list.Add(c.ID);

            {
                BrowseObjectsCtrl.BrowseAttribs form = new BrowseObjectsCtrl.BrowseAttribs(
                    project, circ, _f23f_._f1aa9_._f22fb_, true, false, false, false, false,
                    s, id, null, list.ToArray(), false);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    if (form._f2e_ != null)
                    {
                        this._f14d8_ = form._f2d_;
                        // Everything up to and including the first dot is dropped, so "A.K1"
                        // becomes "K1". A string that starts with a dot is left unchanged because
                        // idt must be greater than 0.
                        int idt = form._f2e_.IndexOf('.');
                        if (idt > 0)
                            form._f2e_ = form._f2e_.Remove(0, idt + 1);
                        comboBoxParentDesignation.Text = form.SelectedValue;
                        try
                        {
                            FTCircuit c2;
                            GalriVia.FTComponent c3 = project.FindComponent(_f14d8_, out c2);
                            // The designating system is taken from the picked component only when
                            // the designation differs from c._f1d2c_.
                            if ((c3 != null) && (c._f1d2c_ != c3.designation))
                                designationControl.DesignatingSystem = c3._f34d7_.designating_system;
                        }
                        catch { }
                    };
                    b2 = UpdateParentOrReferenceObject(c);
                };
                // The flag is cleared before CopyMainCompAttribs because that method re-links the
                // component and rebuilds the dialog only while the flag is false.
                _f240_ = false;
                if (((b2) && comboBoxSymbolType.SelectedIndex == 1))
                {
                    CopyMainCompAttribs(c);
                };
            };
        }

        private void comboBoxParentDesignation_Changed(Object sender, System.EventArgs e)
        {
            if (_f240_)
                return;
            GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
            if (c == null)
            {
                this.Close();
                return;
            }
            // The link ID is reset to 0 before updating, so the parent or reference is resolved
            // again from the current text.
            _f14d8_ = 0;
            if (UpdateParentOrReferenceObject(c) && comboBoxSymbolType.SelectedIndex == 1)
            {
                CopyMainCompAttribs(c);
            };
        }

        private void _f1638_(Object sender, System.EventArgs e)
        {
            // used currently to add the checkbox for terminal designation into the attributes table
            try
            {
                if (_f14de_) return;
                foreach (System.Windows.Forms.DataGridViewRow row in dataGridViewUserAttributes.Rows)
                {
                    try
                    {
                        if ((row.Cells[0].Value != null))
                        {
                            var s1 = row.Cells[0].Value.ToString();
                            if ((row.Cells[0].Tag != null) && (row.Cells[0].Tag is string))
                            {
                                s1 = (string)row.Cells[0].Tag;
                                if ((!string.IsNullOrEmpty(s1)) && (s1 == GalriVia.FTConst.DKIDescription))
                                {
                                    row.Cells[2].Value = _f16c9_.Checked;
                                    // If a row tagged with the terminal-designation key already
                                    // exists in either grid, only its checkbox is synced and the
                                    // method returns. This means at most one such row is ever
                                    // added.
                                    return;
                                }
                            };
                        };
                    }
                    catch { }
                }

                foreach (System.Windows.Forms.DataGridViewRow row in dataGridViewCatalogue.Rows)
                {
                    try
                    {
                        if ((row.Cells[0].Value != null))
                        {
                            var s1 = row.Cells[0].Value.ToString();
                            if ((row.Cells[0].Tag != null) && (row.Cells[0].Tag is string))
                            {
                                s1 = (string)row.Cells[0].Tag;
                                if ((!string.IsNullOrEmpty(s1)) && (s1 == GalriVia.FTConst.DKIDescription))
                                {
                                    row.Cells[2].Value = _f16c9_.Checked;
                                    return;
                                }
                            };
                        };
                    }
                    catch { }
                }

                // set the row
                if ((_f16c9_.Checked))
                {
                    try
                    {
                        System.Windows.Forms.DataGridViewCellStyle cellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
                        cellStyle1.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);
                        var s = circ._f2efc_(prj); // report tag--the project relative path
                        System.Windows.Forms.DataGridViewTextBoxCell dataGridViewTextBoxCell1 = new System.Windows.Forms.DataGridViewTextBoxCell();
                        var lheight = 1;
                        var s1 = GalriVia.FTConst.DKIDescription;
                        // getting the right translated attribute
                        s1 = GalriVia.SharedResources._f343d_(s1, s);
                        dataGridViewTextBoxCell1.Style = cellStyle1;
                        // The untranslated key goes in the Tag so later lookups match the key and
                        // not the translated display text.
                        dataGridViewTextBoxCell1.Tag = GalriVia.FTConst.DKIDescription;
                        dataGridViewTextBoxCell1.Value = s1;
                        // value
                        System.Windows.Forms.DataGridViewTextBoxCell dataGridViewTextBoxCell2 = new System.Windows.Forms.DataGridViewTextBoxCell();
                        var r = textBoxDescription.Text;
                        dataGridViewTextBoxCell2.Tag = r;
                        dataGridViewTextBoxCell2.Value = r;
                        // Long values make the row taller: one extra line per 80 characters. A
                        // 200-character value gives 200/80+1 = 3, so the row is three times its
                        // default height. Exactly 80 characters keeps the height at 1.
                        if ((r != null) && (r.Length > 80))
                            lheight = (int)System.Math.Max(lheight, (r.Length / 80) + 1);
                        // 3
                        System.Windows.Forms.DataGridViewCheckBoxCell dataGridViewTextBoxCell3 = new System.Windows.Forms.DataGridViewCheckBoxCell();
                        dataGridViewTextBoxCell3.Value = (Object)true;
                        // 4
                        System.Windows.Forms.DataGridViewTextBoxCell dataGridViewTextBoxCell4 = new System.Windows.Forms.DataGridViewTextBoxCell();
                        dataGridViewTextBoxCell4.Value = "";
                        System.Windows.Forms.DataGridViewRow row = new System.Windows.Forms.DataGridViewRow();
                        row.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                        if (lheight > 1)
                            row.Height = (row.Height * lheight);
                        row.Cells.Add(dataGridViewTextBoxCell1);
                        row.Cells.Add(dataGridViewTextBoxCell2);
                        row.Cells.Add(dataGridViewTextBoxCell3);
                        row.Cells.Add(dataGridViewTextBoxCell4); // comments
                        dataGridViewUserAttributes.Rows.Add(row);

                        // The name cell is locked once the row is part of the grid. The value and
                        // comment cells stay editable.
                        dataGridViewTextBoxCell1.ReadOnly = true;
                    }
                    catch { }
                };
            }
            catch { }
        }

        private void toolStripButtonShowTranslationTable_Click(object sender, EventArgs e)
        {
            _f240_ = true;
            try
            {
                var s = circ._f2efb_(prj);
                GalriVia.SharedResources.LanguageTable aw = GalriVia.SharedResources.GetTranslationTable(circ, prj);
                if (aw != null)
                {
                    FTSearchListCtrl.SearchListDialog scc = new FTSearchListCtrl.SearchListDialog(aw, s,_f14f9_);
                    if (scc.ShowDialog() == DialogResult.OK)
                        if (!string.IsNullOrEmpty(scc.str))
                        {
                            // With an open cell editor, the chosen text replaces the editor text.
                            // Otherwise it is used only when the single selected row is the new
                            // row, and then it starts a new row.
                            if (this.dataGridViewUserAttributes.EditingControl != null)
                                try
                                {
                                    this.dataGridViewUserAttributes.EditingControl.Text = scc.str;
                                }
                                catch { }
                            else
                                if (dataGridViewUserAttributes.SelectedRows != null)
                                    if (dataGridViewUserAttributes.SelectedRows.Count == 1)
                                    {
                                        if (dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                                            _f163c_(scc.str);
                                    };
                        };
                }
                else
                {
                    GalriVia.SharedResources.TranslationIdList aw2 = GalriVia.SharedResources.GetTranslationIdList(circ, prj);
                    if (aw2 != null)
                    {
                        FTSearchListCtrl.SearchListDialog scc = new FTSearchListCtrl.SearchListDialog(aw2,_f14f9_);
                        if (scc.ShowDialog() == DialogResult.OK)
                            if (!string.IsNullOrEmpty(scc.str))
                            {
                                if (this.dataGridViewUserAttributes.EditingControl != null)
                                    try
                                    {
                                        this.dataGridViewUserAttributes.EditingControl.Text = scc.str;
                                    }
                                    catch { }
                                else
                                    if (dataGridViewUserAttributes.SelectedRows != null)
                                    if (dataGridViewUserAttributes.SelectedRows.Count == 1)
                                    {
                                        if (dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                                            _f163c_(scc.str);
                                    };
                            };
                        // The translation list can be edited in the dialog, so a reported change
                        // marks the document as changed.
                        if (scc._f52d2_)
                            _f23f_.SetChangedFlag();
                    };
                };
            }
            catch { }
            _f240_ = false;
        }

        private void comboBoxSymbolType_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            if (_f240_) return;
            try
            {
                // Index 0 is automatic, 1 is primary symbol and 2 is parent object; the other
                // handlers test these same indices.
                if (comboBoxSymbolType.SelectedIndex == 0) // auto
                {
                    groupBoxParentSymbol.Visible = false;
                    designationControl._f9e7_ = null;
                    buttonBrowseParent.Enabled = false;
                    comboBoxParentDesignation.Enabled = false;
                    designationControl.checkBoxSuppressIht.Checked = _f14f6_;
                }
                else
                    if (comboBoxSymbolType.SelectedIndex == 1)
                {
                    groupBoxParentSymbol.Text = GalriVia.SharedResources.TransProg("~PrimarySymbol");
                    groupBoxParentSymbol.Visible = true;
                    designationControl._f9e7_ = "~OptionInheritFromPrimarySymbol";
                    buttonBrowseParent.Enabled = true;
                    comboBoxParentDesignation.Enabled = true;
                    designationControl.checkBoxSuppressIht.Checked = _f14f6_;
                }
                else
                    if (comboBoxSymbolType.SelectedIndex == 2)
                {
                    groupBoxParentSymbol.Text = GalriVia.SharedResources.TransProg("~ParentObject");
                    groupBoxParentSymbol.Visible = true;
                    designationControl._f9e7_ = "~OptionInheritFromParentObject";
                    buttonBrowseParent.Enabled = true;
                    comboBoxParentDesignation.Enabled = true;
                    // The checkbox state is stored before parent-object mode forces it off, unless
                    // _f14f8_ is set. Switching back to auto or primary restores the stored state.
                    _f14f6_ = designationControl.checkBoxSuppressIht.Checked;
                    if (!_f14f8_)
                        designationControl.checkBoxSuppressIht.Checked = false;
                };
                if (comboBoxSymbolType.SelectedIndex == 1)
                {
                    // In primary-symbol mode _f9e1_ is disabled. The other modes enable it again
                    // together with checkBoxDisplayInPartsLists.
                    _f9e1_.Enabled = false;
                }
                else
                {
                    checkBoxDisplayInPartsLists.Enabled = true;
                    _f9e1_.Enabled = true;
                };
                GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                if (c == null)
                {
                    this.Close();
                    return;
                };
                if (UpdateParentOrReferenceObject(c) && comboBoxSymbolType.SelectedIndex == 1)
                {
                    CopyMainCompAttribs(c);
                };
            }
            catch { }
        }

        private void buttonFindParent_Click(Object sender, System.EventArgs e)
        {
            // Pending edits are applied first, so the copy below works on the saved component.
            this.ButtonApply_Click(sender, e);
            try
            {
                GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                if (c == null)
                {
                    this.Close();
                    return;
                };
                if ((_f14d8_ > 0))
                {
                    GalriVia.FTCircuit c2 = circ;
                    GalriVia.FTComponent c3 = circ.FindComponent(_f14d8_);
                    if ((c3 == null) && (prj != null) && (prj.circuit_tree != null))                    
                           c3 = prj.FindComponent(_f14d8_, out c2);
                    if (c3 != null)
                    {
                        _f23f_._f2dc_(c3, circ, c);
                        // The component is looked up again after _f2dc_, and the dialog closes if
                        // it no longer exists.
                        c = circ.FindComponent(this._f23d_);
                        if (c == null)
                        {
                            this.Close();
                            return;
                        };
                        // Attributes are copied only while the component is still linked to that
                        // origin.
                        if (c._f9de_ == c3.ID)
                            c.CopyCatalogDataFrom(c3, false);
                        SetupDialog(false);
                    };
                };
            }
            catch { }
        }

        private void toolStripButtonTextBuffer_Click(object sender, System.EventArgs e)
        {            
            _f240_ = true;
            try
            {
                // last used input
                if (!(sender is System.Windows.Forms.ToolStripMenuItem))
                {
                    // The shared list is sorted in place, ignoring case, so every later use sees
                    // the sorted order.
                    GalriVia.SharedResources.text_buffer.Sort((a, b) => string.Compare(a, b, true));
                    System.Collections.Generic.HashSet<string> f1a4 = new System.Collections.Generic.HashSet<string>();

                    GalriVia.SharedResources.TranslationIdList aw = new GalriVia.SharedResources.TranslationIdList { };

                    List<string> lt = GalriVia.SharedResources.text_buffer;

                    var tl = "~LabelAttributeName"; // default for attribute name
                    if (dataGridViewUserAttributes.CurrentCell != null)
                    {
                        if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 0) // Name column
                        {
                            // In the name column, names already in the grid are collected so they
                            // are not offered again.
                            foreach (System.Windows.Forms.DataGridViewRow row in dataGridViewUserAttributes.Rows)
                                if (row.Cells[0].Value != null)
                                    f1a4.Add(row.Cells[0].Value.ToString());
                        }
                        else
                            if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 1) // Value column
                        {
                            tl = "~LabelAttributeValue";
                            lt = null;
                            if (dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value != null)
                            {
                                if (GalriVia.Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                                {
                                    // The attribute-specific buffer is looked up by the
                                    // lower-cased display name first, then by the lower-cased key
                                    // kept in the cell's Tag.
                                    GalriVia.SharedResources.TextBufferAttribValue.TryGetValue(dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value.ToString().ToLower(), out lt);
                                    if (lt == null)
                                    {
                                        string s = dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Tag as string;
                                        if ((s != null) && (!string.IsNullOrEmpty(s)))
                                            GalriVia.SharedResources.TextBufferAttribValue.TryGetValue(s.ToLower(), out lt);
                                    };
                                }
                                else
                                    lt = GalriVia.SharedResources._f3452_;
                            };
                        }
                        else
                            if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 3) // Comment column
                        {
                            tl = "~LabelComment";
                            lt = null;
                            if (dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value != null)
                            {
                                if (GalriVia.Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                                    GalriVia.SharedResources.TextBufferAttribComment.TryGetValue(dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value.ToString().ToLower(), out lt);
                                else
                                    lt = GalriVia.SharedResources._f3453_;
                            };
                        };
                    };

                    // Only entries not already used as names are offered; for the value and
                    // comment columns the exclusion set stays empty.
                    foreach (string s in lt)
                        if (!f1a4.Contains(s))
                            aw.ids.Add(s);

                    {
                        FTSearchListCtrl.SearchListDialog scc = new FTSearchListCtrl.SearchListDialog(aw,(ManageDataBase.ManageProductDataBase)null,
                            tl);
                        scc.Text = GalriVia.SharedResources.TransProg("~MenuItemTextBuffer");
                        if (scc.ShowDialog() == DialogResult.OK)
                            if (!string.IsNullOrEmpty(scc.str))
                            {
                                if (this.dataGridViewUserAttributes.EditingControl != null)
                                    try
                                    {
                                        this.dataGridViewUserAttributes.EditingControl.Text = scc.str;
                                    }
                                    catch { }
                                else
                                if (dataGridViewUserAttributes.SelectedRows != null)
                                    if (dataGridViewUserAttributes.SelectedRows.Count == 1)
                                    {
                                            if (dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                                                try
                                                {
                                                    _f163c_(scc.str);
                                                }
                                                catch { }
                                        };
                            };
                    };
                    return;
                }
                try
                {
                    // now go through it
                    if (this.dataGridViewUserAttributes.EditingControl != null)
                    {
                        try
                        {
                            // A menu item carries its text as the value and its source list in
                            // Tag. _f3456_ records the choice in that list.
                            System.Windows.Forms.ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
                            this.dataGridViewUserAttributes.EditingControl.Text = tsmi.Text;
                            GalriVia.SharedResources._f3456_((List<string>)tsmi.Tag, tsmi.Text);
                        }
                        catch { }
                    }
                    else
                        if (dataGridViewUserAttributes.SelectedRows != null)
                        if (dataGridViewUserAttributes.SelectedRows.Count == 1)
                        {
                            if (dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                                try
                                {
                                    System.Windows.Forms.ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
                                    _f163c_(tsmi.Text);
                                    GalriVia.SharedResources._f3456_((List<string>)tsmi.Tag, tsmi.Text);
                                }
                                catch { }
                        };
                }
                catch { }
            }
            catch { }
            finally
            {
                _f240_ = false;
            };
        }

        private void _f163c_(string text)
        {
            try
            {
                // Rows.Add(1) returns the index of the added row. The text goes into the name
                // column, and the row becomes the only selection.
                DataGridViewRow row = dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.Rows.Add(1)];
                row.Cells[0].Value = text;
                dataGridViewUserAttributes.ClearSelection();
                row.Selected = true;
            }
            catch { }
        }

        private void checkBoxDoNotUseForLineDesignation_CheckedChanged(Object sender, System.EventArgs e)
        {
            if (_f240_)
                return;
            try
            {
                if (checkBoxDoNotUseForLineDesignation.Checked)
                {
                    // iterate through all connected elements and check if all have the same circuit component, if not pop-up select list
                    if (comboBoxSymbolType.SelectedIndex != 2 || string.IsNullOrEmpty(comboBoxParentDesignation.Text))
                    {
                        GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                        if (c == null)
                        {
                            this.Close();
                            return;
                        };
                        // The neighbour search runs only when _f3a50_ equals 2.
                        if (c._f3a50_ == 2)
                        {
                            System.Collections.Generic.HashSet<FTComponent> s = new System.Collections.Generic.HashSet<FTComponent>();
                            // Neighbours are components joined directly to a connector. Where
                            // there is no direct component link, the ones _f3aab_ finds among the
                            // circuit's components are used instead, excluding this component
                            // itself.
                            foreach (GalriVia.FTConnector conn in c.GetAllConnectors())
                                if (conn.connection != null && conn.connection.component.ClassType == FTObject.ObjectType.Component)
                                    s.Add(conn.connection.component);
                                else
                                {
                                    System.Collections.Generic.List<FTConnector> x = conn._f3aab_(circ.Components);
                                    if (x != null)
                                        foreach (var item in x)
                                        {
                                            if (item.component != c && item.component.ClassType == FTObject.ObjectType.Component)
                                                s.Add(item.component);
                                        };
                                };

                            if (s.Count > 0)
                            {
                                GalriVia.FTComponent existing = null;
                                // first iterate through all still open connectors 
                                try
                                {
                                    // The search first tries the connectors GetMatchingConnectorsInComponentList returns for
                                    // the candidates. A single unique hit is taken directly.
                                    FTConnector[] conns = c.GetMatchingConnectorsInComponentList(s.ToList());
                                    if (conns != null && conns.Length > 0)
                                    {
                                        foreach (var conn in conns)
                                        {
                                            if (s.Contains(conn.component))
                                            {
                                                // A second hit makes the choice ambiguous, so
                                                // existing is reset and the user has to pick from
                                                // the list.
                                                if (existing != null)
                                                {
                                                    existing = null;
                                                    break;
                                                }
                                                else
                                                    existing = conn.component;
                                            }
                                        }
                                    }
                                }
                                catch { }

                                if (existing == null)
                                {
                                    var comps=s.ToArray();

                                    try
                                    {
                                        if (comps.Length > 1)
                                        {
                                            var connectors = c.GetAllConnectors();
                                            if (connectors.Length > 1)
                                            {
                                                // Sorting follows the symbol's orientation. If the
                                                // first two connectors are further apart vertically
                                                // than horizontally, candidates are sorted top to
                                                // bottom, otherwise left to right. For connectors at
                                                // (0,0) and (0,40), dY is 40 and dX is 0, so the
                                                // sort uses Y. The difference is cast to int, so
                                                // origins less than one unit apart compare as equal.
                                                if (Math.Abs(connectors[0].Center.Y - connectors[1].Center.Y) > Math.Abs(connectors[0].Center.X - connectors[1].Center.X))
                                                {
                                                    System.Array.Sort(comps, (a, b) => (int)(a.GraphProps.origin.Y - b.GraphProps.origin.Y));
                                                }
                                                else
                                                    System.Array.Sort(comps, (a, b) => (int)(a.GraphProps.origin.X - b.GraphProps.origin.X));
                                            }
                                        }
                                    }
                                    catch { }

                                    // The flag stays set while the selection dialog is open so
                                    // other handlers do not react. It is cleared again before the
                                    // combo box is changed below, so that change runs the normal
                                    // symbol-type handler.
                                    _f240_ = true;
                                    CompCtrls.SelectMainObjectDlg dlg = new CompCtrls.SelectMainObjectDlg(c.designation, comps);
                                    if (dlg.ShowDialog(this) == DialogResult.OK)
                                        existing = dlg.ChosenObject;
                                    _f240_ = false;
                                };

                                if (existing != null)
                                {
                                    // Index 2 is parent-object mode. Setting it here runs
                                    // comboBoxSymbolType_SelectedIndexChanged before the
                                    // designation text is filled in.
                                    comboBoxSymbolType.SelectedIndex = 2;
                                    comboBoxParentDesignation.Text = existing.designation;
                                };
                            }
                            else
                                MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageParentSymbolRequired"),
                                    "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    };
                };
            }
            catch { }
            finally
            {
                _f240_ = false;
            };
        }

        private void checkBoxInheritFromCircuit_CheckedChanged(Object sender, System.EventArgs e)
        {
            try
            {
                // The list is enabled only when the checkbox is off and there are items. When it
                // is on, the item whose name_id matches the circuit tag is selected, or nothing is
                // selected if none matches.
                comboBoxTranslationDatabase.Enabled = !checkBoxInheritFromCircuit.Checked && comboBoxTranslationDatabase.Items.Count > 0;
                if (checkBoxInheritFromCircuit.Checked && comboBoxTranslationDatabase.Items.Count > 0)
                {
                    var tag = circ._f2efb_(prj);
                    bool b = false;
                    foreach (GalriVia.AdoDb.LanguageDef item in comboBoxTranslationDatabase.Items)
                        if (item.name_id == tag)
                        {
                            comboBoxTranslationDatabase.SelectedItem = item;
                            b = true;
                            break;
                        };
                    if (!b)
                        comboBoxTranslationDatabase.SelectedIndex = -1;
                };
            }
            catch { }
        }

        private void comboBoxTranslationDatabase_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            try
            {
                GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                if (c == null)
                {
                    this.Close();
                    return;
                };
                RenderPreview(c);
            }
            catch { }
        }

        private FS5PropertyControlManual.TableParameter _f1641_(string param, out FS5PropertyControlManual.ParameterTable dpt)
        {
            dpt = null;
            try
            {
                if (_f14f2_ != null)
                {
                    dpt = _f14f2_;
                    // _f14f2_ is asked first and _f4dd_ is the fallback; dpt reports which source
                    // answered. If _f14f2_ is null, the method returns null even when _f4dd_
                    // exists.
                    FS5PropertyControlManual.TableParameter o = _f14f2_.FindParameter(param);
                    if (o == null)
                        if (_f4dd_ != null)
                        {
                            dpt = _f4dd_;
                            return _f4dd_.FindParameter(param);
                        };
                    return o;
                };
            }
            catch { }
            return null;
        }

        private void _f1642_(Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        private void _f3ae_(Object sender, System.EventArgs e)
        {
        }

        private void _f1644_(Object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
        }

        private void _f1645_(Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                if ((combo != null))
                    combo.SelectedIndexChanged -= new EventHandler(_f3ae_);
            }
            catch { }
            // The handler is detached when editing ends, so a stale combo box no longer raises
            // events here.
            combo = null;
        }

        private void _f1646_(Object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
        }

        private void checkBoxShowAllSettings_CheckedChanged(Object sender, System.EventArgs e)
        {
        }

        private void buttonHelp_Click(Object sender, System.EventArgs e)
        {
            var c = circ.FindComponent(this._f23d_);
            if (c == null)
            {
                this.Close();
                return;
            };
            if (tabControlProperties.SelectedTab == tabPageText)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-text");
            else
                if (tabControlProperties.SelectedTab == tabPageCatalogue)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-dki-attribs");
            else
                    if (tabControlProperties.SelectedTab == tabPageUserAttributes)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-user-attribs");
            else
                        if (tabControlProperties.SelectedTab == tabPageDrawing)
            {
                // On the drawing tab, the help topic depends on the object type. Types not listed
                // fall back to the generic drawing-properties topic.
                if (c.ClassType == FTObject.ObjectType._e16a_)
                    GalriVia.SharedResources.OpenHelp(this, "dlg-line");
                else
                        if (c.ClassType == FTObject.ObjectType._e167_)
                    GalriVia.SharedResources.OpenHelp(this, "dlg-rect");
                else
                            if (c.ClassType == FTObject.ObjectType._e169_)
                    GalriVia.SharedResources.OpenHelp(this, "dlg-ellipse");
                else
                                if (c.ClassType == FTObject.ObjectType.Bitmap)
                    GalriVia.SharedResources.OpenHelp(this, "dlg-img");
                else
                                    if (c.ClassType == FTObject.ObjectType._e168_)
                    GalriVia.SharedResources.OpenHelp(this, "dlg-polyline");
                else
                    GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-drawing-props");
            }
            else
                        if (tabControlProperties.SelectedTab == tabPageEventHandlers)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-events");
            else
                            if (tabControlProperties.SelectedTab == tabPageConfigureValve)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-conf-valve");
            else
                                if (tabControlProperties.SelectedTab == tabPageConfigureCylinder)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-conf-cylinder");
            else
                                    if (tabControlProperties.SelectedTab == tabPageTerminals)
                GalriVia.SharedResources.OpenHelp(this, "dialog-terminal-strip-props");
            else
                                        if (tabControlProperties.SelectedTab == tabPageElectricCable)
                GalriVia.SharedResources.OpenHelp(this, "dialog-cable-props");
            else
                                            if (tabControlProperties.SelectedTab == tabPageDesignationDetails)
                GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-identification-details");
            else
                                                if (tabControlProperties.SelectedTab == tabPageRepresentation)
                GalriVia.SharedResources.OpenHelp(this, "dlg-tab-label-representation");
        }

        private void checkBoxScaleAndRotateHatching_CheckedChanged(Object sender, System.EventArgs e)
        {
            var c = circ.FindComponent(this._f23d_);
            if (c == null)
            {
                this.Close();
                return;
            };
            RenderPreview(c);
        }

        private void _f165e_(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void _f165f_(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void _f1660_(Object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            RequestPreview();
        }

        private void buttonReverseSelectedTerminalDirections_Click(Object sender, System.EventArgs e)
        {
            try
            {
                if (dataGridViewTerminals.SelectedRows.Count > 0)
                {
                    GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                    if (c == null)
                    {
                        this.Close();
                        return;
                    };
                    if (c.TerminalStrip != null)
                    {
                        // Terminal changes are bracketed by _f2f44_ and _f2f46_. An undo state is
                        // saved for each terminal's circuit before its direction flag is toggled.
                        circ._f2f44_(false);
                        foreach (System.Windows.Forms.DataGridViewRow row in dataGridViewTerminals.SelectedRows)
                            if (row.Tag != null && !row.IsNewRow)
                            {
                                // Row tags must hold a boxed long terminal ID; any other type
                                // throws, and the surrounding catch stops the whole operation.
                                long terminalId = (long)row.Tag;
                                GalriVia.FTCircuit c2 = circ;
                                GalriVia.FTComponent c3 = circ.FindComponent(terminalId);
                                if ((c3 == null) && (prj != null))
                                    c3 = prj.FindComponent(terminalId, out c2);
                                if (c3 != null)
                                    if (c3.ClassType == FTObject.ObjectType._e165_)
                                        if (c3._e165_ != null)
                                        {
                                            SaveChangedAndUndo(changedCircuits, _f663_, undoActions, c2, null);
                                            // This is a toggle, so running it twice on the same
                                            // terminals restores the original directions.
                                            c3._e165_._f28fd_ = !c3._e165_._f28fd_;
                                        };
                            };
                        circ._f2f46_();
                        // After the toggles, the dialog applies its edits, calls UpdateAutomaticData on the
                        // project and reloads its controls.
                        ButtonApply_Click(sender, e);
                        _f23f_.UpdateAutomaticData(prj);
                        SetupDialog(false);
                    };
                };
            }
            catch { }
        }

        private void buttonReverseTerminalDirection_Click(Object sender, System.EventArgs e)
        {
            try
            {
                GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
                if (c == null)
                {
                    this.Close();
                    return;
                };
                if (c.TerminalStrip != null)
                {
                    circ._f2f44_(false);
                    // Only terminals with a positive _fd4a_ are linked to a component, so the
                    // others are skipped.
                    foreach (GalriVia.FTComponent.TerminalStripInfo.TerminalEntry terminal in c.TerminalStrip.terminals)
                        if (terminal._fd4a_ > 0)
                        {
                            GalriVia.FTCircuit c2 = circ;
                            GalriVia.FTComponent c3 = circ.FindComponent(terminal._fd4a_);
                            if ((c3 == null) && (prj != null))                            
                                    c3 = prj.FindComponent(terminal._fd4a_, out c2);                            
                            if (c3 != null)
                                if (c3.ClassType == FTObject.ObjectType._e165_)
                                    if (c3._e165_ != null)
                                    {
                                        SaveChangedAndUndo(changedCircuits, _f663_, undoActions, c2, null);
                                        c3._e165_._f28fd_ = !c3._e165_._f28fd_;
                                    };
                        };
                    circ._f2f46_();
                    ButtonApply_Click(sender, e);
                    _f23f_.UpdateAutomaticData(prj);
                    SetupDialog(false);
                }
            }
            catch { }
        }

        private void _f1661_(Object sender, CancelEventArgs e)
        {
            // The default help request is cancelled and replaced by the context help of the
            // selected tab.
            e.Cancel = true;
            buttonHelp_Click(sender, new System.EventArgs());
        }

        private void radioButtonFillMode_CheckedChanged(Object sender, System.EventArgs e)
        {
            GalriVia.FTComponent c = circ.FindComponent(this._f23d_);
            if (c == null)
            {
                this.Close();
                return;
            };
            RenderPreview(c);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
