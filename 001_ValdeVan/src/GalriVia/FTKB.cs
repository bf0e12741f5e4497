/*
 * Maintains a tree of knowledge-base classes keyed by dotted qualified name, together with the
 * parameter, unit and recording types those classes hold. Each class carries typed parameters,
 * slots and display names. Classes are created or replaced through version-gated GetClass and
 * found again by name, alias, component or line; parameter and slot lookups without create walk up
 * the Father chain. Real parameters keep values in their mo_unit and convert to and from their
 * display unit through ParameterUnit subclasses that wrap FTConvert. Timed setters feed TryRecord,
 * which filters samples into a ValueRecorder that packs finished time slots into unmanaged blocks,
 * as polynomial fits where they match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using GalriVia;

namespace GalriVia
{
	public partial class FTKB
	{
		public Dictionary<string, FTComponent> Components;

		public DateTime LastWriteTime;

		public List<KBHint> Hints = new List<KBHint>();

		/// <summary>
		/// Parent for top-level classes. Because its ident is "root", GetClass and the KBClass
		/// constructor give its children their bare ident as name instead of a dotted one.
		/// </summary>
		public KBClass root = new KBClass("root", null);

		/// <summary>
		/// All classes keyed by qualified name: a child with ident "B" under a non-root father
		/// named "A" is stored as "A.B", and a child of root as plain "B". GetClass with create
		/// overwrites an entry in place.
		/// </summary>
		private Dictionary<string, KBClass> Classes = new Dictionary<string, KBClass>();

		/// <summary>
		/// Memo of GetClassByAlias results, filled on the first lookup of each alias. Misses are
		/// stored as null, so later lookups of that alias return null without scanning Classes
		/// again.
		/// </summary>
		private Dictionary<string, KBClass> Aliases = new Dictionary<string, KBClass>();

		/// <summary>
		/// Returns a new array copied from Classes.Values, so changes to Classes after the call do
		/// not alter it. Any exception during the copy yields an empty array instead.
		/// </summary>
		public KBClass[] AllClasses
		{
			get
			{
				try
				{
					KBClass[] array = new KBClass[Classes.Count];
					Classes.Values.CopyTo(array, 0);
					return array;
				}
				catch
				{
				}
				return new KBClass[0];
			}
		}

		public bool HasClasses
		{
			get
			{
				return Classes != null && Classes.Count > 0;
			}
		}

		/// <summary>
		/// Finds or creates a class by ident under father. An existing entry is returned only when
		/// its version is at least the requested one; otherwise, with create set, a new KBClass
		/// replaces it in Classes and its constructor appends it to father's Children. Example:
		/// with stored version 100, a request for 90 returns it; a request for 120 with create
		/// returns a new class at version 120, and without create returns null. A null father
		/// throws inside the try and yields null.
		/// </summary>
		public KBClass GetClass(string ident, KBClass father, int version, bool create)
		{
			try
			{
				// Must match the name the KBClass constructor derives, or the entry could not be
				// found again by GetClass(name) using the class's own name.
				string key = father.ident != "root" ? father.name + "." + ident : ident;
				KBClass kbClass = Classes.ContainsKey(key) ? Classes[key] : null;
				if (kbClass != null && kbClass.version >= version)
				{
					return kbClass;
				}
				if (create)
				{
					kbClass = new KBClass(ident, father);
					kbClass.version = version;
					// Uses indexer assignment rather than Add, because a lower-version entry under
					// the same key can exist here and Add would throw on the duplicate.
					Classes[key] = kbClass;
					return kbClass;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Looks up by the exact qualified key as built in GetClass(ident, father, ...). Null or
		/// unknown names return null rather than throwing.
		/// </summary>
		public KBClass GetClass(string name)
		{
			if (name == null || !Classes.ContainsKey(name))
			{
				return null;
			}
			return Classes[name];
		}

		/// <summary>
		/// Resolves a user-facing name in a fixed order. First comes the display name for
		/// SharedResources.language_program, returned as stored. Then the "title" display name and
		/// then the Title field are tried, each passed through SharedResources.TransProg. A missing
		/// class, no usable entry or any exception gives null.
		/// </summary>
		public string GetClassDisplayName(string name)
		{
			try
			{
				KBClass kbClass = GetClass(name);
				if (kbClass != null)
				{
					if (kbClass.display_names.ContainsKey(SharedResources.language_program))
					{
						string text = kbClass.display_names[SharedResources.language_program];
						if (text != null)
						{
							return text;
						}
					}
					if (kbClass.display_names.ContainsKey("title") && kbClass.display_names.ContainsKey(SharedResources.language_program))
					{
						string text = kbClass.display_names[SharedResources.language_program];
						if (text != null)
						{
							return SharedResources.TransProg(text);
						}
					}
					// An empty "title" entry is skipped, so the Title field below still gets a
					// chance.
					if (kbClass.display_names.ContainsKey("title") && !string.IsNullOrEmpty(kbClass.display_names["title"]))
					{
						string text = kbClass.display_names["title"];
						if (text != null)
						{
							return SharedResources.TransProg(text);
						}
					}
					if (!string.IsNullOrEmpty(kbClass.Title))
					{
						string text = kbClass.Title;
						if (text != null)
						{
							return SharedResources.TransProg(text);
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
		/// Maps an alias to a class. It tries the cached answer first, then a class whose whole
		/// Alias equals it, then a class whose space-separated Alias contains it as one word.
		/// Example: for a class with Alias "X Y", "X Y" matches in the first pass and "Y" only in
		/// the second. Every outcome, including no match, is cached in Aliases; a null or empty
		/// alias returns null without caching.
		/// </summary>
		public KBClass GetClassByAlias(string alias)
		{
			try
			{
				if (string.IsNullOrEmpty(alias))
				{
					return null;
				}
				if (Aliases.ContainsKey(alias))
				{
					return Aliases[alias];
				}
				// The whole-string pass finishes before any token is compared, so an exact Alias
				// match on any class wins over a token match on an earlier one.
				foreach (KBClass kbClass in Classes.Values)
				{
					if (kbClass.Alias == alias)
					{
						Aliases.Add(alias, kbClass);
						return kbClass;
					}
				}
				foreach (KBClass kbClass in Classes.Values)
				{
					if (kbClass.Alias != null)
					{
						// Splits on single spaces only; repeated spaces produce empty tokens,
						// which cannot equal the non-empty alias checked above.
						foreach (string part in kbClass.Alias.Split(new char[] { ' ' }))
						{
							if (part == alias)
							{
								Aliases.Add(alias, kbClass);
								return kbClass;
							}
						}
					}
				}
				// Caches the miss; an alias cached as null keeps returning null from the
				// ContainsKey branch above.
				Aliases.Add(alias, null);
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Chooses the lookup key from the component. When _f358e_ is empty and _f34d1_ is set, the
		/// class is found by _f34d1_.MoName as a qualified name. Otherwise _f358e_ is treated as an
		/// alias, and an empty _f358e_ then gives null. A null component throws and yields null.
		/// </summary>
		public KBClass GetClass(FTComponent comp)
		{
			try
			{
				return string.IsNullOrEmpty(comp._f358e_) && comp._f34d1_ != null ? GetClass(comp._f34d1_.MoName) : GetClassByAlias(comp._f358e_);
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Looks up by _f34d1_.MoName as a qualified name; a line without _f34d1_, or a null line,
		/// gives null.
		/// </summary>
		public KBClass GetClass(FTLine line)
		{
			try
			{
				if (line._f34d1_ != null)
				{
					return GetClass(line._f34d1_.MoName);
				}
			}
			catch
			{
			}
			return null;
		}

		public partial class KBClass
		{
			/// <summary>
			/// Bare identifier, without the father's prefix.
			/// </summary>
			public string ident;

			/// <summary>
			/// Dotted qualified name derived in the constructor; it equals the key under which
			/// GetClass stores the class.
			/// </summary>
			public string name;

			public string Comment;

			public string Picture;

			public string Title;

			public string Library;

			public bool IsAbstract;

			public bool IsHidden;

			/// <summary>
			/// One alias, or several separated by single spaces; GetClassByAlias matches either the
			/// whole string or one token.
			/// </summary>
			public string Alias;

			public string Category;

			public string TypeName;

			public string Group;

			public bool IsFinal;

			public string Help;

			public KBClass Father;

			/// <summary>
			/// Null until the first child is constructed with this class as its father.
			/// </summary>
			public List<KBClass> Children;

			/// <summary>
			/// Compared against the requested version in GetClass: an entry survives only a request
			/// whose version is no higher than this.
			/// </summary>
			public int version = 100;

			public int Revision = 2;

			public string domains = "";

			/// <summary>
			/// Keyed by a language code, matched against SharedResources.language_program, or by
			/// "title"; read by GetClassDisplayName.
			/// </summary>
			public Dictionary<string, string> display_names = new Dictionary<string, string>();

			public List<Dictionary<string, string>> alias_display_names = new List<Dictionary<string, string>>();

			/// <summary>
			/// Slots defined on this class only; GetSlot without create falls back to the Father
			/// chain for missing names.
			/// </summary>
			public Dictionary<string, KBSlot> Slot = new Dictionary<string, KBSlot>();

			public Dictionary<string, FTParameter> Parameter = new Dictionary<string, FTParameter>();

			/// <summary>
			/// Shared by every class and parameter in the process and used as a set. The Recorder
			/// setter adds each parameter that receives a recorder, with value true, while holding
			/// a lock on this dictionary.
			/// </summary>
			public static Dictionary<FTParameter, bool> GlobalAllParameters = new Dictionary<FTParameter, bool>();

			/// <summary>
			/// Derives the qualified name from the father and registers the class in
			/// father.Children, so constructing a class attaches it to the tree. It does not add
			/// the class to the owning FTKB's Classes.
			/// </summary>
			public KBClass(string id, KBClass father)
			{
				ident = id;
				Father = father;
				name = father != null && father.ident != "root" ? father.name + "." + ident : ident;
				if (father != null)
				{
					if (father.Children == null)
					{
						father.Children = new List<KBClass>();
					}
					father.Children.Add(this);
				}
			}

			/// <summary>
			/// Assigns the mapping to an own parameter only. A missing name throws
			/// KeyNotFoundException from the indexer, which is swallowed, so nothing happens.
			/// </summary>
			public void SetValueMapping(string param_name, Dictionary<string, int> mo_value_mapping)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null)
					{
						parameter.mo_value_mapping = mo_value_mapping;
					}
				}
				catch
				{
				}
			}

			/// <summary>
			/// Sets the kind from tag_str as parsed by FTParameter.SetKind, plus the enabled and
			/// locked flag bits. Returns false when the name is not an own parameter of this class,
			/// including one that is only inherited from Father.
			/// </summary>
			public bool SetParameterKind(string param_name, string tag_str, bool enabled, bool locked)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null)
					{
						parameter.SetKind(tag_str);
						parameter.Enabled = enabled;
						parameter.Locked = locked;
						return true;
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Same lookup rule as SetParameterKind: true only when an own parameter received the
			/// index.
			/// </summary>
			public bool SetParameterIndex(string param_name, int index)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null)
					{
						parameter.Index = index;
						return true;
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Converts seconds to whole milliseconds by truncation, so 0.25 gives 250 and 0.0019
			/// gives 1. Only real parameters accept it; an int or bool parameter of that name
			/// returns false.
			/// </summary>
			public bool SetParameterLatency(string param_name, double latency)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null && parameter is FTParameterReal)
					{
						((FTParameterReal)parameter).latency_ms = (int)(latency * 1000.0);
						return true;
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Sets the Marked flag bit of an own parameter; false if the name is not found on this
			/// class.
			/// </summary>
			public bool MarkParameter(string param_name)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null)
					{
						parameter.Marked = true;
						return true;
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Factor is stored only on real parameters; other parameter types of that name return
			/// false.
			/// </summary>
			public bool SetParameterFactor(string param_name, double factor)
			{
				try
				{
					FTParameter parameter = Parameter[param_name];
					if (parameter != null && parameter is FTParameterReal)
					{
						((FTParameterReal)parameter).Factor = factor;
						return true;
					}
				}
				catch
				{
				}
				return false;
			}

			/// <summary>
			/// Returns the real parameter with this name. An own entry of another type gives null
			/// and is neither replaced nor searched further up. With create, a missing name is
			/// added to this class with value, min and max 0, shadowing any ancestor's parameter of
			/// the same name. Without create, the search continues up the Father chain.
			/// </summary>
			private FTParameterReal GetRealParameter(string param_name, string old_param_name, bool create)
			{
				if (Parameter.ContainsKey(param_name))
				{
					if (Parameter[param_name] is FTParameterReal)
					{
						return (FTParameterReal)Parameter[param_name];
					}
					return null;
				}
				if (create)
				{
					FTParameterReal parameter = new FTParameterReal(param_name, old_param_name, 0.0, 0.0, 0.0);
					Parameter.Add(param_name, parameter);
					return parameter;
				}
				if (Father != null)
				{
					return Father.GetRealParameter(param_name, old_param_name, false);
				}
				return null;
			}

			/// <summary>
			/// Same resolution as GetRealParameter, for integer parameters; a created one starts
			/// with value, min and max 0.
			/// </summary>
			private FTParameterInt GetIntParameter(string param_name, string old_param_name, bool create)
			{
				if (Parameter.ContainsKey(param_name))
				{
					if (Parameter[param_name] is FTParameterInt)
					{
						return (FTParameterInt)Parameter[param_name];
					}
					return null;
				}
				if (create)
				{
					FTParameterInt parameter = new FTParameterInt(param_name, old_param_name, 0, 0, 0);
					Parameter.Add(param_name, parameter);
					return parameter;
				}
				if (Father != null)
				{
					return Father.GetIntParameter(param_name, old_param_name, false);
				}
				return null;
			}

			/// <summary>
			/// Same resolution, for string parameters; a created one starts with an empty string.
			/// </summary>
			private FTParameterString GetStringParameter(string param_name, string old_param_name, bool create)
			{
				if (Parameter.ContainsKey(param_name))
				{
					if (Parameter[param_name] is FTParameterString)
					{
						return (FTParameterString)Parameter[param_name];
					}
					return null;
				}
				if (create)
				{
					FTParameterString parameter = new FTParameterString(param_name, old_param_name, "");
					Parameter.Add(param_name, parameter);
					return parameter;
				}
				if (Father != null)
				{
					return Father.GetStringParameter(param_name, old_param_name, false);
				}
				return null;
			}

			/// <summary>
			/// Same resolution, for bool parameters; a created one starts false.
			/// </summary>
			private FTParameterBool GetBoolParameter(string param_name, string old_param_name, bool create)
			{
				if (Parameter.ContainsKey(param_name))
				{
					if (Parameter[param_name] is FTParameterBool)
					{
						return (FTParameterBool)Parameter[param_name];
					}
					return null;
				}
				if (create)
				{
					FTParameterBool parameter = new FTParameterBool(param_name, old_param_name, false);
					Parameter.Add(param_name, parameter);
					return parameter;
				}
				if (Father != null)
				{
					return Father.GetBoolParameter(param_name, old_param_name, false);
				}
				return null;
			}

			/// <summary>
			/// Walks from this class up to the root, adding a parameter only when its name is not
			/// yet collected, so a child's parameter hides an ancestor's parameter of the same
			/// name. Keys are taken from parameter.name, not from the Parameter dictionary key.
			/// </summary>
			private Dictionary<string, FTParameter> CollectParams(Dictionary<string, FTParameter> param_list)
			{
				if (Parameter.Count > 0)
				{
					foreach (FTParameter parameter in Parameter.Values)
					{
						if (!param_list.ContainsKey(parameter.name))
						{
							param_list.Add(parameter.name, parameter);
						}
					}
				}
				if (Father != null)
				{
					Father.CollectParams(param_list);
				}
				return param_list;
			}

			/// <summary>
			/// Builds the effective parameter set of this class and its ancestors and clones each
			/// entry through FTParameter.Clone. The clones' value fields and display units are
			/// separate from the class definitions, while recorders and mo_unit objects stay shared
			/// with the originals.
			/// </summary>
			public Dictionary<string, FTParameter> CopyParamList()
			{
				Dictionary<string, FTParameter> collected = new Dictionary<string, FTParameter>();
				CollectParams(collected);
				Dictionary<string, FTParameter> copy = new Dictionary<string, FTParameter>(collected.Count);
				foreach (string key in collected.Keys)
				{
					FTParameter parameter = collected[key].Clone();
					copy.Add(key, parameter);
				}
				return copy;
			}

			/// <summary>
			/// Returns the own slot or, with create, a new untyped slot on this class. Without
			/// create, a missing name is looked up in the ancestors, and null comes back when none
			/// of them has it.
			/// </summary>
			public KBSlot GetSlot(string slot_name, bool create)
			{
				if (Slot.ContainsKey(slot_name))
				{
					return Slot[slot_name];
				}
				if (create)
				{
					KBSlot slot = new KBSlot(slot_name);
					Slot.Add(slot_name, slot);
					return slot;
				}
				if (Father != null)
				{
					return Father.GetSlot(slot_name, false);
				}
				return null;
			}

			/// <summary>
			/// Reads the first value of the nearest slot of this name, own or inherited, but only
			/// when its type is STRING; other types give null.
			/// </summary>
			public string GetSlotString(string slot_name)
			{
				KBSlot slot = GetSlot(slot_name, false);
				if (slot != null && slot.type == KBSlot.SlotType.STRING)
				{
					return slot.StringValue;
				}
				return null;
			}

			/// <summary>
			/// True only when the nearest slot is a BOOLEAN holding true; a missing or differently
			/// typed slot reads as false.
			/// </summary>
			public bool GetSlotBool(string slot_name)
			{
				KBSlot slot = GetSlot(slot_name, false);
				return slot != null && slot.type == KBSlot.SlotType.BOOLEAN && slot.BoolValue;
			}

			/// <summary>
			/// Reads the n-th value of a STRING slot; an index outside 0..values.Count-1 returns
			/// null rather than throwing.
			/// </summary>
			public string GetSlotString(string slot_name, int n)
			{
				KBSlot slot = GetSlot(slot_name, false);
				if (slot != null && slot.type == KBSlot.SlotType.STRING && n >= 0 && n < slot.values.Count)
				{
					return (string)slot.values[n];
				}
				return null;
			}

			/// <summary>
			/// Always writes on this class, creating an own slot that shadows an inherited one, and
			/// retypes the slot to STRING; StringValue then holds value as its only element.
			/// </summary>
			public void SetSlotString(string slot_name, string value)
			{
				KBSlot slot = GetSlot(slot_name, true);
				slot.type = KBSlot.SlotType.STRING;
				slot.StringValue = value;
			}

			/// <summary>
			/// Appends to the slot's list without clearing it, so multi-valued STRING slots are
			/// built by repeated calls and read back by position through GetSlotString(name, n).
			/// </summary>
			public void AddSlotString(string slot_name, string value)
			{
				KBSlot slot = GetSlot(slot_name, true);
				slot.type = KBSlot.SlotType.STRING;
				slot.values.Add(value);
			}

			/// <summary>
			/// Creates or retypes an own slot to INT and replaces its values with the single
			/// integer.
			/// </summary>
			public void SetSlotInt(string slot_name, int value)
			{
				KBSlot slot = GetSlot(slot_name, true);
				slot.type = KBSlot.SlotType.INT;
				slot.IntValue = value;
			}

			/// <summary>
			/// Creates or retypes an own slot to BOOLEAN holding a single value, which GetSlotBool
			/// reads back.
			/// </summary>
			public void SetSlotBool(string slot_name, bool value)
			{
				KBSlot slot = GetSlot(slot_name, true);
				slot.type = KBSlot.SlotType.BOOLEAN;
				slot.BoolValue = value;
			}

			/// <summary>
			/// Creates or reuses an own real parameter and fills it. mo_unit and unit are set
			/// first, because SetValue, SetMinValue and SetMaxValue with a non-empty unit_str
			/// convert the given numbers from unit_str into mo_unit. An empty unit_str stores the
			/// numbers unconverted, and an empty mo_unit_str keeps the parameter's existing
			/// mo_unit. If the name exists here as another parameter type, GetRealParameter returns
			/// null and the first assignment throws NullReferenceException.
			/// </summary>
			public FTParameterReal AddParameter(string param_name, string old_param_name, string unit_str, string mo_unit_str, double value, double min, double max)
			{
				FTParameterReal parameter = GetRealParameter(param_name, old_param_name, true);
				if (!string.IsNullOrEmpty(mo_unit_str))
				{
					parameter.mo_unit = ParameterUnit.GetParameterUnit(mo_unit_str);
				}
				if (!string.IsNullOrEmpty(unit_str))
				{
					parameter.unit = ParameterUnit.GetParameterUnit(unit_str);
				}
				parameter.SetValue(value, unit_str);
				parameter.SetMinValue(min, unit_str);
				parameter.SetMaxValue(max, unit_str);
				return parameter;
			}

			/// <summary>
			/// Same as the overload above, then stores the converted start value and sets
			/// HasStartValue, which the shorter overload leaves as it was.
			/// </summary>
			public FTParameterReal AddParameter(string param_name, string old_param_name, string unit_str, string mo_unit_str, double value, double min, double max, double start_value)
			{
				FTParameterReal parameter = GetRealParameter(param_name, old_param_name, true);
				if (!string.IsNullOrEmpty(mo_unit_str))
				{
					parameter.mo_unit = ParameterUnit.GetParameterUnit(mo_unit_str);
				}
				if (!string.IsNullOrEmpty(unit_str))
				{
					parameter.unit = ParameterUnit.GetParameterUnit(unit_str);
				}
				parameter.SetValue(value, unit_str);
				parameter.SetMinValue(min, unit_str);
				parameter.SetMaxValue(max, unit_str);
				parameter.SetStartValue(start_value, unit_str);
				parameter.HasStartValue = true;
				return parameter;
			}

			/// <summary>
			/// Integer parameters carry no units here, so the three numbers are stored as given;
			/// slider_min and slider_max keep their previous values, which are 0 for a newly
			/// created parameter.
			/// </summary>
			public FTParameterInt AddParameter(string param_name, string old_param_name, int value, int min, int max)
			{
				FTParameterInt parameter = GetIntParameter(param_name, old_param_name, true);
				parameter.int_val = value;
				parameter.min = min;
				parameter.max = max;
				return parameter;
			}

			/// <summary>
			/// Also stores the start value and sets HasStartValue.
			/// </summary>
			public FTParameterInt AddParameter(string param_name, string old_param_name, int value, int min, int max, int start_value)
			{
				FTParameterInt parameter = GetIntParameter(param_name, old_param_name, true);
				parameter.int_val = value;
				parameter.min = min;
				parameter.max = max;
				parameter.int_start_val = start_value;
				parameter.HasStartValue = true;
				return parameter;
			}

			/// <summary>
			/// Creates or updates an own string parameter; string_start_val and HasStartValue are
			/// left untouched.
			/// </summary>
			public FTParameterString AddParameter(string param_name, string old_param_name, string value)
			{
				FTParameterString parameter = GetStringParameter(param_name, old_param_name, true);
				parameter.string_val = value;
				return parameter;
			}

			public FTParameterString AddParameter(string param_name, string old_param_name, string value, string start_value)
			{
				FTParameterString parameter = GetStringParameter(param_name, old_param_name, true);
				parameter.string_val = value;
				parameter.string_start_val = start_value;
				parameter.HasStartValue = true;
				return parameter;
			}

			/// <summary>
			/// Creates or updates an own bool parameter with its current value only.
			/// </summary>
			public FTParameterBool AddParameter(string param_name, string old_param_name, bool value)
			{
				FTParameterBool parameter = GetBoolParameter(param_name, old_param_name, true);
				parameter.bool_val = value;
				return parameter;
			}

			public FTParameterBool AddParameter(string param_name, string old_param_name, bool value, bool start_value)
			{
				FTParameterBool parameter = GetBoolParameter(param_name, old_param_name, true);
				parameter.bool_val = value;
				parameter.bool_start_val = start_value;
				parameter.HasStartValue = true;
				return parameter;
			}

			/// <summary>
			/// The base unit carries no unit at all: conversion returns the input unchanged,
			/// IsMetric is true and the unit strings are null. Each nested subclass holds one
			/// FTConvert unit enum in Current, sets it from a unit string, and converts through
			/// FTConvert.Value2Value from Current to a named unit.
			/// </summary>
			public class ParameterUnit
			{
				public class LengthUnit : ParameterUnit
				{
					/// <summary>
					/// Current is taken from unit_str; the field initializer's value holds only
					/// until the constructor body runs.
					/// </summary>
					public LengthUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitLength(unit_str);
					}

					public FTUnitLength Current = FTUnitLength.Unit_m;

					/// <summary>
					/// Only Unit_ft and Unit_in report false; ApplyMetricUnits and
					/// ApplyImperialUnits use this to decide whether to switch a length parameter.
					/// </summary>
					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitLength.Unit_ft && Current != FTUnitLength.Unit_in;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitLength(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetAllUnitLengthList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitLengthStr(Current);
					}

					/// <summary>
					/// Converts val from Current into the unit named by unit_str; every subclass
					/// below implements GetUnitValue the same way with its own enum.
					/// </summary>
					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitTime. It keeps the base IsMetric of true, and neither unit-system
				/// method has a branch for it, so ApplyUnitSystem leaves it as set.
				/// </summary>
				public class Quantity02Unit : ParameterUnit
				{
					public Quantity02Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTime(unit_str);
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTime(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitTimeList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitTimeStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}

					public FTUnitTime Current;
				}

				/// <summary>
				/// Wraps FTUnitAngle; like the time family, it is untouched by unit-system
				/// switching.
				/// </summary>
				public class Quantity03Unit : ParameterUnit
				{
					public Quantity03Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAngle(unit_str);
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAngle(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitAngleList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitAngleStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}

					public FTUnitAngle Current;
				}

				/// <summary>
				/// Wraps FTUnitArea; only _ef4_ reports non-metric. ApplyImperialUnits switches a
				/// metric area to _ef4_, and ApplyMetricUnits switches _ef4_ back to _ef3_.
				/// </summary>
				public class Quantity04Unit : ParameterUnit
				{
					public Quantity04Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitArea(unit_str);
					}

					public FTUnitArea Current = FTUnitArea._ef3_;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitArea._ef4_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitArea(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitAreaList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitAreaStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVolume; _ef8_, _ef9_, _efa_ and _efb_ report non-metric.
				/// ApplyImperialUnits always sets _efa_, whatever the current unit, while
				/// ApplyMetricUnits sets _ef5_ only from a non-metric unit.
				/// </summary>
				public class Quantity05Unit : ParameterUnit
				{
					public Quantity05Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVolume(unit_str);
					}

					public Quantity05Unit(FTUnitVolume unit)
					{
						Current = unit;
					}
					public FTUnitVolume Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVolume._ef9_ && Current != FTUnitVolume._ef8_ && Current != FTUnitVolume._efa_ && Current != FTUnitVolume._efb_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVolume(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitVolumeList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitVolumeStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVelocity; _ed3_, _ed4_ and _ed5_ are non-metric. The metric switch
				/// targets _ed1_ and the imperial switch targets _ed4_.
				/// </summary>
				public class Quantity06Unit : ParameterUnit
				{
					public Quantity06Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVelocity(unit_str);
					}

					public Quantity06Unit(FTUnitVelocity unit)
					{
						Current = unit;
					}
					public FTUnitVelocity Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVelocity._ed4_ && Current != FTUnitVelocity._ed3_ && Current != FTUnitVelocity._ed5_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVelocity(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitVelocityList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitVelocityStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitAcceleration, with _ed7_ and _ed8_ non-metric, but neither
				/// unit-system method has a branch for it, so its unit is kept.
				/// </summary>
				public class Quantity07Unit : ParameterUnit
				{
					public FTUnitAcceleration Current;

					public Quantity07Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAcceleration(unit_str);
					}

					public Quantity07Unit(FTUnitAcceleration unit)
					{
						Current = unit;
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAcceleration(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitAccelerationList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitAccelerationStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitAcceleration._ed7_ && Current != FTUnitAcceleration._ed8_;
						}
					}
				}

				/// <summary>
				/// Wraps FTUnitForce; only _eda_ is non-metric, and the two unit-system methods
				/// swap between _ed9_ and _eda_.
				/// </summary>
				public class Quantity08Unit : ParameterUnit
				{
					public Quantity08Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitForce(unit_str);
					}

					public Quantity08Unit(FTUnitForce unit)
					{
						Current = unit;
					}
					public FTUnitForce Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitForce._eda_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitForce(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitForceList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitForceStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitMass; only _ede_ is non-metric. Switching goes to _edc_ for metric
				/// and to _ede_ for imperial.
				/// </summary>
				public class Quantity09Unit : ParameterUnit
				{
					public Quantity09Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitMass(unit_str);
					}

					public Quantity09Unit(FTUnitMass unit)
					{
						Current = unit;
					}
					public FTUnitMass Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitMass._ede_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitMass(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitMassList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitMassStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitPress; _ee3_ and _ee4_ are non-metric. ApplyMetricUnits resets it on
				/// every call, to _edf_ for UnitSystemMetricBar and to _ee2_ otherwise, while
				/// ApplyImperialUnits sets _ee3_ only from a metric unit.
				/// </summary>
				public class PressureUnit : ParameterUnit
				{
					public PressureUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPress(unit_str);
					}

					public PressureUnit(FTUnitPress unit)
					{
						Current = unit;
					}
					public FTUnitPress Current = FTUnitPress._ee2_;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitPress._ee3_ && Current != FTUnitPress._ee4_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPress(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitPressList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitPressStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitFlow; _ee7_, _ee8_, Unit_cfm and Unit_scfm are non-metric. It is the
				/// only family here whose unit list takes a flag, and ApplyImperialUnits always
				/// sets Unit_scfm or Unit_cfm according to its pneumatic argument.
				/// </summary>
				public class VolumeFlowUnit : ParameterUnit
				{
					public VolumeFlowUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitFlow(unit_str);
					}

					public VolumeFlowUnit(FTUnitFlow unit)
					{
						Current = unit;
					}
					public FTUnitFlow Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitFlow._ee8_ && Current != FTUnitFlow._ee7_ && Current != FTUnitFlow.Unit_cfm && Current != FTUnitFlow.Unit_scfm;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitFlow(unit_str);
					}

					/// <summary>
					/// Passes pneu_units through to FTConvert; the parameterless overload below
					/// passes false.
					/// </summary>
					public override string[] GetUnitStrings(bool pneu_units)
					{
						return FTConvert.GetUnitFlowList(pneu_units);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitFlowList(false);
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitFlowStr(Current);
					}
					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitRotSpeed; only _efd_ is non-metric, and the metric switch target is
				/// _efc_.
				/// </summary>
				public class Quantity12Unit : ParameterUnit
				{
					public Quantity12Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitRotSpeed(unit_str);
					}

					public FTUnitRotSpeed Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitRotSpeed._efd_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitRotSpeed(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitRotSpeedList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitRotSpeedStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitCurrent; the base IsMetric applies and no unit-system branch names
				/// it. GetParameterUnit tests the percent check before this one.
				/// </summary>
				public class Quantity13Unit : ParameterUnit
				{
					public Quantity13Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitCurrent(unit_str);
					}

					public Quantity13Unit(FTUnitCurrent unit)
					{
						Current = unit;
					}
					public FTUnitCurrent Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitCurrent(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitCurrentList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitCurrentStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVoltage, with an extra constructor that takes the enum directly; it
				/// is not touched by unit-system switching.
				/// </summary>
				public class Quantity14Unit : ParameterUnit
				{
					public Quantity14Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVoltage(unit_str);
					}

					public Quantity14Unit(FTUnitVoltage unit)
					{
						Current = unit;
					}
					public FTUnitVoltage Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitVoltage(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitVoltageList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitVoltageStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitResistance, with string and enum constructors; it is not touched by
				/// unit-system switching.
				/// </summary>
				public class Quantity15Unit : ParameterUnit
				{
					public Quantity15Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitResistance(unit_str);
					}

					public Quantity15Unit(FTUnitResistance unit)
					{
						Current = unit;
					}
					public FTUnitResistance Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitResistance(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitResistanceList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitResistanceStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitCapacity; the _e10b_ initializer is replaced by the constructor's
				/// lookup of unit_str.
				/// </summary>
				public class Quantity16Unit : ParameterUnit
				{
					public Quantity16Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitCapacity(unit_str);
					}
					public FTUnitCapacity Current = FTUnitCapacity._e10b_;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitCapacity(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitCapacityList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitCapacityStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitInductivity, with a single string constructor and no IsMetric
				/// override.
				/// </summary>
				public class Quantity17Unit : ParameterUnit
				{
					public Quantity17Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitInductivity(unit_str);
					}
					public FTUnitInductivity Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitInductivity(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitInductivityList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitInductivityStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitFrequency; it is constructed only from a unit string and is not
				/// touched by unit-system switching.
				/// </summary>
				public class Quantity18Unit : ParameterUnit
				{
					public Quantity18Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitFrequency(unit_str);
					}
					public FTUnitFrequency Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitFrequency(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitFrequencyList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitFrequencyStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitTorque; _e11e_ and _e11f_ are non-metric. Switching targets _e11c_
				/// for metric and _e11f_ for imperial. GetParameterUnit tests it only after the
				/// temperature check.
				/// </summary>
				public class Quantity19Unit : ParameterUnit
				{
					public Quantity19Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTorque(unit_str);
					}
					public FTUnitTorque Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitTorque._e11f_ && Current != FTUnitTorque._e11e_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTorque(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitTorqueList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitTorqueStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitPower, constructed from a string or an enum value; it keeps whatever
				/// unit it was given.
				/// </summary>
				public class Quantity20Unit : ParameterUnit
				{
					public Quantity20Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPower(unit_str);
					}

					public Quantity20Unit(FTUnitPower unit)
					{
						Current = unit;
					}
					public FTUnitPower Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPower(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitPowerList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitPowerStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitApparentElectricPower, constructed from a string or an enum value.
				/// </summary>
				public class Quantity21Unit : ParameterUnit
				{
					public Quantity21Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitApparentElectricPower(unit_str);
					}

					public Quantity21Unit(FTUnitApparentElectricPower unit)
					{
						Current = unit;
					}
					public FTUnitApparentElectricPower Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitApparentElectricPower(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitApparentElectricPowerList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitApparentElectricPowerStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitReactiveElectricPower; the _e116_ initializer is overwritten by
				/// either constructor.
				/// </summary>
				public class Quantity22Unit : ParameterUnit
				{
					public Quantity22Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitReactiveElectricPower(unit_str);
					}

					public Quantity22Unit(FTUnitReactiveElectricPower unit)
					{
						Current = unit;
					}
					public FTUnitReactiveElectricPower Current = FTUnitReactiveElectricPower._e116_;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitReactiveElectricPower(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitReactiveElectricPowerList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitReactiveElectricPowerStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitTemp; the _e11a_ initializer is overwritten by the constructor, and
				/// neither unit-system method changes it.
				/// </summary>
				public class Quantity23Unit : ParameterUnit
				{
					public Quantity23Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTemp(unit_str);
					}
					public FTUnitTemp Current = FTUnitTemp._e11a_;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitTemp(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitTempList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitTempStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitDensity; it has no IsMetric override and no unit-system branch.
				/// </summary>
				public class Quantity24Unit : ParameterUnit
				{
					public Quantity24Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitDensity(unit_str);
					}
					public FTUnitDensity Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitDensity(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitDensityList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitDensityStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitViscosityDyn; the _e126_ initializer is overwritten by the
				/// constructor.
				/// </summary>
				public class Quantity25Unit : ParameterUnit
				{
					public Quantity25Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscosityDyn(unit_str);
					}
					public FTUnitViscosityDyn Current = FTUnitViscosityDyn._e126_;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscosityDyn(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitViscosityDynList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitViscosityDynStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitSpecSpeed; the _e128_ initializer is overwritten by the constructor.
				/// </summary>
				public class Quantity26Unit : ParameterUnit
				{
					public Quantity26Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitSpecSpeed(unit_str);
					}
					public FTUnitSpecSpeed Current = FTUnitSpecSpeed._e128_;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitSpecSpeed(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitSpecSpeedList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitSpecSpeedStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVISC_FRIC; _e12b_ and _e12d_ are non-metric. Both unit-system
				/// methods always reset it: metric picks _e12c_ for UnitSystemMetricBar and _e12a_
				/// otherwise, and imperial picks _e12d_ for UnitSystemImperialUS and _e12b_
				/// otherwise.
				/// </summary>
				public class Quantity27Unit : ParameterUnit
				{
					public Quantity27Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscFric(unit_str);
					}
					public FTUnitVISC_FRIC Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVISC_FRIC._e12b_ && Current != FTUnitVISC_FRIC._e12d_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscFric(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitViscFricList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitViscFricStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVISC_VISC; _e12f_ and _e130_ are non-metric. The metric target is
				/// _e12e_ and the imperial target is _e130_.
				/// </summary>
				public class Quantity28Unit : ParameterUnit
				{
					public Quantity28Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscVisc(unit_str);
					}
					public FTUnitVISC_VISC Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVISC_VISC._e12f_ && Current != FTUnitVISC_VISC._e130_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscVisc(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitViscViscList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitViscViscStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVISC_FLOW; _e132_ and _e133_ are non-metric. ApplyMetricUnits sets
				/// _e131_ from a non-metric unit, and ApplyImperialUnits always resets it to _e132_
				/// for UnitSystemImperialUS and to _e133_ otherwise.
				/// </summary>
				public class Quantity29Unit : ParameterUnit
				{
					public Quantity29Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscFlow(unit_str);
					}
					public FTUnitVISC_FLOW Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVISC_FLOW._e133_ && Current != FTUnitVISC_FLOW._e132_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscFlow(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitViscFlowList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitViscFlowStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitVISC_TORS; _e136_ and _e137_ are non-metric, and the switch targets
				/// are _e134_ and _e136_.
				/// </summary>
				public class Quantity30Unit : ParameterUnit
				{
					public Quantity30Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscTors(unit_str);
					}
					public FTUnitVISC_TORS Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitVISC_TORS._e137_ && Current != FTUnitVISC_TORS._e136_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitViscTors(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitViscTorsList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitViscTorsStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitInertia; only _e139_ is non-metric, and the switch targets are
				/// _e138_ and _e139_.
				/// </summary>
				public class Quantity31Unit : ParameterUnit
				{
					public Quantity31Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitInertia(unit_str);
					}
					public FTUnitInertia Current;

					public override bool IsMetric
					{
						get
						{
							return Current != FTUnitInertia._e139_;
						}
					}

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitInertia(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitInertiaList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitInertiaStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitAcceleration2, a family separate from Quantity07Unit, with the base
				/// IsMetric.
				/// </summary>
				public class Quantity32Unit : ParameterUnit
				{
					public Quantity32Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAcceleration2(unit_str);
					}
					public FTUnitAcceleration2 Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitAcceleration2(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitAcceleration2List();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitAcceleration2Str(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitPerc; GetParameterUnit tests its check right after rotational speed
				/// and before Quantity13Unit.
				/// </summary>
				public class Quantity33Unit : ParameterUnit
				{
					public Quantity33Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPerc(unit_str);
					}
					public FTUnitPerc Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitPerc(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitPercList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitPercStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitConductivity; it is not touched by unit-system switching.
				/// </summary>
				public class Quantity34Unit : ParameterUnit
				{
					public Quantity34Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitConductivity(unit_str);
					}
					public FTUnitConductivity Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitConductivity(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitConductivityList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitConductivityStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitSlewRate; it is not touched by unit-system switching.
				/// </summary>
				public class Quantity35Unit : ParameterUnit
				{
					public Quantity35Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitSlewRate(unit_str);
					}
					public FTUnitSlewRate Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitSlewRate(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitSlewRateList();
					}
					public override string GetUnitString()
					{
						return FTConvert.GetUnitSlewRateStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Wraps FTUnitElectricEnergy; its check is the last one GetParameterUnit tries.
				/// </summary>
				public class Quantity36Unit : ParameterUnit
				{
					public Quantity36Unit(string unit_str)
					{
						Current = FTConvert.GetFTUnitElectricEnergy(unit_str);
					}
					public FTUnitElectricEnergy Current;

					public override void SetUnit(string unit_str)
					{
						Current = FTConvert.GetFTUnitElectricEnergy(unit_str);
					}

					public override string[] GetUnitStrings()
					{
						return FTConvert.GetUnitElectricEnergyList();
					}

					public override string GetUnitString()
					{
						return FTConvert.GetUnitElectricEnergyStr(Current);
					}

					public override double GetUnitValue(double val, string unit_str)
					{
						return FTConvert.Value2Value(val, Current, unit_str);
					}
				}

				/// <summary>
				/// Picks the first unit family whose FTConvert check accepts unit_str, testing in
				/// the fixed order below. If a string passed more than one check, the earlier
				/// family would win, so moving a check can change which subclass a parameter gets.
				/// A string that no check accepts yields a base ParameterUnit, which converts
				/// nothing and reports a null unit string.
				/// </summary>
				public static ParameterUnit GetParameterUnit(string unit_str)
				{
					if (FTConvert.UnitLengthCheck(unit_str))
					{
						return new LengthUnit(unit_str);
					}
					if (FTConvert.UnitTimeCheck(unit_str))
					{
						return new Quantity02Unit(unit_str);
					}
					if (FTConvert.UnitAngleCheck(unit_str))
					{
						return new Quantity03Unit(unit_str);
					}
					if (FTConvert.UnitAreaCheck(unit_str))
					{
						return new Quantity04Unit(unit_str);
					}
					if (FTConvert.UnitVolumeCheck(unit_str))
					{
						return new Quantity05Unit(unit_str);
					}
					if (FTConvert.UnitVelocityCheck(unit_str))
					{
						return new Quantity06Unit(unit_str);
					}
					if (FTConvert.UnitAccelerationCheck(unit_str))
					{
						return new Quantity07Unit(unit_str);
					}
					if (FTConvert.UnitForceCheck(unit_str))
					{
						return new Quantity08Unit(unit_str);
					}
					if (FTConvert.UnitMassCheck(unit_str))
					{
						return new Quantity09Unit(unit_str);
					}
					if (FTConvert.UnitPressCheck(unit_str))
					{
						return new PressureUnit(unit_str);
					}
					if (FTConvert.UnitFlowCheck(unit_str))
					{
						return new VolumeFlowUnit(unit_str);
					}
					if (FTConvert.UnitRotSpeedCheck(unit_str))
					{
						return new Quantity12Unit(unit_str);
					}
					if (FTConvert.UnitPercCheck(unit_str))
					{
						return new Quantity33Unit(unit_str);
					}
					if (FTConvert.UnitCurrentCheck(unit_str))
					{
						return new Quantity13Unit(unit_str);
					}
					if (FTConvert.UnitVoltageCheck(unit_str))
					{
						return new Quantity14Unit(unit_str);
					}
					if (FTConvert.UnitResistanceCheck(unit_str))
					{
						return new Quantity15Unit(unit_str);
					}
					if (FTConvert.UnitCapacityCheck(unit_str))
					{
						return new Quantity16Unit(unit_str);
					}
					if (FTConvert.UnitInductivityCheck(unit_str))
					{
						return new Quantity17Unit(unit_str);
					}
					if (FTConvert.UnitFrequencyCheck(unit_str))
					{
						return new Quantity18Unit(unit_str);
					}
					if (FTConvert.UnitPowerCheck(unit_str))
					{
						return new Quantity20Unit(unit_str);
					}
					if (FTConvert.UnitApparentElectricPowerCheck(unit_str))
					{
						return new Quantity21Unit(unit_str);
					}
					if (FTConvert.UnitReactiveElectricPowerCheck(unit_str))
					{
						return new Quantity22Unit(unit_str);
					}
					if (FTConvert.UnitTempCheck(unit_str))
					{
						return new Quantity23Unit(unit_str);
					}
					if (FTConvert.UnitTorqueCheck(unit_str))
					{
						return new Quantity19Unit(unit_str);
					}
					if (FTConvert.UnitDensityCheck(unit_str))
					{
						return new Quantity24Unit(unit_str);
					}
					if (FTConvert.UnitViscosityDynCheck(unit_str))
					{
						return new Quantity25Unit(unit_str);
					}
					if (FTConvert.UnitSpecSpeedCheck(unit_str))
					{
						return new Quantity26Unit(unit_str);
					}
					if (FTConvert.UnitViscFricCheck(unit_str))
					{
						return new Quantity27Unit(unit_str);
					}
					if (FTConvert.UnitViscViscCheck(unit_str))
					{
						return new Quantity28Unit(unit_str);
					}
					if (FTConvert.UnitViscFlowCheck(unit_str))
					{
						return new Quantity29Unit(unit_str);
					}
					if (FTConvert.UnitViscTorsCheck(unit_str))
					{
						return new Quantity30Unit(unit_str);
					}
					if (FTConvert.UnitInertiaCheck(unit_str))
					{
						return new Quantity31Unit(unit_str);
					}
					if (FTConvert.UnitAcceleration2Check(unit_str))
					{
						return new Quantity32Unit(unit_str);
					}
					if (FTConvert.UnitConductivityCheck(unit_str))
					{
						return new Quantity34Unit(unit_str);
					}
					if (FTConvert.UnitSlewRateCheck(unit_str))
					{
						return new Quantity35Unit(unit_str);
					}
					if (FTConvert.UnitElectricEnergyCheck(unit_str))
					{
						return new Quantity36Unit(unit_str);
					}
					return new ParameterUnit();
				}

				/// <summary>
				/// Converts val from this unit into the other unit's current unit string; a base
				/// ParameterUnit returns val unchanged whatever the target. FTParameterReal uses it
				/// as unit.Convert(x, mo_unit) on input and mo_unit.Convert(x, unit) on output.
				/// </summary>
				public virtual double Convert(double val, ParameterUnit unit)
				{
					return GetUnitValue(val, unit.GetUnitString());
				}

				/// <summary>
				/// Identity conversion for a unit that belongs to no family; every subclass
				/// overrides it with FTConvert.Value2Value.
				/// </summary>
				public virtual double GetUnitValue(double val, string unit_str)
				{
					return val;
				}

				/// <summary>
				/// Families without an override count as metric.
				/// </summary>
				public virtual bool IsMetric
				{
					get
					{
						return true;
					}
				}

				/// <summary>
				/// Returns GetUnitString with five exact strings rewritten for display, each using
				/// a fixed two-byte UTF-16 sequence. The "k" or "M" prefix of "kOhm" and "MOhm" is
				/// kept, as is the "F" or "H" of "uF" and "uH". Any other string, including null,
				/// is returned as it is.
				/// </summary>
				public string GetDisplayUnitString()
				{
					string text = GetUnitString();
					try
					{
						if (text == "Ohm")
						{
							text = Encoding.Unicode.GetString(new byte[]
							{
								38,
								33
							});
						}
						else if (text == "kOhm")
						{
							text = "k" + Encoding.Unicode.GetString(new byte[]
							{
								38,
								33
							});
						}
						else if (text == "MOhm")
						{
							text = "M" + Encoding.Unicode.GetString(new byte[]
							{
								38,
								33
							});
						}
						else if (text == "uF")
						{
							text = Encoding.Unicode.GetString(new byte[]
							{
								188,
								3
							}) + "F";
						}
						else if (text == "uH")
						{
							text = Encoding.Unicode.GetString(new byte[]
							{
								188,
								3
							}) + "H";
						}
					}
					catch
					{
					}
					return text;
				}

				public virtual void SetUnit(string unit_str)
				{
				}

				public virtual string[] GetUnitStrings()
				{
					return null;
				}

				/// <summary>
				/// The base ignores pneu_units; only VolumeFlowUnit overrides this overload.
				/// </summary>
				public virtual string[] GetUnitStrings(bool pneu_units)
				{
					return GetUnitStrings();
				}

				public virtual string GetUnitString()
				{
					return null;
				}

				/// <summary>
				/// A shallow copy is enough, because each subclass holds only an enum value, so
				/// SetUnit on the copy does not change the original.
				/// </summary>
				public ParameterUnit Clone()
				{
					return (ParameterUnit)MemberwiseClone();
				}
			}

			public abstract partial class FTParameter
			{
				public partial class OpcBinding
				{
					public OpcBinding()
					{
					}

					/// <summary>
					/// Fills every field from the arguments; the parameterless constructor keeps
					/// factor 1.0, offset 0 and active true.
					/// </summary>
					public OpcBinding(string _opc_server_name, string _opc_server_url, string _opc_var, double _factor, double _offset, bool _active)
					{
						server_name = _opc_server_name;
						server_url = _opc_server_url;
						variable = _opc_var;
						factor = _factor;
						offset = _offset;
						active = _active;
					}

					public string server_name;

					public string server_url;

					public string variable;

					public double factor = 1.0;

					public double offset;

					public bool active = true;

					/// <summary>
					/// Shallow copy; all fields are strings or value types, so changing a field of
					/// the copy does not affect the original.
					/// </summary>
					public OpcBinding Clone()
					{
						return (OpcBinding)MemberwiseClone();
					}
				}

				public partial class ControllerBinding
				{
					public ControllerBinding Clone()
					{
						return (ControllerBinding)MemberwiseClone();
					}

					public string Device;

					public string Channel;

					public int Index;

					public int ControllerDeadZone = 5;

					public string Label;

					/// <summary>
					/// NaN marks a limit that has not been set. FTParameter.ControllerMin and
					/// ControllerMax return NaN when no binding exists and skip creating one for a
					/// NaN value.
					/// </summary>
					public double Minimum = double.NaN;

					public double Maximum = double.NaN;
				}

				/// <summary>
				/// Holds a parameter's recorded (time, value) samples. Recent ones stay in the
				/// managed list values, and older ones are packed into an IntervalStore per time
				/// slot of 1/IntervalsPerSecond seconds. Instances are shared between a parameter
				/// and its clones and counted through RefCount.
				/// </summary>
				public class ValueRecorder : IEnumerable, IDisposable
				{
					/// <summary>
					/// Clears the samples and releases all unmanaged store memory; the finalizer
					/// calls it too. A repeated call finds empty block lists and a zero index and
					/// frees nothing more.
					/// </summary>
					public void Dispose()
					{
						if (values != null)
						{
							values.Clear();
						}
						if (store != null)
						{
							store.Free();
						}
					}

					~ValueRecorder()
					{
						Dispose();
					}

					/// <summary>
					/// Slots are 1/intervals_per_second seconds long, so 10 gives 0.1 s slots.
					/// </summary>
					public ValueRecorder(int intervals_per_second)
					{
						IntervalsPerSecond = intervals_per_second;
					}

					public void SetRange(int min_tenth, int max_tenth)
					{
					}

					public void Compact()
					{
					}

					/// <summary>
					/// Indexes only the samples still in values; samples already moved into store
					/// are not reachable through Value, t, v or Count.
					/// </summary>
					public Sample Value(int index)
					{
						return values[index];
					}

					public double t(int index)
					{
						return values[index].t;
					}

					public double v(int index)
					{
						return values[index].v;
					}

					public int Count
					{
						get
						{
							return values.Count;
						}
					}

					/// <summary>
					/// Number of parameter references. The Recorder setter and FTParameter.Clone
					/// increment it, and the FTParameter finalizer decrements it and disposes the
					/// recorder when it drops below 1.
					/// </summary>
					public int RefCount;

					public int IntervalsPerSecond = 10;

					public double scale = 1.0;

					public IntervalStore store = new IntervalStore();

					/// <summary>
					/// Scratch list rebuilt for each slot that Add flushes: it is cleared, filled
					/// with that slot's samples, then passed to CheckInterpolation or stored raw.
					/// </summary>
					public List<PointD> pending_points;

					/// <summary>
					/// Time of the last sample passed to Add, Set or SetTime.
					/// </summary>
					public double time;

					public double marker = -1.0;

					public bool paused;

					public double start_time;

					/// <summary>
					/// Samples not yet packed, in insertion order; Add removes them from the front
					/// as their slots are flushed.
					/// </summary>
					public List<Sample> values = new List<Sample>();

					/// <summary>
					/// Returns the coefficients c0..cn, lowest power first, of the polynomial
					/// through all points, or null when two x values closer than 1e-10 would divide
					/// by almost zero. The first loops build Newton divided differences in place,
					/// and the second expands the Newton form into powers of x. Example: (0,1),
					/// (1,3) and (2,7) give differences 1, 2, 1 and coefficients 1, 1, 1, that is 1
					/// + x + x squared.
					/// </summary>
					private double[] ComputePolynomial(PointD[] points)
					{
						int num = points.Length - 1;
						double[] array = new double[num + 1];
						for (int i = 0; i <= num; i++)
						{
							array[i] = points[i].Y;
						}
						for (int i = 1; i <= num; i++)
						{
							for (int j = num; j >= i; j--)
							{
								// Spacing of the x values i positions apart, checked before it is
								// used as a divisor.
								double num2 = points[j].X - points[j - i].X;
								if (Math.Abs(num2) < 1E-10)
								{
									return null;
								}
								array[j] = (array[j] - array[j - 1]) / num2;
							}
						}
						double[] array2 = new double[num + 1];
						for (int i = 0; i <= num; i++)
						{
							array2[i] = array[i];
						}
						// Expands the Newton form: each pass folds one node's x value into the
						// lower coefficients, as in multiplying out the product of (x - x_k)
						// terms.
						for (int i = 0; i <= num - 1; i++)
						{
							for (int j = num - 1; j >= i; j--)
							{
								array2[j] -= points[j - i].X * array2[j + 1];
							}
						}
						return array2;
					}

					/// <summary>
					/// Sums coeff[i] times x to the power i, keeping a running power of x; with
					/// coefficients 1, 1, 1 and x = 2 it returns 1 + 2 + 4 = 7.
					/// </summary>
					private static double EvaluatePolynomial(double x, double[] coeff)
					{
						double num = coeff[0];
						double num2 = x;
						for (int i = 1; i < coeff.Length; i++)
						{
							num += num2 * coeff[i];
							num2 *= x;
						}
						return num;
					}

					/// <summary>
					/// Same sum, but the coefficients begin at index 2, because a polynomial
					/// SubInterval's data holds its encoded start and end in slots 0 and 1. x must
					/// be the slot-local coordinate used when the fit was made.
					/// </summary>
					public static double EvaluateSegment(double x, double[] coeff)
					{
						double num = coeff[2];
						double num2 = x;
						for (int i = 3; i < coeff.Length; i++)
						{
							num += num2 * coeff[i];
							num2 *= x;
						}
						return num;
					}

					/// <summary>
					/// Reads the same layout straight from unmanaged SubInterval data; len is the
					/// full data length including the two header slots, so 5 coefficients mean len
					/// 7.
					/// </summary>
					public unsafe static double EvaluateSegment(double x, IntPtr coeff_ptr, int len)
					{
						double* ptr = (double*)coeff_ptr.ToPointer();
						double num = ptr[2];
						double num2 = x;
						for (int i = 3; i < len; i++)
						{
							num += num2 * ptr[i];
							num2 *= x;
						}
						return num;
					}

					/// <summary>
					/// Tries to cover points[l..r] with one polynomial of degree deg and returns
					/// the sub-intervals that represent them. With no more than deg+1 points, the
					/// points are stored raw. Otherwise the fit passes through the first, the last
					/// and deg-1 evenly spaced points. When it misses any sample, degree 6 is tried
					/// for more than 7 points, then each half is fitted at degree 4 recursively. A
					/// failed degree-6 attempt returns null so its caller goes on to split, and
					/// exceptions also give null.
					/// </summary>
					private List<Interval.SubInterval> CheckInterpolation(List<PointD> points, int l, int r, int deg)
					{
						try
						{
							int num = r - l + 1;
							if (num > deg + 1)
							{
								PointD[] array = new PointD[deg + 1];
								// Start time of the slot being flushed. Times map to x = (t -
								// start) * IntervalsPerSecond, so a whole slot spans x from 0 to
								// 1: at 10 slots per second with IntervalCount 37 the start is 3.7
								// s, and t = 3.75 maps to 0.5.
								double num2 = (double)store.IntervalCount / (double)IntervalsPerSecond;
								array[0] = new PointD((points[l].X - num2) * (double)IntervalsPerSecond, points[l].Y);
								for (int i = 1; i < deg; i++)
								{
									// Evenly spaced fit nodes by integer division: for l = 0, r =
									// 19 (20 points) and degree 4, the nodes are indices 0, 5, 10,
									// 15 and 19.
									PointD pointD = points[l + num * i / deg];
									array[i] = new PointD((pointD.X - num2) * (double)IntervalsPerSecond, pointD.Y);
								}
								array[deg] = new PointD((points[r].X - num2) * (double)IntervalsPerSecond, points[r].Y);
								double[] coeff = ComputePolynomial(array);
								bool flag = coeff != null;
								if (flag)
								{
									for (int i = l; i <= r; i++)
									{
										double num3 = EvaluatePolynomial((points[i].X - num2) * (double)IntervalsPerSecond, coeff) - points[i].Y;
										// The tolerance is 1e-5 absolute, tightened to 1e-7 for
										// samples whose magnitude is below 1e-4, so small values
										// must be matched more closely.
										double value = 1E-05;
										if (Math.Abs(points[i].Y) < value * 10.0)
										{
											value /= 100.0;
										}
										if (Math.Abs(num3) > value)
										{
											flag = false;
											break;
										}
										// Where two samples lie more than 0.001 slot apart, the
										// curve is also probed at twelve steps across the gap. Any
										// departure of more than 1e-5 from the later sample's
										// value there rejects the fit.
										if (i > l && points[i].X - points[i - 1].X > 0.001 / (double)IntervalsPerSecond)
										{
											double num4 = (points[i].X - points[i - 1].X) / 12.0;
											for (double num5 = points[i - 1].X; num5 < points[i].X; num5 += num4)
											{
												if (Math.Abs(EvaluatePolynomial((num5 - num2) * (double)IntervalsPerSecond, coeff) - points[i].Y) > 1E-05)
												{
													flag = false;
													break;
												}
											}
											if (!flag)
											{
												break;
											}
										}
									}
								}
								if (flag)
								{
									// Accepted fit: one polynomial sub-interval from the first to
									// the last sample time, with its data allocated in the store's
									// double blocks.
									return new List<Interval.SubInterval>
									{
										new Interval.SubInterval(coeff, points[l].X, points[r].X, store.AllocFloats)
									};
								}
								if (deg < 6)
								{
									// Example of the fallback chain: 20 points that fail a
									// degree-4 fit try degree 6. If that also fails, indices 0..9
									// and 10..19 are each fitted at degree 4, and halves of 5
									// points end up stored raw if needed.
									if (num > 7)
									{
										List<Interval.SubInterval> list = CheckInterpolation(points, l, r, 6);
										if (list != null)
										{
											return list;
										}
									}
									List<Interval.SubInterval> list2 = CheckInterpolation(points, l, l + num / 2 - 1, 4);
									List<Interval.SubInterval> collection = CheckInterpolation(points, l + num / 2, r, 4);
									list2.AddRange(collection);
									return list2;
								}
								return null;
							}
							else
							{
								List<Interval.SubInterval> list = new List<Interval.SubInterval>();
								// Raw storage: the points' x and y values are copied as
								// interleaved pairs.
								list.Add(new Interval.SubInterval(points, l, r, store.AllocFloats));
								return list;
							}
						}
						catch
						{
						}
						return null;
					}

					/// <summary>
					/// Appends a sample after first packing every slot that lies behind the newest
					/// stored sample, once the new time is at least two slots past IntervalCount.
					/// Example at 10 slots per second, with IntervalCount 0 and samples at
					/// 0.00..0.24: Add(0.25) flushes slot 0 (t below 0.1) and slot 1, leaving the
					/// samples from 0.20 on in values. min_value and max_value always widen to
					/// include val.
					/// </summary>
					public void Add(double t, double val)
					{
						try
						{
							if (val < min_value)
							{
								min_value = val;
							}
							if (val > max_value)
							{
								max_value = val;
							}
							time = t;
							if ((int)(t * (double)IntervalsPerSecond) - 1 > store.IntervalCount)
							{
								while (values.Count > 0 && (int)(values[values.Count - 1].t * (double)IntervalsPerSecond) > store.IntervalCount)
								{
									// Fills empty slots: while the oldest sample lies at least one
									// whole slot beyond the next slot number, a one-point slot is
									// added that carries that sample's value at the slot's start
									// time. Example at 10 per second: with IntervalCount 5 and the
									// oldest sample at 0.83 s, slots 5, 6 and 7 are added, and the
									// sample then belongs to slot 8.
									while ((int)(values[0].t * (double)IntervalsPerSecond) - 1 >= store.IntervalCount)
									{
										List<PointD> points = new List<PointD>(1)
										{
											new PointD((double)store.IntervalCount / (double)IntervalsPerSecond, values[0].v)
										};
										store.AddInterval(points, values[0].v, values[0].v);
									}
									if (values.Count > 0 && (int)(values[values.Count - 1].t * (double)IntervalsPerSecond) > store.IntervalCount)
									{
										// Collects the samples of slot IntervalCount, tracking
										// their minimum and maximum for the Interval's y range,
										// and stops at the first sample of a later slot.
										pending_points.Clear();
										double num = double.MaxValue;
										double num2 = double.MinValue;
										for (int i = 0; i < values.Count; i++)
										{
											if ((int)(values[i].t * (double)IntervalsPerSecond) > store.IntervalCount)
											{
												if (i <= 0)
												{
													break;
												}
												// Drops the collected samples from values before
												// storing them, so each sample is packed exactly
												// once.
												values.RemoveRange(0, i);
												List<Interval.SubInterval> list = CheckInterpolation(pending_points, 0, pending_points.Count - 1, 4);
												if (list != null && list.Count > 0)
												{
													// Fitted sub-intervals are stored with exact false;
													// when fitting yields nothing, the next call stores
													// the raw points instead.
													store.AddInterval(list, num, num2, false);
													break;
												}
												store.AddInterval(pending_points, num, num2);
												break;
											}
											double num3 = values[i].v;
											if (num3 < num)
											{
												num = num3;
											}
											if (num3 > num2)
											{
												num2 = num3;
											}
											pending_points.Add(new PointD(values[i].t, num3));
										}
									}
								}
							}
							try
							{
								values.Add(new Sample(t, val));
							}
							catch (Exception ex)
							{
								// On running out of memory with more than 100,000 samples, every
								// second sample is kept (indices 0, 2, 4 and so on), halving the
								// raw list; 200,001 samples become 100,000.
								if (ex is OutOfMemoryException && values.Count > 100000.0)
								{
									Sample[] array = new Sample[values.Count / 2];
									for (int j = 0; j < array.Length; j++)
									{
										array[j] = values[j * 2];
									}
									values.Clear();
									values.AddRange(array);
								}
							}
						}
						catch
						{
						}
					}

					/// <summary>
					/// Overwrites a raw sample in place and widens min_value and max_value. Store
					/// contents are not changed, and an index outside values throws.
					/// </summary>
					public void Set(int index, double t, double val)
					{
						if (val < min_value)
						{
							min_value = val;
						}
						if (val > max_value)
						{
							max_value = val;
						}
						time = t;
						values[index] = new Sample(t, val);
					}

					/// <summary>
					/// Moves a raw sample in time while keeping its value; TryRecord uses it to
					/// stretch a flat run instead of adding samples.
					/// </summary>
					public void SetTime(int index, double t)
					{
						time = t;
						values[index] = new Sample(t, values[index].v);
					}

					/// <summary>
					/// Replaces only the value of a raw sample, keeping its time.
					/// </summary>
					public void SetValue(int index, double val)
					{
						if (val < min_value)
						{
							min_value = val;
						}
						else if (val > max_value)
						{
							max_value = val;
						}
						values[index] = new Sample(values[index].t, val);
					}

					/// <summary>
					/// Yields the raw Sample structs in values only.
					/// </summary>
					IEnumerator IEnumerable.GetEnumerator()
					{
						if (values != null)
						{
							foreach (Sample sample in values)
							{
								yield return sample;
							}
						}
						yield break;
					}

					/// <summary>
					/// Start at the opposite extremes, so the first sample given to Add or Set
					/// becomes both the minimum and the maximum.
					/// </summary>
					public double min_value = double.MaxValue;

					public double max_value = double.MinValue;

					public double view_min = double.MaxValue;

					public double view_max = double.MinValue;

					/// <summary>
					/// Unmanaged storage for packed slots. Three bump allocators hand out Interval
					/// structs, SubInterval structs and doubles from blocks of BlockSize elements,
					/// and index holds one pointer per slot, in order. Memory is never returned
					/// piece by piece; Free releases every block at once.
					/// </summary>
					public class IntervalStore
					{
						/// <summary>
						/// Returns the next Interval position in the current block. A new block of
						/// BlockSize Intervals is allocated when the used count plus one would
						/// reach 31992, and earlier blocks stay in interval_blocks for Free.
						/// </summary>
						public unsafe IntPtr AllocInterval()
						{
							if (interval_block == IntPtr.Zero || interval_used + 1 >= 31992)
							{
								int num = Marshal.SizeOf(typeof(Interval));
								interval_block = Marshal.AllocHGlobal(BlockSize * num);
								interval_blocks.Add(interval_block);
								interval_used = 0;
							}
							IntPtr result = new IntPtr((void*)((Interval*)interval_block.ToPointer() + interval_used));
							interval_used++;
							return result;
						}

						/// <summary>
						/// Returns count contiguous SubInterval positions. A request larger than
						/// BlockSize gets its own block of twice that count, so 40,000 gives an
						/// 80,000-element block. Unused tails of earlier blocks are not reused.
						/// </summary>
						public unsafe IntPtr AllocSubIntervals(int count)
						{
							if (sub_block == IntPtr.Zero || sub_used + count >= 31992)
							{
								int num = BlockSize;
								if (count > BlockSize)
								{
									num = 2 * count;
								}
								int num2 = Marshal.SizeOf(typeof(Interval.SubInterval));
								sub_block = Marshal.AllocHGlobal(num * num2);
								sub_blocks.Add(sub_block);
								sub_used = 0;
							}
							IntPtr result = new IntPtr((void*)((Interval.SubInterval*)sub_block.ToPointer() + sub_used));
							sub_used += count;
							return result;
						}

						/// <summary>
						/// Counts float blocks at BlockSize each plus sub-interval blocks at an
						/// eighth of BlockSize each, without regard to oversized blocks; two float
						/// blocks and one sub block give 64,000 + 4,000 = 68,000.
						/// </summary>
						public int AllocatedSize
						{
							get
							{
								return ((float_blocks == null) ? 0 : (float_blocks.Count * BlockSize)) + ((sub_blocks == null) ? 0 : (sub_blocks.Count * BlockSize / 8));
							}
						}

						/// <summary>
						/// Same bump scheme for doubles; float_blocks is created on first use,
						/// which is why Free checks it for null.
						/// </summary>
						public unsafe IntPtr AllocFloats(int count)
						{
							if (float_block == IntPtr.Zero || float_used + count >= 31992)
							{
								int num = BlockSize;
								if (count > BlockSize)
								{
									num = 2 * count;
								}
								if (float_blocks == null)
								{
									float_blocks = new List<IntPtr>();
								}
								float_block = Marshal.AllocHGlobal(num * sizeof(double));
								float_blocks.Add(float_block);
								float_used = 0;
							}
							IntPtr result = new IntPtr((void*)((double*)float_block.ToPointer() + float_used));
							float_used += count;
							return result;
						}

						/// <summary>
						/// Grows the pointer index before it fills. When IntervalCount reaches
						/// index_capacity minus the pointer size minus 8, a larger block with
						/// IndexGrowth more entries is allocated, the old pointers are copied and
						/// the old block is freed. With 8-byte pointers and capacity 10,000, this
						/// happens at 9,984 slots and gives 20,000.
						/// </summary>
						public void EnsureIndexCapacity()
						{
							int num = Marshal.SizeOf(typeof(IntPtr));
							if (IntervalCount >= index_capacity - num - 8)
							{
								IntPtr intPtr = Marshal.AllocHGlobal((index_capacity + IndexGrowth) * num);
								GalriVia.OS.Win32Interop.CopyMemory(intPtr, index, (uint)(index_capacity * num));
								Marshal.FreeHGlobal(index);
								index = intPtr;
								index_capacity += IndexGrowth;
							}
						}

						/// <summary>
						/// Stores one slot made of the given sub-intervals. The Interval header
						/// gets the y range and the exact flag, the SubInterval structs are copied
						/// into contiguous memory, and the Interval's address goes into index at
						/// position IntervalCount before that count is incremented.
						/// </summary>
						public unsafe void AddInterval(List<Interval.SubInterval> si_list, double y_min, double y_max, bool exact)
						{
							IntPtr intPtr = AllocInterval();
							Interval* ptr = (Interval*)intPtr.ToPointer();
							ptr->y_min = y_min;
							ptr->y_max = y_max;
							ptr->Exact = exact;
							if (si_list.Count > 0)
							{
								ptr->SetSubIntervals(si_list, new Interval.get_SubInterval_mem_delegate(AllocSubIntervals));
							}
							EnsureIndexCapacity();
							IntPtr destination = new IntPtr((void*)((IntPtr*)index.ToPointer() + IntervalCount));
							Marshal.Copy(new IntPtr[]
							{
								intPtr
							}, 0, destination, 1);
							IntervalCount++;
						}

						/// <summary>
						/// Stores one slot as a single raw sub-interval. The points are copied as
						/// x, y pairs into double blocks, so Length is twice the point count; an
						/// empty list leaves Data as IntPtr.Zero with Length 0.
						/// </summary>
						public unsafe void AddInterval(List<PointD> points, double y_min, double y_max)
						{
							IntPtr intPtr = IntPtr.Zero;
							int num = points.Count * 2;
							if (num > 0)
							{
								intPtr = AllocFloats(num);
								double* ptr = (double*)intPtr.ToPointer();
								for (int i = 0; i < points.Count; i++)
								{
									ptr[2 * i] = points[i].X;
									ptr[2 * i + 1] = points[i].Y;
								}
							}
							IntPtr intPtr2 = AllocSubIntervals(1);
							Interval.SubInterval* ptr2 = (Interval.SubInterval*)intPtr2.ToPointer();
							ptr2->Data = intPtr;
							ptr2->Length = num;
							IntPtr intPtr3 = AllocInterval();
							Interval* ptr3 = (Interval*)intPtr3.ToPointer();
							ptr3->SubIntervals = intPtr2;
							ptr3->SubIntervalCount = 1;
							ptr3->y_min = y_min;
							ptr3->y_max = y_max;
							EnsureIndexCapacity();
							IntPtr destination = new IntPtr((void*)((IntPtr*)index.ToPointer() + IntervalCount));
							Marshal.Copy(new IntPtr[]
							{
								intPtr3
							}, 0, destination, 1);
							IntervalCount++;
						}

						/// <summary>
						/// The finalizer releases the unmanaged blocks through Free.
						/// </summary>
						~IntervalStore()
						{
							Free();
						}

						/// <summary>
						/// Frees every block and the index, and zeroes the current-block pointers
						/// and the index counters; after it, each allocator starts a new block on
						/// its next call.
						/// </summary>
						public void Free()
						{
							foreach (IntPtr block in interval_blocks)
							{
								Marshal.FreeHGlobal(block);
							}
							interval_blocks.Clear();
							interval_block = IntPtr.Zero;
							foreach (IntPtr block in sub_blocks)
							{
								Marshal.FreeHGlobal(block);
							}
							sub_blocks.Clear();
							sub_block = IntPtr.Zero;
							if (float_blocks != null)
							{
								foreach (IntPtr block in float_blocks)
								{
									Marshal.FreeHGlobal(block);
								}
								float_blocks.Clear();
							}
							float_block = IntPtr.Zero;
							if (index != IntPtr.Zero)
							{
								Marshal.FreeHGlobal(index);
								index = IntPtr.Zero;
								index_capacity = 0;
								IntervalCount = 0;
							}
						}

						/// <summary>
						/// Elements per block for all three allocators; they switch to a new block
						/// at 31992 used, just below this size.
						/// </summary>
						public const int BlockSize = 32000;

						private IntPtr interval_block = IntPtr.Zero;

						private int interval_used;

						private List<IntPtr> interval_blocks = new List<IntPtr>();

						private IntPtr sub_block = IntPtr.Zero;

						private int sub_used;

						private List<IntPtr> sub_blocks = new List<IntPtr>();

						private IntPtr float_block = IntPtr.Zero;

						private int float_used;

						private List<IntPtr> float_blocks;

						public const int IndexGrowth = 10000;

						/// <summary>
						/// Number of pointer entries that index can hold.
						/// </summary>
						public int index_capacity = 10000;

						public IntPtr index = Marshal.AllocHGlobal(10000 * Marshal.SizeOf(typeof(IntPtr)));

						/// <summary>
						/// Count of stored slots. It is also the number of the slot Add flushes
						/// next, so slot k covers times from k/IntervalsPerSecond.
						/// </summary>
						public int IntervalCount;
					}

					/// <summary>
					/// One recorded point, with time t and value v.
					/// </summary>
					public struct Sample
					{
						public Sample(double x, double y)
						{
							t = x;
							v = y;
						}

						public Sample(PointD p)
						{
							t = p.X;
							v = p.Y;
						}

						public double t;

						public double v;

						/// <summary>
						/// Formats as "t ; v" in general format, using the current culture.
						/// </summary>
						public override string ToString()
						{
							return string.Format("{0:G} ; {1:G}", t, v);
						}
					}

					/// <summary>
					/// Header of one packed slot: the value range over the slot and a pointer to
					/// SubIntervalCount SubInterval structs that together cover it.
					/// </summary>
					public struct Interval
					{
						/// <summary>
						/// Requires at least one element, since sis[0] is read first. Each
						/// SubInterval is copied by value into memory from allocate, so the copies
						/// share the same Data buffers as the originals.
						/// </summary>
						public unsafe void SetSubIntervals(List<SubInterval> sis, get_SubInterval_mem_delegate allocate)
						{
							Marshal.SizeOf(sis[0]);
							SubIntervalCount = sis.Count;
							IntPtr intPtr = allocate(SubIntervalCount);
							int num = 0;
							foreach (SubInterval subInterval in sis)
							{
								Marshal.StructureToPtr(subInterval, new IntPtr((void*)((SubInterval*)intPtr.ToPointer() + num)), false);
								num++;
							}
							SubIntervals = intPtr;
						}

						/// <summary>
						/// Single-element variant; SubIntervalCount is not changed here.
						/// </summary>
						public unsafe void SetSubIntervals(SubInterval si, get_SubInterval_mem_delegate allocate)
						{
							IntPtr intPtr = allocate(1);
							Marshal.StructureToPtr(si, new IntPtr(intPtr.ToPointer()), false);
							SubIntervals = intPtr;
						}

						public IntPtr SubIntervals;

						public int SubIntervalCount;

						public double y_min;

						public double y_max;

						/// <summary>
						/// AddInterval with sub-intervals sets this from its exact argument; Add
						/// passes false for fitted slots.
						/// </summary>
						public bool Exact;

						public bool Marked;

						/// <summary>
						/// Points at doubles in one of two layouts: raw x, y pairs, or a polynomial
						/// record [-start - 2, end, c0, c1, ...]. A first value below -1 marks the
						/// polynomial form; this holds for any start of 0 or more, because -start -
						/// 2 is then at most -2.
						/// </summary>
						public struct SubInterval
						{
							public unsafe bool IsPolynomial
							{
								get
								{
									double* ptr = (double*)Data.ToPointer();
									return *ptr < -1.0;
								}
							}

							/// <summary>
							/// For the polynomial form this undoes the encoding, so a stored -5.7
							/// gives 3.7; for raw data it is the first x.
							/// </summary>
							public unsafe double Start
							{
								get
								{
									double* ptr = (double*)Data.ToPointer();
									if (*ptr < -1.0)
									{
										return -*ptr - 2.0;
									}
									return *ptr;
								}
							}

							/// <summary>
							/// The polynomial form keeps the end in slot 1; in raw data the last x
							/// sits at Length - 2, which is index 4 for three pairs.
							/// </summary>
							public unsafe double End
							{
								get
								{
									double* ptr = (double*)Data.ToPointer();
									if (*ptr < -1.0)
									{
										return ptr[1];
									}
									return ptr[Length - 2];
								}
							}

							/// <summary>
							/// Copies points[l..r] as interleaved pairs, 2 × (r - l + 1) doubles.
							/// </summary>
							public unsafe SubInterval(List<PointD> points, int l, int r, get_float_mem_delegate alloc)
							{
								int num = (r - l + 1) * 2;
								IntPtr intPtr = alloc(num);
								double* ptr = (double*)intPtr.ToPointer();
								for (int i = 0; i <= r - l; i++)
								{
									ptr[2 * i] = points[l + i].X;
									ptr[2 * i + 1] = points[l + i].Y;
								}
								Data = intPtr;
								Length = num;
							}

							/// <summary>
							/// Builds the polynomial layout that Start, End, IsPolynomial and
							/// EvaluateSegment read.
							/// </summary>
							public unsafe SubInterval(double[] a, double start, double end, get_float_mem_delegate alloc)
							{
								IntPtr intPtr = alloc(a.Length + 2);
								double* ptr = (double*)intPtr.ToPointer();
								*ptr = -start - 2.0;
								ptr[1] = end;
								for (int i = 0; i < a.Length; i++)
								{
									ptr[i + 2] = a[i];
								}
								Data = intPtr;
								Length = a.Length + 2;
							}

							/// <summary>
							/// Copies an already laid-out double array verbatim, so the caller
							/// decides which layout it holds.
							/// </summary>
							public SubInterval(double[] points, get_float_mem_delegate alloc)
							{
								IntPtr intPtr = alloc(points.Length);
								Marshal.Copy(points, 0, intPtr, points.Length);
								Data = intPtr;
								Length = points.Length;
							}

							/// <summary>
							/// Copies count doubles of 8 bytes each from unmanaged memory into
							/// newly allocated space.
							/// </summary>
							public SubInterval(IntPtr points, int count, get_float_mem_delegate alloc)
							{
								IntPtr intPtr = alloc(count);
								GalriVia.OS.Win32Interop.CopyMemory(intPtr, points, (uint)(count * 8));
								Data = intPtr;
								Length = count;
							}

							public IntPtr Data;

							public int Length;

							/// <summary>
							/// Allocator signature matching IntervalStore.AllocFloats.
							/// </summary>
							public delegate IntPtr get_float_mem_delegate(int count);
						}

						/// <summary>
						/// Allocator signature matching IntervalStore.AllocSubIntervals.
						/// </summary>
						public delegate IntPtr get_SubInterval_mem_delegate(int count);
					}
				}

				public enum ParameterKind
				{
					Variable,
					Parameter,
					Const,
					Static,
					State,
					Output,
					/// <summary>
					/// Shares Parameter's value, so it compares equal to Parameter everywhere.
					/// </summary>
					_e1e5_ = Parameter
				}

				/// <summary>
				/// Defaults to Variable, the first member; SetKind maps tag strings onto it.
				/// </summary>
				public ParameterKind Kind;

				public string name;

				public string label;

				public string old_name;

				public string display_name;

				public string constraints;

				public string description;

				public string group;

				public int order;

				public string popup;

				public string switch_sound;

				/// <summary>
				/// Null until one of the Controller* setters needs to store a value.
				/// </summary>
				public ControllerBinding controller;

				public OpcBinding opc;

				/// <summary>
				/// Name-to-number mapping; FTParameterString uses it in reverse to turn an incoming
				/// integer into the first name mapped to it.
				/// </summary>
				public Dictionary<string, int> mo_value_mapping;

				/// <summary>
				/// Reached only through Recorder, whose setter manages disposal and RefCount.
				/// </summary>
				private ValueRecorder recorder;

				public int Index = -1;

				public double Factor = 1.0;

				/// <summary>
				/// Display unit; it starts as the base ParameterUnit, which converts nothing, until
				/// it is replaced.
				/// </summary>
				public ParameterUnit unit = new ParameterUnit();

				/// <summary>
				/// Unit in which values are stored; conversions go between it and unit.
				/// </summary>
				public ParameterUnit mo_unit = new ParameterUnit();

				/// <summary>
				/// Packed booleans: 1 Locked, 2 Enabled, 4 HasStartValue, 8 UseAlternateValue, 16
				/// Marked, 32 Internal, 64 visible. The initial 2 means a new parameter is enabled
				/// and every other flag is clear.
				/// </summary>
				private short flags = 2;

				protected FTParameter()
				{
				}

				/// <summary>
				/// Each flag property clears its bit with the complement mask (for example -2 is
				/// ~1), leaving the other bits untouched.
				/// </summary>
				public bool Locked
				{
					get
					{
						return (flags & 1) == 1;
					}
					set
					{
						if (value)
						{
							flags |= 1;
							return;
						}
						flags &= -2;
					}
				}

				/// <summary>
				/// Prefers the controller label, then label, then name.
				/// </summary>
				public string DisplayLabel
				{
					get
					{
						if (!string.IsNullOrEmpty(ControllerLabel))
						{
							return ControllerLabel;
						}
						if (!string.IsNullOrEmpty(label))
						{
							return label;
						}
						return name;
					}
				}

				public bool Enabled
				{
					get
					{
						return (flags & 2) == 2;
					}
					set
					{
						if (value)
						{
							flags |= 2;
							return;
						}
						flags &= -3;
					}
				}

				public bool HasStartValue
				{
					get
					{
						return (flags & 4) == 4;
					}
					set
					{
						if (value)
						{
							flags |= 4;
							return;
						}
						flags &= -5;
					}
				}

				public bool UseAlternateValue
				{
					get
					{
						return (flags & 8) == 8;
					}
					set
					{
						if (value)
						{
							flags |= 8;
							return;
						}
						flags &= -9;
					}
				}

				public bool Marked
				{
					get
					{
						return (flags & 16) == 16;
					}
					set
					{
						if (value)
						{
							flags |= 16;
							return;
						}
						flags &= -17;
					}
				}

				public bool Internal
				{
					get
					{
						return (flags & 32) == 32;
					}
					set
					{
						if (value)
						{
							flags |= 32;
							return;
						}
						flags &= -33;
					}
				}

				public bool visible
				{
					get
					{
						return (flags & 64) == 64;
					}
					set
					{
						if (value)
						{
							flags |= 64;
							return;
						}
						flags &= -65;
					}
				}

				/// <summary>
				/// True only when popup is empty and Kind is neither Parameter nor State.
				/// </summary>
				public bool NoPopup
				{
					get
					{
						return !(!string.IsNullOrEmpty(popup) || Kind == ParameterKind.Parameter || Kind == ParameterKind.State);
					}
				}

				/// <summary>
				/// Only Output, State, Parameter or Const parameters of real, integer or bool type
				/// with a display_name qualify; string parameters never do.
				/// </summary>
				public bool CanBeMeasured
				{
					get
					{
						return (Kind == ParameterKind.Output || Kind == ParameterKind.State || Kind == ParameterKind.Parameter || Kind == ParameterKind.Const) && ((this is FTParameterReal || this is FTParameterInt || this is FTParameterBool) && display_name != null);
					}
				}

				/// <summary>
				/// Fixed at 10 for every parameter.
				/// </summary>
				public int GetPrecision()
				{
					return 10;
				}

				/// <summary>
				/// Setting a channel or device creates the binding even for null. The label, index,
				/// minimum and maximum setters below skip creating one when given null, 0 or NaN,
				/// the values their getters report when no binding exists.
				/// </summary>
				public string ControllerChannel
				{
					get
					{
						if (controller != null)
						{
							return controller.Channel;
						}
						return null;
					}
					set
					{
						if (controller == null)
						{
							controller = new ControllerBinding();
						}
						controller.Channel = value;
					}
				}

				public string ControllerDevice
				{
					get
					{
						if (controller != null)
						{
							return controller.Device;
						}
						return null;
					}
					set
					{
						if (controller == null)
						{
							controller = new ControllerBinding();
						}
						controller.Device = value;
					}
				}

				public string ControllerLabel
				{
					get
					{
						if (controller != null)
						{
							return controller.Label;
						}
						return null;
					}
					set
					{
						if (controller == null)
						{
							if (value == null)
							{
								return;
							}
							controller = new ControllerBinding();
						}
						controller.Label = value;
					}
				}

				public int ControllerIndex
				{
					get
					{
						if (controller != null)
						{
							return controller.Index;
						}
						return 0;
					}
					set
					{
						if (controller == null)
						{
							if (value == 0)
							{
								return;
							}
							controller = new ControllerBinding();
						}
						controller.Index = value;
					}
				}

				public double ControllerMin
				{
					get
					{
						if (controller != null)
						{
							return controller.Minimum;
						}
						return double.NaN;
					}
					set
					{
						if (controller == null)
						{
							if (double.IsNaN(value))
							{
								return;
							}
							controller = new ControllerBinding();
						}
						controller.Minimum = value;
					}
				}

				public double ControllerMax
				{
					get
					{
						if (controller != null)
						{
							return controller.Maximum;
						}
						return double.NaN;
					}
					set
					{
						if (controller == null)
						{
							if (double.IsNaN(value))
							{
								return;
							}
							controller = new ControllerBinding();
						}
						controller.Maximum = value;
					}
				}


				/// <summary>
				/// Assigning disposes the previous recorder, if any, then counts this parameter as
				/// a holder of the new one and registers it in GlobalAllParameters. Clones made
				/// earlier keep their own reference to the previous recorder.
				/// </summary>
				public ValueRecorder Recorder
				{
					get
					{
						return recorder;
					}
					set
					{
						if (recorder != null)
						{
							recorder.Dispose();
						}
						recorder = value;
						if (recorder != null)
						{
							recorder.RefCount++;
							lock (GlobalAllParameters)
							{
								if (!GlobalAllParameters.ContainsKey(this))
								{
									GlobalAllParameters.Add(this, true);
								}
							}
						}
					}
				}

				public override string ToString()
				{
					if (!string.IsNullOrEmpty(display_name))
					{
						return display_name;
					}
					return name.ToString();
				}

				/// <summary>
				/// Memberwise copy with its own display unit, so SetUnit or ChangeUnit on the copy
				/// leaves the original's unit alone. mo_unit, controller, opc, mo_value_mapping and
				/// the recorder stay shared, and the recorder's RefCount grows by one.
				/// </summary>
				public FTParameter Clone()
				{
					FTParameter parameter = (FTParameter)MemberwiseClone();
					parameter.unit = unit.Clone();
					if (parameter.Recorder != null)
					{
						parameter.Recorder.RefCount++;
					}
					return parameter;
				}

				/// <summary>
				/// Releases this parameter's hold on a shared recorder: RefCount goes down by one,
				/// and the recorder is disposed when it falls below 1. Example: an original and two
				/// clones leave RefCount at 3, and the third finalizer disposes it. Exceptions are
				/// swallowed, since an exception escaping a finalizer ends the process.
				/// </summary>
				~FTParameter()
				{
					try
					{
						if (Recorder != null)
						{
							ValueRecorder valueRecorder = Recorder;
							int num = valueRecorder.RefCount - 1;
							valueRecorder.RefCount = num;
							if (num < 1)
							{
								ValueRecorder valueRecorder2 = Recorder;
								Recorder = null;
								valueRecorder2.Dispose();
							}
						}
					}
					catch
					{
					}
				}

				/// <summary>
				/// Switches the display unit for a unit system; values other than the two metric
				/// and two imperial systems leave it unchanged.
				/// </summary>
				public void ApplyUnitSystem(UnitSystem unit_system, bool pneumatic)
				{
					if (unit_system == UnitSystem.UnitSystemMetricBar || unit_system == UnitSystem.UnitSystemMetricSI)
					{
						ApplyMetricUnits(unit_system);
						return;
					}
					if (unit_system == UnitSystem.UnitSystemImperialUS || unit_system == UnitSystem.UnitSystemImperialUK)
					{
						ApplyImperialUnits(unit_system, pneumatic);
					}
				}

				/// <summary>
				/// Pressure and Quantity27Unit are reset on every call, choosing by bar or SI. The
				/// other listed families switch only when their current unit is non-metric, so an
				/// already metric unit is kept.
				/// </summary>
				private void ApplyMetricUnits(UnitSystem unit_system)
				{
					FTParameter parameter = this;
					if (parameter.unit is ParameterUnit.PressureUnit)
					{
						if (unit_system == UnitSystem.UnitSystemMetricBar)
						{
							parameter.ChangeUnit(FTConvert.GetUnitPressStr(FTUnitPress._edf_));
						}
						else
						{
							parameter.ChangeUnit(FTConvert.GetUnitPressStr(FTUnitPress._ee2_));
						}
					}
					if (parameter.unit is ParameterUnit.Quantity27Unit)
					{
						if (unit_system == UnitSystem.UnitSystemMetricBar)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFricStr(FTUnitVISC_FRIC._e12c_));
						}
						else
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFricStr(FTUnitVISC_FRIC._e12a_));
						}
					}
					if (!parameter.unit.IsMetric)
					{
						if (parameter.unit is ParameterUnit.LengthUnit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitLengthStr(FTUnitLength.Unit_cm));
						}
						if (parameter.unit is ParameterUnit.Quantity09Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitMassStr(FTUnitMass._edc_));
						}
						if (parameter.unit is ParameterUnit.Quantity04Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitAreaStr(FTUnitArea._ef3_));
						}
						if (parameter.unit is ParameterUnit.VolumeFlowUnit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitFlowStr(FTUnitFlow._ee6_));
						}
						if (parameter.unit is ParameterUnit.Quantity08Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitForceStr(FTUnitForce._ed9_));
						}
						if (parameter.unit is ParameterUnit.Quantity06Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitVelocityStr(FTUnitVelocity._ed1_));
						}
						if (parameter.unit is ParameterUnit.Quantity05Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitVolumeStr(FTUnitVolume._ef5_));
						}
						if (parameter.unit is ParameterUnit.Quantity19Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitTorqueStr(FTUnitTorque._e11c_));
						}
						if (parameter.unit is ParameterUnit.Quantity28Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscViscStr(FTUnitVISC_VISC._e12e_));
						}
						if (parameter.unit is ParameterUnit.Quantity29Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFlowStr(FTUnitVISC_FLOW._e131_));
						}
						if (parameter.unit is ParameterUnit.Quantity30Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscTorsStr(FTUnitVISC_TORS._e134_));
						}
						if (parameter.unit is ParameterUnit.Quantity31Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitInertiaStr(FTUnitInertia._e138_));
						}
						if (parameter.unit is ParameterUnit.Quantity12Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitRotSpeedStr(FTUnitRotSpeed._efc_));
						}
					}
				}

				/// <summary>
				/// Quantity27Unit, VolumeFlowUnit, Quantity05Unit and Quantity29Unit are reset on
				/// every call, and the others switch only from a metric unit. Families that do not
				/// override IsMetric report metric but have no branch here, so they stay unchanged.
				/// </summary>
				private void ApplyImperialUnits(UnitSystem unit_system, bool pneumatic)
				{
					FTParameter parameter = this;
					if (parameter.unit is ParameterUnit.Quantity27Unit)
					{
						if (unit_system == UnitSystem.UnitSystemImperialUS)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFricStr(FTUnitVISC_FRIC._e12d_));
						}
						else
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFricStr(FTUnitVISC_FRIC._e12b_));
						}
					}
					if (parameter.unit is ParameterUnit.VolumeFlowUnit)
					{
						// pneumatic selects Unit_scfm rather than Unit_cfm.
						if (pneumatic)
						{
							parameter.ChangeUnit(FTConvert.GetUnitFlowStr(FTUnitFlow.Unit_scfm));
						}
						else
						{
							parameter.ChangeUnit(FTConvert.GetUnitFlowStr(FTUnitFlow.Unit_cfm));
						}
					}
					if (parameter.unit is ParameterUnit.Quantity05Unit)
					{
						parameter.ChangeUnit(FTConvert.GetUnitVolumeStr(FTUnitVolume._efa_));
					}
					if (parameter.unit is ParameterUnit.Quantity29Unit)
					{
						if (unit_system == UnitSystem.UnitSystemImperialUS)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFlowStr(FTUnitVISC_FLOW._e132_));
						}
						else
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscFlowStr(FTUnitVISC_FLOW._e133_));
						}
					}
					if (parameter.unit.IsMetric)
					{
						if (parameter.unit is ParameterUnit.PressureUnit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitPressStr(FTUnitPress._ee3_));
						}
						if (parameter.unit is ParameterUnit.LengthUnit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitLengthStr(FTUnitLength.Unit_in));
						}
						if (parameter.unit is ParameterUnit.Quantity09Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitMassStr(FTUnitMass._ede_));
						}
						if (parameter.unit is ParameterUnit.Quantity04Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitAreaStr(FTUnitArea._ef4_));
						}
						if (parameter.unit is ParameterUnit.Quantity08Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitForceStr(FTUnitForce._eda_));
						}
						if (parameter.unit is ParameterUnit.Quantity06Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitVelocityStr(FTUnitVelocity._ed4_));
						}
						if (parameter.unit is ParameterUnit.Quantity19Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitTorqueStr(FTUnitTorque._e11f_));
						}
						if (parameter.unit is ParameterUnit.Quantity28Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscViscStr(FTUnitVISC_VISC._e130_));
						}
						if (parameter.unit is ParameterUnit.Quantity30Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitViscTorsStr(FTUnitVISC_TORS._e136_));
						}
						if (parameter.unit is ParameterUnit.Quantity31Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitInertiaStr(FTUnitInertia._e139_));
						}
						if (parameter.unit is ParameterUnit.Quantity12Unit)
						{
							parameter.ChangeUnit(FTConvert.GetUnitRotSpeedStr(FTUnitRotSpeed._efd_));
						}
					}
				}

				/// <summary>
				/// Any tag other than the five known lowercase ones, including null or "VAR", gives
				/// Variable; the comparison is case-sensitive.
				/// </summary>
				public void SetKind(string tag_str)
				{
					if (tag_str == "output")
					{
						Kind = ParameterKind.Output;
						return;
					}
					if (tag_str == "const")
					{
						Kind = ParameterKind.Const;
						return;
					}
					if (tag_str == "static")
					{
						Kind = ParameterKind.Static;
						return;
					}
					if (tag_str == "parameter")
					{
						Kind = ParameterKind.Parameter;
						return;
					}
					if (tag_str == "state")
					{
						Kind = ParameterKind.State;
						return;
					}
					Kind = ParameterKind.Variable;
				}

				/// <summary>
				/// Inverse of SetKind. Variable becomes "VAR", which SetKind maps back to Variable,
				/// so the tags round-trip.
				/// </summary>
				public string GetKindTag()
				{
					if (Kind == ParameterKind.Output)
					{
						return "output";
					}
					if (Kind == ParameterKind.Const)
					{
						return "const";
					}
					if (Kind == ParameterKind.Static)
					{
						return "static";
					}
					if (Kind == ParameterKind.Parameter)
					{
						return "parameter";
					}
					if (Kind == ParameterKind.State)
					{
						return "state";
					}
					return "VAR";
				}

				public virtual string DataTypeString
				{
					get
					{
						return "Void";
					}
				}

				/// <summary>
				/// Base versions of the virtual members below are defaults for parameter types
				/// without the feature: setters return false, meaning nothing changed, getters
				/// return 0.0 or null, and the void ones do nothing.
				/// </summary>
				public virtual bool ChangeUnit(string unit_str)
				{
					return false;
				}

				public virtual bool IsVector()
				{
					return false;
				}

				public virtual void RefreshValue(double time)
				{
				}

				public virtual bool HasChanged()
				{
					return false;
				}

				public virtual void ResetChanged()
				{
				}

				public virtual bool ValueEqual(FTParameter p)
				{
					return false;
				}

				public virtual bool SetValue(FTParameter p)
				{
					return false;
				}

				public virtual bool SetValue(int val, string unit_str)
				{
					return false;
				}

				public virtual bool SetValue(double val, string unit_str)
				{
					return false;
				}

				public virtual bool SetValue(double time, double val)
				{
					return false;
				}

				public virtual bool SetValue(double val)
				{
					return false;
				}

				public virtual bool SetValue(int val)
				{
					return false;
				}

				public virtual bool SetValue(double[] val)
				{
					return false;
				}

				public virtual bool SetValue(double time, int val)
				{
					return false;
				}

				public virtual bool SetValue(double time, bool val)
				{
					return false;
				}

				/// <summary>
				/// Records through TryRecord and ignores whether the sample was kept.
				/// </summary>
				public void Record(double time, double val)
				{
					TryRecord(time, val, true);
				}

				/// <summary>
				/// Adds (time, val) to the recorder under a lock on it, returning true when Add was
				/// called. Once more than two samples exist, three filters compare against the last
				/// one. A jump with |val| over 100,000 and a slope over 100,000 per time unit is
				/// dropped, and an exact repeat within 1e-8 is dropped. An equal value in the same
				/// slot that also equals the sample before it only moves the last sample's time
				/// forward.
				/// </summary>
				public bool TryRecord(double time, double val, bool check_reduce)
				{
					if (Recorder != null)
					{
						lock (Recorder)
						{
							int count = Recorder.Count;
							if (count > 2)
							{
								double num = Recorder.t(count - 1);
								double num2 = Recorder.v(count - 1);
								// Example: with last sample (1.0, 0), a new (1.001, 200000) has
								// slope 2e8 and is dropped.
								if (Math.Abs(val) > 100000.0 && Math.Abs((num2 - val) / (num - time)) > 100000.0)
								{
									return false;
								}
								if (Math.Abs(time - num) < 1E-08 && Math.Abs(val - num2) < 1E-08)
								{
									return false;
								}
								// Example at 10 slots per second: after samples (1.00, 5) and
								// (1.02, 5), a 5 at 1.05 falls in the same slot 10 and matches
								// both previous values, so the last sample moves to 1.05 and
								// nothing is added.
								if (Math.Abs(val - num2) < 1E-08 && (int)(time * (double)Recorder.IntervalsPerSecond) == (int)(Recorder.t(count - 1) * (double)Recorder.IntervalsPerSecond))
								{
									double num3 = Recorder.v(count - 2);
									if (Math.Abs(val - num3) < 1E-08)
									{
										Recorder.SetTime(count - 1, time);
										return false;
									}
								}
							}
							Recorder.Add(time, val);
						}
						return true;
					}
					return false;
				}

				public virtual bool SetValue(string val)
				{
					return false;
				}

				public virtual void SetValue(string value_str, string unit_str)
				{
				}

				public virtual bool SetValue(bool val)
				{
					return false;
				}

				public virtual bool SetMinValue(double val)
				{
					return false;
				}

				public virtual bool SetMinValue(double val, string unit_str)
				{
					return false;
				}

				public virtual bool SetSliderMinValue(double val, string unit_str)
				{
					return false;
				}

				public virtual bool SetMaxValue(double val)
				{
					return false;
				}

				public virtual bool SetMaxValue(double val, string unit_str)
				{
					return false;
				}

				public virtual bool SetSliderMaxValue(double val, string unit_str)
				{
					return false;
				}

				public virtual bool SetStartValue(double val)
				{
					return false;
				}

				public virtual bool SetStartValue(double val, string unit_str)
				{
					return false;
				}

				public virtual double GetMoUnitValue()
				{
					return 0.0;
				}

				public virtual string GetValueString()
				{
					return null;
				}

				public virtual string GetValueString(int decimals)
				{
					return GetValueString();
				}

				public virtual string GetMeasuringInstrumentValueString(int decimals)
				{
					return GetValueString(decimals);
				}

				public virtual string GetQVValueString(int decimals)
				{
					return GetValueString(decimals);
				}

				public virtual string GetMoUnitValueString(int decimals)
				{
					return null;
				}

				public virtual string GetMinMaxString(string unit_str)
				{
					return null;
				}

				public virtual string GetMinMaxString(string unit_str, int decimals)
				{
					return GetMinMaxString(unit_str);
				}

				public virtual string GetSliderMinString(string unit_str, int decimals)
				{
					return null;
				}

				public virtual string GetSliderMaxString(string unit_str, int decimals)
				{
					return null;
				}

				public virtual double GetValue(string unit_str)
				{
					return 0.0;
				}

				public virtual double GetPreviousValue(string unit_str)
				{
					return 0.0;
				}

				public virtual double GetMoUnitMinValue()
				{
					return 0.0;
				}

				public virtual double GetMinValue(string unit_str)
				{
					return 0.0;
				}

				public virtual double GetMoUnitMaxValue()
				{
					return 0.0;
				}

				public virtual double GetMaxValue(string unit_str)
				{
					return 0.0;
				}

				/// <summary>
				/// Checks the stored value against min and max widened by tolerance, all in
				/// mo_unit; with limits 0..10 and tolerance 0.5, 10.4 passes and 10.6 fails.
				/// </summary>
				public virtual bool IsValueInRange(double tolerance)
				{
					return GetMoUnitValue() >= GetMoUnitMinValue() - tolerance && GetMoUnitValue() <= GetMoUnitMaxValue() + tolerance;
				}

				/// <summary>
				/// Slider limits default to the real limits; FTParameterReal overrides these with
				/// its own slider_min and slider_max.
				/// </summary>
				public virtual double GetSliderMinValue(string unit_str)
				{
					return GetMinValue(unit_str);
				}

				public virtual double GetSliderMaxValue(string unit_str)
				{
					return GetMaxValue(unit_str);
				}

				public virtual double GetSliderMoUnitMinValue()
				{
					return GetMoUnitMinValue();
				}

				public virtual double GetSliderMoUnitMaxValue()
				{
					return GetMoUnitMaxValue();
				}
			}

			/// <summary>
			/// Describes how a parameter is offered for choice: as a slider for a real parameter,
			/// or as a list of int values with names shown as radio buttons or a combo box, plus
			/// per-value lists of names to enable or disable.
			/// </summary>
			public class ParameterChoice
			{
				public FTParameter param;

				public int[] values;

				public string[] names;

				public Dictionary<int, List<string>> enable_events;

				public Dictionary<int, List<string>> disable_events;

				public ChoiceStyle style;

				public ParameterChoice(FTParameterReal p)
				{
					param = p;
					style = ChoiceStyle.Slider;
				}

				public ParameterChoice(FTParameter p, int[] r, string[] n, string[] enable, string[] disable, string s)
				{
					param = p;
					values = r;
					names = n;
					enable_events = ParseValueEvents(enable);
					disable_events = ParseValueEvents(disable);
					// Only the exact string "radio-button" selects radio buttons; anything else,
					// including null, gives a combo box.
					style = s == "radio-button" ? ChoiceStyle.RadioButton : ChoiceStyle.ComboBox;
				}

				/// <summary>
				/// Parses entries of the form "key:name1,name2" into a map from key to names. A key
				/// that parses as a bool becomes 1 or 0; otherwise it must be an integer. Entries
				/// that do not split into exactly two non-empty parts are skipped, while a bad
				/// integer key throws and clears everything collected so far. Example: "true:a,b"
				/// and "2:c" give {1: [a, b], 2: [c]}; repeated keys append to the same list.
				/// </summary>
				public static Dictionary<int, List<string>> ParseValueEvents(string[] action)
				{
					Dictionary<int, List<string>> events = new Dictionary<int, List<string>>();
					if (action != null)
					{
						try
						{
							foreach (string entry in action)
							{
								string[] parts = entry.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
								if (parts.Length == 2)
								{
									int key = 0;
									bool flag;
									if (bool.TryParse(parts[0], out flag))
									{
										key = flag ? 1 : 0;
									}
									else
									{
										key = int.Parse(parts[0]);
									}
									string[] names = parts[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
									if (names.Length != 0)
									{
										foreach (string eventName in names)
										{
											if (!events.ContainsKey(key))
											{
												events.Add(key, new List<string>());
											}
											events[key].Add(eventName);
										}
									}
								}
							}
						}
						catch
						{
							events.Clear();
						}
					}
					return events;
				}

				public enum ChoiceStyle
				{
					Slider,
					RadioButton,
					ComboBox
				}
			}

			public partial class FTParameterReal : FTParameter
			{
				/// <summary>
				/// Slider limits start equal to min and max; this overload also sets the start
				/// value and HasStartValue.
				/// </summary>
				public FTParameterReal(string slot_name, string old_slot_name, double val, double min_val, double max_val, double start_val)
				{
					name = slot_name;
					old_name = old_slot_name;
					real_val = val;
					min = (slider_min = min_val);
					max = (slider_max = max_val);
					real_start_val = start_val;
					HasStartValue = true;
				}

				public FTParameterReal(string slot_name, string old_slot_name, double val, double min_val, double max_val)
				{
					if (slot_name == "F_Extern")
					{
						name = slot_name;
					}
					name = slot_name;
					old_name = old_slot_name;
					real_val = val;
					min = (slider_min = min_val);
					max = (slider_max = max_val);
				}

				/// <summary>
				/// Compares exactly with the value before the last assignment; ResetChanged makes
				/// the two equal again.
				/// </summary>
				public override bool HasChanged()
				{
					try
					{
						if (real_val != previous_real_val)
						{
							return true;
						}
					}
					catch
					{
					}
					return false;
				}

				public override void ResetChanged()
				{
					try
					{
						previous_real_val = real_val;
					}
					catch
					{
					}
				}

				/// <summary>
				/// Equal only when p is also real, its unit object has the same subclass and unit
				/// string, and the stored values are exactly equal.
				/// </summary>
				public override bool ValueEqual(FTParameter p)
				{
					try
					{
						if (p is FTParameterReal && unit.GetType() == p.unit.GetType())
						{
							FTParameterReal ftparameterReal = p as FTParameterReal;
							if (real_val != ftparameterReal.real_val || unit.GetUnitString() != ftparameterReal.unit.GetUnitString())
							{
								return false;
							}
							return true;
						}
					}
					catch
					{
					}
					return false;
				}

				/// <summary>
				/// Copies the value and unit string from a real parameter of the same unit family,
				/// keeping the old value as previous, and returns true only if either differed.
				/// mo_unit is left as it is.
				/// </summary>
				public override bool SetValue(FTParameter p)
				{
					try
					{
						if (p is FTParameterReal && unit.GetType() == p.unit.GetType())
						{
							FTParameterReal ftparameterReal = p as FTParameterReal;
							if (real_val != ftparameterReal.real_val || unit.GetUnitString() != ftparameterReal.unit.GetUnitString())
							{
								previous_real_val = real_val;
								real_val = ftparameterReal.real_val;
								unit.SetUnit(ftparameterReal.unit.GetUnitString());
								return true;
							}
						}
					}
					catch
					{
					}
					return false;
				}

				/// <summary>
				/// Records the current value when it changed since the previous refresh, when the
				/// recorder is empty, when latency_ms is 0, or when more than latency_ms has passed
				/// since the last timed record. DateTime ticks are 100 ns, so 250 ms is 2,500,000
				/// ticks. last_record_ticks is updated only when latency_ms is positive.
				/// </summary>
				public override void RefreshValue(double time)
				{
					bool flag = !FTCompare._f3bf1_(previous_real_val, real_val);
					previous_real_val = real_val;
					if (Recorder != null && (flag || Recorder.Count < 1 || latency_ms == 0 || DateTime.Now.Ticks - last_record_ticks > latency_ms * 10000L))
					{
						if (latency_ms > 0)
						{
							last_record_ticks = DateTime.Now.Ticks;
						}
						Record(time, real_val);
					}
				}

				/// <summary>
				/// Stores a value already in mo_unit; returns true when FTCompare._f3bf1_ reports
				/// false for the old and new values.
				/// </summary>
				public override bool SetValue(double val)
				{
					bool result = !FTCompare._f3bf1_(real_val, val);
					previous_real_val = real_val;
					real_val = val;
					return result;
				}

				/// <summary>
				/// Change detection compares with last_changed_val, the last value counted as a
				/// change, rather than with the previous value; any time below 0.01 always counts
				/// as a change. The recording rule is the same as in RefreshValue, using this flag.
				/// </summary>
				public override bool SetValue(double time, double val)
				{
					bool flag = time < 0.01 || !FTCompare._f3bf1_(last_changed_val, val);
					if (flag)
					{
						last_changed_val = val;
					}
					previous_real_val = real_val;
					real_val = val;
					if (Recorder != null && (flag || Recorder.Count < 1 || latency_ms == 0 || DateTime.Now.Ticks - last_record_ticks > latency_ms * 10000L))
					{
						if (latency_ms > 0)
						{
							last_record_ticks = DateTime.Now.Ticks;
						}
						Record(time, val);
					}
					return flag;
				}

				/// <summary>
				/// Treats val as given in unit_str: it first switches the parameter's display unit
				/// to unit_str, then converts into mo_unit. An empty unit_str stores val
				/// unconverted and leaves unit alone.
				/// </summary>
				public override bool SetValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(real_val, val);
					previous_real_val = real_val;
					real_val = val;
					return result;
				}

				public override bool SetValue(int val, string unit_str)
				{
					return SetValue((double)val, unit_str);
				}

				/// <summary>
				/// Commas become points before parsing with the en-US format, so "1,5" reads as 1.5
				/// while "1,234.5" fails. Parse errors are swallowed and leave the value unchanged.
				/// </summary>
				public override void SetValue(string value_str, string unit_str)
				{
					try
					{
						SetValue(double.Parse(value_str.Replace(',', '.'), NumberFormat), unit_str);
					}
					catch
					{
					}
				}

				/// <summary>
				/// Stores a second value, converted as in SetValue, which GetAlternateValueString
				/// uses when UseAlternateValue is set; it changes unit but reports no change flag.
				/// </summary>
				public void SetAlternateValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					alternate_val = val;
				}

				public void SetAlternateValue(double val)
				{
					alternate_val = val;
				}

				public override bool SetMinValue(double val)
				{
					bool result = !FTCompare._f3bf1_(min, val);
					min = val;
					return result;
				}

				/// <summary>
				/// Min, max, slider limits and the start value follow SetValue's conversion rule,
				/// and each also switches unit to unit_str when it is non-empty.
				/// </summary>
				public override bool SetMinValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(min, val);
					min = val;
					return result;
				}

				public override bool SetSliderMinValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(slider_min, val);
					slider_min = val;
					return result;
				}

				public override bool SetMaxValue(double val)
				{
					bool result = !FTCompare._f3bf1_(max, val);
					max = val;
					return result;
				}

				public override bool SetMaxValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(max, val);
					max = val;
					return result;
				}

				public override bool SetSliderMaxValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(slider_max, val);
					slider_max = val;
					return result;
				}

				public override bool SetStartValue(double val)
				{
					bool result = !FTCompare._f3bf1_(real_start_val, val);
					real_start_val = val;
					return result;
				}

				public override bool SetStartValue(double val, string unit_str)
				{
					if (!string.IsNullOrEmpty(unit_str))
					{
						unit.SetUnit(unit_str);
						val = unit.Convert(val, mo_unit);
					}
					bool result = !FTCompare._f3bf1_(real_start_val, val);
					real_start_val = val;
					return result;
				}

				/// <summary>
				/// Converts to the display unit, rounds to 4 decimals above magnitude 1 or to 14
				/// otherwise, and formats with 5 significant digits. If that needs an exponent, 8
				/// digits are tried and kept when they avoid it. Example: 123456.7 gives
				/// "1.2346E+05" first and "123456.7" in the end.
				/// </summary>
				public override string GetValueString()
				{
					double num = mo_unit.Convert(real_val, unit);
					if (Math.Abs(num) > 1.0)
					{
						num = Math.Round(num, 4);
					}
					else
					{
						num = Math.Round(num, 14);
					}
					string text = string.Format(NumberFormat, "{0:G5}", new object[]
					{
						num
					});
					if (text.Contains("E"))
					{
						string text2 = string.Format(NumberFormat, "{0:G8}", new object[]
						{
							num
						});
						if (!text2.Contains("E"))
						{
							text = text2;
						}
					}
					return text;
				}

				/// <summary>
				/// Same formatting applied to alternate_val, or the normal value string when
				/// UseAlternateValue is clear.
				/// </summary>
				public string GetAlternateValueString()
				{
					if (!UseAlternateValue)
					{
						return GetValueString();
					}
					double num = mo_unit.Convert(alternate_val, unit);
					if (Math.Abs(num) > 1.0)
					{
						num = Math.Round(num, 4);
					}
					else
					{
						num = Math.Round(num, 14);
					}
					string text = string.Format(NumberFormat, "{0:G5}", new object[]
					{
						num
					});
					if (text.Contains("E"))
					{
						string text2 = string.Format(NumberFormat, "{0:G8}", new object[]
						{
							num
						});
						if (!text2.Contains("E"))
						{
							text = text2;
						}
					}
					return text;
				}

				/// <summary>
				/// Formats value in the display unit. For decimals of 0 or more, values larger than
				/// 10^-decimals are rounded to decimals places and printed with decimals+1
				/// significant digits, falling back to decimals+4 digits if that avoids an
				/// exponent; 3.14159 with 2 gives "3.14". Negative codes: -30 adapts to size (12.7
				/// gives "13", 3.14 gives "3.1", 0.456 gives "0.46"); -40 and -41 give lowercase or
				/// uppercase hex of the rounded value (255.4 gives "ff"); others use general
				/// format.
				/// </summary>
				private string GetValueString(double value, int decimals)
				{
					double num = mo_unit.Convert(value, unit);
					if (decimals >= 0)
					{
						if (Math.Abs(num) > Math.Pow(10.0, (double)(-(double)decimals)))
						{
							num = Math.Round(num, decimals);
						}
						num = Math.Round(num, Math.Max(14, decimals + 1));
						string text = string.Format(NumberFormat, "{0:G" + (decimals + 1).ToString() + "}", new object[]
						{
							num
						});
						if (text.Contains("E"))
						{
							string text2 = string.Format(NumberFormat, "{0:G" + (decimals + 4).ToString() + "}", new object[]
							{
								Math.Round(num, decimals + 5)
							});
							if (!text2.Contains("E"))
							{
								text = text2;
							}
						}
						return text;
					}
					if (decimals == -30)
					{
						if (Math.Abs(num) >= 10.0)
						{
							return string.Format(NumberFormat, "{0:G}", new object[]
							{
								Math.Round(num)
							});
						}
						if (Math.Abs(num) >= 1.0)
						{
							return string.Format(NumberFormat, "{0:F1}", new object[]
							{
								Math.Round(num, 1)
							});
						}
						return string.Format(NumberFormat, "{0:F2}", new object[]
						{
							Math.Round(num, 2)
						});
					}
					else
					{
						if (decimals == -40)
						{
							return string.Format(NumberFormat, "{0:x}", (long)Math.Round(num));
						}
						if (decimals == -41)
						{
							return string.Format(NumberFormat, "{0:X}", (long)Math.Round(num));
						}
						return string.Format(NumberFormat, "{0:G}", new object[]
						{
							num
						});
					}
				}

				public override string GetValueString(int decimals)
				{
					return GetValueString(real_val, decimals);
				}

				public string GetAlternateValueString(int decimals)
				{
					return GetValueString(alternate_val, decimals);
				}

				/// <summary>
				/// For decimals of 0 or more, magnitudes below 1e-7 print "0", and values that
				/// round to zero print "&lt;0" or "&gt;0" by sign. Others use a pattern with up to
				/// decimals optional places, which drops trailing zeros: with 2, 3.10 gives "3.1"
				/// and 0.004 gives "&gt;0". Negative codes go to GetMeasuringInstrumentValueString,
				/// and any exception falls back to GetValueString(decimals).
				/// </summary>
				public override string GetQVValueString(int decimals)
				{
					double num;
					string text;
					try
					{
						num = mo_unit.Convert(real_val, unit);
						if (decimals < 0)
						{
							text = GetMeasuringInstrumentValueString(decimals);
						}
						else
						{
							double num2 = Math.Round(num, decimals);
							string text2;
							if (Math.Abs(num) < 1E-07)
							{
								text2 = "0";
							}
							else if (num2 == 0.0 && num < 0.0)
							{
								text2 = "<0";
							}
							else if (num2 == 0.0 && num > 0.0)
							{
								text2 = ">0";
							}
							else
							{
								string text3 = "{0:#########0";
								if (decimals > 0)
								{
									text3 += ".";
									for (int i = 0; i < decimals; i++)
									{
										text3 += "#";
									}
								}
								text3 += "}";
								text2 = string.Format(NumberFormat, text3, new object[]
								{
									num
								});
							}
							text = text2;
						}
					}
					catch
					{
						return GetValueString(decimals);
					}
					return text;
				}

				/// <summary>
				/// Negative codes behave as in GetValueString. For decimals of 0 or more, the
				/// number is a budget of digits: the integer-digit count, ceil(log10) of the
				/// rounded magnitude but at least 0, is subtracted to get the fixed decimals, never
				/// below 0. With 4, 123.456 has 3 integer digits and prints "123.5", while 0.5
				/// prints "0.5000". Above 12 integer digits, general format is used; the zero
				/// threshold here is 1e-8.
				/// </summary>
				public override string GetMeasuringInstrumentValueString(int decimals)
				{
					double num;
					string text;
					try
					{
						num = mo_unit.Convert(real_val, unit);
						if (decimals < 0)
						{
							if (decimals == -30)
							{
								if (Math.Abs(num) >= 10.0)
								{
									text = string.Format(NumberFormat, "{0:G}", new object[]
									{
										Math.Round(num)
									});
								}
								else if (Math.Abs(num) >= 1.0)
								{
									text = string.Format(NumberFormat, "{0:F1}", new object[]
									{
										Math.Round(num, 1)
									});
								}
								else
								{
									text = string.Format(NumberFormat, "{0:F2}", new object[]
									{
										Math.Round(num, 2)
									});
								}
							}
							else if (decimals == -40)
							{
								text = string.Format(NumberFormat, "{0:x}", (long)Math.Round(num));
							}
							else if (decimals == -41)
							{
								text = string.Format(NumberFormat, "{0:X}", (long)Math.Round(num));
							}
							else
							{
								text = string.Format(NumberFormat, "{0:G}", new object[]
								{
									num
								});
							}
						}
						else
						{
							double num2 = Math.Round(num, decimals);
							string text2;
							if (Math.Abs(num) < 1E-08)
							{
								text2 = "0";
							}
							else if (num2 == 0.0 && num < 0.0)
							{
								text2 = "<0";
							}
							else if (num2 == 0.0 && num > 0.0)
							{
								text2 = ">0";
							}
							else
							{
								int num3 = (int)Math.Ceiling(Math.Log10(Math.Abs(num2)));
								if (num3 > 12)
								{
									text2 = string.Format(NumberFormat, "{0:G" + decimals.ToString() + "}", new object[]
									{
										num
									});
								}
								else
								{
									if (num3 < 0)
									{
										num3 = 0;
									}
									decimals -= num3;
									if (decimals < 0)
									{
										decimals = 0;
									}
									text2 = string.Format(NumberFormat, "{0:F" + decimals.ToString() + "}", new object[]
									{
										num
									});
								}
							}
							text = text2;
						}
					}
					catch
					{
						return GetValueString(decimals);
					}
					return text;
				}

				/// <summary>
				/// Formats the stored value in mo_unit without conversion; rounding applies only
				/// above 10^-decimals.
				/// </summary>
				public override string GetMoUnitValueString(int decimals)
				{
					if (decimals < 0)
					{
						return string.Format(NumberFormat, "{0:G}", new object[]
						{
							real_val
						});
					}
					double num = real_val;
					if (Math.Abs(num) > Math.Pow(10.0, (double)(-(double)decimals)))
					{
						num = Math.Round(num, decimals);
					}
					return string.Format(NumberFormat, "{0:G" + (decimals + 1).ToString() + "}", num);
				}

				public override string GetMinMaxString(string unit_str)
				{
					return GetMinMaxString(unit_str, -1);
				}

				/// <summary>
				/// Converts min and max from mo_unit into unit_str and prints "min .. max" with 8
				/// or decimals+1 significant digits.
				/// </summary>
				public override string GetMinMaxString(string unit_str, int decimals)
				{
					bool flag = false;
					string text;
					if (decimals < 0)
					{
						text = string.Format(NumberFormat, "{0:G8} .. {1:G8}", new object[]
						{
							mo_unit.GetUnitValue(min, unit_str),
							mo_unit.GetUnitValue(max, unit_str)
						});
					}
					else
					{
						text = string.Format(NumberFormat, "{0:G" + (decimals + 1).ToString() + "} .. {1:G" + (decimals + 1).ToString() + "}", new object[]
						{
							mo_unit.GetUnitValue(min, unit_str),
							mo_unit.GetUnitValue(max, unit_str)
						});
					}
					if (flag)
					{
						text = "(" + text + " " + unit_str + ")";
					}
					return text;
				}

				/// <summary>
				/// Slider strings are rounded in the target unit before formatting; negative
				/// decimals give general format.
				/// </summary>
				public override string GetSliderMinString(string unit_str, int decimals)
				{
					if (decimals < 0)
					{
						return string.Format(NumberFormat, "{0:G}", new object[]
						{
							mo_unit.GetUnitValue(slider_min, unit_str)
						});
					}
					return string.Format(NumberFormat, "{0:G" + (decimals + 1).ToString() + "}", new object[]
					{
						Math.Round(mo_unit.GetUnitValue(slider_min, unit_str), decimals)
					});
				}

				public override string GetSliderMaxString(string unit_str, int decimals)
				{
					if (decimals < 0)
					{
						return string.Format(NumberFormat, "{0:G}", new object[]
						{
							mo_unit.GetUnitValue(slider_max, unit_str)
						});
					}
					return string.Format(NumberFormat, "{0:G" + (decimals + 1).ToString() + "}", new object[]
					{
						Math.Round(mo_unit.GetUnitValue(slider_max, unit_str), decimals)
					});
				}

				public override double GetMoUnitValue()
				{
					return real_val;
				}

				/// <summary>
				/// Scales the stored value by the largest step from 1e15 down to 1e-15 that it
				/// reaches, appends that step's letter, and formats 5 significant digits with
				/// SharedResources._f138_. For example, 4700 prints as 4.7 followed by "k". The
				/// 1e-6 step uses a suffix built from a fixed two-byte UTF-16 sequence. Zero,
				/// negative values and values below 1e-15 fall through to default_val_str.
				/// </summary>
				public string GetEngineeringString(string default_val_str)
				{
					try
					{
						if (real_val >= 1E+15)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val / 1E+15
							}) + "P";
						}
						if (real_val >= 1E+12)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val / 1E+12
							}) + "T";
						}
						if (real_val >= 1E+09)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val / 1E+09
							}) + "G";
						}
						if (real_val >= 1E+06)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val / 1E+06
							}) + "M";
						}
						if (real_val >= 1000.0)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val / 1000.0
							}) + "k";
						}
						if (real_val >= 1.0)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val
							});
						}
						if (real_val >= 0.001)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val * 1000.0
							}) + "m";
						}
						if (real_val >= 1E-06)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val * 1000000.0
							}) + Encoding.Unicode.GetString(new byte[]
							{
								188,
								3
							});
						}
						if (real_val >= 1E-09)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val * 1E+09
							}) + "n";
						}
						if (real_val >= 1E-12)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val * 1E+12
							}) + "p";
						}
						if (real_val >= 1E-15)
						{
							return string.Format(SharedResources._f138_, "{0:G5}", new object[]
							{
								real_val * 1E+15
							}) + "f";
						}
					}
					catch
					{
					}
					return default_val_str;
				}

				/// <summary>
				/// An empty unit_str returns the stored mo_unit value; otherwise the value is
				/// converted from mo_unit.
				/// </summary>
				public override double GetValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return real_val;
					}
					return mo_unit.GetUnitValue(real_val, unit_str);
				}

				public override double GetPreviousValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return previous_real_val;
					}
					return mo_unit.GetUnitValue(previous_real_val, unit_str);
				}

				public override double GetMoUnitMinValue()
				{
					return min;
				}

				public override double GetMinValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return min;
					}
					return mo_unit.GetUnitValue(min, unit_str);
				}

				public override double GetMoUnitMaxValue()
				{
					return max;
				}

				public override double GetMaxValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return max;
					}
					return mo_unit.GetUnitValue(max, unit_str);
				}

				public override double GetSliderMoUnitMinValue()
				{
					return slider_min;
				}

				public override double GetSliderMinValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return slider_min;
					}
					return mo_unit.GetUnitValue(slider_min, unit_str);
				}

				public override double GetSliderMoUnitMaxValue()
				{
					return slider_max;
				}

				public override double GetSliderMaxValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return slider_max;
					}
					return mo_unit.GetUnitValue(slider_max, unit_str);
				}

				/// <summary>
				/// Forces the value into [min, max]. A parameter named "spec_heat" that is above
				/// max is first divided by 1,000,000, so 4.2e9 with max 10,000 becomes 4200 and
				/// then passes. min is applied before max, so when min is above max the result is
				/// max.
				/// </summary>
				public void ClampValue()
				{
					if (real_val > max && name == "spec_heat")
					{
						real_val /= 1000000.0;
					}
					if (real_val < min)
					{
						real_val = min;
					}
					if (real_val > max)
					{
						real_val = max;
					}
				}

				/// <summary>
				/// Current value in mo_unit; every input path converts into it and every display
				/// path converts out of it.
				/// </summary>
				private double real_val;

				private double min;

				private double max;

				private double slider_min;

				private double slider_max;

				private double real_start_val;

				/// <summary>
				/// Value before the most recent assignment, read by HasChanged and
				/// GetPreviousValue.
				/// </summary>
				private double previous_real_val;

				/// <summary>
				/// Last value that SetValue(time, val) counted as a change.
				/// </summary>
				private double last_changed_val;

				/// <summary>
				/// DateTime ticks of the last timed recording, used together with latency_ms.
				/// </summary>
				private long last_record_ticks;

				/// <summary>
				/// Minimum milliseconds between recordings of an unchanged value; 0 records on
				/// every timed set or refresh.
				/// </summary>
				public int latency_ms;

				private double alternate_val;

				/// <summary>
				/// Fixed en-US number format without user overrides, so parsing and printing use
				/// '.' as the decimal separator whatever the machine's culture.
				/// </summary>
				public static NumberFormatInfo NumberFormat = new CultureInfo("en-US", false).NumberFormat;
			}

			public partial class FTParameterInt : FTParameter
			{
				/// <summary>
				/// Slider limits start equal to min and max; the start value also sets
				/// HasStartValue.
				/// </summary>
				public FTParameterInt(string slot_name, string old_slot_name, int val, int min_val, int max_val, int start_val)
				{
					name = slot_name;
					old_name = old_slot_name;
					int_val = val;
					min = (slider_min = min_val);
					max = (slider_max = max_val);
					int_start_val = start_val;
					HasStartValue = true;
				}

				public FTParameterInt(string slot_name, string old_slot_name, int val, int min_val, int max_val)
				{
					name = slot_name;
					old_name = old_slot_name;
					int_val = val;
					min = (slider_min = min_val);
					max = (slider_max = max_val);
				}

				/// <summary>
				/// If an untimed setter changed the value since the last timed call, the old value
				/// is first recorded 1e-9 before time, so the recorded series jumps at time instead
				/// of sloping across the gap; then the current value is recorded. Example: 0 set to
				/// 1 without a time, then RefreshValue(2.0), records (1.999999999, 0) and (2.0, 1).
				/// </summary>
				public override void RefreshValue(double time)
				{
					if (changed_pending)
					{
						changed_pending = false;
						if (Recorder != null && time > 1E-09)
						{
							Record(time - 1E-09, (double)previous_int_val);
						}
					}
					previous_int_val = int_val;
					if (Recorder != null)
					{
						Record(time, (double)int_val);
					}
				}

				public override bool HasChanged()
				{
					try
					{
						if (int_val != previous_int_val)
						{
							return true;
						}
					}
					catch
					{
					}
					return false;
				}

				public override void ResetChanged()
				{
					try
					{
						previous_int_val = int_val;
					}
					catch
					{
					}
				}

				public override bool ValueEqual(FTParameter p)
				{
					try
					{
						if (p is FTParameterInt && unit.GetType() == p.unit.GetType())
						{
							FTParameterInt ftparameterInt = p as FTParameterInt;
							if (int_val != ftparameterInt.int_val || unit.GetUnitString() != ftparameterInt.unit.GetUnitString())
							{
								return false;
							}
							return true;
						}
					}
					catch
					{
					}
					return false;
				}

				public override bool SetValue(FTParameter p)
				{
					try
					{
						if (p is FTParameterInt && unit.GetType() == p.unit.GetType())
						{
							FTParameterInt ftparameterInt = p as FTParameterInt;
							if (int_val != ftparameterInt.int_val || unit.GetUnitString() != ftparameterInt.unit.GetUnitString())
							{
								previous_int_val = int_val;
								int_val = ftparameterInt.int_val;
								unit.SetUnit(ftparameterInt.unit.GetUnitString());
								return true;
							}
						}
					}
					catch
					{
					}
					return false;
				}

				/// <summary>
				/// A timed change; any time below 0.01 counts as a change. A pending untimed change
				/// is recorded first. Then, on change, the old value is recorded 1e-9 before time
				/// and the new one at time, so going from 3 to 4 at 5.0 records (4.999999999, 3)
				/// and (5.0, 4).
				/// </summary>
				public override bool SetValue(double time, int val)
				{
					bool result = time < 0.01 || int_val != val;
					if (changed_pending)
					{
						changed_pending = false;
						if (Recorder != null && time > 1E-09)
						{
							Record(time - 1E-09, (double)previous_int_val);
						}
					}
					previous_int_val = int_val;
					int_val = val;
					if (Recorder != null)
					{
						if (result && time > 1E-09)
						{
							Record(time - 1E-09, (double)previous_int_val);
						}
						Record(time, (double)val);
					}
					return result;
				}

				/// <summary>
				/// Untimed setters store the value, switch unit to unit_str and set changed_pending
				/// on change, leaving the step to be recorded by the next timed call.
				/// </summary>
				public override bool SetValue(int val, string unit_str)
				{
					bool result = int_val != val;
					unit.SetUnit(unit_str);
					previous_int_val = int_val;
					int_val = val;
					if (result)
					{
						changed_pending = true;
					}
					return result;
				}

				public override bool SetValue(int val)
				{
					bool result = int_val != val;
					previous_int_val = int_val;
					int_val = val;
					if (result)
					{
						changed_pending = true;
					}
					return result;
				}

				/// <summary>
				/// Rounds with Math.Round's default to-even rule, so 2.5 becomes 2 and 3.5 becomes
				/// 4.
				/// </summary>
				public override bool SetValue(double val, string unit_str)
				{
					int num = (int)Math.Round(val);
					bool result = int_val != num;
					unit.SetUnit(unit_str);
					previous_int_val = int_val;
					int_val = num;
					if (result)
					{
						changed_pending = true;
					}
					return result;
				}

				public override bool SetValue(double val)
				{
					int num = (int)Math.Round(val);
					bool result = int_val != num;
					previous_int_val = int_val;
					int_val = num;
					if (result)
					{
						changed_pending = true;
					}
					return result;
				}

				/// <summary>
				/// Parses with int.Parse in the current culture; failures are ignored.
				/// </summary>
				public override void SetValue(string value_str, string unit_str)
				{
					try
					{
						SetValue(int.Parse(value_str), unit_str);
					}
					catch
					{
					}
				}

				public override string GetValueString()
				{
					return int_val.ToString();
				}

				/// <summary>
				/// -40 and -41 give lowercase or uppercase hex, so 255 prints as "ff" or "FF"; any
				/// other decimals value prints the plain integer.
				/// </summary>
				public override string GetValueString(int decimals)
				{
					if (decimals == -40)
					{
						return string.Format("{0:x}", int_val);
					}
					if (decimals == -41)
					{
						return string.Format("{0:X}", int_val);
					}
					return int_val.ToString();
				}

				/// <summary>
				/// Converts from unit, the display unit object, into unit_str.
				/// </summary>
				public override double GetValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return (double)int_val;
					}
					return unit.GetUnitValue((double)int_val, unit_str);
				}

				public override double GetPreviousValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return (double)previous_int_val;
					}
					return unit.GetUnitValue((double)previous_int_val, unit_str);
				}

				public override string GetMinMaxString(string unit_str, int decimals)
				{
					return GetMinMaxString(unit_str);
				}

				/// <summary>
				/// Prints "(min .. max)" as integers; unit_str and decimals are not used.
				/// </summary>
				public override string GetMinMaxString(string unit_str)
				{
					return string.Format("({0:D} .. {1:D})", min, max);
				}

				public override double GetMoUnitMinValue()
				{
					return (double)min;
				}

				public override double GetMinValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return (double)min;
					}
					return mo_unit.GetUnitValue((double)min, unit_str);
				}

				public override double GetMoUnitMaxValue()
				{
					return (double)max;
				}

				public override double GetMaxValue(string unit_str)
				{
					if (string.IsNullOrEmpty(unit_str))
					{
						return (double)max;
					}
					return mo_unit.GetUnitValue((double)max, unit_str);
				}

				public int int_val;

				public int min;

				public int max;

				public int slider_min;

				public int slider_max;

				public int int_start_val;

				public int previous_int_val;

				/// <summary>
				/// Set by untimed setters on change and consumed by the next SetValue(time, val) or
				/// RefreshValue, which records the step.
				/// </summary>
				public bool changed_pending;
			}

			public partial class FTParameterString : FTParameter
			{
				public FTParameterString(string slot_name, string old_slot_name, string val)
				{
					name = slot_name;
					old_name = old_slot_name;
					string_val = val;
				}

				public FTParameterString(string slot_name, string old_slot_name, string val, string start_val)
				{
					name = slot_name;
					old_name = old_slot_name;
					string_val = val;
					string_start_val = start_val;
					HasStartValue = true;
				}

				public override void RefreshValue(double time)
				{
					SetValue(time, string_val);
				}

				/// <summary>
				/// Returns true only when the text differs.
				/// </summary>
				public override bool SetValue(string val)
				{
					if (string_val != val)
					{
						string_val = val;
						return true;
					}
					return false;
				}

				/// <summary>
				/// Turns an integer into text. With a mapping, the text becomes the first name
				/// whose number equals val, and stays unchanged when none does; without one, 0
				/// gives "OPEN" and anything else "CLOSED". Example: the mapping {"LOW": 0, "HIGH":
				/// 1} and val 1 give "HIGH". unit_str is not used.
				/// </summary>
				public override bool SetValue(int val, string unit_str)
				{
					string result = string_val;
					if (mo_value_mapping != null)
					{
						foreach (string key in mo_value_mapping.Keys)
						{
							if (mo_value_mapping[key] == val)
							{
								string_val = key;
								break;
							}
						}
					}
					else
					{
						string_val = ((val == 0) ? "OPEN" : "CLOSED");
					}
					return result != string_val;
				}

				/// <summary>
				/// Same conversion as above; the raw integer, not the text, is recorded.
				/// </summary>
				public override bool SetValue(double time, int val)
				{
					string result = string_val;
					if (mo_value_mapping != null)
					{
						foreach (string key in mo_value_mapping.Keys)
						{
							if (mo_value_mapping[key] == val)
							{
								string_val = key;
								break;
							}
						}
					}
					else
					{
						string_val = ((val == 0) ? "OPEN" : "CLOSED");
					}
					if (Recorder != null)
					{
						Record(time, val);
					}
					return result != string_val;
				}

				/// <summary>
				/// Assigns directly, with no change report; unit_str is not used.
				/// </summary>
				public override void SetValue(string value_str, string unit_str)
				{
					string_val = value_str;
				}

				public override string GetValueString()
				{
					return string_val;
				}

				public string string_val;

				public string string_start_val;
			}

			public partial class FTParameterBool : FTParameter
			{
				public FTParameterBool(string slot_name, string old_slot_name, bool val)
				{
					name = slot_name;
					old_name = old_slot_name;
					bool_val = val;
				}

				public FTParameterBool(string slot_name, string old_slot_name, bool val, bool start_val)
				{
					name = slot_name;
					old_name = old_slot_name;
					bool_val = val;
					bool_start_val = start_val;
					HasStartValue = true;
				}

				public bool GetBool()
				{
					return bool_val;
				}

				public override bool SetValue(bool val)
				{
					bool result = bool_val != val;
					bool_val = val;
					return result;
				}

				/// <summary>
				/// Any time below 0.01 counts as a change. On a change with a recorder present, the
				/// old state is recorded as 0 or 1 at 1e-9 before time, then the new state at time.
				/// </summary>
				public override bool SetValue(double time, bool val)
				{
					bool result = time < 0.01 || bool_val != val;
					bool previous = bool_val;
					bool_val = val;
					if (Recorder != null)
					{
						if (result && time > 1E-09)
						{
							Record(time - 1E-09, previous ? 1 : 0);
						}
						Record(time, val ? 1 : 0);
					}
					return result;
				}

				/// <summary>
				/// bool.Parse accepts "True" or "False" in any letter case; anything else is
				/// ignored.
				/// </summary>
				public override void SetValue(string value_str, string unit_str)
				{
					try
					{
						SetValue(bool.Parse(value_str));
					}
					catch
					{
					}
				}

				public override string GetValueString()
				{
					return bool_val.ToString();
				}

				public bool bool_val;

				public bool bool_start_val;
			}

			/// <summary>
			/// Named slot value held in an untyped list; type records what the list should hold,
			/// but the accessors do not check it.
			/// </summary>
			public class KBSlot
			{
				public KBSlot(string slot_name)
				{
					name = slot_name;
				}

				public string name;

				public SlotType type;

				/// <summary>
				/// Each typed accessor reads element 0 with a cast, throwing on an empty list or a
				/// different element type. Setters overwrite a single element in place or reset the
				/// list to exactly that one element, so ["a", "b"] set to "c" becomes ["c"].
				/// </summary>
				public int IntValue
				{
					get
					{
						return (int)values[0];
					}
					set
					{
						if (values.Count == 1)
						{
							values[0] = value;
							return;
						}
						values.Clear();
						values.Add(value);
					}
				}

				public double FloatValue
				{
					get
					{
						return (double)values[0];
					}
					set
					{
						if (values.Count == 1)
						{
							values[0] = value;
							return;
						}
						values.Clear();
						values.Add(value);
					}
				}

				public string StringValue
				{
					get
					{
						return (string)values[0];
					}
					set
					{
						if (values.Count == 1)
						{
							values[0] = value;
							return;
						}
						values.Clear();
						values.Add(value);
					}
				}

				public bool BoolValue
				{
					get
					{
						return (bool)values[0];
					}
					set
					{
						if (values.Count == 1)
						{
							values[0] = value;
							return;
						}
						values.Clear();
						values.Add(value);
					}
				}

				public KBClass ObjectValue
				{
					get
					{
						return (KBClass)values[0];
					}
					set
					{
						if (values.Count == 1)
						{
							values[0] = value;
							return;
						}
						values.Clear();
						values.Add(value);
					}
				}

				/// <summary>
				/// Element 0 is the scalar value; AddSlotString appends further entries for
				/// multi-valued string slots.
				/// </summary>
				public ArrayList values = new ArrayList();

				public enum SlotType
				{
					INT,
					FLOAT,
					STRING,
					BOOLEAN,
					SYMBOL,
					OBJECT
				}
			}
		}

		/// <summary>
		/// Flat record of one parameter for listing and searching, copied from a parameter and its
		/// class at construction; later changes to them are not reflected here.
		/// </summary>
		public class ParameterEntry
		{
			public string Key;

			public string ClassTitle;

			public string ParamName;

			public string DisplayName;

			public string DialogGroup;

			public bool Visible;

			public int Order;

			public ParameterEntry(string key, KBClass.FTParameter p, KBClass kb_class, string dialog_group, bool visible)
			{
				Key = key;
				ClassTitle = kb_class.Title;
				ParamName = p.name;
				DisplayName = p.display_name;
				// A null group becomes empty, so SearchText and ToString never see null.
				DialogGroup = dialog_group ?? "";
				Visible = visible;
				Order = p.order;
			}

			/// <summary>
			/// Display name, class title and group joined with spaces.
			/// </summary>
			public string SearchText
			{
				get
				{
					return DisplayName + " " + ClassTitle + " " + DialogGroup;
				}
			}

			/// <summary>
			/// Translates the display name, or "name, group" when a group is set, through TransProg
			/// with the extra argument true.
			/// </summary>
			public override string ToString()
			{
				if (string.IsNullOrWhiteSpace(DialogGroup))
				{
					return SharedResources.TransProg(DisplayName, true);
				}
				return SharedResources.TransProg(DisplayName + ", " + DialogGroup, true);
			}
		}

		/// <summary>
		/// Text attached to a component type and a list of model names, with a condition string;
		/// shown translated.
		/// </summary>
		public class KBHint
		{
			public string ComponentType;

			public List<string> MoNames;

			public string Text;

			public string condition;

			public KBHint(string ct, List<string> mo, string text, string cd)
			{
				ComponentType = ct;
				MoNames = mo;
				Text = text;
				condition = cd;
			}

			/// <summary>
			/// Returns Text through SharedResources.TransProg.
			/// </summary>
			public override string ToString()
			{
				return SharedResources.TransProg(Text);
			}
		}
	}
}
