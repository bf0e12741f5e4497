using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalriVia;

namespace FluidTools
{
    public partial class DrawingView : System.Windows.Forms.Form
    {
        #region Menu

        private void _f114e_(object sender, System.EventArgs e)
        {
            try
            {
                string _s1 = _fdac_._f2efc_(ParentWnd._f1456_(_fdac_));    // schema
                string _s3 = SharedResources.TransProg(FTConst.DKISupplier);  // Product name
                string _s4 = SharedResources._f343d_(FTConst.DKISupplier, _s1, false); // schema name
                string pn = (string)((ToolStripMenuItem)sender).Tag;
                System.Data.DataSet _pds = new System.Data.DataSet();
                _pds.ReadXml(pn, System.Data.XmlReadMode.Auto);
                System.Data.DataTable _ds5 = _pds.Tables["~Products"];

                bool _b6 = false;   // flag showed duplicated-part-numbers-warning
                FTProject _pd1c = null;
                string _s7 = Path.ChangeExtension(pn, ".lib");
                // Everything below works on a deep clone, so sym_name and attribute changes do not
                // reach the open document.
                FTCircuit _fcd0 = new FTCircuit(ParentWnd._f132f_, _fdac_.Clone(true, true, true));  // clone, to avoid changes on document
                _fcd0.PropagateGroupSelection();    // unselect all, to put parent components to sub-circuits
                FTCircuit.ComponentList<FTComponent> _l8 = _fcd0._f331a_();
                List<FTCircuit> _lc9 = new List<FTCircuit>(_l8.Count);

                foreach (FTComponent _c in _l8)
                {
                    FTComponent _c0 = _c;

                    // add sub-circuits to the library
                    if (_c.GraphProps.text_box == null)
                    {
                        if (_c.is_named_root_obj)
                        {
                            foreach (FTComponent _ce in _c._f39a1_)
                            {
                                if (_ce.attached_object == null && !_ce.is_named_root_obj && !_ce.is_move_packed)
                                {
                                    // A second qualifying sub-component resets _c0 to the parent
                                    // and stops the search. A nested component stands in for the
                                    // parent only when it is the single one that has no attached_object
                                    // and neither flag set.
                                    if ((object)_c0 != (object)_c)
                                    {
                                        _c0 = _c;
                                        break;
                                    }
                                    _c0 = _ce;
                                }
                            }
                            // Reached when the parent keeps its own data, meaning no qualifying
                            // sub-component or more than one was found.
                            if ((object)_c0 == (object)_c)
                                _c._f3993_ = true;
                        }

                        {
                            bool _bp1 = true;

                            if (!string.IsNullOrEmpty(_c0.DKI.sym_name))
                            {
                                string _s2 = _c0.DKI.sym_name;

                                _pd1c = ParentWnd.libraryWindow.SelectLibraryByFileName(_s7);
                                if (_pd1c == null) _pd1c = ParentWnd.libraryWindow.AddLibraryTab(_s7);

                                // A symbol with this name already exists in the library; it is
                                // replaced only when the user confirms.
                                if (_pd1c != null && _pd1c._f2e71_(_s2, false))
                                {
                                    if (MessageBox.Show(
                                        SharedResources.TransProg("~QuestionDataBaseOverrideSymbolName").Replace("#SymbolName#", _s2),
                                        "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning
                                        ) == DialogResult.Yes)
                                    {
                                        _pd1c.RemoveCircuitFromTree(_pd1c.circuit_tree._f4363_(_s2));
                                    }
                                    else
                                    {
                                        // A declined overwrite skips only the library export of
                                        // this component; its database row is still written below.
                                        _bp1 = false;
                                    }
                                }
                            }
                            if (_bp1)
                            {
                                // Looked up again because the library may have been opened or
                                // created since the first lookup, or sym_name was empty and no
                                // lookup was made.
                                _pd1c = ParentWnd.libraryWindow.SelectLibraryByFileName(_s7);
                                if (_pd1c == null)
                                    _pd1c = ParentWnd.libraryWindow.AddLibraryTab(_s7);
                                if (_pd1c == null)
                                {
                                    _pd1c = new FTProject(_s7);
                                    if (_pd1c != null)
                                    {
                                        _pd1c.circuit_tree = new FTTreeNode(null);
                                        _pd1c.circuit_tree.text = Path.GetFileNameWithoutExtension(_s7);
                                        _pd1c._f1e63_ = true;   // new
                                        XMLInOut _fl1 = new XMLInOut(ParentWnd._f132f_)
                                        {
                                            creator_app = "FluidDraw Professional",
                                            creator_version = ParentWnd._f1a2e_
                                        };
                                        // The new library is saved to disk first and then opened
                                        // through the database, so that _pd1c refers to the
                                        // instance the database manages.
                                        if (!_fl1.WriteProjectFile(_s7, _pd1c, ParentWnd._f1aa9_._f2320_, null))
                                        {
                                            MessageBox.Show(_s7 + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                        else
                                            _pd1c = ParentWnd.libraryWindow.AddLibraryTab(_s7);
                                    }
                                }

                                if (_pd1c != null)
                                {
                                    // A component without a symbol name is stored under its ID,
                                    // and that name is also written to the database row.
                                    if (string.IsNullOrEmpty(_c0.DKI.sym_name))
                                        _c0.DKI.sym_name = _c0.ID.ToString();

                                    FTCircuit _clc = new FTCircuit(ParentWnd._f132f_);
                                    _clc.file_name = _c0.DKI.sym_name;   // name in library = sym_name

                                    // The parent is added after its sub-components.
                                    _clc.Components.AddRange(_c._f39a1_);
                                    _clc.Components.Add(_c);

                                    FTCircuit.ComponentList<FTComponent> _l9 = new FTCircuit.ComponentList<FTComponent>();

                                    foreach (FTComponent _c1 in _clc.Components)
                                    {
                                        foreach (FTConnector _c2 in _c1.GetAllConnectors())
                                        {
                                            if (_c2._f3a9a_ != null && !_l9.Contains(_c2._f3a9a_) && !_clc.Components.Contains(_c2._f3a9a_))
                                            {
                                                _l9.Add(_c2._f3a9a_);    // don't forget the parents
                                            }
                                        }
                                    }
                                    if (_l9.Count > 0)          // don't forget the pins of the parents
                                    {
                                        _clc.Components.AddRange(_l9);
                                    }

                                    if (_c._f34ef_ != null)
                                    {
                                        _clc.Components.Add(_c._f34ef_);  // inner text-box
                                    }

                                    // _f2fb7_ may return null, and such a circuit is left out of
                                    // the export.
                                    _clc.Components = _clc._f2fb7_(false, false, true); // reduce, to minimice the file-size
                                    if (_clc.Components != null)
                                    {
                                        _lc9.Add(_clc);
                                    }
                                }
                            }
                        }
                    }

                    // data base for makro values
                    if (_c0.DKI.part_nr != null && _c0.DKI.part_nr.Length > 0 && !_ds5.Columns.Contains(FTConst.DKIPartNumber))
                    {
                        _ds5.Columns.Add(FTConst.DKIPartNumber);
                    }

                    if (_c0.DKI.sym_name != null && _c0.DKI.sym_name.Length > 0 && !_ds5.Columns.Contains(FTConst.DKISymbolName))
                    {
                        _ds5.Columns.Add(FTConst.DKISymbolName);
                    }

                    {
                        // The product name is taken from the first attribute that exists, in
                        // order: schema name, translated product name, then the constant name. It
                        // falls back to an empty string, so the SetAttribute below always writes a
                        // non-null value.
                        string _s = _c0.GetAttributeValue(_s4);
                        if (_s == null)
                            _s = _c0.GetAttributeValue(_s3);
                        if (_s == null)
                            _s = _c0.GetAttributeValue(FTConst.DKISupplier);
                        if (_s == null)
                            _s = "";

                        _c0.SetAttribute(FTConst.DKISupplier, _s, "");

                        if ((_c0.ClassType == FTObject.ObjectType.Bitmap ||
                            _c0.ClassType == FTObject.ObjectType._e169_ ||
                            _c0.ClassType == FTObject.ObjectType._e16a_ ||
                            _c0.ClassType == FTObject.ObjectType._e168_ ||
                            _c0.ClassType == FTObject.ObjectType._e167_ ||
                            _c0.ClassType == FTObject.ObjectType.Component ||
                            _c0.ClassType == FTObject.ObjectType._e166_ ||
                            _c0.ClassType == FTObject.ObjectType.Text))
                        {
                            foreach (FTComponent.ComponentAttribute _c2 in _c0.AllAttributes)
                            {
                                if (_c2.id != null)
                                {
                                    if (!_ds5.Columns.Contains(_c2.id))
                                    {
                                        _ds5.Columns.Add(_c2.id);
                                    }
                                }
                                else if (!_ds5.Columns.Contains(_c2.name) && _c2.name != _s4 && _c2.name != _s3)
                                {
                                    _ds5.Columns.Add(_c2.name);
                                }
                            }
                        }

                        {   // We need a row for each component, if 2 they will be each other's duplicate
                            List<object> _l6 = new List<object>();

                            foreach (System.Data.DataColumn _c2 in _ds5.Columns)
                            {
                                string attributeName = _c2.ToString();

                                if (attributeName == FTConst.DKIPartNumber)
                                {
                                    string _sp = _c0.DKI.part_nr;
                                    if (_sp == null || _sp.Length < 1)
                                        _sp = "?";
                                    int _i1 = 1;
                                    // Product name plus part number form the row key; on a
                                    // collision the part number gets a numeric suffix, e.g. part
                                    // "A1" becomes "A1_2", then "A1_3", until the pair is unique.
                                    // The warning is shown at most once per export, no matter how
                                    // many collisions follow.
                                    while (_ds5.Rows.Contains(new object[] { _s, _sp }))
                                    {
                                        if (!_b6)
                                        {
                                            _b6 = true;
                                            MessageBox.Show(SharedResources.TransProg("~MessageDataBaseWarningDuplicatedPartNumbers").Replace("#PartNumber#", _sp), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                        }
                                        _i1++;
                                        _sp = _c0.DKI.part_nr + "_" + _i1.ToString();
                                    }
                                    _l6.Add(_sp);
                                }
                                else if (attributeName == FTConst.DKISymbolName)
                                {
                                    string _sn = _c0.DKI.sym_name;
                                    if (_sn == null)
                                        _sn = "";
                                    _l6.Add(_sn);
                                }
                                else
                                {
                                    string _sv = "";

                                    foreach (FTComponent.ComponentAttribute _c3 in _c0.AllAttributes)
                                    {
                                        if (_c3.value != null)
                                        {
                                            if (attributeName == FTConst.DKISupplier && _c3.name == FTConst.DKISupplier)
                                            {
                                                _sv = _c3.value;
                                                System.Data.DataTable dt = _pds.Tables[FTConst.DKISupplier];
                                                // Each supplier value is added to the supplier table
                                                // once; a value already present is only used for the
                                                // cell.
                                                if (dt.Rows.Contains(_c3.value))
                                                    break;
                                                object[] _o4 = new object[dt.Columns.Count];
                                                // Only the SupplierName column is filled; the other
                                                // cells of the new supplier row stay null.
                                                _o4[dt.Columns[FTConst.SupplierName].Ordinal] = _c3.value;
                                                dt.Rows.Add(_o4);
                                                break;
                                            }
                                            if (attributeName == _c3.id)        // for products the ~ColName = id = ~PID
                                            {
                                                _sv = _c3.value;
                                                break;
                                            }
                                            if (attributeName == _c3.name)
                                            {
                                                _sv = _c3.value;
                                                break;
                                            }
                                        }
                                    }
                                    // Columns of any other type get an empty value, so _l6 keeps
                                    // one entry per column.
                                    if (_c2.DataType == typeof(string))
                                    {
                                        _l6.Add(_sv);
                                    }
                                    else if (_c2.DataType == typeof(double))
                                    {
                                        double _d = 0;
                                        // Unparsable or empty text leaves the default 0, because
                                        // TryParse sets its out value to 0 on failure.
                                        double.TryParse(_sv, out _d);
                                        _l6.Add(_d);
                                    }
                                    else if (_c2.DataType == typeof(int))
                                    {
                                        int _x = 0;
                                        int.TryParse(_sv, out _x);
                                        _l6.Add(_x);
                                    }
                                    else
                                    {
                                        _l6.Add(DBNull.Value);
                                    }
                                }
                            }
                            // A row is added for every component, so two components with the same
                            // data produce duplicate rows apart from the part number suffix.
                            _ds5.Rows.Add(_l6.ToArray());

                            // The file is rewritten after every component, with the schema
                            // included so that the column types survive the next ReadXml.
                            _pds.WriteXml(pn, System.Data.XmlWriteMode.WriteSchema);
                        }
                    }

                }

                if (_pd1c != null)
                {
                    // Symbols are inserted only when the last library used is the one that GetSelectedLibrary
                    // returns. Every component writes to the same .lib, so _pd1c from the final
                    // iteration stands for all of them.
                    if (_pd1c.circuit_tree != null && _lc9.Count > 0 && (object)_pd1c == (object)ParentWnd.libraryWindow.GetSelectedLibrary())
                    {
                        ParentWnd.libraryWindow.AddObjectListCircuits(_lc9, _pd1c.circuit_tree);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion

        #region Moving object

        private void MoveObjects(double dx, double dy)
        {
            if (_fdac_ != null)
            {
                // Must come before the selection queries below, which collect components through
                // the unselected state.
                _fdac_.PropagateGroupSelection();   // unselect all, to get components easily

                FTCircuit.ComponentList<FTComponent> _c1 = _fdac_.GetSelectedTopLevelComponents();

                List<FTLine> line = _fdac_.GetSelectedLines(-1); // get all selected lines, not only within visible layers

                if ((_c1.Count > 0 || line.Count > 0))
                {
                    // _f2fb2_ runs once per drag; _fe56_ keeps later steps of the same move from
                    // repeating it.
                    if (!_fe56_)
                    {
                        _fdac_._f2fb2_();
                        _fe56_ = true;
                    }
                    _fdac_.ResetAllCompPositions();

                    FTCircuit.ComponentList<FTComponent> _cu = _fdac_.GetSelectedComponents();
                    FTCircuit.ComponentList<FTComponent> _cu2 = _fdac_._f3317_(-1);

                    double _dx = dx, _dy = dy;
                    SegmentD[] _p;
                    SegmentD[] _p2;
                    bool _b = false;

                    // Snapping works on copies _dx/_dy, so the requested dx/dy stay available for
                    // the grid-only retry.
                    if (_cu.Count > 0)
                    {
                        // dx, dy may be changed by _f2f9d_, -> they would have the same changes as the second _f2f9d_ call
                        _febd_(false);

                        _b = _fdac_._f2f9d_(_cu2, ref _dx, ref _dy, out _p, out _p2, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_, ParentWnd._f1aa9_._f2309_ & ~FTCircuit.SnapMode.Grid, _fdd4_);

                        // When snapping to objects fails, grid snapping is tried alone, starting
                        // again from the unsnapped offset.
                        if (!_b && (ParentWnd._f1aa9_._f2309_ & FTCircuit.SnapMode.Grid) != 0)
                        {
                            // try snap to grid only
                            _dx = dx; _dy = dy;

                            _b = _fdac_._f2f9d_(_cu2, ref _dx, ref _dy, out _p, out _p2, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_, FTCircuit.SnapMode.Grid, _fdd4_);
                        }

                        if (_b)
                        {
                            if (FTCompare._f4083_(_dx))
                                _dx = 0;
                            if (FTCompare._f4083_(_dy))
                                _dy = 0;

                            // The snapped offset is accepted only when it has the same sign as the
                            // request and is less than twice it, e.g. dx=3 accepts 0 < _dx < 6. A
                            // snap that would reverse or overshoot the step is ignored.
                            if (dx > 0 && _dx > 0 && _dx < 2 * dx)
                                dx = _dx;
                            else if (dx < 0 && _dx < 0 && _dx > 2 * dx)
                                dx = _dx;

                            if (dy > 0 && _dy > 0 && _dy < 2 * dy)
                                dy = _dy;
                            else if (dy < 0 && _dy < 0 && _dy > 2 * dy)
                                dy = _dy;

                            // Horizontal guide lines are kept only when the vertical snap was
                            // taken, that is when dy now equals the snapped value.
                            if (_p != null && FTCompare._f3bf1_(dy, _dy))
                            {
                                foreach (SegmentD _f in _p)
                                {
                                    RectangleD _r1 = new RectangleD(_f.p1, _f.p2);
                                    _r1.Inflate(1, 1);
                                    _fdbd_.Add(new SegmentD(_f.p1, _f.p2));
                                }
                            }

                            if (_p2 != null && FTCompare._f3bf1_(dx, _dx))
                            {
                                foreach (SegmentD _f in _p2)
                                {
                                    RectangleD _r1 = new RectangleD(_f.p1, _f.p2);
                                    _r1.Inflate(1, 1);
                                    _fdbe_.Add(new SegmentD(_f.p1, _f.p2));
                                }
                            }
                        }
                    }

                    if (line.Count > 0)
                    {
                        double _o1 = dx, _o2 = dy;

                        FTLine _t1 = line[0];

                        // last selected point
                        int _p1 = _t1.GraphProps._f19bf_;
                        // An index of 0 or one past the end has no previous point; it is stored as
                        // -1 so that no segment is dragged.
                        if (_p1 <= 0 || _p1 >= _t1.GraphProps.point.Count)
                            _t1.GraphProps._f19bf_ = _p1 = -1;

                        if (_p1 > 0)
                        {
                            PointD _p3 = _t1._f354c_(_p1 - 1);
                            PointD _p4 = _t1._f354c_(_p1);

                            _febd_(false);

                            SegmentD[] _p6, _p5;
                            bool _b2 = _fdac_._f2f9d_(new SegmentD(_p3, _p4), ref _o1, ref _o2, out _p6, out _p5, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_, ParentWnd._f1aa9_._f2309_ & ~FTCircuit.SnapMode.Grid);

                            if (!_b2 && (ParentWnd._f1aa9_._f2309_ & FTCircuit.SnapMode.Grid) != 0)
                            {
                                // try snap to grid only
                                _o1 = dx; _o2 = dy;

                                _b2 = _fdac_._f2f9d_(new SegmentD(_p3, _p4), ref _o1, ref _o2, out _p6, out _p5, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_, FTCircuit.SnapMode.Grid);
                            }

                            if (_b2)
                            {
                                if (FTCompare._f4083_(_o1))
                                    _o1 = 0;
                                if (FTCompare._f4083_(_o2))
                                    _o2 = 0;

                                if (dx > 0 && _o1 > 0 && _o1 < 2 * dx)
                                    dx = _o1;
                                else if (dx < 0 && _o1 < 0 && _o1 > 2 * dx)
                                    dx = _o1;

                                if (dy > 0 && _o2 > 0 && _o2 < 2 * dy)
                                    dy = _o2;
                                else if (dy < 0 && _o2 < 0 && _o2 > 2 * dy)
                                    dy = _o2;

                                if (_p6 != null && FTCompare._f3bf1_(dy, _o2))
                                {
                                    foreach (SegmentD _f in _p6)
                                    {
                                        RectangleD _r1 = new RectangleD(_f.p1, _f.p2);
                                        _r1.Inflate(1, 1);
                                        _fdbd_.Add(new SegmentD(_f.p1, _f.p2));
                                    }
                                }

                                if (_p5 != null && FTCompare._f3bf1_(dx, _o1))
                                {
                                    foreach (SegmentD _f in _p5)
                                    {
                                        RectangleD _r1 = new RectangleD(_f.p1, _f.p2);
                                        _r1.Inflate(1, 1);
                                        _fdbe_.Add(new SegmentD(_f.p1, _f.p2));
                                    }
                                }
                            }
                        }
                    }

                    SelectLineSegment(_c1);

                    foreach (FTComponent _c2 in _c1)
                    {
                        _c2.GraphProps.MoveOrigin(dx, dy);
                    }
                    foreach (FTLine _r in line)
                    {
                        // A line whose two ends both sit on selected components moves with them
                        // and is not bent here.
                        if (_r.connector == null || _r.connector.connection == null || _r.connector.component == null || _r.connector.connection.component == null || _r.connector.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected || _r.connector.connection.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            int p1 = _r.GraphProps._f19bf_;
                            if (p1 <= 0 || p1 >= _r.GraphProps.point.Count)
                                _r.GraphProps._f19bf_ = p1 = -1;

                            if (p1 > 0)
                            {
                                PointD _p1 = _r.GraphProps.point[p1 - 1], _pCenter = _r.GraphProps.point[p1];

                                // Only the axis across the segment moves. A horizontal segment
                                // (equal Y) gets dy only, a vertical one (equal X) gets dx only.
                                bool _yaxis = FTCompare._f3bf1_(_p1.Y, _pCenter.Y);
                                bool _xaxis = FTCompare._f3bf1_(_p1.X, _pCenter.X);

                                double _dx1 = _yaxis ? 0 : dx;
                                double _dy1 = _xaxis ? 0 : dy;

                                _r.GraphProps.point[p1 - 1] = new PointD(_p1.X + _dx1, _p1.Y + _dy1);
                                _r.GraphProps.point[p1] = new PointD(_pCenter.X + _dx1, _pCenter.Y + _dy1);

                                // Dragging the last segment would pull the end off its pin, so the
                                // previous end point from points_before_move is appended to keep the
                                // connection.
                                if (p1 == _r.GraphProps.point.Count - 1)
                                {
                                    _r.GraphProps.point.Add(_r.GraphProps.points_before_move[_r.GraphProps.points_before_move.Length - 1]);   // copy last point
                                }
                                // Dragging the first segment detaches it from its start, so a new
                                // start point is inserted and the selected index moves by one to
                                // keep pointing at the same point.
                                if (p1 == 1)
                                {
                                    _r.GraphProps._f19bf_++;
                                    _r.GraphProps.point.Insert(0, _p1);        // create a new start point (no pin)
                                }
                            }
                        }
                    }
                    // Fetched again after moving, because the component positions have changed.
                    _c1 = _fdac_.GetSelectedComponents();
                    foreach (FTComponent _c3 in _c1)
                    {
                        _fdac_.StretchConnectionLines(null, ParentWnd._f1c9f_, _c3);
                    }

                    InvalidateAllViews(false);
                }
            }
        }
        #endregion

        #region Designation

        private string _f115f_(string refTag, string refID, string refSeq, FTComponent.DetailedDesignation p, string ID, bool rtl, out int num)
        {
            try
            {
                string _s = p._f39ce_ ? p._f39c9_ : ID;
                Match _m = null;
                // With RightToLeft the lazy pre group leaves the digits to num. For example "K12"
                // gives pre "K" and num "12"; with rtl, "12K" gives num "12" and pre "K".
                if (rtl)
                    _m = System.Text.RegularExpressions.Regex.Match(_s, "^(?<num>[\\d]*)(?<pre>.*?)$", System.Text.RegularExpressions.RegexOptions.RightToLeft);
                else
                    _m = System.Text.RegularExpressions.Regex.Match(_s, "^(?<pre>.*?)(?<num>[\\d]*)$", System.Text.RegularExpressions.RegexOptions.RightToLeft);

                if (_m != null && _m.Groups.Count == 3)
                {
                    string _pre = _m.Groups["pre"].ToString();

                    if (!string.IsNullOrEmpty(_pre))
                    {
                        // Leading '?' placeholders are not part of the prefix. A prefix made only
                        // of '?' or a missing number yields "" and num 0.
                        _pre = _pre.TrimStart('?');
                        if (_pre.Length > 0)
                        {
                            string _id = _m.Groups["num"].ToString();
                            if (!string.IsNullOrEmpty(_id) && Int32.TryParse(_id, out num))
                            {
                                // num holds the parsed trailing or leading number only on this
                                // path.
                                return _f1161_(refTag, refID, refSeq, p, _pre);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            num = 0;
            return "";
        }

        private string _f1161_(string refTag, string refID, string refSeq, FTComponent.DetailedDesignation p, string prefix)
        {
            try
            {
                string refAu = "";
                string refTa = "";
                string crossrefer = "";

                if (p._f39ce_)
                {
                    refAu = p._f39cb_ ? refTag : p._f1292_;
                    refTa = p._f39cd_ ? refID : p._f1294_;
                    crossrefer = p._f39cc_ ? refSeq : p._f1293_;
                }

                // Fields are separated by tabs; when _f39ce_ is off the three references stay
                // empty, giving "\t\t\tprefix".
                string _s = refAu + "\t" + refTa + "\t" + crossrefer + "\t" + prefix;

                // The leading text is added only when it is enabled, _f14d8_ is positive and the
                // text is not empty.
                if (p._f39ce_ && p._f14d8_ > 0 && !string.IsNullOrEmpty(p._f9f9_))
                {
                    _s = p._f9f9_ + _s;
                }

                return _s;
            }
            catch
            {
            }
            // On an exception the same tab layout is returned with empty references.
            return "\t\t\t" + prefix;
        }
        #endregion
    }
}
