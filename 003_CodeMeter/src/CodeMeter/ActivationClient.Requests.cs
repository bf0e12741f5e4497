/*
 * Carries out the client's request-level operations: applying a firmware update file to a box,
 * registering licenses, reading version and status data, listing serials from a server, running
 * remote updates, writing application keys and reading application contexts. Failures return 0 or
 * false, and the cause is left for GetLastError through ReportError. Several methods accept only
 * non-box handles: they call GetInfo with BoxInfo and go on only if it returns null with
 * WrongHandleType as the last error. The transport-based methods map the entry to a handle with
 * handles.GetTHandle, fill a request object, send it with transport.Probe and read the answer back
 * from that same object.
 */
using System;
using System.Text;
using CodeMeter.Managing;

namespace CodeMeter
{
	/// <summary>
	/// Standard implementation of <see cref="T:CodeMeter.CodeMeterSession" />.
	/// </summary>
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Clears the last error, then applies the update file block by block for as long as the
		/// writer matches the box's mask and serial number. Each block opens an entry, checks its
		/// counter, programs it and releases it. The method returns 1 once the loop stops.
		/// </summary>
		public int ProcessRequest(string path, HCMSysEntry entry, HexTransportBase.Mode mode)
		{
			this.ReportError(ErrorCodes2.NoError);
			if (!this.IsValidEntry(entry))
			{
				return 0;
			}
			// A null or empty path is rejected before the box is queried.
			if (path == null || "" == path)
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			CmBoxInfo boxInfo = (CmBoxInfo)this.GetInfo(entry, CmGetInfoOption.BoxInfo);
			if (boxInfo == null)
			{
				return 0;
			}
			FirmInfoWriter writer = new FirmInfoWriter(ValueMode.Update, mode);
			try
			{
				// Any exception while loading the file is reported as UpdateFileReadingFailed.
				writer.Initialize(path);
			}
			catch (Exception)
			{
				this.ReportError(ErrorCodes2.UpdateFileReadingFailed);
				return 0;
			}
			CmAccess access = new CmAccess();
			access.Ctrl = CmAccess.Option.NoUserLimit | CmAccess.Option.Force;
			access.BoxInfo = boxInfo;
			HCMSysEntry firmEntry = null;
			// The same access object is reused on every pass, and ReadFirmUpdateInfo overwrites
			// its FirmCode, ProductCode, FeatureCode and ProductItemReference for each block.
			while (writer.MatchesState(boxInfo.BoxMask, boxInfo.SerialNumber))
			{
				try
				{
					uint programmingOption = 0u;
					uint expectedCounter = 0u;
					byte[] data = writer.ReadFirmUpdateInfo(out programmingOption, out access.FirmCode, out access.ProductCode, out access.FeatureCode, out access.ProductItemReference, out expectedCounter);
					// Zero bytes of data means the block could not be read; the writer is flushed
					// before this and every other early return.
					if (data.Length == 0)
					{
						this.ReportError(ErrorCodes2.UpdateFileReadingFailed);
						writer.Flush();
						return 0;
					}
					firmEntry = this.Open(CmAccessOption.LocalLan, access);
					if (firmEntry == null)
					{
						ErrorCodes2 error = this.GetLastError();
						writer.Flush();
						this.ReleaseEntry(firmEntry);
						this.ReportError(error);
						return 0;
					}
					// The counter is checked only when expectedCounter is not uint.MaxValue and
					// programmingOption is non-zero. With expected 5, a box counter of 3 gives
					// UpdateTooNew, 7 gives UpdateTooOld, and 5 goes on to programming. If no
					// entry info is returned, the check is skipped.
					if (uint.MaxValue != expectedCounter && programmingOption != 0u)
					{
						CmBoxEntry boxEntry = (CmBoxEntry)this.GetInfo(firmEntry, CmGetInfoOption.EntryInfo);
						if (boxEntry != null)
						{
							if (boxEntry.FirmUpdateCounter < expectedCounter)
							{
								this.ReleaseEntry(firmEntry);
								writer.Flush();
								this.ReportError(ErrorCodes2.UpdateTooNew);
								return 0;
							}
							if (boxEntry.FirmUpdateCounter > expectedCounter)
							{
								this.ReleaseEntry(firmEntry);
								writer.Flush();
								this.ReportError(ErrorCodes2.UpdateTooOld);
								return 0;
							}
						}
					}
					byte[] response;
					if (!this.ProgramItem(firmEntry, (GlobalProgrammingOption)programmingOption, data, out response))
					{
						ErrorCodes2 error = this.GetLastError();
						writer.Flush();
						this.ReleaseEntry(firmEntry);
						this.ReportError(error);
						return 0;
					}
					this.ReleaseEntry(firmEntry);
					// Setting firmEntry to null after the release keeps the catch block from
					// releasing it a second time.
					firmEntry = null;
				}
				catch (Exception)
				{
					// An exception at any step releases the entry only if it is still open.
					if (firmEntry != null)
					{
						this.ReleaseEntry(firmEntry);
					}
					writer.Flush();
					this.ReportError(ErrorCodes2.UpdateFileReadingFailed);
					return 0;
				}
			}
			return 1;
		}

		/// <summary>
		/// Register a license.
		/// </summary>
		/// <param name="entry">The license handle.</param>
		public int RegisterLicense(HCMSysEntry entry, byte[] data)
		{
			// Requires a non-zero activation version, then accepts only a non-box handle before
			// sending the Register control.
			CmVersion cmVersion = (CmVersion)this.GetInfo(entry, CmGetInfoOption.CmActVersion);
			if (cmVersion == null || cmVersion.Version == 0)
			{
				this.ReportError(ErrorCodes2.CmActOsVersionNotPermitted);
				return 0;
			}
			try
			{
				CmBoxInfo cmBoxInfo = (CmBoxInfo)this.GetInfo(entry, CmGetInfoOption.BoxInfo);
				if (cmBoxInfo != null)
				{
					return 0;
				}
				// If BoxInfo is null for any reason other than WrongHandleType, the method returns
				// 0 and keeps the error that GetInfo reported.
				if (this.GetLastError() != ErrorCodes2.WrongHandleType)
				{
					return 0;
				}
				byte[] response;
				if (this.ProcessActivation(entry, CmActLicenseControlOption.Register, data, out response))
				{
					return 1;
				}
				return 0;
			}
			catch (Exception)
			{
				this.ReportError(ErrorCodes2.UpdateFileReadingFailed);
				return 0;
			}
		}

		/// <summary>
		/// Uses the same version check and handle gate as RegisterLicense, then returns
		/// GetSystemInfo's result for selector 258, written into data.
		/// </summary>
		public int ReadVersionInfo(HCMSysEntry entry, byte[] data)
		{
			int result = 0;
			CmVersion cmVersion = (CmVersion)this.GetInfo(entry, CmGetInfoOption.CmActVersion);
			if (cmVersion == null || cmVersion.Version == 0)
			{
				this.ReportError(ErrorCodes2.CmActOsVersionNotPermitted);
				return result;
			}
			try
			{
				CmBoxInfo cmBoxInfo = (CmBoxInfo)this.GetInfo(entry, CmGetInfoOption.BoxInfo);
				if (cmBoxInfo != null)
				{
					return result;
				}
				if (this.GetLastError() != ErrorCodes2.WrongHandleType)
				{
					return result;
				}
				result = this.GetSystemInfo(entry, 258, data, null);
				return result;
			}
			catch (Exception)
			{
				this.ReportError(ErrorCodes2.UpdateFileReadingFailed);
				return 0;
			}
		}

		/// <summary>
		/// Applies the handle gate without the version check, then reads selector 257 into data.
		/// </summary>
		public int QueryStatus(HCMSysEntry entry, byte[] data)
		{
			int result = 0;
			if ((CmBoxInfo)this.GetInfo(entry, CmGetInfoOption.BoxInfo) != null)
			{
				return result;
			}
			if (ErrorCodes2.WrongHandleType != this.GetLastError())
			{
				return result;
			}
			result = this.GetSystemInfo(entry, 257, data, null);
			return result;
		}

		/// <summary>
		/// The first call tries a buffer of 100 slots. If the count reported exceeds that, it calls
		/// again with an exactly sized buffer of initialized items. For example, 150 serials makes
		/// the first call report 150, and the second call fills a 150-slot array that is returned
		/// whole. Modes other than Primary and Secondary give InvalidParameter.
		/// </summary>
		public bool EnumerateSerials(string server, out CmSerial[] serials, HexTransportBase.Mode mode)
		{
			this.ReportError(ErrorCodes2.NoError);
			CmSerial[] buffer = new CmSerial[100];
			int count;
			if (mode == HexTransportBase.Mode.Primary)
			{
				count = CmInterop.ReadRemoteSerials(server, buffer);
			}
			else if (mode == HexTransportBase.Mode.Secondary)
			{
				count = CmInterop.ReadRemoteSerialsBuffer(server, buffer);
			}
			else
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				serials = new CmSerial[0];
				return false;
			}
			// The error from the native call is stored even when the count is non-zero.
			this.ReportError((ErrorCodes2)CmInterop.FetchLastErrorCode());
			if (count == 0)
			{
				serials = new CmSerial[0];
				return false;
			}
			if (buffer.Length >= count)
			{
				serials = new CmSerial[count];
				Array.Copy(buffer, 0, serials, 0, count);
				return true;
			}
			buffer = new CmSerial[count];
			for (int i = 0; i < count; i++)
			{
				buffer[i] = new CmSerial();
			}
			if (mode == HexTransportBase.Mode.Primary)
			{
				count = CmInterop.ReadRemoteSerials(server, buffer);
			}
			else
			{
				count = CmInterop.ReadRemoteSerialsBuffer(server, buffer);
			}
			this.ReportError((ErrorCodes2)CmInterop.FetchLastErrorCode());
			if (count == 0)
			{
				serials = new CmSerial[0];
				return false;
			}
			serials = new CmSerial[buffer.Length];
			Array.Copy(buffer, 0, serials, 0, buffer.Length);
			return true;
		}

		internal bool ExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, string command, CmFas[] files, out CmFas[] result)
		{
			if (command == null)
			{
				return this.ExecuteRemoteUpdate(entry, option, (byte[])null, files, out result);
			}
			// The text is encoded as UTF-8 with one extra zero byte at the end, which the new
			// array already holds. "abc" becomes 4 bytes.
			byte[] bytes = Encoding.UTF8.GetBytes(command);
			byte[] terminated = new byte[bytes.Length + 1];
			Array.Copy(bytes, 0, terminated, 0, bytes.Length);
			return this.ExecuteRemoteUpdate(entry, option, terminated, files, out result);
		}

		/// <summary>
		/// Works in two rounds. A CmdGetCount request gets the file count first. If the caller
		/// asked only for the count, the result is an array of that length with null items,
		/// together with TryGetCount's success. Otherwise the real option is sent with that count.
		/// </summary>
		internal bool ExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, byte[] data, CmFas[] files, out CmFas[] result)
		{
			// result is set to an empty array first, so it is never null on the early false
			// returns.
			result = new CmFas[0];
			if (!this.IsValidEntry(entry))
			{
				return false;
			}
			if (data != null && data.Length != 0)
			{
				// Padding is stripped only from non-empty data.
				data = this.StripPaddingBytes(data);
			}
			RemoteUpdateRequest request = new RemoteUpdateRequest();
			uint handle = handles.GetTHandle(entry);
			request.PrepareUpdate(entry, CmExecuteRemoteUpdateOption.CmdGetCount, data, files, 0u, handle);
			if (!transport.Probe(request, request.GetState(), request.ReadFlagByte()))
			{
				return false;
			}
			uint count;
			bool success = request.TryGetCount(out count);
			if ((option & CmExecuteRemoteUpdateOption.CmdGetCount) == CmExecuteRemoteUpdateOption.CmdGetCount)
			{
				result = new CmFas[(int)count];
				return success;
			}
			request.PrepareUpdate(entry, option, data, files, count, handle);
			if (!transport.Probe(request, request.GetState(), request.ReadFlagByte()))
			{
				return false;
			}
			return request.TryGetFiles(out result);
		}

		public int WriteApplicationKey(HCMSysEntry entry, CmEnablingWriteApplicationKeyOption option, object key)
		{
			if (!this.IsValidEntry(entry))
			{
				return 0;
			}
			ObjectRequest request = new ObjectRequest();
			uint handle = handles.GetTHandle(entry);
			request.Store(entry.Clone(), (uint)option, key, handle);
			// The request is sized as the ReadSegmentRequest layout plus the serialized key plus 4
			// bytes. The response uses the ReadSegmentResponse size, and the return value is the
			// request's state cast to int.
			uint requestSize = (uint)(Serializer.SizeOf(typeof(CodeMeterSession.ReadSegmentRequest)) + Serializer.SizeOf(key) + 4);
			uint responseSize = (uint)Serializer.SizeOf(typeof(CodeMeterSession.ReadSegmentResponse));
			if (!transport.Probe(request, requestSize, responseSize))
			{
				return 0;
			}
			return (int)request.GetState();
		}

		/// <summary>
		/// context stays null when the entry is invalid or the probe fails.
		/// </summary>
		public bool TryGetAppContext(HCMSysEntry entry, out CmEnablingAppContext context)
		{
			context = null;
			if (!this.IsValidEntry(entry))
			{
				return false;
			}
			ContextQueryRequest request = new ContextQueryRequest();
			uint handle = handles.GetTHandle(entry);
			request.Prepare(entry.Clone(), handle);
			if (!transport.Probe(request, (uint)Serializer.SizeOf(typeof(CodeMeterSession.EntryRequest)), (uint)Serializer.SizeOf(typeof(CodeMeterSession.HandleResponse))))
			{
				return false;
			}
			return request.TryGetContext(out context);
		}
	}
}
