/*
 * Passes a raw byte payload through a session, using one fixed 131072-byte buffer for both
 * directions. LoadBuffer joins two caller blocks in the buffer, and TryGetSessionInfo sends it
 * after a single command byte. TryValidateResponse reads a value and an error code, then copies
 * the remaining bytes into the buffer. CopyBuffer splits them back into two blocks.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class RawDataItem : CodeMeterSession
	{
		public RawDataItem()
		{
			this.State = CommandCode.Logout;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			// The whole buffer is sent, not just DataLength bytes, so the message is Buffer.Length
			// plus 1 bytes long.
			data = new byte[this.Buffer.Length + 1];
			data[0] = (byte)this.State;
			Array.Copy(this.Buffer, 0, data, 1, this.Buffer.Length);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			if (response.Length < Serializer.SizeOf(typeof(ValueResponseExt)))
			{
				return false;
			}
			// Bytes 0 to 3 are the value and bytes 4 to 7 the error code, and the payload starts
			// at byte 8; a 20-byte reply leaves 12 payload bytes.
			this.Header.Value = (uint)Serializer.FromByteArray(typeof(uint), response);
			byte[] array = new byte[4];
			Array.Copy(response, 4, array, 0, 4);
			base.LastError = (ErrorCodes2)Serializer.FromByteArray(typeof(uint), array);
			// The payload must fit in Buffer, because it is copied without being trimmed.
			Array.Copy(response, 8, this.Buffer, 0, response.Length - 8);
			this.DataLength = (uint)(response.Length - 8);
			return true;
		}

		public void LoadBuffer(byte[] first, uint firstLength, byte[] second, uint secondLength)
		{
			Array.Copy(first, 0, this.Buffer, 0, (int)firstLength);
			// The second block goes directly after the first, so both lengths together must fit
			// within the buffer.
			Array.Copy(second, 0, this.Buffer, (int)firstLength, (int)secondLength);
			this.DataLength = firstLength + secondLength;
		}

		public uint CopyBuffer(ref byte[] first, uint firstLength, ref byte[] second, uint secondLength)
		{
			Array.Copy(this.Buffer, 0, first, 0, (int)firstLength);
			Array.Copy(this.Buffer, (int)firstLength, second, 0, (int)secondLength);
			// The return value is the one read from the last response, not a count of bytes
			// copied.
			return this.Header.Value;
		}

		protected uint DataLength;

		protected EmptyRequest State2 = new EmptyRequest();

		protected ValueResponseExt Header = new ValueResponseExt();

		protected byte[] Buffer = new byte[131072];
	}
}
