using ValdeVan.FluidTools.Common.Controls;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    partial class DrawingFrameEditor
    {
        private System.ComponentModel.IContainer components = null;

        private WizardTabControl _dfeTabControl;
        private System.Windows.Forms.TabPage welcomePage;
        private System.Windows.Forms.TabPage _tablesizeOrientationPage;
        private System.Windows.Forms.TabPage divisionPage;
        private System.Windows.Forms.TabPage borderPage;
        private System.Windows.Forms.TabPage titleBlockCustomizingPage;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label labelPreviewBorder;
        private System.Windows.Forms.Label labelPreviewSize;
        private System.Windows.Forms.Label labelPreviewDivision;
        private System.Windows.Forms.Label labelWelcomeMessage;
        private System.Windows.Forms.Label labelWelcomeHeader;
        private System.Windows.Forms.PictureBox pictureBoxWelcomeImage;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Label labelChangeDrawingSizeAndOrientation;
        private System.Windows.Forms.Label labelDefinePageDivision;
        private System.Windows.Forms.Label labelAdjustTheDrawingFrame;
        private System.Windows.Forms.Label labelCustomizeTheTitleBlock;
        private System.Windows.Forms.TabPage _TemplatesAndTablesPage;
        private System.Windows.Forms.Label labelPreviewTemplate;
        private System.Windows.Forms.Label labelChooseToCreateNewOrEdit;
        private System.Windows.Forms.ColumnHeader columnHeaderParameter;
        private System.Windows.Forms.ColumnHeader columnHeaderAttribute;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.TabPage titleBlockLocationPage;
        private System.Windows.Forms.Label labelPreviewLocation;
        private System.Windows.Forms.Label labelChooseThePositionOfTheTitleBlock;
        private System.Windows.Forms.TabPage savePage;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label labelPreviewSave;
        private System.Windows.Forms.Label labelReviewDrawingFrame;
        private System.Windows.Forms.Label labelDrawingFrameEndHeader;
        private System.Windows.Forms.PictureBox pictureBox5;
        private CircPreviewControl _templatePreview;
        private CircPreviewControl _previewControlPageDividerProps;
        private CircPreviewControl _borderControlPageDividerProps;
        private CircPreviewControl _titleBlockLocationPreview;
        private CircPreviewControl _titleBlockFinalPreview;
        private CircPreviewControl _drawingFramePreview;
        private System.Windows.Forms.Button buttonShowPreviewWindowCustomizing;
        private TabTemplateControl _tabPageTemplateMode;
        private TabDrawingSizeControl _tabPageTablesizeOrientationMode;
        private TabTitleBlockLocationControl _tabPageTitleBlockLocationMode;
        private TabPageDividerControl _tabPageDivisionMode;
        private TabBordersControl _tabPageBordersMode;
        private TabTitleBlockCustomizingControl _tabPageTitleBlockCustomizingMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSaveTheDrawingFrame;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonLoadNewTitleBlockTemplate;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonShowPreviewWindowTemplate;
        private System.Windows.Forms.Button buttonShowPreviewWindowSize;
        private System.Windows.Forms.Button buttonShowPreviewWindowBorder;
        private System.Windows.Forms.Button buttonShowPreviewWindowDivision;
        private System.Windows.Forms.Button buttonShowPreviewWindowLocation;
        private System.Windows.Forms.Button buttonSaveAsNewTemplate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(DrawingFrameEditor));
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.columnHeaderParameter = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAttribute = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.buttonHelp = new System.Windows.Forms.Button();
            this._dfeTabControl = new WizardTabControl();
            this.welcomePage = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxWelcomeImage = new System.Windows.Forms.PictureBox();
            this.labelWelcomeMessage = new System.Windows.Forms.Label();
            this.labelWelcomeHeader = new System.Windows.Forms.Label();
            this._TemplatesAndTablesPage = new System.Windows.Forms.TabPage();
            this.buttonShowPreviewWindowTemplate = new System.Windows.Forms.Button();
            this._tabPageTemplateMode = new TabTemplateControl();
            this._templatePreview = new CircPreviewControl();
            this.labelPreviewTemplate = new System.Windows.Forms.Label();
            this.labelChooseToCreateNewOrEdit = new System.Windows.Forms.Label();
            this._tablesizeOrientationPage = new System.Windows.Forms.TabPage();
            this.buttonShowPreviewWindowSize = new System.Windows.Forms.Button();
            this._tabPageTablesizeOrientationMode = new TabDrawingSizeControl();
            this._drawingFramePreview = new CircPreviewControl();
            this.labelChangeDrawingSizeAndOrientation = new System.Windows.Forms.Label();
            this.labelPreviewSize = new System.Windows.Forms.Label();
            this.borderPage = new System.Windows.Forms.TabPage();
            this.buttonShowPreviewWindowBorder = new System.Windows.Forms.Button();
            this._tabPageBordersMode = new TabBordersControl();
            this._borderControlPageDividerProps = new CircPreviewControl();
            this.labelAdjustTheDrawingFrame = new System.Windows.Forms.Label();
            this.labelPreviewBorder = new System.Windows.Forms.Label();
            this.divisionPage = new System.Windows.Forms.TabPage();
            this.buttonShowPreviewWindowDivision = new System.Windows.Forms.Button();
            this._tabPageDivisionMode = new TabPageDividerControl();
            this._previewControlPageDividerProps = new CircPreviewControl();
            this.labelDefinePageDivision = new System.Windows.Forms.Label();
            this.labelPreviewDivision = new System.Windows.Forms.Label();
            this.titleBlockCustomizingPage = new System.Windows.Forms.TabPage();
            this.buttonSaveAsNewTemplate = new System.Windows.Forms.Button();
            this.buttonLoadNewTitleBlockTemplate = new System.Windows.Forms.Button();
            this._tabPageTitleBlockCustomizingMode = new TabTitleBlockCustomizingControl();
            this.buttonShowPreviewWindowCustomizing = new System.Windows.Forms.Button();
            this.labelCustomizeTheTitleBlock = new System.Windows.Forms.Label();
            this.titleBlockLocationPage = new System.Windows.Forms.TabPage();
            this.buttonShowPreviewWindowLocation = new System.Windows.Forms.Button();
            this._tabPageTitleBlockLocationMode = new TabTitleBlockLocationControl();
            this._titleBlockLocationPreview = new CircPreviewControl();
            this.labelPreviewLocation = new System.Windows.Forms.Label();
            this.labelChooseThePositionOfTheTitleBlock = new System.Windows.Forms.Label();
            this.savePage = new System.Windows.Forms.TabPage();
            this.labelSaveTheDrawingFrame = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._titleBlockFinalPreview = new CircPreviewControl();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelPreviewSave = new System.Windows.Forms.Label();
            this.labelReviewDrawingFrame = new System.Windows.Forms.Label();
            this.labelDrawingFrameEndHeader = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this._dfeTabControl.SuspendLayout();
            this.welcomePage.SuspendLayout();
            this._TemplatesAndTablesPage.SuspendLayout();
            this._tablesizeOrientationPage.SuspendLayout();
            this.borderPage.SuspendLayout();
            this.divisionPage.SuspendLayout();
            this.titleBlockCustomizingPage.SuspendLayout();
            this.titleBlockLocationPage.SuspendLayout();
            this.savePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(756, 497);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "~ButtonGotoNextPage";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Enabled = false;
            this.buttonBack.Location = new System.Drawing.Point(675, 497);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "~ButtonGotoPreviousPage";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(962, 497);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFinish.Location = new System.Drawing.Point(857, 497);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(100, 23);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "~ButtonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // columnHeaderParameter
            // 
            this.columnHeaderParameter.Text = "~ColumnHeaderParameter";
            this.columnHeaderParameter.Width = 0;
            // 
            // columnHeaderAttribute
            // 
            this.columnHeaderAttribute.Text = "~ColumnHeaderAttribute";
            this.columnHeaderAttribute.Width = 100;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "~ColumnHeaderValue";
            this.columnHeaderValue.Width = 145;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(0, 0);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 0;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.DecimalPlaces = 2;
            this.numericUpDown2.Location = new System.Drawing.Point(117, 19);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(69, 20);
            this.numericUpDown2.TabIndex = 2;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(1043, 497);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 5;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // _dfeTabControl
            // 
            this._dfeTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dfeTabControl.Controls.Add(this.welcomePage);
            this._dfeTabControl.Controls.Add(this._TemplatesAndTablesPage);
            this._dfeTabControl.Controls.Add(this._tablesizeOrientationPage);
            this._dfeTabControl.Controls.Add(this.borderPage);
            this._dfeTabControl.Controls.Add(this.divisionPage);
            this._dfeTabControl.Controls.Add(this.titleBlockCustomizingPage);
            this._dfeTabControl.Controls.Add(this.titleBlockLocationPage);
            this._dfeTabControl.Controls.Add(this.savePage);
            this._dfeTabControl.Location = new System.Drawing.Point(12, 10);
            this._dfeTabControl.Name = "_dfeTabControl";
            this._dfeTabControl.SelectedIndex = 0;
            this._dfeTabControl.ShowTabHeaders = true;
            this._dfeTabControl.Size = new System.Drawing.Size(1110, 478);
            this._dfeTabControl.TabIndex = 0;
            this._dfeTabControl.SelectedIndexChanged += new System.EventHandler(this.dfeTabControl_SelectedIndexChanged);
            // 
            // welcomePage
            // 
            this.welcomePage.Controls.Add(this.label2);
            this.welcomePage.Controls.Add(this.label1);
            this.welcomePage.Controls.Add(this.pictureBoxWelcomeImage);
            this.welcomePage.Controls.Add(this.labelWelcomeMessage);
            this.welcomePage.Controls.Add(this.labelWelcomeHeader);
            this.welcomePage.Location = new System.Drawing.Point(4, 22);
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.Padding = new System.Windows.Forms.Padding(3);
            this.welcomePage.Size = new System.Drawing.Size(1102, 452);
            this.welcomePage.TabIndex = 0;
            this.welcomePage.Text = "~TabPageWelcome";
            this.welcomePage.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(194, 181);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "~JumpDirectlyToPage";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(194, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "~ClickNextToBegin";
            // 
            // pictureBoxWelcomeImage
            // 
            this.pictureBoxWelcomeImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxWelcomeImage.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWelcomeImage.Image")));
            this.pictureBoxWelcomeImage.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxWelcomeImage.Name = "pictureBoxWelcomeImage";
            this.pictureBoxWelcomeImage.Size = new System.Drawing.Size(180, 446);
            this.pictureBoxWelcomeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWelcomeImage.TabIndex = 3;
            this.pictureBoxWelcomeImage.TabStop = false;
            // 
            // labelWelcomeMessage
            // 
            this.labelWelcomeMessage.AutoSize = true;
            this.labelWelcomeMessage.Location = new System.Drawing.Point(194, 68);
            this.labelWelcomeMessage.Name = "labelWelcomeMessage";
            this.labelWelcomeMessage.Size = new System.Drawing.Size(196, 13);
            this.labelWelcomeMessage.TabIndex = 2;
            this.labelWelcomeMessage.Text = "~LabelDrawingFrameWelcomeMessage";
            // 
            // labelWelcomeHeader
            // 
            this.labelWelcomeHeader.AutoSize = true;
            this.labelWelcomeHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeHeader.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelWelcomeHeader.Location = new System.Drawing.Point(189, 19);
            this.labelWelcomeHeader.Name = "labelWelcomeHeader";
            this.labelWelcomeHeader.Size = new System.Drawing.Size(406, 25);
            this.labelWelcomeHeader.TabIndex = 1;
            this.labelWelcomeHeader.Text = "~LabelDrawingFrameWelcomeHeader";
            // 
            // _TemplatesAndTablesPage
            // 
            this._TemplatesAndTablesPage.BackColor = System.Drawing.Color.Transparent;
            this._TemplatesAndTablesPage.Controls.Add(this.buttonShowPreviewWindowTemplate);
            this._TemplatesAndTablesPage.Controls.Add(this._tabPageTemplateMode);
            this._TemplatesAndTablesPage.Controls.Add(this._templatePreview);
            this._TemplatesAndTablesPage.Controls.Add(this.labelPreviewTemplate);
            this._TemplatesAndTablesPage.Controls.Add(this.labelChooseToCreateNewOrEdit);
            this._TemplatesAndTablesPage.Location = new System.Drawing.Point(4, 22);
            this._TemplatesAndTablesPage.Name = "_TemplatesAndTablesPage";
            this._TemplatesAndTablesPage.Padding = new System.Windows.Forms.Padding(3);
            this._TemplatesAndTablesPage.Size = new System.Drawing.Size(1102, 452);
            this._TemplatesAndTablesPage.TabIndex = 5;
            this._TemplatesAndTablesPage.Text = "~TabPageNewEdit";
            this._TemplatesAndTablesPage.UseVisualStyleBackColor = true;
            // 
            // buttonShowPreviewWindowTemplate
            // 
            this.buttonShowPreviewWindowTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowTemplate.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowTemplate.Name = "buttonShowPreviewWindowTemplate";
            this.buttonShowPreviewWindowTemplate.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowTemplate.TabIndex = 36;
            this.buttonShowPreviewWindowTemplate.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowTemplate.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowTemplate.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // _tabPageTemplateMode
            // 
            this._tabPageTemplateMode.IsNoTemplate = false;
            this._tabPageTemplateMode.IsNewTemplate = true;
            this._tabPageTemplateMode.DrawingFrame = null;
            this._tabPageTemplateMode.FileName = null;
            this._tabPageTemplateMode.Location = new System.Drawing.Point(9, 40);
            this._tabPageTemplateMode.Name = "_tabPageTemplateMode";
            this._tabPageTemplateMode.Size = new System.Drawing.Size(407, 319);
            this._tabPageTemplateMode.TabIndex = 30;
            // 
            // _templatePreview
            // 
            this._templatePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._templatePreview.BackColor = System.Drawing.SystemColors.ControlDark;
            this._templatePreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._templatePreview.BackgroundBitmap = null;
            this._templatePreview.UserColumnSplitters = null;
            this._templatePreview.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._templatePreview.ImageMargin = new System.Windows.Forms.Padding(30);
            this._templatePreview.UserRowSplitters = null;
            this._templatePreview.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._templatePreview.KeepAspectRatio = true;
            this._templatePreview.UserVertDistances = null;
            this._templatePreview.Location = new System.Drawing.Point(422, 49);
            this._templatePreview.MinimumSize = new System.Drawing.Size(500, 300);
            this._templatePreview.Name = "_templatePreview";
            this._templatePreview.ShowSplitters = false;
            this._templatePreview.Size = new System.Drawing.Size(673, 397);
            this._templatePreview.TabIndex = 29;
            this._templatePreview.UserHorizDistances = null;
            this._templatePreview.ZoomFactor = 1D;
            this._templatePreview.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // labelPreviewTemplate
            // 
            this.labelPreviewTemplate.AutoSize = true;
            this.labelPreviewTemplate.Location = new System.Drawing.Point(422, 33);
            this.labelPreviewTemplate.Name = "labelPreviewTemplate";
            this.labelPreviewTemplate.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewTemplate.TabIndex = 25;
            this.labelPreviewTemplate.Text = "~LabelPreview";
            // 
            // labelChooseToCreateNewOrEdit
            // 
            this.labelChooseToCreateNewOrEdit.AutoSize = true;
            this.labelChooseToCreateNewOrEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChooseToCreateNewOrEdit.Location = new System.Drawing.Point(6, 10);
            this.labelChooseToCreateNewOrEdit.Name = "labelChooseToCreateNewOrEdit";
            this.labelChooseToCreateNewOrEdit.Size = new System.Drawing.Size(248, 16);
            this.labelChooseToCreateNewOrEdit.TabIndex = 22;
            this.labelChooseToCreateNewOrEdit.Text = "~LabelChooseToCreateNewOrEdit";
            // 
            // _tablesizeOrientationPage
            // 
            this._tablesizeOrientationPage.Controls.Add(this.buttonShowPreviewWindowSize);
            this._tablesizeOrientationPage.Controls.Add(this._tabPageTablesizeOrientationMode);
            this._tablesizeOrientationPage.Controls.Add(this._drawingFramePreview);
            this._tablesizeOrientationPage.Controls.Add(this.labelChangeDrawingSizeAndOrientation);
            this._tablesizeOrientationPage.Controls.Add(this.labelPreviewSize);
            this._tablesizeOrientationPage.Location = new System.Drawing.Point(4, 22);
            this._tablesizeOrientationPage.Name = "_tablesizeOrientationPage";
            this._tablesizeOrientationPage.Padding = new System.Windows.Forms.Padding(3);
            this._tablesizeOrientationPage.Size = new System.Drawing.Size(1102, 452);
            this._tablesizeOrientationPage.TabIndex = 1;
            this._tablesizeOrientationPage.Text = "~TabNameAndDrawingSize";
            this._tablesizeOrientationPage.UseVisualStyleBackColor = true;
            // 
            // buttonShowPreviewWindowSize
            // 
            this.buttonShowPreviewWindowSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowSize.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowSize.Name = "buttonShowPreviewWindowSize";
            this.buttonShowPreviewWindowSize.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowSize.TabIndex = 36;
            this.buttonShowPreviewWindowSize.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowSize.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowSize.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // _tabPageTablesizeOrientationMode
            // 
            this._tabPageTablesizeOrientationMode.AutoSize = true;
            this._tabPageTablesizeOrientationMode.DrawingFrame = null;
            this._tabPageTablesizeOrientationMode.Location = new System.Drawing.Point(9, 40);
            this._tabPageTablesizeOrientationMode.Name = "_tabPageTablesizeOrientationMode";
            this._tabPageTablesizeOrientationMode.Size = new System.Drawing.Size(406, 332);
            this._tabPageTablesizeOrientationMode.TabIndex = 23;
            // 
            // _drawingFramePreview
            // 
            this._drawingFramePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._drawingFramePreview.BackColor = System.Drawing.SystemColors.ControlDark;
            this._drawingFramePreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._drawingFramePreview.BackgroundBitmap = null;
            this._drawingFramePreview.UserColumnSplitters = null;
            this._drawingFramePreview.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._drawingFramePreview.ImageMargin = new System.Windows.Forms.Padding(30);
            this._drawingFramePreview.UserRowSplitters = null;
            this._drawingFramePreview.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._drawingFramePreview.KeepAspectRatio = true;
            this._drawingFramePreview.UserVertDistances = null;
            this._drawingFramePreview.Location = new System.Drawing.Point(422, 49);
            this._drawingFramePreview.MinimumSize = new System.Drawing.Size(500, 300);
            this._drawingFramePreview.Name = "_drawingFramePreview";
            this._drawingFramePreview.ShowDistances = true;
            this._drawingFramePreview.ShowSplitters = false;
            this._drawingFramePreview.Size = new System.Drawing.Size(673, 397);
            this._drawingFramePreview.TabIndex = 22;
            this._drawingFramePreview.UserHorizDistances = null;
            this._drawingFramePreview.ZoomFactor = 1D;
            this._drawingFramePreview.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // labelChangeDrawingSizeAndOrientation
            // 
            this.labelChangeDrawingSizeAndOrientation.AutoSize = true;
            this.labelChangeDrawingSizeAndOrientation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChangeDrawingSizeAndOrientation.Location = new System.Drawing.Point(6, 10);
            this.labelChangeDrawingSizeAndOrientation.Name = "labelChangeDrawingSizeAndOrientation";
            this.labelChangeDrawingSizeAndOrientation.Size = new System.Drawing.Size(298, 16);
            this.labelChangeDrawingSizeAndOrientation.TabIndex = 21;
            this.labelChangeDrawingSizeAndOrientation.Text = "~LabelChangeDrawingSizeAndOrientation";
            // 
            // labelPreviewSize
            // 
            this.labelPreviewSize.AutoSize = true;
            this.labelPreviewSize.Location = new System.Drawing.Point(422, 33);
            this.labelPreviewSize.Name = "labelPreviewSize";
            this.labelPreviewSize.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewSize.TabIndex = 20;
            this.labelPreviewSize.Text = "~LabelPreview";
            // 
            // borderPage
            // 
            this.borderPage.Controls.Add(this.buttonShowPreviewWindowBorder);
            this.borderPage.Controls.Add(this._tabPageBordersMode);
            this.borderPage.Controls.Add(this._borderControlPageDividerProps);
            this.borderPage.Controls.Add(this.labelAdjustTheDrawingFrame);
            this.borderPage.Controls.Add(this.labelPreviewBorder);
            this.borderPage.Location = new System.Drawing.Point(4, 22);
            this.borderPage.Name = "borderPage";
            this.borderPage.Padding = new System.Windows.Forms.Padding(3);
            this.borderPage.Size = new System.Drawing.Size(1102, 452);
            this.borderPage.TabIndex = 3;
            this.borderPage.Text = "~TabPagePageBorder";
            this.borderPage.UseVisualStyleBackColor = true;
            // 
            // buttonShowPreviewWindowBorder
            // 
            this.buttonShowPreviewWindowBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowBorder.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowBorder.Name = "buttonShowPreviewWindowBorder";
            this.buttonShowPreviewWindowBorder.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowBorder.TabIndex = 36;
            this.buttonShowPreviewWindowBorder.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowBorder.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowBorder.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // _tabPageBordersMode
            // 
            this._tabPageBordersMode.DrawingFrame = null;
            this._tabPageBordersMode.Location = new System.Drawing.Point(9, 40);
            this._tabPageBordersMode.Name = "_tabPageBordersMode";
            this._tabPageBordersMode.Size = new System.Drawing.Size(407, 410);
            this._tabPageBordersMode.TabIndex = 24;
            // 
            // _borderControlPageDividerProps
            // 
            this._borderControlPageDividerProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._borderControlPageDividerProps.BackColor = System.Drawing.SystemColors.ControlDark;
            this._borderControlPageDividerProps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._borderControlPageDividerProps.BackgroundBitmap = null;
            this._borderControlPageDividerProps.UserColumnSplitters = null;
            this._borderControlPageDividerProps.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._borderControlPageDividerProps.ImageMargin = new System.Windows.Forms.Padding(30);
            this._borderControlPageDividerProps.UserRowSplitters = null;
            this._borderControlPageDividerProps.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._borderControlPageDividerProps.KeepAspectRatio = true;
            this._borderControlPageDividerProps.UserVertDistances = null;
            this._borderControlPageDividerProps.Location = new System.Drawing.Point(422, 49);
            this._borderControlPageDividerProps.MinimumSize = new System.Drawing.Size(500, 300);
            this._borderControlPageDividerProps.Name = "_borderControlPageDividerProps";
            this._borderControlPageDividerProps.ShowSplitters = false;
            this._borderControlPageDividerProps.Size = new System.Drawing.Size(673, 397);
            this._borderControlPageDividerProps.TabIndex = 23;
            this._borderControlPageDividerProps.UserHorizDistances = null;
            this._borderControlPageDividerProps.ZoomFactor = 1D;
            this._borderControlPageDividerProps.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // labelAdjustTheDrawingFrame
            // 
            this.labelAdjustTheDrawingFrame.AutoSize = true;
            this.labelAdjustTheDrawingFrame.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAdjustTheDrawingFrame.Location = new System.Drawing.Point(6, 10);
            this.labelAdjustTheDrawingFrame.Name = "labelAdjustTheDrawingFrame";
            this.labelAdjustTheDrawingFrame.Size = new System.Drawing.Size(227, 16);
            this.labelAdjustTheDrawingFrame.TabIndex = 22;
            this.labelAdjustTheDrawingFrame.Text = "~LabelAdjustTheDrawingFrame";
            // 
            // labelPreviewBorder
            // 
            this.labelPreviewBorder.AutoSize = true;
            this.labelPreviewBorder.Location = new System.Drawing.Point(422, 33);
            this.labelPreviewBorder.Name = "labelPreviewBorder";
            this.labelPreviewBorder.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewBorder.TabIndex = 18;
            this.labelPreviewBorder.Text = "~LabelPreview";
            // 
            // divisionPage
            // 
            this.divisionPage.Controls.Add(this.buttonShowPreviewWindowDivision);
            this.divisionPage.Controls.Add(this._tabPageDivisionMode);
            this.divisionPage.Controls.Add(this._previewControlPageDividerProps);
            this.divisionPage.Controls.Add(this.labelDefinePageDivision);
            this.divisionPage.Controls.Add(this.labelPreviewDivision);
            this.divisionPage.Location = new System.Drawing.Point(4, 22);
            this.divisionPage.Name = "divisionPage";
            this.divisionPage.Padding = new System.Windows.Forms.Padding(3);
            this.divisionPage.Size = new System.Drawing.Size(1102, 452);
            this.divisionPage.TabIndex = 2;
            this.divisionPage.Text = "~TabPageDividerProps";
            this.divisionPage.UseVisualStyleBackColor = true;
            // 
            // buttonShowPreviewWindowDivision
            // 
            this.buttonShowPreviewWindowDivision.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowDivision.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowDivision.Name = "buttonShowPreviewWindowDivision";
            this.buttonShowPreviewWindowDivision.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowDivision.TabIndex = 36;
            this.buttonShowPreviewWindowDivision.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowDivision.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowDivision.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // _tabPageDivisionMode
            // 
            this._tabPageDivisionMode.DrawingFrame = null;
            this._tabPageDivisionMode.Location = new System.Drawing.Point(9, 40);
            this._tabPageDivisionMode.Name = "_tabPageDivisionMode";
            this._tabPageDivisionMode.Size = new System.Drawing.Size(406, 406);
            this._tabPageDivisionMode.TabIndex = 24;
            // 
            // _previewControlPageDividerProps
            // 
            this._previewControlPageDividerProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._previewControlPageDividerProps.BackColor = System.Drawing.SystemColors.ControlDark;
            this._previewControlPageDividerProps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._previewControlPageDividerProps.BackgroundBitmap = null;
            this._previewControlPageDividerProps.UserColumnSplitters = null;
            this._previewControlPageDividerProps.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._previewControlPageDividerProps.ImageMargin = new System.Windows.Forms.Padding(10, 10, 70, 70);
            this._previewControlPageDividerProps.UserRowSplitters = null;
            this._previewControlPageDividerProps.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._previewControlPageDividerProps.KeepAspectRatio = true;
            this._previewControlPageDividerProps.UserVertDistances = null;
            this._previewControlPageDividerProps.Location = new System.Drawing.Point(422, 49);
            this._previewControlPageDividerProps.MinimumSize = new System.Drawing.Size(500, 300);
            this._previewControlPageDividerProps.Name = "_previewControlPageDividerProps";
            this._previewControlPageDividerProps.Size = new System.Drawing.Size(673, 397);
            this._previewControlPageDividerProps.TabIndex = 23;
            this._previewControlPageDividerProps.UserHorizDistances = null;
            this._previewControlPageDividerProps.ZoomFactor = 1D;
            this._previewControlPageDividerProps.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // labelDefinePageDivision
            // 
            this.labelDefinePageDivision.AutoSize = true;
            this.labelDefinePageDivision.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDefinePageDivision.Location = new System.Drawing.Point(6, 10);
            this.labelDefinePageDivision.Name = "labelDefinePageDivision";
            this.labelDefinePageDivision.Size = new System.Drawing.Size(195, 16);
            this.labelDefinePageDivision.TabIndex = 22;
            this.labelDefinePageDivision.Text = "~LabelDefinePageDivision";
            // 
            // labelPreviewDivision
            // 
            this.labelPreviewDivision.AutoSize = true;
            this.labelPreviewDivision.Location = new System.Drawing.Point(422, 33);
            this.labelPreviewDivision.Name = "labelPreviewDivision";
            this.labelPreviewDivision.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewDivision.TabIndex = 20;
            this.labelPreviewDivision.Text = "~LabelPreview";
            // 
            // titleBlockCustomizingPage
            // 
            this.titleBlockCustomizingPage.Controls.Add(this.buttonSaveAsNewTemplate);
            this.titleBlockCustomizingPage.Controls.Add(this.buttonLoadNewTitleBlockTemplate);
            this.titleBlockCustomizingPage.Controls.Add(this._tabPageTitleBlockCustomizingMode);
            this.titleBlockCustomizingPage.Controls.Add(this.buttonShowPreviewWindowCustomizing);
            this.titleBlockCustomizingPage.Controls.Add(this.labelCustomizeTheTitleBlock);
            this.titleBlockCustomizingPage.Location = new System.Drawing.Point(4, 22);
            this.titleBlockCustomizingPage.Name = "titleBlockCustomizingPage";
            this.titleBlockCustomizingPage.Padding = new System.Windows.Forms.Padding(3);
            this.titleBlockCustomizingPage.Size = new System.Drawing.Size(1102, 452);
            this.titleBlockCustomizingPage.TabIndex = 4;
            this.titleBlockCustomizingPage.Text = "~TabPageTitleBlockCustomizing";
            this.titleBlockCustomizingPage.UseVisualStyleBackColor = true;
            // 
            // buttonSaveAsNewTemplate
            // 
            this.buttonSaveAsNewTemplate.Location = new System.Drawing.Point(202, 29);
            this.buttonSaveAsNewTemplate.Name = "buttonSaveAsNewTemplate";
            this.buttonSaveAsNewTemplate.Size = new System.Drawing.Size(190, 23);
            this.buttonSaveAsNewTemplate.TabIndex = 38;
            this.buttonSaveAsNewTemplate.Text = "~ButtonSaveAsNewTemplate";
            this.buttonSaveAsNewTemplate.UseVisualStyleBackColor = true;
            this.buttonSaveAsNewTemplate.Click += new System.EventHandler(this.buttonSaveAsNewTemplate_Click);
            // 
            // buttonLoadNewTitleBlockTemplate
            // 
            this.buttonLoadNewTitleBlockTemplate.Location = new System.Drawing.Point(6, 29);
            this.buttonLoadNewTitleBlockTemplate.Name = "buttonLoadNewTitleBlockTemplate";
            this.buttonLoadNewTitleBlockTemplate.Size = new System.Drawing.Size(190, 23);
            this.buttonLoadNewTitleBlockTemplate.TabIndex = 37;
            this.buttonLoadNewTitleBlockTemplate.Text = "~ButtonLoadNewTitleBlockTemplate";
            this.buttonLoadNewTitleBlockTemplate.UseVisualStyleBackColor = true;
            this.buttonLoadNewTitleBlockTemplate.Click += new System.EventHandler(this.buttonLoadNewTitleBlockTemplate_Click);
            // 
            // _tabPageTitleBlockCustomizingMode
            // 
            this._tabPageTitleBlockCustomizingMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabPageTitleBlockCustomizingMode.DrawingFrame = null;
            this._tabPageTitleBlockCustomizingMode.Location = new System.Drawing.Point(6, 58);
            this._tabPageTitleBlockCustomizingMode.Name = "_tabPageTitleBlockCustomizingMode";
            this._tabPageTitleBlockCustomizingMode.Size = new System.Drawing.Size(1090, 388);
            this._tabPageTitleBlockCustomizingMode.TabIndex = 36;
            this._tabPageTitleBlockCustomizingMode.ZoomKey = System.Windows.Forms.Keys.Control;
            // 
            // buttonShowPreviewWindowCustomizing
            // 
            this.buttonShowPreviewWindowCustomizing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowCustomizing.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowCustomizing.Name = "buttonShowPreviewWindowCustomizing";
            this.buttonShowPreviewWindowCustomizing.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowCustomizing.TabIndex = 35;
            this.buttonShowPreviewWindowCustomizing.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowCustomizing.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowCustomizing.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // labelCustomizeTheTitleBlock
            // 
            this.labelCustomizeTheTitleBlock.AutoSize = true;
            this.labelCustomizeTheTitleBlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCustomizeTheTitleBlock.Location = new System.Drawing.Point(6, 10);
            this.labelCustomizeTheTitleBlock.Name = "labelCustomizeTheTitleBlock";
            this.labelCustomizeTheTitleBlock.Size = new System.Drawing.Size(225, 16);
            this.labelCustomizeTheTitleBlock.TabIndex = 23;
            this.labelCustomizeTheTitleBlock.Text = "~LabelCustomizeTheTitleBlock";
            // 
            // titleBlockLocationPage
            // 
            this.titleBlockLocationPage.Controls.Add(this.buttonShowPreviewWindowLocation);
            this.titleBlockLocationPage.Controls.Add(this._tabPageTitleBlockLocationMode);
            this.titleBlockLocationPage.Controls.Add(this._titleBlockLocationPreview);
            this.titleBlockLocationPage.Controls.Add(this.labelPreviewLocation);
            this.titleBlockLocationPage.Controls.Add(this.labelChooseThePositionOfTheTitleBlock);
            this.titleBlockLocationPage.Location = new System.Drawing.Point(4, 22);
            this.titleBlockLocationPage.Name = "titleBlockLocationPage";
            this.titleBlockLocationPage.Padding = new System.Windows.Forms.Padding(3);
            this.titleBlockLocationPage.Size = new System.Drawing.Size(1102, 452);
            this.titleBlockLocationPage.TabIndex = 7;
            this.titleBlockLocationPage.Text = "~TabPageTitleBlockLocation";
            this.titleBlockLocationPage.UseVisualStyleBackColor = true;
            // 
            // buttonShowPreviewWindowLocation
            // 
            this.buttonShowPreviewWindowLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowPreviewWindowLocation.Location = new System.Drawing.Point(917, 7);
            this.buttonShowPreviewWindowLocation.Name = "buttonShowPreviewWindowLocation";
            this.buttonShowPreviewWindowLocation.Size = new System.Drawing.Size(178, 23);
            this.buttonShowPreviewWindowLocation.TabIndex = 36;
            this.buttonShowPreviewWindowLocation.Text = "~ButtonShowPreviewWindow";
            this.buttonShowPreviewWindowLocation.UseVisualStyleBackColor = true;
            this.buttonShowPreviewWindowLocation.Click += new System.EventHandler(this.buttonShowPreviewWindow_Click);
            // 
            // _tabPageTitleBlockLocationMode
            // 
            this._tabPageTitleBlockLocationMode.DrawingFrame = null;
            this._tabPageTitleBlockLocationMode.Location = new System.Drawing.Point(9, 40);
            this._tabPageTitleBlockLocationMode.Name = "_tabPageTitleBlockLocationMode";
            this._tabPageTitleBlockLocationMode.Size = new System.Drawing.Size(407, 206);
            this._tabPageTitleBlockLocationMode.TabIndex = 32;
            // 
            // _titleBlockLocationPreview
            // 
            this._titleBlockLocationPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._titleBlockLocationPreview.BackColor = System.Drawing.Color.DarkGray;
            this._titleBlockLocationPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._titleBlockLocationPreview.BackgroundBitmap = null;
            this._titleBlockLocationPreview.UserColumnSplitters = null;
            this._titleBlockLocationPreview.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._titleBlockLocationPreview.ImageMargin = new System.Windows.Forms.Padding(30);
            this._titleBlockLocationPreview.UserRowSplitters = null;
            this._titleBlockLocationPreview.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._titleBlockLocationPreview.KeepAspectRatio = true;
            this._titleBlockLocationPreview.UserVertDistances = null;
            this._titleBlockLocationPreview.Location = new System.Drawing.Point(422, 49);
            this._titleBlockLocationPreview.MinimumSize = new System.Drawing.Size(500, 300);
            this._titleBlockLocationPreview.Name = "_titleBlockLocationPreview";
            this._titleBlockLocationPreview.ShowSplitters = false;
            this._titleBlockLocationPreview.Size = new System.Drawing.Size(673, 397);
            this._titleBlockLocationPreview.TabIndex = 31;
            this._titleBlockLocationPreview.UserHorizDistances = null;
            this._titleBlockLocationPreview.ZoomFactor = 1D;
            this._titleBlockLocationPreview.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // labelPreviewLocation
            // 
            this.labelPreviewLocation.AutoSize = true;
            this.labelPreviewLocation.Location = new System.Drawing.Point(422, 33);
            this.labelPreviewLocation.Name = "labelPreviewLocation";
            this.labelPreviewLocation.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewLocation.TabIndex = 28;
            this.labelPreviewLocation.Text = "~LabelPreview";
            // 
            // labelChooseThePositionOfTheTitleBlock
            // 
            this.labelChooseThePositionOfTheTitleBlock.AutoSize = true;
            this.labelChooseThePositionOfTheTitleBlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChooseThePositionOfTheTitleBlock.Location = new System.Drawing.Point(6, 10);
            this.labelChooseThePositionOfTheTitleBlock.Name = "labelChooseThePositionOfTheTitleBlock";
            this.labelChooseThePositionOfTheTitleBlock.Size = new System.Drawing.Size(266, 16);
            this.labelChooseThePositionOfTheTitleBlock.TabIndex = 24;
            this.labelChooseThePositionOfTheTitleBlock.Text = "~ChooseThePositionOfTheTitleBlock";
            // 
            // savePage
            // 
            this.savePage.Controls.Add(this.labelSaveTheDrawingFrame);
            this.savePage.Controls.Add(this.label3);
            this.savePage.Controls.Add(this._titleBlockFinalPreview);
            this.savePage.Controls.Add(this.buttonSave);
            this.savePage.Controls.Add(this.labelPreviewSave);
            this.savePage.Controls.Add(this.labelReviewDrawingFrame);
            this.savePage.Controls.Add(this.labelDrawingFrameEndHeader);
            this.savePage.Controls.Add(this.pictureBox5);
            this.savePage.Location = new System.Drawing.Point(4, 22);
            this.savePage.Name = "savePage";
            this.savePage.Padding = new System.Windows.Forms.Padding(3);
            this.savePage.Size = new System.Drawing.Size(1102, 452);
            this.savePage.TabIndex = 8;
            this.savePage.Text = "~TabPageSave";
            this.savePage.UseVisualStyleBackColor = true;
            // 
            // labelSaveTheDrawingFrame
            // 
            this.labelSaveTheDrawingFrame.Location = new System.Drawing.Point(214, 208);
            this.labelSaveTheDrawingFrame.Name = "labelSaveTheDrawingFrame";
            this.labelSaveTheDrawingFrame.Size = new System.Drawing.Size(183, 43);
            this.labelSaveTheDrawingFrame.TabIndex = 36;
            this.labelSaveTheDrawingFrame.Text = "~SaveTheDrawingFrame";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(214, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(183, 43);
            this.label3.TabIndex = 35;
            this.label3.Text = "~GoBackToIndividualScreens";
            // 
            // _titleBlockFinalPreview
            // 
            this._titleBlockFinalPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._titleBlockFinalPreview.BackColor = System.Drawing.Color.DarkGray;
            this._titleBlockFinalPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._titleBlockFinalPreview.BackgroundBitmap = null;
            this._titleBlockFinalPreview.UserColumnSplitters = null;
            this._titleBlockFinalPreview.NumUserVerticalSplitters = new string[] {
        "1",
        "2",
        "3",
        "4",
        "5"};
            this._titleBlockFinalPreview.ImageMargin = new System.Windows.Forms.Padding(30);
            this._titleBlockFinalPreview.UserRowSplitters = null;
            this._titleBlockFinalPreview.NumUserHorizontalSplitters = new string[] {
        "A",
        "B",
        "C",
        "D",
        "E"};
            this._titleBlockFinalPreview.KeepAspectRatio = true;
            this._titleBlockFinalPreview.UserVertDistances = null;
            this._titleBlockFinalPreview.Location = new System.Drawing.Point(422, 86);
            this._titleBlockFinalPreview.Name = "_titleBlockFinalPreview";
            this._titleBlockFinalPreview.ShowSplitters = false;
            this._titleBlockFinalPreview.Size = new System.Drawing.Size(674, 360);
            this._titleBlockFinalPreview.TabIndex = 34;
            this._titleBlockFinalPreview.UserHorizDistances = null;
            this._titleBlockFinalPreview.ZoomFactor = 1D;
            this._titleBlockFinalPreview.ZoomKey = System.Windows.Forms.Keys.None;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(229, 293);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(143, 33);
            this.buttonSave.TabIndex = 32;
            this.buttonSave.Text = "~ButtonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelPreviewSave
            // 
            this.labelPreviewSave.AutoSize = true;
            this.labelPreviewSave.Location = new System.Drawing.Point(422, 70);
            this.labelPreviewSave.Name = "labelPreviewSave";
            this.labelPreviewSave.Size = new System.Drawing.Size(78, 13);
            this.labelPreviewSave.TabIndex = 30;
            this.labelPreviewSave.Text = "~LabelPreview";
            // 
            // labelReviewDrawingFrame
            // 
            this.labelReviewDrawingFrame.Location = new System.Drawing.Point(214, 86);
            this.labelReviewDrawingFrame.Name = "labelReviewDrawingFrame";
            this.labelReviewDrawingFrame.Size = new System.Drawing.Size(183, 43);
            this.labelReviewDrawingFrame.TabIndex = 4;
            this.labelReviewDrawingFrame.Text = "~ReviewDrawingFrame";
            // 
            // labelDrawingFrameEndHeader
            // 
            this.labelDrawingFrameEndHeader.AutoSize = true;
            this.labelDrawingFrameEndHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDrawingFrameEndHeader.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelDrawingFrameEndHeader.Location = new System.Drawing.Point(189, 19);
            this.labelDrawingFrameEndHeader.Name = "labelDrawingFrameEndHeader";
            this.labelDrawingFrameEndHeader.Size = new System.Drawing.Size(293, 25);
            this.labelDrawingFrameEndHeader.TabIndex = 3;
            this.labelDrawingFrameEndHeader.Text = "~DrawingFrameEndHeader";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(3, 3);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(180, 446);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 33;
            this.pictureBox5.TabStop = false;
            // 
            // DrawingFrameEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1134, 532);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this._dfeTabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1025, 570);
            this.Name = "DrawingFrameEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~DrawingFrameWindowTitle";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DrawingFrameEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DrawingFrameEditor_FormClosed);
            this.Load += new System.EventHandler(this.DrawingFrameEditor_Load);
            this._dfeTabControl.ResumeLayout(false);
            this.welcomePage.ResumeLayout(false);
            this.welcomePage.PerformLayout();
            this._TemplatesAndTablesPage.ResumeLayout(false);
            this._TemplatesAndTablesPage.PerformLayout();
            this._tablesizeOrientationPage.ResumeLayout(false);
            this._tablesizeOrientationPage.PerformLayout();
            this.borderPage.ResumeLayout(false);
            this.borderPage.PerformLayout();
            this.divisionPage.ResumeLayout(false);
            this.divisionPage.PerformLayout();
            this.titleBlockCustomizingPage.ResumeLayout(false);
            this.titleBlockCustomizingPage.PerformLayout();
            this.titleBlockLocationPage.ResumeLayout(false);
            this.titleBlockLocationPage.PerformLayout();
            this.savePage.ResumeLayout(false);
            this.savePage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
