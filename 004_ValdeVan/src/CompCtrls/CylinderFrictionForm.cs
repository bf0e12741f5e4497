/*
 * Dialog for editing a cylinder's friction curve from breakaway and mixed friction edits, an
 * optional viscous damping edit, and a canvas whose curve is drawn through the ExternCalcY
 * delegate. Load picks the mode. If a damping parameter exists, the curve comes from
 * GetForceFromDamping; if not, it comes from one point given by velocity and force, through
 * GetForceFromPoint. Selecting or dragging the canvas point fills the velocity and force edits and
 * recomputes damping, and typing in those edits moves the selected point. The friction formulas
 * run on each parameter's mo_unit value, while the canvas and the edits' shown values use the
 * chosen unit. Load reads every edit's Parameter, so those must be set before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Canvas;
using System.Globalization;
using System.Drawing.Drawing2D;
using GalriVia;

namespace CompCtrls {
	public partial class CylinderFrictionForm:Form	 {
		/// <summary>
		/// The en-US format (user overrides off) makes the read-only coordinate boxes always use a
		/// dot as decimal separator, whatever the current culture.
		/// </summary>
		public static System.Globalization.NumberFormatInfo UsNumberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
		/// <summary>
		/// Stays true unless Load finds viscousDampingEdit without a Parameter; it decides which
		/// curve delegate is used and whether damping is recomputed.
		/// </summary>
		private bool useViscousDamping = true;
		public CylinderFrictionForm() {
			InitializeComponent();
			// Translation runs after InitializeComponent because it needs the controls to exist.
			SharedResources.TranslateControls(this);
			SharedResources.ReplaceHelpButton(this, this.buttonHelp, this.buttonHelp_HelpRequested);
		}
		/// <summary>
		/// Runs for both the force and velocity edits. Values are read in each edit's shown unit,
		/// matching canvas coordinates, and are written only when exactly one point is selected.
		/// </summary>
		private void unitValueEditCtrl_ValueChanged(object sender, EventArgs e) {
			try {
				string velocityUnit = this.velocityEdit.Parameter.unit.GetUnitString();
				double velocity = this.velocityEdit.Parameter.GetValue(velocityUnit);
				string forceUnit = this.forceEdit.Parameter.unit.GetUnitString();
				double force = this.forceEdit.Parameter.GetValue(forceUnit);
				Canvas.BearPoint [] selectedPoints = this.frictionCanvas.canvas.GetSelectedBearPoints();
				if(selectedPoints != null && selectedPoints.Length == 1) {
					selectedPoints[0].X = velocity;
					selectedPoints[0].Y = force;
					this.UpdateViscousDamping();
					this.frictionCanvas.canvas.RefreshPanel();
				}
			} catch {}
		}
		/// <summary>
		/// In damping mode, the mixed edit's minimum and the current breakaway value are passed to
		/// mixedFrictionEdit._f905_ before damping is recomputed. The canvas is redrawn in both
		/// modes, because the curve depends on these edits.
		/// </summary>
		private void frictionEdit_ValueChanged(object sender, EventArgs e) {
			try {
				if(useViscousDamping) {
					double breakaway = breakawayFrictionEdit.Parameter.GetMoUnitValue();
					double mixedMin = mixedFrictionEdit.Parameter.GetMoUnitMinValue();
					this.mixedFrictionEdit._f905_(mixedMin, breakaway);
					this.UpdateViscousDamping();
				}
				this.frictionCanvas.canvas.RefreshPanel();
			} catch {}
		}
		/// <summary>
		/// Solves for the damping that puts the current velocity/force point on the curve, using
		/// mo_unit values and v_M. It does nothing in point mode.
		/// </summary>
		private void UpdateViscousDamping() {
			try {
				double force = this.forceEdit.Parameter.GetMoUnitValue();
				double velocity = this.velocityEdit.Parameter.GetMoUnitValue();
				double mixed = this.mixedFrictionEdit.Parameter.GetMoUnitValue();
				double breakaway = this.breakawayFrictionEdit.Parameter.GetMoUnitValue();
				if(this.useViscousDamping) {
					double damping = GalriVia.FTConvert.StribeckFriction_F_v(force, velocity, breakaway, mixed, this.v_M);
					this.viscousDampingEdit._f904_(damping);
				}
			} catch { }
		}
		/// <summary>
		/// Passed to every FTConvert friction call. Nothing in this class assigns it, so it stays 0
		/// unless a caller sets it.
		/// </summary>
		public double v_M;
		/// <summary>
		/// Curve delegate for damping mode. The canvas x goes through the velocity unit into
		/// mo_unit, the force is computed there, and Value2Value brings it back to the force edit's
		/// shown unit. Any exception gives ok = false and 0.
		/// </summary>
		private double GetForceFromDamping(double x, out bool ok) {
			ok = true;
			try {
				double velocity = this.velocityEdit.Parameter.unit.GetUnitValue(x, this.velocityEdit.Parameter.mo_unit.GetUnitString());
				double mixed = this.mixedFrictionEdit.Parameter.GetMoUnitValue();
				double breakaway = this.breakawayFrictionEdit.Parameter.GetMoUnitValue();
				double damping = this.viscousDampingEdit.Parameter.GetMoUnitValue();
				return GalriVia.FTConvert.Value2Value(GalriVia.FTConvert.StribeckFriction_v(velocity, breakaway, mixed, damping, this.v_M), GalriVia.FTConvert.GetFTUnitForce(this.forceEdit.Parameter.mo_unit.GetUnitString()), this.forceEdit.Parameter.unit.GetUnitString());
			} catch { }
			ok = false;
			return 0;
		}
		/// <summary>
		/// Curve delegate for point mode. The curve comes from F_Friction_pneu_d and is anchored at
		/// the velocity and force held in the edits, not at the canvas point itself.
		/// </summary>
		private double GetForceFromPoint(double x, out bool ok) {
			ok = true;
			try {
				double velocity = this.velocityEdit.Parameter.unit.GetUnitValue(x, this.velocityEdit.Parameter.mo_unit.GetUnitString());
				double mixed = this.mixedFrictionEdit.Parameter.GetMoUnitValue();
				double breakaway = this.breakawayFrictionEdit.Parameter.GetMoUnitValue();
				double pointVelocity = this.velocityEdit.Parameter.GetMoUnitValue();
				double pointForce = this.forceEdit.Parameter.GetMoUnitValue();
				return GalriVia.FTConvert.Value2Value(GalriVia.FTConvert.F_Friction_pneu_d(velocity, pointVelocity, this.v_M, breakaway, pointForce, mixed), GalriVia.FTConvert.GetFTUnitForce(this.forceEdit.Parameter.mo_unit.GetUnitString()), this.forceEdit.Parameter.unit.GetUnitString());
			} catch { }
			ok = false;
			return 0;
		}
		/// <summary>
		/// After the list is emptied, no point is selected, so the refresh clears _f902_ on the
		/// force and velocity edits.
		/// </summary>
		public void ClearBearPoints() {
			this.frictionCanvas._f10c_(new List<Canvas.BearPoint>());
			this.UpdateSelectedBearPoint(this.frictionCanvas.canvas);
		}
		/// <summary>
		/// Sender must be a Canvas.Canvas; a failed cast is swallowed. With exactly one selected
		/// point, its X and Y are loaded into the edits and damping is recomputed; with none or
		/// several, _f902_ is cleared on both edits.
		/// </summary>
		private void UpdateSelectedBearPoint(object sender) {
			try {
				Canvas.BearPoint [] lp = ((Canvas.Canvas)sender).GetSelectedBearPoints();
				if(lp != null && lp.Length == 1) {
					this.forceEdit._f902_ = this.velocityEdit._f902_ = true;
					this.velocityEdit.Update(lp[0].X, false);
					this.forceEdit.Update(lp[0].Y, false);
					this.UpdateViscousDamping();
				} else {
					this.forceEdit._f902_ = this.velocityEdit._f902_ = false;
				}
			} catch { }
		}
		private void canvas_EventBearPointGetSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e) {
			this.UpdateSelectedBearPoint(sender);
		}
		/// <summary>
		/// Each added point replaces the whole list, so this path leaves a single point.
		/// </summary>
		private void canvas_EventBearPointAdded(object sender, Canvas.Canvas.OnGetBearPointEventArgs e) {
			this.frictionCanvas._f10c_(new List<Canvas.BearPoint>() { e.BearPoint });
		}
		/// <summary>
		/// With no point being dragged, the boxes show the cursor position. While a point is
		/// dragged they show that point, rounded to 4 places: 1.234567 becomes "1.2346".
		/// </summary>
		private void canvas_EventMouseMove(object sender, Canvas.Canvas.OnMouseMoveEventArgs e) {
			try {
				double mouseX = e.PosXreal, mouseY = e.PosYreal;
				if(e.MovedBearPoint != null) {
					mouseX = e.MovedBearPoint.X;
					mouseY = e.MovedBearPoint.Y;
					double velocity = velocityEdit.Parameter.unit.GetUnitValue(mouseX, velocityEdit.Parameter.mo_unit.GetUnitString());
					double force = forceEdit.Parameter.unit.GetUnitValue(mouseY, forceEdit.Parameter.mo_unit.GetUnitString());
					double mixed = mixedFrictionEdit.Parameter.GetMoUnitValue();
					double breakaway = breakawayFrictionEdit.Parameter.GetMoUnitValue();
					// Damping mode keeps the point on the curve by deriving damping from it; point
					// mode instead pushes the new velocity and force into their edits.
					if(useViscousDamping) {
						double damping = GalriVia.FTConvert.StribeckFriction_F_v(force, velocity, breakaway, mixed, this.v_M);
						viscousDampingEdit._f904_(damping);
					} else {
						velocityEdit._f904_(velocity);
						forceEdit._f904_(force);
					}
				}
				textBoxVelocity.Text = Math.Round(mouseX, 4).ToString(UsNumberFormat);
				textBoxForce.Text = Math.Round(mouseY, 4).ToString(UsNumberFormat);
			} catch { }
		}
		private void canvas1_EventBearPointLostSelection(object sender, Canvas.Canvas.OnGetBearPointEventArgs e) {
			try {
				forceEdit._f902_ = velocityEdit._f902_ = false;
			} catch { }
		}
		/// <summary>
		/// Existing points are scaled by the ratio of the new unit factor to the stored one, so
		/// they stay at the same physical value. For example, a stored 1 and a new 1000 multiply
		/// each X by 1000.
		/// </summary>
		private void unitValueEditCtrlV_UnitChanged(object sender, EventArgs e) {
			try {
				string unitString = this.velocityEdit.Parameter.unit.GetUnitString();
				double unitFactor = this.velocityEdit.Parameter._f5a1d_(unitString);
				double scale = unitFactor / this.frictionCanvas._f11b_;
				this.frictionCanvas._f11b_ = unitFactor;
				this.frictionCanvas.UpdateImageSections();
				foreach(Canvas.BearPoint p in this.frictionCanvas.GetBearPoints()) {
					p.X *= scale;
				}
				this.frictionCanvas.canvas.RefreshPanel();
			} catch { }
		}
		/// <summary>
		/// Same rescaling as for velocity, applied to Y through _f11d_.
		/// </summary>
		private void unitValueEditCtrlF_UnitChanged(object sender, EventArgs e) {
			try {
				string unitString = this.forceEdit.Parameter.unit.GetUnitString();
				double unitFactor = this.forceEdit.Parameter._f5a1d_(unitString);
				double scale = unitFactor / this.frictionCanvas._f11d_;
				this.frictionCanvas._f11d_ = unitFactor;
				this.frictionCanvas.UpdateImageSections();
				foreach(Canvas.BearPoint p in this.frictionCanvas.GetBearPoints()) {
					p.Y *= scale;
				}
				this.frictionCanvas.canvas.RefreshPanel();
			} catch { }
		}
		/// <summary>
		/// Handlers are attached here and not in the designer, so they start only once the
		/// Parameters are set. The curve delegate is chosen before any event can trigger a redraw.
		/// </summary>
		private void CylinderFrictionForm_Load(object sender, EventArgs e) {
			this.frictionCanvas.canvas._penLimit_1 = SharedResources.GetPen(System.Drawing.Color.Black, 1.0);
			this.frictionCanvas.canvas._penLimit_2 = SharedResources.GetPen(System.Drawing.Color.Black, 1.0);
			this.frictionCanvas.canvas._penLimit_3 = SharedResources.GetPen(System.Drawing.Color.Black, 1.0);
			try {
				if(this.viscousDampingEdit.Parameter == null) {
					this.viscousDampingEdit.Visible = false;
					this.useViscousDamping = false;
				}
				if(this.useViscousDamping) {
					this.frictionCanvas.canvas.ExternCalcY = new Canvas.Canvas.delegate_GetYval(GetForceFromDamping);
				} else {
					this.frictionCanvas.canvas.ExternCalcY = new Canvas.Canvas.delegate_GetYval(GetForceFromPoint);
				}
				this.frictionCanvas.canvas.EventBearPointGetSelection += new EventHandler<Canvas.Canvas.OnGetBearPointEventArgs>(this.canvas_EventBearPointGetSelection);
				this.frictionCanvas.canvas.EventBearPointLostSelection += new EventHandler<Canvas.Canvas.OnGetBearPointEventArgs>(this.canvas1_EventBearPointLostSelection);
				this.frictionCanvas.canvas.EventBearPointAdded += new EventHandler<Canvas.Canvas.OnGetBearPointEventArgs>(this.canvas_EventBearPointAdded);
				this.frictionCanvas.canvas.EventMouseMove += new EventHandler<Canvas.Canvas.OnMouseMoveEventArgs>(this.canvas_EventMouseMove);
				this.forceEdit.ValueChanged += new EventHandler(unitValueEditCtrl_ValueChanged);
				this.velocityEdit.ValueChanged += new EventHandler(unitValueEditCtrl_ValueChanged);
				this.breakawayFrictionEdit.ValueChanged += new EventHandler(this.frictionEdit_ValueChanged);
				this.mixedFrictionEdit.ValueChanged += new EventHandler(this.frictionEdit_ValueChanged);
				this.forceEdit.UnitChanged += new EventHandler(unitValueEditCtrlF_UnitChanged);
				this.velocityEdit.UnitChanged += new EventHandler(this.unitValueEditCtrlV_UnitChanged);
				// Damping is always shown through viscousDampingEdit with _f902_ false, and is
				// only ever set by the code.
				this.viscousDampingEdit._f902_ = false;
				// On open, force is derived from velocity, friction values and damping, so the
				// starting point lies on the damping curve.
				if(this.useViscousDamping) {
					double velocity = velocityEdit.Parameter.GetMoUnitValue(); //-> Geschwindigkeit
					double mixed = mixedFrictionEdit.Parameter.GetMoUnitValue(); //-> Mixed Friction
					double breakaway = breakawayFrictionEdit.Parameter.GetMoUnitValue(); //-> Breakaway
					double damping = this.viscousDampingEdit.Parameter.GetMoUnitValue(); //-> V_m
					double force = GalriVia.FTConvert.StribeckFriction_v(velocity, breakaway, mixed, damping, this.v_M);
					this.forceEdit._f904_(force);
				}
				this.UpdateSelectedBearPoint(this.frictionCanvas.canvas);

			} catch { }
		}
		private void buttonHelp_Click(object sender, EventArgs e) {
			SharedResources.OpenHelp(this, "DLG-HELP-CYL-FRICTION");
		}
		/// <summary>
		/// The default help handling is cancelled so only the dialog's own help page opens.
		/// </summary>
		private  void buttonHelp_HelpRequested(object sender, System.ComponentModel.CancelEventArgs e) {
			e.Cancel = true;
			this.buttonHelp_Click(sender, new EventArgs());
		}
		private void CylinderFrictionForm_Resize(object sender, EventArgs e) {
		}
	}
}
