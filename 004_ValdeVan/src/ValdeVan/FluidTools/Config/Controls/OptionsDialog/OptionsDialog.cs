using ValdeVan.Common;
using ValdeVan.Common.Controls;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.IO;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OptionsPageSelectionItem = ValdeVan.FluidTools.Config.Base.OptionsPage.OptionsDataMixin;
using ToolDataFileController = GalriVia.Options.FTSettingsReaderWriterFactory;

namespace ValdeVan.FluidTools.Config.Controls.OptionsDialog
{
	public partial class OptionsDialog : Form
	{
		public OptionsCollection Options
		{
			get
			{
				return this._optionsManagementControl.Options;
			}
			private set
			{
				this._optionsManagementControl.Options = value;
			}
		}

		public ToolDataFileController _toolDataFileCtrl { get; set; }

		public string ToolCommentInDataFile { get; set; }

		public Action<OptionsCollection> OpenCustomizedOptionPage
		{
			get
			{
				return this.m_OpenCustomizedOptionPage;
			}
			set
			{
				this.m_OpenCustomizedOptionPage = value;
				if (value != null)
				{
					this.buttonCustomize.Enabled = true;
					this.buttonCustomize.Visible = true;
					return;
				}
				this.buttonCustomize.Enabled = false;
				this.buttonCustomize.Visible = false;
			}
		}

		public Func<bool> BeforeImportFromFile
		{
			get;
			set;
		}

		public Func<bool> BeforeExportToFile
		{
			get;
			set;
		}

		public string DefaultFileName { get; set; } = "FluidDraw";

		public string DefaultFileExt { get; set; } = ".fdcfg";

		public string AppName { get; set; } = "FluidDraw Professional";

		private Action<OptionsCollection> m_OpenCustomizedOptionPage;

		public OptionsDialog(OptionsCollection options, OptionsPageCollection pages, OptionsPageController optionDialogController)
		{
			this.InitializeComponent();
			this.ReplaceHelpButton();

			SharedResources.TranslateControls(this);

			this.DoubleBuffered = true;

			this.Options = options.CreateCopy();

			this._optionsManagementControl.Pages = pages;
			this._optionsManagementControl.Controller = optionDialogController;

			this._toolDataFileCtrl = new ToolDataFileController();
		}

		/// <summary>
		/// Replace the standard help button with the application's help handling.
		/// </summary>
		private void ReplaceHelpButton()
		{
			//Because this control is anchored to the bottom, the location changes when we hide the 
			//help button.  Save the location before we change it...
			var oldLocationBtnImport = this.buttonImportFromFile.Location;
			var oldLocationBtnExport = this.buttonExportToFile.Location;
			var oldLocationChbxShowAll = this.checkBoxShowAllSettings.Location;
			var oldLocationBtnCustomize = this.buttonCustomize.Location;

			SharedResources.ReplaceHelpButton(this, this.buttonHelp, new System.ComponentModel.CancelEventHandler(this.buttonHelp_Click));

			//...then restore it so the toolbar buttons aren't moved down to the help button's row.
			this.buttonImportFromFile.Location = oldLocationBtnImport;
			this.buttonExportToFile.Location = oldLocationBtnExport;
			this.checkBoxShowAllSettings.Location = oldLocationChbxShowAll;
			this.buttonCustomize.Location = oldLocationBtnCustomize;
		}

		//event handler for Help button click
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			string helpRef = this._optionsManagementControl.GetHelpLinkRefForCurrentPage();
			if (!string.IsNullOrEmpty(helpRef))
				SharedResources.OpenHelp(this, helpRef);
			else
				SharedResources.OpenHelp(this, "options");
		}

		private void OptionsDialog_Load(object sender, EventArgs e)
		{
			//Persist the handle to allow translation of more strings (in particular, property page tab strings)
			SharedResources.global_dlg_handle = this.Handle;

			this._optionsManagementControl.FitSplitterDistanceToPageTitles();

			this.FitButtonsToDialog();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			var validModifierKey = System.Windows.Forms.Control.ModifierKeys == Keys.None;

			if (validModifierKey && keyData == Keys.Escape)
			{
				//Treat the ESC key like pressing Cancel
				this.buttonCancel_Click(null, null);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			var isInvalidValue = this._optionsManagementControl.UserWantsToStayOnPageToCorrectInvalidValues("~MessageCloseDialogAndLoseChanges");

			if (isInvalidValue)
				return;

			this.RestoreOptionVisibility();
			this.DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void buttonImportFromFile_Click(object sender, EventArgs e)
		{
			try
			{
				if (this._toolDataFileCtrl == null)
					return;

				//Give the controlling class a chance to save settings before importing
				if (this.BeforeImportFromFile != null)
				{
					if (!this.BeforeImportFromFile())
						return;
				}

				OpenFileDialog openOptionFileDlg = new OpenFileDialog();

				//Set OpenFileDialog properties...
				openOptionFileDlg.Title = SharedResources.TransProg("~ButtonImport");
				openOptionFileDlg.AddExtension = true;
				openOptionFileDlg.CheckFileExists = true;
				openOptionFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				openOptionFileDlg.RestoreDirectory = true;
				if (!string.IsNullOrEmpty(this.DefaultFileExt))
				{
					openOptionFileDlg.DefaultExt = this.DefaultFileExt;
					string filter = SharedResources.TransProg("~FileTypeConfigurationFile");
					filter += string.Format("(*{0})|*{0}|", this.DefaultFileExt);
					filter += SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*";
					openOptionFileDlg.Filter = filter;
				}

				if (openOptionFileDlg.ShowDialog() != DialogResult.OK)
					return;

				//Read the component data from the selected input file
				var dialogData = this._toolDataFileCtrl.ReadFromXmlFile(openOptionFileDlg.FileName);
				if (dialogData != null)
					dialogData.AppName = this.AppName;

				if (!this.Options.LoadValues(dialogData))
				{
					MessageBox.Show(SharedResources.TransProg("~MessageFailedToLoadFile"), SharedResources.TransProg("~TitleOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				//Refresh UI
				this._optionsManagementControl.RefreshOptionsControl();
				this._optionsManagementControl.UpdateAll(true);

			}
			catch (Exception exc)
			{
#if DEBUG
				MessageBox.Show(exc.ToString());
#endif
			}
		}

		private void buttonExportToFile_Click(object sender, EventArgs e)
		{
			try
			{
				var isInvalidValue = this._optionsManagementControl.UserWantsToStayOnPageToCorrectInvalidValues("~MessageExportSettingsAndLoseChanges");

				if (isInvalidValue)
					return;
				if (this._toolDataFileCtrl == null)
					return;

				//Give the controlling class a chance to save settings before exporting
				if (this.BeforeExportToFile != null)
				{
					if (!this.BeforeExportToFile())
						return;
				}

				SaveFileDialog saveOptionFileDialog = new SaveFileDialog();

				//Set SaveFileDialog properties...
				saveOptionFileDialog.Title = SharedResources.TransProg("~ButtonExport");
				saveOptionFileDialog.AddExtension = true;
				saveOptionFileDialog.CheckPathExists = true;
				saveOptionFileDialog.ValidateNames = true;
				saveOptionFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				saveOptionFileDialog.RestoreDirectory = true;

				if (!string.IsNullOrEmpty(this.DefaultFileExt))
				{
					saveOptionFileDialog.DefaultExt = this.DefaultFileExt;
					string filter = SharedResources.TransProg("~FileTypeConfigurationFile");
					filter += string.Format("(*{0})|*{0}|", this.DefaultFileExt);
					filter += SharedResources.TransProg("~FileTypeAllFiles") + " (*.*)|*.*";
					saveOptionFileDialog.Filter = filter;
				}
				if (!string.IsNullOrEmpty(this.DefaultFileName))
					saveOptionFileDialog.FileName = this.DefaultFileName;

				if (saveOptionFileDialog.ShowDialog() != DialogResult.OK)
					return;

				var dialogData = this._toolDataFileCtrl.WriteToXmlFile(saveOptionFileDialog.FileName, GalriVia.Options.UserSettings.CompressFiles.Value);
				if (dialogData != null)
				{
					dialogData.AppName = this.AppName;
					dialogData.ToolCommentInDataFile = this.ToolCommentInDataFile;
				}

				// before saving the values, restore the original option visibility
				this.RestoreOptionVisibility();

				if (!this.Options.SaveValues(dialogData))
				{
					MessageBox.Show(SharedResources.TransProg("~MessageFailedToSaveFile"), SharedResources.TransProg("~TitleOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// reset pages show all
				this.checkBoxShowAllSettings_CheckedChanged(sender, e);

			}
			catch (Exception exc)
			{
#if DEBUG
				MessageBox.Show(exc.ToString());
#else
				MessageBox.Show(SharedResources.TransProg("~MessageFailedToSaveFile"), SharedResources.TransProg("~TitleOptions"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
#endif
			}
		}

		private void buttonCustomize_Click(object sender, EventArgs e)
		{
			try
			{
				this.RestoreOptionVisibility();
				this.OpenCustomizedOptionPage?.Invoke(this.Options);
				this.checkBoxShowAllSettings_CheckedChanged(sender, e);
			}
			catch (Exception exc)
			{
#if DEBUG
				MessageBox.Show(exc.ToString());
#endif
			}
		}

		private void checkBoxShowAllSettings_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.checkBoxShowAllSettings.Checked)
				{
					this.SaveOptionVisibility();

					foreach (var opt in this.Options)
					{
						opt.Visible = true;
					}
				}
				else
				{
					this.RestoreOptionVisibility();
				}

				var originalSelectedPageIdent = this._optionsManagementControl?.CurrentlySelectedPage?.Ident;
				this._optionsManagementControl.RefreshOptionsControl();
				this._optionsManagementControl.UpdateAll(true);
				this._optionsManagementControl.SelectPage(originalSelectedPageIdent);

			}
			catch (Exception exc)
			{
#if DEBUG
				MessageBox.Show(exc.ToString());
#endif
			}
		}

		private void FitButtonsToDialog()
		{
			Point oldLocation;
			if (!this.buttonImportFromFile.Visible)
			{
				oldLocation = this.buttonImportFromFile.Location;
				var dX = oldLocation.X;
				oldLocation = this.buttonCustomize.Location;
				var dist = dX - oldLocation.X;
				oldLocation = this.checkBoxShowAllSettings.Location;
				this.checkBoxShowAllSettings.Location = new Point(oldLocation.X + (int)(dist), oldLocation.Y);
				oldLocation = this.buttonCustomize.Location;
				this.buttonCustomize.Location = new Point(oldLocation.X + (int)(dist), oldLocation.Y);
			}

			if (this.m_OpenCustomizedOptionPage == null)
			{
				oldLocation = this.buttonCustomize.Location;
				this.checkBoxShowAllSettings.Location = new Point(oldLocation.X + 6, this.checkBoxShowAllSettings.Location.Y);
			}
		}

		private Dictionary<IOption, bool> m_PreviousOptionVisibility;
		private void SaveOptionVisibility()
		{
			if (this.Options == null)
				return;

			this.m_PreviousOptionVisibility = new Dictionary<IOption, bool>();
			foreach (var option in this.Options)
			{
				this.m_PreviousOptionVisibility[option] = option.Visible;
			}
		}

		private void RestoreOptionVisibility()
		{
			if (this.m_PreviousOptionVisibility == null)
				return;

			foreach (var pair in this.m_PreviousOptionVisibility)
			{
				pair.Key.Visible = pair.Value;
			}

			this.m_PreviousOptionVisibility = null;
		}

		public void SelectPage(IOption optionToShowInDialog)
		{
			this._optionsManagementControl.SelectPage(optionToShowInDialog);
		}

		public void SelectPage(string ident)
		{
			this._optionsManagementControl.SelectPage(ident);
		}

		public void DisableImportExportButton()
		{
			this.buttonImportFromFile.Enabled = false;
			this.buttonImportFromFile.Visible = false;
			this.buttonExportToFile.Enabled = false;
			this.buttonExportToFile.Visible = false;
		}

		public void EnableCheckBoxShowAll()
		{
			this.checkBoxShowAllSettings.Enabled = true;
			this.checkBoxShowAllSettings.Visible = true;
		}

		private System.ComponentModel.IContainer components;
		private Button buttonOK;
		private Button buttonCancel;
		private Button buttonHelp;
		private Button buttonImportFromFile;
		private Button buttonExportToFile;
		private OptionsManagementControl _optionsManagementControl;
		private Button buttonCustomize;
		private CheckBox checkBoxShowAllSettings;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonImportFromFile = new System.Windows.Forms.Button();
			this.buttonExportToFile = new System.Windows.Forms.Button();
			this.buttonCustomize = new System.Windows.Forms.Button();
			this.checkBoxShowAllSettings = new System.Windows.Forms.CheckBox();
			this._optionsManagementControl = new OptionsManagementControl();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonOK.Location = new System.Drawing.Point(635, 527);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(716, 527);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonHelp.Location = new System.Drawing.Point(797, 527);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonImportFromFile
			// 
			this.buttonImportFromFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonImportFromFile.Location = new System.Drawing.Point(12, 527);
			this.buttonImportFromFile.Name = "buttonImportFromFile";
			this.buttonImportFromFile.Size = new System.Drawing.Size(125, 23);
			this.buttonImportFromFile.TabIndex = 5;
			this.buttonImportFromFile.Text = "~ButtonImport";
			this.buttonImportFromFile.UseVisualStyleBackColor = true;
			this.buttonImportFromFile.Click += new System.EventHandler(this.buttonImportFromFile_Click);
			// 
			// buttonExportToFile
			// 
			this.buttonExportToFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonExportToFile.Location = new System.Drawing.Point(143, 527);
			this.buttonExportToFile.Name = "buttonExportToFile";
			this.buttonExportToFile.Size = new System.Drawing.Size(125, 23);
			this.buttonExportToFile.TabIndex = 6;
			this.buttonExportToFile.Text = "~ButtonExport";
			this.buttonExportToFile.UseVisualStyleBackColor = true;
			this.buttonExportToFile.Click += new System.EventHandler(this.buttonExportToFile_Click);
			// 
			// buttonCustomize
			// 
			this.buttonCustomize.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonCustomize.Enabled = false;
			this.buttonCustomize.Location = new System.Drawing.Point(274, 527);
			this.buttonCustomize.Name = "buttonCustomize";
			this.buttonCustomize.Size = new System.Drawing.Size(125, 23);
			this.buttonCustomize.TabIndex = 8;
			this.buttonCustomize.Text = "~ButtonCustomize";
			this.buttonCustomize.UseVisualStyleBackColor = true;
			this.buttonCustomize.Visible = false;
			this.buttonCustomize.Click += new System.EventHandler(this.buttonCustomize_Click);
			// 
			// checkBoxShowAllSettings
			// 
			this.checkBoxShowAllSettings.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.checkBoxShowAllSettings.AutoSize = true;
			this.checkBoxShowAllSettings.Enabled = false;
			this.checkBoxShowAllSettings.Location = new System.Drawing.Point(405, 531);
			this.checkBoxShowAllSettings.Name = "checkBoxShowAllSettings";
			this.checkBoxShowAllSettings.Size = new System.Drawing.Size(140, 17);
			this.checkBoxShowAllSettings.TabIndex = 26;
			this.checkBoxShowAllSettings.Text = "~OptionShowAllSettings";
			this.checkBoxShowAllSettings.UseVisualStyleBackColor = true;
			this.checkBoxShowAllSettings.Visible = false;
			this.checkBoxShowAllSettings.CheckedChanged += new System.EventHandler(this.checkBoxShowAllSettings_CheckedChanged);
			// 
			// _optionsManagementControl
			// 
			this._optionsManagementControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._optionsManagementControl.Level1Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._optionsManagementControl.Level2Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._optionsManagementControl.ListFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._optionsManagementControl.Location = new System.Drawing.Point(12, 12);
			this._optionsManagementControl.Name = "_optionsManagementControl";
			this._optionsManagementControl.MinimumPageSize = new System.Drawing.Size(0, 0);
			this._optionsManagementControl.Size = new System.Drawing.Size(860, 509);
			this._optionsManagementControl.SplitterDistance = 200;
			this._optionsManagementControl.TabIndex = 7;
			// 
			// OptionsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 562);
			this.Controls.Add(this.checkBoxShowAllSettings);
			this.Controls.Add(this.buttonCustomize);
			this.Controls.Add(this._optionsManagementControl);
			this.Controls.Add(this.buttonExportToFile);
			this.Controls.Add(this.buttonImportFromFile);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.MinimumSize = new System.Drawing.Size(500, 200);
			this.Name = "OptionsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleOptions";
			this.Load += new System.EventHandler(this.OptionsDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	internal partial class OptionsPageSelectionListBox : CommonListBox
	{
		// Provides a graphical cue about which list box entry is currently
		// under the mouse.

		[Description("The background color of items the mouse currently hovers over.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "AliceBlue")]
		public Color SelectionColor { get; set; }

		[Description("The font to use for the first level of items in the list box.")]
		[Category("Appearance")]
		public Font Level1Font
		{
			get { return this.m_Level1Font ?? this.Font; }
			set { this.m_Level1Font = value; }
		}
		[Description("The padding to apply to the first level of items in the list box.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Padding), "5, 5, 5, 5")]
		public Padding Level1Margins { get; set; }

		[Description("The font to use for the second level of items in the list box.")]
		[Category("Appearance")]
		public Font Level2Font
		{
			get { return this.m_Level2Font ?? this.Font; }
			set { this.m_Level2Font = value; }
		}

		[Description("The padding to apply to the second level of items in the list box.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Padding), "10, 5, 10, 5")]
		public Padding Level2Margins { get; set; }

		[Description("Gets/Sets the currently selected options page.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISimpleTreeNode<OptionsPageSelectionItem> SelectedPage
		{
			get
			{
				var listItem = this.SelectedItem as ListBoxItem;
				if (listItem == null)
					return null;

				return listItem.OptionsPageNode;
			}
			set
			{
				if (value == null)
					return;

				if (this.Items.Count == 0)
					return;

				try
				{
					//Find the item to select
					ListBoxItem toSelect = null;
					foreach (var item in this.Items)
					{
						var pageItem = item as ListBoxItem;
						if (pageItem == null) continue;
						if (pageItem.OptionsPageNode == value)
						{
							toSelect = pageItem;
							break;
						}
					}

					if (toSelect != null)
						this.SelectedItem = toSelect;
				}
				catch (Exception exc)
				{
					// Unable to find anything to select, so we just leave the
					// current selection unchanged.
				}
			}
		}

		public class ListBoxItem
		{
			public ISimpleTreeNode<OptionsPageSelectionItem> OptionsPageNode { get; private set; }

			public ListBoxItem(ISimpleTreeNode<OptionsPageSelectionItem> optionsPageNode)
			{
				this.OptionsPageNode = optionsPageNode;
			}

			public override string ToString()
			{
				try
				{
					if (this.OptionsPageNode == null || this.OptionsPageNode.Data == null)
						return "Page";
					if (!string.IsNullOrEmpty(this.OptionsPageNode.Data.DisplayName))
						return this.OptionsPageNode.Data.DisplayName;
					return this.OptionsPageNode.Data.Ident;
				}
				catch (Exception exc) { }

				return base.ToString();
			}
		}

		private Font m_Level1Font;
		private Font m_Level2Font;
		private int m_iMouseIndex = -1;

		public OptionsPageSelectionListBox()
		{
			this.SelectionColor = Color.AliceBlue;
			this.Level1Margins = new Padding(5);
			this.Level2Margins = new Padding(10, 5, 10, 5);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int index = this.IndexFromPoint(e.Location);
			if (index != this.m_iMouseIndex)
			{
				this.m_iMouseIndex = index;
				this.Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.m_iMouseIndex = -1;
			this.Invalidate();
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);

			if (this.Items.Count == 0 || e.Index >= this.Items.Count)
				return;

			var listItem = this.Items[e.Index] as ListBoxItem;
			if (listItem == null)
				return;

			if (listItem.OptionsPageNode == null)
				return;

			if (listItem.OptionsPageNode.Level == 1)
			{
				e.ItemHeight = this.Level1Font.Height;
			}
			else if (listItem.OptionsPageNode.Level == 2)
			{
				e.ItemHeight = this.Level2Font.Height;
			}
			else
			{
				e.ItemHeight = this.Font.Height;
			}


			//Add the margins to the height of the rendered text
			var margins = this.GetMarginPadding(listItem.OptionsPageNode.Level);
			e.ItemHeight += margins.Vertical;

			//To prevent clipping of the list, enlarge the destination width 
			//to account for the margins too.
			e.ItemWidth += margins.Horizontal;
		}

		private Padding GetMarginPadding(int level)
		{
			Padding defaultMargin = new Padding();

			if (level == 1)
				defaultMargin += this.Level1Margins;

			if (level == 2)
				defaultMargin += this.Level2Margins;

			defaultMargin = new Padding((int)(defaultMargin.Left * SharedResources.dpi_scale), (int)(defaultMargin.Top * SharedResources.dpi_scale), (int)(defaultMargin.Right * SharedResources.dpi_scale), (int)(defaultMargin.Bottom * SharedResources.dpi_scale));

			return defaultMargin;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (this.Items.Count > 0)
			{
				e.DrawBackground();
				if (e.Index == this.m_iMouseIndex)
				{
					using (var brush = new SolidBrush(this.SelectionColor))
					{
						var rc = e.Bounds;
						rc.Inflate(-1, -1);
						e.Graphics.FillRectangle(brush, rc);
					}
				}
				if (e.Index < this.Items.Count)
				{

					StringFormat sFmt = new StringFormat();
					sFmt.Alignment = StringAlignment.Near;
					sFmt.LineAlignment = StringAlignment.Center;

					var brush = Brushes.Black;
					if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && e.Index != this.m_iMouseIndex)
						brush = Brushes.White;
					var rc = e.Bounds;
					var font = e.Font;
					Padding margins = new Padding();

					var listItem = this.Items[e.Index] as ListBoxItem;
					if (listItem != null && listItem.OptionsPageNode != null)
					{
						margins = this.GetMarginPadding(listItem.OptionsPageNode.Level);

						if (listItem.OptionsPageNode.Level == 1)
						{
							font = this.Level1Font;
						}
						if (listItem.OptionsPageNode.Level == 2)
						{
							font = this.Level2Font;
						}
					}

					//Shrink the rendered text rectangle to account for the margins
					rc.Size -= margins.Size;
					rc.Offset(margins.Left, margins.Top);

					string translatedText = SharedResources.TransProg(this.Items[e.Index].ToString(), true);
					e.Graphics.DrawString(translatedText,
							  font, 
							 brush,
							 rc,
							 sFmt);
				}
				e.DrawFocusRectangle();
			}
		}

		public void SetContents(OptionsPageCollection pages)
		{
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				if (pages != null)
				{
					if (!pages.IsEmpty)
					{
						foreach (var page in pages)
						{
							this.Items.Add(new ListBoxItem(page));
						}
					}
				}
			}
			catch (Exception exc) { }
			finally
			{
				this.EndUpdate();
			}
		}

		public int CalculateOptimalWidth()
		{
			try
			{
				if (this.Items != null && this.Items.Count > 0)
				{
					var scrollBarWidth = this.Size.Width - this.DisplayRectangle.Width;
					var dWidth = 0;
					using (var graphics = this.CreateGraphics())
					{
						foreach (var item in this.Items)
						{
							var listItem = item as ListBoxItem;
							if (listItem != null && listItem.OptionsPageNode != null)
							{
								var font = this.Font;
								var margins = this.GetMarginPadding(listItem.OptionsPageNode.Level);

								if (listItem.OptionsPageNode.Level == 1)
								{
									font = this.Level1Font;
								}

								if (listItem.OptionsPageNode.Level == 2)
								{
									font = this.Level2Font;
								}

								string translatedText = SharedResources.TransProg(listItem.ToString(), true);
								SizeF size = graphics.MeasureString(translatedText, font);
								Int32 width = Convert.ToInt32(size.Width) + margins.Horizontal + (2 * scrollBarWidth);
								if (width > dWidth)
								{
									dWidth = width;
								}
							}
						}
					}
					return dWidth;
				}
			}
			catch (Exception exc) { }
			return this.Width;
		}
	}
}
