// Stand-in for the licence runtime's .NET API (the runtime always refuses): the time stamp, entry data and
// enabling interface that part 003's entry and package readers use, with only the members they use.
namespace CodeMeter
{
    /// <summary>A time stamp as the runtime stores it: seconds, kept as a 32-bit value.</summary>
    public class CmTime
    {
        private uint time;

        public CmTime()
        {
        }

        public CmTime(uint time)
        {
            this.time = time;
        }

        public uint GetTime()
        {
            return time;
        }

        public void SetTime(uint time)
        {
            this.time = time;
        }
    }

    /// <summary>A data entry of a licence: control word and DataLen bytes of Data.</summary>
    public class CmEntryData
    {
        public uint Ctrl;
        public uint DataLen;
        public byte[] Data = new byte[0];
    }

    /// <summary>A part of an enabling block that writes itself as bytes.</summary>
    public interface ICmEnabling
    {
        byte[] Get();
    }
}
