/*
 * Declares the lookup data and small helper types used by FTComponent. A code string such as
 * "I_rms" is parsed through MeasuringTypeMapping into a MeasuringChannel value, and that value
 * then keys the other static tables for its connector count, its code string, its descriptive
 * label and two unit strings. All the tables are static fields, built once when the nested class
 * is first initialized and shared by every component; they are public and mutable, so any change
 * made at run time is seen everywhere. The file also declares three bound structs, a
 * designating-system enum, a depth-first iterator over the component tree and a delegate type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using MeasuringChannels = GalriVia.FTComponent.MeasuringChannelInfo.MeasuringChannel;

namespace GalriVia
{
	public partial class FTComponent : FTObject, IEnumerable
	{
		public partial class MeasuringChannelInfo
		{
			/**
			 * IDs of the measuring channels
			 */
			public enum MeasuringChannel
			{
				/// <summary>
				/// None is the default value (0) of the enum; every table below has an entry for it
				/// with a zero or empty value.
				/// </summary>
				None = 0,
				/// <summary>
				/// The remaining members count up from 1 in declaration order, so inserting a
				/// member shifts the numeric value of every later one.
				/// </summary>
				CurrentVoltage,
				RMSVoltageWithDC,
				RMSVoltageWithoutDC,
				AverageVoltage,
				CurrentCurrent,
				RMSCurrentWithDC,
				RMSCurrentWithoutDC,
				AverageCurrent,
				EffectivePower,
				ApparentPower,
				ReactivePower,
				PowerFactor,
				AbsolutePressure,
				RelativePressure,
				PressureDifference,
				HydraulicFlow,
				HydraulicVolume,
				PneumaticMassFlow,
				PneumaticMass,
				/// <summary>
				/// These four members are the ":3" variants of the four power channels above; the
				/// connector table gives them 3 connectors where the ":2" forms have 2.
				/// </summary>
				linesEffectivePower,
				linesApparentPower,
				linesReactivePower,
				linesPowerFactor,
				Resistance,
				/// <summary>No measuring kind chosen (the name part 004 uses).</summary>
				_e14b_ = None
			};

			/// <summary>
			/// Number of connectors each channel uses, with 0 for None. For example,
			/// PressureDifference uses 2 while AbsolutePressure uses 1. Reading the indexer with a
			/// value that has no entry, such as (MeasuringChannel)25, throws KeyNotFoundException.
			/// </summary>
			public static Dictionary<MeasuringChannels, int> usedConnectorsMapping
			= new Dictionary<MeasuringChannels, int>
			{
				{ MeasuringChannels.None, 0},
				{ MeasuringChannels.CurrentVoltage, 2 },
				{ MeasuringChannels.RMSVoltageWithDC, 2},
				{ MeasuringChannels.RMSVoltageWithoutDC, 2},
				{ MeasuringChannels.AverageVoltage, 2},
				{ MeasuringChannels.CurrentCurrent, 1},
				{ MeasuringChannels.RMSCurrentWithDC, 1 },
				{ MeasuringChannels.RMSCurrentWithoutDC, 1 },
				{ MeasuringChannels.AverageCurrent, 1 },
				{ MeasuringChannels.EffectivePower, 2 },
				{ MeasuringChannels.ApparentPower, 2 },
				{ MeasuringChannels.ReactivePower, 2 },
				{ MeasuringChannels.PowerFactor, 2 },
				{ MeasuringChannels.AbsolutePressure, 1 },
				{ MeasuringChannels.RelativePressure, 1 },
				{ MeasuringChannels.PressureDifference, 2 },
				{ MeasuringChannels.HydraulicFlow, 1 },
				{ MeasuringChannels.HydraulicVolume, 1 },
				{ MeasuringChannels.PneumaticMassFlow, 1 },
				{ MeasuringChannels.PneumaticMass, 1 },
				{ MeasuringChannels.linesEffectivePower, 3 },
				{ MeasuringChannels.linesApparentPower, 3 },
				{ MeasuringChannels.linesReactivePower, 3 },
				{ MeasuringChannels.linesPowerFactor, 3 },
				{ MeasuringChannels.Resistance, 2 }
			};
			/**
			 * maps string to MeasuringChannels
			 */
			public static Dictionary<string, MeasuringChannels> MeasuringTypeMapping = new Dictionary<string, MeasuringChannels>
			{
				{ "", MeasuringChannels.None },
				{ "U", MeasuringChannels.CurrentVoltage },
				{ "U_rms2", MeasuringChannels.RMSVoltageWithDC },
				{ "U_rms", MeasuringChannels.RMSVoltageWithoutDC },
				{ "U_mean", MeasuringChannels.AverageVoltage },
				{ "I", MeasuringChannels.CurrentCurrent },
				{ "I_rms2", MeasuringChannels.RMSCurrentWithDC },
				{ "I_rms", MeasuringChannels.RMSCurrentWithoutDC },
				{ "I_mean", MeasuringChannels.AverageCurrent },
				{ "P:2", MeasuringChannels.EffectivePower },
				{ "S:2", MeasuringChannels.ApparentPower },
				{ "Q:2", MeasuringChannels.ReactivePower },
				{ "cos_phi:2", MeasuringChannels.PowerFactor },
				{ "p:A", MeasuringChannels.AbsolutePressure },
				{ "p:R", MeasuringChannels.RelativePressure },
				{ "dp", MeasuringChannels.PressureDifference },
				{ "q:H", MeasuringChannels.HydraulicFlow },
				{ "V:H", MeasuringChannels.HydraulicVolume },
				{ "q:P", MeasuringChannels.PneumaticMassFlow },
				{ "V:P", MeasuringChannels.PneumaticMass },
				{ "P:3", MeasuringChannels.linesEffectivePower },
				{ "S:3", MeasuringChannels.linesApparentPower },
				{ "Q:3", MeasuringChannels.linesReactivePower },
				{ "cos_phi:3", MeasuringChannels.linesPowerFactor },
				{ "R", MeasuringChannels.Resistance }
			};
			/// <summary>
			/// Exact inverse of MeasuringTypeMapping, so a new channel needs a matching entry in
			/// both tables. Keys are compared with the default case-sensitive comparer, so "p:A"
			/// (pressure) and "P:2" (power) stay distinct. Because the initializer calls Add,
			/// listing both None and its alias _e14b_ as keys would throw when the type is
			/// initialized.
			/// </summary>
			public static Dictionary<MeasuringChannels, string> MeasuringStringMapping = new Dictionary<MeasuringChannels, string>
			{
				{ MeasuringChannels.None, "" },
				{ MeasuringChannels.CurrentVoltage, "U" },
				{ MeasuringChannels.RMSVoltageWithDC, "U_rms2" },
				{ MeasuringChannels.RMSVoltageWithoutDC, "U_rms" },
				{ MeasuringChannels.AverageVoltage, "U_mean" },
				{ MeasuringChannels.CurrentCurrent, "I" },
				{ MeasuringChannels.RMSCurrentWithDC, "I_rms2" },
				{ MeasuringChannels.RMSCurrentWithoutDC, "I_rms" },
				{ MeasuringChannels.AverageCurrent, "I_mean" },
				{ MeasuringChannels.EffectivePower, "P:2" },
				{ MeasuringChannels.ApparentPower, "S:2" },
				{ MeasuringChannels.ReactivePower, "Q:2" },
				{ MeasuringChannels.PowerFactor, "cos_phi:2" },
				{ MeasuringChannels.AbsolutePressure, "p:A" },
				{ MeasuringChannels.RelativePressure, "p:R" },
				{ MeasuringChannels.PressureDifference, "dp" },
				{ MeasuringChannels.HydraulicFlow, "q:H" },
				{ MeasuringChannels.HydraulicVolume, "V:H" },
				{ MeasuringChannels.PneumaticMassFlow, "q:P" },
				{ MeasuringChannels.PneumaticMass, "V:P" },
				{ MeasuringChannels.linesEffectivePower, "P:3" },
				{ MeasuringChannels.linesApparentPower, "S:3" },
				{ MeasuringChannels.linesReactivePower, "Q:3" },
				{ MeasuringChannels.linesPowerFactor, "cos_phi:3" },
				{ MeasuringChannels.Resistance, "R" },
			};
			/// <summary>
			/// Descriptive label for each channel. Several channels share the same text, for
			/// example AbsolutePressure and RelativePressure, so this table cannot be inverted to
			/// find a channel.
			/// </summary>
			public static Dictionary<MeasuringChannels, string> MeasuringTypeString
			= new Dictionary<MeasuringChannels, string>
			{
				{ MeasuringChannels.None, "" },
				{ MeasuringChannels.CurrentVoltage, "~ElectricVoltage (~OptionInstantaneousValue)" },
				{ MeasuringChannels.RMSVoltageWithDC, "~OptionRMS_voltage" },
				{ MeasuringChannels.RMSVoltageWithoutDC, "~OptionRMS_voltage_without_DC" },
				{ MeasuringChannels.AverageVoltage, "~ElectricVoltage (~MeanValue)" },
				{ MeasuringChannels.CurrentCurrent, "~ElectricCurrent (~OptionInstantaneousValue)" },
				{ MeasuringChannels.RMSCurrentWithDC, "~OptionRMS_current" },
				{ MeasuringChannels.RMSCurrentWithoutDC, "~OptionRMS_current_without_DC" },
				{ MeasuringChannels.AverageCurrent, "~ElectricCurrent (~MeanValue)" },
				{ MeasuringChannels.EffectivePower, "~PhysicalEffectivePower" },
				{ MeasuringChannels.ApparentPower, "~PhysicalApparentPower" },
				{ MeasuringChannels.ReactivePower, "~PhysicalReactivePower" },
				{ MeasuringChannels.PowerFactor, "~PhysicalPowerFactor cos φ" },
				{ MeasuringChannels.AbsolutePressure, "~PhysicalPressure" },
				{ MeasuringChannels.RelativePressure, "~PhysicalPressure" },
				{ MeasuringChannels.PressureDifference, "~PhysicalDifferentialPressure" },
				{ MeasuringChannels.HydraulicFlow, "~FluidicFlowRate" },
				{ MeasuringChannels.HydraulicVolume, "~PhysicalCumulativeFlow" },
				{ MeasuringChannels.PneumaticMassFlow, "~FluidicFlowRate" },
				{ MeasuringChannels.PneumaticMass, "~PhysicalCumulativeFlow" },
				{ MeasuringChannels.linesEffectivePower, "~PhysicalEffectivePower (~ElectricThreePhases)" },
				{ MeasuringChannels.linesApparentPower, "~PhysicalApparentPower (~ElectricThreePhases)" },
				{ MeasuringChannels.linesReactivePower, "~PhysicalReactivePower (~ElectricThreePhases)" },
				{ MeasuringChannels.linesPowerFactor, "~PhysicalPowerFactor cos φ (~ElectricThreePhases)" },
				{ MeasuringChannels.Resistance, "~ElectricResistance" },
			};

			/// <summary>
			/// One unit string per channel; the power-factor channels have an empty unit.
			/// </summary>
			public static Dictionary<MeasuringChannels, string> MeasuringMoUnitMapping
			= new Dictionary<MeasuringChannels, string>
			{
				{ MeasuringChannels.None, "" },
				{ MeasuringChannels.CurrentVoltage, "V" },
				{ MeasuringChannels.RMSVoltageWithDC, "V" },
				{ MeasuringChannels.RMSVoltageWithoutDC, "V" },
				{ MeasuringChannels.AverageVoltage, "V" },
				{ MeasuringChannels.CurrentCurrent, "A" },
				{ MeasuringChannels.RMSCurrentWithDC, "A" },
				{ MeasuringChannels.RMSCurrentWithoutDC, "A" },
				{ MeasuringChannels.AverageCurrent, "A" },
				{ MeasuringChannels.EffectivePower, "W" },
				{ MeasuringChannels.ApparentPower, "VA" },
				{ MeasuringChannels.ReactivePower, "var" },
				{ MeasuringChannels.PowerFactor, "" },
				{ MeasuringChannels.AbsolutePressure, "bar" },
				{ MeasuringChannels.RelativePressure, "bar" },
				{ MeasuringChannels.PressureDifference, "bar" },
				{ MeasuringChannels.HydraulicFlow, "l/min" },
				{ MeasuringChannels.HydraulicVolume, "l" },
				{ MeasuringChannels.PneumaticMassFlow, "g/s" },
				{ MeasuringChannels.PneumaticMass, "g" },
				{ MeasuringChannels.linesEffectivePower, "W" },
				{ MeasuringChannels.linesApparentPower, "VA" },
				{ MeasuringChannels.linesReactivePower, "var" },
				{ MeasuringChannels.linesPowerFactor, "" },
				{ MeasuringChannels.Resistance, "Ohm" }
			};

			/// <summary>
			/// Matches MeasuringMoUnitMapping except for the two pneumatic channels:
			/// PneumaticMassFlow gives "l/min" here against "g/s" there, and PneumaticMass gives
			/// "l" against "g". Code that shows a value next to its unit must take both from the
			/// same table.
			/// </summary>
			public static Dictionary<MeasuringChannels, string> MeasuringDisplayUnitMapping
			= new Dictionary<MeasuringChannels, string>
			{
				{ MeasuringChannels.None, "" },
				{ MeasuringChannels.CurrentVoltage, "V" },
				{ MeasuringChannels.RMSVoltageWithDC, "V" },
				{ MeasuringChannels.RMSVoltageWithoutDC, "V" },
				{ MeasuringChannels.AverageVoltage, "V" },
				{ MeasuringChannels.CurrentCurrent, "A" },
				{ MeasuringChannels.RMSCurrentWithDC, "A" },
				{ MeasuringChannels.RMSCurrentWithoutDC, "A" },
				{ MeasuringChannels.AverageCurrent, "A" },
				{ MeasuringChannels.EffectivePower, "W" },
				{ MeasuringChannels.ApparentPower, "VA" },
				{ MeasuringChannels.ReactivePower, "var" },
				{ MeasuringChannels.PowerFactor, "" },
				{ MeasuringChannels.AbsolutePressure, "bar" },
				{ MeasuringChannels.RelativePressure, "bar" },
				{ MeasuringChannels.PressureDifference, "bar" },
				{ MeasuringChannels.HydraulicFlow, "l/min" },
				{ MeasuringChannels.HydraulicVolume, "l" },
				{ MeasuringChannels.PneumaticMassFlow, "l/min" },
				{ MeasuringChannels.PneumaticMass, "l" },
				{ MeasuringChannels.linesEffectivePower, "W" },
				{ MeasuringChannels.linesApparentPower, "VA" },
				{ MeasuringChannels.linesReactivePower, "var" },
				{ MeasuringChannels.linesPowerFactor, "" },
				{ MeasuringChannels.Resistance, "Ohm" }
			};
		}

		/// <summary>
		/// Value type, so assigning or passing a MotorInfo copies all five fields. Unlike the two
		/// structs below, its unit field is an FTUnitValue rather than an FTUnitLength.
		/// </summary>
		public struct MotorInfo
		{
			public int number;

			public string label;

			/// <summary>
			/// left and right are plain doubles; nothing here checks that left is less than right.
			/// </summary>
			public double left;

			public double right;

			public FTUnitValue unit;
		}

		/// <summary>
		/// Same layout as SlotInfo, both with a length unit.
		/// </summary>
		public struct CylinderInfo
		{
			/// <summary>
			/// Value type: a copy taken from a collection does not change the stored element when
			/// it is edited.
			/// </summary>
			public int number;

			public string label;

			public double left;

			public double right;

			public FTUnitLength unit;
		}

		/// <summary>
		/// A SlotInfo cannot be assigned to a CylinderInfo even though the fields match; values
		/// have to be copied field by field.
		/// </summary>
		public struct SlotInfo
		{
			public int number;

			public string label;

			public double left;

			public double right;

			public FTUnitLength unit;
		}

		/// <summary>
		/// The five distinct members take the values 0 to 4 in declaration order.
		/// </summary>
		public enum DesignatingSystem
		{
			None,
			Fluidic,
			Electric,
			UserDefined,
			NFPA_and_LS,
			/// <summary>
			/// These aliases carry the same numeric value as Fluidic, so comparisons cannot tell
			/// them apart, and ToString on that value may return any of the three names.
			/// </summary>
			_e1a9_ = Fluidic, FluidicCircuits = Fluidic,
			// 004's properties dialog: the system of a designation that is not detailed (_f39ce_ false).
			IEC81346_2009 = None, Undefined = None
		}

		/// <summary>
		/// Walks the subtree lazily and depth-first, yielding each child's descendants before the
		/// child itself, and never yields this component. For example, if A has children B (whose
		/// child is C) and D, enumerating A.AllComponents yields C, B, D. Each tree level adds one
		/// nested iterator, and the tree must have no cycles, because the recursion keeps no record
		/// of visited nodes.
		/// </summary>
		public IEnumerable<FTComponent> AllComponents
		{
			get
			{
				// A null subComponents list yields an empty sequence rather than throwing.
				if (this.subComponents != null)
				{
					foreach (FTComponent ftcomponent in this.subComponents)
					{
						// This check only skips the nested iterator for leaves; recursing into a
						// leaf would also yield nothing.
						if (ftcomponent.subComponents != null)
						{
							foreach (FTComponent ftcomponent2 in ftcomponent.AllComponents)
							{
								yield return ftcomponent2;
							}
						}
						// Yielded after its descendants, so the order is post-order.
						yield return ftcomponent;
					}
				}
			}
		}

		/// <summary>
		/// Signature for a callback that takes a name string and returns an FTComponent.
		/// </summary>
		public delegate FTComponent GetAttributeDisplayObjectDelegate(string name_str);
	}
}
