/*
 * Holds the data for one entry (an id, the encoded name, a file GUID, version parts, flag bytes,
 * offset and length) together with bit-flag constants, a plain record of file properties, and a
 * helper that returns the calling thread's UI culture.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter {
  internal class EntryHeader {
    #region constants

    /// <summary>
    /// ReadAccess through Encrypted are powers of two, so they combine with bitwise OR; for example
    /// ReadAccess | WriteAccess gives 3.
    /// </summary>
    public static readonly uint None = 0;
    public static readonly uint ReadAccess = 1;
    public static readonly uint WriteAccess = 2;
    public static readonly uint ExecuteAccess = 4;
    public static readonly uint AdminAccess = 8;
    public static readonly uint Compressed = 16;
    public static readonly uint Encrypted = 32;
    public static readonly uint Signed = 2 * AdminAccess;
    #endregion

    #region public

    /// <summary>
    /// Four 16-bit version parts; the constructor sets only Major and Minor and zeroes Build and
    /// Revision.
    /// </summary>
    public struct HeaderInfo {
      public ushort Major;
      public ushort Minor;
      public ushort Build;
      public ushort Revision;
    }

    public uint EntryId;
    public byte[] EncodedName;
    public Guid FileGuid;
    public HeaderInfo Header;
    public byte StateFlags;
    public byte ExtraFlags;
    public uint Offset;
    public uint Length;

    public EntryHeader(uint entryId, string name, Guid fileGuid, ushort major, ushort minor) {
      EntryId = entryId;
      // The name is stored as bytes from EncodingHelper's Default kind, so the exact bytes depend
      // on that helper.
      EncodedName = EncodingHelper.GetBytes(name, EncodingHelper.EncodingKind.Default);
      FileGuid = fileGuid;
      Header.Major = major;
      Header.Minor = minor;
      Header.Build = 0;
      Header.Revision = 0;
      ExtraFlags = 0;
      ExtraFlags = 0;
      Offset = 0;
      Length = 0;
    }
    #endregion
  }

  internal class FileEntry {
    #region public

    public string Name;
    public ushort Version;
    public uint Size;
    public uint Checksum;
    #endregion
  }

  // class for getting the current culture info
  internal static class Localization {
    #region public

    /// <summary>
    /// Reads the current thread's UI culture, so callers on different threads can get different
    /// results.
    /// </summary>
    public static System.Globalization.CultureInfo UiCulture() {
      return System.Threading.Thread.CurrentThread.CurrentUICulture;
    }
    #endregion
  }
}
