namespace GalriVia
{
    /// <summary>
    /// File name extensions. Only the two that FTCircuit names pages and projects with
    /// (_f2df2_, _f2df3_) are declared; their values are the ones the rest of the program
    /// writes as text: a page file is "*.circ" (FTProject: "noname1.circ"), a project file
    /// "*.fdprj" (XMLInOut.12/20.cs). The other extensions 004 names on this class are not known
    /// from this source.
    /// </summary>
    public static class _c236_
    {
        /// <summary>Page (circuit) file.</summary>
        public static readonly string _f4039_ = ".circ";

        /// <summary>Project file.</summary>
        public static readonly string _f403d_ = ".fdprj";
    }
}
