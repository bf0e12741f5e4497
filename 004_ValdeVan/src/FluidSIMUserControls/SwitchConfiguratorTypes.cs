using System;
using System.Drawing;
using System.Windows.Forms;

namespace FluidSIMUserControls
{
    /// <summary>
    /// How a switch is actuated (stored by its number; the symbol generator draws it).
    /// </summary>
    public enum PushPullStyle
    {
        None,
        Manual,
        Push,
        Pull,
        Twist,
        Pedal
    }

    /// <summary>
    /// A property of the switch configurator changed: Ident names it ("n_in", "n_out", "notch", ...), Value is its new value as text.
    /// </summary>
    public class SwitchConfiguratorEventArgs : EventArgs
    {
        public string Ident { get; private set; }
        public string Value { get; private set; }

        public SwitchConfiguratorEventArgs(string ident, string value)
        {
            Ident = ident;
            Value = value;
        }
    }

    /// <summary>
    /// The settings of a switch that the switch configurator shows and edits.
    /// </summary>
    public class SwitchConfiguratorCore
    {
        public int NumberOfInputs { get; set; }
        public int NumberOfSwitchPositions { get; set; }
        public bool ShowSwitchPos { get; set; }
        public bool SwitchPositionNumberingStartsWithZero { get; set; }
        public int InitialSwitchPosition { get; set; }
        public PushPullStyle Actuation { get; set; }
        public bool ShowDetent { get; set; }

        /// <summary>
        /// Which outputs are closed, indexed [input, position].
        /// </summary>
        public bool[,] EnabledOutputs { get; private set; }

        public SwitchConfiguratorCore()
        {
            EnabledOutputs = new bool[3, 6];
        }

        /// <summary>
        /// Takes a copy of the given table of closed outputs.
        /// </summary>
        public void SetEnabledOutputs(bool[,] enabledOutputs)
        {
            EnabledOutputs = enabledOutputs == null ? new bool[3, 6] : (bool[,])enabledOutputs.Clone();
        }
    }

    /// <summary>
    /// A control that shows a switch configuration and writes it back.
    /// </summary>
    public interface ISwitchConfiguratorInterface
    {
        event EventHandler<SwitchConfiguratorEventArgs> ValueChanged;
        bool SyncMyControlToMyCore(SwitchConfiguratorCore core);
        bool SyncMyCoreToMyControl(SwitchConfiguratorCore core);
    }

    /// <summary>
    /// A control whose properties are read and set by ident as text.
    /// </summary>
    public interface IParameterProperty
    {
        bool SetValue(string ident, string value);
        string GetValue(string ident);
    }

    /// <summary>
    /// An entry of the actuation list: caption, picture and the actuation (Tag).
    /// </summary>
    public class SwitchComboItem : ComboItem
    {
        public SwitchComboItem(string text, Bitmap bitmap, object tag) : base(text, bitmap, tag)
        {
        }
    }

    /// <summary>
    /// An entry of the list of switch positions: caption and position number (Tag).
    /// </summary>
    public class SwitchPositionItem : ListBoxItem
    {
        public SwitchPositionItem(string text, int position) : base(text, position)
        {
        }

        /// <summary>
        /// The position number.
        /// </summary>
        public int Value
        {
            get { return (int)Tag; }
        }
    }

    /// <summary>
    /// The drop-down of actuations, drawn with their pictures.
    /// </summary>
    public class SwitchActionComboBox : ComboBox
    {
        /// <summary>
        /// Share of an entry's width, in percent, that its picture takes.
        /// </summary>
        public double ImageScalingSize { get; set; }

        /// <summary>
        /// Whether the pictures are drawn in their own pixels, without the screen's scaling.
        /// </summary>
        public bool IgnorePPP { get; set; }

        public SwitchActionComboBox()
        {
            ImageScalingSize = 50d;
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Replaces the entries by the given ones.
        /// </summary>
        public void AddRange(System.Collections.Generic.IEnumerable<SwitchComboItem> items)
        {
            Items.Clear();
            foreach (SwitchComboItem item in items)
                Items.Add(item);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var item = Items[e.Index] as ComboItem;
                Rectangle bounds = e.Bounds;
                int pictureWidth = (int)(bounds.Width * Math.Max(0d, Math.Min(100d, ImageScalingSize)) / 100d);
                if (item != null && item.BMP != null)
                {
                    double scale = IgnorePPP ? 1d : e.Graphics.DpiY / 96d;
                    int height = Math.Min(bounds.Height, (int)(item.BMP.Height * scale));
                    int width = Math.Min(pictureWidth, (int)(item.BMP.Width * scale));
                    e.Graphics.DrawImage(item.BMP, new Rectangle(bounds.X, bounds.Y + (bounds.Height - height) / 2, width, height));
                }
                var textBounds = new Rectangle(bounds.X + pictureWidth + 5, bounds.Y, Math.Max(0, bounds.Width - pictureWidth - 5), bounds.Height);
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, textBounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }
}
