/*
 * Builds license request files for a container entry and applies returned update data to it. The
 * context writer gathers box and chip info once, then for each firm code writes either a signed
 * list or a reservation record. Before writing a reservation it may first delete the firm item it
 * found. The activation and license-request exporters ask the entry for one request blob and save
 * it. In Secondary mode every producer hands its text back through the ref path instead of writing
 * a file, and the update reader treats path as the content. Failures go through ReportError and
 * return false or 0.
 */
using System;
using System.IO;
using System.Text;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Fails without reporting when box or chip info is missing. Bit 0 of option is passed to
		/// the writer's Open flag, so option 1 sets it and option 2 does not.
		/// </summary>
		private bool WriteContextFile(ref string path, CmGetContextFileOption option, HCMSysEntry entry, uint[] firmCodes, HexTransportBase.Mode mode)
		{
			CmBoxInfo boxInfo = (CmBoxInfo)GetInfo(entry, CmGetInfoOption.BoxInfo);
			if (boxInfo == null)
			{
				return false;
			}
			ChipInfo2 chipInfo = (ChipInfo2)GetInfo(entry, (CmGetInfoOption)33);
			if (chipInfo == null)
			{
				return false;
			}
			ErrorCodes2 error = ErrorCodes2.NoError;
			FirmInfoWriter writer = new FirmInfoWriter(ValueMode.Name, mode);
			try
			{
				writer.Open(path, (1 & (int)option) > 0);
			}
			catch (Exception)
			{
				ReportError(ErrorCodes2.ContextFileWritingFailed);
				return false;
			}
			// Probes for the box locally by its mask and serial. The result only decides whether
			// the server-name retry below runs.
			bool localBoxReachable = false;
			CmAccess2 access = new CmAccess2();
			access.Ctrl = (CmAccess.Option)65792;
			access.BoxMask = boxInfo.BoxMask;
			access.SerialNumber = boxInfo.SerialNumber;
			HCMSysEntry localEntry = AcquireEntry(CmAccessOption.Local, access);
			if (localEntry != null)
			{
				localBoxReachable = true;
				ReleaseEntry(localEntry);
			}
			// Each firm code is written in turn. Any failure flushes what is already written and
			// returns false, so earlier firm codes stay in the output.
			for (int index = 0; index < firmCodes.Length; index++)
			{
				uint firmCode = firmCodes[index];
				try
				{
					writer.LogUpdateContext(boxInfo.BoxMask, boxInfo.SerialNumber, firmCode);
					writer.WriteBoxInfo(boxInfo);
					writer.WriteChipInfo(chipInfo);
					access.FirmCode = firmCode;
					HCMSysEntry firmEntry = AcquireEntry(CmAccessOption.LocalLan, access);
					// When the firm item is not found and the box is not local, it retries against
					// the entry's own host. The computer name is used, or the IP address when the
					// name is empty.
					if (firmEntry == null && !localBoxReachable)
					{
						CmSystem system = (CmSystem)GetInfo(entry, CmGetInfoOption.System);
						if (system != null)
						{
							// Servername stays set on the shared access object, so later firm
							// codes and the any-item lookup also use it.
							access.Servername = (system.ComputerName.Length == 0) ? system.IpAddr.ToString() : system.ComputerName;
							firmEntry = AcquireEntry(CmAccessOption.LocalLan, access);
						}
					}
					if (firmEntry != null)
					{
						CmInternalEntryInfo[] entryInfos = (CmInternalEntryInfo[])GetInfo(firmEntry, CmGetInfoOption.InternalEntryInfo);
						if (entryInfos == null || entryInfos.Length == 0)
						{
							error = GetLastError();
							writer.Flush();
							ReleaseEntry(firmEntry);
							ReportError(error);
							return false;
						}
						// If the first item's type shares no bits with the cast mask, the signed
						// list is written instead of a reservation. The loop then moves to the
						// next firm code.
						if ((CmConvert.Cast(unchecked((GlobalActionOption)(short)(-32768))) & entryInfos[0].FirmItemType) == 0u)
						{
							byte[] signedList = (byte[])GetInfo(firmEntry, CmGetInfoOption.SignedList);
							if (signedList == null || signedList.Length == 0)
							{
								error = GetLastError();
								writer.Flush();
								ReleaseEntry(firmEntry);
								ReportError(error);
								return false;
							}
							writer.WriteBytes("SignedList", signedList, true);
							ReleaseEntry(firmEntry);
							continue;
						}
						// Clearing firm and product code widens the lookup beyond this firm item.
						// A successful reservation there writes the firm code and skips the delete
						// step.
						access.FirmCode = 0u;
						access.ProductCode = 0u;
						using (HCMSysEntry anyEntry = AcquireEntry(CmAccessOption.LocalLan, access))
						{
							CmReserveFi reservedFirmItem;
							if (anyEntry != null && TryReserve(anyEntry, firmCode, out reservedFirmItem))
							{
								writer.WriteNumber("FirmCode", firmCode);
								writer.WriteReserveFi(reservedFirmItem);
								ReleaseEntry(firmEntry);
								continue;
							}
						}
						// Otherwise the found firm item is deleted by its reference. On success,
						// control falls through to reserving on the original entry. The last error
						// is reported whether or not programming succeeded.
						CmProgramDeleteFirmItem deleteItem = new CmProgramDeleteFirmItem();
						deleteItem.FirmItemReference = entryInfos[0].FirmItemReference;
						byte[] programResponse;
						bool programmed = ProgramItem(firmEntry, (GlobalProgrammingOption)2, Serializer.ToByteArray(deleteItem), out programResponse);
						error = GetLastError();
						ReleaseEntry(firmEntry);
						ReportError(error);
						if (!programmed)
						{
							writer.Flush();
							return false;
						}
					}
					// Reached both when no firm item was found and after a successful delete.
					CmReserveFi reserveFi;
					if (!TryReserve(entry, firmCode, out reserveFi))
					{
						writer.Flush();
						return false;
					}
					writer.WriteNumber("FirmCode", firmCode);
					writer.WriteReserveFi(reserveFi);
				}
				catch (Exception)
				{
					writer.Flush();
					ReportError(ErrorCodes2.ContextFileWritingFailed);
					return false;
				}
			}
			writer.Flush();
			if (mode == HexTransportBase.Mode.Secondary)
			{
				// In Secondary mode the caller receives the writer's session string in path rather
				// than a file name.
				path = writer.ReadSessionString();
			}
			return true;
		}

		/// <summary>
		/// Needs a nonzero activation version, which is reported when missing, and box info, which
		/// is not. In Secondary mode the request bytes are returned as ASCII text in path.
		/// Otherwise the raw bytes create or overwrite the file at path.
		/// </summary>
		private bool WriteActivationFile(ref string path, CmGetContextFileOption option, HCMSysEntry entry, uint[] firmCodes, HexTransportBase.Mode mode)
		{
			CmVersion version = (CmVersion)GetInfo(entry, CmGetInfoOption.CmActVersion);
			if (version == null || version.Version == 0)
			{
				ReportError(ErrorCodes2.CmActOsVersionNotPermitted);
				return false;
			}
			CmBoxInfo boxInfo = (CmBoxInfo)GetInfo(entry, CmGetInfoOption.BoxInfo);
			if (boxInfo == null)
			{
				return false;
			}
			try
			{
				CmActRequest request = new CmActRequest();
				request.ProductSubType = 0u;
				byte[] requestData;
				if (!SendControlRequest(entry, CmActLicenseControlOption.Request, (object)request, out requestData) || requestData == null || requestData.Length == 0)
				{
					return false;
				}
				if (mode == HexTransportBase.Mode.Secondary)
				{
					path = EncodingHelper.GetString(requestData, 0, requestData.Length, EncodingHelper.EncodingKind.Ascii);
					return true;
				}
				using (FileStream stream = new FileStream(path, FileMode.Create))
				{
					using (BinaryWriter binaryWriter = new BinaryWriter(stream))
					{
						binaryWriter.Write(requestData);
					}
				}
				return true;
			}
			catch (Exception)
			{
				ReportError(ErrorCodes2.ContextFileWritingFailed);
				return false;
			}
		}

		/// <summary>
		/// Builds an Fsb license request for one firm code. Like the activation writer, it returns
		/// ASCII text in path for Secondary mode or writes the raw bytes to a new file.
		/// </summary>
		private bool ExportLicenseRequest(HCMSysEntry entry, uint firmCode, ref string path, HexTransportBase.Mode mode)
		{
			CmLtRequest request = new CmLtRequest();
			request.FirmCode = firmCode;
			byte[] requestData;
			if (!TryProcessLicenseRequest(entry, CmLtFlags.Fsb, request, (byte[])null, out requestData))
			{
				return false;
			}
			if (mode == HexTransportBase.Mode.Secondary)
			{
				path = Encoding.ASCII.GetString(requestData);
				return true;
			}
			try
			{
				FileStream stream = new FileInfo(path).Create();
				stream.Write(requestData, 0, requestData.Length);
				stream.Close();
			}
			catch
			{
				ReportError(ErrorCodes2.ContextFileWritingFailed);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 for an invalid entry, for both inputs empty, or for any exception. Non-empty
		/// data takes precedence over path. With forceLocal false, entries at version 4.21 or later
		/// go to the remote updater. Older entries, or any call with forceLocal true, are
		/// dispatched by the content's classified kind.
		/// </summary>
		public int ApplyUpdateFile(string path, byte[] data, HCMSysEntry entry, HexTransportBase.Mode mode, bool forceLocal)
		{
			ReportError(ErrorCodes2.NoError);
			if (!IsValidEntry(entry))
			{
				return 0;
			}
			if ((path == null || "" == path) && (data == null || data.Length == 0))
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			byte[] content = data;
			int result = 0;
			try
			{
				if (data == null)
				{
					if (mode == HexTransportBase.Mode.Secondary)
					{
						content = EncodingHelper.GetBytes(path, EncodingHelper.EncodingKind.Ascii);
					}
					else
					{
						if (!File.Exists(path))
						{
							ReportError(ErrorCodes2.UpdateFileReadingFailed);
							return 0;
						}
						content = File.ReadAllBytes(path);
					}
				}
				if (!forceLocal && SerialLookup.IsVersionAtLeast(entry, new Version(4, 21)))
				{
					result = RemoteUpdater.RunUpdate(entry, content);
				}
				else
				{
					EntryKind kind = ClassifyEntry(content);
					if (kind == EntryKind.StepB)
					{
						result = QueryStatus(entry, content);
					}
					else if (kind == EntryKind.StepH)
					{
						result = RegisterLicense(entry, content);
					}
					else if (kind == EntryKind.StepI)
					{
						result = ReadVersionInfo(entry, content);
					}
					else
					{
						// Unrecognised content falls back to processing by path and mode, not by
						// the bytes read.
						result = ProcessRequest(path, entry, mode);
					}
				}
			}
			catch (Exception)
			{
				ReportError(ErrorCodes2.UpdateFileReadingFailed);
			}
			return result;
		}
	}
}
