namespace FTControls
{
    // The splitter's properties under the names the drawing view uses.
    public partial class PageSplitter
    {
        public double[] _f2b55_ { get { return Stops; } set { Stops = value; } }
        public string[] _f2b56_ { get { return StopTexts; } set { StopTexts = value; } }
        public string _f2b57_ { get { return StopsFontName; } set { StopsFontName = value; } }
        public double _f2b58_ { get { return StopsFontSize; } set { StopsFontSize = value; } }
        public bool _fdb8_ { get { return SplitDualPageDraw; } }
    }
}
