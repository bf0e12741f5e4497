/*
 * Implements a tool strip for editing a text format: font family and size, bold, italic, underline
 * and strikeout, horizontal and vertical alignment, font and background colour, and frame style.
 * Most public properties read and write the child controls directly. The two colours and the last
 * vertical alignment set through the property are the only values kept in fields of their own. The
 * constructor builds the items, translates their texts, fills the frame-style list and only then
 * wires the handlers, each of which forwards its original sender and arguments through one public
 * event per setting. Setting a property from code raises none of the style or alignment events;
 * only user clicks do.
 */
using ValdeVan.Common.Controls;
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TextAlignHor = GalriVia.FTComponent.ComponentGraphics.TextAlignHor;
using TextAlignVer = GalriVia.FTComponent.ComponentGraphics.TextAlignVer;

namespace ValdeVan.FluidTools.Common.Controls
{
    /// <summary>
    /// Componente personalizado do Toolstrip para configurar as propriedades de labels como tamanho, estilo da fonte, cor e alinhamento.
    /// </summary>
    public class TextFormattingToolStrip : ToolStrip
    {
        /// <summary>
        /// Holds the family name as typed or picked; FontFamily reads and writes its Text, so any
        /// string can come back, including one that matches no listed font.
        /// </summary>
        private ValdeVan.Common.Controls.ToolStripFontComboBox comboBoxFontFamily;
        private ToolStripFontSizeComboBox comboBoxFontSize;
        private ToolStripButton buttonBold;
        private ToolStripButton buttonItalic;
        private ToolStripButton buttonUnderline;
        private ToolStripButton buttonStrikeout;

        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton buttonAlignLeft;
        private ToolStripButton buttonAlignCenter;
        private ToolStripButton buttonAlignRight;

        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton buttonAlignTop;
        private ToolStripButton buttonAlignMiddle;
        private ToolStripButton buttonAlignBottom;
        /// <summary>
        /// Keeps the last value passed to the TextAlignVertical setter, and is returned by the
        /// getter when no vertical button is checked.
        /// </summary>
        private TextAlignVer _textAdjustmentVer;

        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton buttonFontColor;
        private ToolStripButton buttonBackColor;
        /// <summary>
        /// Filled only with ListItemWithTranslation entries by SetupFrameStyleComboBox; the
        /// TextFrameStyle setter casts every item to that type, so adding items of another type
        /// would make it throw into its empty catch.
        /// </summary>
        private ToolStripComboBox comboBoxFrameStyle;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Retorna ou configura a fonte atualmente selecionada.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string FontFamily
        {
            get
            {
                return comboBoxFontFamily.Text;
            }
            set
            {
                comboBoxFontFamily.Text = value;
            }
        }

        /// <summary>
        /// Retorna ou configura a fonte do tamanho selecionado.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double FontSize
        {
            get
            {
                return comboBoxFontSize.FontSize;
            }
            set
            {
                comboBoxFontSize.FontSize = value;
            }
        }

        /// <summary>
        /// Retorna ou configura o estilo da fonte selecionada.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FontStyle FontStyle
        {
            get
            {
                try
                {
                    // Starts from Regular and ORs in one flag per checked button; for example,
                    // Bold and Underline checked gives Bold | Underline.
                    FontStyle fontStyle = FontStyle.Regular;

                    if (buttonBold.Checked)
                    {
                        fontStyle |= FontStyle.Bold;
                    }

                    if (buttonItalic.Checked)
                    {
                        fontStyle |= FontStyle.Italic;
                    }

                    if (buttonUnderline.Checked)
                    {
                        fontStyle |= FontStyle.Underline;
                    }

                    if (buttonStrikeout.Checked)
                    {
                        fontStyle |= FontStyle.Strikeout;
                    }

                    return fontStyle;
                }
                catch (Exception) { }

                // Reached only if reading a button threw; callers then get plain Regular rather
                // than a partly built set of flags.
                return FontStyle.Regular;
            }
            set
            {
                try
                {
                    // Each flag is tested on its own, so any mix is applied; passing Regular,
                    // whose value is zero, unchecks all four buttons.
                    if ((value & FontStyle.Bold) == FontStyle.Bold)
                    {
                        buttonBold.Checked = true;
                    }
                    else
                    {
                        buttonBold.Checked = false;
                    }

                    if ((value & FontStyle.Italic) == FontStyle.Italic)
                    {
                        buttonItalic.Checked = true;
                    }
                    else
                    {
                        buttonItalic.Checked = false;
                    }

                    if ((value & FontStyle.Underline) == FontStyle.Underline)
                    {
                        buttonUnderline.Checked = true;
                    }
                    else
                    {
                        buttonUnderline.Checked = false;
                    }

                    if ((value & FontStyle.Strikeout) == FontStyle.Strikeout)
                    {
                        buttonStrikeout.Checked = true;
                    }
                    else
                    {
                        buttonStrikeout.Checked = false;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Retorna ou configura o alinhamento horizontal do texto.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextAlignHor TextAlignHorizontal
        {
            get
            {
                try
                {
                    // Checked in the order left, center, right, so if more than one button were
                    // checked the first in this order wins.
                    if (buttonAlignLeft.Checked)
                    {
                        return TextAlignHor.Left;
                    }

                    if (buttonAlignCenter.Checked)
                    {
                        return TextAlignHor.Center;
                    }

                    if (buttonAlignRight.Checked)
                    {
                        return TextAlignHor.Right;
                    }


                }
                catch (Exception) { }

                // Returned when no horizontal button is checked or a read threw; unlike the
                // vertical property, nothing remembers the last value set.
                return TextAlignHor.None;
            }
            set
            {
                try
                {
                    // Keeps at most one of the three buttons checked; the buttons have no
                    // CheckOnClick, so this setter is the only place their checked state changes.
                    switch (value)
                    {
                        case TextAlignHor.Left:
                            buttonAlignLeft.Checked = true;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = false;
                            break;
                        case TextAlignHor.Center:
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = true;
                            buttonAlignRight.Checked = false;
                            break;
                        case TextAlignHor.Right:
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = true;
                            break;
                        // Any value other than the three handled ones, None included, leaves all
                        // three buttons unchecked.
                        default:
                            buttonAlignLeft.Checked = false;
                            buttonAlignCenter.Checked = false;
                            buttonAlignRight.Checked = false;
                            break;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Retorna ou configura o alinhamento vertical do texto.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextAlignVer TextAlignVertical
        {
            get
            {
                try
                {
                    // Same order of precedence as the horizontal getter: top, then middle, then
                    // bottom.
                    if (buttonAlignTop.Checked)
                    {
                        return TextAlignVer.Top;
                    }

                    if (buttonAlignMiddle.Checked)
                    {
                        return TextAlignVer.Center;
                    }

                    if (buttonAlignBottom.Checked)
                    {
                        return TextAlignVer.Bottom;
                    }


                }
                catch (Exception) { }

                // With no button checked, returns the last value given to the setter, so a value
                // outside the three handled cases survives a round trip even though no button
                // shows it.
                return _textAdjustmentVer;
            }
            set
            {
                try
                {
                    // Mirrors the horizontal setter, with Center mapped to the middle button.
                    switch (value)
                    {
                        case TextAlignVer.Top:
                            buttonAlignTop.Checked = true;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = false;
                            break;
                        case TextAlignVer.Center:
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = true;
                            buttonAlignBottom.Checked = false;
                            break;
                        case TextAlignVer.Bottom:
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = true;
                            break;
                        default:
                            buttonAlignTop.Checked = false;
                            buttonAlignMiddle.Checked = false;
                            buttonAlignBottom.Checked = false;
                            break;
                    }

                    // Stored after the buttons are updated, for every value including the default
                    // case; if a button assignment throws, the field keeps its previous value.
                    _textAdjustmentVer = value;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Retorna ou configura a cor da fonte actualmente selecionada.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color FontColor { get; set; } = Color.Black;

        /// <summary>
        /// Retorna ou configura a cor de fundo do texto actualmente selecionada.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color TextBackgroundColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Retorna ou configura o estilo da moldura do texto actualmente selecionado.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FTTextBox.TextFrameStyle TextFrameStyle
        {
            get
            {
                try
                {
                    // SelectedItem is null when nothing is selected, and the as-cast yields null
                    // for any foreign item; both fall through to None.
                    ListItemWithTranslation listItem = comboBoxFrameStyle.SelectedItem as ListItemWithTranslation;
                    if (listItem != null)
                    {
                        return listItem.Style;
                    }
                }
                catch (Exception) { }

                return FTTextBox.TextFrameStyle.None;
            }
            set
            {
                try
                {
                    // Picks the first item whose Style equals the value; if none matches, the
                    // current selection is left as it is. A changed selection raises
                    // SelectedIndexChanged, so TextFrameStyleChanged fires even for a change made
                    // from code.
                    foreach (ListItemWithTranslation item in comboBoxFrameStyle.Items)
                    {
                        if (item.Style == value)
                        {
                            comboBoxFrameStyle.SelectedItem = item;
                            break;
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Ocorre quando a fonte é alterada.
        /// </summary>
        public event EventHandler FontFamilyChanged;

        /// <summary>
        /// Ocorre quando o tamanho da fonte é alterado.
        /// </summary>
        public event EventHandler FontSizeChanged;

        /// <summary>
        /// Ocorre quando o estilo é alterado.
        /// </summary>
        public event EventHandler FontStyleChanged;

        /// <summary>
        /// Ocorre quando a cor da fonte é alterada.
        /// </summary>
        public event EventHandler FontColorChanged;

        /// <summary>
        /// Ocorre quando a cor de fundo do texto é alterada.
        /// </summary>
        public event EventHandler TextBackgroundColorChanged;

        /// <summary>
        /// Ocorre quando o alinhamento horizontal é alterado.
        /// </summary>
        public event EventHandler TextAlignHorizontalChanged;

        /// <summary>
        /// Ocorre quando o alinhamento vertical é alterado.
        /// </summary>
        public event EventHandler TextAlignVerticalChanged;

        /// <summary>
        /// Ocorre quando o estilo da moldura do texto é alterado.
        /// </summary>
        public event EventHandler TextFrameStyleChanged;

        /// <summary>
        /// Inicia nova instância da classe TextFormattingToolStrip.
        /// </summary>
        public TextFormattingToolStrip()
        {
            // Must run first, since every later step uses the items it creates.
            this.InitializeComponent();
            // Translates the strip and then its item collection. The item Text values set in
            // InitializeComponent are keys of the same "~Name" form passed to TransProg.
            SharedResources.TranslateControls(this);

            SharedResources.TranslateControls(this.Items);

            // The two combo boxes get their tooltips here from TransProg rather than from item
            // text.
            comboBoxFontFamily.ToolTipText = SharedResources.TransProg("~Font");
            comboBoxFontSize.ToolTipText = SharedResources.TransProg("~FontSize");

            // Runs before AttachEvents, so selecting index 0 during setup raises no
            // TextFrameStyleChanged. Being virtual and called from the constructor, an override
            // runs before a derived class's constructor body.
            SetupFrameStyleComboBox();
            // Handlers are attached only after the items exist and hold their starting state.
            AttachEvents();
        }

        /// <summary>
        /// Popula o combo box da moldura das justificativas.
        /// </summary>
        protected virtual void SetupFrameStyleComboBox()
        {
            // Clears first, so calling this again rebuilds the list instead of appending
            // duplicates.
            comboBoxFrameStyle.Items.Clear();
            // Each entry pairs a frame style with a translation key, which the item resolves once
            // when it is constructed.
            comboBoxFrameStyle.Items.Add(new ListItemWithTranslation(FTTextBox.TextFrameStyle.None, "~MenuItemNoBorder"));
            comboBoxFrameStyle.Items.Add(new ListItemWithTranslation(FTTextBox.TextFrameStyle.Rect, "~MenuItemDrawRectangle"));
            comboBoxFrameStyle.Items.Add(new ListItemWithTranslation(FTTextBox.TextFrameStyle._e195_, "~RoundedRectangle"));
            comboBoxFrameStyle.Items.Add(new ListItemWithTranslation(FTTextBox.TextFrameStyle.StadiumShape, "~StadiumShape"));
            comboBoxFrameStyle.Items.Add(new ListItemWithTranslation(FTTextBox.TextFrameStyle.Ellipse, "~MenuItemDrawEllipse"));
            // Selects the first entry so the getter returns None at start rather than finding no
            // selection.
            comboBoxFrameStyle.SelectedIndex = 0;
        }

        /// <summary>
        /// Adiciona os eventos dos controles.
        /// </summary>
        protected virtual void AttachEvents()
        {
            // Called once from the constructor; a second call would subscribe every handler again
            // and raise each event twice per action.
            this.comboBoxFontFamily.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFontFamily_SelectedIndexChanged);
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFontSize_SelectedIndexChanged);
            this.comboBoxFontSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBoxFontSize_KeyUp);
            this.buttonBold.Click += new System.EventHandler(this.ButtonBold_Click);
            this.buttonItalic.Click += new System.EventHandler(this.ButtonItalic_Click);
            this.buttonUnderline.Click += new System.EventHandler(this.ButtonUnderline_Click);
            this.buttonStrikeout.Click += new System.EventHandler(this.ButtonStrikeout_Click);
            this.buttonAlignLeft.Click += new System.EventHandler(this.ButtonAlignLeft_Click);
            this.buttonAlignCenter.Click += new System.EventHandler(this.ButtonAlignCenter_Click);
            this.buttonAlignRight.Click += new System.EventHandler(this.ButtonAlignRight_Click);
            this.buttonAlignTop.Click += new System.EventHandler(this.ButtonAlignTop_Click);
            this.buttonAlignMiddle.Click += new System.EventHandler(this.ButtonAlignMiddle_Click);
            this.buttonAlignBottom.Click += new System.EventHandler(this.ButtonAlignBottom_Click);
            this.buttonFontColor.Click += new System.EventHandler(this.ButtonFontColor_Click);
            this.buttonFontColor.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonFontColor_Paint);
            this.buttonBackColor.Click += new System.EventHandler(this.ButtonBackColor_Click);
            this.buttonBackColor.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonBackColor_Paint);
            this.comboBoxFrameStyle.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFrameStyle_SelectedIndexChanged);
        }

        /// <summary>
        /// Evento: Font familly.
        /// </summary>
        private void ComboBoxFontFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The null check skips raising when no one is subscribed; a subscriber's exception
                // is caught and dropped here.
                if (FontFamilyChanged != null)
                {
                    FontFamilyChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Font size.
        /// </summary>
        private void ComboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires when a size is picked from the list; typed sizes are committed through the
            // KeyUp handler instead.
            RaiseFontSizeChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Pressionando enter no campo tamanho fonte
        /// </summary>
        private void ComboBoxFontSize_KeyUp(object sender, KeyEventArgs e)
        {
            // Lets a typed size take effect on Enter. The event is raised with the KeyEventArgs as
            // e and outside any try block, so a subscriber's exception propagates from here.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                FontSizeChanged?.Invoke(sender, e);

                // After raising, the caret moves to the end of the text with nothing selected; an
                // empty box is skipped.
                if (!string.IsNullOrEmpty(comboBoxFontSize.Text))
                {
                    comboBoxFontSize.SelectionStart = comboBoxFontSize.Text.Length;
                    comboBoxFontSize.SelectionLength = 0;
                }
            }
        }

        private void RaiseFontSizeChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (FontSizeChanged != null)
                {
                    FontSizeChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Bold.
        /// </summary>
        private void ButtonBold_Click(object sender, EventArgs e)
        {
            // These buttons have CheckOnClick set, and ToolStripButton flips Checked before
            // raising Click, so a subscriber reading FontStyle sees the new state.
            RaiseStyleChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Italics.
        /// </summary>
        private void ButtonItalic_Click(object sender, EventArgs e)
        {
            RaiseStyleChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Underline.
        /// </summary>
        private void ButtonUnderline_Click(object sender, EventArgs e)
        {
            RaiseStyleChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Strikeout.
        /// </summary>
        private void ButtonStrikeout_Click(object sender, EventArgs e)
        {
            RaiseStyleChangedEvent(sender, e);
        }

        /// <summary>
        /// Shared by the four style buttons, so one FontStyleChanged event covers all four; the
        /// sender tells which button was clicked.
        /// </summary>
        private void RaiseStyleChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (FontStyleChanged != null)
                {
                    FontStyleChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Left align
        /// </summary>
        private void ButtonAlignLeft_Click(object sender, EventArgs e)
        {
            // The property is set before the event is raised, so the clicked button is the only
            // one checked when subscribers read TextAlignHorizontal. Clicking an already checked
            // button keeps it checked and still raises the event.
            TextAlignHorizontal = TextAlignHor.Left;
            RaiseTextAlignHorizontalChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Center align.
        /// </summary>
        private void ButtonAlignCenter_Click(object sender, EventArgs e)
        {
            TextAlignHorizontal = TextAlignHor.Center;
            RaiseTextAlignHorizontalChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Right align.
        /// </summary>
        private void ButtonAlignRight_Click(object sender, EventArgs e)
        {
            TextAlignHorizontal = TextAlignHor.Right;
            RaiseTextAlignHorizontalChangedEvent(sender, e);
        }

        /// <summary>
        /// Shared by the three horizontal buttons; exceptions from subscribers are swallowed.
        /// </summary>
        private void RaiseTextAlignHorizontalChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (TextAlignHorizontalChanged != null)
                {
                    TextAlignHorizontalChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Top align.
        /// </summary>
        private void ButtonAlignTop_Click(object sender, EventArgs e)
        {
            // Same pattern as the horizontal buttons; the setter also updates the stored vertical
            // value before the event is raised.
            TextAlignVertical = TextAlignVer.Top;
            RaiseTextAlignVerticalChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Middle align.
        /// </summary>
        private void ButtonAlignMiddle_Click(object sender, EventArgs e)
        {
            TextAlignVertical = TextAlignVer.Center;
            RaiseTextAlignVerticalChangedEvent(sender, e);
        }

        /// <summary>
        /// Evento: Bottom align.
        /// </summary>
        private void ButtonAlignBottom_Click(object sender, EventArgs e)
        {
            TextAlignVertical = TextAlignVer.Bottom;
            RaiseTextAlignVerticalChangedEvent(sender, e);
        }

        /// <summary>
        /// Shared by the three vertical buttons; exceptions from subscribers are swallowed.
        /// </summary>
        private void RaiseTextAlignVerticalChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (TextAlignVerticalChanged != null)
                {
                    TextAlignVerticalChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens a colour dialog seeded with the current FontColor, owned by this strip. Only OK
        /// stores the choice and raises FontColorChanged; Cancel leaves everything unchanged.
        /// </summary>
        private void ButtonFontColor_Click(object sender, EventArgs e)
        {
            try
            {
                using (ColorDialog colorDialog = new ColorDialog())
                {
                    colorDialog.Color = FontColor;

                    if (colorDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        FontColor = colorDialog.Color;

                        if (FontColorChanged != null)
                        {
                            FontColorChanged(sender, e);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Paint do botão de cor da fonte.
        /// </summary>
        private void ButtonFontColor_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                ToolStripButton toolStripButton = sender as ToolStripButton;
                if (toolStripButton != null)
                {
                    // Scale against 96 DPI, using the larger axis; at 144 DPI this gives 1.5.
                    double dpiscale = Math.Max(e.Graphics.DpiX, e.Graphics.DpiY) / 96.0;

                    Color color = FontColor;

                    // Tests the strip's Enabled, not the button's, so a disabled strip shows a
                    // gray bar whatever colour is stored.
                    if (!Enabled)
                    {
                        color = Color.Gray;
                    }

                    int barHeight = (int)(4 * dpiscale);
                    Padding padding = new Padding((int)(2 * dpiscale));
                    // A colour bar along the bottom of the button; at scale 1.5 on a 24x24 button,
                    // barHeight is 6 and padding 3, giving a rectangle at x 3, y 24 - 3 - 6 = 15,
                    // 18 wide and 6 high.
                    Rectangle rect = new Rectangle(padding.Left, toolStripButton.Height - padding.Bottom - barHeight, toolStripButton.Width - padding.Horizontal, barHeight);

                    // Compares ARGB values, so only colours with the same ARGB as Transparent take
                    // the outline branch; any other colour, including other fully transparent
                    // ones, is filled.
                    if (color.ToArgb() != Color.Transparent.ToArgb())
                    {
                        using (Brush brush = new SolidBrush(color))
                        {
                            e.Graphics.FillRectangle(brush, rect);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawRectangle(Pens.Black, rect);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same flow as the font colour button, for TextBackgroundColor, which starts as
        /// Transparent, and TextBackgroundColorChanged.
        /// </summary>
        private void ButtonBackColor_Click(object sender, EventArgs e)
        {
            try
            {
                using (ColorDialog colorDialog = new ColorDialog())
                {
                    colorDialog.Color = TextBackgroundColor;

                    if (colorDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        TextBackgroundColor = colorDialog.Color;

                        if (TextBackgroundColorChanged != null)
                        {
                            TextBackgroundColorChanged(sender, e);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Evento: Paint do botão de cor de fundo.
        /// </summary>
        private void ButtonBackColor_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                ToolStripButton toolStripButton = sender as ToolStripButton;
                if (toolStripButton != null)
                {
                    double dpiscale = Math.Max(e.Graphics.DpiX, e.Graphics.DpiY) / 96.0;

                    // With the default Transparent value, the bar is drawn as a black outline
                    // rather than filled.
                    Color color = TextBackgroundColor;

                    if (!Enabled)
                    {
                        color = Color.Gray;
                    }

                    int barHeight = (int)(4 * dpiscale);
                    Padding padding = new Padding((int)(2 * dpiscale));
                    Rectangle rect = new Rectangle(padding.Left, toolStripButton.Height - padding.Bottom - barHeight, toolStripButton.Width - padding.Horizontal, barHeight);

                    // Same ARGB comparison as the font colour bar.
                    if (color.ToArgb() != Color.Transparent.ToArgb())
                    {
                        using (Brush brush = new SolidBrush(color))
                        {
                            e.Graphics.FillRectangle(brush, rect);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawRectangle(Pens.Black, rect);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fires for user choices and also for selection changes made through the TextFrameStyle
        /// setter.
        /// </summary>
        private void ComboBoxFrameStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (TextFrameStyleChanged != null)
                {
                    TextFrameStyleChanged(sender, e);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Exibe ou oculta a opção de configurar a moldura do texto.
        /// </summary>
        /// <param name="visible"></param>
        public void SetFrameStyleVisible(bool visible)
        {
            // Only hides the combo box; its selection and TextFrameStyle value stay as they are.
            comboBoxFrameStyle.Visible = visible;
        }

        /// <summary>
        /// Brings the items to the screen's scale once the strip is built (the name the text page calls).
        /// </summary>
        public void UpdateItems() { ScaleButtons(); }

        /// <summary>
        /// Dimensiona os botões se necessário.
        /// </summary>
        public void ScaleButtons()
        {
            // Each call multiplies the current ImageScalingSize again, so the 20x20 set in
            // InitializeComponent becomes 30x30 at scale 1.5, and a second call gives 45x45.
            if (SharedResources.dpi_scale != 1)
            {
                ImageScalingSize = new Size((int)(ImageScalingSize.Width * SharedResources.dpi_scale), (int)(ImageScalingSize.Height * SharedResources.dpi_scale));
            }
        }

        /// <summary>
        /// Descarta a instância.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, and only if one
            // exists; base disposal always runs afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every item, sets its sizes, images and key texts, and adds them to the strip in
        /// display order between SuspendLayout and ResumeLayout. Only the four style buttons get
        /// CheckOnClick. The font size list offers preset sizes from 6 to 72, and the frame-style
        /// combo is a DropDownList, so users can only pick listed entries.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(TextFormattingToolStrip));
            this.comboBoxFontFamily = new ValdeVan.Common.Controls.ToolStripFontComboBox();
            this.comboBoxFontSize = new ValdeVan.Common.Controls.ToolStripFontSizeComboBox();
            this.buttonBold = new System.Windows.Forms.ToolStripButton();
            this.buttonItalic = new System.Windows.Forms.ToolStripButton();
            this.buttonUnderline = new System.Windows.Forms.ToolStripButton();
            this.buttonStrikeout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonAlignTop = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignMiddle = new System.Windows.Forms.ToolStripButton();
            this.buttonAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonFontColor = new System.Windows.Forms.ToolStripButton();
            this.buttonBackColor = new System.Windows.Forms.ToolStripButton();
            this.comboBoxFrameStyle = new System.Windows.Forms.ToolStripComboBox();
            this.SuspendLayout();
            // 
            // comboBoxFontFamily
            // 
            this.comboBoxFontFamily.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.comboBoxFontFamily.DropDownWidth = 270;
            this.comboBoxFontFamily.MaxDropDownItems = 10;
            this.comboBoxFontFamily.Name = "comboBoxFontFamily";
            this.comboBoxFontFamily.Size = new System.Drawing.Size(140, 23);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.Items.AddRange(new object[] {
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(75, 23);
            // 
            // buttonBold
            // 
            this.buttonBold.CheckOnClick = true;
            this.buttonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonBold.Image = global::ValdeVan.FluidTools.Common.Controls.Properties.Resources.Bold;
            this.buttonBold.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(24, 24);
            this.buttonBold.Text = "~MenuItemBold";
            // 
            // buttonItalic
            // 
            this.buttonItalic.CheckOnClick = true;
            this.buttonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonItalic.Image = ((System.Drawing.Image)(resources.GetObject("buttonItalic.Image")));
            this.buttonItalic.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonItalic.Name = "buttonItalic";
            this.buttonItalic.Size = new System.Drawing.Size(24, 24);
            this.buttonItalic.Text = "~MenuItemItalics";
            // 
            // buttonUnderline
            // 
            this.buttonUnderline.CheckOnClick = true;
            this.buttonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonUnderline.Image = ((System.Drawing.Image)(resources.GetObject("buttonUnderline.Image")));
            this.buttonUnderline.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(24, 24);
            this.buttonUnderline.Text = "~MenuItemUnderline";
            // 
            // buttonStrikeout
            // 
            this.buttonStrikeout.CheckOnClick = true;
            this.buttonStrikeout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonStrikeout.Image = ((System.Drawing.Image)(resources.GetObject("buttonStrikeout.Image")));
            this.buttonStrikeout.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonStrikeout.Name = "buttonStrikeout";
            this.buttonStrikeout.Size = new System.Drawing.Size(24, 24);
            this.buttonStrikeout.Text = "~MenuItemStrikeout";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 6);
            // 
            // buttonAlignLeft
            // 
            this.buttonAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignLeft.Image")));
            this.buttonAlignLeft.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignLeft.Name = "buttonAlignLeft";
            this.buttonAlignLeft.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignLeft.Text = "~LeftAlignment";
            // 
            // buttonAlignCenter
            // 
            this.buttonAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignCenter.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignCenter.Image")));
            this.buttonAlignCenter.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignCenter.Name = "buttonAlignCenter";
            this.buttonAlignCenter.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignCenter.Text = "~CenterAlignmentHorizontal";
            // 
            // buttonAlignRight
            // 
            this.buttonAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignRight.Image")));
            this.buttonAlignRight.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignRight.Name = "buttonAlignRight";
            this.buttonAlignRight.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignRight.Text = "~RightAlignment";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            // 
            // buttonAlignTop
            // 
            this.buttonAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignTop.Image")));
            this.buttonAlignTop.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignTop.Name = "buttonAlignTop";
            this.buttonAlignTop.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignTop.Text = "~TopAlignment";
            // 
            // buttonAlignMiddle
            // 
            this.buttonAlignMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignMiddle.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignMiddle.Image")));
            this.buttonAlignMiddle.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignMiddle.Name = "buttonAlignMiddle";
            this.buttonAlignMiddle.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignMiddle.Text = "~CenterAlignmentVertical";
            // 
            // buttonAlignBottom
            // 
            this.buttonAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("buttonAlignBottom.Image")));
            this.buttonAlignBottom.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonAlignBottom.Name = "buttonAlignBottom";
            this.buttonAlignBottom.Size = new System.Drawing.Size(24, 24);
            this.buttonAlignBottom.Text = "~BottomAlignment";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 6);
            // 
            // buttonFontColor
            // 
            this.buttonFontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonFontColor.Image = ((System.Drawing.Image)(resources.GetObject("buttonFontColor.Image")));
            this.buttonFontColor.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonFontColor.Name = "buttonFontColor";
            this.buttonFontColor.Size = new System.Drawing.Size(24, 24);
            this.buttonFontColor.Text = "~LabelColor";
            // 
            // buttonBackColor
            // 
            this.buttonBackColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonBackColor.Image = global::ValdeVan.FluidTools.Common.Controls.Properties.Resources.Fill;
            this.buttonBackColor.ImageTransparentColor = System.Drawing.Color.White;
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.Size = new System.Drawing.Size(24, 24);
            this.buttonBackColor.Text = "~LabelBackgroundColor";
            // 
            // comboBoxFrameStyle
            // 
            this.comboBoxFrameStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrameStyle.Name = "comboBoxFrameStyle";
            this.comboBoxFrameStyle.Size = new System.Drawing.Size(150, 23);
            // 
            // TextFormattingToolStrip
            // 
            this.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFontFamily,
            this.comboBoxFontSize,
            this.buttonBold,
            this.buttonItalic,
            this.buttonUnderline,
            this.buttonStrikeout,
            this.toolStripSeparator1,
            this.buttonAlignLeft,
            this.buttonAlignCenter,
            this.buttonAlignRight,
            this.toolStripSeparator2,
            this.buttonAlignTop,
            this.buttonAlignMiddle,
            this.buttonAlignBottom,
            this.toolStripSeparator3,
            this.buttonFontColor,
            this.buttonBackColor,
            this.comboBoxFrameStyle});
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Representa uma forma de exibir o estilo da moldura do texto, com suporte a tradução.
        /// </summary>
        private class ListItemWithTranslation
        {
            /// <summary>
            /// Retorna o estilo da moldura do texto.
            /// </summary>
            public FTTextBox.TextFrameStyle Style { get; private set; }

            /// <summary>
            /// Retorna o nome do estilo traduzido a ser exibido.
            /// </summary>
            public string DisplayName { get; private set; }

            /// <summary>
            /// The display name is translated once, here, so a later change of language does not
            /// update items that already exist.
            /// </summary>
            public ListItemWithTranslation(FTTextBox.TextFrameStyle style, string textKey)
            {
                Style = style;
                DisplayName = SharedResources.TransProg(textKey);
            }

            /// <summary>
            /// Retorna o objeto como string.
            /// </summary>
            public override string ToString()
            {
                // The combo box shows the translated name, because it displays each item's
                // ToString when no display member is set.
                return DisplayName;
            }
        }
    }
}
