/*
 * Performs cryptographic and protected-data requests for a CodeMeter entry and keeps the last
 * error code that is reported. ProcessCrypt checks the arguments, then either hands simple
 * commands to RunCrypt or builds a key block through RunCrypt and runs the AES-style commands
 * locally, with optional CRC creation and checking. ReadProtectedData and ReadSecureEntry each
 * fill a store object and send it through the transport. Every failure path records its code in
 * the static lastError through ReportError. GetLastErrorText turns that code into localized text
 * and can show it in a message box.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using CodeMeter.Managing;

namespace CodeMeter
{
	internal partial class ActivationClient : CodeMeterSession
	{
		/// <summary>
		/// Compared against the AlgMask bits of Ctrl to choose a 32-byte rather than a 16-byte
		/// block when the key is made through RunCrypt.
		/// </summary>
		private const CmBaseCrypt.Option WideKeyAlgorithm = (CmBaseCrypt.Option)0x04000000;

		/// <summary>
		/// Bits cleared from Ctrl before any RunCrypt call, so the inner calls see the CRC options
		/// turned off.
		/// </summary>
		private const CmBaseCrypt.Option CrcOptionsMask = (CmBaseCrypt.Option)0x00030000;

		/// <summary>
		/// Returns the number of bytes processed, or 0 with lastError set. Example: command 10
		/// gives 10-3=7&gt;6, so it is rejected; command 1 goes straight to RunCrypt.
		/// </summary>
		public int ProcessCrypt(HCMSysEntry entry, CmCryptOption option, CmCryptSim2 crypt, byte[] data, int offset, uint length)
		{
			if (!IsValidEntry(entry))
			{
				return 0;
			}
			if (crypt == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			if (data.Length < offset + (long)length)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			CmCryptOption command = option & CmCryptOption.CmdMask;
			if ((uint)command <= 2u)
			{
				return RunCrypt(entry, option, crypt, data, offset, length);
			}
			// Commands 0 to 2 have already returned, so this subtraction cannot wrap for any
			// command still in play and accepts only 3 to 9.
			if ((uint)command - 3u > 6u)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			bool autoKey = (option & CmCryptOption.AutoKey) != 0;
			// Block commands need at least one 16-byte block. With AutoKey they need 32 bytes,
			// because the first 16 bytes are a key header and not payload.
			if (command != CmCryptOption.Stream && length < (autoKey ? 32u : 16u))
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			if (length == 0)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			if (autoKey && command == CmCryptOption.Stream)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			uint cryptLength = length;
			// The CRC is taken over the input before it is transformed and is stored in
			// BaseCrypt.Crc for the caller.
			if ((crypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CalcCrc) != 0)
			{
				CryptBuffer crcBuffer = new CryptBuffer();
				uint crc = 0u;
				if (offset != 0)
				{
					byte[] part = new byte[(int)cryptLength];
					Array.Copy(data, offset, part, 0, (int)cryptLength);
					crcBuffer.Update(part, cryptLength);
					Array.Copy(part, 0, data, offset, (int)cryptLength);
				}
				else
				{
					crcBuffer.Update(data, cryptLength);
				}
				byte[] crcBytes = Serializer.ToByteArray(crc);
				crcBuffer.Finish(ref crcBytes);
				crc = (uint)Serializer.FromByteArray(typeof(uint), crcBytes);
				crypt.BaseCrypt.Crc = crc;
			}
			bool checkCrc = (crypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CheckCrc) != 0;
			crypt.BaseCrypt.Ctrl &= ~CrcOptionsMask;
			// Key block layout: bytes 0-15 and 16-31 hold the header or the transformed key, and
			// bytes 32-47 hold InitKey. The full 48 bytes are used only when AutoKey is set.
			using (ByteBuffer keyBuffer = new ByteBuffer(48))
			{
				uint keyLength = (uint)keyBuffer.Data.Length;
				bool wide = (crypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.AlgMask) == WideKeyAlgorithm;
				if (!autoKey)
				{
					// InitKey is transformed in place by the entry, and its first 16 bytes become
					// the local key.
					Array.Copy(crypt.InitKey, 0, keyBuffer.Data, 0, crypt.InitKey.Length);
					if (RunCrypt(entry, CmCryptOption.DirectEncryption, crypt, keyBuffer.Data, 0, wide ? 32u : 16u) == 0)
					{
						return 0;
					}
					keyLength = 16u;
				}
				else
				{
					CmCryptOption direction = CmCryptOption.DirectEncryption;
					switch (command)
					{
					case CmCryptOption.AesEncryptEcb:
					case CmCryptOption.AesEncryptCfb:
					case CmCryptOption.AesEncryptCbc:
						direction = CmCryptOption.DirectEncryption;
						Array.Copy(data, offset, keyBuffer.Data, 0, 16);
						break;
					case CmCryptOption.AesDecryptEcb:
					case CmCryptOption.AesDecryptCfb:
					case CmCryptOption.AesDecryptCbc:
						direction = CmCryptOption.DirectDecryption;
						Array.Copy(data, offset, keyBuffer.Data, 16, 16);
						break;
					}
					// The header is transformed by the entry in the chosen direction and written
					// back into data. Its plain form ends up at bytes 0-15 and its encrypted form
					// at bytes 16-31 in both directions.
					using (ByteBuffer header = new ByteBuffer(32))
					{
						Array.Copy(data, offset, header.Data, 0, 16);
						if (RunCrypt(entry, direction, crypt, header.Data, 0, wide ? 32u : 16u) == 0)
						{
							return 0;
						}
						Array.Copy(header.Data, 0, data, offset, 16);
					}
					if (direction != CmCryptOption.DirectEncryption)
					{
						Array.Copy(data, offset, keyBuffer.Data, 0, 16);
					}
					else
					{
						Array.Copy(data, offset, keyBuffer.Data, 16, 16);
					}
					Array.Copy(crypt.InitKey, 0, keyBuffer.Data, 32, 16);
					// The payload after the header is processed on its own; the offset and length
					// are restored afterwards.
					offset += 16;
					cryptLength = length - 16u;
				}
				if (!ProcessCrypt(option, keyBuffer.Data, keyLength, data, offset, ref cryptLength))
				{
					return 0;
				}
				// The offset and length are widened back to include the header, so the CRC check
				// and the length comparison cover the whole buffer.
				if (autoKey)
				{
					offset -= 16;
					cryptLength += 16u;
				}
				if (checkCrc)
				{
					CryptBuffer crcBuffer = new CryptBuffer();
					uint crc = 0u;
					if (offset != 0)
					{
						byte[] part = new byte[(int)cryptLength];
						Array.Copy(data, offset, part, 0, (int)cryptLength);
						crcBuffer.Update(part, cryptLength);
						Array.Copy(part, 0, data, offset, (int)cryptLength);
					}
					else
					{
						crcBuffer.Update(data, cryptLength);
					}
					byte[] crcBytes = Serializer.ToByteArray(crc);
					crcBuffer.Finish(ref crcBytes);
					crc = (uint)Serializer.FromByteArray(typeof(uint), crcBytes);
					if (crypt.BaseCrypt.Crc != crc)
					{
						ReportError(ErrorCodes2.CrcVerifyFailed);
						return 0;
					}
				}
				// The local pass may change cryptLength. Any result other than the original length
				// counts as a failure.
				if (cryptLength != length)
				{
					ReportError(ErrorCodes2.CryptionFailed);
					return 0;
				}
				return (int)cryptLength;
			}
		}

		/// <summary>
		/// Clears lastError first and then copies the native layer's last error code, so the value
		/// reflects only this call.
		/// </summary>
		public int ComputeCrc(byte[] key, byte[] data)
		{
			ReportError(ErrorCodes2.NoError);
			if (key == null || data == null)
			{
				ReportError(ErrorCodes2.InvalidParameter);
				return 0;
			}
			int result = CmInterop.CryptEcies(key, data);
			ReportError((ErrorCodes2)CmInterop.FetchLastErrorCode());
			return result;
		}

		/// <summary>
		/// The expected reply size is a DataResponse plus 16 data bytes plus 4 more bytes, and the
		/// same 16 is passed to Prepare. The returned value comes from ReadData.
		/// </summary>
		public int ReadProtectedData(HCMSysEntry entry, CmPioCk pioCk, out byte[] result)
		{
			result = null;
			if (!IsValidEntry(entry))
			{
				return 0;
			}
			PioStore store = new PioStore();
			// The entry is cloned so that the store does not hold the caller's object.
			uint pHandle = handles.GetTHandle(entry);
			store.Prepare(entry.Clone(), pioCk, 16u, pHandle);
			if (!transport.Probe(store, (uint)Serializer.SizeOf(typeof(CodeMeterSession.PiocRequest)), (uint)(Serializer.SizeOf(typeof(CodeMeterSession.DataResponse)) + 16 + 4)))
			{
				return 0;
			}
			return (int)store.ReadData(out result);
		}

		/// <summary>
		/// Sends a SecureDataRequest and expects an EntryDataResponse in reply. On success,
		/// ReadEntry fills result and provides the return value.
		/// </summary>
		public int ReadSecureEntry(HCMSysEntry entry, CmSecureData secureData, out CmEntryData result)
		{
			result = null;
			if (!IsValidEntry(entry))
			{
				return 0;
			}
			SecureDataStore store = new SecureDataStore();
			uint pHandle = handles.GetTHandle(entry);
			store.Prepare(entry.Clone(), secureData, pHandle);
			if (!transport.Probe(store, (uint)Serializer.SizeOf(typeof(CodeMeterSession.SecureDataRequest)), (uint)Serializer.SizeOf(typeof(CodeMeterSession.EntryDataResponse))))
			{
				return 0;
			}
			return (int)store.ReadEntry(out result);
		}

		public ErrorCodes2 GetLastError()
		{
			return lastError;
		}

		/// <summary>
		/// Defaults are used if resource loading fails. The caption is also passed to the dialog as
		/// its title suffix.
		/// </summary>
		public string GetLastErrorText(CmGetLastErrorTextOption option)
		{
			string text = "No error text available";
			string caption = "";
			LoadErrorText(ref text, ref caption);
			text = AppendErrorCode(text);
			ShowErrorDialog(option, text, caption);
			return text;
		}

		private void LoadErrorText(ref string text, ref string caption)
		{
			try
			{
				// The resource key is the enum name of lastError, and the caption comes from the
				// ERROR key.
				text = GetResourceManager().GetString(lastError.ToString(), CultureInfo.CurrentUICulture);
				caption = GetResourceManager().GetString("ERROR", CultureInfo.CurrentUICulture);
				text = FormatErrorText(text, caption);
			}
			catch (MissingManifestResourceException)
			{
				text = "CodeMeter error";
			}
		}

		private string FormatErrorText(string text, string caption)
		{
			if (text == null)
			{
				return "CodeMeter error";
			}
			return string.Format("{0}, {1}", text, caption);
		}

		private string AppendErrorCode(string text)
		{
			string format;
			// Small codes are shown in decimal and larger ones in hex. Example: 65536 is shown as
			// 0x00010000.
			if ((uint)lastError <= 65535u)
			{
				format = "{0} {1}.";
			}
			else
			{
				format = "{0} 0x{1:x08}.";
			}
			return string.Format(format, text, (uint)lastError);
		}

		private void ShowErrorDialog(CmGetLastErrorTextOption option, string text, string caption)
		{
			if ((option & CmGetLastErrorTextOption.Dialog) == 0)
			{
				return;
			}
			// The dialog is shown only when Dialog is requested and the environment is Desktop.
			if (LicenseEnvironment.GetKind() != LicenseEnvironment.EnvironmentKind.Desktop)
			{
				return;
			}
			try
			{
				// WinForms is loaded by reflection, so no compile-time reference is needed. Any
				// failure leaves the dialog unshown without raising an error.
				Assembly assembly = Assembly.Load("System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
				Type type = assembly.GetType("System.Windows.Forms.MessageBox");
				if (type == null)
				{
					return;
				}
				Type buttonsType = assembly.GetType("System.Windows.Forms.MessageBoxButtons");
				Type iconType = assembly.GetType("System.Windows.Forms.MessageBoxIcon");
				type.GetMethod("Show", new Type[4]
				{
					typeof(string),
					typeof(string),
					buttonsType,
					iconType
				}).Invoke(null, new object[4]
				{
					text,
					"CodeMeter " + caption,
					Enum.Parse(buttonsType, "OK"),
					Enum.Parse(iconType, "Error")
				});
			}
			catch (Exception)
			{
			}
		}

		public void ReportError(ErrorCodes2 error)
		{
			SetLastError(error);
		}

		/// <summary>
		/// lastError is static, so all instances share one error value.
		/// </summary>
		internal static void SetLastError(ErrorCodes2 error)
		{
			lastError = error;
		}

		/// <summary>
		/// Always sets FunctionNotImplemented and returns false, whatever the arguments.
		/// </summary>
		public bool CheckVersion(HCMSysEntry entry, CmVersion version)
		{
			ReportError(ErrorCodes2.FunctionNotImplemented);
			return false;
		}
	}
}
