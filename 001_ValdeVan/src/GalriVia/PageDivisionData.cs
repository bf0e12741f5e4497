/*
 * Holds the ruler that divides a page into labelled cells. vScale and hScale are boundary
 * positions and vDesc and hDesc are the labels between them, so a scale built by this code has one
 * more entry than its label array. ResetScaleValues rebuilds both axes from a page size, while
 * MakeScale and MakeEnumStrings build them from a count. DetectMode and IsDescendingOrder read
 * back the label style and direction that existing labels use, so they can be regenerated the same
 * way. Clone copies the arrays so that edits to a copy leave the source alone, and ToString
 * flattens all four arrays into one underscore-separated string.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace GalriVia
{
	public class PageDivisionData
	{
		/// <summary>
		/// Default vertical boundaries: nine positions around the eight labels in vDesc, one label
		/// per gap between neighbouring positions.
		/// </summary>
		public double[] vScale = new double[] { 0, 25, 50, 75, 100, 125, 150, 175, 200 };
		public string[] vDesc = new String[] { "A", "B", "C", "D", "E", "F", "G", "H" };
		/// <summary>
		/// Same layout for the horizontal axis, with nine positions around the eight labels in
		/// hDesc.
		/// </summary>
		public double[] hScale = new double[] { 0, 25, 50, 75, 100, 125, 150, 175, 200 };
		public string[] hDesc = new String[] { "1", "2", "3", "4", "5", "6", "7", "8" };

		public enum DividerCountMode
		{
			Number,
			LetterUpper,
			LetterLower
		}

		public enum DivisionMode
		{
			Manual,
			Auto_Y,
			Auto_X,
			/// <summary>
			/// These three members reuse the values of Manual, Auto_Y and Auto_X, so either name of
			/// a pair compares equal.
			/// </summary>
			_ece_ = Manual,
			_ecf_ = Auto_Y,
			_ed0_ = Auto_X
		}

		public DivisionMode divisionMode;

		// The names the reader, writer and drawing code use for these members.
		public bool _f2a37_ { get { return skipLettersIAndO; } set { skipLettersIAndO = value; } }

		public bool skipLettersIAndO;
		/// <summary>
		/// Any value other than the two letter modes, including an undefined one, maps to the
		/// numbers name.
		/// </summary>
		public static string GetModeName(DividerCountMode mode)
		{
			switch (mode)
			{
				case DividerCountMode.LetterUpper:
					return "capital-letters";
				case DividerCountMode.LetterLower:
					return "lower-letters";
				default:
					return "numbers";
			}
		}
		/// <summary>
		/// Guesses the label style by blanking one character class at a time out of the first two
		/// labels: digits first, then capitals, then lower case. If the remainders are equal, the
		/// labels differ only in that class.
		/// </summary>
		public static DividerCountMode DetectMode(string[] strings)
		{
			try
			{
				char[] map = "0123456789".ToCharArray();
				char[] map2 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
				char[] map3 = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
				if (strings != null &&
					strings.Length > 1)
				{
					string prev = strings[0];
					string now = strings[1];
					// Example: "A1" and "A2" both become "A " and give Number. "A1" and "B1"
					// differ after the digit pass but match as " 1" once capitals are blanked,
					// giving LetterUpper.
					if (prev.IndexOfAny(map) >= 0 &&
						now.IndexOfAny(map) >= 0)
					{
						foreach (char ch in map)
						{
							prev = prev.Replace(ch, ' ');
							now = now.Replace(ch, ' ');
						}
						if (prev == now)
						{
							return DividerCountMode.Number;
						}
					}
					prev = strings[0];
					now = strings[1];
					if (prev.IndexOfAny(map2) >= 0 &&
						now.IndexOfAny(map2) >= 0)
					{
						foreach (char ch in map2)
						{
							prev = prev.Replace(ch, ' ');
							now = now.Replace(ch, ' ');
						}
						if (prev == now)
						{
							return DividerCountMode.LetterUpper;
						}
					}
					prev = strings[0];
					now = strings[1];
					if (prev.IndexOfAny(map3) >= 0 &&
						now.IndexOfAny(map3) >= 0)
					{
						foreach (char ch in map3)
						{
							prev = prev.Replace(ch, ' ');
							now = now.Replace(ch, ' ');
						}
						if (prev == now)
						{
							return DividerCountMode.LetterLower;
						}
					}
				}
				else if (strings != null &&
					strings.Length > 0)
				{
					// With a single label there is nothing to compare, so the first class found in
					// it decides.
					if (strings[0].IndexOfAny(map) >= 0)
					{
						return DividerCountMode.Number;
					}
					else if (strings[0].IndexOfAny(map2) >= 0)
					{
						return DividerCountMode.LetterUpper;
					}
					else if (strings[0].IndexOfAny(map3) >= 0)
					{
						return DividerCountMode.LetterLower;
					}
				}
			}
			catch { }
			// Reached when no class matched, when strings is null or empty, or when a null element
			// throws; numbers is the fallback.
			return DividerCountMode.Number;
		}

		public static string DetectModeName(string[] strings)
		{
			return GetModeName(DetectMode(strings));
		}

		/// <summary>
		/// Writes every value followed by an underscore in the order vScale, vDesc, hScale, hDesc,
		/// with nothing marking where a group ends. Any exception, such as one from a null array,
		/// yields null instead of a partial string.
		/// </summary>
		public override string ToString()
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < vScale.Length; i++)
					sb.Append(vScale[i].ToString(SharedResources._f138_) + "_");
				for (int i = 0; i < vDesc.Length; i++)
					sb.Append(vDesc[i] + "_");

				for (int i = 0; i < hScale.Length; i++)
					sb.Append(hScale[i].ToString(SharedResources._f138_) + "_");
				for (int i = 0; i < hDesc.Length; i++)
					sb.Append(hDesc[i] + "_");
				
				return sb.ToString();
			}
			catch { }
			return null;
		}
		public PageDivisionData Clone()
		{
			// MemberwiseClone shares the array references, so each array is copied below to keep
			// the clone independent; the strings inside can stay shared because they are
			// immutable.
			PageDivisionData cloned = (PageDivisionData)this.MemberwiseClone();
			cloned.vScale = (double[])vScale.Clone();
			cloned.vDesc = (string[])vDesc.Clone();
			cloned.hScale = (double[])hScale.Clone();
			cloned.hDesc = (string[])hDesc.Clone();
			return cloned;
		}

		/// <summary>
		/// Rebuilds both axes from a page size, aiming for cells of about 210 each, and replaces
		/// the arrays rather than resizing them. When landscape is set, the two inputs swap roles
		/// first.
		/// </summary>
		public void ResetScaleValues(double wpx, double hpx, bool landscape)
		{
			try
			{
				if (landscape)
				{
					double swap = wpx;
					wpx = hpx;
					hpx = swap;
				}

				int valueCount;
				double valueStep;

				// The count is rounded and then made even by adding its remainder mod 2. For
				// example, 840 gives 4 cells of 210, while 630 gives 3, which is raised to 4 cells
				// of 157.5. Horizontal labels count up from "1".
				valueCount = (int)Math.Round(wpx / 210);
				valueCount = valueCount + valueCount % 2;
				valueStep = wpx / valueCount;
				hScale = new double[valueCount + 1];
				hDesc = new string[valueCount];

				for (int i = 0; i < valueCount; i++)
				{
					hScale[i] = i * valueStep;
					hDesc[i] = (i + 1).ToString();
				}
				// The last boundary takes the exact length rather than count times step, so
				// rounding in the step cannot leave the end short. A size under 105 rounds to zero
				// cells, which leaves only this end value and no labels.
				hScale[valueCount] = wpx;

				valueCount = (int)Math.Round(hpx / 210);
				valueCount = valueCount + valueCount % 2;
				valueStep = hpx / valueCount;
				vScale = new double[valueCount + 1];
				vDesc = new string[valueCount];

				for (int i = 0; i < valueCount; i++)
				{
					vScale[i] = i * valueStep;
					// Vertical labels are capitals counted from character code 65, which is 'A'.
					vDesc[i] = Convert.ToChar(65 + i).ToString();
				}
				vScale[valueCount] = hpx;
			}
			catch { }
		}

		/// <summary>
		/// Labels count as descending when the first is longer than the second, as with "10" before
		/// "9", or when it sorts after the second by string.Compare, as with "B" before "A". Fewer
		/// than two labels, or a null one, count as ascending.
		/// </summary>
		static private bool IsDescendingOrder(string[] descriptions)
		{
			try
			{
				if (descriptions != null && descriptions.Length > 1)
					if (descriptions[0].Length > descriptions[1].Length ||
						string.Compare(descriptions[0], descriptions[1]) > 0)
						return true;
			}
			catch { }
			return false;
		}
		public bool HDescDescending
		{
			get
			{
				return IsDescendingOrder(hDesc);
			}
		}
		public bool VDescDescending
		{
			get
			{
				return IsDescendingOrder(vDesc);
			}
		}
		/// <summary>
		/// Builds count labels starting at first in the given style, then reverses them when
		/// descending_order is set. Each pass stores the current label and derives the next one
		/// from it. When first has nothing of the mode's kind to step, each label becomes first
		/// with its position appended.
		/// </summary>
		public static string[] MakeEnumStrings(int count, string first, DividerCountMode mode, bool descending_order, bool skipLettersIAndO)
		{
			string[] strings = new string[count];
			if (mode == DividerCountMode.Number)
			{
				for (int reject = 0; reject < strings.Length; reject++)
				{
					// Splits off the first run of digits along with the text before and after it,
					// so "X9a" steps to "X10a". A run that does not parse, such as one too large
					// for int, falls back to the appended form, so "X" yields "X1", "X2", "X3".
					System.Text.RegularExpressions.Match ma = System.Text.RegularExpressions.Regex.Match(first, "(\\D*)(\\d+)(\\D*.*)");
					int pn;
					if (ma.Success &&
						ma.Groups.Count > 2 &&
						int.TryParse(ma.Groups[2].ToString(), out pn))
					{
						strings[reject] = first;
						first = ma.Groups[1].ToString() + (pn + 1).ToString() + ma.Groups[3].ToString();
					}
					if (string.IsNullOrEmpty(strings[reject]))
					{
						strings[reject] = first + (reject + 1).ToString();
					}
				}
			}
			else if (mode == DividerCountMode.LetterUpper)
			{
				for (int reject = 0; reject < strings.Length; reject++)
				{
					// The greedy leading group backtracks just far enough to leave one capital, so
					// only the last capital steps: "PA" gives "PA", "PB", "PC".
					System.Text.RegularExpressions.Match ma = System.Text.RegularExpressions.Regex.Match(first, "(.*[^A-Z]*)([A-Z]+)([^A-Z]*.*)");
					if (ma.Success &&
						ma.Groups.Count > 2)
					{
						string first_section = ma.Groups[2].ToString();
						char last_letter = first_section.Substring(first_section.Length - 1, 1).ToCharArray()[0];
						if (Convert.ToUInt16(last_letter) > 0 &&
							last_letter.CompareTo('A') >= 0 &&
							last_letter.CompareTo('Z') <= 0)
						{
							strings[reject] = first;
							int nextLetter = Convert.ToUInt16(last_letter) + 1;
							// After 'Z' the letter wraps to 'A' without carrying into the letter
							// before it.
							if (nextLetter > Convert.ToUInt16('Z'))
							{
								nextLetter = Convert.ToUInt16('A');
							}
							if (skipLettersIAndO)
							{
								if (last_letter == 'H' || last_letter == 'N')
								{
									nextLetter++;
								}
							}
							first = ma.Groups[1].ToString() + first_section.Substring(0, first_section.Length - 1) + Convert.ToChar(nextLetter).ToString() + ma.Groups[3].ToString();

						}
					}
					if (string.IsNullOrEmpty(strings[reject]))
					{
						// With no capital to step, 'A' plus the position is appended, so "7"
						// yields "7A", "7B", "7C".
						strings[reject] = first + Convert.ToChar(Convert.ToUInt16('A') + reject).ToString();
					}
				}
			}
			else
			{
				// Any mode other than Number and LetterUpper takes the lower-case path. It mirrors
				// the capital one with 'a' to 'z', the same wrap and the same h and n skip.
				for (int reject = 0; reject < strings.Length; reject++)
				{
					System.Text.RegularExpressions.Match ma = System.Text.RegularExpressions.Regex.Match(first, "(.*[^a-z]*)([a-z]+)([^a-z]*.*)");
					if (ma.Success &&
						ma.Groups.Count > 2)
					{
						string first_section = ma.Groups[2].ToString();
						char last_letter = first_section.Substring(first_section.Length - 1, 1).ToCharArray()[0];
						if (Convert.ToUInt16(last_letter) > 0 &&
							last_letter.CompareTo('a') >= 0 &&
							last_letter.CompareTo('z') <= 0)
						{
							strings[reject] = first;
							int pn = Convert.ToUInt16(last_letter) + 1;
							if (pn > Convert.ToUInt16('z'))
							{
								pn = Convert.ToUInt16('a');
							}
							if (skipLettersIAndO)
							{
								if (last_letter == 'h' || last_letter == 'n')
								{
									pn++;
								}
							}
							first = ma.Groups[1].ToString() + first_section.Substring(0, first_section.Length - 1) + Convert.ToChar(pn).ToString() + ma.Groups[3].ToString();

						}
					}
					if (string.IsNullOrEmpty(strings[reject]))
					{
						strings[reject] = first + Convert.ToChar(Convert.ToUInt16('a') + reject).ToString();
					}
				}
			}
			if (descending_order)
			{
				Array.Reverse(strings);
			}
			return strings;
		}
		/// <summary>
		/// Spreads count positions evenly from 0 to length inclusive, so 5 and 200 give 0, 50, 100,
		/// 150, 200. A count of 1 gives just 0, and a count of 0 gives an empty array.
		/// </summary>
		public static double[] MakeScale(int count, double length)
		{
			double[] arr = new double[count];
			int i = 0;
			double step = arr.Length > 1 ? (length / (arr.Length - 1)) : 0;
			for (; i < arr.Length; i++)
			{
				arr[i] = step * i;
			}
			return arr;
		}
	}
}
