using System;
using System.Drawing;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>Contains information about a drawn cell.</summary>
    public class CellDrawnEventArgs : EventArgs
    {
        /// <summary>Coordinates of drawn cell.</summary>
        public RectangleF RectDrawnCell { get; set; }
    }
}
