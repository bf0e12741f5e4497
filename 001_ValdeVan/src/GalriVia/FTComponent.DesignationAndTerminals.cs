/*
 * Defines the data kept alongside a component: its designation, switching table, terminals and
 * terminal strips, cables, harnesses, part data with attributes, and measuring channels.
 * DetailedDesignation.Parse turns the circuit's designation format into a regular expression,
 * matches a typed value against it and copies the captured parts into a clone of the original
 * designation. Each Clone method shown copies nested arrays and lists as well, so the copy can
 * change them without touching the source. Most lookups swallow exceptions and return null, -1,
 * false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;

namespace GalriVia
{
	public partial class FTComponent : FTObject, System.Collections.IEnumerable
	{
    public partial class DetailedDesignation
		{
      /// <summary>
      /// Returns a changed clone of ori_dsg, or null when the format has no %CM% placeholder, when
      /// anything throws, or when the value does not fit and set_to_default is false.
      /// </summary>
      public static FTComponent.DetailedDesignation Parse(string new_value, FTProject prj, FTCircuit circ, FTComponent.DetailedDesignation ori_dsg, bool set_to_default)
			{
				try
				{
					// t starts as the format for the designation's system and is rewritten step by
					// step into the final pattern.
					string t = circ.GetDesignationFormatString(prj, ori_dsg.designating_system);
					if(t!=null && t.Contains("%CM%"))
					{
						// Parts are written into a clone so ori_dsg stays unchanged when the
						// method returns null.
						FTComponent.DetailedDesignation dsg = ori_dsg.Clone();
						// If filtering throws, t keeps the whole unfiltered format.
						try
						{
							// Splitting on ']' yields the bracketed sections, each still starting
							// with '['. For example "[-%IN%][%CM%]" gives "[-%IN%" and "[%CM%".
							string[] array = t.Split(new char[1]{']'}, StringSplitOptions.RemoveEmptyEntries);
							if(array.Length != 0)
							{
								StringBuilder stringBuilder = new StringBuilder();
								for(int i = 0; i < array.Length; i++)
								{
									string text = array[i];
									// Captures the literal text before and after the two-character
									// placeholder. For "[-%IN%" the prefix is "-" and the suffix
									// is empty.
									Match partMatch = Regex.Match(Regex.Escape(text.TrimStart(new char[1]{'['})), "^(?<del1>.*?)%..%(?<del2>.*?)$");
									string prefix = Regex.Unescape(partMatch.Groups["del1"].Value);
									string suffix = Regex.Unescape(partMatch.Groups["del2"].Value);
									// A section is kept only if the typed value contains its
									// literals. An empty literal is found in any string, so
									// "[%CM%" always stays. "[-%IN%" is dropped for the value
									// "K1".
									if(new_value.Contains(Regex.Unescape(prefix)) && new_value.Contains(Regex.Unescape(suffix)))
									{
										// Puts back the ']' that Split removed.
										stringBuilder.Append(text + "]");
									}
								}
								// If every section is dropped, t is empty and the final pattern
								// "^$" has no cm group, so the value ends in the no-match branch.
								t = stringBuilder.ToString();
							}
						}
						catch
						{
						}
						// Escapes the format so its literal characters match literally, puts the
						// brackets back, and passes lazy named groups for in, ct, cm and lc. The
						// steps below search t for exactly these group texts.
						t = FillDesignationFormat(Regex.Escape(t).Replace("\\[", "[").Replace("\\]", "]"), "(?<in>.*?)", "(?<ct>.*?)", null, null, "\0", "(?<cm>.*?)", "\0", "(?<lc>.*?)", null, circ._f2e30_, null);
						// Two groups with no literal between them cannot be split by lazy
						// matching. Limiting ct to digits gives a boundary: for "K12" and a
						// pattern "(?<cm>.*?)(?<ct>.*?)", cm becomes "K" and ct becomes "12".
						if(t.Contains(")("))
						{
							t = t.Replace("(?<ct>.*?)", "(?<ct>\\d*?)");
						}
						// Finds the literal before the first group. If the typed value lacks it,
						// it is removed from the pattern so the value can still match.
						Match leadMatch = Regex.Match(t, "^(?<del>[^\\(].*?)\\(.*?\\)");
						if(leadMatch.Length > 0)
						{
							string lead = leadMatch.Groups["del"].Value;
							if(!new_value.Contains(Regex.Unescape(lead)))
							{
								// lead comes from the already escaped pattern, so it is escaped
								// again to match those characters literally in t.
								t = Regex.Replace(t, "^" + Regex.Escape(lead), "");
							}
						}
						// Finds the literal after the first group, provided a group containing
						// "cm" follows it. If the value lacks this literal, the first group and
						// the literal are both removed. For example "(?<in>.*?)-(?<cm>.*?)"
						// becomes "(?<cm>.*?)" for "K1".
						Match midMatch = Regex.Match(t, "^.*?\\)(?<del>.+?)\\(.*?cm.*?\\)");
						if(midMatch.Length > 0)
						{
							string mid = midMatch.Groups["del"].Value;
							if(!new_value.Contains(Regex.Unescape(mid)))
							{
								t = Regex.Replace(t, "^.*?\\)" + Regex.Escape(mid), "");
							}
						}
						// Finds the literal after the cm group. If the value lacks it, that
						// literal and everything after it are cut. For example
						// "(?<cm>.*?)/(?<lc>.*?)" becomes "(?<cm>.*?)" for "K1".
						Match tailMatch = Regex.Match(t, "\\(.*?cm.*?\\)(?<del>.+?)\\(.*?$");
						if(tailMatch.Length > 0)
						{
							string tail = tailMatch.Groups["del"].Value;
							if(!new_value.Contains(Regex.Unescape(tail)))
							{
								t = Regex.Replace(t, Regex.Escape(tail) + "\\(.*?$", "");
							}
						}
						t = "^" + t + "$";
						// Matching runs from the end of the value. ExplicitCapture means only the
						// named groups capture.
						Match result = Regex.Match(new_value, t, RegexOptions.RightToLeft | RegexOptions.ExplicitCapture);
						// The value is accepted only when the whole string matched and the cm part
						// is not empty.
						if(result.Value == new_value && result.Groups["cm"].Length > 0)
						{
							// These are the values each part would show now: the circuit default
							// while its flag is set, otherwise the stored part. A parsed part is
							// compared against them.
							string defaultIn = (dsg.UseDefaultIn ? circ._f2eff_(prj) : dsg._f1292_);
							string defaultCt = (dsg._f39cd_ ? circ._f2f00_(prj) : dsg._f1294_);
							string defaultLc = (dsg.UseDefaultLc ? circ._f2f01_(prj) : dsg._f1293_);
							// A part is copied only if its group survived in the pattern and
							// captured text. Otherwise the stored value and its flag are left as
							// they are.
							if(t.Contains("<in>"))
							{
								string inValue = result.Groups["in"].Value;
								if(!string.IsNullOrEmpty(inValue))
								{
									// A parsed value that differs from the default clears the
									// flag, so the typed value takes effect. For example, with
									// default "A1", typing "A2" sets the flag false and _f1292_ to
									// "A2"; typing "A1" keeps the flag.
									if(dsg.UseDefaultIn && inValue != defaultIn)
									{
										dsg.UseDefaultIn = false;
									}
									dsg._f1292_ = inValue;
								}
							}
							if(t.Contains("<lc>"))
							{
								string lcValue = result.Groups["lc"].Value;
								if(!string.IsNullOrEmpty(lcValue))
								{
									// Same rule as for in, using the lc default and flag.
									if(dsg.UseDefaultLc && lcValue != defaultLc)
									{
										dsg.UseDefaultLc = false;
									}
									dsg._f1293_ = lcValue;
								}
							}
							if(t.Contains("<ct>"))
							{
								string ctValue = result.Groups["ct"].Value;
								if(!string.IsNullOrEmpty(ctValue))
								{
									// Same rule for ct, where _f39cd_ acts as the default flag.
									if(dsg._f39cd_ && ctValue != defaultCt)
									{
										dsg._f39cd_ = false;
									}
									dsg._f1294_ = ctValue;
								}
							}
							if(t.Contains("<cm>"))
							{
								dsg._f39c9_ = result.Groups["cm"].Value;
								try
								{
									// Removes the start anchor so the pattern can match inside the
									// captured cm text instead of only from its start.
									if(t.StartsWith("^"))
									{
										t = t.Replace("^", "");
									}
									// Runs the pattern again on the cm text itself. A nonempty
									// inner cm replaces the first capture; on failure the first
									// capture stays.
									Match innerMatch = Regex.Match(dsg._f39c9_, t, RegexOptions.RightToLeft | RegexOptions.ExplicitCapture);
									if(innerMatch.Groups.Count > 0 && innerMatch.Groups["cm"] != null && !string.IsNullOrEmpty(innerMatch.Groups["cm"].Value))
									{
										dsg._f39c9_ = innerMatch.Groups["cm"].Value;
									}
								}
								catch
								{
								}
							}
						}
						else
						{
							// Without set_to_default a mismatch gives null; with it, the whole
							// typed value becomes the cm part.
							if(!set_to_default)
							{
								return null;
							}
							dsg._f39c9_ = new_value;
						}
						return dsg;
					}
				}
				catch
				{
				}
				return null;
			}

			public string PrefixText = "\0";

			public string SuffixText = "\0";

			/// <summary>
			/// While true, Parse compares a parsed in part with the circuit value from _f2eff_ and
			/// clears this flag when they differ.
			/// </summary>
			public bool UseDefaultIn = true;

			/// <summary>
			/// Same as UseDefaultIn, for the lc part and _f2f01_.
			/// </summary>
			public bool UseDefaultLc = true;

			/// <summary>
			/// Selects which format string Parse requests from the circuit.
			/// </summary>
			public FTComponent.DesignatingSystem designating_system = FTComponent.DesignatingSystem._e1a9_;

			public bool Show = true;
		}

		public partial class SwitchingTableInfo
		{
			public partial class SwitchingTableEntry
			{
				public string pin1;

				public string pin2;

				public string pin3;

				public string Signal;

				public string Label;

				public long Id;
			}

			/// <summary>
			/// Starts as an empty array, so a new table can be looped over without a null check.
			/// </summary>
			public FTComponent.SwitchingTableInfo.SwitchingTableEntry[] Entries = new FTComponent.SwitchingTableInfo.SwitchingTableEntry[0];
		}

		public partial class TerminalInfo
		{
			public partial class TerminalConnection
			{
				public string target;

				public long TargetId;

				public string TargetName;

				public string ComponentName;

				public string ConnectorName;

				public long[] Ids;

				/// <summary>
				/// Strings are shared; the Ids array is copied, so changing copy.Ids leaves the
				/// source unchanged.
				/// </summary>
				public FTComponent.TerminalInfo.TerminalConnection Clone()
				{
					FTComponent.TerminalInfo.TerminalConnection copy = (FTComponent.TerminalInfo.TerminalConnection)MemberwiseClone();
					if(Ids != null)
					{
						copy.Ids = (long[])Ids.Clone();
					}
					return copy;
				}
			}

			public string designation;

			public string DefaultName;

			private string displayName;

			public string Description;

			/// <summary>
			/// Appended to the designation by FullDesignation when ShowLevel is set.
			/// </summary>
			public int level = 1;

			public TerminalConnection Source = new TerminalConnection();

			public TerminalConnection Destination = new TerminalConnection();

			public bool IsLocked;

			public bool ShowLevel;

			public bool IsActive = true;

			public string Comment;

			public int position;

			/// <summary>
			/// Gives "X1.2" for designation "X1", level 2 and ShowLevel true. With ShowLevel false
			/// it gives "X1"; with a null designation it gives "".
			/// </summary>
			public string FullDesignation
			{
				get
				{
					if(designation!=null)
					{
						if(!ShowLevel)
						{
							return designation;
						}
						return designation + "." + level.ToString();
					}
					return "";
				}
			}

			/// <summary>
			/// Falls back to DefaultName until a name is set; setting null brings the fallback
			/// back.
			/// </summary>
			public string DisplayName
			{
				get
				{
					if(displayName == null)
					{
						return DefaultName;
					}
					return displayName;
				}
				set
				{
					displayName = value;
				}
			}

			/// <summary>
			/// Source and Destination are cloned too, so the copy's connections are separate
			/// objects.
			/// </summary>
			public FTComponent.TerminalInfo Clone()
			{
				FTComponent.TerminalInfo copy = (FTComponent.TerminalInfo)MemberwiseClone();
				copy.Source = Source.Clone();
				copy.Destination = Destination.Clone();
				return copy;
			}
		}

		public partial class TerminalStripInfo
		{
			public partial class TerminalEntry
			{
				public string Name;

				public long Id;

				public bool IsFree = true;

				public string Label;

				public FTComponent.TerminalStripInfo.TerminalEntry Clone()
				{
					return (FTComponent.TerminalStripInfo.TerminalEntry)MemberwiseClone();
				}
			}

			public FTComponent.TerminalStripInfo.TerminalEntry[] terminals = new FTComponent.TerminalStripInfo.TerminalEntry[0];

			/// <summary>
			/// Each terminal entry is cloned, so flags such as IsFree can change on the copy alone.
			/// </summary>
			public FTComponent.TerminalStripInfo Clone()
			{
				FTComponent.TerminalStripInfo copy = (FTComponent.TerminalStripInfo)MemberwiseClone();
				if(terminals != null)
				{
					copy.terminals = new FTComponent.TerminalStripInfo.TerminalEntry[terminals.Length];
					for(int i = 0; i < terminals.Length; i++)
					{
						copy.terminals[i] = terminals[i].Clone();
					}
				}
				return copy;
			}

			/// <summary>
			/// Returns the 1-based position of the first entry with this Id, or -1 if none matches
			/// or terminals is null. For Ids 7, 9, 4 and t_id 4 the result is 3.
			/// </summary>
			public int GetTerminalNumber(long t_id)
			{
				try
				{
					int num = 1;
					foreach(FTComponent.TerminalStripInfo.TerminalEntry terminal in terminals)
					{
						if(terminal.Id == t_id)
						{
							return num;
						}
						num++;
					}
				}
				catch
				{
				}
				return -1;
			}

			/// <summary>
			/// Returns a 0-based index, unlike GetTerminalNumber. The order of checks is: a numeric
			/// designation naming a free slot ("3" gives index 2 if free), then a free entry with
			/// the same Name, then the first free entry. The result is -1 when no entry is free.
			/// </summary>
			public int FindTerminalIndex(FTComponent.TerminalInfo td)
			{
				try
				{
					string text = td != null ? td.designation : null;
					if(!string.IsNullOrEmpty(text))
					{
						int num;
						if(int.TryParse(text, out num) && num > 0 && num <= terminals.Length && terminals[num - 1].IsFree)
						{
							return num - 1;
						}
						for(int i = 0; i < terminals.Length; i++)
						{
							if(terminals[i].IsFree && terminals[i].Name == text)
							{
								return i;
							}
						}
					}
					for(int j = 0; j < terminals.Length; j++)
					{
						if(terminals[j].IsFree)
						{
							return j;
						}
					}
				}
				catch
				{
				}
				return -1;
			}

			/// <summary>
			/// Lists free terminals plus the one at 1-based position p, each as its number with ":
			/// Name" appended when a name exists. For p = 2 and Name "L1" the entry is "2: L1".
			/// </summary>
			public string[] GetTerminalList(int p, out string p_string)
			{
				// p_string is set before the try, so it holds the plain number when p is not
				// listed or when the method returns null.
				p_string = p.ToString();
				try
				{
					List<string> list = new List<string>(terminals.Length);
					for(int i = 0; i < terminals.Length; i++)
					{
						if(terminals[i].IsFree || i + 1 == p)
						{
							int num = i + 1;
							string text = num.ToString();
							if(terminals[i].Name != null)
							{
								text = text + ": " + terminals[i].Name;
							}
							if(i + 1 == p)
							{
								p_string = text;
							}
							list.Add(text);
						}
					}
					return list.ToArray();
				}
				catch
				{
				}
				return null;
			}
		}

		public class _c1c4_
		{
			public string text;

			public Bitmap bmp;
		}

		public partial class CableInfo
		{
			public partial class CableWireEntry
			{
				public string Name;

				public long Id = -1L;

				public long StartId = -1L;

				public long EndId = -1L;

				public FTComponent.CableInfo.CableWireEntry Clone()
				{
					return (FTComponent.CableInfo.CableWireEntry)MemberwiseClone();
				}
			}

			public List<FTComponent.CableInfo.CableWireEntry> wires = new List<FTComponent.CableInfo.CableWireEntry>();

			public FTComponent.CableInfo.CableWireEntry MainWire;

			public bool IsBundled;

			public int Count;

			public string DefaultText;

			private string text;

			public bool Visible = true;

			/// <summary>
			/// Returns DefaultText until a text is set; setting null brings the fallback back.
			/// </summary>
			public string Text
			{
				get
				{
					if(text == null)
					{
						return DefaultText;
					}
					return text;
				}
				set
				{
					text = value;
				}
			}

			/// <summary>
			/// wires and MainWire are cloned separately. If MainWire is also an element of wires,
			/// the copy's MainWire is a different object from the copy's list entry.
			/// </summary>
			public FTComponent.CableInfo Clone()
			{
				FTComponent.CableInfo copy = (FTComponent.CableInfo)MemberwiseClone();
				if(wires != null)
				{
					copy.wires = new List<FTComponent.CableInfo.CableWireEntry>(wires.Count);
					for(int i = 0; i < wires.Count; i++)
					{
						copy.wires.Add(wires[i].Clone());
					}
				}
				if(MainWire != null)
				{
					copy.MainWire = MainWire.Clone();
				}
				return copy;
			}
		}

		public partial class HarnessInfo
		{
			public partial class HarnessCable
			{
				public long Id;

				public string Name;

				/// <summary>
				/// Builds a new cable with the same Id and Name.
				/// </summary>
				public FTComponent.HarnessInfo.HarnessCable Clone()
				{
					return new FTComponent.HarnessInfo.HarnessCable
					{
						Id = Id,
						Name = Name
					};
				}
			}

			public List<FTComponent.HarnessInfo.HarnessCable> cables = new List<FTComponent.HarnessInfo.HarnessCable>();

			public int Count = 1;

			/// <summary>
			/// The cable list is rebuilt from clones, so adding or removing cables on the copy
			/// leaves the source list unchanged.
			/// </summary>
			public FTComponent.HarnessInfo Clone()
			{
				FTComponent.HarnessInfo copy = (FTComponent.HarnessInfo)MemberwiseClone();
				if(cables != null)
				{
					copy.cables = new List<FTComponent.HarnessInfo.HarnessCable>(cables.Count);
					for(int i = 0; i < cables.Count; i++)
					{
						copy.cables.Add(cables[i].Clone());
					}
				}
				return copy;
			}
		}

		public partial class DkiInfo : System.Collections.IEnumerable
		{
			private string partNr;

			private string symName;

			private string descriptionText;

			private string vendor;

			public string Category;

			public List<FTComponent.ComponentAttribute> Attributes;

			public string part_nr
			{
				get
				{
					return partNr;
				}
				set
				{
					partNr = value;
				}
			}

			public string sym_name
			{
				get
				{
					return symName;
				}
				set
				{
					symName = value;
				}
			}

			public string description
			{
				get
				{
					return descriptionText;
				}
				set
				{
					descriptionText = value;
				}
			}

			/// <summary>
			/// Uses the stored description as a key into the translation table. An unknown key, a
			/// null table or an empty description returns the stored text unchanged.
			/// </summary>
			public string GetDescription(SharedResources.LanguageTable translations)
			{
				string text = descriptionText;
				try
				{
					if(!string.IsNullOrEmpty(text) && translations != null && translations.id_texts.ContainsKey(text))
					{
						text = translations.id_texts[text];
					}
				}
				catch
				{
				}
				return text;
			}

			public string Vendor
			{
				get
				{
					return vendor;
				}
				set
				{
					vendor = value;
				}
			}

			public int AttributeCount
			{
				get
				{
					if(Attributes != null)
					{
						return Attributes.Count;
					}
					return 0;
				}
			}

			/// <summary>
			/// The list is always new; deep_copy is passed to each attribute's own Clone.
			/// </summary>
			public FTComponent.DkiInfo Clone(bool deep_copy)
			{
				FTComponent.DkiInfo copy = (FTComponent.DkiInfo)MemberwiseClone();
				if(Attributes != null)
				{
					copy.Attributes = new List<FTComponent.ComponentAttribute>(Attributes.Count);
					foreach(FTComponent.ComponentAttribute item in Attributes)
					{
						copy.Attributes.Add(item.Clone(deep_copy));
					}
				}
				return copy;
			}

			/// <summary>
			/// Changes name and value of the first attribute with this id. If none exists, a new
			/// attribute is appended, and a null list is created first. Returns null if an
			/// exception is caught.
			/// </summary>
			public FTComponent.ComponentAttribute SetAttribute(string id_str, string name_str, string value_str, string comment_str)
			{
				try
				{
					if(Attributes == null)
					{
						Attributes = new List<FTComponent.ComponentAttribute>(1);
					}
					else
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								item.name = name_str;
								item.value = value_str;
								return item;
							}
						}
					}
					ComponentAttribute componentAttribute = new FTComponent.ComponentAttribute(id_str, name_str, value_str, "");
					Attributes.Add(componentAttribute);
					return componentAttribute;
				}
				catch
				{
				}
				return null;
			}

			/// <summary>
			/// Like SetAttribute but never adds; returns null when no attribute has this id.
			/// </summary>
			public FTComponent.ComponentAttribute UpdateAttribute(string id_str, string name_str, string value_str, string comment_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								item.name = name_str;
								item.value = value_str;
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			/// <summary>
			/// Changes only the name of the first attribute with this id.
			/// </summary>
			public FTComponent.ComponentAttribute RenameAttribute(string id_str, string name_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								item.name = name_str;
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public FTComponent.ComponentAttribute GetAttribute(string id_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			/// <summary>
			/// Returns right after Remove, so the foreach never advances over the changed list.
			/// </summary>
			public bool RemoveAttribute(string id_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								Attributes.Remove(item);
								return true;
							}
						}
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Matches on name, not id, and returns the first hit.
			/// </summary>
			public FTComponent.ComponentAttribute GetAttributeByName(string name)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.name == name)
							{
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public FTComponent.ComponentAttribute FindAttribute(string id)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id)
							{
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public string GetAttributeName(string id_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								return item.name;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public string GetAttributeValue(string id_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								return item.value;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public string GetAttributeComment(string id_str)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.id == id_str)
							{
								return item.comment;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}

			public void ClearAttributes()
			{
				if(Attributes != null)
				{
					Attributes.Clear();
				}
			}

			/// <summary>
			/// True when either of the two FTConst identifiers is present as an attribute id.
			/// </summary>
			public bool HasSpecialAttribute
			{
				get
				{
					if(FindAttribute(FTConst.DKIIdentCode1) == null)
					{
						return FindAttribute(FTConst.DKIIdentCode2) != null;
					}
					return true;
				}
			}

			public string domain
			{
				get;
				set;
			}

			public int build
			{
				get;
				set;
			}

			public bool IsLocal
			{
				get;
				set;
			}

			public int Version
			{
				get;
				set;
			} = 2;


			/// <summary>
			/// Yields nothing when Attributes is null.
			/// </summary>
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				if(Attributes != null)
				{
					foreach(FTComponent.ComponentAttribute item in Attributes)
					{
						yield return item;
					}
				}
			}

			/// <summary>
			/// Matches the numeric ID property rather than the string id used by the other lookups.
			/// </summary>
			internal FTComponent.ComponentAttribute GetAttributeById(long id)
			{
				try
				{
					if(Attributes != null)
					{
						foreach(FTComponent.ComponentAttribute item in Attributes)
						{
							if(item.ID == id)
							{
								return item;
							}
						}
					}
				}
				catch
				{
				}
				return null;
			}
		}

		public partial class MeasuringChannelInfo
		{
			/// <summary>
			/// Three connector slots; a slot counts as connected only when its id is above zero.
			/// </summary>
			public long[] ConnectorIDs = new long[3];

			public string[] ConnectorNames = new string[3];

			public int Digits;

			public bool ShowUnit = true;

			public bool ShowName;

			public bool ShowValue = true;

			public MeasuringChannel MeasuringKind;

			public string ErrorText;

			public bool Recording;

			public bool Selected;

			public bool AutoScale = true;

			public double Resolution = 0.1;

			public FTUnitTime Format;

			/// <summary>
			/// The constructor sets this parameter's kind to Variable.
			/// </summary>
			public FTKB.KBClass.FTParameterReal param = new FTKB.KBClass.FTParameterReal("param", null, 0d, 0d, 0d);

			/// <summary>
			/// Returns the mapped text up to its first ':', or "" for an unmapped kind. "Voltage:V"
			/// would give "Voltage".
			/// </summary>
			public static string GetMeasuringName(MeasuringChannel type)
			{
				try
				{
					if(MeasuringStringMapping.ContainsKey(type))
					{
						return MeasuringStringMapping[type].Split(":".ToCharArray(), 2)[0];
					}
				}
				catch
				{
				}
				return "";
			}

			/// <summary>
			/// True for exactly seven kinds: three pressure kinds, hydraulic flow and volume, and
			/// pneumatic mass flow and mass.
			/// </summary>
			public static bool IsFluidMeasuring(MeasuringChannel type)
			{
				if(type!=MeasuringChannel.AbsolutePressure && type!=MeasuringChannel.RelativePressure && type!=MeasuringChannel.PressureDifference && type!=MeasuringChannel.HydraulicFlow && type!=MeasuringChannel.HydraulicVolume && type!=MeasuringChannel.PneumaticMassFlow)
				{
					return type == MeasuringChannel.PneumaticMass;
				}
				return true;
			}

			/// <summary>
			/// The default kind is neither electric nor fluid; every other non-fluid kind counts as
			/// electric.
			/// </summary>
			public static bool IsElectricMeasuring(MeasuringChannel type)
			{
				if(type != default(MeasuringChannel))
				{
					return !IsFluidMeasuring(type);
				}
				return false;
			}

			/// <summary>
			/// True for four voltage kinds and the three pressure kinds.
			/// </summary>
			public static bool IsPotentialMeasuring(MeasuringChannel type)
			{
				if(type!=MeasuringChannel.CurrentVoltage && type!=MeasuringChannel.RMSVoltageWithDC && type!=MeasuringChannel.RMSVoltageWithoutDC && type!=MeasuringChannel.AverageVoltage && type!=MeasuringChannel.AbsolutePressure && type!=MeasuringChannel.RelativePressure)
				{
					return type == MeasuringChannel.PressureDifference;
				}
				return true;
			}

			/// <summary>
			/// Compares the number of connectors the kind needs with the number of positive ids.
			/// For a need of 2 and ids (5, 0, 0) the result is true. An unmapped kind throws on
			/// lookup, which is caught and gives false.
			/// </summary>
			public static bool LacksConnectors(MeasuringChannel type, long con1ID, long con2ID, long con3ID)
			{
				try
				{
					int required = usedConnectorsMapping[type];
					int connected = 0;
					if(con1ID > 0)
					{
						connected++;
					}
					if(con2ID > 0)
					{
						connected++;
					}
					if(con3ID > 0)
					{
						connected++;
					}
					return required > connected;
				}
				catch
				{
				}
				return false;
			}

			public int ConnectedCount
			{
				get
				{
					int num = 0;
					try
					{
						if(ConnectorIDs[0] > 0)
						{
							num++;
						}
						if(ConnectorIDs[1] > 0)
						{
							num++;
						}
						if(ConnectorIDs[2] > 0)
						{
							num++;
						}
					}
					catch
					{
					}
					return num;
				}
			}

			/// <summary>
			/// Electric kinds map to Electric and fluid kinds to _e1a9_. The default kind maps to
			/// NA.
			/// </summary>
			public FTObject.SymbolType Domain
			{
				get
				{
					if(IsElectricMeasuring(MeasuringKind))
					{
						return FTObject.SymbolType.Electric;
					}
					if(IsFluidMeasuring(MeasuringKind))
					{
						return FTObject.SymbolType._e1a9_;
					}
					return FTObject.SymbolType.NA;
				}
			}

			/// <summary>
			/// Looks up each connected slot in the circuit. It matches the exact type, or, when
			/// asked for _e1a9_, a pneumatic or hydraulic connector. Any exception, such as a
			/// failed lookup, gives false.
			/// </summary>
			public bool HasConnectorOfDomain(FTCircuit circ, FTObject.SymbolType type)
			{
				try
				{
					if(ConnectorIDs[0] > 0)
					{
						FTConnector firstConnector = circ._ff5e_(ConnectorIDs[0]);
						if(firstConnector.ConnectionType == type)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && firstConnector.ConnectionType == FTObject.SymbolType.Pneumatic)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && firstConnector.ConnectionType == FTObject.SymbolType.Hydraulic)
						{
							return true;
						}
					}
					if(ConnectorIDs[1] > 0)
					{
						FTConnector secondConnector = circ._ff5e_(ConnectorIDs[1]);
						if(secondConnector.ConnectionType == type)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && secondConnector.ConnectionType == FTObject.SymbolType.Pneumatic)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && secondConnector.ConnectionType == FTObject.SymbolType.Hydraulic)
						{
							return true;
						}
					}
					if(ConnectorIDs[2] > 0)
					{
						FTConnector thirdConnector = circ._ff5e_(ConnectorIDs[2]);
						if(thirdConnector.ConnectionType == type)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && thirdConnector.ConnectionType == FTObject.SymbolType.Pneumatic)
						{
							return true;
						}
						if(type == FTObject.SymbolType._e1a9_ && thirdConnector.ConnectionType == FTObject.SymbolType.Hydraulic)
						{
							return true;
						}
					}
				}
				catch
				{
				}
				return false;
			}

			public string TypeString
			{
				get
				{
					if(!MeasuringTypeString.ContainsKey(MeasuringKind))
					{
						return "";
					}
					return MeasuringTypeString[MeasuringKind];
				}
			}

			/// <summary>
			/// Returns 0 for a kind with no entry in the mapping.
			/// </summary>
			public int UsedConnectorCount
			{
				get
				{
					if(!usedConnectorsMapping.ContainsKey(MeasuringKind))
					{
						return 0;
					}
					return usedConnectorsMapping[MeasuringKind];
				}
			}

			/// <summary>
			/// Copies up to three ids and ignores any more; a null array leaves all three slots at
			/// zero.
			/// </summary>
			public MeasuringChannelInfo(long[] connector_ids, FTObject.SymbolType type)
			{
				try
				{
					if(connector_ids != null)
					{
						if(connector_ids.Length != 0)
						{
							ConnectorIDs[0] = connector_ids[0];
						}
						if(connector_ids.Length > 1)
						{
							ConnectorIDs[1] = connector_ids[1];
						}
						if(connector_ids.Length > 2)
						{
							ConnectorIDs[2] = connector_ids[2];
						}
					}
					else
					{
						ConnectorIDs = new long[3];
					}
				}
				catch
				{
				}
				param._f3da1_ = FTKB.KBClass.FTParameter.ParameterKind.Variable;
			}

			/// <summary>
			/// The id array and param are copied, so the copy can be rewired or re-parameterised
			/// separately.
			/// </summary>
			public FTComponent.MeasuringChannelInfo Clone()
			{
				FTComponent.MeasuringChannelInfo copy = (FTComponent.MeasuringChannelInfo)MemberwiseClone();
				copy.ConnectorIDs = new long[3]
				{
					ConnectorIDs[0],
					ConnectorIDs[1],
					ConnectorIDs[2]
				};
				if(param != null)
				{
					copy.param = (FTKB.KBClass.FTParameterReal)param.Clone();
				}
				return copy;
			}
		}
	}
}
