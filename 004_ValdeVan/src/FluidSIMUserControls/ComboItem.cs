/*
 * Pairs a display text with an optional bitmap and tag for one entry drawn by FluidSIMComboBoxSym.
 * The two-argument constructor leaves Tag null, and ToString returns the text untranslated.
 */
using System;
using System.Drawing;


namespace FluidSIMUserControls
{
    //Special class for use with the FluidSimComboBoxSym Usercontrol
    public class ComboItem
    {
        string text;
        Bitmap bmp;
        object tag;

        public Bitmap BMP { get => bmp; set => bmp = value; }
        public string Text { get => text; set => text = value; }
        public Object Tag { get => tag; set => tag = value; }

        public ComboItem(string t, Bitmap b)
        {
            text = t;
            bmp = b;
        }

        public ComboItem(string t, Bitmap b, object obj) : this(t, b)
        {
            tag = obj;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
