/*
 * Sends licensing requests for a CodeMeter entry and reports the outcome as a bool. Each public
 * method follows the same sequence: it checks the entry with IsValidEntry, rejects missing
 * arguments with InvalidParameter, and builds a request item with a cloned entry and the handle
 * from handles.GetTHandle. It then passes the request to transport.Probe along with the request
 * and reply sizes, and reads the result back from the same item. ReadContextFile instead sends no
 * request itself and routes to ExportLicenseRequest, WriteActivationFile or WriteContextFile.
 */
using System;
using System.Linq;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Chooses a reply buffer size and a minimum payload length from the item-type bits of A_1,
		/// optionally zero-pads A_2, sends it, and returns the reply bytes in A_3.
		/// </summary>
		public bool ProgramItem(HCMSysEntry A_0, GlobalProgrammingOption A_1, byte[] A_2, out byte[] A_3)
		{
			// Default reply buffer size; every switch branch assigns it again, so this value is
			// only a fallback.
			uint cmOperationBufferSize = 0xf000;
			int dataSize = 0;
			BinaryDataItem Request = null;
			// While flag stays true, A_2 is sent as given; branches that set it false allow a
			// short A_2 to be zero-padded up to dataSize. dataSize is read only by that padding
			// check, so in branches that keep flag true it has no effect.
			bool flag = true;

			// Set before the early returns so callers always get null on a failed call.
			A_3 = null;
			if (!IsValidEntry(A_0))
			{
				return false;
			}
			if (A_2 == null)
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}

			// Extract item type from the option
			GlobalProgrammingOption ItemType = A_1 & GlobalProgrammingOption.ItemMask;

			// Determine buffer size and data size up front
			switch (ItemType)
			{
				// SetFirmKey gets no reply buffer, and because flag stays true its 32-byte size is
				// never enforced.
				case GlobalProgrammingOption.SetFirmKey:
					cmOperationBufferSize = 0;
					dataSize = 32;
					break;
				// Firm items
				case GlobalProgrammingOption.AddFirmItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(AddFirmItemRequest));
					flag = false;
					break;
				case GlobalProgrammingOption.UpdateFirmItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(ItemMetadata));
					flag = false;
					break;
				case GlobalProgrammingOption.DeleteFirmItem:
					// Unlike the other firm-item cases, the reply buffer here is sized to
					// CmValidateDeleteFi rather than the fixed 0xf000.
					cmOperationBufferSize = (uint)Serializer.SizeOf(typeof(CmValidateDeleteFi));
					dataSize = Serializer.SizeOf(typeof(CmProgramDeleteFirmItem));
					break;
				// Product items
				case GlobalProgrammingOption.AddProductItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmProgramAddProductItem));
					flag = false;
					break;
				case GlobalProgrammingOption.UpdateProductItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmProgramUpdateProductItem));
					flag = false;
					break;
				case GlobalProgrammingOption.DeleteProductItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmProgramDeleteProductItem));
					break;
				// User data
				case GlobalProgrammingOption.SetBoxControl:
					cmOperationBufferSize = 0;
					dataSize = Serializer.SizeOf(typeof(CmProgramBoxControl));
					break;
				case GlobalProgrammingOption.SetBoxLock:
					cmOperationBufferSize = 0;
					dataSize = Serializer.SizeOf(typeof(CmProgramBoxLock));
					break;
				case GlobalProgrammingOption.SetUserKey:
					cmOperationBufferSize = 0;
					dataSize = Serializer.SizeOf(typeof(CmProgramUserKey));
					break;
				case GlobalProgrammingOption.AddEnableBlock:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmEnablingWriteAdd));
					break;
				case GlobalProgrammingOption.UpdateEnableBlock:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmEnablingEnableBlockItem));
					flag = false;
					break;
				case GlobalProgrammingOption.DeleteEnableBlock:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmEnablingWriteDelete));
					break;
				case GlobalProgrammingOption.SetEnableBlock:
				case GlobalProgrammingOption.EnableItem:
				case GlobalProgrammingOption.DisableItem:
				case GlobalProgrammingOption.TempEnableItem:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmEnableContext));
					flag = false;
					break;
				case GlobalProgrammingOption.AttachEnableBlock:
				case GlobalProgrammingOption.DetachEnableBlock:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmEnablingWriteAttachDetach));
					break;
				case GlobalProgrammingOption.ActivateFieldUpdate:
					cmOperationBufferSize = 0xf000;
					dataSize = Serializer.SizeOf(typeof(CmActivateFieldUpdate));
					break;
				// dataSize stays 0, so no padding is ever applied for AddFieldUpdate.
				case GlobalProgrammingOption.AddFieldUpdate:
					cmOperationBufferSize = 0xf000;
					break;
				default:
					// If all item bits are set, no reply buffer is requested; every other unlisted
					// type falls back to 0xf000.
					if (ItemType == GlobalProgrammingOption.ItemMask)
					{
						cmOperationBufferSize = 0;
						dataSize = 4;
					}
					else
					{
						cmOperationBufferSize = 0xf000;
					}
					break;
			}

			Request = new BinaryDataItem();

			// Pad the provided data to the size the item type needs
			if (dataSize > A_2.Length && !flag)
			{
				// The original bytes are kept at the front and the rest stay zero; A_2 is replaced
				// so both the request and the size below use the padded length.
				byte[] tempBytes = new byte[dataSize];
				Array.Copy(A_2, tempBytes, A_2.Length);
				A_2 = tempBytes;
			}

			// Construct request object
			uint handle = handles.GetTHandle(A_0);
			// The full A_1, not only its item bits, goes into the request, so any other option
			// bits are passed on as well.
			Request.SetRequest(A_0.Clone(), (uint)A_1, A_2, cmOperationBufferSize, handle);

			// Send request
			bool requestResult = transport.Probe(Request, (uint)(Serializer.SizeOf(typeof(ItemInfoRequest)) + A_2.Length + 4), (uint)Serializer.SizeOf(typeof(ItemInfoResponse)) + cmOperationBufferSize + 4);
			// Probe receives the request size as SizeOf(ItemInfoRequest) plus payload plus 4, and
			// the reply size as SizeOf(ItemInfoResponse) plus the reply buffer plus 4; a 10-byte
			// A_2 gives SizeOf(ItemInfoRequest)+14.
			if (!requestResult)
			{
				return false;
			}

			// Check request result
			return Request.TryGetResponse(out A_3, cmOperationBufferSize);
		}

		/// <summary>
		/// Sends a BoxInfoItem built from A_2 and A_3, both required, and returns the state the
		/// item reports after the exchange.
		/// </summary>
		public bool ValidateEntry(HCMSysEntry A_0, CmValidateEntryOption A_1, CmBoxInfo A_2, byte[] A_3)
		{
			if (!IsValidEntry(A_0))
			{
				return false;
			}
			if (A_3 == null || A_2 == null)
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}

			// Construct request object
			BoxInfoItem Request = new BoxInfoItem();
			uint handle = handles.GetTHandle(A_0);
			Request.SetBoxRequest(A_0.Clone(), (uint)A_1, A_2, A_3, handle);

			// Send request
			bool requestResult = transport.Probe(Request, (uint)(Serializer.SizeOf(typeof(BoxInfoSetRequest)) + A_3.Length + 4), (uint)(Serializer.SizeOf(typeof(SignedListResponse))));
			// The reply size is SignedListResponse alone, with no extra buffer, because only a
			// state is read back.
			if (!requestResult)
			{
				return false;
			}

			// Check request result
			return Request.GetState();
		}

		/// <summary>
		/// Like ValidateEntry, but reads a signed key list into A_4, which stays null on every
		/// early failure.
		/// </summary>
		public bool ValidateSignedListEntry(HCMSysEntry A_0, CmValidateEntryOption A_1, CmBoxInfo A_2, byte[] A_3, out CmSignedListKeyInfo A_4)
		{
			A_4 = null;
			if (!IsValidEntry(A_0))
			{
				return false;
			}
			if (A_3 == null || A_2 == null)
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}

			// Construct request object
			SignedKeyListItem Request = new SignedKeyListItem();
			uint handle = handles.GetTHandle(A_0);
			Request.SetKeyListRequest(A_0.Clone(), (uint)A_1, A_2, A_3, handle);

			// Send request
			bool requestResult = transport.Probe(Request, (uint)(Serializer.SizeOf(typeof(BoxInfoSetRequest)) + A_3.Length + 4), (uint)(Serializer.SizeOf(typeof(SignedListKeyResponse))));
			if (!requestResult)
			{
				return false;
			}

			// Check request result
			return Request.TryGetKeyList(out A_4);
		}

		/// <summary>
		/// Unlike the other methods, this does not check A_1 or A_2 here, and the request size is
		/// fixed at SizeOf(BoxRequestWithIndex)+4 whatever A_2's length.
		/// </summary>
		public bool ApplyLicense(HCMSysEntry A_0, CmLicenseInfo A_1, byte[] A_2)
		{
			if (!IsValidEntry(A_0))
			{
				return false;
			}

			// Construct request object
			LicenseInfoItem Request = new LicenseInfoItem();
			uint handle = handles.GetTHandle(A_0);
			Request.SetLicenseRequest(A_0.Clone(), A_1, A_2, handle);

			// Send request
			bool requestResult = transport.Probe(Request, (uint)(Serializer.SizeOf(typeof(BoxRequestWithIndex)) + 4), (uint)(Serializer.SizeOf(typeof(BoxResponse))));
			if (!requestResult)
			{
				return false;
			}

			// Check request result
			return Request.GetState();
		}

		/// <summary>
		/// A_0 is both input and output: the chosen writer may fill or replace it through the ref
		/// parameter.
		/// </summary>
		public bool ReadContextFile(ref string A_0, CmGetContextFileOption A_1, HCMSysEntry A_2, uint[] A_3, HexTransportBase.Mode cmSubscriptionViewMode)
		{
			// Cleared first so a stale error from an earlier call is not left behind if this path
			// succeeds.
			this.ReportError(ErrorCodes2.NoError);
			if (!IsValidEntry(A_2))
			{
				return false;
			}
			if (A_3 == null || A_3.Length == 0)
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			// In Primary mode the caller must supply a non-empty A_0 on input.
			if (cmSubscriptionViewMode == HexTransportBase.Mode.Primary && string.IsNullOrEmpty(A_0))
			{
				this.ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}

			// Look for a code that needs the single-code request
			bool needsSingleRequest = false;
			uint[] tempDetCodes = A_3;
			// Any code of 6000000 or more selects the single-code path; for example, A_3 =
			// {5000000, 6000001} matches at index 1.
			for (int i = 0; i < tempDetCodes.Length; i++)
			{
				if (tempDetCodes[i] >= 6000000)
				{
					needsSingleRequest = true;
					break;
				}
			}

			if (needsSingleRequest)
			{
				// That path handles exactly one code, so the two-code example above fails with
				// InvalidParameter.
				if (A_3.Length > 1)
				{
					this.ReportError(ErrorCodes2.InvalidParameter);
					return false;
				}
				return this.ExportLicenseRequest(A_2, A_3[0], ref A_0, cmSubscriptionViewMode);
			}

			// Get Box status
			CmBoxStatus status = (CmBoxStatus)this.GetInfo(A_2, CmGetInfoOption.BoxStatus);
			// A null result means GetInfo failed, and its error is left as reported.
			if (status == null)
			{
				return false;
			}

			// Bit 8 of the box status chooses between the activation-file writer and the
			// context-file writer; both receive the same arguments.
			if (8 == ((int)status.Status & 8))
			{
				return this.WriteActivationFile(ref A_0, A_1, A_2, A_3, cmSubscriptionViewMode);
			}

			return this.WriteContextFile(ref A_0, A_1, A_2, A_3, cmSubscriptionViewMode);
		}
	}
}
