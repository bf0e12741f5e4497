using System;
using System.Collections.Generic;
using System.IO;

namespace CodeMeter
{
	/// <summary>
	/// Reads and writes remote activation context, update and modified context files.
	/// </summary>
	class RemoteActivationHandler
	{
		public RemoteActivationHandler(ValueMode mode, HexTransportBase.Mode kind)
		{
			Mode = mode;
			keepCrc = false;
			writable = false;
			index = -1;			// ready for reading the first item (= item 0)

			// Initialize remote activation parser and variant
			Store = new ControlFile(kind);
			Kind = kind;
			switch (mode)
			{
				case ValueMode.Section:
					extension = "TeldevelCmRaM";
					header = new EntryHeader(EntryHeader.WriteAccess, "CodeMeter Remote Activation Modified Context File", ProductGuids.GetCtrlGuid8x0(), 1, 0);
					break;

				case ValueMode.Value:
					extension = "TeldevelCmRaU";
					header = new EntryHeader(EntryHeader.WriteAccess, "CodeMeter Remote Activation Update File", ProductGuids.GetCtrlGuid7x0(), 1, 0);
					break;

				case ValueMode.Name:
					extension = "TeldevelCmRaC";
					header = new EntryHeader(EntryHeader.WriteAccess, "CodeMeter Remote Activation Context File", ProductGuids.GetCtrlGuid6x0(), 1, 0);
					break;

				default:
					extension = "";
					break;
			}
			Store.SetData(header);

			State.Name = "";
			State.Checksum = 0u;
			State.Size = 0u;
			State.Version = 0;
		}

		public FileEntry State = new FileEntry();

		public void Open(string path, bool load)
		{
			if (Kind == HexTransportBase.Mode.Primary)
			{
				Flush();
				var lodd = new FileInfo(path);
				string lodi;
				if (lodd.Extension != "")
				{
					// generate new file path
					lodi = lodd.FullName.Substring(0, lodd.FullName.Length - lodd.Extension.Length) + "." + extension;
				}
				else
				{
					lodi = lodd.FullName + "." + extension;
				}
				if (load)
				{
					Store.SaveChecked(lodi, ControlFile.FlagBit1 | ControlFile.FlagBit0, true);
					Store.ReadLines(out entries);
					if (entries.Count > 0)
						index = 0;
				}
				else
				{
					Store.Save(lodi, ControlFile.FlagBit1);
				}
			}
			else
			{
				if (load)
					Store.WriteEntry(path, ControlFile.FlagBit1 | ControlFile.FlagBit3);
				else
					Store.WriteEntry(path, ControlFile.FlagBit1);
			}
			writable = true;
			keepCrc = true;
		}

		public void Initialize(string path)
		{
			if (Kind == HexTransportBase.Mode.Primary)
			{
				Flush();
				var lodd = new FileInfo(path);
				if (lodd.Extension != "")
				{
					// generate new file path
					var lodi = lodd.FullName.Substring(0, lodd.FullName.Length - lodd.Extension.Length) + "." + extension;
					Store.SaveChecked(lodi, ControlFile.FlagBit0 | ControlFile.FlagBit13, true);
				}
				else
				{
					var lodi = lodd.FullName + "." + extension;
					Store.SaveChecked(lodi, ControlFile.FlagBit0 | ControlFile.FlagBit13, true);
				}
			}
			else
			{
				Store.WriteEntry(path, ControlFile.FlagBit0);
			}
			Store.ReadLines(out entries);
			if (entries.Count > 0)
				index = 0;
			writable = false;
		}

		public void Flush()
		{
			// keepCrc is true right after Open and before any Commit, so no Crc is written for an
			// entry that was never begun.
			if (!keepCrc)
			{
				try
				{
					WriteCrc();
				}
				catch (Exception)
				{
				}
			}
			try
			{
				Store.ave();
			}
			catch (Exception)
			{
			}
			// Entries are cleared even when the save fails, so the handler never keeps items from
			// a file that was closed.
			entries.Clear();
			writable = false;
		}

		public void Commit(string name)
		{
			if (writable == false)
				return;

			// The running checksum of the entry written before is closed with its Crc value before
			// the new entry begins.
			if (keepCrc == false)
				WriteCrc();

			var lodi = name;
			Store.DeleteEntry(lodi);
			Store.WriteLines(new string[0]);
			// The checksum restarts for each entry and is seeded with the entry name.
			checksum.arr();
			checksum.ᜀ(EncodingHelper.GetBytes(lodi, EncodingHelper.EncodingKind.Default), (uint)lodi.Length);
			// Clearing keepCrc makes the next Commit or Flush write this entry's Crc.
			keepCrc = false;
		}

		public void WriteNumber(string name, uint value)
		{
			if (writable == false)
				return;
			
			Store.StoreEntry(name, value);
			var lodk = value.ToString();
			AddToChecksum(name, lodk);
		}

		public void WriteBytes(string name, byte[] data)
		{
			WriteBytes(name, data, false);
		}

		public void WriteBytes(string name, byte[] data, bool chunked)
		{
			if (writable == false)
				return;

			if (chunked)
			{
				var lodh = 0;
				uint lodj = 0;
				// Chunk count is (Length-1)/32+1, so 70 bytes give entries name01, name02 and
				// name03 holding 32, 32 and 6 bytes. An empty array makes (0-1)/32 zero and then
				// indexes data[0], so callers must pass at least one byte.
				while (lodj <= (data.Length - 1) / 32)
				{
					var lodr = name + (lodj + 1).ToString("00");
					uint lods = 32;
					// Only the last chunk is shortened. When the length is a multiple of 32 this
					// test never matches inside the loop, so every chunk keeps 32 bytes.
					if (data.Length / 32 == lodj)
						lods = (uint)data.Length % 32;
					Store.WriteBytes(lodr, data, lodh, lods);

					// The checksum is fed the upper-case two-digit hex text of the bytes, so
					// VerifyEntry must read back the same text for the totals to agree.
					var lodk = "";
					for (var i = 0; i < lods; i++)
						lodk += data[lodh + i].ToString("X02");
					AddToChecksum(lodr, lodk);

					lodh += 32;
					++lodj;
				}
			}
			else
			{
				// Unchunked values keep at most the first 32 bytes, and the checksum covers only
				// those bytes.
				Store.WriteBytes(name, data, 0, (uint)Math.Min(data.Length, 32));

				var lodk = "";
				for (var i = 0; i < Math.Min(data.Length, 32); i++)
					lodk += data[i].ToString("X02");
				AddToChecksum(name, lodk);
			}
		}

		public bool ContainsEntry(string name) => FindEntry(name, true);

		public bool NextEntry()
		{
			// index starts at -1, so the first call moves to item 0. At the last item it returns
			// false without moving.
			if (index >= entries.Count - 1)
				return false;

			++index;
			FindEntry(entries[index], false);
			return VerifyEntry(entries[index]);
		}

		public string ReadFirstEntry()
		{
			Store.ReadNullSeparated(out var loaa);
			if (loaa.Count > 0)
				return loaa[0];
			return "";
		}

		public ushort GetUInt16Value(string name) => (ushort)Store.GetUInt(name);

		public uint GetUInt32Value(string name) => Store.GetUInt(name);

		public uint GetUInt32ValueOrDefault(string name, uint defaultValue) => Store.GetUIntOrDefault(name, defaultValue);

		public byte[] ReadBytes(string name, bool chunked)
		{
			if (!chunked)
				return Store.ReadBytes(name, 32u);

			Store.ReadAllEntries(out var loab);
			var lobf = loab.Count;
			foreach (var lob9 in loab)
			{
				// Every entry that does not start with name is subtracted, so the count is the
				// number of name01, name02 … chunks. Parts are read in numbered order up to that
				// count.
				if (lob9.Length < name.Length || lob9.Substring(0, name.Length) != name)
					--lobf;
			}
			if (lobf <= 0)
				return new byte[0];

			// The buffer is sized for full chunks, then trimmed to the bytes actually read, since
			// the last chunk may be shorter.
			var load = new byte[32 * lobf];
			var lobj = 0;
			for (var i = 0; i < lobf; i++)
			{
				var lobs = Store.ReadBytes(name + (i + 1).ToString("00"), 32u);
				Array.Copy(lobs, 0, load, 32 * i, lobs.Length);
				lobj += lobs.Length;
			}

			var loag = new byte[lobj];
			Array.Copy(load, 0, loag, 0, lobj);
			return loag;
		}

		public bool MatchesState(ushort version, uint size)
		{
			// The search goes on from the current index, so entries already passed are not looked
			// at again.
			while (NextEntry())
			{
				if (State.Size == size && State.Version == version)
					return true;
			}
			return false;
		}

		private bool VerifyEntry(string name)
		{
			Store.ReadAllEntries(out var lodm);
			// The checksum is rebuilt the same way Commit and AddToChecksum build it: entry name
			// first, then each key and its text. Crc is skipped because it holds the result.
			checksum.arr();
			checksum.ᜀ(EncodingHelper.GetBytes(name, EncodingHelper.EncodingKind.Default), (uint)name.Length);
			foreach (var lodk in lodm)
			{
				var loai = lodk;
				if ("Crc" == loai)
					continue;
				checksum.ᜀ(EncodingHelper.GetBytes(loai, EncodingHelper.EncodingKind.Default), (uint)loai.Length);
				var loaj = "";
				Store.TryGetText(loai, ref loaj);
				checksum.ᜀ(EncodingHelper.GetBytes(loaj, EncodingHelper.EncodingKind.Default), (uint)loaj.Length);
			}
			var lodj = GetUInt32Value("Crc");
			var result = checksum.ᜂ() == lodj;

			// State is reset before the result is checked, so a failed check leaves it empty
			// rather than stale.
			State.Name = "";
			State.Checksum = 0;
			State.Size = 0;
			State.Version = 0;

			if (!result)
				return false;

			// An entry name reads as name, version, size and checksum split on spaces or dashes.
			// Trailing parts may be missing and stay zero. A non-numeric part makes Convert throw.
			string[] loal = name.Split(new[] { ' ', '-' });
			var loap = loal.Length;
			State.Name = loal[0];
			if (loap >= 2)
			{
				State.Version = Convert.ToUInt16(loal[1]);
				if (loap >= 3)
				{
					State.Size = Convert.ToUInt32(loal[2]);
					if (loap >= 4)
						State.Checksum = Convert.ToUInt32(loal[3]);
				}
			}
			return result;
		}

		private void WriteCrc()
		{
			WriteNumber("Crc", checksum.ᜂ());
		}

		private void AddToChecksum(string name, string value)
		{
			// The Crc entry itself is never part of its own checksum.
			if (name != "Crc")
			{
				var lodb = EncodingHelper.GetBytes(name, EncodingHelper.EncodingKind.Default);
				checksum.ᜀ(lodb, (uint)lodb.Length);
				lodb = EncodingHelper.GetBytes(value, EncodingHelper.EncodingKind.Default);
				checksum.ᜀ(lodb, (uint)lodb.Length);
			}
		}

		private bool FindEntry(string name, bool updateIndex)
		{
			Store.DeleteEntry(name);

			if (!Store.CanRead())
				return false;

			if (updateIndex)
			{
				for (var i = 0; i < entries.Count; i++)
				{
					if (name == entries[i])
					{
						index = i;
						break;
					}
				}
			}

			return VerifyEntry(name);
		}

		protected ValueMode Mode;

		protected ControlFile Store;

		protected HexTransportBase.Mode Kind;

		private readonly string extension;

		private readonly EntryHeader header;

		private bool keepCrc;

		private bool writable;

		private int index;

		private readonly CryptBuffer checksum = new CryptBuffer();

		private List<string> entries = new List<string>();
	}
}
