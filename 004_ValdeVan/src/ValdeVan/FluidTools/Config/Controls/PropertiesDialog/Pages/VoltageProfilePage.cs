/*
 * Lets the user edit a component's voltage profile as points on a canvas and writes it back.
 * CreatePageXml describes a single "VoltageProfile" cell, and OptionCellCreated puts
 * m_VoltageProfileControl into it. SetupControl builds that control once, reads the points and
 * ranges from the component's parameters, and hands GetVoltageProfileValue to the canvas to draw
 * the curve. ApplyValuesTo stores the points as brace-wrapped, comma-separated lists. The event
 * handlers keep the selected point and the two unit edit controls in step, guarded by
 * skipValueChanged.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using GalriVia;
using FluidSIMUserControls;
using Canvas;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;
using FTParameterReal = GalriVia.FTKB.KBClass.FTParameterReal;
using VoltageProfileCanvas = CompCtrls.VoltageProfileCanvas;
using CanvasPoint = Canvas.BearPoint;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
	/// <summary>
	/// Summary description for VoltageProfilePage.
	/// </summary>
	public class VoltageProfilePage : OptionsPage
	{
		/// <summary>
		/// Invariant culture, so the point lists parse and format with '.' as the decimal separator
		/// whatever the user's locale is.
		/// </summary>
		public static NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

		public static VoltageProfilePage Create(List<Style> pageStyles, FTComponent component)
		{
			try
			{
				if (component == null)
				{
					return null;
				}
			}
			catch (Exception e)
			{
				_ = e;
			}
			return null;
		}

		/// <summary>
		/// Null until SetupControl creates it. Later calls reuse it, which is why the handlers
		/// check it for null.
		/// </summary>
		private CompCtrls.VoltageControl m_VoltageProfileControl;
		private FTParameterReal m_startTime;
		private FTParameterReal m_amplitude;
		/// <summary>
		/// Starts true, so value and unit change events are ignored until SetupControl has filled
		/// the control and cleared it.
		/// </summary>
		private bool skipValueChanged = true;
		private string m_name;
		
		/// <summary>
		/// SetupControl creates the control that OptionCellCreated later places into the
		/// "VoltageProfile" cell built by CreatePageXml.
		/// </summary>
		protected VoltageProfilePage(List<Style> pageStyles, FTComponent component) : base("voltage-profile")
		{
			DisplayName = "~WaveFormGeneratorVoltageProfile";
			m_name = "";
			this.CreatePageXml(pageStyles);
			this.SetupControl(component);
		}


		private void CreatePageXml(List<Style> pageStyles)
		{
			Page page = new Page(Ident)
			{
				DisplayName = DisplayName,
				Name = m_name,
				Columns = 6
			};
			if (pageStyles != null)
			{
				foreach (Style s in pageStyles)
				{
					page.AddStyle(s);
				}
			}
			page.Body.Text = DisplayName;
			page.Body.Style.Ident = "header";

			Row row = page.Body.AddRow();
			row.PreferredHeight = 1.0;

			// This ident must match the one OptionCellCreated looks for, or the control is never
			// attached.
			Base.OptionsPageBuilder.Cells.CustomCell grid = row.Add("VoltageProfile");
			grid.Style.ContentAlignment = ContentAlignment.TopLeft;
			grid.Style.Margin.Bottom = 30;

			m_xmlCreator = page.CreateXmlNode(false);
		}

		public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
		{
			base.OptionCellCreated(sender, eventArgs);

			BrineVio.CustomCell ocd = sender as BrineVio.CustomCell;
			if (ocd != null && ocd.Ident == "VoltageProfile")
			{
				ocd.CellControl = m_VoltageProfileControl;
				// Without a minimum size, the control may shrink to 20 px less than its current
				// size in each direction, for example 400x300 to 380x280.
				if (ocd.CellControl.MinimumSize.IsEmpty)
				{
					ocd.CellControl.MinimumSize = Size.Subtract(ocd.CellControl.Size, new Size(20, 20));
				}
				ocd.PreferredWidth = -1;
				ocd.PreferredHeight = -1;
				ocd.AcceptMinimalSize = true;
			}
		}

		/// <summary>
		/// Sets up the voltage profile control.
		/// </summary>
		/// <param name="c">The GalriVia.Component to take the values from.</param>
		public void SetupControl(FTComponent c)
		{
			try
			{
				// The control is created and its handlers subscribed only on the first call, so
				// calling SetupControl again does not fire each handler twice.
				if (m_VoltageProfileControl == null)
				{
					m_VoltageProfileControl = new CompCtrls.VoltageControl();
					m_VoltageProfileControl.m_canvas.canvas.EventBearPointGetSelection += canvas1_EventBearPointGetSelection;
					m_VoltageProfileControl.m_canvas.canvas.EventBearPointLostSelection += canvas1_EventBearPointLostSelection;
					m_VoltageProfileControl.m_canvas.canvas.EventMouseMove += canvas1_EventMouseMove;
					m_VoltageProfileControl.unitValueEditCtrlS.ValueChanged += unitValueEditCtrl_ValueChanged;
					m_VoltageProfileControl.unitValueEditCtrlF.ValueChanged += unitValueEditCtrl_ValueChanged;
					m_VoltageProfileControl.unitValueEditCtrlS.UnitChanged += unitValueEditCtrlS_UnitChanged;
					m_VoltageProfileControl.unitValueEditCtrlF.UnitChanged += unitValueEditCtrlF_UnitChanged;
					SharedResources.TranslateControls(m_VoltageProfileControl);
				}

				// The canvas section sizes come from the "tp" and "up" parameter values, each read
				// in its own current unit.
				m_VoltageProfileControl.m_canvas.m_minValueX = 0.0;
				m_VoltageProfileControl.m_canvas.m_section_x_size = c._f34d1_._f1641_("tp").GetValue(c._f34d1_._f1641_("tp").unit.GetUnitString());
				m_VoltageProfileControl.m_canvas.m_section_y_value = c._f34d1_._f1641_("up").GetValue(c._f34d1_._f1641_("up").unit.GetUnitString());
				m_VoltageProfileControl.m_canvas.m_section_y_size = c._f34d1_._f1641_("up").GetValue(c._f34d1_._f1641_("up").unit.GetUnitString());
				
				// The canvas asks this page for the curve's y values, interpolated from its bear
				// points.
				m_VoltageProfileControl.m_canvas.canvas.ExternCalcY = GetVoltageProfileValue;

				m_VoltageProfileControl.checkBoxRepeat.Checked = c._f34d1_._f395d_("repeat");

				// A clone, so edits in the unit control change a copy; ApplyValuesTo copies back
				// only its unit, not its value.
				FTParameterReal amplitude = (FTParameterReal)c._f34d1_._f1641_("up").Clone();
				double xmax, ymin, ymax;
				List<CanvasPoint> l = this.GetWaveformGeneratorVoltageProfile(c, "profile_x", "profile_y", out xmax, out ymin, out ymax);
				// If no point could be parsed, the profile becomes a flat line at 0 from x=0 to
				// x=10.
				if (l.Count < 2)
				{
					l.Add(new CanvasPoint(0.0, 0.0));
					l.Add(new CanvasPoint(10.0, 0.0));
				}
				this.m_VoltageProfileControl.m_canvas.SetBearPoints(l);
				// The x range runs to 1.5 times the largest time, leaving room on the right. For
				// example, xmax 2 gives 0..3.
				this.m_VoltageProfileControl.m_canvas.SetMinMax(0.0, xmax * 1.5, ymin, ymax);
				this.m_VoltageProfileControl.m_canvas.canvas.RefreshPanel();

				FTParameterReal startTime = (FTParameterReal)c._f34d1_._f1641_("tp").Clone();

				this.m_VoltageProfileControl.unitValueEditCtrlS.Parameter = startTime;
				this.m_VoltageProfileControl.unitValueEditCtrlF.Parameter = amplitude;
				this.m_VoltageProfileControl.unitValueEditCtrlS.ShowNothing = this.m_VoltageProfileControl.unitValueEditCtrlF.ShowNothing = false;

				this.m_VoltageProfileControl.m_canvas.canvas._penLimit_1 = SharedResources.GetPen(Color.Black, 1.0, LineStyle.STY_DOT);
				this.m_VoltageProfileControl.m_canvas.canvas._penLimit_2 = SharedResources.GetPen(Color.Black, 1.0);
				this.m_VoltageProfileControl.m_canvas.canvas._penLimit_3 = SharedResources.GetPen(Color.Black, 1.0, LineStyle.STY_DOT);
			}
			catch (Exception e)
			{
				_ = e;
			}
			// Cleared after the try, even if setup failed, so the value and unit handlers become
			// active either way.
			skipValueChanged = false;
		}

		/// <summary>
		/// Applies the changes done in setup control to the component.
		/// </summary>
		/// <param name="c">the GalriVia.Component to write the values to</param>
		public void ApplyValuesTo(FTComponent c)
		{
			try
			{
				if (m_VoltageProfileControl == null) { return; }
				// Nothing is written unless the component has a simulation model; any exception also
				// ends the write silently, possibly after some values are already set.
				if (c._f34d1_ == null) { return; }

				// The repeat flag is written first, then both point lists, then the units chosen
				// in the two edit controls.
				c._f34d1_.SetParameterValue("repeat", m_VoltageProfileControl.checkBoxRepeat.Checked);
				// SetVoltageProfile converts the canvas points from SI into the units currently
				// shown in the edit controls.
				this.SetVoltageProfile(c, "profile_x", "profile_y", m_VoltageProfileControl.m_canvas);
				FTParameter param = c._f34d1_._f1641_("tp");
				string unit  = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.unit.GetUnitString();
				param.unit.SetUnit(unit);
				FTParameter param2 = c._f34d1_._f1641_("up");
				string unit2 = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.unit.GetUnitString();
				param2.unit.SetUnit(unit2);
			}
			catch (Exception e)
			{
				_ = e;
			}
		}

        #region private helper

		private VoltageProfileCanvas m_canvas => m_VoltageProfileControl?.m_canvas;
		
		/// <summary>
		/// Reads the two lists, converts each pair to SI using the "tp" and "up" units, and tracks
		/// the x maximum and y range. Pairs where either value fails to parse are skipped. Lists of
		/// unequal length, or with fewer than two entries, yield no points.
		/// </summary>
		private List<CanvasPoint> GetWaveformGeneratorVoltageProfile(FTComponent c, string param_name_x, string param_name_y, out double maxX, out double minY, out double maxY)
		{
			// Start values are chosen so the first parsed point replaces them; with no points the
			// ranges start from 0.
			minY = 1E+10;
			maxX = maxY = -1E+10;
			List<CanvasPoint> list = new List<CanvasPoint>();
			try
			{
				string unitString = c._f34d1_._f1641_("tp").unit.GetUnitString();
				string unitString2 = c._f34d1_._f1641_("up").unit.GetUnitString();
				string valueAsString = c._f34d1_.GetStringParameter(param_name_x);
				string valueAsString2 = c._f34d1_.GetStringParameter(param_name_y);
				if (!string.IsNullOrEmpty(valueAsString) && !string.IsNullOrEmpty(valueAsString2))
				{
					// Strips the braces and splits, so "{0,1.5,3}" becomes "0", "1.5" and "3".
					string[] array = valueAsString.Trim("{}".ToCharArray()).Split(',');
					string[] array2 = valueAsString2.Trim("{}".ToCharArray()).Split(',');
					if (array != null && array.Length > 1 && array2 != null && array2.Length == array.Length)
					{
						for (int i = 0; i < array.Length; i++)
						{
							double num;
							double num2;
							if (double.TryParse(array[i], NumberStyles.Float, numberFormatInfo, out num) && double.TryParse(array2[i], NumberStyles.Float, numberFormatInfo, out num2))
							{
								num = FTConvert.TimeToSI(num, FTConvert.GetTimeUnit(unitString));
								if (num > maxX)
								{
									maxX = num;
								}
								num2 = FTConvert.VoltageToSI(num2, FTConvert.GetVoltageUnit(unitString2));
								if (num2 < minY)
								{
									minY = num2;
								}
								if (num2 > maxY)
								{
									maxY = num2;
								}
								list.Add(new CanvasPoint(num, num2));
							}
						}
					}
				}
				if (list.Count == 0) { maxX = minY = maxY = 0.0; }
				// A time axis shorter than 0.001 of the "tp" unit, in SI, is widened by that
				// amount. An empty list therefore gets maxX equal to that amount.
				double num3 = FTConvert.TimeToSI(0.001, FTConvert.GetTimeUnit(unitString));
				if (maxX < num3)
				{
					maxX = maxX + num3;
				}
				minY = (double)((int)minY / 5 * 10);
				maxY = (double)((int)maxY / 5 * 10);
				// A y span narrower than 100 "up" units is widened by half that amount on each
				// side. For example, with a unit factor of 1, 0..0 becomes -50..50.
				double num4 = FTConvert.VoltageToSI(100.0, FTConvert.GetVoltageUnit(unitString2));
				if (maxY - minY < num4)
				{
					minY = minY - num4 / 2.0;
					maxY = maxY + num4 / 2.0;
				}
			}
			catch (Exception e)
			{
				_ = e;
			}
			return list;
		}

		/// <summary>
		/// Set the string of the tabulated voltage profile.
		/// </summary>
		/// <param name="c">The GalriVia.Component to set the values to</param>
		/// <param name="param_name_x">The GalriVia.Component-Parameter to set the starttime</param>
		/// <param name="param_name_y">The GalriVia.Component-Parameter to set the amplitude.</param>
		private void SetVoltageProfile(FTComponent c, string param_name_x, string param_name_y, VoltageProfileCanvas canvasProvider)
		{
			// Both strings take the form "{a,b,...}"; the trailing comma is trimmed before the
			// values are written.
			string vx = "{";
			string vy = "{";
			try
			{
				CanvasPoint[] bearPoints = canvasProvider.GetBearPoints();
				if (bearPoints != null && bearPoints.Length != 0)
				{
					List<CanvasPoint> l = new List<CanvasPoint>(bearPoints);
					string unitString = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.unit.GetUnitString();
					string unitString2 = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.unit.GetUnitString();
					// The first point is clamped to time 0. If it starts later, a point at time 0
					// with the same Y is inserted, so the stored profile always begins at 0.
					if (l[0].X < 0.0)
					{
						l[0].X = 0.0;
					}
					if (l[0].X > 0.0)
					{
						l.Insert(0, new CanvasPoint(0.0, l[0].Y));
					}
					// Holds the last time that was written. A point whose time lies within 1E-05
					// of it, in the display unit, is dropped, so duplicate times keep only the
					// first point.
					double num = -1000.0;
					foreach (CanvasPoint canvasPoint in l)
					{
						double value = FTConvert.TimeFromSI(canvasPoint.X, FTConvert.GetTimeUnit(unitString));
						if (!(Math.Abs(num - value) < 1E-05))
						{
							num = value;
							double value2 = FTConvert.VoltageFromSI(canvasPoint.Y, FTConvert.GetVoltageUnit(unitString2));
							
							vx += num.ToString(numberFormatInfo);
							vx += ",";
							vy += value2.ToString(numberFormatInfo);
							vy += ",";
						}
					}
				}
				else
				{
					// With no points on the canvas, both parameters become "{0}".
					vx += "0";
					vy += "0";
				}
			}
			catch (Exception e)
			{
				_ = e;
			}
			// Written even after an exception, in which case the lists hold the points converted
			// so far.
			vx = vx.TrimEnd(',') + "}";
			c._f34d1_.SetParameterValue(param_name_x, vx);
			vy = vy.TrimEnd(',') + "}";
			c._f34d1_.SetParameterValue(param_name_y, vy);
		}

		/// <summary>
		/// Calculate the voltage for a given x value.
		/// </summary>
		/// <param name="x">x value.</param>
		/// <param name="ok">If ok is <code>false</code>, the value of x is before the starttime, or in the conversion error occurred</param>
		/// <returns>Return the voltage value for the x value.</returns>
		private double GetVoltageProfileValue(double x, out bool ok)
		{
			ok = true;
			try
			{
				CanvasPoint canvasPoint = new CanvasPoint(0.0, 0.0);
				if (m_canvas.GetBearPoints().Length != 0)
				{
					// At or before the first point, the curve holds the first point's Y.
					if (x <= m_canvas.GetBearPoints()[0].X)
					{
						return m_canvas.GetBearPoints()[0].Y;
					}

					// With repeat on, x past the last point wraps around modulo its time. For
					// example, last X 4 and x 9 gives 1.
					if (m_VoltageProfileControl.checkBoxRepeat.Checked)
					{
						int num = m_canvas.GetBearPoints().Length - 1;
						if (x > m_canvas.GetBearPoints()[num].X)
						{
							x %= m_canvas.GetBearPoints()[num].X;
						}
					}
				}
				// Linear interpolation between the previous point, starting at (0,0), and the
				// first point with X >= x. Zero-width steps are skipped. Points (0,0) and (2,10)
				// with x=1 give 5. Past the last point, the last Y is returned.
				foreach (CanvasPoint canvasPoint2 in m_canvas.GetBearPoints())
				{
					if (canvasPoint2.X >= x && canvasPoint2.X != canvasPoint.X)
					{
						double num2 = (canvasPoint2.Y - canvasPoint.Y) / (canvasPoint2.X - canvasPoint.X);
						return canvasPoint.Y + num2 * (x - canvasPoint.X);
					}
					canvasPoint = canvasPoint2;
				}
				return canvasPoint.Y;
			}
			catch (Exception e)
			{
				_ = e;
			}
			// Reached only after an exception, reporting failure with 0.
			ok = false;
			return 0.0;
		}

		private void canvas1_EventBearPointGetSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e)
		{
			this.UpdateSelectedBearPoint(sender);
		}

		private void UpdateSelectedBearPoint(object sender)
		{
			try
			{
				// Only a single selected point is copied into the edit controls. With none or
				// several selected, ShowNothing is reset to false.
				CanvasPoint[] bearPoints = ((Canvas.Canvas)sender).GetSelectedBearPoints();
				if (bearPoints != null && bearPoints.Length == 1)
				{
					if (m_VoltageProfileControl != null)
					{
						this.m_VoltageProfileControl.unitValueEditCtrlS.ShowNothing = (this.m_VoltageProfileControl.unitValueEditCtrlF.ShowNothing = true);
						this.m_VoltageProfileControl.unitValueEditCtrlS.Update(bearPoints[0].X, false);
						this.m_VoltageProfileControl.unitValueEditCtrlF.Update(bearPoints[0].Y, false);
						return;
					}
				}
				else if (m_VoltageProfileControl != null)
				{
					this.m_VoltageProfileControl.unitValueEditCtrlS.ShowNothing = (this.m_VoltageProfileControl.unitValueEditCtrlF.ShowNothing = false);
				}
			}
			catch (Exception e)
			{
				_ = e;
			}
		}

		private void canvas1_EventMouseMove(object sender, Canvas.Canvas.OnMouseMoveEventArgs e)
		{
			if (m_VoltageProfileControl != null)
			{
				// The pointer position is shown rounded to 4 decimals, so 1.234567 becomes 1.2346.
				this.m_VoltageProfileControl.textBoxX.Text = decimal.Round((decimal)e.PosXreal, 4).ToString(numberFormatInfo);
				this.m_VoltageProfileControl.textBoxY.Text = decimal.Round((decimal)e.PosYreal, 4).ToString(numberFormatInfo);
			}
		}

		private void canvas1_EventBearPointLostSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e)
		{
			try
			{
				if (m_VoltageProfileControl != null)
				{
					this.m_VoltageProfileControl.unitValueEditCtrlS.ShowNothing = (this.m_VoltageProfileControl.unitValueEditCtrlF.ShowNothing = false);
				}
			}
			catch (Exception e2)
			{
				_ = e2;
			}
		}

		/// <summary>
		/// Writes both edit values into the one selected point; with zero or several points
		/// selected, nothing changes.
		/// </summary>
		private void unitValueEditCtrl_ValueChanged(object sender, EventArgs e)
		{
			if (skipValueChanged) { return; }

			try
			{
				if (m_VoltageProfileControl != null)
				{
					string unitString = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.unit.GetUnitString();
					double value = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.GetValue(unitString);
					string unitString2 = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.unit.GetUnitString();
					double value2 = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.GetValue(unitString2);
					CanvasPoint[] selection = m_canvas.canvas.GetSelectedBearPoints();
					if (selection != null && selection.Length == 1)
					{
						selection[0].X = value;
						selection[0].Y = value2;
						m_canvas.canvas.RefreshPanel();
					}
				}
			}
			catch (Exception e2)
			{
				_ = e2;
			}
		}

		/// <summary>
		/// Scales every point's X by the ratio of new to old section size. For example, old 2 and
		/// new 4 double each X. The flag is set while scaling so that nested change events are
		/// ignored.
		/// </summary>
		private void unitValueEditCtrlS_UnitChanged(object sender, EventArgs e)
		{
			if (skipValueChanged) { return; }

			try
			{
				skipValueChanged = true;

				if (m_VoltageProfileControl != null)
				{
					string unitString = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.unit.GetUnitString();
					double value = m_VoltageProfileControl.unitValueEditCtrlS.Parameter.GetValue(unitString);
					double num = value / m_canvas.m_section_x_size;
					m_VoltageProfileControl.m_canvas.m_section_x_size = value;
					m_VoltageProfileControl.m_canvas.UpdateImageSections();
					CanvasPoint[] bearPoints = m_VoltageProfileControl.m_canvas.GetBearPoints();
					foreach (CanvasPoint canvasPoint in bearPoints)
					{
						canvasPoint.X *= num;
					}
				}
				m_canvas.canvas.RefreshPanel();
			}
			catch (Exception e2)
			{
				_ = e2;
			}
			// Cleared even after an exception.
			skipValueChanged = false;
		}

		/// <summary>
		/// The same as the time handler, applied to Y: points scale by the ratio of the new
		/// amplitude to the old y section size.
		/// </summary>
		private void unitValueEditCtrlF_UnitChanged(object sender, EventArgs e)
		{
			if (skipValueChanged) { return; }

			try
			{
				skipValueChanged = true;
				if (m_VoltageProfileControl != null)
				{
					string unitString = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.unit.GetUnitString();
					double value = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.GetValue(unitString);
					double value2 = m_VoltageProfileControl.unitValueEditCtrlF.Parameter.GetValue(unitString);
					double num = value2 / m_canvas.m_section_y_size;
					m_VoltageProfileControl.m_canvas.m_section_y_value = value;
					m_VoltageProfileControl.m_canvas.m_section_y_size = value2;
					m_VoltageProfileControl.m_canvas.UpdateImageSections();
					CanvasPoint[] bearPoints = m_VoltageProfileControl.m_canvas.GetBearPoints();
					foreach (CanvasPoint canvasPoint in bearPoints)
					{
						canvasPoint.Y *= num;
					}
				}
				m_canvas.canvas.RefreshPanel();
			}
			catch (Exception e2)
			{
				_ = e2;
			}
			skipValueChanged = false;
		}

		#endregion
	}

}
