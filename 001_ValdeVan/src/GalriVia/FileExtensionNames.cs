namespace GalriVia
{
    /// <summary>
    /// File name extensions under the names the callers use. _f4039_ and _f403d_ are the two that
    /// FTCircuit names pages and projects with (_f2df2_, _f2df3_): a page file is "*.circ"
    /// (FTProject: "noname1.circ"), a project file "*.fdprj" (XMLInOut.12/20.cs). The others are
    /// the values of FileExtensions (FTIOFile.cs) in the form each caller needs.
    /// </summary>
    public static class FileExtensionNames
    {
        /// <summary>Page (circuit) file.</summary>
        public static readonly string _f4039_ = ".circ";

        /// <summary>Project file.</summary>
        public static readonly string _f403d_ = ".fdprj";

        // The other extensions the main window names on this class, in the forms its callers show
        // (compared with upper-cased extensions, used without a dot for ChangeExtension and
        // DefaultExt, or with "*" in file filters); values as FileExtensions (FTIOFile.cs) has them.
        public static readonly string _f403a_ = FileExtensions.DotCIRC;
        public static readonly string _f403b_ = FileExtensions.fdprj;
        public static readonly string _f403e_ = FileExtensions.DotFDPRJ;
        public static readonly string _f403f_ = FileExtensions.prj;
        public static readonly string _f4041_ = FileExtensions.DotPrj;
        public static readonly string _f4042_ = FileExtensions.DotPRJ;
        /// <summary>Drawing frames (the user frames template folder's pattern).</summary>
        public static readonly string _f4043_ = FileExtensions.DotFrm;
        /// <summary>Report lists (the user reports template folder's pattern).</summary>
        public static readonly string _f404c_ = FileExtensions.DotRpt;
        /// <summary>Options files (the options dialog's default extension).</summary>
        public static readonly string _f4050_ = FileExtensions.DotCfg;
        /// <summary>Option templates (the template management dialog's default extension).</summary>
        public static readonly string _f4053_ = FileExtensions.DotTpl;
        /// <summary>Project templates.</summary>
        public static readonly string _f4055_ = FileExtensions.PJT;
        public static readonly string _f4056_ = FileExtensions.DotPjt;
        public static readonly string _f4057_ = FileExtensions.DotPJT;
        /// <summary>Ribbon and status bar configurations.</summary>
        public static readonly string _f405a_ = FileExtensions.DotRic;
        /// <summary>
        /// Backup files (".BAK", compared with upper-cased extensions): the main window tries a
        /// ".CIRC" or backup file as a project when it does not load as a page (MainFrame.OpenDocuments.cs).
        /// It is the last extension of the class, as DotBAK is the last of FileExtensions
        /// (the next number, _f4061_, is FileHelper's first member CreateBackup).
        /// </summary>
        public static readonly string _f4060_ = FileExtensions.DotBAK;
        /// <summary>Project templates without the dot (DefaultExt of the save dialog).</summary>
        public static readonly string pjt = FileExtensions.pjt;
    }
}
