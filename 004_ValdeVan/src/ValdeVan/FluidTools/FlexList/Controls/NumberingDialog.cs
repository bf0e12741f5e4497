/*
 * A dialog that lets the user choose between alphabetic and numeric position numbering, and edit
 * the numeric layout's prefix, start number, step, postfix and zero-padding width. The constructor
 * takes the passed numberer when it is one of the two known types and checks the matching radio
 * button. The Numberer property hands back whichever of the two held numberers matches that radio
 * button. UpdateView copies the numeric settings into the controls while _updating is set, so the
 * change handlers do not write them back. Afterwards each handler writes one edited value into the
 * numeric numberer and refreshes both previews.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.ListSupport;
using GalriVia;
using Numberer = ValdeVan.FluidTools.FlexList.Base.IFlexListNumberer;
using NumericNumberer = ValdeVan.FluidTools.FlexList.Base.ListSupport.SimpleNumberer;

namespace ValdeVan.FluidTools.FlexList.Controls
{
	/// <summary>
	/// Dialog for setting the parameters of the position numbering.
	/// </summary>
	public class NumberingDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Numberer for the layout selected in the dialog
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  Numberer				Numberer { get { return radioButtonAlpha.Checked ? _alphaNumberer : (Numberer)_numericNumberer; } }

		/// <summary>The numberer chosen in the dialog, under the name the position-number control reads.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  Numberer				PosNoNumberer { get { return Numberer; } }

		/// <summary>
		/// Numberer for alphabetic layout
		/// </summary>
		AlphabeticNumberer _alphaNumberer		= new AlphabeticNumberer();
		/// <summary>
		/// Numberer for numeric layout
		/// </summary>
		NumericNumberer					_numericNumberer= new NumericNumberer {IntegerOffset = 10, IntegerIncrement = 10};

		/// <summary>
		/// True only while UpdateView fills the controls; every change handler returns at once
		/// while it is set, so values pushed into controls are not written back into the numberer.
		/// </summary>
		private bool					_updating = false;
		private IContainer components = null;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.RadioButton radioButtonAlpha;
		private System.Windows.Forms.RadioButton radioButtonNumeric;
		private System.Windows.Forms.GroupBox groupBoxAlpha;
		private System.Windows.Forms.GroupBox groupBoxNumeric;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxAlphaPreview;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.TextBox textBoxNumericPostfix;
		private System.Windows.Forms.GroupBox groupBoxNumericStartNumber;
		private System.Windows.Forms.NumericUpDown numericUpDownNumericStartNumber;
		private System.Windows.Forms.GroupBox groupBoxNumericPrefix;
		private System.Windows.Forms.TextBox textBoxNumericPrefix;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxNumericPreview;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numericUpDownNumericPad;
		private System.Windows.Forms.CheckBox checkBoxZeroPadding;
		private System.Windows.Forms.NumericUpDown numericUpDownNumericStep;
		private Label labelStepWidth;

		/// <summary>
		/// Create the numbering dialog.
		/// </summary>
		/// <param name="numberer">Actual numberer</param>
		public NumberingDialog(Numberer numberer)
		{
			InitializeComponent();
			ReplaceHelpButton();
			SharedResources.TranslateControls(this);

			// If the argument is neither type, both default numberers stay and neither radio
			// button is checked, so Numberer returns the numeric default (start 10, step 10).
			if (numberer is AlphabeticNumberer) {
				_alphaNumberer		= (AlphabeticNumberer) numberer;
				radioButtonAlpha.Checked= true;
				radioButtonNumeric.Checked= false;
			}

			if (numberer is NumericNumberer) {
				_numericNumberer		= (NumericNumberer) numberer;
				radioButtonNumeric.Checked= true;
				radioButtonAlpha.Checked= false;
			}
		}

		/// <summary>
		/// Replace the windows standard help button with the new context sensitive help button.
		/// </summary>
		private void ReplaceHelpButton()
		{
			SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);
		}


		/// <summary>
		/// Called by the new help system when the help button is clicked.
		/// </summary>
		/// <param name="sender">The help button</param>
		/// <param name="e">Parameter of the event</param>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				SharedResources.OpenHelp(this, "static-position-numbering");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Escape Key
		/// </summary>
		/// <returns>Escape Key action</returns>
		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			// Escape with no modifier closes the form directly; for a modal dialog Close leaves
			// the result as Cancel.
			if (Control.ModifierKeys == 0 && keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void NumberingDialog_Load(object sender, System.EventArgs e)
		{
			// Runs after the constructor has chosen the numberer, so the controls show its values
			// rather than the designer defaults.
			UpdateView();
		}

		/// <summary>
		/// Radio buttons in one container uncheck each other, so a change of the alphabetic button
		/// also fires this handler and one handler covers both modes.
		/// </summary>
		private void radioButtonNumeric_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
			try
			{
				UpdateView();
			}
			catch (Exception)
			{
			}
		}

		private void textBoxNumericPrefix_TextChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
			try
			{
				// The prefix and postfix boxes cap their text at 20 characters through MaxLength.
				_numericNumberer.Prefix = textBoxNumericPrefix.Text;
				UpdatePreview();
			}
			catch (Exception)
			{
			}
		}

		private void numericUpDownNumericStartNumber_ValueChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
			try
			{
				// The control limits the value to 1..1000000, so the cast to int cannot overflow.
				_numericNumberer.IntegerOffset= (int)numericUpDownNumericStartNumber.Value;
				UpdatePreview();
			}
			catch (Exception)
			{
			}

		}

		private void textBoxNumericPostfix_TextChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
			try
			{
				_numericNumberer.Postfix = textBoxNumericPostfix.Text;
				UpdatePreview();
			}
			catch (Exception)
			{
			}
		}

		private void numericUpDownNumericStep_ValueChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
			try
			{
				// The step control allows 1..1000, so the increment is never zero or negative.
				_numericNumberer.IntegerIncrement= (int)numericUpDownNumericStep.Value;
				UpdatePreview();
			}
			catch (Exception)
			{
			}
		}

		private void checkBoxZeroPadding_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
				
			try
			{
				// A width of 0 means no padding, matching how UpdateView reads IntegerMinimumWidth
				// > 0 as padding on.
				numericUpDownNumericPad.Enabled = checkBoxZeroPadding.Checked;
				if (checkBoxZeroPadding.Checked)
				{
					_numericNumberer.IntegerMinimumWidth = (int)numericUpDownNumericPad.Value;
				}
				else
				{
					_numericNumberer.IntegerMinimumWidth = 0;
				}
				UpdatePreview();
			}
			catch (Exception)
			{
			}
		}

		private void numericUpDownNumericPad_ValueChanged(object sender, System.EventArgs e)
		{
			if (_updating)
				return;
                
			try
			{
				// Pad range is 0..20; choosing 0 counts as turning padding off. Clearing the
				// checkbox re-enters checkBoxZeroPadding_CheckedChanged, which disables the pad
				// control and sets the width to 0 again.
				if (numericUpDownNumericPad.Value == 0)
				{
					_numericNumberer.IntegerMinimumWidth = 0;
					checkBoxZeroPadding.Checked = false;
				}
				else
				{
					_numericNumberer.IntegerMinimumWidth = (int)numericUpDownNumericPad.Value;
				}
				UpdatePreview();
			}
			catch (Exception)
			{
			}
		}

		private void UpdateView()
		{
			if (this.IsDisposed)
				return;
				
			try
			{
				_updating = true;
				if (radioButtonNumeric.Checked)
				{
					groupBoxNumeric.Enabled	= true;
					groupBoxAlpha.Enabled	= false;
				}
				else
				{
					groupBoxNumeric.Enabled	= false;
					groupBoxAlpha.Enabled	= true;
				}
				if (_numericNumberer != null)
				{
					textBoxNumericPrefix.Text = _numericNumberer.Prefix;
					// NumericUpDown throws when a value lies outside its Minimum and Maximum
					// (start 1..1000000, step 1..1000, pad 0..20); the catch then leaves the
					// remaining controls as they were.
					numericUpDownNumericStartNumber.Value = _numericNumberer.IntegerOffset;
					textBoxNumericPostfix.Text = _numericNumberer.Postfix;
					numericUpDownNumericStep.Value = _numericNumberer.IntegerIncrement;
					
					if (_numericNumberer.IntegerMinimumWidth > 0)
					{
						// Checking the box fires its handler, which returns because _updating is
						// set, so the pad control has to be enabled here explicitly.
						checkBoxZeroPadding.Checked = true;
						numericUpDownNumericPad.Value = _numericNumberer.IntegerMinimumWidth;
						numericUpDownNumericPad.Enabled = true;
					}
					else
					{
						checkBoxZeroPadding.Checked = false;
						numericUpDownNumericPad.Enabled = false;
					}
				}
				UpdatePreview();
			}
			catch (Exception)
			{
			}
			// Reset outside the try so that an exception during the update does not leave every
			// handler blocked.
			_updating = false;
		}

		/// <summary>
		/// Both previews are refreshed whatever the selection, so the disabled group still shows
		/// the current example text.
		/// </summary>
		private void UpdatePreview()
		{
			if (_alphaNumberer != null)
				textBoxAlphaPreview.Text = _alphaNumberer.Example();
			if (_numericNumberer != null)
				textBoxNumericPreview.Text = _numericNumberer.Example();
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			buttonHelp = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			buttonOK = new System.Windows.Forms.Button();
			radioButtonAlpha = new System.Windows.Forms.RadioButton();
			radioButtonNumeric = new System.Windows.Forms.RadioButton();
			groupBoxAlpha = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			textBoxAlphaPreview = new System.Windows.Forms.TextBox();
			groupBoxNumeric = new System.Windows.Forms.GroupBox();
			labelStepWidth = new System.Windows.Forms.Label();
			numericUpDownNumericStep = new System.Windows.Forms.NumericUpDown();
			label3 = new System.Windows.Forms.Label();
			numericUpDownNumericPad = new System.Windows.Forms.NumericUpDown();
			checkBoxZeroPadding = new System.Windows.Forms.CheckBox();
			groupBox14 = new System.Windows.Forms.GroupBox();
			textBoxNumericPostfix = new System.Windows.Forms.TextBox();
			groupBoxNumericStartNumber = new System.Windows.Forms.GroupBox();
			numericUpDownNumericStartNumber = new System.Windows.Forms.NumericUpDown();
			groupBoxNumericPrefix = new System.Windows.Forms.GroupBox();
			textBoxNumericPrefix = new System.Windows.Forms.TextBox();
			label2 = new System.Windows.Forms.Label();
			textBoxNumericPreview = new System.Windows.Forms.TextBox();
			groupBoxAlpha.SuspendLayout();
			groupBoxNumeric.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericPad)).BeginInit();
			groupBox14.SuspendLayout();
			groupBoxNumericStartNumber.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericStartNumber)).BeginInit();
			groupBoxNumericPrefix.SuspendLayout();
			SuspendLayout();
			// 
			// buttonHelp
			// 
			buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			buttonHelp.Location = new System.Drawing.Point(359, 262);
			buttonHelp.Name = "buttonHelp";
			buttonHelp.Size = new System.Drawing.Size(75, 23);
			buttonHelp.TabIndex = 6;
			buttonHelp.Text = "~ButtonHelp";
			buttonHelp.UseVisualStyleBackColor = true;
			buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(278, 262);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 5;
			buttonCancel.Text = "~ButtonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Location = new System.Drawing.Point(197, 262);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 4;
			buttonOK.Text = "~ButtonOK";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// radioButtonAlpha
			// 
			radioButtonAlpha.AutoSize = true;
			radioButtonAlpha.Location = new System.Drawing.Point(21, 188);
			radioButtonAlpha.Name = "radioButtonAlpha";
			radioButtonAlpha.Size = new System.Drawing.Size(109, 17);
			radioButtonAlpha.TabIndex = 7;
			radioButtonAlpha.TabStop = true;
			radioButtonAlpha.Text = "~ModeAlphabetic";
			radioButtonAlpha.UseVisualStyleBackColor = true;
			// 
			// radioButtonNumeric
			// 
			radioButtonNumeric.AutoSize = true;
			radioButtonNumeric.Location = new System.Drawing.Point(21, 9);
			radioButtonNumeric.Name = "radioButtonNumeric";
			radioButtonNumeric.Size = new System.Drawing.Size(96, 17);
			radioButtonNumeric.TabIndex = 8;
			radioButtonNumeric.TabStop = true;
			radioButtonNumeric.Text = "~ModeNumber";
			radioButtonNumeric.UseVisualStyleBackColor = true;
			radioButtonNumeric.CheckedChanged += new System.EventHandler(this.radioButtonNumeric_CheckedChanged);
			// 
			// groupBoxAlpha
			// 
			groupBoxAlpha.Controls.Add(label1);
			groupBoxAlpha.Controls.Add(textBoxAlphaPreview);
			groupBoxAlpha.Location = new System.Drawing.Point(12, 189);
			groupBoxAlpha.Name = "groupBoxAlpha";
			groupBoxAlpha.Size = new System.Drawing.Size(422, 59);
			groupBoxAlpha.TabIndex = 9;
			groupBoxAlpha.TabStop = false;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 32);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(78, 13);
			label1.TabIndex = 12;
			label1.Text = "~LabelPreview";
			// 
			// textBoxAlphaPreview
			// 
			textBoxAlphaPreview.Location = new System.Drawing.Point(125, 29);
			textBoxAlphaPreview.Name = "textBoxAlphaPreview";
			textBoxAlphaPreview.ReadOnly = true;
			textBoxAlphaPreview.Size = new System.Drawing.Size(289, 20);
			textBoxAlphaPreview.TabIndex = 11;
			textBoxAlphaPreview.Text = "A, B, C, D, E ...";
			// 
			// groupBoxNumeric
			// 
			groupBoxNumeric.Controls.Add(labelStepWidth);
			groupBoxNumeric.Controls.Add(numericUpDownNumericStep);
			groupBoxNumeric.Controls.Add(label3);
			groupBoxNumeric.Controls.Add(numericUpDownNumericPad);
			groupBoxNumeric.Controls.Add(checkBoxZeroPadding);
			groupBoxNumeric.Controls.Add(groupBox14);
			groupBoxNumeric.Controls.Add(groupBoxNumericStartNumber);
			groupBoxNumeric.Controls.Add(groupBoxNumericPrefix);
			groupBoxNumeric.Controls.Add(label2);
			groupBoxNumeric.Controls.Add(textBoxNumericPreview);
			groupBoxNumeric.Location = new System.Drawing.Point(12, 12);
			groupBoxNumeric.Name = "groupBoxNumeric";
			groupBoxNumeric.Size = new System.Drawing.Size(422, 171);
			groupBoxNumeric.TabIndex = 10;
			groupBoxNumeric.TabStop = false;
			// 
			// labelStepWidth
			// 
			labelStepWidth.AutoSize = true;
			labelStepWidth.Location = new System.Drawing.Point(81, 78);
			labelStepWidth.Name = "labelStepWidth";
			labelStepWidth.Size = new System.Drawing.Size(90, 13);
			labelStepWidth.TabIndex = 23;
			labelStepWidth.Text = "~LabelStepWidth";
			// 
			// numericUpDownNumericStep
			// 
			numericUpDownNumericStep.Location = new System.Drawing.Point(222, 76);
			numericUpDownNumericStep.Maximum = ((long)((1000)));
			numericUpDownNumericStep.Minimum = ((long)((1)));
			numericUpDownNumericStep.Name = "numericUpDownNumericStep";
			numericUpDownNumericStep.Size = new System.Drawing.Size(49, 20);
			numericUpDownNumericStep.TabIndex = 21;
			numericUpDownNumericStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			numericUpDownNumericStep.Value = ((long)((1)));
			numericUpDownNumericStep.ValueChanged += new System.EventHandler(this.numericUpDownNumericStep_ValueChanged);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(277, 104);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(77, 13);
			label3.TabIndex = 20;
			label3.Text = "~NumberDigits";
			// 
			// numericUpDownNumericPad
			// 
			numericUpDownNumericPad.Enabled = false;
			numericUpDownNumericPad.Location = new System.Drawing.Point(222, 102);
			numericUpDownNumericPad.Maximum = ((long)((20)));
			numericUpDownNumericPad.Name = "numericUpDownNumericPad";
			numericUpDownNumericPad.Size = new System.Drawing.Size(49, 20);
			numericUpDownNumericPad.TabIndex = 19;
			numericUpDownNumericPad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			numericUpDownNumericPad.Value = ((long)((2)));
			numericUpDownNumericPad.ValueChanged += new System.EventHandler(this.numericUpDownNumericPad_ValueChanged);
			// 
			// checkBoxZeroPadding
			// 
			checkBoxZeroPadding.AutoSize = true;
			checkBoxZeroPadding.Location = new System.Drawing.Point(61, 103);
			checkBoxZeroPadding.Name = "checkBoxZeroPadding";
			checkBoxZeroPadding.Size = new System.Drawing.Size(146, 17);
			checkBoxZeroPadding.TabIndex = 18;
			checkBoxZeroPadding.Text = "~NumberOfLeadingZeros";
			checkBoxZeroPadding.UseVisualStyleBackColor = true;
			checkBoxZeroPadding.CheckedChanged += new System.EventHandler(this.checkBoxZeroPadding_CheckedChanged);
			// 
			// groupBox14
			// 
			groupBox14.Controls.Add(textBoxNumericPostfix);
			groupBox14.Location = new System.Drawing.Point(283, 23);
			groupBox14.Name = "groupBox14";
			groupBox14.Size = new System.Drawing.Size(131, 47);
			groupBox14.TabIndex = 17;
			groupBox14.TabStop = false;
			groupBox14.Text = "~LabelPostfix";
			// 
			// textBoxNumericPostfix
			// 
			textBoxNumericPostfix.Location = new System.Drawing.Point(6, 19);
			textBoxNumericPostfix.MaxLength = 20;
			textBoxNumericPostfix.Name = "textBoxNumericPostfix";
			textBoxNumericPostfix.Size = new System.Drawing.Size(119, 20);
			textBoxNumericPostfix.TabIndex = 0;
			textBoxNumericPostfix.TextChanged += new System.EventHandler(this.textBoxNumericPostfix_TextChanged);
			// 
			// groupBoxNumericStartNumber
			// 
			groupBoxNumericStartNumber.Controls.Add(numericUpDownNumericStartNumber);
			groupBoxNumericStartNumber.Location = new System.Drawing.Point(146, 23);
			groupBoxNumericStartNumber.Name = "groupBoxNumericStartNumber";
			groupBoxNumericStartNumber.Size = new System.Drawing.Size(131, 47);
			groupBoxNumericStartNumber.TabIndex = 16;
			groupBoxNumericStartNumber.TabStop = false;
			groupBoxNumericStartNumber.Text = "~LabelStartNumber";
			// 
			// numericUpDownNumericStartNumber
			// 
			numericUpDownNumericStartNumber.Location = new System.Drawing.Point(6, 19);
			numericUpDownNumericStartNumber.Maximum = ((long)((1000000)));
			numericUpDownNumericStartNumber.Minimum = ((long)((1)));
			numericUpDownNumericStartNumber.Name = "numericUpDownNumericStartNumber";
			numericUpDownNumericStartNumber.Size = new System.Drawing.Size(119, 20);
			numericUpDownNumericStartNumber.TabIndex = 18;
			numericUpDownNumericStartNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			numericUpDownNumericStartNumber.Value = ((long)((1)));
			numericUpDownNumericStartNumber.ValueChanged += new System.EventHandler(this.numericUpDownNumericStartNumber_ValueChanged);
			// 
			// groupBoxNumericPrefix
			// 
			groupBoxNumericPrefix.Controls.Add(textBoxNumericPrefix);
			groupBoxNumericPrefix.Location = new System.Drawing.Point(9, 23);
			groupBoxNumericPrefix.Name = "groupBoxNumericPrefix";
			groupBoxNumericPrefix.Size = new System.Drawing.Size(131, 47);
			groupBoxNumericPrefix.TabIndex = 15;
			groupBoxNumericPrefix.TabStop = false;
			groupBoxNumericPrefix.Text = "~LabelPrefix";
			// 
			// textBoxNumericPrefix
			// 
			textBoxNumericPrefix.Location = new System.Drawing.Point(6, 19);
			textBoxNumericPrefix.MaxLength = 20;
			textBoxNumericPrefix.Name = "textBoxNumericPrefix";
			textBoxNumericPrefix.Size = new System.Drawing.Size(119, 20);
			textBoxNumericPrefix.TabIndex = 0;
			textBoxNumericPrefix.TextChanged += new System.EventHandler(this.textBoxNumericPrefix_TextChanged);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(6, 145);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(78, 13);
			label2.TabIndex = 14;
			label2.Text = "~LabelPreview";
			// 
			// textBoxNumericPreview
			// 
			textBoxNumericPreview.Location = new System.Drawing.Point(125, 142);
			textBoxNumericPreview.Name = "textBoxNumericPreview";
			textBoxNumericPreview.ReadOnly = true;
			textBoxNumericPreview.Size = new System.Drawing.Size(289, 20);
			textBoxNumericPreview.TabIndex = 13;
			textBoxNumericPreview.Text = "10, 20, 30, 40, 50 ...";
			// 
			// NumberingDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(446, 297);
			Controls.Add(buttonHelp);
			Controls.Add(radioButtonAlpha);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOK);
			Controls.Add(radioButtonNumeric);
			Controls.Add(groupBoxNumeric);
			Controls.Add(groupBoxAlpha);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "NumberingDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "~LabelNumbering";
			Load += new System.EventHandler(this.NumberingDialog_Load);
			groupBoxAlpha.ResumeLayout(false);
			groupBoxAlpha.PerformLayout();
			groupBoxNumeric.ResumeLayout(false);
			groupBoxNumeric.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericPad)).EndInit();
			groupBox14.ResumeLayout(false);
			groupBox14.PerformLayout();
			groupBoxNumericStartNumber.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(numericUpDownNumericStartNumber)).EndInit();
			groupBoxNumericPrefix.ResumeLayout(false);
			groupBoxNumericPrefix.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
