namespace GalriVia
{
    /// <summary>
    /// File name extensions under the names the callers use. DotCirc and DotFdprj are the two that
    /// FTCircuit names pages and projects with (_f2df2_, _f2df3_): a page file is "*.circ"
    /// (FTProject: "noname1.circ"), a project file "*.fdprj" (XMLInOut.ReadProjectAndClipboard.cs, XMLInOut.ThumbnailsAndTypes.cs). The others are
    /// the values of FileExtensions (FTIOFile.cs) in the form each caller needs.
    /// </summary>
    public static class FileExtensionNames
    {
        /// <summary>Page (circuit) file.</summary>
        public static readonly string DotCirc = ".circ";

        /// <summary>Project file.</summary>
        public static readonly string DotFdprj = ".fdprj";

        // The other extensions the main window names on this class, in the forms its callers show
        // (compared with upper-cased extensions, used without a dot for ChangeExtension and
        // DefaultExt, or with "*" in file filters); values as FileExtensions (FTIOFile.cs) has them.
        public static readonly string DotCIRC = FileExtensions.DotCIRC;
        public static readonly string fdprj = FileExtensions.fdprj;
        public static readonly string DotFDPRJ = FileExtensions.DotFDPRJ;
        public static readonly string prj = FileExtensions.prj;
        public static readonly string DotPrj = FileExtensions.DotPrj;
        public static readonly string DotPRJ = FileExtensions.DotPRJ;
        /// <summary>Drawing frames (the user frames template folder's pattern).</summary>
        public static readonly string DotFrm = FileExtensions.DotFrm;
        /// <summary>Report lists (the user reports template folder's pattern).</summary>
        public static readonly string DotRpt = FileExtensions.DotRpt;
        /// <summary>Options files (the options dialog's default extension).</summary>
        public static readonly string DotCfg = FileExtensions.DotCfg;
        /// <summary>Option templates (the template management dialog's default extension).</summary>
        public static readonly string DotTpl = FileExtensions.DotTpl;
        /// <summary>Project templates.</summary>
        public static readonly string PJT = FileExtensions.PJT;
        public static readonly string DotPjt = FileExtensions.DotPjt;
        public static readonly string DotPJT = FileExtensions.DotPJT;
        /// <summary>Ribbon and status bar configurations.</summary>
        public static readonly string DotRic = FileExtensions.DotRic;
        /// <summary>
        /// Backup files (".BAK", compared with upper-cased extensions): the main window tries a
        /// ".CIRC" or backup file as a project when it does not load as a page (MainFrame.OpenDocuments.cs).
        /// It is the last extension of the class, as DotBAK is the last of FileExtensions
        /// (the next number, CreateBackup, is FileHelper's first member CreateBackup).
        /// </summary>
        public static readonly string DotBAK = FileExtensions.DotBAK;
        /// <summary>Project templates without the dot (DefaultExt of the save dialog).</summary>
        public static readonly string pjt = FileExtensions.pjt;
    }
}
