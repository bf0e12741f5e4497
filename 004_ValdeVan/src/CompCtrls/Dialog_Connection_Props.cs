/*
 * Shows and edits the properties of one connector in a circuit, which is found again by its id
 * every time it is needed. The constructor only stores the circuit, project, rules and host
 * callbacks. Load connects the embedded attributes control to this form. Each activation refills
 * the controls through SetupDialog, unless LockSetup has frozen them, and then selects the
 * connector in the views. Apply writes the edits back to the connector's component, flags the
 * circuit and project as changed, and refills the controls. OK applies and then closes, and
 * closing tells the host to drop this form.
 */
using System;
using System.Windows.Forms;
using GalriVia;
using LabelCtrl;
using TelriBex;

namespace CompCtrls
{
	public class Dialog_Connection_Props : Form
	{
		/// <summary>
		/// When true, Activated skips SetupDialog, so that re-activating the form does not reload
		/// the connector over edits that are not yet applied. Load hands LockSetup to the
		/// attributes control as its callback.
		/// </summary>
		private bool setupLocked = false;
		/// <summary>
		/// No connector reference is kept. Each handler looks the connector up again with
		/// circ._ff5e_ and closes the form if the lookup returns null.
		/// </summary>
		private long objectId;
		public long ObjectId
		{
			get { return objectId; }
		}
		private Form parentWnd;
		private RemoveObjectPropsFormsDelegate RemoveObjectPropsForms;


		private InvalidateAllViewsDelegate InvalidateAllViews;
		private LabelCtrl.OpenCompPropsDelegate OpenCompPropsDlg;
		private LabelCtrl.SetCircuitViewCallBackDelegate SetCircuitViewCallBack;

		private GalriVia.FTCircuit circ = null;
		private GalriVia.FTProject prj = null;
		private ConnectionRules labelKb = null;
		private string originalContactNumber = "";
		private bool suggestNumbering = false;
		private bool terminalNumberAllowed = false;
		private bool terminalNameAllowed = false;

		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Label labelVariableAlias;
		public System.Windows.Forms.TextBox textBoxVariableAlias;
		public System.Windows.Forms.TextBox textBoxVariableName;
		private System.Windows.Forms.Label labelVariableName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		private LabelCtrl._c2a6_ labelAttributesCtrl;
		public System.Windows.Forms.CheckBox checkBoxSuppressInheritedData;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxContactNumber;
		private System.Windows.Forms.GroupBox groupBoxTriggeredBy;
		private System.Windows.Forms.RadioButton radioButtonLimitSwitch;
		private System.Windows.Forms.RadioButton radioButtonReedContact;
		private System.Windows.Forms.RadioButton radioButtonSwitchWithRoll;
		private System.Windows.Forms.RadioButton radioButtonReedSymbol;
		private System.Windows.Forms.RadioButton radioButtonRollSymbol;
		private System.Windows.Forms.RadioButton radioButtonLimitSymbol;
		private System.Windows.Forms.Panel panelSymbols;
		private System.Windows.Forms.CheckBox checkBoxDisplay;

		/// <summary>
		/// Does not read the connector. The controls are first filled when Activated calls
		/// SetupDialog.
		/// </summary>
		public Dialog_Connection_Props(GalriVia.FTCircuit ref_circ, GalriVia.FTProject project, long id, Form parent_wnd,
					 ConnectionRules lkb, bool scn, bool ff, bool fe,
					 InvalidateAllViewsDelegate iav,
					 LabelCtrl.OpenCompPropsDelegate ocp,
					 LabelCtrl.SetCircuitViewCallBackDelegate scv, RemoveObjectPropsFormsDelegate rop)
		{
			InitializeComponent();
			// The designer texts are "~" keys, so translation has to run after InitializeComponent
			// has created the controls.
			SharedResources.TranslateControls(this);

			// Hooks the form's title-bar help request to Dialog_HelpButtonClicked, so that it ends
			// up at the same handler as buttonHelp.
			SharedResources.ReplaceHelpButton(this, buttonHelp,
				new System.ComponentModel.CancelEventHandler(Dialog_HelpButtonClicked));

			parentWnd = parent_wnd;
			circ = ref_circ;
			prj = project;
			labelKb = lkb;

			// Parameters, display and edit of connector texts (identifier, data)
			// ------------------------------------------------------------------
			suggestNumbering = scn; // label attribute numbering suggestion allowed?
			terminalNumberAllowed = ff;  // access to terminal number allowed?
			terminalNameAllowed = fe;  // terminal name allowed?

			InvalidateAllViews = iav;
			OpenCompPropsDlg = ocp;
			SetCircuitViewCallBack = scv;
			RemoveObjectPropsForms = rop;
			objectId = id;
		}
		/// <summary>
		/// Either fills the attribute and description controls from the connector's component, or
		/// hides them all. The circuit calls are bracketed by _f2f44_(false) and _f2f46_, and the
		/// layout by SuspendLayout and ResumeLayout.
		/// </summary>
		public void SetupDialog()
		{
			GalriVia.FTConnector conn = circ._ff5e_(objectId);
			if (conn == null)
			{
				Close();
				return;
			}

			circ._f2f44_(false);

			this.SuspendLayout();

			// The same test appears in buttonHelp_Click to choose the help topic, so the two must
			// change together.
			if (conn._f3a98_ != null &&
				(!string.IsNullOrEmpty(conn._f3a98_._f13f0_) ||
				  conn._f3a98_._f3a79_))
			{
				//-------- ElectricContact --------

				checkBoxSuppressInheritedData.Visible = conn._f3a98_._f3a79_;
				textBoxDescription.Visible = labelDescription.Visible = conn._f3a98_._f3a79_;

				// Parameters, display and edit of connector texts.
				// -------------------------------------------------
				labelAttributesCtrl._f4cca_ = 0;
				labelAttributesCtrl.prj = prj;
				labelAttributesCtrl.circ = circ;
				labelAttributesCtrl._f23d_ = conn.component.ID;
				labelAttributesCtrl._f2780_ = this.labelKb;
				labelAttributesCtrl.Visible = true;
				labelAttributesCtrl._f4cd6_(conn, null);
				// The attributes can only be edited while component._f35cc_(null) returns false.
				labelAttributesCtrl.Enabled = !conn.component._f35cc_(null);
				 labelVariableAlias.Visible = false;
				 textBoxVariableAlias.Visible = false;
				 checkBoxDisplay.Visible = false;

				// The suppress box is editable only when _f39ce_ is set. Otherwise it is disabled,
				// and it is also hidden unless the DetailedDesignation setting is on.
				if (conn.component._f34d7_._f39ce_)
				{
					checkBoxSuppressInheritedData.Enabled = true;
					checkBoxSuppressInheritedData.Checked = conn.component._f34d7_._f3257_;
				}
				else
				{
					checkBoxSuppressInheritedData.Enabled = false;
					if (!GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DetailedDesignation))
						checkBoxSuppressInheritedData.Visible = false;
				}

				textBoxDescription.Text = conn.component.DKI.description;

			}
			else
			{
				//-------- no component parameters --------

				labelVariableAlias.Visible = false;
				textBoxVariableAlias.Visible = false;

				labelDescription.Visible = false;
				textBoxDescription.Visible = false;

				checkBoxSuppressInheritedData.Visible = false;
				labelAttributesCtrl.Visible = false;

				checkBoxSuppressInheritedData.Visible = false;
			}

			this.ResumeLayout();

			circ._f2f46_();
		}

		private void ButtonCancel_Click(object sender, EventArgs e) // Cancel button
		{
			parentWnd.Activate();
			Close();
		}
		/// <summary>
		/// Apply runs first. If the connector has vanished, Apply has already closed the form
		/// before Close is called again here.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e) // OK button
		{
			ButtonApply_Click(sender, e);
			parentWnd.Activate();
			Close();
		}
		/// <summary>
		/// Any exception is swallowed. The connector is selected if it is visible, otherwise its
		/// component is, and then every view is redrawn.
		/// </summary>
		private void Dialog_Activated(object sender, EventArgs e) // Activated
		{
			try
			{
				GalriVia.FTConnector conn = circ._ff5e_(objectId);
				if (conn == null)
				{
					Close();
					return;
				}

				if (!setupLocked)
				{
					SetupDialog();
				}
				circ._ff61_();
				if (conn.GraphProps.visible)
				{
					conn.SelectObject();
				}
				else
				{
					conn.component.SelectObject();
				}
				InvalidateAllViews(circ, true);
			}
			catch { }
		}
		/// <summary>
		/// Lets the host remove this form from its collection of open property forms.
		/// </summary>
		private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			RemoveObjectPropsForms(this);
		}

		/// <summary>
		/// Writes back only when the attributes control is visible, that is, when SetupDialog took
		/// the component branch. Load also gives this handler to the attributes control as its
		/// apply action.
		/// </summary>
		private void ButtonApply_Click(object sender, EventArgs e)
		{
			long id = objectId + 10;
			id -= 10;
			GalriVia.FTConnector conn = circ._ff5e_(id);
			if (conn == null)
			{
				Close();
				return;
			}

			circ._f2f44_(false);
			circ.SetChangedFlag();
			circ._f2fb2_();
			try { conn.component.changed = true; } catch { }

			if (labelAttributesCtrl.Visible)
			{
				if (conn.component._f34d7_._f39ce_)
				{
					// Stored before _f4cdd_ runs, because that call reads the new flag value
					// straight from the component.
					conn.component._f34d7_._f3257_ = this.checkBoxSuppressInheritedData.Checked;
				}
				try
				{
					labelAttributesCtrl._f4cdd_(conn.component,
								   conn.component._f34d7_._f3257_,
								   terminalNumberAllowed, terminalNameAllowed);
					conn.component.DKI.description = textBoxDescription.Text;
				}
				catch { }
			}

			// With no project, only the circuit is flagged as changed.
			if (prj != null)
			{
				prj.SetChangedFlag(circ);
			}

			// Records the edit on the circuit under the translation key of the action.
			circ._f3009_("~ActionEditConnectorProperties", true, false, -1, false, false);
			circ._f2f46_();

			// Refreshes the controls from the stored values.
			SetupDialog();
		}

		public void LockSetup(bool do_lock)
		{
			setupLocked = do_lock;
		}
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				GalriVia.FTConnector conn = circ._ff5e_(objectId);
				if (conn == null)
				{
					Close();
					return;
				}

				if (conn._f3a98_ != null &&
					(!string.IsNullOrEmpty(conn._f3a98_._f13f0_) ||
					  conn._f3a98_._f3a79_))
				{
					SharedResources.OpenHelp(this, "dialog-secondary-props");
				}
				else
				{
					SharedResources.OpenHelp(this, "dialog-con-props");
				}
			}
			catch { }
		}
		/// <summary>
		/// Cancel = true stops the default help handling, and the request is sent to
		/// buttonHelp_Click instead.
		/// </summary>
		private void Dialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			buttonHelp_Click(sender, new EventArgs());
		}
		/// <summary>
		/// Must run before the user works in the attributes control, because this is where it
		/// receives LockSetup, the host callbacks and this form's apply handler.
		/// </summary>
		private void Dialog_Load(object sender, EventArgs e)
		{
			GalriVia.FTConnector conn = circ._ff5e_(objectId);
			if (conn == null)
			{
				Close();
				return;
			}
			// Changes the title when the component's _f3a3c_ exists and has _f3966_ set.
			if (conn.component._f3a3c_ != null &&
				conn.component._f3a3c_._f3966_)
			{
				this.Text = GalriVia.SharedResources.TransProg("~ColumnHeaderElectricContact");
			}

			labelAttributesCtrl._f2bd1_ = new ActivateCallBackDelegate(LockSetup);
			labelAttributesCtrl._f4ccf_ = OpenCompPropsDlg;
			labelAttributesCtrl._f4cd0_ = SetCircuitViewCallBack;
			labelAttributesCtrl.ButtonApply_Click = ButtonApply_Click;
		}
		/// <summary>
		/// The option buttons and the symbol buttons belong to different containers, so each set is
		/// its own radio group, and these two handlers keep them matched. Checking LimitSwitch, for
		/// example, checks LimitSymbol. That raises radioButtonSymbol_CheckedChanged, which sets
		/// LimitSwitch to the value it already has, so no further event fires and the loop ends.
		/// </summary>
		private void radioButtonOption_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonLimitSwitch.Checked)
			{
				radioButtonLimitSymbol.Checked = radioButtonLimitSwitch.Checked;
			}
			if (radioButtonSwitchWithRoll.Checked)
			{
				radioButtonRollSymbol.Checked = radioButtonSwitchWithRoll.Checked;
			}
			if (radioButtonReedContact.Checked)
			{
				radioButtonReedSymbol.Checked = radioButtonReedContact.Checked;
			}
		}
		private void radioButtonSymbol_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonLimitSymbol.Checked)
			{
				radioButtonLimitSwitch.Checked = radioButtonLimitSymbol.Checked;
			}
			if (radioButtonRollSymbol.Checked)
			{
				radioButtonSwitchWithRoll.Checked = radioButtonRollSymbol.Checked;
			}
			if (radioButtonReedSymbol.Checked)
			{
				radioButtonReedContact.Checked = radioButtonReedSymbol.Checked;
			}
		}
		/// <summary>
		/// Ticks the display box when numbering suggestions are on, there was no original number,
		/// and text is now present. For example, with an empty original, typing "3" ticks the box.
		/// </summary>
		private void textBoxContactNumber_TextChanged(object sender, EventArgs e)
		{
			if (suggestNumbering && string.IsNullOrEmpty(originalContactNumber) &&
				!string.IsNullOrEmpty(textBoxContactNumber.Text))
			{
				checkBoxDisplay.Checked = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. AcceptButton is ButtonApply, so Enter applies the edits without closing
		/// the form.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(Dialog_Connection_Props));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.labelVariableAlias = new System.Windows.Forms.Label();
			this.textBoxVariableAlias = new System.Windows.Forms.TextBox();
			this.textBoxVariableName = new System.Windows.Forms.TextBox();
			this.labelVariableName = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.checkBoxSuppressInheritedData = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxContactNumber = new System.Windows.Forms.TextBox();
			this.labelAttributesCtrl = new LabelCtrl._c2a6_();
			this.groupBoxTriggeredBy = new System.Windows.Forms.GroupBox();
			this.panelSymbols = new System.Windows.Forms.Panel();
			this.radioButtonReedContact = new System.Windows.Forms.RadioButton();
			this.radioButtonSwitchWithRoll = new System.Windows.Forms.RadioButton();
			this.radioButtonLimitSwitch = new System.Windows.Forms.RadioButton();
			this.checkBoxDisplay = new System.Windows.Forms.CheckBox();
			this.radioButtonLimitSymbol = new System.Windows.Forms.RadioButton();
			this.radioButtonReedSymbol = new System.Windows.Forms.RadioButton();
			this.radioButtonRollSymbol = new System.Windows.Forms.RadioButton();
			this.groupBoxTriggeredBy.SuspendLayout();
			this.panelSymbols.SuspendLayout();
			this.SuspendLayout();
			//
			// buttonHelp
			//
			this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonHelp.Location = new System.Drawing.Point(269, 366);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 15;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			//
			// ButtonApply
			//
			this.ButtonApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(173, 366);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 14;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			//
			// ButtonCancel
			//
			this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(92, 366);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 13;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			//
			// ButtonOK
			//
			this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(11, 366);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 12;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			//
			// labelVariableAlias
			//
			this.labelVariableAlias.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelVariableAlias.AutoSize = true;
			this.labelVariableAlias.Location = new System.Drawing.Point(13, 334);
			this.labelVariableAlias.Name = "labelVariableAlias";
			this.labelVariableAlias.Size = new System.Drawing.Size(133, 13);
			this.labelVariableAlias.TabIndex = 10;
			this.labelVariableAlias.Text = "~UserDefinedVariableAlias";
			this.labelVariableAlias.Visible = false;
			//
			// textBoxVariableAlias
			//
			this.textBoxVariableAlias.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxVariableAlias.Location = new System.Drawing.Point(173, 331);
			this.textBoxVariableAlias.Name = "textBoxVariableAlias";
			this.textBoxVariableAlias.Size = new System.Drawing.Size(171, 20);
			this.textBoxVariableAlias.TabIndex = 11;
			this.textBoxVariableAlias.Visible = false;
			//
			// textBoxVariableName
			//
			this.textBoxVariableName.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.textBoxVariableName.Location = new System.Drawing.Point(173, 308);
			this.textBoxVariableName.Name = "textBoxVariableName";
			this.textBoxVariableName.ReadOnly = true;
			this.textBoxVariableName.Size = new System.Drawing.Size(171, 20);
			this.textBoxVariableName.TabIndex = 9;
			this.textBoxVariableName.Visible = false;
			//
			// labelVariableName
			//
			this.labelVariableName.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelVariableName.AutoSize = true;
			this.labelVariableName.Location = new System.Drawing.Point(13, 311);
			this.labelVariableName.Name = "labelVariableName";
			this.labelVariableName.Size = new System.Drawing.Size(131, 13);
			this.labelVariableName.TabIndex = 8;
			this.labelVariableName.Text = "~PredefinedVariableName";
			this.labelVariableName.Visible = false;
			//
			// labelDescription
			//
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(13, 15);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(93, 13);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "~LabelDescription";
			//
			// textBoxDescription
			//
			this.textBoxDescription.Location = new System.Drawing.Point(173, 12);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(171, 20);
			this.textBoxDescription.TabIndex = 1;
			//
			// checkBoxSuppressInheritedData
			//
			this.checkBoxSuppressInheritedData.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.checkBoxSuppressInheritedData.AutoSize = true;
			this.checkBoxSuppressInheritedData.Location = new System.Drawing.Point(16, 282);
			this.checkBoxSuppressInheritedData.Name = "checkBoxSuppressInheritedData";
			this.checkBoxSuppressInheritedData.Size = new System.Drawing.Size(172, 17);
			this.checkBoxSuppressInheritedData.TabIndex = 7;
			this.checkBoxSuppressInheritedData.Text = "~OptionSuppressInheritedData";
			this.checkBoxSuppressInheritedData.UseVisualStyleBackColor = true;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(149, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "~LabelElectricContactNumber";
			//
			// textBoxContactNumber
			//
			this.textBoxContactNumber.Location = new System.Drawing.Point(173, 38);
			this.textBoxContactNumber.Name = "textBoxContactNumber";
			this.textBoxContactNumber.Size = new System.Drawing.Size(70, 20);
			this.textBoxContactNumber.TabIndex = 3;
			this.textBoxContactNumber.TextChanged += new System.EventHandler(this.textBoxContactNumber_TextChanged);
			//
			// labelAttributesCtrl
			//
			this.labelAttributesCtrl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.labelAttributesCtrl.Location = new System.Drawing.Point(41, 185);
			this.labelAttributesCtrl.Margin = new System.Windows.Forms.Padding(0);
			this.labelAttributesCtrl.Name = "labelAttributesCtrl";
			this.labelAttributesCtrl.Size = new System.Drawing.Size(271, 93);
			this.labelAttributesCtrl.TabIndex = 6;
			//
			// groupBoxTriggeredBy
			//
			this.groupBoxTriggeredBy.Controls.Add(this.panelSymbols);
			this.groupBoxTriggeredBy.Controls.Add(this.radioButtonReedContact);
			this.groupBoxTriggeredBy.Controls.Add(this.radioButtonSwitchWithRoll);
			this.groupBoxTriggeredBy.Controls.Add(this.radioButtonLimitSwitch);
			this.groupBoxTriggeredBy.Location = new System.Drawing.Point(41, 70);
			this.groupBoxTriggeredBy.Name = "groupBoxTriggeredBy";
			this.groupBoxTriggeredBy.Size = new System.Drawing.Size(271, 107);
			this.groupBoxTriggeredBy.TabIndex = 5;
			this.groupBoxTriggeredBy.TabStop = false;
			this.groupBoxTriggeredBy.Text = "~ContactTriggeredBy";
			//
			// panelSymbols
			//
			this.panelSymbols.Controls.Add(this.radioButtonLimitSymbol);
			this.panelSymbols.Controls.Add(this.radioButtonReedSymbol);
			this.panelSymbols.Controls.Add(this.radioButtonRollSymbol);
			this.panelSymbols.Location = new System.Drawing.Point(6, 13);
			this.panelSymbols.Name = "panelSymbols";
			this.panelSymbols.Size = new System.Drawing.Size(30, 88);
			this.panelSymbols.TabIndex = 9;
			//
			// radioButtonReedContact
			//
			this.radioButtonReedContact.AutoSize = true;
			this.radioButtonReedContact.Location = new System.Drawing.Point(42, 77);
			this.radioButtonReedContact.Name = "radioButtonReedContact";
			this.radioButtonReedContact.Size = new System.Drawing.Size(126, 17);
			this.radioButtonReedContact.TabIndex = 5;
			this.radioButtonReedContact.TabStop = true;
			this.radioButtonReedContact.Text = "~OptionReedContact";
			this.radioButtonReedContact.UseVisualStyleBackColor = true;
			this.radioButtonReedContact.CheckedChanged += new System.EventHandler(this.radioButtonOption_CheckedChanged);
			//
			// radioButtonSwitchWithRoll
			//
			this.radioButtonSwitchWithRoll.AutoSize = true;
			this.radioButtonSwitchWithRoll.Location = new System.Drawing.Point(42, 48);
			this.radioButtonSwitchWithRoll.Name = "radioButtonSwitchWithRoll";
			this.radioButtonSwitchWithRoll.Size = new System.Drawing.Size(135, 17);
			this.radioButtonSwitchWithRoll.TabIndex = 3;
			this.radioButtonSwitchWithRoll.TabStop = true;
			this.radioButtonSwitchWithRoll.Text = "~OptionSwitchWithRoll";
			this.radioButtonSwitchWithRoll.UseVisualStyleBackColor = true;
			this.radioButtonSwitchWithRoll.CheckedChanged += new System.EventHandler(this.radioButtonOption_CheckedChanged);
			//
			// radioButtonLimitSwitch
			//
			this.radioButtonLimitSwitch.AutoSize = true;
			this.radioButtonLimitSwitch.Location = new System.Drawing.Point(44, 19);
			this.radioButtonLimitSwitch.Name = "radioButtonLimitSwitch";
			this.radioButtonLimitSwitch.Size = new System.Drawing.Size(116, 17);
			this.radioButtonLimitSwitch.TabIndex = 1;
			this.radioButtonLimitSwitch.TabStop = true;
			this.radioButtonLimitSwitch.Text = "~OptionLimitSwitch";
			this.radioButtonLimitSwitch.UseVisualStyleBackColor = true;
			this.radioButtonLimitSwitch.CheckedChanged += new System.EventHandler(this.radioButtonOption_CheckedChanged);
			//
			// checkBoxDisplay
			//
			this.checkBoxDisplay.AutoSize = true;
			this.checkBoxDisplay.Location = new System.Drawing.Point(249, 40);
			this.checkBoxDisplay.Name = "checkBoxDisplay";
			this.checkBoxDisplay.Size = new System.Drawing.Size(81, 17);
			this.checkBoxDisplay.TabIndex = 4;
			this.checkBoxDisplay.Text = "~DoDisplay";
			this.checkBoxDisplay.UseVisualStyleBackColor = true;
			//
			// radioButtonLimitSymbol
			//
			this.radioButtonLimitSymbol.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonLimitSymbol.AutoSize = true;
			this.radioButtonLimitSymbol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.radioButtonLimitSymbol.Image = CompCtrls.Properties.Resources.sw1;
			this.radioButtonLimitSymbol.Location = new System.Drawing.Point(4, 3);
			this.radioButtonLimitSymbol.Name = "radioButtonLimitSymbol";
			this.radioButtonLimitSymbol.Size = new System.Drawing.Size(22, 22);
			this.radioButtonLimitSymbol.TabIndex = 6;
			this.radioButtonLimitSymbol.UseVisualStyleBackColor = true;
			this.radioButtonLimitSymbol.CheckedChanged += new System.EventHandler(this.radioButtonSymbol_CheckedChanged);
			//
			// radioButtonReedSymbol
			//
			this.radioButtonReedSymbol.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonReedSymbol.AutoSize = true;
			this.radioButtonReedSymbol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.radioButtonReedSymbol.Image = CompCtrls.Properties.Resources.sw3;
			this.radioButtonReedSymbol.Location = new System.Drawing.Point(4, 61);
			this.radioButtonReedSymbol.Name = "radioButtonReedSymbol";
			this.radioButtonReedSymbol.Size = new System.Drawing.Size(22, 22);
			this.radioButtonReedSymbol.TabIndex = 8;
			this.radioButtonReedSymbol.UseVisualStyleBackColor = true;
			this.radioButtonReedSymbol.CheckedChanged += new System.EventHandler(this.radioButtonSymbol_CheckedChanged);
			//
			// radioButtonRollSymbol
			//
			this.radioButtonRollSymbol.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonRollSymbol.AutoSize = true;
			this.radioButtonRollSymbol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.radioButtonRollSymbol.Image = CompCtrls.Properties.Resources.sw2;
			this.radioButtonRollSymbol.Location = new System.Drawing.Point(4, 32);
			this.radioButtonRollSymbol.Name = "radioButtonRollSymbol";
			this.radioButtonRollSymbol.Size = new System.Drawing.Size(22, 22);
			this.radioButtonRollSymbol.TabIndex = 7;
			this.radioButtonRollSymbol.UseVisualStyleBackColor = true;
			this.radioButtonRollSymbol.CheckedChanged += new System.EventHandler(this.radioButtonSymbol_CheckedChanged);
			//
			// Dialog_Connection_Props
			//
			this.AcceptButton = this.ButtonApply;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(356, 401);
			this.Controls.Add(this.checkBoxDisplay);
			this.Controls.Add(this.groupBoxTriggeredBy);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxContactNumber);
			this.Controls.Add(this.checkBoxSuppressInheritedData);
			this.Controls.Add(this.labelVariableAlias);
			this.Controls.Add(this.textBoxVariableAlias);
			this.Controls.Add(this.textBoxVariableName);
			this.Controls.Add(this.labelVariableName);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelAttributesCtrl);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dialog_Connection_Props";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleConnector";
			this.Activated += new System.EventHandler(this.Dialog_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_FormClosed);
			this.Load += new System.EventHandler(this.Dialog_Load);
			this.groupBoxTriggeredBy.ResumeLayout(false);
			this.groupBoxTriggeredBy.PerformLayout();
			this.panelSymbols.ResumeLayout(false);
			this.panelSymbols.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
