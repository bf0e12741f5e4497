/*
 * A font picker built as a user control. On Load it sizes its group boxes to the control, reloads
 * the font list from the installed families and sets the inputs from SelectedFont. After that
 * every change to the name, size or style check boxes calls UpdatePreview. UpdatePreview builds a
 * new Font and puts it on the sample label, on fd and in SelectedFont. Each font it builds is kept
 * in _createdFonts until the handle is destroyed, and fonts still in use are left undisposed then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

using GalriVia;

namespace FTFontDialog
{
    public class FTFontDialog : UserControl
    {
        /// <summary>
        /// Set to the control's own Font in the constructor. Set it before Load, because Load reads
        /// it to fill in the inputs.
        /// </summary>
        public Font SelectedFont = null;

        /// <summary>
        /// UpdatePreview clamps sizes into MinFontSize..MaxFontSize. Both default to 0, and with
        /// MaxFontSize at 0 any positive size is clamped to 0.
        /// </summary>
        public int MinFontSize { get; set; }
        public int MaxFontSize { get; set; }

        private IContainer components = null;
        private FontDialog fontDialog1;
        private GroupBox groupBoxFont;
        private GroupBox groupBoxFontStyle;
        private GroupBox groupBoxFontSize;
        private ComboBox comboBoxFontSize;
        private GroupBox groupBoxSample;
        private Label labelSample;
        private CheckBox checkBoxBold;
        private CheckBox checkBoxUnderline;
        private CheckBox checkBoxStrikeout;
        private CheckBox checkBoxItalic;
        private ValdeVan.Common.Controls.FontComboBox fontComboBox;

        /// <summary>
        /// Starts true, so handlers raised while the designer code runs and while Load fills in the
        /// inputs do nothing. Load clears it. UpdatePreview sets it again around its own write to
        /// the size text so TextChanged does not run the preview again.
        /// </summary>
        private bool _isUpdating = true;

        /// <summary>
        /// A separate FontDialog from fontDialog1. It is given each preview font.
        /// </summary>
        private FontDialog fd = new FontDialog();
        private List<Font> _createdFonts = new List<Font>();

        public FTFontDialog()
        {
            InitializeComponent();

            SelectedFont = this.Font;

            GalriVia.SharedResources.TranslateControls(this);

            this.HandleDestroyed += OnHandleDestroyed;
        }

        private void OnHandleDestroyed(object sender, EventArgs e)
        {
            try
            {
                foreach (Font font in _createdFonts)
                {
                    // Fonts still held by SelectedFont or the sample label are skipped. Errors are
                    // swallowed.
                    if (font != SelectedFont && font != labelSample.Font)
                        font.Dispose();
                }
                _createdFonts.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Returns names in the order of InstalledFontCollection.Families, or null if anything
        /// throws. Load treats null as keeping the items already in the list.
        /// </summary>
        private string[] GetInstalledFontNames()
        {
            List<string> lst = new List<string>();
            try
            {
                using (InstalledFontCollection fonts = new InstalledFontCollection())
                {
                    FontFamily[] familyArray = fonts.Families;
                    for (int i = 0; i < familyArray.Length; i++)
                    {
                        string name = familyArray[i].Name;
                        lst.Add(name);
                    }
                }

                return lst.ToArray();
            }
            catch { }
            return null;
        }

        private void UpdatePreview()
        {
            if (_isUpdating) return;
            try
            {
                // An empty size box gives no preview and leaves SelectedFont unchanged.
                if (!string.IsNullOrEmpty(comboBoxFontSize.Text))
                {
                    FontStyle fontstyle = FontStyle.Regular;
                    if (checkBoxBold.Checked)
                        fontstyle |= FontStyle.Bold;
                    if (checkBoxItalic.Checked)
                        fontstyle |= FontStyle.Italic;
                    if (checkBoxStrikeout.Checked)
                        fontstyle |= FontStyle.Strikeout;
                    if (checkBoxUnderline.Checked)
                        fontstyle |= FontStyle.Underline;

                    float sz = 10;

                    // A comma is taken as the decimal point. If parsing fails, sz is 0 and the
                    // minimum branch applies. With MinFontSize 6 that gives Math.Max(10, 6) = 10,
                    // and with MinFontSize 12 it gives 12.
                    float.TryParse(comboBoxFontSize.Text.Replace(",", "."), NumberStyles.Float, SharedResources._f138_, out sz);
                    if (sz < MinFontSize)
                        sz = Math.Max(10, MinFontSize);

                    if (sz > MaxFontSize)
                        sz = MaxFontSize;

                    // Math.Round rounds halves to even, so 10.5 gives 10 and 11.5 gives 12. The
                    // whole number is shown to the user, and the Font is built from its FTConvert
                    // device size.
                    int userSz = (int)Math.Round(sz);
                    sz = FTConvert.GetDeviceFontSize(userSz);

                    Font fnt = new Font(fontComboBox.Text, sz, fontstyle);
                    // The normalised size is written back under the flag, so "7,4" becomes "7"
                    // without a second preview.
                    _isUpdating = true;
                    string s1 = userSz.ToString(SharedResources._f138_);

                    if (s1 != comboBoxFontSize.Text)
                        comboBoxFontSize.Text = s1;
                    _isUpdating = false;

                    fd.Font = fnt;

                    labelSample.Font = fnt;

                    // Earlier fonts may still be held by fd or by callers, so they are not
                    // disposed here. That waits for OnHandleDestroyed.
                    _createdFonts.Add(fnt);

                    SelectedFont = fnt;
                }
            }
            catch { }
        }

        private void fontComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void comboBoxFontSize_TextChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void checkBoxItalic_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void FTFontDialog_Load(object sender, EventArgs e)
        {
            // The size and sample boxes sit on the bottom edge less margins, the style box stacks
            // above the sample, and the font box takes the rest of the height and the full width.
            groupBoxFontSize.Top = this.Height - groupBoxFontSize.Height - groupBoxFontSize.Margin.Bottom - this.Margin.Bottom - this.Margin.Top;

            groupBoxSample.Top = this.Height - groupBoxSample.Height - groupBoxSample.Margin.Bottom - this.Margin.Bottom - this.Margin.Top;
            groupBoxFontStyle.Top = groupBoxSample.Top - groupBoxFontStyle.Height - groupBoxSample.Margin.Top - groupBoxFontStyle.Margin.Bottom;

            groupBoxFont.Height = this.Height - groupBoxFontSize.Height - this.Margin.Top - this.Margin.Bottom - groupBoxFontSize.Margin.Top - groupBoxFontSize.Margin.Bottom - groupBoxFont.Margin.Bottom;
            groupBoxFont.Width = this.Width - groupBoxFont.Margin.Left - groupBoxFont.Margin.Right;

            try
            {
                // Outside design mode the list is always replaced by the installed fonts. In
                // design mode the designer's list stays unless it is empty.
                if (fontComboBox.Items.Count < 1 || !DesignMode)
                {
                    var ss = GetInstalledFontNames();
                    if (ss != null)
                    {
                        fontComboBox.Items.Clear();

                        fontComboBox.Items.AddRange(ss);
                    }
                }
            }
            catch
            { }
            if (SelectedFont != null)
            {
                fontComboBox.Text = SelectedFont.FontFamily.Name;
                // Shown size uses FTConvert.GetUserFontSize.
                comboBoxFontSize.Text = FTConvert.GetUserFontSize(SelectedFont.Size).ToString();

                // Boxes are only ticked, never cleared. While _isUpdating is true these changes do
                // not preview.
                if (SelectedFont.Bold)
                    checkBoxBold.Checked = true;

                if (SelectedFont.Italic)
                    checkBoxItalic.Checked = true;

                if (SelectedFont.Underline)
                    checkBoxUnderline.Checked = true;

                if (SelectedFont.Strikeout)
                    checkBoxStrikeout.Checked = true;
            }

            // One preview after all inputs are set.
            _isUpdating = false;
            UpdatePreview();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fontDialog1 = new FontDialog();
            this.groupBoxFont = new GroupBox();
            this.fontComboBox = new ValdeVan.Common.Controls.FontComboBox();
            this.groupBoxFontStyle = new GroupBox();
            this.checkBoxUnderline = new CheckBox();
            this.checkBoxStrikeout = new CheckBox();
            this.checkBoxItalic = new CheckBox();
            this.checkBoxBold = new CheckBox();
            this.groupBoxFontSize = new GroupBox();
            this.comboBoxFontSize = new ComboBox();
            this.groupBoxSample = new GroupBox();
            this.labelSample = new Label();
            this.groupBoxFont.SuspendLayout();
            this.groupBoxFontStyle.SuspendLayout();
            this.groupBoxFontSize.SuspendLayout();
            this.groupBoxSample.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFont
            // 
            this.groupBoxFont.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.groupBoxFont.Controls.Add(this.fontComboBox);
            this.groupBoxFont.Location = new Point(3, 3);
            this.groupBoxFont.Name = "groupBoxFont";
            this.groupBoxFont.Size = new Size(408, 201);
            this.groupBoxFont.TabIndex = 0;
            this.groupBoxFont.TabStop = false;
            this.groupBoxFont.Text = "~Font";
            // 
            // fontComboBox
            // 
            this.fontComboBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.fontComboBox.DropDownStyle = ComboBoxStyle.Simple;
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Items.AddRange(new object[] { "AcadEref", "Agency FB", "AIGDT", "Alef", "Algerian", "AmdtSymbols", "AMGDT", "Amiri", "Amiri Quran", "Arial", "Arial Black", "Arial Narrow", "Arial Rounded MT Bold", "Bahnschrift", "Bahnschrift Condensed", "Bahnschrift Light", "Bahnschrift Light Condensed", "Bahnschrift Light SemiCondensed", "Bahnschrift SemiBold", "Bahnschrift SemiBold Condensed", "Bahnschrift SemiBold SemiConden", "Bahnschrift SemiCondensed", "Bahnschrift SemiLight", "Bahnschrift SemiLight Condensed", "Bahnschrift SemiLight SemiConde", "BankGothic Lt BT", "BankGothic Md BT", "Barlow Semi Condensed", "Barlow Semi Condensed Medium", "Barlow Semi Condensed SemiBold", "Baskerville Old Face", "Bauhaus 93", "Bell MT", "Berlin Sans FB", "Berlin Sans FB Demi", "Bernard MT Condensed", "Blackadder ITC", "Bodoni MT", "Bodoni MT Black", "Bodoni MT Condensed", "Bodoni MT Poster Compressed", "Book Antiqua", "Bookman Old Style", "Bookshelf Symbol 7", "Bradley Hand ITC", "Britannic Bold", "Broadway", "Brush Script MT", "Caladea", "Calibri", "Calibri Light", "Californian FB", "Calisto MT", "Cambria", "Cambria Math", "Candara", "Candara Light", "Carlito", "Castellar", "Centaur", "Century", "Century Gothic", "Century Schoolbook", "Chiller", "CityBlueprint", "Colonna MT", "Comic Sans MS", "CommercialPi BT", "CommercialScript BT", "Complex", "Consolas", "Constantia", "Cooper Black", "Copperplate Gothic Bold", "Copperplate Gothic Light", "Corbel", "Corbel Light", "CountryBlueprint", "Courier New", "Curlz MT", "David CLM", "David Libre", "DejaVu Math TeX Gyre", "DejaVu Sans", "DejaVu Sans Condensed", "DejaVu Sans Light", "DejaVu Sans Mono", "DejaVu Serif", "DejaVu Serif Condensed", "Dutch801 Rm BT", "Dutch801 XBd BT", "Ebrima", "Edwardian Script ITC", "Elephant", "EmojiOne Color", "Engravers MT", "Eras Bold ITC", "Eras Demi ITC", "Eras Light ITC", "Eras Medium ITC", "EuroRoman", "Felix Titling", "Footlight MT Light", "Forte", "Frank Ruehl CLM", "Frank Ruhl Hofshi", "Franklin Gothic Book", "Franklin Gothic Demi", "Franklin Gothic Demi Cond", "Franklin Gothic Heavy", "Franklin Gothic Medium", "Franklin Gothic Medium Cond", "Freestyle Script", "French Script MT", "Gabriola", "Gadugi", "Garamond", "GDT", "GENISO", "Gentium Basic", "Gentium Book Basic", "Georgia", "Gigi", "Gill Sans MT", "Gill Sans MT Condensed", "Gill Sans MT Ext Condensed Bold", "Gill Sans Ultra Bold", "Gill Sans Ultra Bold Condensed", "Gloucester MT Extra Condensed", "GLYPHICONS Halflings", "GothicE", "GothicG", "GothicI", "Goudy Old Style", "Goudy Stout", "GreekC", "GreekS", "Haettenschweiler", "Harlow Solid Italic", "Harrington", "High Tower Text", "HoloLens MDL2 Assets", "Impact", "Imprint MT Shadow", "Informal Roman", "Ink Free", "ISOCP", "ISOCP2", "ISOCP3", "ISOCPEUR", "ISOCT", "ISOCT2", "ISOCT3", "ISOCTEUR", "Italic", "ItalicC", "ItalicT", "Javanese Text", "Jokerman", "Juice ITC", "KacstBook", "KacstOffice", "Kristen ITC", "Kunstler Script", "Leelawadee UI", "Leelawadee UI Semilight", "Liberation Mono", "Liberation Sans", "Liberation Sans Narrow", "Liberation Serif", "Linux Biolinum G", "Linux Libertine Display G", "Linux Libertine G", "Lucida Bright", "Lucida Calligraphy", "Lucida Console", "Lucida Fax", "Lucida Handwriting", "Lucida Sans", "Lucida Sans Typewriter", "Lucida Sans Unicode", "Magneto", "Maiandra GD", "Malgun Gothic", "Malgun Gothic Semilight", "Marlett", "Matura MT Script Capitals", "MetaPlusLF", "Microsoft Himalaya", "Microsoft JhengHei", "Microsoft JhengHei Light", "Microsoft JhengHei UI", "Microsoft JhengHei UI Light", "Microsoft New Tai Lue", "Microsoft PhagsPa", "Microsoft Sans Serif", "Microsoft Tai Le", "Microsoft YaHei", "Microsoft YaHei Light", "Microsoft YaHei UI", "Microsoft YaHei UI Light", "Microsoft Yi Baiti", "MingLiU-ExtB", "MingLiU_HKSCS-ExtB", "Miriam CLM", "Miriam Libre", "Miriam Mono CLM", "Mistral", "Modern No. 20", "Mongolian Baiti", "Monospac821 BT", "Monotxt", "Monotype Corsiva", "MS Gothic", "MS Outlook", "MS PGothic", "MS Reference Sans Serif", "MS Reference Specialty", "MS UI Gothic", "MT Extra", "MV Boli", "Myanmar Text", "Nachlieli CLM", "Niagara Engraved", "Niagara Solid", "Nirmala UI", "Nirmala UI Semilight", "Noto Kufi Arabic", "Noto Mono", "Noto Naskh Arabic", "Noto Naskh Arabic UI", "Noto Sans", "Noto Sans Arabic", "Noto Sans Arabic UI", "Noto Sans Armenian", "Noto Sans Cond", "Noto Sans Georgian", "Noto Sans Hebrew", "Noto Sans Lao", "Noto Sans Light", "Noto Sans Lisu", "Noto Serif", "Noto Serif Armenian", "Noto Serif Cond", "Noto Serif Georgian", "Noto Serif Hebrew", "Noto Serif Lao", "Noto Serif Light", "NSimSun", "OCR A Extended", "Old English Text MT", "Onyx", "Open Sans Extrabold", "Open Sans Light", "Open Sans Semibold", "OpenSymbol", "Palace Script MT", "Palatino Linotype", "PanRoman", "Papyrus", "Parchment", "Perpetua", "Perpetua Titling MT", "Playbill", "PMingLiU-ExtB", "Poor Richard", "Pristina", "Proxy 1", "Proxy 2", "Proxy 3", "Proxy 4", "Proxy 5", "Proxy 6", "Proxy 7", "Proxy 8", "Proxy 9", "Rage Italic", "Ravie", "Reem Kufi", "Rockwell", "Rockwell Condensed", "Rockwell Extra Bold", "RomanC", "RomanD", "RomanS", "RomanT", "Romantic", "Rubik", "SansSerif", "Scheherazade", "Script MT Bold", "ScriptC", "ScriptS", "Segoe MDL2 Assets", "Segoe Print", "Segoe Script", "Segoe UI", "Segoe UI Black", "Segoe UI Emoji", "Segoe UI Historic", "Segoe UI Light", "Segoe UI Semibold", "Segoe UI Semilight", "Segoe UI Symbol", "Showcard Gothic", "Simplex", "SimSun", "SimSun-ExtB", "Sitka Banner", "Sitka Display", "Sitka Heading", "Sitka Small", "Sitka Subheading", "Sitka Text", "Snap ITC", "Snell Roundhand", "Snell Roundhand Black", "Source Code Pro", "Source Code Pro Black", "Source Code Pro ExtraLight", "Source Code Pro Light", "Source Code Pro Medium", "Source Code Pro Semibold", "Source Sans Pro", "Source Sans Pro Black", "Source Sans Pro ExtraLight", "Source Sans Pro Light", "Source Sans Pro Semibold", "Stencil", "Stylus BT", "SuperFrench", "Swis721 BdCnOul BT", "Swis721 BdOul BT", "Swis721 Blk BT", "Swis721 BlkCn BT", "Swis721 BlkEx BT", "Swis721 BlkOul BT", "Swis721 BT", "Swis721 Cn BT", "Swis721 Ex BT", "Swis721 Lt BT", "Swis721 LtCn BT", "Swis721 LtEx BT", "Syastro", "Sylfaen", "Symap", "Symath", "Symbol", "Symeteo", "Symusic", "Tahoma", "TeamViewer15", "Technic", "TechnicBold", "TechnicLite", "Tempus Sans ITC", "Times New Roman", "Times New Roman Math Dot", "Trebuchet MS", "Tw Cen MT", "Tw Cen MT Condensed", "Tw Cen MT Condensed Extra Bold", "Txt", "UniversalMath1 BT", "Verdana", "Viner Hand ITC", "Vineta BT", "Vivaldi", "Vladimir Script", "Webdings", "Wide Latin", "Wingdings", "Wingdings 2", "Wingdings 3", "Yu Gothic", "Yu Gothic Light", "Yu Gothic Medium", "Yu Gothic UI", "Yu Gothic UI Light", "Yu Gothic UI Semibold", "Yu Gothic UI Semilight" });
            this.fontComboBox.Location = new Point(6, 19);
            this.fontComboBox.Name = "fontComboBox";
            this.fontComboBox.Size = new Size(396, 168);
            this.fontComboBox.TabIndex = 0;
            this.fontComboBox.SelectedIndexChanged += fontComboBox_SelectedIndexChanged;
            // 
            // groupBoxFontStyle
            // 
            this.groupBoxFontStyle.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.groupBoxFontStyle.Controls.Add(this.checkBoxUnderline);
            this.groupBoxFontStyle.Controls.Add(this.checkBoxStrikeout);
            this.groupBoxFontStyle.Controls.Add(this.checkBoxItalic);
            this.groupBoxFontStyle.Controls.Add(this.checkBoxBold);
            this.groupBoxFontStyle.Location = new Point(3, 210);
            this.groupBoxFontStyle.Name = "groupBoxFontStyle";
            this.groupBoxFontStyle.Size = new Size(210, 61);
            this.groupBoxFontStyle.TabIndex = 2;
            this.groupBoxFontStyle.TabStop = false;
            this.groupBoxFontStyle.Text = "~FontStyle";
            // 
            // checkBoxUnderline
            // 
            this.checkBoxUnderline.Appearance = Appearance.Button;
            this.checkBoxUnderline.Font = new Font("Times New Roman", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxUnderline.Location = new Point(108, 19);
            this.checkBoxUnderline.Name = "checkBoxUnderline";
            this.checkBoxUnderline.Size = new Size(45, 30);
            this.checkBoxUnderline.TabIndex = 2;
            this.checkBoxUnderline.Text = "U";
            this.checkBoxUnderline.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxUnderline.UseVisualStyleBackColor = true;
            this.checkBoxUnderline.CheckedChanged += checkBox_CheckedChanged;
            // 
            // checkBoxStrikeout
            // 
            this.checkBoxStrikeout.Appearance = Appearance.Button;
            this.checkBoxStrikeout.Font = new Font("Times New Roman", 9.75F, FontStyle.Strikeout, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxStrikeout.Location = new Point(159, 19);
            this.checkBoxStrikeout.Name = "checkBoxStrikeout";
            this.checkBoxStrikeout.Size = new Size(45, 30);
            this.checkBoxStrikeout.TabIndex = 3;
            this.checkBoxStrikeout.Text = "abc";
            this.checkBoxStrikeout.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxStrikeout.UseVisualStyleBackColor = true;
            this.checkBoxStrikeout.CheckedChanged += checkBox_CheckedChanged;
            // 
            // checkBoxItalic
            // 
            this.checkBoxItalic.Appearance = Appearance.Button;
            this.checkBoxItalic.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxItalic.Location = new Point(57, 19);
            this.checkBoxItalic.Name = "checkBoxItalic";
            this.checkBoxItalic.Size = new Size(45, 30);
            this.checkBoxItalic.TabIndex = 1;
            this.checkBoxItalic.Text = "I";
            this.checkBoxItalic.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxItalic.UseVisualStyleBackColor = true;
            this.checkBoxItalic.CheckedChanged += checkBox_CheckedChanged;
            // 
            // checkBoxBold
            // 
            this.checkBoxBold.Appearance = Appearance.Button;
            this.checkBoxBold.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxBold.Location = new Point(6, 19);
            this.checkBoxBold.Name = "checkBoxBold";
            this.checkBoxBold.Size = new Size(45, 30);
            this.checkBoxBold.TabIndex = 0;
            this.checkBoxBold.Text = "B";
            this.checkBoxBold.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxBold.UseVisualStyleBackColor = true;
            this.checkBoxBold.CheckedChanged += checkBox_CheckedChanged;
            // 
            // groupBoxFontSize
            // 
            this.groupBoxFontSize.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.groupBoxFontSize.Controls.Add(this.comboBoxFontSize);
            this.groupBoxFontSize.Location = new Point(219, 210);
            this.groupBoxFontSize.Name = "groupBoxFontSize";
            this.groupBoxFontSize.Size = new Size(192, 169);
            this.groupBoxFontSize.TabIndex = 1;
            this.groupBoxFontSize.TabStop = false;
            this.groupBoxFontSize.Text = "~FontSize";
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxFontSize.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" });
            this.comboBoxFontSize.Location = new Point(6, 19);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new Size(180, 140);
            this.comboBoxFontSize.TabIndex = 0;
            this.comboBoxFontSize.SelectedIndexChanged += comboBoxFontSize_SelectedIndexChanged;
            this.comboBoxFontSize.TextChanged += comboBoxFontSize_TextChanged;
            // 
            // groupBoxSample
            // 
            this.groupBoxSample.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.groupBoxSample.Controls.Add(this.labelSample);
            this.groupBoxSample.Location = new Point(3, 277);
            this.groupBoxSample.Name = "groupBoxSample";
            this.groupBoxSample.Size = new Size(210, 102);
            this.groupBoxSample.TabIndex = 3;
            this.groupBoxSample.TabStop = false;
            this.groupBoxSample.Text = "~FontSample";
            //
            // labelSample
            //
            this.labelSample.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.labelSample.Location = new Point(6, 16);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new Size(198, 83);
            this.labelSample.TabIndex = 0;
            this.labelSample.Text = "AaBbYyZz";
            this.labelSample.TextAlign = ContentAlignment.MiddleLeft;
            //
            // FTFontDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSample);
            this.Controls.Add(this.groupBoxFontSize);
            this.Controls.Add(this.groupBoxFontStyle);
            this.Controls.Add(this.groupBoxFont);
            this.Name = "FTFontDialog";
            this.Size = new Size(414, 382);
            this.Load += FTFontDialog_Load;
            this.groupBoxFont.ResumeLayout(false);
            this.groupBoxFontStyle.ResumeLayout(false);
            this.groupBoxFontSize.ResumeLayout(false);
            this.groupBoxSample.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
