/*
 * Plain record of one file transfer: a Done flag, the caught Exception, string fields that all
 * start empty, and a creation time.
 */
using System;

namespace TortaTro
{
    public class cCriticalSection
    {
        public bool Done = false;

        /// <summary>
        /// Occured Exception object which was catch'ed in function.
        /// </summary>
        public Exception Error = null;

        public String URL = "";
        public String TargetPath = "";
        public String FileName = "";
        public String FileSize = "";
        public String FileDate = "";
        public String FileVersion = "";
        public String Checksum = "";
        public String Description = "";
        public String Status = "";
        public String Result = "";
        public String Message = "";
        /// <summary>
        /// Set once at construction as a UTC Windows file time, counted in 100-nanosecond ticks
        /// since 1601.
        /// </summary>
        public long timestamp = DateTime.UtcNow.ToFileTimeUtc();
    }
}
