/*
 * Shows a list of symbols in an owner-drawn drop-down and reports the chosen one through SymDraw
 * and the Index_changed callback. The caller fills items and either calls Setup or lets Load call
 * it. Setup copies the entries into the combo box, selects the one equal to SymDraw and widens the
 * drop-down to fit the longest description. __draw_item paints each row from a clone of its
 * symbol, centred and scaled to the row, with the description beside it when the row is at least
 * as wide as the control. On a selection change the chosen symbol is stored, refused if hidden,
 * shown in the tooltip and passed to the callback.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;


namespace SymCtrl
{
    public class SymbolComboBox : UserControl
    {
        /// <summary>
        /// Backing field for SymDraw; the selection handler also sets it.
        /// </summary>
        private GalriVia.FTComponent symbol;

        public FTComponent SymDraw
        {
            get { return symbol; }
            set
            {
                symbol = value;
                // A symbol that is not among the items clears the selection instead of keeping the
                // old one.
                if (symbol != null && comboBox1.Items.Contains(symbol))
                {
                    comboBox1.SelectedItem = symbol;
                }
                else
                {
                    comboBox1.SelectedIndex = -1;
                }
            }
        }
        /// <summary>
        /// Source list for Setup; entries are cast to FTComponent, and a null entry becomes an
        /// empty row.
        /// </summary>
        public System.Collections.ArrayList items;
        private bool ignoreSelectIndexChange;
        /// <summary>
        /// Called with this control after each selection change, including changes made from code
        /// through SymDraw.
        /// </summary>
        public CallBackDelegate Index_changed;
        /// <summary>
        /// Exposes the same delegate as Index_changed.
        /// </summary>
        public CallBackDelegate _f8d0_ { get { return Index_changed; } set { Index_changed = value; } }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ToolTip toolTip1;

        public SymbolComboBox()
        {
            InitializeComponent();
            // On scaled displays the row height follows the drop-down width: a width of 68 would
            // give (68 - 4) / 2 = 32.
            if (SharedResources.dpi_scale > 1.05)
                comboBox1.ItemHeight = (int)((float)(comboBox1.DropDownWidth - 4) / 2);
        }
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Ignores the proposed size and reports the inner combo box's client size.
            return comboBox1.ClientSize;
        }

        private void __draw_item(object sender, DrawItemEventArgs e)
        {
            try
            {
                e.DrawBackground();
                if (e.Index >= 0 && comboBox1.Items[e.Index] is FTComponent)
                {
                    // Works on a clone, because the layer offsets and the colour are changed below
                    // and must not touch the listed symbol.
                    FTComponent sym = ((FTComponent)comboBox1.Items[e.Index]).Clone(true, true, true);
                    // The model keeps no magnification per symbol: the extent is in symbol units and
                    // the fitted scale below is used as it is.
                    double oldMag = 1.0;

                    // The bounds start at zero, so the union always includes the origin: layers
                    // spanning x 5 to 15 give l = 0, r = 15 and a centre of 7.5.
                    double l = 0, r = 0, t = 0, b = 0;
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in sym.GraphProps.Layers)
                    {
                        RectangleD bounds = layer.GetRealExtent();
                        if (bounds.X < l) l = bounds.X;
                        if (bounds.X + bounds.Width > r) r = bounds.X + bounds.Width;
                        if (bounds.Y < t) t = bounds.Y;
                        if (bounds.Y + bounds.Height > b) b = bounds.Y + bounds.Height;
                    }
                    double centerX = (l + r) / 2, centerY = (t + b) / 2;
                    // Moving every layer by the centre puts the middle of the drawing on the
                    // origin.
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in sym.GraphProps.Layers)
                    {
                        layer.reference_x -= centerX;
                        layer.reference_y -= centerY;
                    }
                
                    RectangleD realExtent = sym.GraphProps.GetRealExtent();
                    // The extent is reset to the real extent of the re-centred layers, so the
                    // scale below fits the shifted shape.
                    sym.GraphProps.extent = new SizeD(realExtent.Width, realExtent.Height);

                    string descr = sym.DKI.description;
                    // The description is dropped when the row is narrower than the control, which
                    // leaves only the symbol, centred.
                    if (e.Bounds.Width < this.Width)
                    {
                        descr = null;
                    }
                    realExtent = sym.GraphProps.GetRealExtent();
                    // Fits the extent plus 4 units into the row. Example: a 64 x 32 row and a 20 x
                    // 10 extent give 64/24 ≈ 2.67 and 32/14 ≈ 2.29, so the scale is 2.29.
                    double scalex = e.Bounds.Width / (realExtent.Width + 4);
                    double scaley = e.Bounds.Height / (realExtent.Height + 4);
                    double scale = System.Math.Min(scalex, scaley) * oldMag;

                    int deltax;
                    if (string.IsNullOrEmpty(descr))
                    {
                        // Centres the symbol horizontally; with the example above, (int)(64 -
                        // 45.7) = 18, halved to 9.
                        deltax = (int)(e.Bounds.Width - realExtent.Width * scale) / 2;
                    }
                    else
                    {
                        // With text, the symbol sits near the left edge so that the description
                        // can follow it.
                        deltax = 4;
                    }
                    int deltay = (int)(e.Bounds.Height - realExtent.Height * scale) / 2;

                    sym.GraphProps.color = e.ForeColor;
                    sym.GraphProps.origin = new PointD(0, 0);
                    // Hidden symbols are still listed but drawn in the dim ControlDark colour, and
                    // their visible flag is put back afterwards.
                    if (!sym.GraphProps.visible)
                    {
                        sym.GraphProps.visible = true;
                        sym.GraphProps.color = SystemColors.ControlDark;
                        sym.GraphProps.Draw(e.Graphics, scale,
                            new PointF((float)(e.Bounds.X + deltax), (float)(e.Bounds.Y + deltay)), 1, true);
                        sym.GraphProps.visible = false;
                    }
                    else
                    {
                        sym.GraphProps.Draw(e.Graphics, scale,
                            new PointF((float)(e.Bounds.X + deltax), (float)(e.Bounds.Y + deltay)), 1, true);
                    }
                    if (!string.IsNullOrEmpty(descr))
                    {
                        using (SolidBrush br = new SolidBrush(e.ForeColor))
                        {
                            StringFormat format = new StringFormat();
                            format.LineAlignment = StringAlignment.Center;
                            // The text starts 8 pixels past the wider of the control width and the
                            // drawn symbol, centred on the row's middle line.
                            e.Graphics.DrawString(SharedResources.TransProg(descr, true), this.Font, br,
                                (int)(e.Bounds.Left + System.Math.Max(this.Width, realExtent.Width * scale) + 8),
                                e.Bounds.Y + e.Bounds.Height / 2, format);
                        }

                    }
                }
            }
            catch
            {
            }
        }

        private void _index_changed(object sender, EventArgs e)
        {
            if (comboBox1.SelectedItem is GalriVia.FTComponent)
            {
                symbol = (GalriVia.FTComponent)(comboBox1.SelectedItem);
                // A hidden symbol cannot be chosen: picking it clears both the selection and the
                // stored symbol.
                if (!SymDraw.GraphProps.visible)
                {
                    comboBox1.SelectedIndex = -1;
                    symbol = null;
                }
            }
            else
                symbol = null;
            {
                try
                {
                    // The tooltip shows the translated description, or is removed when there is
                    // none.
                    if (symbol != null && symbol.DKI != null && !string.IsNullOrEmpty(symbol.DKI.description))
                    {
                        toolTip1.SetToolTip(comboBox1, SharedResources.TransProg(symbol.DKI.description, true));
                    }
                    else
                    {
                        toolTip1.SetToolTip(comboBox1, null);
                    }
                }
                catch
                {
                }
            }
            try
            {
                if (Index_changed != null) Index_changed.Invoke(this);
            }
            catch
            {
            }
        }

        private void _load(object sender, EventArgs e)
        {
            Setup();
        }
        /// <summary>
        /// Fills the combo box from items. Inside the loop, the variable symbol is the list entry
        /// and not the field; the entry equal to SymDraw is selected.
        /// </summary>
        public void Setup()
        {
            ignoreSelectIndexChange = true;
            try
            {
                comboBox1.SuspendLayout();
                comboBox1.Items.Clear();
                int maxTextWidth = 0;
                if (items != null)
                {
                    using (Graphics graph = CreateGraphics())
                    {
                        foreach (GalriVia.FTComponent symbol in items)
                        {
                            if (symbol == null)
                            {
                                comboBox1.Items.Add("");
                            }
                            else
                            {
                                comboBox1.Items.Add(symbol);
                                try
                                {
                                    if (symbol.DKI != null && !string.IsNullOrEmpty(symbol.DKI.description))
                                    {
                                        // Measures each translated description to find the widest.
                                        SizeF size = graph.MeasureString(SharedResources.TransProg(symbol.DKI.description, true), this.Font);
                                        if (size.Width > maxTextWidth) maxTextWidth = (int)size.Width;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (SymDraw == symbol)
                            {
                                comboBox1.SelectedItem = symbol;
                            }
                        }
                    }
                    // The drop-down becomes as wide as the longest text plus the control width
                    // plus 48 per unit of dpi_scale, which leaves room for the symbol drawn before
                    // the text.
                    if (maxTextWidth > 0)
                        comboBox1.DropDownWidth = (int)(maxTextWidth + this.Width + SharedResources.dpi_scale * 48);
                }

                comboBox1.ResumeLayout();
            }
            catch
            {
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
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
            this.components = new System.ComponentModel.Container();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox1.DropDownHeight = 400;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.ItemHeight = 32;
            this.comboBox1.Location = new System.Drawing.Point(0, 0);
            this.comboBox1.MaxDropDownItems = 32;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(68, 38);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.__draw_item);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this._index_changed);
            // 
            // SymbolComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox1);
            this.Name = "SymbolComboBox";
            this.Size = new System.Drawing.Size(68, 38);
            this.Load += new System.EventHandler(this._load);
            this.ResumeLayout(false);

        }
    }
}
