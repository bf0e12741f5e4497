/*
 * Gathers terminals, cables, harnesses, tri-connectors and switching data from circuit components
 * so that terminal jumpers, tube and wire lists and switching tables can be built. Simple getters
 * filter Components by object type. The assign helpers group terminals under strips and cables
 * under harnesses by container ID. GetPotentialTriConnectors supplies the potential groups that
 * UpdateTerminalJumpers passes to the recursive FindConnectedTerminals, which shares a cache and a
 * visited table across calls. Most methods swallow exceptions and keep whatever partial result
 * they had, or return null.
 */
namespace GalriVia;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

public partial class FTCircuit
{
	/// <summary>
	/// Skips text components and scans each connector. A tube or wire line with a non-empty
	/// designation is recorded by line ID against circ when the line is shown in lists or its ID is
	/// in all_wire_ids. Dictionary.Add throws on a key already present, so each line ID must arrive
	/// once. Components that touch a tube or wire and have a potential add their Potential value to
	/// all_potentials.
	/// </summary>
	private static void CollectTubesWiresAndPotentials(Dictionary<long, FTCircuit> all_tubes, Dictionary<long, FTCircuit> all_wires, Dictionary<long, long> all_wire_ids, Dictionary<string, List<FTComponent>> all_potentials, List<FTConnector> buffer, FTCircuit circ)
	{
		foreach (FTComponent component in circ.Components)
		{
			if (component.ObjType == FTObject.ObjectType.Text)
			{
				continue;
			}
			// Set once the component touches a tube or wire, either through its own line or
			// through the line of the connector it is joined to.
			bool flag = false;
			FTConnector[] allConnectors = component.GetAllConnectors(buffer);
			foreach (FTConnector val in allConnectors)
			{
				if (val.connection != null && val.line != null && val.IsTube)
				{
					flag = true;
					if (!string.IsNullOrEmpty(val.line.designation) && (val.line.display_in_tube_or_wiring_lists || all_wire_ids.ContainsKey(val.line.ID)))
					{
						all_tubes.Add(val.line.ID, circ);
					}
				}
				else
				{
					// A connector with no line of its own still counts when its partner carries
					// the tube line; this only sets the flag and records nothing.
					if (!flag && val.connection != null && val.connection.line != null && val.connection.IsTube)
					{
						flag = true;
					}
					if (val.connection != null && val.line != null && val.IsWire)
					{
						flag = true;
						if (!string.IsNullOrEmpty(val.line.designation) && (val.line.display_in_tube_or_wiring_lists || all_wire_ids.ContainsKey(val.line.ID)))
						{
							all_wires.Add(val.line.ID, circ);
						}
					}
					else if (!flag && val.connection != null && val.connection.line != null && val.connection.IsWire)
					{
						flag = true;
					}
				}
			}
			// Same as flag && HasPotential, so only components joined to a tube or wire contribute
			// a potential.
			if (!(!flag || !component.HasPotential))
			{
				string text = component.GetPropertyValue(FTConst.Potential);
				if (!string.IsNullOrEmpty(text))
				{
					// Each potential value keeps one list, and a component appears in it at most
					// once.
					if (!all_potentials.ContainsKey(text))
					{
						List<FTComponent> value = new List<FTComponent> { component };
						all_potentials.Add(text, value);
					}
					else if (!all_potentials[text].Contains(component))
					{
						all_potentials[text].Add(component);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns terminal strips in Components order, or an empty array when there are none.
	/// </summary>
	public FTComponent[] GetTerminalStrips()
	{
		ComponentList<FTComponent> val = new ComponentList<FTComponent>();
		foreach (FTComponent component in Components)
		{
			if (component.ObjType == FTObject.ObjectType.TerminalStrip)
			{
				val.Add(component);
			}
		}
		return val.ToArray();
	}

	/// <summary>
	/// Enumerates under lock(this). An empty list means no labelled position sensors were found;
	/// null means an exception was thrown during the scan.
	/// </summary>
	public List<string> GetPositionSensorLabels()
	{
		try
		{
			List<string> list = new List<string>();
			lock (this)
			{
				foreach (FTComponent component in Components)
				{
					if (component.IsPositionSensor && !string.IsNullOrEmpty(component.designation))
					{
						list.Add(component.designation);
					}
				}
				return list;
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// For each terminal with a non-null _f1080_, finds its strip: first a strip whose terminal
	/// entries list the terminal's ID, otherwise the first strip whose designation equals _f1080_.
	/// It then stores the terminal under terminals[stripID][terminalID]. Cancellation or an
	/// exception leaves the entries added so far.
	/// </summary>
	private static void AssignTerminalsToStrips(FTComponent[] terms, FTComponent[] strips, Hashtable cache, Dictionary<long, Dictionary<long, FTComponent>> terminals, DesignationFormat format, string separator, string prefix, string suffix, BackgroundWorker worker)
	{
		try
		{
			foreach (FTComponent val in terms)
			{
				// -1 means no strip found, and only IDs above zero count as found. A strip with ID
				// 0 therefore never receives terminals.
				long num = -1L;
				if (val.ObjType != FTObject.ObjectType.Terminal || val.Terminal == null)
				{
					continue;
				}
				if (worker != null && worker.CancellationPending)
				{
					return;
				}
				if (val.Terminal._f1080_ != null)
				{
					foreach (FTComponent val2 in strips)
					{
						if (val2.ObjType == FTObject.ObjectType.TerminalStrip
						&& val2.TerminalStrip != null
						&& val2.TerminalStrip.terminals != null)
						{
							foreach (FTComponent.TerminalStripInfo.TerminalEntry val3 in val2.TerminalStrip.terminals)
							{
								if (val3.item_id == val.ID)
								{
									num = val2.ID;
									break;
								}
							}
							// Stops the outer strip loop once an entry match is found, so the
							// first listing strip wins.
							if (num > 0)
							{
								break;
							}
						}
					}
					// The designation fallback runs only when no strip lists the terminal
					// explicitly.
					if (num < 0)
					{
						foreach (FTComponent val4 in strips)
						{
							if (val4.ObjType == FTObject.ObjectType.TerminalStrip && val4.designation == val.Terminal._f1080_)
							{
								num = val4.ID;
								break;
							}
						}
					}
				}
				if (num > 0)
				{
					if (!terminals.ContainsKey(num))
					{
						terminals.Add(num, new Dictionary<long, FTComponent>());
					}
					var val8 = terminals[num];
					// A terminal ID already present under that strip is not added again.
					if (!val8.ContainsKey(val.ID))
					{
						val8.Add(val.ID, val);
					}
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns harness components in Components order.
	/// </summary>
	public FTComponent[] GetHarnesses()
	{
		ComponentList<FTComponent> val = new ComponentList<FTComponent>();
		foreach (FTComponent component in Components)
		{
			if (component.ObjType == FTObject.ObjectType.Harness)
			{
				val.Add(component);
			}
		}
		return val.ToArray();
	}

	/// <summary>
	/// Returns cable components in Components order.
	/// </summary>
	public FTComponent[] GetCables()
	{
		ComponentList<FTComponent> val = new ComponentList<FTComponent>();
		foreach (FTComponent component in Components)
		{
			if (component.ObjType == FTObject.ObjectType.Cable)
			{
				val.Add(component);
			}
		}
		return val.ToArray();
	}

	/// <summary>
	/// Selects by IsDevice rather than by a single object type.
	/// </summary>
	public FTComponent[] GetDevices()
	{
		ComponentList<FTComponent> val = new ComponentList<FTComponent>();
		foreach (FTComponent component in Components)
		{
			if (component.IsDevice)
			{
				val.Add(component);
			}
		}
		return val.ToArray();
	}

	/// <summary>
	/// Works like AssignTerminalsToStrips for cables and harnesses. Virtual cables are skipped. A
	/// harness is matched first by a cable entry with the cable's ID, then by designation equal to
	/// harness_designation. Results go into cables as harness ID mapped to a Hashtable of cable ID
	/// to cable.
	/// </summary>
	private static void AssignCablesToHarnesses(FTComponent[] cbls, FTComponent[] harnesses, Hashtable cache, Hashtable cables, DesignationFormat format, string separator, string prefix, string suffix, BackgroundWorker worker)
	{
		try
		{
			foreach (FTComponent val in cbls)
			{
				long num = -1L;
				if (val.ObjType != FTObject.ObjectType.Cable || val.Cable == null || val.Cable.is_virtual)
				{
					continue;
				}
				if (worker != null && worker.CancellationPending)
				{
					return;
				}
				if (val.Cable.harness_designation != null)
				{
					foreach (FTComponent val2 in harnesses)
					{
						if (val2.ObjType == FTObject.ObjectType.Harness && val2._e16b_ != null && val2._e16b_.cables != null)
						{
							foreach (FTComponent.HarnessInfo.HarnessCable val3 in val2._e16b_.cables)
							{
								if (val3.Id == val.ID)
								{
									num = val2.ID;
									break;
								}
							}
							if (num > 0)
							{
								break;
							}
						}
					}
					if (num < 0)
					{
						foreach (FTComponent val4 in harnesses)
						{
							if (val4.ObjType == FTObject.ObjectType.Harness && val4.designation == val.Cable.harness_designation)
							{
								num = val4.ID;
								break;
							}
						}
					}
				}
				if (num > 0)
				{
					// The Hashtable indexer returns null for a missing key, so this one read both
					// fetches the inner table and detects that it is absent.
					Hashtable hashtable = (Hashtable)cables[num];
					if (hashtable == null)
					{
						hashtable = new Hashtable();
						cables.Add(num, hashtable);
					}
					if (!hashtable.ContainsKey(val.ID))
					{
						hashtable.Add(val.ID, val);
					}
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Returns tri-connectors that have a potential, excluding the one with ID exclude_id. A
	/// candidate is kept when type is NA, when its tri-con type equals type, or when its potential
	/// equals the excluded component's potential. With only_free set, tri-connectors whose
	/// potential occurs more than once among the candidates are removed. Returns null if an
	/// exception is thrown.
	/// </summary>
	public FTComponent[] GetPotentialTriConnectors(FTObject.SymbolType type, bool only_free, long exclude_id, FTProject prj)
	{
		try
		{
			FTComponent[] components = null;
			// Uses the project-wide index when this circuit is indexed, so matches can come from
			// other circuits.
			// (In this model the project tree lists the tri-connectors of all its pages, _f435d_.)
			if (prj != null && prj.circuit_tree != null && prj._f2e71_(this))
			{
				components = prj.circuit_tree._f435d_();
			}
			else
			{
				components = Components.ToArray();
			}
			if (components != null)
			{
				ComponentList<FTComponent> val = new ComponentList<FTComponent>(components.Length, 0d);
				Dictionary<string, int> dictionary = new Dictionary<string, int>(components.Length);
				// Stays empty when no component has ID exclude_id, for example -1, so the
				// potential-match clause can never be true.
				string text = string.Empty;
				FTComponent[] array = components;
				foreach (FTComponent val2 in array)
				{
					if (val2.ID == exclude_id)
					{
						text = val2.GetPropertyValue(FTConst.Potential);
						break;
					}
				}
				array = components;
				foreach (FTComponent val3 in array)
				{
					if (val3.ID == exclude_id
						|| val3.ObjType != FTObject.ObjectType.TriConnector
						|| !val3.HasPotential)
						continue;

					// An exception from GetTriConType only skips adding this candidate; it is
					// still counted below.
					try
					{
						if (type == FTObject.SymbolType.NA
							|| val3.GetTriConType() == type
							|| !string.IsNullOrEmpty(text)
								&& text == val3.GetPropertyValue(FTConst.Potential))
						{
							val.Add(val3);
						}
					}
					catch
					{
					}
					// Counts every candidate that passed the first filter, whether or not it
					// matched. For example, potentials A, A, B give A=2 and B=1.
					if (only_free)
					{
						string text2 = val3.GetPropertyValue(FTConst.Potential);
						if (!string.IsNullOrEmpty(text2))
						{
							if (!dictionary.ContainsKey(text2))
							{
								dictionary.Add(text2, 1);
							}
							else
							{
								dictionary[text2]++;
							}
						}
					}
				}
				// When only_free is false, the counts stay empty and the removal loop below
				// deletes nothing; returning here just skips that loop for the NA case.
				if (!only_free && type == FTObject.SymbolType.NA)
				{
					return val.ToArray();
				}
				// Iterates a copy because Remove changes val. Continuing the example, both A
				// connectors are dropped and the B connector is kept.
				foreach (FTComponent val4 in val.ToArray())
				{
					string text3 = val4.GetPropertyValue(FTConst.Potential);
					if (!string.IsNullOrEmpty(text3)
						&& dictionary.ContainsKey(text3)
						&& dictionary[text3] > 1)
					{
						val.Remove(val4);
					}
				}
				return val.ToArray();
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Follows con to its partner. If the partner is a tri-connector, the walk continues
	/// recursively through the tri-connector's other connected connectors, and also through the
	/// connectors of tri-connectors that share its potential. It collects partner terminal
	/// connectors that belong to strip term_stip. Results are cached by connector ID, strip and
	/// level; found_level is not part of the key.
	/// </summary>
	public static List<FTConnector> FindConnectedTerminals(FTConnector con, Hashtable cache, Hashtable visited, string term_stip, int level, int found_level, Dictionary<string, List<FTComponent>> potentials)
	{
		string text = con.ID.ToString() + "\t" + term_stip + "\t" + level.ToString();
		if (cache.ContainsKey(text))
		{
			return (List<FTConnector>)cache[text];
		}
		List<FTConnector> list = new List<FTConnector>();
		try
		{
			if (con.connection != null && con.connection.component != null)
			{
				FTLine val = con.line;
				if (val == null)
				{
					val = con.connection.line;
				}
				// A line with level info fixes found_level. With level 2, a line at level 2
				// proceeds and a line at level 3 yields nothing. Without level info, found_level
				// stays -1 and the walk proceeds, but a terminal is added only when found_level >=
				// 0, that is, after a levelled line on the path.
				found_level = ((val.LevelInfo == null) ? found_level : val.LevelInfo.level);
				if (level == found_level || found_level < 0)
				{
					if (con.connection.component.ObjType == FTObject.ObjectType.TriConnector)
					{
						// Each tri-connector is expanded once per visited table, which stops
						// cycles through connected or same-potential tri-connectors.
						if (!visited.Contains(con.connection.component))
						{
							visited.Add(con.connection.component, true);
							FTConnector[] allConnectors = con.connection.component.GetAllConnectors();
							foreach (FTConnector val2 in allConnectors)
							{
								// Skips the connector the walk arrived through.
								if (!ReferenceEquals(val2, con.connection) && val2.connection != null)
								{
									FTLine val3 = val2.line;
									if (val3 == null)
									{
										val3 = val2.connection.line;
									}
									// Recurses only when the incoming line has level info, or when
									// the outgoing line has level info and the walk did not come
									// from a tri-connector.
									if (val.LevelInfo != null || (val3.LevelInfo != null && con.component.ObjType != FTObject.ObjectType.TriConnector))
									{
										list.AddRange(FindConnectedTerminals(val2, cache, visited, term_stip, level, found_level, potentials));
									}
								}
							}
							if (con.connection.component.HasPotential)
							{
								if (potentials != null)
								{
									try
									{
										var text3 = con.connection.component.GetPropertyValue(FTConst.Potential);
										if (!string.IsNullOrEmpty(text3) && potentials.ContainsKey(text3))
										{
											foreach (FTComponent item in potentials[text3])
											{
												// Skips the tri-connector itself, since it is
												// already being expanded.
												if (item.ID == con.connection.component.ID)
													continue;
												foreach (FTConnector con2 in item.GetAllConnectors())
												{
													if (!con2.IsHidden)
													{
														list.AddRange(FindConnectedTerminals(con2, cache, visited, term_stip, level, found_level, potentials));
													}
												}
											}
										}
									}
									catch
									{
									}
								}
							}
						}
					}
					else if (con.connection.component.ObjType == FTObject.ObjectType.Terminal && con.connection.component.Terminal != null && con.connection.component.Terminal._f1080_ == term_stip && found_level >= 0)
					{
						list.Add(con.connection);
					}
				}
			}
			// Also caches empty results. If an exception is thrown, nothing is cached and the
			// partial list is returned.
			if (!cache.ContainsKey(text))
			{
				cache.Add(text, list);
			}
		}
		catch
		{
		}
		return list;
	}

	/// <summary>
	/// For each terminal, rebuilds its jumpers string from levels 0 to 4. At each level it gathers
	/// the terminal plus every same-strip terminal FindConnectedTerminals reaches, then appends the
	/// sorted positions. One cache serves all terminals and levels. changed reports whether any
	/// jumpers string differs from its previous value.
	/// </summary>
	public static ComponentList<FTComponent> UpdateTerminalJumpers(ComponentList<FTComponent> comps, FTCircuit circ, FTProject prj, FTComponent[] pot_tri_cons, BackgroundWorker worker, out bool changed)
	{
		changed = false;
		Hashtable cache = new Hashtable(comps.Count * 5);
		List<FTConnector> buffer = new List<FTConnector>();
		foreach (FTComponent comp in comps)
		{
			if (comp.ObjType != FTObject.ObjectType.Terminal || comp.Terminal == null)
			{
				continue;
			}
			if (worker != null && worker.CancellationPending)
			{
				// On cancellation, terminals already processed keep their new jumpers and changed
				// flags.
				return comps;
			}
			string previous = comp.Terminal.jumpers;
			comp.Terminal.jumpers = "";
			for (int num = 0; num < 5; num++)
			{
				Dictionary<FTComponent, string> dictionary = new Dictionary<FTComponent, string>();
				dictionary.Add(comp, comp.Terminal.designation);
				foreach (FTConnector con in comp.GetAllConnectors(buffer))
				{
					if (con.connection == null)
					{
						continue;
					}
					// visited is fresh per start connector, so the same tri-connector can be
					// expanded again from another connector.
					Hashtable visited = new Hashtable(comps.Count);
					Dictionary<string, List<FTComponent>> potentials = new Dictionary<string, List<FTComponent>>();
					if (pot_tri_cons == null)
					{
						// Fetched at most once, because the parameter is reassigned and later
						// iterations reuse it.
						pot_tri_cons = circ.GetPotentialTriConnectors(FTObject.SymbolType.NA, false, -1L, prj);
					}
					if (pot_tri_cons != null)
					{
						foreach (FTComponent pot in pot_tri_cons)
						{
							string text = pot.GetPropertyValue(FTConst.Potential);
							if (!string.IsNullOrEmpty(text))
							{
								List<FTComponent> list;
								if (potentials.ContainsKey(text))
								{
									list = potentials[text];
								}
								else
								{
									list = new List<FTComponent>(1);
									potentials.Add(text, list);
								}
								list.Add(pot);
							}
						}
					}
					List<FTConnector> found = FindConnectedTerminals(con, cache, visited, comp.Terminal._f1080_, num, -1, potentials);
					foreach (FTConnector item in found)
					{
						if (item.component != null && item.component.Terminal != null && !dictionary.ContainsKey(item.component))
						{
							dictionary.Add(item.component, item.component.Terminal.designation);
						}
					}
				}
				long[] positions = new long[dictionary.Keys.Count];
				int index = 0;
				foreach (FTComponent key in dictionary.Keys)
				{
					positions[index++] = key.Terminal.position;
				}
				// Positions below 1 are written as 1. Positions 3 and 1 at level 1 give "(1)-->
				// 1;3;".
				Array.Sort(positions);
				string text2 = "";
				foreach (long position in positions)
				{
					long value = position;
					if (value < 1)
					{
						value = 1;
					}
					text2 = text2 + value.ToString() + ";";
				}
				if (positions.Length > 1)
				{
					// At level 0, three or more terminals set jumpers to null instead of
					// appending. Later levels still append, because C# concatenation treats null
					// as empty.
					if (num > 0 || positions.Length < 3)
					{
						comp.Terminal.jumpers = comp.Terminal.jumpers + "(" + num.ToString() + ")--> " + text2;
					}
					else
					{
						comp.Terminal.jumpers = null;
					}
				}
			}
			// Flags the component only when the rebuilt string differs from the one it replaced.
			if (!FTCompare.StringEquals(comp.Terminal.jumpers, previous, true))
			{
				comp.changed = changed = true;
			}
		}
		return comps;
	}

	/// <summary>
	/// Needs the shared symbol specification; without it nothing changes. Switch components are
	/// grouped by designation. For each component whose text box has a switching elements table and
	/// is attached to a connector, the owner's table is rebuilt from every switch sharing the
	/// owner's designation. An exception stops processing of the remaining components.
	/// </summary>
	public static void UpdateSwitchingTables(FTProject prj, FTCircuit ref_circ, ComponentList<FTComponent> comps, Dictionary<FTComponent, FTCircuit> switch_comps, Dictionary<long, FTCircuit> all_circuits, ref bool changed, BackgroundWorker worker)
	{
		Dictionary<string, SymbolSpec> specs = SharedResources.SymbolSpecification;
		if (specs == null)
		{
			return;
		}
		try
		{
			// Stays empty when switch_comps is null, so every owner ends up with an empty table.
			Dictionary<string, ComponentList<FTComponent>> byDesignation = new Dictionary<string, ComponentList<FTComponent>>();
			if (switch_comps != null)
			{
				byDesignation = new Dictionary<string, ComponentList<FTComponent>>(switch_comps.Count);
				foreach (FTComponent key in switch_comps.Keys)
				{
					if (key.designation == null)
					{
						continue;
					}
					if (!byDesignation.ContainsKey(key.designation))
					{
						byDesignation.Add(key.designation, new ComponentList<FTComponent>());
					}
					byDesignation[key.designation].Add(key);
				}
			}
			foreach (FTComponent comp in comps)
			{
				if (comp.GraphProps.text_box == null || comp.GraphProps.text_box.SwitchingElementsTable == null)
				{
					continue;
				}
				object attached = comp.AttachedObject;
				if (!(attached is FTConnector connector))
				{
					continue;
				}
				FTComponent owner = connector.component;
				// Reset before the designation check, so owners without matching switches get an
				// empty table.
				owner.SwitchingTable = new FTComponent.SwitchingTableInfo();
				owner.SwitchingTable.entries = new FTComponent.SwitchingTableInfo.SwitchingTableEntry[0];
				if (owner.designation == null || !byDesignation.ContainsKey(owner.designation))
				{
					continue;
				}
				List<FTComponent.SwitchingTableInfo.SwitchingTableEntry> entries = new List<FTComponent.SwitchingTableInfo.SwitchingTableEntry>();
				foreach (FTComponent sw in byDesignation[owner.designation])
				{
					// Symbols whose DKI name ends in _N are looked up with a -n suffix, and the
					// same flag is passed to GetSwitchConnectors.
					bool is_n = sw.DKI != null && sw.DKI.sym_name != null && sw.DKI.sym_name.EndsWith("_N");
					string symbol = sw.Symbol.name;
					if (is_n)
					{
						symbol += "-n";
					}
					// The lookup is case-insensitive only on the symbol side: the spec keys must
					// already be upper case.
					if (!specs.ContainsKey(symbol.ToUpper()))
					{
						continue;
					}
					foreach (SymbolSpecElement element in specs[symbol.ToUpper()].elements)
					{
						FTComponent.SwitchingTableInfo.SwitchingTableEntry entry = new FTComponent.SwitchingTableInfo.SwitchingTableEntry();
						entry.type = element.type;
						FTConnector[] pins = sw.GetSwitchConnectors(false, true, is_n);
						FTConnector pin1 = null;
						FTConnector pin2 = null;
						FTConnector pin3 = null;
						try
						{
							int count = pins.Length;
							// Spec pins are 1-based indices into the switch connectors. With 3
							// connectors, "2" selects pins[1]; "0", "4" or a non-number leaves the
							// pin null, so its designation becomes "".
							if (int.TryParse(element.pin1, out int index1) && index1 > 0 && index1 <= count)
							{
								pin1 = pins[index1 - 1];
							}
							if (int.TryParse(element.pin2, out int index2) && index2 > 0 && index2 <= count)
							{
								pin2 = pins[index2 - 1];
							}
							if (int.TryParse(element.pin3, out int index3) && index3 > 0 && index3 <= count)
							{
								pin3 = pins[index3 - 1];
							}
						}
						catch
						{
						}
						entry.pin1 = "";
						entry.pin2 = "";
						entry.pin3 = "";
						if (pin1 != null && !string.IsNullOrEmpty(pin1.designation))
						{
							entry.pin1 = pin1.designation;
						}
						if (pin2 != null && !string.IsNullOrEmpty(pin2.designation))
						{
							entry.pin2 = pin2.designation;
						}
						if (pin3 != null && !string.IsNullOrEmpty(pin3.designation))
						{
							entry.pin3 = pin3.designation;
						}
						// Each entry stores the switch's location, or "?" when none is found, plus
						// the switch ID.
						string location = GetComponentLocation(prj, ref_circ, sw, true, all_circuits);
						entry.location = location ?? "?";
						entry.item_id = sw.ID;
						entries.Add(entry);
					}
				}
				owner.SwitchingTable.entries = entries.ToArray();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Orders the outputs of a tri-connector that has exactly three connectors; any other count
	/// returns cons unchanged. Connected connectors are grouped by GetDirection, and unconnected
	/// ones are dropped. The style's first letter picks the source group; the cases pair S with 2,
	/// N with 8, W with 4 and E with 6.
	/// </summary>
	public static List<FTConnector> SortTriConnectorOutputs(FTComponent tri, FTConnector src_con, List<FTConnector> cons)
	{
		if (cons == null || cons.Count != 3)
		{
			return cons;
		}
		try
		{
			List<FTConnector> list = new List<FTConnector>(cons.Count);
			List<FTConnector> list2 = new List<FTConnector>(1);
			List<FTConnector> list3 = new List<FTConnector>(1);
			List<FTConnector> list4 = new List<FTConnector>(1);
			List<FTConnector> list5 = new List<FTConnector>(1);
			foreach (FTConnector con in cons)
			{
				if (con.connection != null)
				{
					int num = con.GetDirection();
					if (num == 4)
					{
						list2.Add(con);
					}
					else if (num == 6)
					{
						list3.Add(con);
					}
					else if (num == 8)
					{
						list4.Add(con);
					}
					else if (num == 2)
					{
						list5.Add(con);
					}
				}
			}
			// If src_con is not in the source group, the result is that group. Otherwise the
			// result is the other two groups in order. For SNW with src_con at direction 2, the
			// result is the direction-8 then the direction-4 connectors.
			void Route(List<FTConnector> source, List<FTConnector> first, List<FTConnector> second)
			{
				if (!source.Contains(src_con))
				{
					list.AddRange(source);
				}
				else
				{
					list.AddRange(first);
					list.AddRange(second);
				}
			}
			switch (tri.GraphProps._f22f3_)
			{
			case FTComponent.ComponentGraphics.TriConStyle.SNW:
				Route(list5, list4, list2);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.SNE:
				Route(list5, list4, list3);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.SWE:
				Route(list5, list2, list3);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.SEW:
				Route(list5, list3, list2);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.NSW:
				Route(list4, list5, list2);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.NSE:
				Route(list4, list5, list3);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.NWE:
				Route(list4, list2, list3);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.NEW:
				Route(list4, list3, list2);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.WES:
				Route(list2, list3, list5);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.WEN:
				Route(list2, list3, list4);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.WSN:
				Route(list2, list5, list4);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.WNS:
				Route(list2, list4, list5);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.EWS:
				Route(list3, list2, list5);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.EWN:
				Route(list3, list2, list4);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.ESN:
				Route(list3, list5, list4);
				break;
			case FTComponent.ComponentGraphics.TriConStyle.ENS:
				Route(list3, list4, list5);
				break;
			// An unknown style returns the input unchanged.
			default:
				return cons;
			}
			return list;
		}
		catch
		{
		}
		return cons;
	}

	/// <summary>
	/// Appends the component ID and the connector IDs with no separator; component 12 with
	/// connectors 3 and 45 gives "12345". An exception while iterating leaves only the component
	/// ID.
	/// </summary>
	private static string BuildConnectionKey(FTComponent comp, List<FTConnector> cons)
	{
		StringBuilder stringBuilder = new StringBuilder(comp.ID.ToString());
		try
		{
			foreach (FTConnector con in cons)
			{
				stringBuilder.Append(con.ID.ToString());
			}
		}
		catch
		{
		}
		return stringBuilder.ToString();
	}
}
