namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Converts between 1-based integers and their text numerals. By the implementations shown, 0
    /// means empty and negative or invalid values are signalled with null or -1.
    /// </summary>
    public interface IFlexListNumberer
    {
        int GetInteger(string numeral);

        string GetNumeral(int integer);

        string Example();

        /// <summary>Does a deep comparison between both numbering schemes.</summary>
        /// <param name="other">An instance to compare to this one.</param>
        /// <returns>True if <i>other</i> is an instance of the same type<br />
        /// and has the same values on all it's members as this instance.</returns>
        bool IsEqualTo(IFlexListNumberer other);

        IFlexListNumberer CreateCopy();
    }
}
