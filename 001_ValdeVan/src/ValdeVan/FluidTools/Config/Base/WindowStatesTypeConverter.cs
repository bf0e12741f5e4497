/*
 * Turns a List<WindowState> into one string and back. Windows are joined with "|", and each window
 * is written as eleven ';'-separated fields in a fixed order: FileName, X, Y, Width, Height,
 * viewport X, viewport Y, Minimized, Maximized, Zoom, ShowIndex. ConvertFrom reads the fields by
 * position, so both methods must keep the same order; a window might read
 * "doc1;10;20;800;600;0;0;False;True;100;1".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ValdeVan.FluidTools.Config.Base {
    public class WindowStatesTypeConverter : TypeConverter {

        private static string m_WindowDelim = "|";

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            List<WindowState> wStates = new List<WindowState>();
            // Empty segments are dropped, so an empty string or a trailing "|" adds no window.
            foreach (string Sub in s.Split(new string[] { m_WindowDelim }, StringSplitOptions.RemoveEmptyEntries))
            {
                WindowState WState = new WindowState();
                // Each segment must hold at least eleven fields; with fewer, the indexing below
                // throws out of ConvertFrom.
                string[] Single = Sub.Split(new char[] { ';' });
                WState.FileName = Single[0]; // NOTE: Access must succeed
                int X; int Y;
                // Paired values are applied only when both parse, e.g. "10;abc" leaves Location at
                // its default (0,0); other fields that fail to parse also keep their defaults.
                if (int.TryParse(Single[1], out X) && int.TryParse(Single[2], out Y)) { WState.Location = new Point(X, Y); }
                int W; int H;
                if (int.TryParse(Single[3], out W) && int.TryParse(Single[4], out H)) { WState.Size = new Size(W, H); }
                int VX; int VY;
                if (int.TryParse(Single[5], out VX) && int.TryParse(Single[6], out VY)) { WState.ViewportLocation = new Point(VX, VY); }
                // bool.TryParse accepts True and False in any letter case, matching how
                // string.Format writes the flags in ConvertTo.
                bool Minimized; if (bool.TryParse(Single[7], out Minimized)) { WState.Minimized = Minimized; }
                bool Maximized; if (bool.TryParse(Single[8], out Maximized)) { WState.Maximized = Maximized; }
                int Zoom; if (int.TryParse(Single[9], out Zoom)) { WState.Zoom = Zoom; }
                int ShowIndex; if (int.TryParse(Single[10], out ShowIndex)) { WState.ShowIndex = ShowIndex; }
                wStates.Add(WState);
            }
            return wStates;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            List<WindowState> wStates = value as List<WindowState>;
            // Other values or target types go to the base TypeConverter.
            if (destinationType != typeof(string) || wStates == null)
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
            return string.Join(m_WindowDelim, Array.ConvertAll<WindowState, string>(wStates.ToArray(), x =>
            {
                // Fields are written unescaped, in the order that ConvertFrom reads them.
                return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}",
                   new object[] { x.FileName, x.Location.X, x.Location.Y, x.Size.Width, x.Size.Height, x.ViewportLocation.X, x.ViewportLocation.Y, x.Minimized, x.Maximized, x.Zoom, x.ShowIndex });
            }));
        }

    }

}
