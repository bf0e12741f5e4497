/*
 * Shows a dialog listing each character code the given font has a glyph for and lets the user pick
 * one. Load tests codes 1 through 65534, skipping control and whitespace characters, by asking GDI
 * for each code's glyph index, and keeps those not marked as missing in characters. Paint lays
 * that list out row by row in square cells sized from the font height, and rebuilds char_pos,
 * which maps cell coordinates to characters, for the rows it draws. Click and double-click turn
 * the mouse position into the same cell coordinates and look them up in char_pos, so they depend
 * on a prior paint. SelectedChar holds the result after the dialog closes.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using GalriVia;

#endregion

namespace CompCtrls
{
    public class CharMap : System.Windows.Forms.Form
    {
        /// <summary>
        /// Font handed in by the caller; Load measures with it and Paint draws with it.
        /// </summary>
        System.Drawing.Font font;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        /// <summary>
        /// Initial value is replaced in Load by the font height plus twice the margin.
        /// </summary>
        int cellSize = 32;
        /// <summary>
        /// Keyed by (column, row) in client coordinates after the partial-cell scroll remainder is
        /// taken out; holds only cells drawn in the last paint.
        /// </summary>
        Dictionary<System.Drawing.Point, char> char_pos = new Dictionary<System.Drawing.Point, char>();
        List<char> characters = new List<char>();
        /// <summary>
        /// Padding in pixels between a cell edge and its glyph; Load scales it by the DPI factor.
        /// </summary>
        int margin = 2;
        /// <summary>
        /// Either empty, meaning nothing is selected, or a single character as a string; Paint also
        /// uses it to decide whether OK is enabled.
        /// </summary>
        public string SelectedChar = "";
        /// <summary>
        /// Makes GetGlyphIndices write 0xFFFF for characters the selected font has no glyph for.
        /// </summary>
        const uint GGI_MARK_NONEXISTING_GLYPHS = 1;       
        /// <summary>
        /// SetStyle is protected, so a subclass is needed to turn on double buffering and full
        /// painting in WM_PAINT; this keeps the whole grid from flickering while it is repainted
        /// during scrolling.
        /// </summary>
        public class DoubleBufferedPanel : System.Windows.Forms.Panel
        {
            public DoubleBufferedPanel()
            {
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                this.UpdateStyles();
            }
        }
        DoubleBufferedPanel panelChars;
        [DllImport("gdi32.dll", EntryPoint = "GetGlyphIndicesW")]
        static extern uint GetGlyphIndices(
         [In] IntPtr hdc,
         [In, MarshalAs(UnmanagedType.LPTStr)] string lpsz,
         int c,
         [Out] ushort[] pgi,
         uint fl);

        /// <summary>
        /// Used to select the font into the measuring device context so that glyph lookups refer to
        /// that font.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary>
        /// A 1x1 bitmap exists only to supply a device context for the glyph queries in Load.
        /// </summary>
        private System.Drawing.Graphics measureGraphics = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1, 1));
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because translation and help-button replacement work
        /// on the controls it creates, and buttonHelp is null before that.
        /// </summary>
        public CharMap(System.Drawing.Font f)
        {
            InitializeComponent();
            this.font = f;
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(CharMap_HelpButtonClicked));
        }

        #region Event Implementations 
        void CharMap_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Trailing periods are trimmed from the translated button text so it can serve as
                // the window title.
                this.Text = SharedResources.TransProg("~ButtonLaunchCharacterMap").TrimEnd(".".ToCharArray());
                // Example: dpi_scale 1.5 turns a margin of 2 into Math.Round(3.0) = 3.
                margin = (int)Math.Round(margin * SharedResources.dpi_scale);
                // Example: a font height of 16 with margin 2 gives 20-pixel cells.
                cellSize = font.Height + 2 * margin;
                using (Font f = new Font(font, font.Style))
                {
                    // GetHdc locks measureGraphics until ReleaseHdc, which the finally block
                    // guarantees even if a glyph query throws.
                    IntPtr hdc = measureGraphics.GetHdc();
                    IntPtr hFontT = f.ToHfont();
                    SelectObject(hdc, hFontT);
                    try
                    {
                        // The increment comes before the test, so the first code checked is 1 and
                        // the last is 65534; the loop exits after checking 65534.
                        char c = (char)0;
                        do
                        {
                            ++c;
                            if (!char.IsControl(c) && !char.IsWhiteSpace(c))
                            {
                                string cs = new string(c, 1);
                                UInt16[] pgiT = new UInt16[cs.Length];
                                GetGlyphIndices(hdc, cs, cs.Length, pgiT, GGI_MARK_NONEXISTING_GLYPHS);
                                // 0xFFFF is the marker requested by GGI_MARK_NONEXISTING_GLYPHS;
                                // any other index means the font draws this character.
                                if (pgiT[0] != 65535)
                                    characters.Add(c);
                            }
                        } while ((int)c < 65534);
                    }
                    finally
                    {
                        measureGraphics.ReleaseHdc(hdc);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Characters are placed in row-major order; x and y are content coordinates, and the
        /// scroll offset is added to turn them into client coordinates.
        /// </summary>
        void panelChars_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle rect = panelChars.ClientRectangle;
                int lrec = rect.Width;
                // Number of whole columns that fit; example: width 494 and cell 20 give 24.
                int cc = lrec / cellSize;
                int y = 0;
                int x = 0;
                // Zero at the top and negative once scrolled down, so adding it moves content
                // upward.
                int offset = panelChars.AutoScrollPosition.Y;
                using (Font fnt = new Font(font, font.Style))
                {
                    // Rebuilt on every paint so hit-testing matches the current width and scroll
                    // position.
                    char_pos.Clear();
                    for (int i = 0; i < characters.Count; i++)
                    {
                        char c = characters[i];
                        int pp = y + offset;
                        // Only rows within one cell of the visible client area are drawn and mapped.
                        // Off-screen characters cannot be clicked until they are painted.
                        if (pp >= -cellSize && pp <= rect.Bottom + cellSize)
                        {
                            e.Graphics.DrawString(c.ToString(), fnt, System.Drawing.Brushes.Black, new System.Drawing.Point(x + margin, y + margin + offset));
                            // Selection is matched by string comparison, and the frame is drawn
                            // one pixel outside the cell on each side.
                            if (c.ToString() == SelectedChar)
                            {
                                e.Graphics.DrawRectangle(SharedResources.GetPen(Color.Black, 3), new Rectangle(x - 1, y - 1 + offset, cellSize + 2, cellSize + 2));
                            }
                            // Example: cell 20, scroll offset -45, so -45 % 20 = -5 (the sign
                            // follows the dividend); a row at content y 60 sits at client y 15 and
                            // gets row key (60 - 45 + 5) / 20 = 1.
                            char_pos[new System.Drawing.Point(x / cellSize, (y + offset - offset % cellSize) / cellSize)] = c;
                        }
                        x += cellSize;
                        // Wraps once the next cell would not fit whole; with width 494 and cell
                        // 20, x reaches 480 > 474 after 24 cells, which matches cc.
                        if (x > lrec - cellSize)
                        {
                            x = 0;
                            y += cellSize;
                            e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, e.ClipRectangle.Left, y + offset, cc * cellSize, y + offset);
                        }
                    }
                    e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, e.ClipRectangle.Left, y + offset + cellSize, cc * cellSize, y + offset + cellSize);
                }
                for (int i = 0; i <= cc; i++)
                {
                    e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, i * cellSize, e.ClipRectangle.Top, i * cellSize, y + offset + cellSize);
                }
                // Height is the full content height; example: 500 characters in 24 columns wrap 20
                // times, so y = 400 and the height is 420. Width stays below the client width, so
                // only vertical scrolling is needed.
                panelChars.AutoScrollMinSize = new System.Drawing.Size(lrec - cellSize, y + cellSize);
                // Clicks only invalidate the panel, so the OK button's state is refreshed here.
                ButtonOK.Enabled = !string.IsNullOrEmpty(SelectedChar);
            }
            catch
            {
            }
        }

        void panelChars_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                int offset = panelChars.AutoScrollPosition.Y;
                int x = e.Location.X / cellSize;
                // Inverse of the key formula in Paint; example: cell 20, offset -45, a click at Y
                // 30 gives (30 + 5) / 20 = 1.
                int y = (e.Location.Y - offset % cellSize) / cellSize;
                System.Drawing.Point pos = new System.Drawing.Point(x, y);
                if (char_pos.ContainsKey(pos))
                {
                    SelectedChar = char_pos[pos].ToString();
                    // Setting DialogResult before Close lets the caller treat a double-click like
                    // OK and read SelectedChar.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch
            {
            }
        }

        void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dialog-comp-props-tab-text");
        }

        void CharMap_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
                // Cancelling suppresses the form's default help-button handling, and the same help
                // topic as buttonHelp is opened instead.
                e.Cancel = true;
                buttonHelp_Click(sender, new EventArgs());
        }
        
        /// <summary>
        /// A click outside every mapped cell clears the selection; the repaint then redraws the
        /// frame and disables OK.
        /// </summary>
        void panelChars_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int offset = panelChars.AutoScrollPosition.Y;
                int x = e.Location.X / cellSize;
                int y = (e.Location.Y - offset % cellSize) / cellSize;
                System.Drawing.Point pos = new System.Drawing.Point(x, y);
                if (char_pos.ContainsKey(pos))
                {
                    SelectedChar = char_pos[pos].ToString();
                }
                else
                {
                    SelectedChar = string.Empty;
                }
                panelChars.Invalidate();
            }
            catch
            {
            }
        }
        void CharMap_Resize(object sender, EventArgs e)
        {
            // The column count depends on the panel width, so the layout and char_pos must be
            // rebuilt.
            panelChars.Invalidate();
        }
        #endregion


        #region Component Designer generated code 
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        /// The panel is anchored on all sides so resizing changes its width; its initial
        /// AutoScrollMinSize of 1000 is replaced on the first paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelChars = new CharMap.DoubleBufferedPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panelChars
            // 
            this.panelChars.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panelChars.AutoScroll = true;
            this.panelChars.AutoScrollMinSize = new System.Drawing.Size(0, 1000);
            this.panelChars.BackColor = System.Drawing.SystemColors.Window;
            this.panelChars.Location = new System.Drawing.Point(12, 12);
            this.panelChars.Name = "panelChars";
            this.panelChars.Size = new System.Drawing.Size(494, 399);
            this.panelChars.TabIndex = 3;
            this.panelChars.Paint += new System.Windows.Forms.PaintEventHandler(this.panelChars_Paint);
            this.panelChars.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelChars_MouseClick);
            this.panelChars.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panelChars_MouseDoubleClick);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | (AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(431, 417);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | (AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(254, 417);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 0;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | (AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Enabled = false;
            this.ButtonOK.Location = new System.Drawing.Point(335, 417);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "~ButtonApply";
            this.ButtonOK.UseVisualStyleBackColor = true;
            // 
            // CharMap
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(518, 452);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.panelChars);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "CharMap";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CharMap";
            this.Load += new System.EventHandler(this.CharMap_Load);
            this.Resize += new System.EventHandler(this.CharMap_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
