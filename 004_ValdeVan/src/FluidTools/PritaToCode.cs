// Plain stand-in of the ident-code assembler (no file of the program holds it; the maker's rule tables that build a
// valve terminal from an ident code are not part of this code). It resolves an ident code to the library symbol of that
// name (the whole code, else the part before the first '-'), and reads the circuit documents that the IMX generator
// writes; the helpers on the assembled symbol sets are the program's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalriVia
{
	public class PritaToCode
	{
		/// <summary>The symbol type (plan type) of assembled symbols; "MF0" is the legacy type.</summary>
		public const string AssembledSymbolType = "MFS";
		/// <summary>The entry of an assembled symbol set that holds its global objects (the prototypes the pasted symbols refer to).</summary>
		public const string GlobalObjectsEntry = "GLOBAL";

		private FTKB kb;
		private List<FTProject> libraries;
		private List<XMLInOut.DkiDbStruct> parts;
		private bool legacy;

		public PritaToCode(FTKB kb, List<FTProject> libraries, List<XMLInOut.DkiDbStruct> parts, bool legacy_symbols)
		{
			this.kb = kb;
			this.libraries = libraries ?? new List<FTProject>();
			this.parts = parts;
			legacy = legacy_symbols;
		}

		/// <summary>
		/// The symbols of an ident code, scaled to the drawing's basic unit; null with a message when no library holds a
		/// symbol of that name.
		/// </summary>
		public FTCircuit.ComponentList<FTComponent> Assemble(string ident_code, double basic_unit, out string message)
		{
			message = null;
			if (string.IsNullOrWhiteSpace(ident_code))
				return null;
			string code = ident_code.Trim();
			List<string> names = new List<string> { code };
			if (code.IndexOf('-') > 0)
				names.Add(code.Substring(0, code.IndexOf('-')));
			foreach (string name in names)
				foreach (FTProject prj in libraries)
				{
					if (prj == null || prj.circuit_tree == null)
						continue;
					foreach (FTCircuit circ in prj.circuit_tree)
					{
						if (circ.file_name == null || circ.Components == null || string.Compare(Path.GetFileNameWithoutExtension(circ.file_name), name, true) != 0)
							continue;
						FTCircuit.ComponentList<FTComponent> comps = circ.Clone(true, true, true);
						if (basic_unit > 0 && basic_unit != 1d)
							FTCircuit.ChangeBasicUnit(comps, basic_unit, false);
						return comps;
					}
				}
			message = SharedResources.TransProg("~MessageFailedToResolveIdentCode") + Environment.NewLine + code;
			return null;
		}

		/// <summary>Drops the assembled objects that have no graphics; whether any remain.</summary>
		public static bool DropObjectsWithoutGraphics(FTCircuit.ComponentList<FTComponent> comps)
		{
			if (comps == null)
				return false;
			foreach (FTComponent comp in comps.ToArray())
				if (comp.GraphProps == null || comp.GraphProps.Layers == null || comp.GraphProps.Layers.Count() < 1)
					comps.Remove(comp);
			return comps.Count > 0;
		}

		/// <summary>
		/// Reads a circuit document of the IMX generator with the library's symbol graphics and places it with its top at y.
		/// </summary>
		public static FTCircuit.ComponentList<FTComponent> ReadImxCircuit(FTKB kb, Dictionary<string, FTCircuit> sym_lib_graphics, string file_name, string domain, string fd_main, int build, int variant, double y, out RectangleD bounding_box)
		{
			bounding_box = new RectangleD();
			try
			{
				FTCircuit circ = new XMLInOut(kb).ReadCircuitFile(file_name, null, sym_lib_graphics);
				if (circ == null || circ.Components == null || circ.Components.Count < 1)
					return null;
				circ.ChangeBasicUnit(1d, false);
				RectangleD extent = circ.GetRealExtent();
				double dy = y - extent.Y;
				foreach (FTComponent comp in circ.Components)
					if (comp._f397e_ == null)
						comp.GraphProps.origin = new PointD(comp.GraphProps.origin.X, comp.GraphProps.origin.Y + dy);
				bounding_box = new RectangleD(extent.X, y, extent.Width, extent.Height);
				return circ.Components;
			}
			catch { }
			return null;
		}

		/// <summary>The symbols of the assembler's own type (else of the first type) of an assembled set.</summary>
		public static FTCircuit.ComponentList<FTComponent> MainTypeSymbols(Dictionary<string, FTCircuit.ComponentList<FTComponent>> assembled)
		{
			FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
			if (assembled == null || assembled.Count < 1)
				return list;
			FTCircuit.ComponentList<FTComponent> main;
			if (!assembled.TryGetValue(AssembledSymbolType, out main))
				main = assembled.Values.First();
			if (main != null)
				list.AddRange(main);
			return list;
		}

		/// <summary>The symbols of the other types of an assembled set.</summary>
		public static FTCircuit.ComponentList<FTComponent> OtherTypeSymbols(Dictionary<string, FTCircuit.ComponentList<FTComponent>> assembled)
		{
			FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
			if (assembled == null || assembled.Count < 1)
				return list;
			FTCircuit.ComponentList<FTComponent> main = MainTypeSymbols(assembled);
			foreach (FTCircuit.ComponentList<FTComponent> comps in assembled.Values)
				if (comps != null)
					foreach (FTComponent comp in comps)
						if (!main.Contains(comp))
							list.Add(comp);
			return list;
		}
	}
}
