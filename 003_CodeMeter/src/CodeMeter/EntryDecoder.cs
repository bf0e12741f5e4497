using System;

namespace CodeMeter
{
	internal static class EntryDecoder
	{
		/// <summary>
		/// Moves bits 0x20, 0x80 and 0x40 to bits 1, 2 and 4.
		/// </summary>
		public static byte MapFlags(byte value)
		{
			byte flags = 0;
			if ((value & 0x20) != 0)
			{
				flags |= 1;
			}
			if ((value & 0x80) != 0)
			{
				flags |= 2;
			}
			if ((value & 0x40) != 0)
			{
				flags |= 4;
			}
			return flags;
		}

		public static uint ParseEntry(CmEntryData entry, ref bool found)
		{
			uint result = 0u;
			found = false;
			if ((entry.Ctrl & 0x40) == 0)
			{
				return 0u;
			}
			// Bits 16 and above of Ctrl must equal 128 exactly.
			if (entry.Ctrl >> 16 != 128)
			{
				return 0u;
			}
			// Only a 6-byte entry (16-bit value) or a 16-byte entry (32-bit value) is accepted.
			// Either value is read at offset 4, after the 4-byte tag.
			if (6u != entry.DataLen && 16u != entry.DataLen)
			{
				return 0u;
			}
			string text = "cmnw";
			byte[] array = new byte[4] { 99, 109, 108, 1 };
			if (!text.Equals(EncodingHelper.GetString(entry.Data, 0, 4, EncodingHelper.EncodingKind.Ascii)))
			{
				return 0u;
			}
			if (BitConverter.ToUInt32(array, 0) != BitConverter.ToUInt32(entry.Data, 0))
			{
				return 0u;
			}
			if (6u == entry.DataLen)
			{
				result = BitConverter.ToUInt16(entry.Data, 4);
				found = true;
			}
			else if (16u == entry.DataLen)
			{
				result = BitConverter.ToUInt32(entry.Data, 4);
				found = true;
			}
			return result;
		}
	}
}
