/*
 * Defines a fixed set of alignment values, one per field, each built through a private nested
 * subclass that passes its short code to the base constructor, which stores it and appends the
 * instance to the shared list. Parse scans that list for a matching code, and the two implicit
 * conversions go through Parse and ToString, so strings and Alignment values can be used in place
 * of each other.
 */
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    /// <summary>
    /// Eight compass alignments, each registering itself in m_All. Parse is case-insensitive and
    /// falls back to NorthWest.
    /// </summary>
    public class Alignment
    {
        #region Constructor

        /// <summary>
        /// Only the nested subclasses can call this, so the eight static fields are the only
        /// instances and Parse returns one of them.
        /// </summary>
        private Alignment(string name)
        {
            _name = name;
            m_All.Add(this);
        }

        #endregion

        #region Public

        public static Alignment Parse(string input)
        {
            foreach (Alignment alignment in m_All)
            {
                // Matches only the short codes, not the field names: Parse("se") returns
                // SouthEast, but Parse("NorthEast") matches nothing and gives NorthWest.
                if (string.Equals(input, alignment._name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return alignment;
                }
            }

            // Null, empty and unknown input all end here, so Parse never returns null.
            return NorthWest;
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Converting a null Alignment throws, because ToString is called on it.
        /// </summary>
        public static implicit operator string(Alignment alignment)
        {
            return alignment.ToString();
        }

        /// <summary>
        /// Assigning any string, even null, yields one of the eight shared instances.
        /// </summary>
        public static implicit operator Alignment(string input)
        {
            return Parse(input);
        }

        #endregion

        #region Static Fields and Constants

        /// <summary>
        /// Must stay above the instances, since static fields initialise in textual order and each
        /// constructor adds to this list.
        /// </summary>
        private static List<Alignment> m_All = new List<Alignment>();

        /// <summary>
        /// Declaration order sets the order Parse scans, but each code is unique, so the order
        /// never changes the result.
        /// </summary>
        public static readonly Alignment North = new AlignmentN();
        public static readonly Alignment NorthEast = new AlignmentNE();
        public static readonly Alignment East = new AlignmentE();
        public static readonly Alignment SouthEast = new AlignmentSE();
        public static readonly Alignment South = new AlignmentS();
        public static readonly Alignment SouthWest = new AlignmentSW();
        public static readonly Alignment West = new AlignmentW();
        public static readonly Alignment NorthWest = new AlignmentNW();

        #endregion

        #region Fields

        /// <summary>
        /// Holds the short code such as "NE", which is set only by the constructor.
        /// </summary>
        private string _name;

        #endregion

        #region Nested Types

        private class AlignmentN : Alignment
        {
            internal AlignmentN() : base("N") { }
        }

        private class AlignmentNE : Alignment
        {
            internal AlignmentNE() : base("NE") { }
        }

        private class AlignmentE : Alignment
        {
            internal AlignmentE() : base("E") { }
        }

        private class AlignmentSE : Alignment
        {
            internal AlignmentSE() : base("SE") { }
        }

        private class AlignmentS : Alignment
        {
            internal AlignmentS() : base("S") { }
        }

        private class AlignmentSW : Alignment
        {
            internal AlignmentSW() : base("SW") { }
        }

        private class AlignmentW : Alignment
        {
            internal AlignmentW() : base("W") { }
        }

        private class AlignmentNW : Alignment
        {
            internal AlignmentNW() : base("NW") { }
        }

        #endregion
    }
}
