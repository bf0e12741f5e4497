/*
 * Writes box, chip and reservation fields as named values through the inherited write helpers, and
 * reads chip and firmware-update fields back from the inherited Store. LogUpdateContext builds a
 * context name from mask, serial and code according to the current mode and passes it to Commit.
 * In Value mode, the updateCounts table keeps one counter per base name for the life of this
 * instance, so repeated calls with the same mask, serial and code commit distinct names.
 */
using System;
using System.Collections;

namespace CodeMeter
{
	internal class FirmInfoWriter : RemoteActivationHandler
	{
		public const string SignedList = "SignedList";

		public const string FirmCode = "FirmCode";

		public const string ProductCode = "ProductCode";

		public const string FeatureCode = "FeatureCode";

		public const string ProductItemReference = "ProductItemReference";

		public const string Ctrl = "Ctrl";

		public const string FirmUpdateCounter = "FirmUpdateCounter";

		public const string PrgSequence = "PrgSequence";

		public const string FirmItemRef = "FirmItemRef";

		public const string SessionId = "SessionId";

		public const string MajorVersion = "MajorVersion";

		public const string MinorVersion = "MinorVersion";

		public const string BoxMask = "BoxMask";

		public const string SerialNumber = "SerialNumber";

		public const string BoxKeyId = "BoxKeyId";

		public const string UserKeyId = "UserKeyId";

		public const string BoxPublicKey = "BoxPublicKey";

		public const string SerialPublicKey = "SerialPublicKey";

		public const string HardwareType = "HardwareType";

		public const string LicenseCapability = "LicenseCapability";

		public const string FlashFirmwareMajorVersion = "FlashFirmwareMajorVersion";

		public const string FlashFirmwareMinorVersion = "FlashFirmwareMinorVersion";

		public const string FlashSize = "FlashSize";

		public const string FirmwareBuild = "FirmwareBuild";

		public const string ChipType = "ChipType";

		/// <summary>
		/// Keyed by the index-free "Update" base name; each value is the index the next repeat of
		/// that name will get.
		/// </summary>
		private readonly SortedList updateCounts = new SortedList();

		public FirmInfoWriter(ValueMode valueMode, HexTransportBase.Mode transportMode)
			: base(valueMode, transportMode)
		{
		}

		public void WriteBoxInfo(CmBoxInfo boxInfo)
		{
			this.WriteNumber(MajorVersion, (uint)boxInfo.MajorVersion);
			this.WriteNumber(MinorVersion, (uint)boxInfo.MinorVersion);
			this.WriteNumber(BoxMask, (uint)boxInfo.BoxMask);
			this.WriteNumber(SerialNumber, boxInfo.SerialNumber);
			this.WriteNumber(BoxKeyId, (uint)boxInfo.BoxKeyId);
			this.WriteNumber(UserKeyId, (uint)boxInfo.UserKeyId);
			this.WriteBytes(BoxPublicKey, boxInfo.BoxPublicKey, true);
			this.WriteBytes(SerialPublicKey, boxInfo.SerialPublicKey, true);
		}

		public void WriteChipInfo(ChipInfo2 chipInfo)
		{
			// These literals equal the class constants of the same names, so ReadChipInfo finds
			// the same keys.
			this.WriteNumber("HardwareType", chipInfo.HardwareType);
			this.WriteNumber("LicenseCapability", chipInfo.LicenseCapability);
			this.WriteNumber("FlashFirmwareMajorVersion", (uint)chipInfo.FlashFirmwareMajorVersion);
			this.WriteNumber("FlashFirmwareMinorVersion", (uint)chipInfo.FlashFirmwareMinorVersion);
			this.WriteNumber("FlashSize", chipInfo.FlashSize);
			this.WriteNumber("FirmwareBuild", chipInfo.FirmwareBuild);
			this.WriteNumber("ChipType", (uint)chipInfo.ChipType);
		}

		private ChipInfo2 ReadChipInfo()
		{
			// All seven keys must be present, or the result is null rather than a partly filled
			// ChipInfo2.
			if (!Store.ContainsKey("HardwareType"))
			{
				return null;
			}
			if (!Store.ContainsKey("LicenseCapability"))
			{
				return null;
			}
			if (!Store.ContainsKey("FlashFirmwareMajorVersion"))
			{
				return null;
			}
			if (!Store.ContainsKey("FlashFirmwareMinorVersion"))
			{
				return null;
			}
			if (!Store.ContainsKey("FlashSize"))
			{
				return null;
			}
			if (!Store.ContainsKey("FirmwareBuild"))
			{
				return null;
			}
			if (!Store.ContainsKey("ChipType"))
			{
				return null;
			}
			ChipInfo2 chipInfo = new ChipInfo2();
			chipInfo.HardwareType = GetUInt32Value("HardwareType");
			chipInfo.LicenseCapability = GetUInt32Value("LicenseCapability");
			chipInfo.FlashFirmwareMajorVersion = GetUInt16Value("FlashFirmwareMajorVersion");
			chipInfo.FlashFirmwareMinorVersion = GetUInt16Value("FlashFirmwareMinorVersion");
			chipInfo.FlashSize = GetUInt32Value("FlashSize");
			chipInfo.FirmwareBuild = GetUInt32Value("FirmwareBuild");
			chipInfo.ChipType = GetUInt16Value("ChipType");
			return chipInfo;
		}

		public void WriteReserveFi(CmReserveFi reserveFi)
		{
			this.WriteNumber(FirmItemRef, (uint)reserveFi.FirmItemRef);
			this.WriteNumber(SessionId, reserveFi.SessionId);
		}

		public string ReadSessionString()
		{
			return Store.GetText();
		}

		public byte[] ReadFirmUpdateInfo(out uint ctrl, out uint firmCode, out uint productCode, out uint featureCode, out ushort productItemReference, out uint firmUpdateCounter)
		{
			firmCode = GetUInt32Value(FirmCode);
			productCode = GetUInt32Value(ProductCode);
			featureCode = GetUInt32Value(FeatureCode);
			productItemReference = GetUInt16Value(ProductItemReference);
			ctrl = GetUInt32Value(Ctrl);
			// FirmUpdateCounter is the only optional key here; when it is absent, callers receive
			// uint.MaxValue.
			firmUpdateCounter = GetUInt32ValueOrDefault(FirmUpdateCounter, uint.MaxValue);
			return ReadBytes(PrgSequence, true);
		}

		public void WriteSerial(CmSerial serial, uint code)
		{
			this.LogUpdateContext(serial.Mask, serial.Serial, code);
		}

		public void LogUpdateContext(ushort mask, uint serial, uint code)
		{
			// Stays null for any mode value other than the three handled below, and in that case
			// Commit is not called.
			string text = null;
			switch (this.Mode)
			{
			case ValueMode.Name:
			case ValueMode.Section:
				// In Name and Section modes, the index is ignored, so repeated contexts commit the
				// same name and updateCounts is untouched.
				text = this.BuildBaseName(mask, serial, code);
				this.Commit(text);
				return;
			case ValueMode.Value:
				text = this.BuildBaseName(mask, serial, code);
				// Example: the first call with mask 1, serial 5, code 7 stores 1 and commits
				// "Update 1-5 7 0". A second identical call reads 1, stores 2 and commits "Update
				// 1-5 7 1".
				if (updateCounts.Contains(text))
				{
					uint count = (uint)updateCounts[text];
					updateCounts[text] = count + 1;
					text = this.BuildName(mask, serial, code, count);
				}
				else
				{
					updateCounts.Add(text, 1u);
					text = this.BuildName(mask, serial, code, 0u);
				}
				this.Commit(text);
				return;
			}
		}

		private string BuildBaseName(ushort mask, uint serial, uint code)
		{
			// uint.MaxValue marks "no index", giving the suffix-free name that serves as the
			// updateCounts key.
			return this.BuildName(mask, serial, code, uint.MaxValue);
		}

		private string BuildName(ushort mask, uint serial, uint code, uint index)
		{
			string text = "";
			switch (this.Mode)
			{
			case ValueMode.Value:
				// Only Value mode appends the index, and only when it is not the uint.MaxValue
				// marker. Example: mask 1, serial 5, code 7, index 2 gives "Update 1-5 7 2".
				text = "Update " + mask + "-" + serial + " " + code;
				if (uint.MaxValue != index)
				{
					text = text + " " + index;
				}
				break;
			case ValueMode.Name:
				// Name and Section modes differ only in their prefix and never carry an index.
				text = "Context " + mask + "-" + serial + " " + code;
				break;
			case ValueMode.Section:
				text = "ModifiedContext " + mask + "-" + serial + " " + code;
				break;
			}
			// Returns an empty string for any mode not listed above.
			return text;
		}
	}
}
