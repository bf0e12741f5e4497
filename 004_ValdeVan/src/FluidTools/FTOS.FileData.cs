using System;
using System.Diagnostics;

namespace FTOS
{
  /// <summary>
  /// Version data of the program's files.
  /// </summary>
  public static class FileData
  {
    /// <summary>
    /// The file version of the given file as one number of its digits, the way the start compares it with the
    /// assembly version written without dots: file version 7.0.2.11 gives 70211. -1 when the file has no version.
    /// </summary>
    public static Int32 GetRelativeFileData( string file_name )
    {
      try
      {
        FileVersionInfo info = FileVersionInfo.GetVersionInfo( file_name );
        return Int32.Parse( string.Concat( info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart ) );
      }
      catch
      {
        return -1;
      }
    }
  }
}
