/*
 * Helpers that move the form's state into the component. The layer visibility follows the symbol
 * variant chooser, parameter rows are built for dataGridViewParameters, and the curve points from
 * the force and voltage profile editors become brace-delimited lists. The two profile helpers trim
 * the curve the same way: they make it start at X 0, convert each point to model units and drop
 * points whose X is too close to the previous one. The result is stored with SetParameterValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using FS5PropertyControlManual;
using System.Linq;
using DevExpress;

namespace FluidTools
{
    public partial class CompProps : System.Windows.Forms.Form
    {
        #region Methods

        /// <summary>
        /// For each variant category, the chooser's index selects an option, and its id is recorded
        /// as the chosen one. Its layer lists, separated by commas or semicolons and matched to
        /// layer names exactly, then switch layers on or off. Any exception is swallowed, which
        /// leaves the steps already done in place.
        /// </summary>
        private void SetupSymbolVariantPage(FTComponent c)
        {
            try
            {
                // set layer visibilities
                if (TabPageSymbolVariants != null && symbolVariantChooser != null)
                {
                    if ((c.GraphProps.symbolVariantCategories != null) && (c.GraphProps.symbolVariantCategories.Length > 0))
                    {
                        for (int k = 0; k < c.GraphProps.symbolVariantCategories.Length; k++)
                        {
                            int idx = symbolVariantChooser.GetIndex(k);
                            c.GraphProps.symbolVariantCategories[k].choosedVariantId = c.GraphProps.symbolVariantCategories[k].options[idx].id;

                            if (c.GraphProps.symbolVariantCategories[k].options[idx].layers_to_make_visible != null)
                            {
                                var layers_to_make_visible = c.GraphProps.symbolVariantCategories[k].options[idx].layers_to_make_visible.Split(",;".ToCharArray());
                                // make all invisible first if exclusive selection
                                if (c.GraphProps.symbolVariantCategories[k].options[idx].choose_exclusive)
                                {
                                    foreach (FTComponent.ComponentGraphics.FTComponentLayer l in c.GraphProps.Layers)
                                    {
                                        l.visible = false;
                                        if (l.FTConnectors != null)
                                            foreach (var conn in l.FTConnectors)
                                            {
                                                conn.FTConnection_Dispose();
                                                conn.GraphProps.visible = l.visible;
                                            }
                                    }
                                }
                                // make the listed layers visible
                                foreach (FTComponent.ComponentGraphics.FTComponentLayer l in c.GraphProps.Layers)
                                {
                                    foreach (var ls in layers_to_make_visible)
                                    {
                                        if (l.name == ls)
                                        {
                                            l.visible = true;
                                            if (l.FTConnectors != null)
                                                foreach (var conn in l.FTConnectors)
                                                {
                                                    conn.GraphProps.visible = l.visible;
                                                }
                                            break;
                                        }
                                    }
                                }
                            }
                            if (c.GraphProps.symbolVariantCategories[k].options[idx].layers_to_make_invisible != null)
                            {
                                var layers_to_make_invisible = c.GraphProps.symbolVariantCategories[k].options[idx].layers_to_make_invisible.Split(",;".ToCharArray());
                                // make the listed layers invisible
                                foreach (FTComponent.ComponentGraphics.FTComponentLayer l in c.GraphProps.Layers)
                                {
                                    foreach (var ls in layers_to_make_invisible)
                                    {
                                        if (l.name == ls)
                                        {
                                            l.visible = false;
                                            if (l.FTConnectors != null)
                                                foreach (var conn in l.FTConnectors)
                                                {
                                                    conn.FTConnection_Dispose();
                                                    conn.GraphProps.visible = l.visible;
                                                }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // show only the selected one of the layers starting with VARIANT0_
                        int idx = symbolVariantChooser.GetIndex(0);
                        int cur = 0;
                        foreach (FTComponent.ComponentGraphics.FTComponentLayer l in c.GraphProps.Layers)
                        {
                            if (l.name.StartsWith("VARIANT0_"))
                            {
                                l.visible = (cur == idx);
                                cur++;
                            }
                        }
                    }
                }
            }
            catch { } 
        }

        /// <summary>
        /// Builds one row of description, value, check flag and read-only marker. The row is added
        /// to dataGridViewParameters, and the column check reads the same grid.
        /// </summary>
        void AddNewRow(bool _isReadOnly, bool _isLocked, bool _isEditable, GalriVia.FTKB.FTLibraryEntry.FTKBParameter param, string _desc)
        {
            DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
            cell1.Value = _desc;

            DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
            cell2.Value = param.ValueAsString();

            DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
            // The check cell is always created as true.
            cell3.Value = true;

            DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
            // The marker always starts with READ_ONLY, and the suffixes follow in a fixed order:
            // component type, then configuration, then user.
            string pf = FTConst.READ_ONLY;
            if (_isReadOnly)
                pf += FTConst.READ_ONLY_BY_COMPONENTTYPE;
            if (_isLocked)
                pf += FTConst.READ_ONLY_BY_CONFIG;
            if (_isEditable)
                pf += FTConst.READ_BY_USER;
            cell4.Value = pf;

            DataGridViewRow row = new DataGridViewRow();
            row.Cells.Add(cell1);
            row.Cells.Add(cell2);
            // The check and marker cells are added only when the grid has more than two columns,
            // so a two-column grid gets a two-cell row.
            if (dataGridViewParameters.ColumnCount > row.Cells.Count)
            {
                row.Cells.Add(cell3);
                row.Cells.Add(cell4);
            }
            dataGridViewParameters.Rows.Add(row);
        }

        /// <summary>
        /// Writes the force curve as "{x1,y1,x2,y2,...}" into param_name. The curve is clamped to
        /// start at X 0 and extended to maxX using the edge Y values. For example, the axis points
        /// (5,100),(20,200) with maxX 30 become (0,100),(5,100),(20,200),(30,200) before unit
        /// conversion. With no points the text is "{0, 0}".
        /// </summary>
        private void SetForceProfile(FTComponent c, string param_name, GalriVia.Canvas.FS5GanttChartControl canvasProvider)
        {
            string txt = "{";
            try
            {
                Canvas.BearPoint[] pts = canvasProvider.GetBearPoints();
                if (pts != null && pts.Length > 0)
                {
                    List<Canvas.BearPoint> points = new List<Canvas.BearPoint>(pts);
                    string xunit = _forceProfileEditor.DisplacementAxis.Parameter.unit.GetUnitString();
                    string yunit = _forceProfileEditor.ForceAxis.Parameter.unit.GetUnitString();
                    if (points[0].X < 0)
                    {
                        points[0].X = 0.0;
                    }
                    if (points[0].X > 0)
                    {
                        points.Insert(0, new Canvas.BearPoint(0.0, Convert.ToDouble(points[0].Y)));
                    }
                    int last_idx = points.Count-1;
                    if (points[last_idx].X < canvasProvider.maxX)
                    {
                        points.Add(new Canvas.BearPoint(canvasProvider.maxX, points[last_idx].Y));
                    }

                    // Starting at -1000 keeps the first point. A later point within 0.00001 of the
                    // previous kept X is dropped, so the X values never repeat.
                    double last_x = -1000.0;
                    foreach (Canvas.BearPoint p in points)
                    {
                        double px = FTConvert.ConvertLength(p.X, FTConvert.GetFTUnitLength(xunit));
                        if (Math.Abs(last_x - px) < 0.00001)
                        {
                            // point obolete, displacement values too close
                            continue;
                        }
                        last_x = px;
                        double py = FTConvert.ConvertForce(p.Y, FTConvert.GetFTUnitForce(yunit));
                        txt += px.ToString(N_FORMAT)+","+py.ToString(N_FORMAT)+",";
                    }
                }
                else
                {
                    txt += "0, 0";
                }
            }
            catch { }
            // The trailing comma is removed before the closing brace; if an exception stops the
            // loop, the points built so far are still stored.
            txt = txt.TrimEnd(",".ToCharArray()) + "}"; ;
            c.Model.SetParameterValue(param_name, txt);
        }

        /// <summary>
        /// Works like SetForceProfile, but writes frequencies and voltages to two separate lists
        /// and does not extend the curve to maxX. With no points both lists become "{0}".
        /// </summary>
        private void SetVoltageProfile(FTComponent c, string param_name_x, string param_name_y, GalriVia.Canvas.FS5GanttChartControl canvasProvider)
        {
            string txt_x = "{";
            string txt_y = "{";
            try
            {
                Canvas.BearPoint[] pts = canvasProvider.GetBearPoints();
                if (pts != null && pts.Length > 0)
                {
                    List<Canvas.BearPoint> points = new List<Canvas.BearPoint>(pts);
                    string xunit = _voltageProfileEditor.FrequencyAxis.Parameter.unit.GetUnitString();
                    string yunit = _voltageProfileEditor.VoltageAxis.Parameter.unit.GetUnitString();
                    if (points[0].X < 0)
                    {
                        points[0].X = 0.0;
                    }
                    if (points[0].X > 0)
                    {
                        points.Insert(0, new Canvas.BearPoint(0.0, Convert.ToDouble(points[0].Y)));
                    }

                    double last_x = -1000.0;
                    foreach (Canvas.BearPoint p in points)
                    {
                        double px = FTConvert.ConvertFrequency(p.X, FTConvert.GetFTUnitFrequency(xunit));
                        if (Math.Abs(last_x - px) < 0.00001)
                        {
                            // point obolete, frequency values too close
                            continue;
                        }
                        last_x = px;
                        double py = FTConvert.ConvertVoltage(p.Y, FTConvert.GetFTUnitVoltage(yunit));
                        txt_x += px.ToString(N_FORMAT) + ",";
                        txt_y += py.ToString(N_FORMAT) + ",";
                    }
                }
                else
                {
                    txt_x += "0";
                    txt_y += "0";
                }
            }
            catch { }
            txt_x = txt_x.TrimEnd(",".ToCharArray()) + "}"; ;
            c.Model.SetParameterValue(param_name_x, txt_x);

            txt_y = txt_y.TrimEnd(",".ToCharArray()) + "}"; ;
            c.Model.SetParameterValue(param_name_y, txt_y);
        }
        #endregion
    }
}
