/*
 * Holds one fixed drawing size; ToString joins its translated name with its dimensions and unit.
 * For example, width 297 and height 210 give the translated name, then ": 297 x 210 " and the unit
 * text.
 */
using System.Windows.Forms;

using ValdeVan.Common;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    public class FTStandardDrawingSizeItem
    {
        public string Name { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }
        public GalriVia.FTUnitLength Unit { get; private set; }

        public FTStandardDrawingSizeItem( string name, double width, double height, GalriVia.FTUnitLength unit )
        {
            Name = name;
            Width = width;
            Height = height;
            Unit = unit;
        }

        public override string ToString()
        {
            return GalriVia.SharedResources.TransProg( Name ) + string.Format( ": {0} x {1} {2}", Width, Height, GalriVia.FTConvert.GetUnitLengthStr( Unit ) );
        }
    }
}
