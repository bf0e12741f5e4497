/*
 * Shows a friction curve on a canvas and keeps it in step with edit controls for velocity, force,
 * breakaway friction, mixed friction and, when its Parameter is set, damping. The Load handler
 * chooses the curve function and wires every event, so nothing reacts before the control loads. A
 * single selected bear point mirrors the velocity and force editors both ways: edits move the
 * point, and selecting or dragging it updates the editors. With damping on, the damping value is
 * recomputed from the other values through FTConvert; without it, dragging writes velocity and
 * force instead. Every handler swallows exceptions, so a missing Parameter just leaves the display
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Canvas;
using GalriVia;
namespace CompCtrls
{
	public partial class FrictionCurveCtrl : UserControl
	{
		/// <summary>
		/// Fixed en-US format, so the coordinate boxes always use '.' as the decimal separator
		/// whatever the current culture.
		/// </summary>
		public static System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

		/// <summary>
		/// Passed as the last argument to every FTConvert friction call here; this code never
		/// assigns it.
		/// </summary>
		public double v_M;

		/// <summary>
		/// Cleared at load when the damping editor has no Parameter; from then on it picks the
		/// curve function and whether damping is recomputed.
		/// </summary>
		private bool useDamping = true;

		public FrictionCurveCtrl()
		{
			InitializeComponent();
		}

		private void unitValueEditCtrl_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// The point is written in each editor's displayed unit, the same unit the
				// UnitChanged handlers keep the canvas points in.
				string unitString = unitValueEditCtrlV.Parameter.unit.GetUnitString();
				double unitValue = unitValueEditCtrlV.Parameter.GetValue(unitString);
				string unitString2 = unitValueEditCtrlF.Parameter.unit.GetUnitString();
				double unitValue2 = unitValueEditCtrlF.Parameter.GetValue(unitString2);
				Canvas.BearPoint[] array = canvas1.canvas.GetSelectedBearPoints();
				// Only an exact single selection is edited; none or several leave the points
				// untouched.
				if (array != null && array.Length == 1)
				{
					array[0].X = unitValue;
					array[0].Y = unitValue2;
					UpdateDamping();
					canvas1.canvas.RefreshPanel();
				}
			}
			catch
			{
			}
		}

		private void unitValueEditCtrlFriction_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (useDamping)
				{
					// The breakaway value and the mixed control's minimum are handed to _f905_ on
					// the mixed control before damping is recomputed.
					double moUnitValue = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
					double moUnitMinValue = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitMinValue();
					unitValueEditCtrlMixedFriction._f905_(moUnitMinValue, moUnitValue);
					UpdateDamping();
				}
				// Runs even without damping, because the curve depends on both friction values.
				canvas1.canvas.RefreshPanel();
			}
			catch
			{
			}
		}

		private void UpdateDamping()
		{
			try
			{
				double moUnitValue = unitValueEditCtrlF.Parameter.GetMoUnitValue();
				double moUnitValue2 = unitValueEditCtrlV.Parameter.GetMoUnitValue();
				double moUnitValue3 = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitValue();
				double moUnitValue4 = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
				if (useDamping)
				{
					// Arguments go force, velocity, breakaway, mixed, the reverse friction order
					// from StribeckFriction_v.
					double num = FTConvert.StribeckFriction_F_v(moUnitValue, moUnitValue2, moUnitValue4, moUnitValue3, v_M);
					unitValueEditCtrlDamping._f904_(num);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Y callback for the canvas in damping mode; ok becomes false only when an exception skips
		/// the return inside try.
		/// </summary>
		private double GetForceWithDamping(double x, out bool ok)
		{
			ok = true;
			try
			{
				// x arrives in the velocity editor's displayed unit and is passed to GetUnitValue
				// with the mo_unit string before the friction formula uses it.
				double num = unitValueEditCtrlV.Parameter.unit.GetUnitValue(x, unitValueEditCtrlV.Parameter.mo_unit.GetUnitString());
				double moUnitValue = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitValue();
				double moUnitValue2 = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
				double moUnitValue3 = unitValueEditCtrlDamping.Parameter.GetMoUnitValue();
				// The force comes back in the force mo_unit and is converted to the editor's
				// displayed unit so it matches canvas Y values.
				return FTConvert.Value2Value(FTConvert.StribeckFriction_v(num, moUnitValue2, moUnitValue, moUnitValue3, v_M), FTConvert.GetFTUnitForce(unitValueEditCtrlF.Parameter.mo_unit.GetUnitString()), unitValueEditCtrlF.Parameter.unit.GetUnitString());
			}
			catch
			{
			}
			ok = false;
			return 0.0;
		}

		private double GetForceWithoutDamping(double x, out bool ok)
		{
			ok = true;
			try
			{
				double num = unitValueEditCtrlV.Parameter.unit.GetUnitValue(x, unitValueEditCtrlV.Parameter.mo_unit.GetUnitString());
				double moUnitValue = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitValue();
				double moUnitValue2 = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
				// Without damping the current velocity and force editor values serve as a
				// reference point for F_Friction_pneu_d.
				double moUnitValue3 = unitValueEditCtrlV.Parameter.GetMoUnitValue();
				double moUnitValue4 = unitValueEditCtrlF.Parameter.GetMoUnitValue();
				return FTConvert.Value2Value(FTConvert.F_Friction_pneu_d(num, moUnitValue3, v_M, moUnitValue2, moUnitValue4, moUnitValue), FTConvert.GetFTUnitForce(unitValueEditCtrlF.Parameter.mo_unit.GetUnitString()), unitValueEditCtrlF.Parameter.unit.GetUnitString());
			}
			catch
			{
			}
			ok = false;
			return 0.0;
		}

		public void ClearBearPoints()
		{
			// Passes an empty list to _f10c_, then re-syncs the editors with whatever selection
			// the canvas then reports.
			canvas1._f10c_(new List<BearPoint>());
			UpdateSelectedBearPoint(canvas1.canvas);
		}

		private void UpdateSelectedBearPoint(object sender)
		{
			try
			{
				// The sender must be a Canvas.Canvas; any other object throws and the handler does
				// nothing.
				BearPoint[] array = ((Canvas.Canvas)sender).GetSelectedBearPoints();
				if (array != null && array.Length == 1)
				{
					// The chained assignment sets _f902_ on both editors to the same value.
					unitValueEditCtrlF._f902_ = (unitValueEditCtrlV._f902_ = true);
					unitValueEditCtrlV.Update(array[0].X, false);
					unitValueEditCtrlF.Update(array[0].Y, false);
					UpdateDamping();
				}
				else
				{
					unitValueEditCtrlF._f902_ = (unitValueEditCtrlV._f902_ = false);
				}
			}
			catch
			{
			}
		}

		private void canvas1_EventBearPointGetSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e)
		{
			UpdateSelectedBearPoint(sender);
		}

		private void canvas1_EventBearPointAdded(object sender, Canvas.Canvas.OnGetBearPointEventArgs e)
		{
			// Passes a one-element list holding only the new point to _f10c_, the same call
			// ClearBearPoints makes with an empty list.
			canvas1._f10c_(new List<BearPoint> { e.BearPoint });
		}

		private void canvas1_EventMouseMove(object sender, Canvas.Canvas.OnMouseMoveEventArgs e)
		{
			try
			{
				double num = e.PosXreal;
				double num2 = e.PosYreal;
				// While dragging, the boxes show the point's coordinates instead of the cursor's.
				if (e.MovedBearPoint != null)
				{
					num = e.MovedBearPoint.X;
					num2 = e.MovedBearPoint.Y;
					double num3 = unitValueEditCtrlV.Parameter.unit.GetUnitValue(num, unitValueEditCtrlV.Parameter.mo_unit.GetUnitString());
					double num4 = unitValueEditCtrlF.Parameter.unit.GetUnitValue(num2, unitValueEditCtrlF.Parameter.mo_unit.GetUnitString());
					double moUnitValue = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitValue();
					double moUnitValue2 = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
					// In damping mode the drag changes damping; otherwise velocity and force are
					// sent to their editors.
					if (useDamping)
					{
						double num5 = FTConvert.StribeckFriction_F_v(num4, num3, moUnitValue2, moUnitValue, v_M);
						unitValueEditCtrlDamping._f904_(num5);
					}
					else
					{
						unitValueEditCtrlV._f904_(num3);
						unitValueEditCtrlF._f904_(num4);
					}
				}
				// Rounded to four places, so 1.234567 shows as "1.2346".
				tbCoordinateX.Text = Math.Round(num, 4).ToString(nfi);
				tbCoordinateY.Text = Math.Round(num2, 4).ToString(nfi);
			}
			catch
			{
			}
		}

		private void canvas1_EventBearPointLostSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e)
		{
			try
			{
				unitValueEditCtrlF._f902_ = (unitValueEditCtrlV._f902_ = false);
			}
			catch
			{
			}
		}

		private void unitValueEditCtrlV_UnitChanged(object sender, EventArgs e)
		{
			try
			{
				string unitString = unitValueEditCtrlV.Parameter.unit.GetUnitString();
				double num = unitValueEditCtrlV.Parameter._f5a1d_(unitString);
				// The ratio is taken before _f11b_ is overwritten; if _f11b_ was 1 and _f5a1d_
				// returns 1000, the ratio is 1000 and a point at X = 2 moves to 2000.
				double num2 = num / canvas1._f11b_;
				canvas1._f11b_ = num;
				canvas1.UpdateImageSections();
				BearPoint[] bearPoints = canvas1.GetBearPoints();
				foreach (BearPoint obj in bearPoints)
				{
					obj.X *= num2;
				}
				canvas1.canvas.RefreshPanel();
			}
			catch
			{
			}
		}

		private void unitValueEditCtrlF_UnitChanged(object sender, EventArgs e)
		{
			try
			{
				string unitString = unitValueEditCtrlF.Parameter.unit.GetUnitString();
				double num = unitValueEditCtrlF.Parameter._f5a1d_(unitString);
				// Same rescaling as the velocity handler, applied to Y through _f11d_.
				double num2 = num / canvas1._f11d_;
				canvas1._f11d_ = num;
				canvas1.UpdateImageSections();
				BearPoint[] bearPoints = canvas1.GetBearPoints();
				foreach (BearPoint obj in bearPoints)
				{
					obj.Y *= num2;
				}
				canvas1.canvas.RefreshPanel();
			}
			catch
			{
			}
		}

		private void FrictionCurveCtrl_Load(object sender, EventArgs e)
		{
			try
			{
				// No damping Parameter means the damping editor is hidden and the control runs
				// without damping for its whole lifetime.
				if (unitValueEditCtrlDamping.Parameter == null)
				{
					unitValueEditCtrlDamping.Visible = false;
					useDamping = false;
				}
				if (useDamping)
				{
					// The curve function is fixed here once; the canvas calls it for each X it
					// draws.
					canvas1.canvas.ExternCalcY = GetForceWithDamping;
				}
				else
				{
					canvas1.canvas.ExternCalcY = GetForceWithoutDamping;
				}
				canvas1.canvas.EventBearPointGetSelection += canvas1_EventBearPointGetSelection;
				canvas1.canvas.EventBearPointLostSelection += canvas1_EventBearPointLostSelection;
				canvas1.canvas.EventBearPointAdded += canvas1_EventBearPointAdded;
				canvas1.canvas.EventMouseMove += canvas1_EventMouseMove;
				unitValueEditCtrlF.ValueChanged += unitValueEditCtrl_ValueChanged;
				unitValueEditCtrlV.ValueChanged += unitValueEditCtrl_ValueChanged;
				unitValueEditCtrlBreakawayFriction.ValueChanged += unitValueEditCtrlFriction_ValueChanged;
				unitValueEditCtrlMixedFriction.ValueChanged += unitValueEditCtrlFriction_ValueChanged;
				unitValueEditCtrlF.UnitChanged += unitValueEditCtrlF_UnitChanged;
				unitValueEditCtrlV.UnitChanged += unitValueEditCtrlV_UnitChanged;
				// The damping editor gets _f902_ false from the start.
				unitValueEditCtrlDamping._f902_ = false;
				if (useDamping)
				{
					double moUnitValue = unitValueEditCtrlV.Parameter.GetMoUnitValue();
					double moUnitValue2 = unitValueEditCtrlMixedFriction.Parameter.GetMoUnitValue();
					double moUnitValue3 = unitValueEditCtrlBreakawayFriction.Parameter.GetMoUnitValue();
					double moUnitValue4 = unitValueEditCtrlDamping.Parameter.GetMoUnitValue();
					// The argument order differs from StribeckFriction_F_v: here breakaway comes before mixed,
					// with velocity first. Damping mode derives the starting force from the other
					// values.
					double num = FTConvert.StribeckFriction_v(moUnitValue, moUnitValue3, moUnitValue2, moUnitValue4, v_M);
					unitValueEditCtrlF._f904_(num);
				}
				// Brings the velocity and force editors in line with any selection that existed
				// before the handlers were attached.
				UpdateSelectedBearPoint(canvas1.canvas);
			}
			catch
			{
			}
		}
	}
}
