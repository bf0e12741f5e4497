namespace GalriVia
{
    // The physical units FTConvert reads, writes and converts; each unit is stored by its
    // short text (GetUnit...Str), never by number. The _e..._ members are the names some callers use for the same units.
    // FTUnitLength's other names, as 004's callers use them (all on the start's path):
    //  - Unit_none: the grid unit's default (MainFrame.NestedClasses.cs), converted there exactly like
    //    millimetres (value / 25.4 inch), and FTConvert reads every unit it does not know as mm;
    //  - in "imperial ? X : Y" where the module unit "M" cannot be shown as a text unit, the
    //    imperial choice Unit_Inch / Unit_wlength / Unit_nmm is inch, the metric choice
    //    Unit_Millimeters / Unit_Module is millimetres (DrawingView.4/.12.cs, ObjectPropertiesDialog.Valves.cs).
    public enum FTUnitLength
    {
        Unit_mm, Unit_cm, Unit_dm, Unit_m, Unit_in, Unit_ft, Unit_Modul,
        Inch = Unit_in, Unit_inch = Unit_in, Unit_Inch = Unit_in, Unit_wlength = Unit_in, Unit_nmm = Unit_in,
        Unit_none = Unit_mm, Unit_Millimeters = Unit_mm, Unit_Module = Unit_mm
    }
    public enum FTUnitTime { Unit_s, Unit_ms, Unit_min, Unit_h }
    public enum FTUnitArea { Unit_mm2, Unit_cm2, Unit_in2, _ef3_ = Unit_cm2, _ef4_ = Unit_in2 }
    public enum FTUnitVolume { Unit_l, Unit_cm3, Unit_dm3, Unit_US_gal, Unit_UK_gal, Unit_in3, Unit_ft3, _ef5_ = Unit_l, _ef8_ = Unit_US_gal, _ef9_ = Unit_UK_gal, _efa_ = Unit_in3, _efb_ = Unit_ft3 }
    public enum FTUnitAngle { Unit_deg, Unit_rad, _ef0_ = Unit_deg, _ef1_ = Unit_rad }
    public enum FTUnitVelocity { Unit_m_s, Unit_km_h, Unit_in_s, Unit_ft_s, Unit_mph, _ed1_ = Unit_m_s, _ed3_ = Unit_in_s, _ed4_ = Unit_ft_s, _ed5_ = Unit_mph }
    public enum FTUnitAcceleration { Unit_m_s2, Unit_in_s2, Unit_ft_s2, _ed7_ = Unit_in_s2, _ed8_ = Unit_ft_s2 }
    public enum FTUnitForce { Unit_N, Unit_lbf, Unit_kN, _ed9_ = Unit_N, _eda_ = Unit_lbf }
    public enum FTUnitMass { Unit_kg, Unit_g, Unit_lbs, _edc_ = Unit_kg, _ede_ = Unit_lbs }
    public enum FTUnitPress { Unit_bar, Unit_hPa, Unit_kPa, Unit_MPa, Unit_psi, Unit_inHg, Unit_mmHg, _edf_ = Unit_bar, _ee2_ = Unit_MPa, _ee3_ = Unit_psi, _ee4_ = Unit_inHg }
    public enum FTUnitFlow { Unit_l_min, Unit_US_gal_min, Unit_UK_gal_min, Unit_cfm, Unit_g_s, Unit_scfm, _ee6_ = Unit_l_min, _ee7_ = Unit_US_gal_min, _ee8_ = Unit_UK_gal_min }
    public enum FTUnitRotSpeed { Unit_1_min, Unit_rpm, Unit_1_s, Unit_rad_s, _efc_ = Unit_1_min, _efd_ = Unit_rpm }
    public enum FTUnitCurrent { Unit_A, Unit_mA, Unit_uA }
    public enum FTUnitVoltage { Unit_V, Unit_mV, Unit_uV }
    public enum FTUnitResistance { Unit_Ohm, Unit_kOhm, Unit_MOhm }
    public enum FTUnitCapacity { Unit_F, Unit_mF, Unit_uF, Unit_nF, _e10b_ = Unit_uF }
    public enum FTUnitInductivity { Unit_H, Unit_mH, Unit_uH }
    public enum FTUnitFrequency { Unit_Hz, Unit_kHz }
    public enum FTUnitPower { Unit_W, Unit_kW, Unit_mW }
    public enum FTUnitApparentElectricPower { Unit_VA, Unit_kVA }
    public enum FTUnitReactiveElectricPower { Unit_var, Unit_kvar, _e116_ = Unit_var }
    public enum FTUnitTorque { Unit_Nm, Unit_dNm, Unit_inlb, Unit_ftlb, _e11c_ = Unit_Nm, _e11e_ = Unit_inlb, _e11f_ = Unit_ftlb }
    public enum FTUnitTemp { Unit_K, Unit_F, Unit_C, _e11a_ = Unit_C }
    public enum FTUnitDensity { Unit_kg_m3, Unit_lb_ft3 }
    public enum FTUnitViscosityDyn { Unit_m2_s, Unit_mm2_s, Unit_ft2_s, Unit_in2_s, Unit_cSt, _e126_ = Unit_mm2_s }
    public enum FTUnitSpecSpeed { Unit_J_kgK, Unit_kJ_kgK, Unit_btu_lbR, _e128_ = Unit_kJ_kgK }
    public enum FTUnitVISC_FRIC { Unit_MPa_min2_l2, Unit_bar_min2_l2, Unit_psi_min2_USgal2, Unit_psi_min2_UKgal2, _e12a_ = Unit_MPa_min2_l2, _e12c_ = Unit_bar_min2_l2, _e12b_ = Unit_psi_min2_USgal2, _e12d_ = Unit_psi_min2_UKgal2 }
    public enum FTUnitVISC_VISC { Unit_Ns_m, Unit_lbfs_in, Unit_lbfs_ft, _e12e_ = Unit_Ns_m, _e12f_ = Unit_lbfs_in, _e130_ = Unit_lbfs_ft }
    public enum FTUnitVISC_FLOW { Unit_l_min_bar, Unit_USgal_min_psi, Unit_UKgal_min_psi, _e131_ = Unit_l_min_bar, _e132_ = Unit_USgal_min_psi, _e133_ = Unit_UKgal_min_psi }
    public enum FTUnitVISC_TORS { Unit_Nms_rad, Unit_dNms_rad, Unit_inlbs_rad, Unit_ftlbs_rad, _e134_ = Unit_Nms_rad, _e136_ = Unit_inlbs_rad, _e137_ = Unit_ftlbs_rad }
    public enum FTUnitInertia { Unit_kgm2, Unit_lbft2, _e138_ = Unit_kgm2, _e139_ = Unit_lbft2 }
    public enum FTUnitConductivity { Unit_Ohm_mm2_m, Unit_uOhm_m }
    public enum FTUnitElectricEnergy { Unit_Wh, Unit_kWh, Unit_Ws, Unit_J, Unit_kJ }
    public enum FTUnitPerc { Unit_perc }
    public enum FTUnitAcceleration2 { Unit_ms2 }
    public enum FTUnitSlewRate { Unit_V_us }
}
