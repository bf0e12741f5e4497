/*
 * Implements client calls that talk to a licensing service over `transport`, plus two checks done
 * locally. Each entry-based method follows the same path: validate the entry, look up its handle,
 * build a request from a clone of the entry, and call `Probe` with request and reply sizes taken
 * from serialized structure sizes plus any payload. The result is read from the request object
 * only when `Probe` succeeds. `SendControlRequest` and `ReceiveControlResponse` turn typed objects
 * into bytes and back around `ProcessActivation`. Failures are reported through `ReportError`, and
 * the methods return false.
 */
using System;
using System.Security.Cryptography;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		public bool ReadEnabling(HCMSysEntry entry, CmEnablingAppContext context, out byte[] data, uint size)
		{
			// The out array starts empty, so a caller gets an empty array rather than null when
			// validation or the probe fails.
			data = new byte[0];
			if (!IsValidEntry(entry))
			{
				return false;
			}
			ContextBlobRequest request = new ContextBlobRequest();
			uint tHandle = handles.GetTHandle(entry);
			request.PrepareWithContext(entry.Clone(), context, size, tHandle);
			// The reply budget is the `ValueResponse4` header plus the requested size plus 4
			// bytes. For example, size 256 allows `SizeOf(ValueResponse4) + 260` bytes.
			if (transport.Probe(request, (uint)Serializer.SizeOf(typeof(CodeMeterSession.HandleRequest)), (uint)Serializer.SizeOf(typeof(CodeMeterSession.ValueResponse4)) + size + 4))
			{
				return request.ReadPayload(out data);
			}
			return false;
		}

		public bool WriteEnabling(HCMSysEntry entry, CmEnablingAppContext context, byte[] data)
		{
			if (!IsValidEntry(entry))
			{
				return false;
			}
			BufferedRequest request = new BufferedRequest();
			uint tHandle = handles.GetTHandle(entry);
			request.PrepareBuffered(entry.Clone(), context, data, tHandle);
			// The request size grows with the payload. `data.Length` is read here, so `data` must
			// be non-null when this line runs.
			if (transport.Probe(request, (uint)(Serializer.SizeOf(typeof(CodeMeterSession.HandleRequestWithIndex)) + data.Length + 4), (uint)Serializer.SizeOf(typeof(CodeMeterSession.ValueResponse5))))
			{
				return request.GetState();
			}
			return false;
		}

		public bool RejectObsoleteEnable(HCMSysEntry entry, CmEnablingAppContext context)
		{
			// Both parameters are ignored. Every call reports `ObsoleteFunction` and returns
			// false.
			ReportError(ErrorCodes2.ObsoleteFunction);
			return false;
		}

		public bool ApplyEntryValue(HCMSysEntry entry, string text)
		{
			if (!IsValidEntry(entry))
			{
				return false;
			}
			uint length;
			// Length counts one slot beyond the text. Null or "" gives 1, and "abc" gives 4. The
			// request size then adds this length plus 4.
			if (text == null || text == "")
			{
				length = 1u;
			}
			else
			{
				length = (uint)(text.Length + 1);
			}
			NamedRequest request = new NamedRequest();
			uint tHandle = handles.GetTHandle(entry);
			request.PrepareNamed(entry.Clone(), text, length, tHandle);
			if (transport.Probe(request, (uint)Serializer.SizeOf(typeof(CodeMeterSession.StringIndexRequest)) + length + 4, (uint)Serializer.SizeOf(typeof(CodeMeterSession.StringIndexResponse))))
			{
				return request.GetState();
			}
			return false;
		}

		public bool ComputeSha256(byte[] data, out byte[] hash)
		{
			// The error state is reset first, so a successful hash leaves `NoError` behind.
			ReportError(ErrorCodes2.NoError);
			hash = new byte[0];
			try
			{
				SHA256 sha256 = SHA256.Create();
				hash = sha256.ComputeHash(data);
			}
			catch
			{
				// Any exception from creating or running SHA-256 ends here. This includes a null
				// `data` array, which makes `ComputeHash` throw. In that case `hash` stays empty.
				ReportError(ErrorCodes2.CryptionFailed);
				return false;
			}
			return true;
		}

		public bool ReadAuthentication(HCMSysEntry entry, CmAuthenticate authenticate, out byte[] data)
		{
			// Unlike `ReadEnabling`, a failure here leaves `data` null.
			data = null;
			if (!IsValidEntry(entry))
			{
				return false;
			}
			if (authenticate == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			AuthenticationRequest request = new AuthenticationRequest();
			uint tHandle = handles.GetTHandle(entry);
			request.PrepareAuth(entry.Clone(), authenticate, tHandle);
			// The reply is expected to carry 64 bytes beyond `AuthenticateResponse`, plus 4 more.
			if (transport.Probe(request, (uint)Serializer.SizeOf(typeof(CodeMeterSession.AuthenticateRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.AuthenticateResponse)) + 64 + 4)))
			{
				return request.TryReadAuthData(out data);
			}
			return false;
		}

		/// <summary>
		/// Follows the same steps as `ReadAuthentication`, but uses the stream request and the
		/// `AuthenticateRequest2` and `AuthenticateResponse2` sizes.
		/// </summary>
		public bool IsEntryValid(HCMSysEntry entry, CmAuthenticate authenticate, out byte[] data)
		{
			data = null;
			if (!IsValidEntry(entry))
			{
				return false;
			}
			if (authenticate == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			AuthenticationStreamRequest request = new AuthenticationStreamRequest();
			uint tHandle = handles.GetTHandle(entry);
			request.PrepareStream(entry.Clone(), authenticate, tHandle);
			if (transport.Probe(request, (uint)Serializer.SizeOf(typeof(CodeMeterSession.AuthenticateRequest2)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.AuthenticateResponse2)) + 64 + 4)))
			{
				return request.TryReadStream(out data);
			}
			return false;
		}

		public bool VerifyAuthentication(CmAuthenticate authenticate, byte[] challenge, byte[] response)
		{
			ReportError(ErrorCodes2.NoError);
			if (authenticate == null || challenge == null || response == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			// Both arrays must hold at least 64 bytes. This is checked before any cipher work, so
			// short input never reaches `ProcessCommand`.
			if (response.Length < 64 || challenge.Length < 64)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			BoxCipher cipher = new BoxCipher();
			BoxRequest boxRequest = new BoxRequest();
			boxRequest.LoadInfo(authenticate.BoxInfo);
			// The box request is filled from `BoxInfo` and `FirmCode` before the cipher receives
			// it in `ExchangeNode`.
			boxRequest.SendPacket((ushort)0, authenticate.FirmCode, false, 0u);
			cipher.ExchangeNode(boxRequest);
			int ctrl;
			int offset;
			// `Ctrl` is split into a control value and an offset, and both are passed to
			// `ProcessCommand`. If parsing fails, the cipher is not used.
			if (!BoxInfoMapper.TryParseOption(authenticate.Ctrl, out ctrl, out offset))
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			bool checksumOk;
			try
			{
				checksumOk = cipher.ProcessCommand(ctrl, authenticate.Digest, challenge, offset, response, authenticate.ProductCode, authenticate.FeatureCode, authenticate.EncryptionCodeOptions);
			}
			catch (Exception)
			{
				ReportError(ErrorCodes2.CryptionFailed);
				return false;
			}
			// A thrown exception and a false checksum both report `CryptionFailed`, so callers
			// cannot tell them apart.
			if (!checksumOk)
			{
				ReportError(ErrorCodes2.CryptionFailed);
				return false;
			}
			return true;
		}

		public bool SendControlRequest(HCMSysEntry entry, CmActLicenseControlOption option, object data, out byte[] response)
		{
			if (data == null)
			{
				// With no data, an empty payload is still sent.
				return ProcessActivation(entry, option, new byte[0], out response);
			}
			// Three known types are wrapped in message structures before serialization. Any other
			// object is serialized as it is by the last line.
			if (data is CmActLicenseData)
			{
				LicenseRecord licenseRecord = new LicenseRecord((CmActLicenseData)data);
				return ProcessActivation(entry, option, Serializer.ToByteArray(licenseRecord), out response);
			}
			if (data is CmActRequest)
			{
				ActRequestMessage requestMessage = new ActRequestMessage((CmActRequest)data);
				return ProcessActivation(entry, option, Serializer.ToByteArray(requestMessage), out response);
			}
			if (data is CmActActivation)
			{
				ActActivationMessage activationMessage = new ActActivationMessage((CmActActivation)data);
				return ProcessActivation(entry, option, Serializer.ToByteArray(activationMessage), out response);
			}
			return ProcessActivation(entry, option, Serializer.ToByteArray(data), out response);
		}

		public bool ReceiveControlResponse(HCMSysEntry entry, CmActLicenseControlOption option, byte[] data, out object response)
		{
			byte[] bytes;
			response = null;
			if (!ProcessActivation(entry, option, data, out bytes))
			{
				return false;
			}
			// `SetupLicenseStep1` is handled before the switch and uses the same digest reader as
			// the `CreateActivationStep2` cases.
			if (option == CmActLicenseControlOption.SetupLicenseStep1)
			{
				return ReadDigest(bytes, out response);
			}
			switch (option)
			{
			case CmActLicenseControlOption.CreateActivationStep1:
				// Each case compares the reply length with its structure size before
				// deserializing. A shorter reply reports `InvalidParameter` and leaves `response`
				// null.
				if (bytes.Length < Serializer.SizeOf(typeof(CmActSymKey)))
				{
					ReportError(ErrorCodes2.InvalidParameter);
					return false;
				}
				response = Serializer.FromByteArray(typeof(CmActSymKey), bytes);
				return true;
			case CmActLicenseControlOption.CreateActivationStep2:
			case CmActLicenseControlOption.CreateActivationStep2A:
				return ReadDigest(bytes, out response);
			case CmActLicenseControlOption.GetFileInfo:
				if (bytes.Length < Serializer.SizeOf(typeof(ActDigestMessage)))
				{
					ReportError(ErrorCodes2.InvalidParameter);
					return false;
				}
				ActDigestMessage digestMessage = (ActDigestMessage)Serializer.FromByteArray(typeof(ActDigestMessage), bytes);
				// The message structure is converted with `ToResult`, so the caller gets that
				// result instead of the raw message.
				response = digestMessage.ToResult();
				return true;
			case CmActLicenseControlOption.GetInstallationId:
			case CmActLicenseControlOption.SplitInstallationId:
				if (bytes.Length < Serializer.SizeOf(typeof(ActActivationMessage)))
				{
					ReportError(ErrorCodes2.InvalidParameter);
					return false;
				}
				ActActivationMessage activationMessage = (ActActivationMessage)Serializer.FromByteArray(typeof(ActActivationMessage), bytes);
				response = activationMessage.ToResult();
				return true;
			case CmActLicenseControlOption.GetFileInfo2:
				if (bytes.Length < Serializer.SizeOf(typeof(CmActFileInfo2)))
				{
					ReportError(ErrorCodes2.InvalidParameter);
					return false;
				}
				CmActFileInfo2 fileInfo2 = (CmActFileInfo2)Serializer.FromByteArray(typeof(CmActFileInfo2), bytes);
				response = fileInfo2;
				return true;
			// Options not listed here succeed with `response` left null, and the reply bytes are
			// discarded.
			default:
				return true;
			}
		}

		/// <summary>
		/// Shared by the `SetupLicenseStep1` and `CreateActivationStep2` paths. It applies the same
		/// length check before reading a `CmActDigest`.
		/// </summary>
		private bool ReadDigest(byte[] bytes, out object response)
		{
			response = null;
			if (bytes.Length < Serializer.SizeOf(typeof(CmActDigest)))
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return false;
			}
			response = Serializer.FromByteArray(typeof(CmActDigest), bytes);
			return true;
		}
	}
}
