/*
 * Bridges the hex-transport profile API onto a sectioned INI file and declares the codes,
 * interfaces and COM types around it. IniFile2 builds its IniFile in SetPath, so SetPath must run
 * before any member that reads or writes. Delete selects the current Section that every later read
 * and write uses. IsReady writes the file back through Ini.Save. The other types are enums and
 * interfaces shared with other code, plus a COM view of a shell shortcut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CodeMeter.Managing.RemoteActivation;

namespace CodeMeter
{
	[ComVisible(true)]
	public enum GlobalProgrammingOption : short
	{
		AddFirmItem = 0,
		UpdateFirmItem = 1,
		DeleteFirmItem = 2,
		AddProductItem = 3,
		UpdateProductItem = 4,
		DeleteProductItem = 5,
		SetBoxControl = 6,
		SetBoxLock = 7,
		SetFirmKey = 8,
		SetUserKey = 9,
		AddEnableBlock = 10,
		UpdateEnableBlock = 11,
		DeleteEnableBlock = 12,
		AttachEnableBlock = 13,
		DetachEnableBlock = 14,
		ActivateFieldUpdate = 15,
		AddFieldUpdate = 16,
		SetEnableBlock = 17,
		EnableItem = 18,
		DisableItem = 19,
		TempEnableItem = 20,
		ExecuteFieldUpdate = 31,
		SetBoxPassword = 47,
		ChangeBoxPassword = 63,
		/// <summary>
		/// Because the attribute passes true, any use of this alias is a compile error rather than
		/// a warning; it shares the value 63.
		/// </summary>
		[Obsolete("This option is obsolete; use ChangeBoxPassword instead.", true)]
		ChangBoxPassword = 63,
		ResetBoxPassword = 79,
		UpdateCheckoutBorrow = 95,
		SetBoxPassword2 = 111,
		/// <summary>
		/// This alias shares the value 95 with UpdateCheckoutBorrow, so the two cannot be told
		/// apart at run time.
		/// </summary>
		[Obsolete("This option is obsolete; do not use further.", true)]
		ChangeBoxPasswordM = 95,
		ItemMask = 127,
	}
	internal interface ICmGetSet
	{
		void Set(byte[] b);
		byte[] Get();
		int GetSize();
	}
	[ComVisible(true)]
	public interface IBlockCodec
	{
		void Encode(byte[] data);
		void EncodeWithKey(byte[] data, byte[] key);
		void DecodeWithKey(byte[] data, byte[] key);
	}
	/// <summary>
	/// Each call works on the section chosen by the last Delete call.
	/// </summary>
	internal class IniFile2 : HexTransportBase
	{
		public IniFile2()
		{
			NewSections = new List<string>();
			SectionIndex = new SortedList();
		}
		public override void SetPath(string path)
		{
			base.SetPath(path);
			Ini = new IniFile(Path.GetDirectoryName(path), Path.GetFileName(path));
		}
		public override bool TryOpen()
		{
			return Ini.SectionExists(Section);
		}
		/// <summary>
		/// Each line must contain '='. The trimmed text before the first '=' becomes the key, and
		/// the text up to the next '=' becomes the value. A line with no '=' throws an
		/// IndexOutOfRangeException.
		/// </summary>
		public override void WriteLines(IEnumerable<string> lines)
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			using (IEnumerator<string> enumerator = lines.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string[] array = enumerator.Current.Split('=');
					list.Add(new KeyValuePair<string, string>(array[0].Trim(), array[1].Trim()));
				}
			}
			Ini.WriteSection(Section, list);
		}
		public override void ReadLines(out List<string> sections)
		{
			sections = new List<string>(Ini.ListSections());
		}
		public override void ListEntries(out List<string> keys)
		{
			keys = new List<string>(Ini.GetKeyNames(Section));
		}
		public override void Dispatch(string key, uint value)
		{
			WriteString(key, value.ToString());
		}
		public override void SetValue(string key, string value)
		{
			Ini.WriteValue(Section, key, value);
		}
		/// <summary>
		/// Saving only happens when LastValue is not empty. It passes NewSections so that sections
		/// first selected through Delete are included. The result is true either way.
		/// </summary>
		public override bool IsReady()
		{
			if (LastValue.Length > 0)
			{
				Ini.Save(NewSections);
			}
			return true;
		}
		/// <summary>
		/// Any failure is swallowed and gives 0, whether from the read or the conversion. For
		/// example, "abc" and "4294967296" (an overflow) both give 0.
		/// </summary>
		public override uint GetUInt32(string key)
		{
			try
			{
				string value = ReadString(key);
				return Convert.ToUInt32(value);
			}
			catch (Exception)
			{
				return 0u;
			}
		}
		public override uint GetUInt32(string key, uint defaultValue)
		{
			try
			{
				string value = ReadString(key, defaultValue.ToString());
				return Convert.ToUInt32(value);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}
		public override string GetString(string key)
		{
			return ReadString(key, "");
		}
		public override string GetStringOrDefault(string key, string defaultValue)
		{
			return Ini.ReadValue(Section, key, defaultValue);
		}
		/// <summary>
		/// Each pair of characters is read as one byte, so "0AFF" gives { 0x0A, 0xFF }. When
		/// ParseHexInt returns a negative value, it throws a localized _ProfileBadData message
		/// built from the key and the text.
		/// </summary>
		public override byte[] GetBytes(string key, uint length)
		{
			string text = ReadString(key);
			text.ToUpper();
			byte[] array = new byte[text.Length / 2];
			for (int i = 0; i < text.Length; i += 2)
			{
				int num = base.ParseHexInt(text.Substring(i, 2));
				if (num < 0)
				{
					throw new Exception(string.Format(ActivationClient.GetResourceManager().GetString(WbsErrorCodes._ProfileBadData.ToString(), Localization.UiCulture()), key, text));
				}
				array[i / 2] = (byte)num;
			}
			return array;
		}
		/// <summary>
		/// Selects the section rather than removing anything, and an empty name maps to "General".
		/// A name not found in SectionIndex is added to NewSections so that IsReady saves it.
		/// </summary>
		public override void Delete(string name)
		{
			string text;
			if (name.Length == 0)
			{
				text = "General";
			}
			else
			{
				text = name;
			}
			Section = text;
			if (!SectionIndex.ContainsKey(Section))
			{
				NewSections.Add(Section);
			}
		}
		public override string FormatChar(char delimiter)
		{
			return Ini.ReadSection(Section);
		}
		public override bool HasKey(string key)
		{
			return Ini.KeyExists2(Section, key);
		}
	}
}
namespace CodeMeter.Managing.RemoteActivation
{
	internal enum WbsErrorCodes
	{
		_BadFile = 1031,
		_FileType = 1036,
		_FileVersion = 1114,
		_ProfileBadData = 1142,
		_ProfileNoPath = 1144,
	}
}
namespace VellaZo.EvviVan.Network
{
	public interface INetworkCredentialManager
	{
		NetworkCredential Credentials { get; }
		bool CredentialsShouldBeSaved { get; }
		void LoadCredentials();
		void SaveCredentials();
		bool AskForCredentials();
	}
}
namespace CodeMeter
{
	[ComVisible(true)]
	public interface IIniStore
	{
		ICollection<string> ListSections();
		void WriteSection(string section, List<KeyValuePair<string, string>> entries);
		bool KeyExists(string section, string key);
		string SerializeEntries(List<KeyValuePair<string, string>> entries);
	}
	internal enum ResultCode
	{
		Idle = 0,
		Loading,
		Reading,
		Writing,
		Done,
		Failed
	}
	internal enum StatusCode : byte
	{
		None = 0,
		Marker = 160,
		/// <summary>
		/// Implicit values follow Marker, so Header is 161 and Footer is 162.
		/// </summary>
		Header,
		Footer,
		Text = 0x47,
		Binary = 0x50
	}
	internal enum ToggleState : byte
	{
		Disabled,
		Enabled
	}
	[ComVisible(true)]
	public enum ValueMode
	{
		Unset = 0,
		Name,
		Value,
		Section,
		/// <summary>
		/// Empty aliases Unset (0) and Terminal aliases Section (3), so ToString() may return
		/// either name for these values.
		/// </summary>
		Empty = 0,
		Terminal = 3
	}
	internal enum FileAccessFlags : uint
	{
		Read = 1u,
		Write = 2u,
		Exclusive = 4u,
		None = 0u,
		/// <summary>
		/// ReadOnly equals Read and Locked equals Exclusive, so these are aliases and not separate
		/// bits.
		/// </summary>
		ReadOnly = 1u,
		Locked = 4u
	}
}
namespace IWshRuntimeLibrary
{
	/// <summary>
	/// TypeIdentifier makes this declaration equivalent to any other interface type with the same
	/// GUID. Its calls are dispatched by the runtime through COM interop, matched by the DispId
	/// values.
	/// </summary>
	[ComImport]
	[Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
	[TypeIdentifier]
	[DefaultMember("FullName")]
	public interface IWshShortcut
	{
		[DispId(0)]
		string FullName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1005)]
		string TargetPath { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1005)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1005)] set; }

		[DispId(2001)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
	}
}
