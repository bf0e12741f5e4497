namespace CompCtrls
{
    /// <summary>
    /// The canvas of the waveform generator's voltage profile (VoltageControl.m_canvas, VoltageProfilePage): a canvas provider
    /// that also keeps the profile's section sizes, i.e. the period ("tp") and amplitude ("up") in their current units, which the
    /// page uses to rescale the points when a unit changes.
    /// </summary>
    public class VoltageProfileCanvas : CanvasProvider.CanvasProvider
    {
        public double m_section_x_size = 1.0;
        public double m_section_y_size = 1.0;
        public double m_section_y_value = 1.0;

        public double m_minValueX
        {
            get { return RangeMinX; }
            set { RangeMinX = value; }
        }

        /// <summary>
        /// Sets the axis ranges and shows all of them.
        /// </summary>
        public void SetMinMax(double minX, double maxX, double minY, double maxY)
        {
            RangeMinX = minX;
            RangeMaxX = maxX;
            RangeMinY = minY;
            RangeMaxY = maxY;
            SetSection(minX, maxX, minY, maxY);
        }
    }
}
