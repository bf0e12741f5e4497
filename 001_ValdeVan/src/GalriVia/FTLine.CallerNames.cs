namespace GalriVia
{
    // Names under which callers use members of FTLine that FTLine.cs declares under another name.
    public partial class FTLine
    {
        public FTComponent.DetailedDesignation detailed_designation { get { return _f34d7_; } set { _f34d7_ = value; } }
        public FTComponent.ComponentAttribute[] attributes { get { return AllAttributes; } }
        public FTComponent.ComponentAttribute[] ComponentAttributes { get { return AllAttributes; } }
        public int Count { get { return _f3540_; } }
        public PointD AbsPoint(int index) { return _f354c_(index); }
        /// <summary>An attribute whose comment is the default-text keyword is read from the line's own attributes.</summary>
        public string eplanKeyInformation(string key) { return _f3519_(key); }

        /// <summary>
        /// The line's full tag as the last designation update left it: the detailed designation's
        /// text when the line uses one, otherwise its designation.
        /// </summary>
        public string GetFullTag()
        {
            if (_f34d7_ != null && _f34d7_._f39ce_ && !string.IsNullOrEmpty(_f34d7_._f39c9_))
                return _f34d7_._f39c9_;
            return designation;
        }
    }
}
