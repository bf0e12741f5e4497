/*
 * Runs a crypt exchange whose response data exists only after a reply is accepted. InitializeSim
 * copies the caller's slice and settings, and TryGetSessionInfo sends the header followed by that
 * data. TryValidateResponse checks the full length before reading anything. CopyResultSim returns
 * the data in a new array and then clears the stored copy, so each call needs a new accepted
 * response first.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal class SimCryptItem : CodeMeterSession
	{
		public SimCryptItem()
		{
			this.State = CommandCode.Decrypt;
		}

		public void InitializeSim(HCMSysEntry entry, uint option, CmCryptSim cryptSim, byte[] data, int offset, uint length, uint flags)
		{
			this.SimRequest.Entry = entry.Clone();
			this.SimRequest.Entry.handle |= flags;
			// The option is stored in Length and the byte count in Flags, unlike what the names
			// suggest.
			this.SimRequest.Length = option;
			this.SimRequest.CryptSim = cryptSim;
			this.SimRequest.Flags = length;
			this.SimRequest.Data = new byte[(int)length];
			Array.Copy(data, offset, this.SimRequest.Data, 0, (int)length);
		}

		public uint CopyResultSim(CmCryptSim cryptSim, out byte[] data)
		{
			cryptSim.Set(this.SimResult.CryptSim);
			// The caller gets a fresh array of exactly the requested length, not a copy written
			// into its own buffer.
			data = new byte[(int)this.SimRequest.Flags];
			Array.Copy(this.SimResult.Data, 0, data, 0, (int)this.SimRequest.Flags);
			// Clearing the stored data means a second call has nothing to copy until another
			// response is accepted.
			this.SimResult.Data = null;
			return this.SimResult.Value;
		}

		public override bool TryGetSessionInfo(out byte[] data)
		{
			CryptSimRequest request = new CryptSimRequest();
			this.SetState(ref request.Command, this.State);
			this.AssignEntry(ref request.Entry, this.SimRequest.Entry);
			UIntHelper.Assign(ref request.Length, this.SimRequest.Length);
			UIntHelper.Assign(ref request.Flags, this.SimRequest.Flags);
			request.CryptSim = this.SimRequest.CryptSim;
			byte[] array = Serializer.ToByteArray(request);
			// The message layout is the serialized header followed by the data bytes, with Flags
			// giving the count.
			data = new byte[array.Length + (long)((ulong)this.SimRequest.Flags)];
			Array.Copy(array, 0, data, 0, array.Length);
			Array.Copy(this.SimRequest.Data, 0, data, array.Length, (int)this.SimRequest.Flags);
			return true;
		}

		public override bool TryValidateResponse(byte[] response)
		{
			// One check covers the header and the data together, so a short reply leaves LastError
			// and the result unchanged.
			if (response.Length < Serializer.SizeOf(typeof(CryptSimResponse)) + (long)((ulong)this.SimRequest.Flags))
			{
				return false;
			}
			CryptSimResponse simResponse = (CryptSimResponse)Serializer.FromByteArray(typeof(CryptSimResponse), response);
			this.LastError = this.FilterError(simResponse.Status);
			this.SimResult.Value = UIntHelper.Identity(simResponse.Value);
			this.SimResult.CryptSim = simResponse.CryptSim;
			this.SimResult.Data = new byte[(int)this.SimRequest.Flags];
			// The returned data is read from directly after the header, and its length matches the
			// request.
			Array.Copy(response, Serializer.SizeOf(typeof(CryptSimResponse)), this.SimResult.Data, 0, (int)this.SimRequest.Flags);
			return true;
		}

		protected CryptSimRequestWithData SimRequest = new CryptSimRequestWithData();

		protected CryptSimResponseWithData SimResult = new CryptSimResponseWithData();
	}
}
