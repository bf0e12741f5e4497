/*
 * Enumerations for picking a unit system and a display unit for each physical quantity, followed
 * by two sets of bit values. Each unit enum numbers its members from 0 in declaration order, so
 * values stored as integers depend on that order. The last two enums give each member its own bit,
 * so callers can combine members with | and test them with &.
 */
namespace GalriVia
{
    public enum UnitSystem
    {
        UnitSystemMetricMPa,
        /// <summary>
        /// UnitSystemMetricSI is an alias of UnitSystemMetricMPa, and both are 0.
        /// UnitSystemMetricBar therefore takes 1, not 2. A switch cannot list both aliases as
        /// separate cases.
        /// </summary>
        UnitSystemMetricSI = UnitSystemMetricMPa,
        UnitSystemMetricBar,
        UnitSystemImperialUS,
        UnitSystemImperialUK,
        UnitSystemUserDefined
    }

    public enum PressureUnit
    {
        /// <summary>
        /// The first member of each unit enum is 0 and so is also the value of any unset field.
        /// Inserting a member shifts every later value.
        /// </summary>
        Unit_MPa,
        Unit_bar,
        Unit_kPa,
        Unit_psi,
        Unit_Pa
    }

    public enum LengthUnit
    {
        Unit_mm,
        Unit_m,
        Unit_in
    }

    public enum ForceUnit
    {
        Unit_N,
        Unit_kN,
        Unit_lbf
    }

    public enum TemperatureUnit
    {
        Unit_C,
        Unit_K,
        Unit_F
    }

    public enum VolumeUnit
    {
        Unit_l,
        Unit_m3,
        Unit_cm3,
        Unit_dm3,
        Unit_ml,
        Unit_gal,
        Unit_in3
    }

    public enum FlowUnit
    {
        Unit_l_min,
        Unit_m3_h,
        Unit_l_s,
        Unit_cfm,
        Unit_g_s,
        Unit_scfm
    }

    public enum VelocityUnit
    {
        Unit_m_s,
        Unit_mm_s,
        Unit_ft_s,
        Unit_in_s
    }

    public enum AccelerationUnit
    {
        Unit_m_s2,
        Unit_ft_s2
    }

    public enum MassUnit
    {
        Unit_kg,
        Unit_g,
        Unit_lb
    }

    public enum TimeUnit
    {
        Unit_s,
        Unit_ms,
        Unit_us,
        Unit_ns,
        Unit_min,
        Unit_h,
        Unit_d
    }

    public enum AngleUnit
    {
        Unit_deg,
        Unit_rad,
        Unit_grad,
        Unit_rev
    }

    public enum TorqueUnit
    {
        Unit_Nm,
        Unit_kNm,
        Unit_lbf_ft
    }

    public enum PowerUnit
    {
        Unit_W,
        Unit_kW,
        Unit_hp
    }

    public enum EnergyUnit
    {
        Unit_J,
        Unit_kJ,
        Unit_Wh
    }

    public enum RotationalSpeedUnit
    {
        Unit_rpm,
        Unit_rps,
        Unit_rad_s,
        Unit_deg_s
    }

    public enum CurrentUnit
    {
        Unit_A,
        Unit_mA,
        Unit_uA
    }

    public enum VoltageUnit
    {
        Unit_V,
        Unit_mV,
        Unit_kV
    }

    public enum ResistanceUnit
    {
        Unit_Ohm,
        Unit_kOhm
    }

    public enum CapacitanceUnit
    {
        Unit_F,
        Unit_uF
    }

    public enum InductanceUnit
    {
        Unit_H,
        Unit_mH
    }

    public enum FrequencyUnit
    {
        Unit_Hz,
        Unit_kHz,
        Unit_MHz
    }

    public enum AreaUnit
    {
        Unit_m2,
        Unit_cm2,
        Unit_mm2,
        Unit_in2
    }

    public enum DensityUnit
    {
        Unit_kg_m3,
        Unit_lb_ft3
    }

    public enum ViscosityUnit
    {
        Unit_Pa_s,
        Unit_mPa_s,
        Unit_cP,
        Unit_mm2_s,
        Unit_cSt
    }

    public enum InertiaUnit
    {
        Unit_kg_m2,
        Unit_g_cm2,
        Unit_lb_ft2
    }

    public enum StiffnessUnit
    {
        Unit_N_m,
        Unit_N_mm,
        Unit_kN_m,
        Unit_lbf_in
    }

    public enum DampingUnit
    {
        Unit_Ns_m,
        Unit_Ns_mm,
        Unit_lbf_s_in
    }

    public enum DisplacementUnit
    {
        Unit_cm3_rev,
        Unit_l_rev,
        Unit_in3_rev
    }

    public enum MassFlowUnit
    {
        Unit_kg_s,
        Unit_kg_h,
        Unit_g_min,
        Unit_lb_min
    }

    public enum MagneticFluxUnit
    {
        Unit_Wb,
        Unit_mWb
    }

    /// <summary>
    /// A single-member enum, so its default value 0 is always Unit_C.
    /// </summary>
    public enum ChargeUnit
    {
        Unit_C
    }

    public enum ConductanceUnit
    {
        Unit_S
    }

    public enum ThermalConductivityUnit
    {
        Unit_W_mK,
        Unit_BTU_hftF
    }

    public enum RatioUnit
    {
        Unit_Percent
    }

    public enum ConcentrationUnit
    {
        Unit_percent,
        Unit_ppm,
        Unit_g_l,
        Unit_mg_l,
        Unit_mol_l
    }

    /// <summary>
    /// Every nonzero member is a distinct bit, so members can be OR-ed, e.g. WBT_NOSAVE |
    /// WBT_NOEDIT is 0x5. The enum is not marked [Flags], so ToString of a combined value prints
    /// the number. HasFlag(WBT_NONE) is true for any value.
    /// </summary>
    public enum _f34b1_
    {
        WBT_NONE = 0x0,
        WBT_NOSAVE = 0x1,
        WBT_NOSIM = 0x2,
        WBT_NOEDIT = 0x4,
        WBT_SWF_FILE = 0x8,
        WBT_DARK_BACKGROUND = 0x10
    }

    /// <summary>
    /// None is 0, and the other members take one bit each, from 0x1 to 0x2000. For example, Lines |
    /// Wires is 0x1010, and (value &amp; Lines) != 0 tests whether Lines is set.
    /// </summary>
    public enum DrawingObjectTypes
    {
        None = 0,
        MainComponents = 1,
        Terminals = 2,
        Contacts = 4,
        Connectors = 8,
        Lines = 0x10,
        SubComponents = 0x20,
        Interruptions = 0x40,
        CrossReferences = 0x80,
        SecondarySymbols = 0x100,
        CableBundles = 0x200,
        CableSymbols = 0x400,
        Tubes = 0x800,
        Wires = 0x1000,
        AttributeLinks = 0x2000
    }
}
