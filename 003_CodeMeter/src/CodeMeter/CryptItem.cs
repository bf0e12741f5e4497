/*
 * Runs one crypt exchange that carries a variable-length data block after a fixed header.
 * Initialize copies the caller's slice into the request and also places the same bytes in the
 * result. TryGetSessionInfo appends the data after the serialized header, and TryValidateResponse
 * reads the header and then the data that follows it. CopyResult returns the crypt state, data and
 * value. Request.Flags holds the byte count for every copy.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class CryptItem : CodeMeterSession
	{
		public CryptItem()
		{
			this.State = CommandCode.Encrypt;
		}

		public void Initialize(HCMSysEntry entry, CmCryptOption option, CmCrypt crypt, byte[] data, int offset, uint length, uint flags)
		{
			this.Request.Entry = entry.Clone();
			this.Request.Entry.handle |= flags;
			// The field names do not match what they hold: Length carries the option value and
			// Flags carries the byte count.
			this.Request.Length = (uint)option;
			this.Request.Crypt = crypt;
			this.Request.Flags = length;
			this.Request.Data = new byte[(int)this.Request.Flags];
			Array.Copy(data, offset, this.Request.Data, 0, (int)this.Request.Flags);
			// The result starts as a copy of the input, so if no response is accepted, CopyResult
			// returns the original bytes.
			this.Result.Data = new byte[(int)this.Request.Flags];
			Array.Copy(this.Request.Data, 0, this.Result.Data, 0, (int)this.Request.Flags);
		}

		public uint CopyResult(CmCrypt crypt, byte[] data, int offset)
		{
			crypt.Set(this.Result.Crypt);
			// Writes Request.Flags bytes starting at offset, so the target array must have that
			// much room.
			Array.Copy(this.Result.Data, 0, data, offset, (int)this.Request.Flags);
			return this.Result.Value;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			CryptRequest request = new CryptRequest();
			this.SetState(ref request.Command, this.State);
			this.AssignEntry(ref request.Entry, this.Request.Entry);
			UIntHelper.Assign(ref request.Length, this.Request.Length);
			UIntHelper.Assign(ref request.Flags, this.Request.Flags);
			request.Crypt = this.Request.Crypt;
			byte[] array = Serializer.ToByteArray(request);
			// The message is the header followed by the data bytes; a 40-byte header and 16 data
			// bytes make 56 bytes.
			data = new byte[array.Length + (long)((ulong)this.Request.Flags)];
			Array.Copy(array, 0, data, 0, array.Length);
			Array.Copy(this.Request.Data, 0, data, array.Length, (int)this.Request.Flags);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			// A reply shorter than the header plus the data length is rejected by returning false.
			int headerSize = Serializer.SizeOf(typeof(CryptResponse));
			if (response.Length < headerSize)
			{
				return false;
			}
			CryptResponse cryptResponse = (CryptResponse)Serializer.FromByteArray(typeof(CryptResponse), response);
			// LastError comes from the header status and is kept even if the data check below
			// fails.
			this.LastError = this.FilterError(cryptResponse.Status);
			if (response.Length < headerSize + (long)((ulong)this.Request.Flags))
			{
				return false;
			}
			this.Result.Value = UIntHelper.Identity(cryptResponse.Value);
			this.Result.Crypt = cryptResponse.Crypt;
			this.Result.Data = new byte[(int)this.Request.Flags];
			// The data starts right after the fixed header and is exactly the requested length.
			Array.Copy(response, Serializer.SizeOf(typeof(CryptResponse)), this.Result.Data, 0, (int)this.Request.Flags);
			return true;
		}

		protected CryptRequestWithData Request = new CryptRequestWithData();

		protected CryptResponseWithData Result = new CryptResponseWithData();
	}
}
