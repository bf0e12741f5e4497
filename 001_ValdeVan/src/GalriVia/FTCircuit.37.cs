namespace GalriVia
{
    // Nested types of FTCircuit that its callers name and no other piece declares.
    public partial class FTCircuit
    {
        /// <summary>
        /// Run mode of a page (_f2dcc_): Off outside a simulation; Start and File as set by the
        /// program while a run starts or replays from file.
        /// </summary>
        public enum _f2dcb_ { Off, Normal, Start, File, _ec6_, None }

        /// <summary>Horizontal extent of an object, as _c17c_ orders them by their centre.</summary>
        public struct _s21_
        {
            public int Left;
            public int Right;
        }
    }
}
