/*
 * Provides a WinForms control for editing a cylinder component: cylinder-type radio buttons,
 * return-spring and cushioning check boxes, a five-step piston-position slider and three symbol
 * pickers for cylinder type, piston and rod. UpdateData builds one single-layer symbol per layer
 * of a shared template, sorts them into the pickers by layer-name prefix, then reads the
 * component's own layers to set every control. The initializing flag keeps the change handlers
 * fired by those writes from reassembling the component. Each later control change goes through
 * AnyChanged, which reassembles the component and then raises ConfigChanged.
 */
namespace CompCtrls
{
using System;
using System.Windows.Forms;
using GalriVia;

public class CylinderConfigCtrl : UserControl
{
	private static System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
	/// <summary>
	/// True while UpdateData writes to the controls, so that the handlers those writes trigger skip
	/// AssembleCylinder.
	/// </summary>
	private bool initializing = false;
	/// <summary>
	/// The component last passed to UpdateData; the parameterless AssembleCylinder acts on it.
	/// </summary>
	private FTComponent comp;
	/// <summary>
	/// -1 means unset; AssembleCylinder writes a start position only when the derived value is
	/// non-negative.
	/// </summary>
	double strokeLength = -1;
	double startPosition = -1;
	double startPosition1 = -1;
	/// <summary>
	/// Raised after each reassembly caused by a control change, and also during UpdateData, because
	/// only assembly checks initializing.
	/// </summary>
	public event EventHandler ConfigChanged;
	private System.ComponentModel.IContainer components;
	private GroupBox grpCylType;
	private RadioButton optDoubleRod;
	private RadioButton optDACyl;
	private RadioButton optSingleRod;
	private SymCtrl.SymbolSelectionControl symCylType;
	private GroupBox grpReturnSpring;
	private CheckBox optRspR;
	private CheckBox optRspL;
	private GroupBox grpRod;
	private SymCtrl.SymbolSelectionControl symRod;
	private GroupBox grpPiston;
	private CheckBox optCushRod2;
	private CheckBox optCushRod1;
	private CheckBox optCushRod;
	private SymCtrl.SymbolSelectionControl symPiston;
	private GroupBox grpPistonPos;
	private Label label4;
	private Label label3;
	private Label label2;
	private Label label1;
	private Label label0;
	private TrackBar slPistonPos;

	/// <summary>
	/// With a null component UpdateData returns at once and the pickers stay empty.
	/// </summary>
	public CylinderConfigCtrl(FTComponent c = null)
	{

		InitializeComponent();
		UpdateData(c);
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
			components.Dispose();
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			this.grpCylType = new System.Windows.Forms.GroupBox();
			this.optDoubleRod = new System.Windows.Forms.RadioButton();
			this.optDACyl = new System.Windows.Forms.RadioButton();
			this.optSingleRod = new System.Windows.Forms.RadioButton();
			this.symCylType = new SymCtrl.SymbolSelectionControl();
			this.grpReturnSpring = new System.Windows.Forms.GroupBox();
			this.optRspR = new System.Windows.Forms.CheckBox();
			this.optRspL = new System.Windows.Forms.CheckBox();
			this.grpRod = new System.Windows.Forms.GroupBox();
			this.symRod = new SymCtrl.SymbolSelectionControl();
			this.grpPiston = new System.Windows.Forms.GroupBox();
			this.optCushRod2 = new System.Windows.Forms.CheckBox();
			this.optCushRod1 = new System.Windows.Forms.CheckBox();
			this.optCushRod = new System.Windows.Forms.CheckBox();
			this.symPiston = new SymCtrl.SymbolSelectionControl();
			this.grpPistonPos = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label0 = new System.Windows.Forms.Label();
			this.slPistonPos = new System.Windows.Forms.TrackBar();
			this.grpCylType.SuspendLayout();
			this.grpReturnSpring.SuspendLayout();
			this.grpRod.SuspendLayout();
			this.grpPiston.SuspendLayout();
			this.grpPistonPos.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.slPistonPos)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCylType
			// 
			this.grpCylType.Controls.Add(this.optDoubleRod);
			this.grpCylType.Controls.Add(this.optDACyl);
			this.grpCylType.Controls.Add(this.optSingleRod);
			this.grpCylType.Controls.Add(this.symCylType);
			this.grpCylType.Controls.Add(this.grpReturnSpring);
			this.grpCylType.Location = new System.Drawing.Point(3, 3);
			this.grpCylType.Name = "grpCylType";
			this.grpCylType.Size = new System.Drawing.Size(551, 91);
			this.grpCylType.TabIndex = 3;
			this.grpCylType.TabStop = false;
			this.grpCylType.Text = "~LabelCylinderType";
			// 
			// optDoubleRod
			// 
			this.optDoubleRod.AutoSize = true;
			this.optDoubleRod.Image = global::CompCtrls.Properties.Resources.cylsae;
			this.optDoubleRod.Location = new System.Drawing.Point(153, 42);
			this.optDoubleRod.Name = "optDoubleRod";
			this.optDoubleRod.Size = new System.Drawing.Size(179, 17);
			this.optDoubleRod.TabIndex = 2;
			this.optDoubleRod.TabStop = true;
			this.optDoubleRod.Text = "~OptionSingleActingCylinder";
			this.optDoubleRod.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.optDoubleRod.UseVisualStyleBackColor = true;
			this.optDoubleRod.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// optDACyl
			// 
			this.optDACyl.AutoSize = true;
			this.optDACyl.Image = global::CompCtrls.Properties.Resources.cylda;
			this.optDACyl.Location = new System.Drawing.Point(153, 65);
			this.optDACyl.Name = "optDACyl";
			this.optDACyl.Size = new System.Drawing.Size(184, 17);
			this.optDACyl.TabIndex = 3;
			this.optDACyl.TabStop = true;
			this.optDACyl.Text = "~OptionDoubleActingCylinder";
			this.optDACyl.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.optDACyl.UseVisualStyleBackColor = true;
			this.optDACyl.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// optSingleRod
			// 
			this.optSingleRod.AutoSize = true;
			this.optSingleRod.Image = global::CompCtrls.Properties.Resources.cylsar;
			this.optSingleRod.Location = new System.Drawing.Point(153, 19);
			this.optSingleRod.Name = "optSingleRod";
			this.optSingleRod.Size = new System.Drawing.Size(179, 17);
			this.optSingleRod.TabIndex = 1;
			this.optSingleRod.TabStop = true;
			this.optSingleRod.Text = "~OptionSingleActingCylinder";
			this.optSingleRod.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.optSingleRod.UseVisualStyleBackColor = true;
			this.optSingleRod.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// symCylType
			// 
			this.symCylType.Location = new System.Drawing.Point(6, 28);
			this.symCylType.Name = "symCylType";
			this.symCylType.SelectedSymbol = null;
			this.symCylType.Size = new System.Drawing.Size(141, 46);
			this.symCylType.TabIndex = 0;
			// 
			// grpReturnSpring
			// 
			this.grpReturnSpring.Controls.Add(this.optRspR);
			this.grpReturnSpring.Controls.Add(this.optRspL);
			this.grpReturnSpring.Location = new System.Drawing.Point(324, 19);
			this.grpReturnSpring.Name = "grpReturnSpring";
			this.grpReturnSpring.Size = new System.Drawing.Size(221, 46);
			this.grpReturnSpring.TabIndex = 4;
			this.grpReturnSpring.TabStop = false;
			this.grpReturnSpring.Text = "~LabelReturnSpring";
			// 
			// optRspR
			// 
			this.optRspR.AutoSize = true;
			this.optRspR.Location = new System.Drawing.Point(107, 19);
			this.optRspR.Name = "optRspR";
			this.optRspR.Size = new System.Drawing.Size(89, 17);
			this.optRspR.TabIndex = 1;
			this.optRspR.Text = "~OptionRight";
			this.optRspR.UseVisualStyleBackColor = true;
			this.optRspR.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// optRspL
			// 
			this.optRspL.AutoSize = true;
			this.optRspL.Location = new System.Drawing.Point(16, 19);
			this.optRspL.Name = "optRspL";
			this.optRspL.Size = new System.Drawing.Size(82, 17);
			this.optRspL.TabIndex = 0;
			this.optRspL.Text = "~OptionLeft";
			this.optRspL.UseVisualStyleBackColor = true;
			this.optRspL.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// grpRod
			// 
			this.grpRod.Controls.Add(this.symRod);
			this.grpRod.Location = new System.Drawing.Point(327, 100);
			this.grpRod.Name = "grpRod";
			this.grpRod.Size = new System.Drawing.Size(227, 74);
			this.grpRod.TabIndex = 5;
			this.grpRod.TabStop = false;
			this.grpRod.Text = "~LabelCylinderPistonRod";
			// 
			// symRod
			// 
			this.symRod.Location = new System.Drawing.Point(6, 19);
			this.symRod.Name = "symRod";
			this.symRod.SelectedSymbol = null;
			this.symRod.Size = new System.Drawing.Size(215, 46);
			this.symRod.TabIndex = 0;
			// 
			// grpPiston
			// 
			this.grpPiston.Controls.Add(this.optCushRod2);
			this.grpPiston.Controls.Add(this.optCushRod1);
			this.grpPiston.Controls.Add(this.optCushRod);
			this.grpPiston.Controls.Add(this.symPiston);
			this.grpPiston.Controls.Add(this.grpPistonPos);
			this.grpPiston.Location = new System.Drawing.Point(3, 100);
			this.grpPiston.Name = "grpPiston";
			this.grpPiston.Size = new System.Drawing.Size(318, 192);
			this.grpPiston.TabIndex = 4;
			this.grpPiston.TabStop = false;
			this.grpPiston.Text = "~LabelCylinderPiston";
			// 
			// optCushRod2
			// 
			this.optCushRod2.AutoSize = true;
			this.optCushRod2.Location = new System.Drawing.Point(90, 65);
			this.optCushRod2.Name = "optCushRod2";
			this.optCushRod2.Size = new System.Drawing.Size(177, 17);
			this.optCushRod2.TabIndex = 4;
			this.optCushRod2.Text = "~OptionSelfAdjustingCushioning";
			this.optCushRod2.UseVisualStyleBackColor = true;
			this.optCushRod2.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// optCushRod1
			// 
			this.optCushRod1.AutoSize = true;
			this.optCushRod1.Location = new System.Drawing.Point(90, 42);
			this.optCushRod1.Name = "optCushRod1";
			this.optCushRod1.Size = new System.Drawing.Size(165, 17);
			this.optCushRod1.TabIndex = 2;
			this.optCushRod1.Text = "~OptionAdjustableCushioning";
			this.optCushRod1.UseVisualStyleBackColor = true;
			this.optCushRod1.CheckedChanged += new System.EventHandler(this.AnyChanged);
			// 
			// optCushRod
			// 
			this.optCushRod.AutoSize = true;
			this.optCushRod.Location = new System.Drawing.Point(76, 19);
			this.optCushRod.Name = "optCushRod";
			this.optCushRod.Size = new System.Drawing.Size(153, 17);
			this.optCushRod.TabIndex = 1;
			this.optCushRod.Text = "~OptionCylinderCushioning";
			this.optCushRod.UseVisualStyleBackColor = true;
			this.optCushRod.CheckedChanged += new System.EventHandler(this.optCushing_CheckedChanged);
			// 
			// symPiston
			// 
			this.symPiston.Location = new System.Drawing.Point(6, 19);
			this.symPiston.Name = "symPiston";
			this.symPiston.SelectedSymbol = null;
			this.symPiston.Size = new System.Drawing.Size(64, 46);
			this.symPiston.TabIndex = 0;
			// 
			// grpPistonPos
			// 
			this.grpPistonPos.Controls.Add(this.label4);
			this.grpPistonPos.Controls.Add(this.label3);
			this.grpPistonPos.Controls.Add(this.label2);
			this.grpPistonPos.Controls.Add(this.label1);
			this.grpPistonPos.Controls.Add(this.label0);
			this.grpPistonPos.Controls.Add(this.slPistonPos);
			this.grpPistonPos.Location = new System.Drawing.Point(6, 90);
			this.grpPistonPos.Name = "grpPistonPos";
			this.grpPistonPos.Size = new System.Drawing.Size(306, 90);
			this.grpPistonPos.TabIndex = 3;
			this.grpPistonPos.TabStop = false;
			this.grpPistonPos.Text = "~LabelCylinderPistonPosition";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(266, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(36, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "100 %";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(203, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "75 %";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(136, 67);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "50 %";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(71, 67);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "25 %";
			// 
			// label0
			// 
			this.label0.AutoSize = true;
			this.label0.Location = new System.Drawing.Point(8, 67);
			this.label0.Name = "label0";
			this.label0.Size = new System.Drawing.Size(24, 13);
			this.label0.TabIndex = 1;
			this.label0.Text = "0 %";
			// 
			// slPistonPos
			// 
			this.slPistonPos.LargeChange = 1;
			this.slPistonPos.Location = new System.Drawing.Point(6, 19);
			this.slPistonPos.Maximum = 4;
			this.slPistonPos.Name = "slPistonPos";
			this.slPistonPos.Size = new System.Drawing.Size(294, 45);
			this.slPistonPos.TabIndex = 0;
			this.slPistonPos.ValueChanged += new System.EventHandler(this.AnyChanged);
			// 
			// CylinderConfigCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpCylType);
			this.Controls.Add(this.grpRod);
			this.Controls.Add(this.grpPiston);
			this.Name = "CylinderConfigCtrl";
			this.Size = new System.Drawing.Size(572, 308);
			this.grpCylType.ResumeLayout(false);
			this.grpCylType.PerformLayout();
			this.grpReturnSpring.ResumeLayout(false);
			this.grpReturnSpring.PerformLayout();
			this.grpRod.ResumeLayout(false);
			this.grpPiston.ResumeLayout(false);
			this.grpPiston.PerformLayout();
			this.grpPistonPos.ResumeLayout(false);
			this.grpPistonPos.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.slPistonPos)).EndInit();
			this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// Looks the layer name up in confLayerMapping, then retries with every 'R' replaced by 'L', so
	/// "SPR_1" falls back to "SPL_1". Returns null when neither name is found or the lookup throws.
	/// </summary>
	private string LayerCheck(string layerName)
	{
		try
		{
			if (FTConst.confLayerMapping.ContainsKey(layerName))
			return FTConst.confLayerMapping[layerName];

			layerName = layerName.Replace('R', 'L');
			if (FTConst.confLayerMapping.ContainsKey(layerName))
				return FTConst.confLayerMapping[layerName];
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// The two cushioning sub-options exist only under the master box. Clearing them fires their
	/// own CheckedChanged, so the component can be reassembled more than once per click.
	/// </summary>
	private void optCushing_CheckedChanged(object sender, EventArgs e)
	{
		if (!optCushRod.Checked)
		optCushRod1.Checked = optCushRod2.Checked = false;
		optCushRod1.Enabled = optCushRod2.Enabled = optCushRod.Checked;
		AnyChanged();
	}

	/// <summary>
	/// Assembly comes before the event so that listeners see the updated component.
	/// </summary>
	private void AnyChanged()
	{
		AssembleCylinder();
		if(ConfigChanged!=null)
			 ConfigChanged(this, new EventArgs());
	}

	/// <summary>
	/// Makes the two cushioning sub-options exclusive. Unchecking the other box re-enters this
	/// handler, but since that box is now unchecked, nothing more is cleared.
	/// </summary>
	private void AnyChanged(object sender, EventArgs e)
	{
		if (sender == optCushRod1 && optCushRod1.Checked)
		{
			optCushRod2.Checked = false;
		}
		else if (sender == optCushRod2 && optCushRod2.Checked)
		{
			optCushRod1.Checked = false;
		}		
		AnyChanged();

	}

	/// <summary>
	/// A cylinder type whose layer name ends in "0" (such as "CT_S_0", picked when the component
	/// has no rod layer) has no rod, so the rod picker is cleared and disabled. Otherwise the
	/// picker is enabled and defaults to its first item.
	/// </summary>
	private void Ril_SelectedIndexChanged(SymCtrl.SymbolComboBox body)
	{
		if (body == this.symCylType)
		{
			FTComponent sym = symCylType.SelectedSymbol;
			if (sym != null && sym.GraphProps.Layers != null && sym.GraphProps.Layers.Length > 0)
			{
				if (sym.GraphProps.Layers[0].name.EndsWith("0"))
				{
					symRod.SelectedSymbol = null;
					symRod.Enabled = false;
				}
				else
				{
					symRod.Enabled = true;
					if (symRod.SelectedSymbol == null)
						symRod.SelectedSymbol = (FTComponent)symRod.items[0];
				}
			}
		}
		AnyChanged();
	}

	public void UpdateData(FTComponent c)
	{
		if (c == null)
			return;
		// Set before any control is written, so the handlers wired in InitializeComponent do not
		// assemble partial state.
		initializing = true;
		comp = c;

		FTComponent cyl = c.is_pneumatic_cylinder ? GalriVia.SharedResources._f33a6_ : GalriVia.SharedResources._f33a7_;
		System.Collections.Generic.Dictionary<string, FTComponent> dicSymbolsByLayerName = new System.Collections.Generic.Dictionary<string, FTComponent>();

		try
		{
			this.symCylType.items = new System.Collections.ArrayList();
			this.symCylType.CallBack = new SymCtrl.CallBackDelegate(this.Ril_SelectedIndexChanged);
			this.symPiston.items = new System.Collections.ArrayList();
			this.symPiston.CallBack = new SymCtrl.CallBackDelegate(this.Ril_SelectedIndexChanged);
			this.symRod.items = new System.Collections.ArrayList();
			this.symRod.CallBack = new SymCtrl.CallBackDelegate(this.Ril_SelectedIndexChanged);
			// Defaults are applied first, so options that the component's layers don't mention end
			// up cleared.
			this.symCylType.SelectedSymbol = this.symRod.SelectedSymbol = this.symPiston.SelectedSymbol = null;

			// Reset status of check boxes
			optCushRod2.Checked = optCushRod1.Checked = optCushRod.Checked = false;
			optRspL.Checked = optRspR.Checked = false;
			optSingleRod.Checked = true;
			slPistonPos.Value = 0;

			// Each candidate symbol holds a clone of one template layer with its reference point
			// moved to the origin, so its extent describes the layer alone. A duplicate layer name
			// makes Add throw, and the outer catch then ends loading early.
			foreach (FTComponent.ComponentGraphics.LayerInfo l in cyl.GraphProps.Layers)
			{
				FTComponent n = new FTComponent(FTObject.ObjectType.Component);
				n.DKI.description = LayerCheck(l.name);
				n.GraphProps.Layers = new FTComponent.ComponentGraphics.LayerInfo[1];
				FTComponent.ComponentGraphics.LayerInfo lay = l.Clone(true, true);
				n.GraphProps.Layers[0] = lay;
				lay.reference_x = lay.reference_y = 0;
				GalriVia.RectangleD r = lay.GetRealExtent();
				n.GraphProps.extent = new SizeD(r.Width, r.Height);
				dicSymbolsByLayerName.Add(l.name, n);

				if (l.name.StartsWith("CT_"))
					this.symCylType.items.Add(n);
				if (l.name.StartsWith("PS_"))
					this.symPiston.items.Add(n);
				// Rod candidates exclude any name that contains a "D" anywhere in it.
				if (l.name.StartsWith("PRS_") && !l.name.Contains("D"))
					this.symRod.items.Add(n);
			}

			try
			{
				// After reversal, items[0], which is used as the default, is the last matching
				// template layer.
				this.symCylType.items.Reverse();
				this.symPiston.items.Reverse();
				this.symRod.items.Reverse();
			}
			catch
			{ }
			// find out what circuit contains and activate checkboxes accordingly

			double CONPlayerRx = 0;
			double PSPlayerRx = 0;
			bool PScushed = false, SDRON = false, SDRP = false, chamber1 = false;
			// Only layers that also exist in the template are taken into account.
			foreach (FTComponent.ComponentGraphics.LayerInfo l in c.GraphProps.Layers)
			{
				if (dicSymbolsByLayerName.ContainsKey(l.name))
				{
					if (l.name.StartsWith("CON"))
					{
						CONPlayerRx = l.reference_x;
						// "1EX" does not end in "1", so the checks cannot clash; any other CON
						// name means double-acting.
						if (l.name.EndsWith("1"))
							optSingleRod.Checked = true;
						else if (l.name.EndsWith("1EX"))
							optDoubleRod.Checked = true;
						else
							optDACyl.Checked = true;
					}
					if (l.name.StartsWith("MC_") && l.name.EndsWith("_L"))
						chamber1 = true;
					if (l.name.StartsWith("SPL_"))
						optRspL.Checked = true;
					if (l.name.StartsWith("SPR_"))
						optRspR.Checked = true;
					if (l.name.StartsWith("CU_"))
					{
						optCushRod.Checked = true;
						// A "_1" suffix sets only the master box, "_4" adds self-adjusting, and
						// any other suffix adds adjustable.
						if (!(l.name.EndsWith("_1") || l.name.EndsWith("_4")))
							optCushRod1.Checked = true;
						if (l.name.EndsWith("_4"))
							optCushRod2.Checked = true;
					}
					if (l.name.StartsWith("PS_") || l.name.StartsWith("PT_"))
					{
						PSPlayerRx = l.reference_x;
						if (l.name.StartsWith("PT_"))
							PScushed = true;
						// The piston picker holds only PS_ layers, so a PT_ layer is matched
						// through its PS_ name.
						string layName = l.name.Replace("PT_", "PS_");
						foreach (FTComponent item in this.symPiston.items)
						{
							if (item.GraphProps.Layers[0].name == layName)
							{
								this.symPiston.SelectedSymbol = item;
								break;
							}
						}

					}
					if (l.name.StartsWith("PRS_") || l.name.StartsWith("PRT_"))
					{
						SDRP = true;
						if (l.name.StartsWith("PRT_")) PScushed = true;
						if (l.name.Contains("_D")) SDRON = true;
						// Strips the PRT_, _D and _C markers to reach the plain PRS_ rod symbol
						// the picker holds.
						string layName = l.name.Replace("PRT_", "PRS_");
						layName = layName.Replace("_D", "");
						layName = layName.Replace("_C", "");
						if (dicSymbolsByLayerName.ContainsKey(layName))
							symRod.SelectedSymbol = dicSymbolsByLayerName[layName];
					}
				}
			}

			try
			{
				// Example: a rod layer without PRT_ but containing "_D" gives CT_S_2. A missing
				// key throws, is caught here, and the type then falls back to items[0].
				if (!SDRP)
					this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_S_0"];
				else if (!PScushed && !SDRON)
					this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_S_1"];
				else if (!PScushed & SDRON)
					this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_S_2"];
				else if (PScushed & !SDRON)
					this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_T_1"];
				else if (PScushed & SDRON)
					if (!chamber1)
						this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_T_2_1"];
					else
						this.symCylType.SelectedSymbol = dicSymbolsByLayerName["CT_T_2_2"];
			}
			catch
			{ }



			// Derive piston position
			double diff = PSPlayerRx - CONPlayerRx;
			// The offset from connector to piston maps to slider steps of 8 units: a difference of
			// 20 exceeds 16 and gives step 2 (50 %). A difference of 8 or less keeps the reset
			// value 0.
			if (diff > 32)
				slPistonPos.Value = 4;
			else if (diff > 24)
				slPistonPos.Value = 3;
			else if (diff > 16)
				slPistonPos.Value = 2;
			else if (diff > 8)
				slPistonPos.Value = 1;
			if (!optCushRod.Checked)
				optCushRod2.Checked = optCushRod1.Checked = false;
			// Set explicitly, because the cushioning handler runs only when the master box
			// actually changes value.
			optCushRod2.Enabled = optCushRod1.Enabled = optCushRod.Checked;
			if (this.symCylType.SelectedSymbol == null)
				this.symCylType.SelectedSymbol = (FTComponent)this.symCylType.items[0];
			if (this.symPiston.SelectedSymbol == null)
				this.symPiston.SelectedSymbol = (FTComponent)this.symPiston.items[0];
			// Called once the item lists and selections are final.
			this.symCylType.Setup();
			this.symPiston.Setup();
			this.symRod.Setup();
		}

		catch
		{ }

		// Also reached after a swallowed exception, so the control never stays stuck in
		// initializing mode.
		initializing = false;
	}

	/// <summary>
	/// Assembles against a one-item list holding only comp and keeps lost connector objects.
	/// </summary>
	private void AssembleCylinder()
		{AssembleCylinder(new FTCircuit.ComponentList<FTComponent> { comp }, comp, false);}

	/// <summary>
	/// Applies the current settings to c within the whole circuit, removing connector objects left
	/// without a connection.
	/// </summary>
	public void AssembleCylinder(FTComponent c, FTCircuit circ)
		=> AssembleCylinder(circ.Components, c, true);

	void AssembleCylinder(FTCircuit.ComponentList<FTComponent> comps, FTComponent c, bool remove_lost_connector_objects)
	{
		if (initializing)
			return;



		// The slider value and maximum are passed together so the component can treat the position
		// as a fraction of the stroke.
		c.AssembleCylinder(comps, remove_lost_connector_objects, slPistonPos.Value, slPistonPos.Maximum,
			optSingleRod.Checked, optDoubleRod.Checked, optDACyl.Checked, 
			optRspL.Checked, optRspR.Checked,
			optCushRod.Checked, optCushRod1.Checked, optCushRod2.Checked,
			symCylType.SelectedSymbol,symPiston.SelectedSymbol,symRod.SelectedSymbol);
		   try
		   {
			if (slPistonPos.Maximum > 0)
			{
				// Example: a stroke of 200 at step 3 of 4 gives 150. With strokeLength at -1 the
				// result is negative and nothing is written.
				startPosition = strokeLength * slPistonPos.Value / slPistonPos.Maximum;
				if (startPosition >= 0)
				{
					if (c.is_pneumatic_cylinder_or_3_4_position_cylinder || c.is_hydraulic_cylinder_or_loading_unit || c.is_fluidic_muscle)
					{
						c._f34d1_.SetParameterValue("x", startPosition);
						c._f34d1_.SetParameterValue("xStart", startPosition);
					}
				}
				if (startPosition1 >= 0 && c.is_3_4_position_cylinder)
				{
					// Keeps x1 no greater than x and than half the stroke. With a stroke of 200, x
					// at 150 and x1 at 120, x1 becomes 100.
					if (startPosition1 > startPosition) startPosition1 = startPosition;
					if (startPosition1 > strokeLength / 2) startPosition1 = strokeLength / 2;
					c._f34d1_.SetParameterValue("x1", startPosition1);
					c._f34d1_.SetParameterValue("xStart1", startPosition1);
				}
			}
		   }
		   catch (System.Exception)
		   {
		   }
	}
 }

} // namespace
