/*
 * Carries out the second form of the crypt exchange, with the same layout of a header followed by
 * a data block. Initialize2 stores the caller's slice and the options, and also copies the slice
 * into the result. TryGetSessionInfo sends the header followed by the data, and
 * TryValidateResponse reads the status, value, crypt state and data back. CopyResult2 hands these
 * to the caller. Request2.Flags is the byte count for every copy.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class CryptItemV2 : CodeMeterSession
	{
		public CryptItemV2()
		{
			this.State = CommandCode.ReadTable;
		}

		public void Initialize2(HCMSysEntry entry, CmCryptOption option, CmCrypt2 crypt, byte[] data, int offset, uint length, uint flags)
		{
			this.Request2.Entry = entry.Clone();
			this.Request2.Entry.handle |= flags;
			// The option goes into any and the byte count into Flags, so the field names do not
			// describe the values.
			this.Request2.any = (uint)option;
			this.Request2.Crypt2 = crypt;
			this.Request2.Flags = length;
			this.Request2.Data = new byte[(int)this.Request2.Flags];
			Array.Copy(data, offset, this.Request2.Data, 0, (int)this.Request2.Flags);
			// Filling the result with the input means CopyResult2 returns the unchanged bytes if
			// no response was accepted.
			this.Result2.Data = new byte[(int)this.Request2.Flags];
			Array.Copy(this.Request2.Data, 0, this.Result2.Data, 0, (int)this.Request2.Flags);
		}

		public uint CopyResult2(CmCrypt2 crypt, byte[] data, int offset)
		{
			crypt.Set(this.Result2.Crypt2);
			// Copies Request2.Flags bytes, so data needs that many free slots after offset.
			Array.Copy(this.Result2.Data, 0, data, offset, (int)this.Request2.Flags);
			return this.Result2.Value;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			CryptRequest2 request = new CryptRequest2();
			this.SetState(ref request.Command, this.State);
			this.AssignEntry(ref request.Entry, this.Request2.Entry);
			UIntHelper.Assign(ref request.any, this.Request2.any);
			UIntHelper.Assign(ref request.Flags, this.Request2.Flags);
			request.Crypt2 = this.Request2.Crypt2;
			byte[] array = Serializer.ToByteArray(request);
			// The data block comes straight after the header; with 8 data bytes the message is the
			// header length plus 8.
			data = new byte[array.Length + (long)((ulong)this.Request2.Flags)];
			Array.Copy(array, 0, data, 0, array.Length);
			Array.Copy(this.Request2.Data, 0, data, array.Length, (int)this.Request2.Flags);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			// A reply shorter than the header plus the data length is rejected by returning false.
			int headerSize = Serializer.SizeOf(typeof(CryptResponse2));
			if (response.Length < headerSize)
			{
				return false;
			}
			CryptResponse2 cryptResponse = (CryptResponse2)Serializer.FromByteArray(typeof(CryptResponse2), response);
			// The status is recorded before the length check, so a reply with a header but too
			// little data still updates LastError.
			this.LastError = this.FilterError(cryptResponse.Status);
			if (response.Length < headerSize + (long)((ulong)this.Request2.Flags))
			{
				return false;
			}
			this.Result2.Value = UIntHelper.Identity(cryptResponse.Value);
			this.Result2.Crypt2 = cryptResponse.Crypt2;
			this.Result2.Data = new byte[(int)this.Request2.Flags];
			// The reply data is read from the end of the fixed header, and exactly the requested
			// length is read.
			Array.Copy(response, Serializer.SizeOf(typeof(CryptResponse2)), this.Result2.Data, 0, (int)this.Request2.Flags);
			return true;
		}

		protected CryptRequest2WithData Request2 = new CryptRequest2WithData();

		protected CryptResponse2WithData Result2 = new CryptResponse2WithData();
	}
}
