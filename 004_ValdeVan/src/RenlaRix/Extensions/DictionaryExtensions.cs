/*
 * Reverse key lookup on a Dictionary; a null dictionary, a null value or no match yields
 * default(TKey).
 */
using System.Collections.Generic;

namespace RenlaRix.Extensions
{
	public static class DictionaryExtensions
	{
		public static TKey GetKeyForValue<TKey, TValue>(this Dictionary<TKey, TValue> self, TValue value)
		{
			if (self == null || value == null)
			{
				return default(TKey);
			}
			if (self.ContainsValue(value))
			{
				foreach (var kv in self)
				{
					// With duplicate values, the first pair enumerated wins.
					if (EqualityComparer<TValue>.Default.Equals(kv.Value, value))
					{
						return kv.Key;
					}
				}
			}
			return default(TKey);
		}
	}
}
