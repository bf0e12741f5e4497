/*
 * A COM-visible dictionary from Type to an int index, built on DictionaryBase with typed Add,
 * Remove, Contains and an indexer.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CodeMeter
{
	[ComVisible(true)]
	public class TypeIndexMap : DictionaryBase
	{
		public TypeIndexMap(DictionaryEntry[] entries)
		{
			if (entries == null || entries.Length == 0)
			{
				return;
			}
			// Only the first entry's key and value types are checked, and a mismatch there leaves
			// the map empty. A later entry of the wrong type throws InvalidCastException from the
			// casts below.
			if (!(entries[0].Key is Type))
			{
				return;
			}
			if (!(entries[0].Value is int))
			{
				return;
			}
			DictionaryEntry[] array = entries;
			for (int i = 0; i < array.Length; i++)
			{
				DictionaryEntry dictionaryEntry = array[i];
				this.Add((Type)dictionaryEntry.Key, (int)dictionaryEntry.Value);
			}
		}

		public void Add(Type type, int index)
		{
			base.Dictionary.Add(type, index);
		}

		public void Remove(Type type)
		{
			base.Dictionary.Remove(type);
		}

		public bool Contains(Type type)
		{
			return base.Dictionary.Contains(type);
		}

		public int this[Type type]
		{
			get
			{
				return (int)base.Dictionary[type];
			}
			set
			{
				base.Dictionary[type] = value;
			}
		}
	}
}
