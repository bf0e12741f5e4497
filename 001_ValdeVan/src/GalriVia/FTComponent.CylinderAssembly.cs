/*
 * Rebuilds a cylinder component's layer list from a shared template, choosing connector, body,
 * piston, cushioning, rod, middle and spring layers from the flags and from the layer names of
 * cyl_type, piston and piston_rod, and shifting them by the piston's relative position. While it
 * does so it writes the matching flags into _f34d1_ parameters, moves connectors and their
 * connections over from the old layers, and hands objects tied to connectors that disappear to
 * FTCircuit._f2f4f_. Rotation, _f247_ and _f248_ are forced to neutral values for the rebuild and
 * written back at the end, even when an exception is swallowed. Afterwards the layers are rescaled
 * and recentered, and the origin and extent are recomputed. Two helpers append cloned layers at an
 * x offset, and two static tests classify an actuator by the name of its first layer.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
	{
        /// <summary>
        /// The component is changed in place and nothing is returned. cyl_type only supplies a
        /// layer name, while piston and piston_rod supply their first layer, which a tandem or
        /// double-rod variant from the template may replace. circ_comps receives discarded objects
        /// through FTCircuit._f2f4f_ and supplies basic_unit for the flow markers.
        /// </summary>
        public void AssembleCylinder( FTCircuit.ComponentList<FTComponent> circ_comps, bool remove_lost_connector_objects, double piston_pos, double piston_max_pos, bool is_single_acting_re, bool is_single_acting_ex, bool is_double_acting, bool has_left_spring, bool has_right_spring, bool has_cushioning, bool has_adjustable_cushioning, bool has_pps_cushioning, FTComponent cyl_type, FTComponent piston, FTComponent piston_rod)
        {
            // Every part layer comes from this template: the hydraulic one when
            // is_hydraulic_cylinder is set, the other one otherwise.
            FTComponent assembly_comp = this.is_hydraulic_cylinder ? SharedResources._f33a7_ : SharedResources._f33a6_;

            // These are saved, then set to 0, 1 and 1 so the layout is computed with rotation 0.
            // They are written back after the outer catch, and fx0 also scales the connector
            // offset d near the end.
            double r0 = this.GraphProps.rotation;
            double fx0 = this.GraphProps._f247_;
            double fy0 = this.GraphProps._f248_;

            // fx starts at 1.0 and is replaced by the height ratio below. It is the factor later
            // passed to Rescale.
            double fx = 1.0;
            this.GraphProps.rotation = 0;
            this.GraphProps._f247_ = this.GraphProps._f248_ = 1;

            try
            {
                // Each connector's _f3a8a_ value is recorded before the layers change, so
                // connectors still present after the rebuild can get the same value back once
                // Rescale has run.
                Dictionary<FTConnector, PointD> conn_pos = new Dictionary<FTConnector, PointD>();
                foreach (FTConnector conn in GetAllConnectors( ))
                {
                    // For connectors with this flag set, RemoveFlowMarker is called and the flag is then
                    // set again, because the call may clear it. The flag is cleared for good at
                    // the end, where visible connectors are redrawn.
                    if (conn._f3a9d_)
                    {
                        conn.RemoveFlowMarker();
                        conn._f3a9d_ = true;
                    }
                    conn_pos.Add( conn, conn.GraphProps._f3a8a_);
                }

                // fx compares the height of this component's first layer whose name starts with
                // CON with the template layer of the same name. For example, heights 12 and 24
                // give fx = 0.5. If no such pair is found, fx stays 1.0.
                RectangleD ex3 = new RectangleD();
                { // calc size factor
                    string con3n = "";
                    foreach ( ComponentGraphics.LayerInfo ge in this.GraphProps.Layers)
                    {
                        if ( ge.name.StartsWith( "CON"))
                        {
                            con3n = ge.name;
                            ex3 = ge.GetRealExtent();
                            break;
                        }
                    }

                    foreach ( ComponentGraphics.LayerInfo ge in assembly_comp.GraphProps.Layers)
                    {
                        if ( ge.name == con3n)
                        {
                            RectangleD ex1 = ge.GetRealExtent();
                            fx = ex3.Height / ex1.Height;
                            break;
                        }
                    }
                }
                // The layout below uses these fixed values, not the measured ex3, which only feeds
                // fx.
                double ex3w = 54;
                double ex3h = 24;
                { 
                    double max_spring_len_ratio = 6;
                    double damping_margin = 3;
                    double pdC_w = 12;
                    double spring_len = 36;
                    // 54 - 2 * 6 - 12 = 30 is the distance that the piston, cushioning, rod and
                    // middle layers travel as len goes from 0 to 1.
                    double damping_available_len = ex3w - 2 * max_spring_len_ratio - pdC_w;

                    double len = 0; // relative length [0..1]
                    try
                    {
                        // len is piston_pos / piston_max_pos when the maximum is positive, and 0
                        // otherwise; for example, 25 of 100 gives 0.25. The ratio is not clamped,
                        // so a position beyond the maximum gives len above 1.
                        if ( piston_max_pos > 0)
                        {
                            len = (double)piston_pos / piston_max_pos;
                        }
                    }
                    catch
                    {
                        len = 0;
                    }
                    

                    FTComponent oB1 = null;
                    FTComponent oB2 = null;
                    FTComponent oD1_1 = null;
                    FTComponent oD2_1 = null;
                    FTComponent oD2_2 = null;
                    FTComponent oPdC1 = null;
                    FTComponent oMcL = null;
                    FTComponent oMcCL = null;
                    FTComponent oMcR = null;
                    // ht maps each template layer name to a one-layer component that wraps a clone
                    // of that layer, with its reference reset to 0,0 and its extent set to the
                    // layer's real extent. Template names must be unique: Hashtable.Add throws on
                    // a repeated name, and the outer catch then ends the assembly.
                    Hashtable ht = new Hashtable();
                    { // collect layers
                        foreach (ComponentGraphics.LayerInfo ge in assembly_comp.GraphProps.Layers)
                        {
                            FTComponent ov = new FTComponent(ObjectType.Component);
                            ov.GraphProps.Layers = new ComponentGraphics.LayerInfo[1];
                            ComponentGraphics.LayerInfo ge1 = ge.Clone(true, true);
                            ov.GraphProps.Layers[0] = ge1;
                            ge1.reference_x = ge1.reference_y = 0;
                            RectangleD ex1 = ge1.GetRealExtent();
                            ov.GraphProps.extent = new SizeD(ex1.Width, ex1.Height);

                            ht.Add( ge.name, ov);
                            // When several flags match, the layer that comes last in the
                            // template's order wins, because later matches overwrite oD1_1. The
                            // same holds for oB1 below.
                            if ( ge.name.Equals( "CON1") & is_single_acting_re)
                                oD1_1 = ov;
                            if (ge.name.Equals("CON1EX") & is_single_acting_ex)
                                oD1_1 = ov;
                            if ( ge.name.Equals("CON2") & is_double_acting)
                                oD1_1 = ov;

                            if ( ge.name.Equals( "SPL_S") & has_left_spring)
                                oD2_1 = ov;

                            if ( ge.name.Equals( "SPR_S") & has_right_spring)
                                oD2_2 = ov;

                            // oB1 gets CU_S_1 for plain cushioning, CU_S_2 for adjustable and
                            // CU_S_4 for pps. oPdC1 (CU_S_3) is only a candidate, which replaces
                            // oB1 later when the piston layer is PS_3.
                            if (ge.name.Equals("CU_S_1") & has_cushioning && !has_adjustable_cushioning && !has_pps_cushioning)
                                oB1 = ov;
                            if (ge.name.Equals("CU_S_2") & has_cushioning & has_adjustable_cushioning)
                                oB1 = ov;
                            if (ge.name.Equals("CU_S_4") & has_cushioning & has_pps_cushioning)
                                oB1 = ov;

                            if (ge.name.Equals("CU_S_3") & has_cushioning & has_adjustable_cushioning)
                                oPdC1 = ov;

                            // These three are picked up regardless of the flags and are only used
                            // for tandem rods.
                            if (ge.name.Equals("MC_L"))
                                oMcL = ov;
                            if (ge.name.Equals("MC_C_L"))
                                oMcCL = ov;
                            if (ge.name.Equals("MC_R"))
                                oMcR = ov;
                        }
                    }

                    {
                        // The new parts are collected in the order they are added below, and that
                        // order becomes GraphProps.Layers.
                        List<ComponentGraphics.LayerInfo> layers = new List<ComponentGraphics.LayerInfo>();

                        bool is_tandem = false;
                        bool is_double_rod = false;

                        bool has_middle_rods = false;
                        // The first layer name of cyl_type is split on '_'. Part 1 equal to T
                        // marks tandem, part 2 equal to 2 marks double rod, and the body layer is
                        // B_<part1>_<part2>. For example, Z_T_2 gives tandem, double rod and body
                        // B_T_2, and also has_middle_rods, because a three-part name whose part 2
                        // is 2 already ends in 2. A name with fewer than three parts leaves all
                        // three flags false and places no body.
                        if (cyl_type != null && cyl_type.GraphProps.Layers != null && cyl_type.GraphProps.Layers.Length > 0)
                        {
                            string cyl_name = cyl_type.GraphProps.Layers[0].name;
                            string[] cyl_name_parts = cyl_name.Split('_');
                            if (cyl_name_parts.Length >= 3)
                            {
                                if (cyl_name_parts[1] == "T")
                                    is_tandem = true;
                                if (cyl_name_parts[2] == "2")
                                    is_double_rod = true;

                                if ( is_tandem & is_double_rod && cyl_name.EndsWith( "2"))
                                    has_middle_rods = true;

                                string cyl_body_name = "B_" + cyl_name_parts[1] + "_" + cyl_name_parts[2];
                                if (ht.ContainsKey(cyl_body_name))
                                    oB2 = (FTComponent)ht[cyl_body_name];
                            }
                        }

                        // connector layer
                        if ( oD1_1 != null)
                        {
                            // Each connector left of ex3w / 2 = 27 is named A and every other one
                            // is named B. found_left and found_right record which sides occur.
                            ComponentGraphics.LayerInfo d1_g = oD1_1.GraphProps.Layers[0].Clone(true, true);
                            if ( d1_g.LayerConnectors != null)
                            {
                                char cng = 'A';

                                bool found_left = false;
                                bool found_right = false;
                                foreach ( FTConnector conn in d1_g.LayerConnectors)
                                {
                                    if ( conn.GraphProps._f3a8a_.X < ex3w / 2)
                                    {
                                        cng = 'A';
                                        found_left = true;
                                    }
                                    else
                                    {
                                        cng = 'B';
                                        found_right = true;
                                    }

                                    char cng1 = cng;
                                    cng = (char)((byte)cng + 1);

                                    conn._f2e1f_ = cng1.ToString();
                                }

                                // Only the connection type of the first connector picks the
                                // pneumatic or hydraulic parameter set. Any other type leaves
                                // MoName and the side parameters unchanged.
                                if ( d1_g.LayerConnectors[0].ConnectionType == SymbolType.Pneumatic)
                                {
                                    _f34d1_.MoName = "Pneu.Actuator.CYL_CONF";
                                    DebugHelper.Verify( this._f34d1_.SetParameterValue( "connector_left", found_left) != null);
                                    DebugHelper.Verify( this._f34d1_.SetParameterValue( "connector_right", found_right) != null);
                                }
                                else
                                    if (d1_g.LayerConnectors[0].ConnectionType == SymbolType.Hydraulic)
                                {
                                    _f34d1_.MoName = "Hyd.Actuator.CYL_CONF";
                                    DebugHelper.Verify(this._f34d1_.SetParameterValue("connector_left", found_left) != null);
                                    DebugHelper.Verify(this._f34d1_.SetParameterValue("connector_right", found_right) != null);
                                }
                            }

                            // In the tandem variant, the reference_y of the connector layer grows
                            // by ex3h / 2 = 12.
                            if ( is_tandem)
                                d1_g.reference_y += ex3h / 2;
                            layers.Add( d1_g);
                        }

                        // body
                        if ( oB2 != null)
                        {
                            ComponentGraphics.LayerInfo cyl_body = oB2.GraphProps.Layers[0].Clone(true, true);
                            layers.Add( cyl_body);
                        }

                        // cylNumber is 2 for tandem and 1 otherwise. Each SetParameterValue result
                        // is compared with null inside DebugHelper.Verify.
                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "cylNumber", is_tandem ? 2 : 1) != null);

                        // piston
                        if ( piston != null)
                        {
                            ComponentGraphics.LayerInfo d1_piston = piston.GraphProps.Layers[0].Clone( true, true);
                            // For tandem, the template layer named with every S replaced by T is
                            // used instead when ht has it; for example, PS_3 becomes PT_3.
                            // Otherwise the given piston's layer stays.
                            if ( is_tandem)
                            {
                                string piston_name = d1_piston.name.Replace( "S", "T");
                                if ( ht.ContainsKey( piston_name))
                                {
                                    piston = (FTComponent)ht[ piston_name];
                                    d1_piston = piston.GraphProps.Layers[0].Clone(true, true);
                                }
                            }

                            // The piston offset is 6 + len * 30, so len 0.5 adds 21 to
                            // reference_x.
                            d1_piston.reference_x += max_spring_len_ratio;
                            d1_piston.reference_x += len * damping_available_len;
                            layers.Add( d1_piston);

                            // With adjustable cushioning, both oB1 (CU_S_2) and oPdC1 (CU_S_3) are
                            // set, and a PS_3 piston switches the cushioning layer to CU_S_3. The
                            // test uses the name after any tandem rename, so a piston renamed to
                            // PT_3 does not switch.
                            if ( oB1 != null && oPdC1 != null && d1_piston.name == "PS_3")
                                oB1 = oPdC1;
                        }

                        // damping
                        if ( oB1 != null)
                        {
                            ComponentGraphics.LayerInfo d1_with = oB1.GraphProps.Layers[0].Clone( true, true);
                            // Tandem renaming works as it does for the piston. The cushioning sits
                            // damping_margin before the piston, at offset 6 - 3 + len * 30; at len
                            // 0.5 that is 18, against the piston's 21.
                            if ( is_tandem)
                            {
                                string damping_name = d1_with.name.Replace( "S", "T");
                                if ( ht.ContainsKey( damping_name))
                                {
                                    oB1 = (FTComponent)ht[ damping_name];
                                    d1_with = oB1.GraphProps.Layers[0].Clone(true, true);
                                }
                            }

                            d1_with.reference_x += max_spring_len_ratio - damping_margin;
                            d1_with.reference_x += len * damping_available_len;

                            layers.Add( d1_with);
                        }

                        // Both sides report the same value: whether any cushioning layer was
                        // placed.
                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "damping_left", oB1 != null) != null);
                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "damping_right", oB1 != null) != null);

                        // rod
                        if ( piston_rod != null)
                        {
                            ComponentGraphics.LayerInfo dg_lc = piston_rod.GraphProps.Layers[0].Clone( true, true);
                            try
                            {
                                // Rod names ending in _3, _4 or _6 get an extra LC_T or LC_S
                                // layer, moved by damping_margin when cushioning is present. If ht
                                // lacks that name, the null lookup throws and the empty catch
                                // skips only this layer.
                                if ( dg_lc.name.EndsWith( "_3") || dg_lc.name.EndsWith( "_4") || dg_lc.name.EndsWith( "_6"))
                                {
                                    ComponentGraphics.LayerInfo d1_lc = ((FTComponent)ht[ is_tandem ? "LC_T" : "LC_S"]).GraphProps.Layers[0].Clone( true, true);
                                    if ( oB1 != null)
                                        d1_lc.reference_x += damping_margin;
                                    layers.Add( d1_lc);
                                }
                            }
                            catch
                            {
                            }

                            // Tandem swaps the rod for the template layer with S replaced by T.
                            // Only when that layer exists does it also add MC_R at the same offset
                            // as the rod: 6, plus 3 with cushioning, plus 12 with a piston, plus
                            // len * 30.
                            if ( is_tandem)
                            {
                                string d1_lc_name = dg_lc.name.Replace( "S", "T");
                                if ( ht.ContainsKey( d1_lc_name))
                                {
                                    piston_rod = (FTComponent)ht[ d1_lc_name];
                                    dg_lc = piston_rod.GraphProps.Layers[0].Clone(true, true);

                                    ComponentGraphics.LayerInfo d1_mc = oMcR.GraphProps.Layers[0].Clone( true, true);
                                    d1_mc.reference_x += max_spring_len_ratio;
                                    if ( oB1 != null)
                                        d1_mc.reference_x += damping_margin;
                                    if ( piston != null)
                                        d1_mc.reference_x += pdC_w;
                                    d1_mc.reference_x += len * damping_available_len;
                                    layers.Add( d1_mc);

                                    // has_middle_rods adds a second middle layer at that same
                                    // offset: MC_C_L when cushioning is present and MC_L
                                    // otherwise.
                                    if ( has_middle_rods)
                                    {
                                        if ( oB1 != null)
                                            d1_mc = oMcCL.GraphProps.Layers[0].Clone( true, true);
                                        else
                                            d1_mc = oMcL.GraphProps.Layers[0].Clone( true, true);
                                        d1_mc.reference_x += max_spring_len_ratio;
                                        if ( oB1 != null)
                                            d1_mc.reference_x += damping_margin;
                                        if ( piston != null)
                                            d1_mc.reference_x += pdC_w;
                                        d1_mc.reference_x += len * damping_available_len;
                                        layers.Add( d1_mc);
                                    }
                                }
                            }

                            // A double rod is renamed by inserting D_ after every underscore, or
                            // D_C_ with cushioning; for example, a name X_1 becomes X_D_1 or
                            // X_D_C_1. The rename starts from the tandem name when one was chosen,
                            // and the rod only changes when ht has the result.
                            if ( is_double_rod)
                            {
                                string d1_lc_name = dg_lc.name.Replace("_", "_D_");
                                if ( oB1 != null)
                                    d1_lc_name = d1_lc_name.Replace("_D_", "_D_C_");

                                if (ht.ContainsKey(d1_lc_name))
                                {
                                    piston_rod = (FTComponent)ht[d1_lc_name];
                                    dg_lc = piston_rod.GraphProps.Layers[0].Clone(true, true);
                                }
                            }

                            // As a worked offset, with cushioning, a piston and len 0.5, the rod
                            // moves 6 + 3 + 12 + 15 = 36.
                            dg_lc.reference_x += max_spring_len_ratio;
                            if ( oB1 != null)
                                dg_lc.reference_x += damping_margin;
                            if ( piston != null)
                                dg_lc.reference_x += pdC_w;

                            dg_lc.reference_x += len * damping_available_len;
                            layers.Add( dg_lc);
                        }

                        // rod_right follows whether there is any rod; rod_left also needs a double
                        // rod.
                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "rod_right", piston_rod != null) != null);
                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "rod_left", piston_rod != null && is_double_rod) != null);

                        // springs
                        if ( oD2_1 != null)
                        {
                            ComponentGraphics.LayerInfo d1_lsp = oD2_1.GraphProps.Layers[0].Clone( true, true);
                            if ( is_tandem)
                            {
                                // Only _S is replaced, so a leading S stays; for example, SPL_S
                                // becomes SPL_T. A tandem variant gets ex3h / 2 here on top of the
                                // 12 added below, 24 in all.
                                string lul2 = d1_lsp.name.Replace("_S", "_T");
                                if ( ht.ContainsKey( lul2))
                                {
                                    oD2_1 = (FTComponent)ht[ lul2];
                                    d1_lsp = oD2_1.GraphProps.Layers[ 0].Clone(true, true);
                                    d1_lsp.reference_y += ex3h / 2;
                                }
                            }
                            // The left spring's _f247_ runs from 6 / 36 ≈ 0.17 at len 0 up to 1 at
                            // len 1; for example, len 0.5 gives 0.5 + 0.5 / 6 ≈ 0.58.
                            d1_lsp._f247_ = len + (1 - len) * max_spring_len_ratio / spring_len;
                            d1_lsp.reference_y += ex3h / 2;
                            layers.Add( d1_lsp);
                        }

                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "spring_left", oD2_1 != null) != null);

                        if ( oD2_2 != null)
                        {
                            ComponentGraphics.LayerInfo d1_rsp = oD2_2.GraphProps.Layers[0].Clone( true, true);
                            if ( is_tandem)
                            {
                                string lur2 = d1_rsp.name.Replace("_S", "_T");
                                if ( ht.ContainsKey( lur2))
                                {
                                    oD2_2 = ( FTComponent)ht[ lur2];
                                    d1_rsp = oD2_2.GraphProps.Layers[0].Clone(true, true);
                                    d1_rsp.reference_y += ex3h / 2;
                                }
                            }
                            // The right spring starts at ex3w = 54, and its _f247_ runs the other
                            // way, from 1 at len 0 down to about 0.17 at len 1. At any len, the
                            // two springs' values add up to 1 + 1/6.
                            d1_rsp.reference_x += ex3w;
                            d1_rsp._f247_ = 1 - len + len * max_spring_len_ratio / spring_len;
                            d1_rsp.reference_y += ex3h / 2;
                            layers.Add( d1_rsp);
                        }

                        DebugHelper.Verify( this._f34d1_.SetParameterValue( "spring_right", oD2_2 != null) != null);

                        //Calculate shift
                        if ( layers.Count > 0)
                        {
                            // This block only runs when at least one layer was collected.
                            // Otherwise the old layers, group, origin and extent all stay, and
                            // connectors keep _f3a9d_ without a redraw.
                            PointD first_conn_pos = new PointD();

                            // old_layers holds only previous layers that carry connectors, keyed
                            // by name. first_conn_pos keeps the first connector origin of the last
                            // such layer whose name starts with CON, taken before anything is
                            // replaced.
                            Dictionary<string, ComponentGraphics.LayerInfo> old_layers = new Dictionary<string, ComponentGraphics.LayerInfo>();
                            foreach (ComponentGraphics.LayerInfo ge in GraphProps.Layers)
                            {
                                if (ge.LayerConnectors != null && ge.LayerConnectors.Length != 0)
                                {
                                    old_layers.Add( ge.name, ge);
                                    if ( ge.name.StartsWith( "CON"))
                                    {
                                        first_conn_pos = ge.LayerConnectors[ 0].Origin;
                                    }
                                }
                            }

                            // first_conn and second_conn end up as the first two connectors of the
                            // last new layer that has connectors and no old namesake. They receive
                            // what the lost layers held.
                            FTConnector first_conn = null;
                            FTConnector second_conn = null;
                            {
                                // update layers, remove unecessary connections, and check old layers

                                int layer_index = 0;
                                GraphProps.Layers = new ComponentGraphics.LayerInfo[layers.Count];
                                foreach ( ComponentGraphics.LayerInfo ge in layers)
                                {
                                    GraphProps.Layers[layer_index++] = ge;
                                    // A new layer with an old namesake takes over the old
                                    // connector objects, with their connections, and the old
                                    // pre-move references. Each connector is pointed at its new
                                    // layer, and the name leaves old_layers, so only unmatched
                                    // layers remain there.
                                    if ( old_layers.ContainsKey( ge.name))
                                    {
                                        ComponentGraphics.LayerInfo ge2 = old_layers[ ge.name];
                                        ge.LayerConnectors = ge2.LayerConnectors;
                                        ge.reference_x_before_move = ge2.reference_x_before_move;
                                        ge.reference_y_before_move = ge2.reference_y_before_move;

                                        foreach (FTConnector conn in ge2.LayerConnectors)
                                        {
                                            conn.layer = ge;
                                        }
                                        
                                        old_layers.Remove( ge.name);
                                    }
                                    else
                                        if (ge.LayerConnectors != null)
                                    {
                                        // Connectors of a layer that has no old namesake are
                                        // assigned to this component.
                                        foreach (FTConnector conn in ge.LayerConnectors)
                                            conn.component = this;

                                        first_conn = ge.LayerConnectors[ 0];
                                        if ( ge.LayerConnectors.Length > 1)
                                            second_conn = ge.LayerConnectors[ 1];
                                    }
                                }

                                { // remove lost_layers   
                                    // Unmatched old layers are handled only when
                                    // remove_lost_connector_objects is set. Otherwise they are
                                    // simply no longer in GraphProps.Layers, and nothing here
                                    // touches their connectors.
                                    if ( remove_lost_connector_objects && old_layers.Count > 0)
                                    {
                                        foreach ( ComponentGraphics.LayerInfo ge in old_layers.Values)
                                        {
                                            foreach ( FTConnector conn0 in ge.LayerConnectors)
                                            {
                                                // The first connector of a lost layer hands its
                                                // designation, connection (with both ends relinked),
                                                // line and _f3a9a_ to first_conn, and clears them on
                                                // itself. The line only moves together with a
                                                // connection.
                                                if ( conn0 == ge.LayerConnectors[ 0] && first_conn != null)
                                                {
                                                    first_conn.designation = conn0.designation;
                                                    if ( conn0.connection != null)
                                                    {
                                                        first_conn.connection = conn0.connection;
                                                        first_conn.connection.connection = first_conn;
                                                        conn0.connection = null;
                                                        if ( conn0.line != null)
                                                        {
                                                            first_conn.line = conn0.line;
                                                            first_conn.line.connector = first_conn;
                                                            conn0.line = null;
                                                        }
                                                    }
                                                    if ( conn0._f3a9a_ != null)
                                                    {
                                                        first_conn._f3a9a_ = conn0._f3a9a_;
                                                        first_conn._f3a9a_.attached_object = first_conn;
                                                        conn0._f3a9a_ = null;
                                                    }
                                                }
                                                else
                                                    if (ge.LayerConnectors.Length > 1 && conn0 == ge.LayerConnectors[ 1] && second_conn != null)
                                                {
                                                    // The second connector does the same with
                                                    // second_conn. A connector with no receiving
                                                    // counterpart, such as the first one when first_conn
                                                    // is null, falls through to the last branch.
                                                    second_conn.designation = conn0.designation;
                                                    if ( conn0.connection != null)
                                                    {
                                                        second_conn.connection = conn0.connection;
                                                        second_conn.connection.connection = second_conn;
                                                        conn0.connection = null;
                                                        if ( conn0.line != null)
                                                        {
                                                            second_conn.line = conn0.line;
                                                            second_conn.line.connector = second_conn;
                                                            conn0.line = null;
                                                        }
                                                    }
                                                    if ( conn0._f3a9a_ != null)
                                                    {
                                                        second_conn._f3a9a_ = conn0._f3a9a_;
                                                        second_conn._f3a9a_.attached_object = second_conn;
                                                        conn0._f3a9a_ = null;
                                                    }
                                                }
                                                else
                                                {
                                                    // That branch disconnects the connector, removes its
                                                    // _f3a9a_ object from its group and passes it to
                                                    // FTCircuit._f2f4f_ with circ_comps. It does the
                                                    // same for whatever _f3ab0_ returns for the
                                                    // connector.
                                                    if (conn0.connection != null)
                                                        conn0.Disconnect();
                                                    if (conn0._f3a9a_ != null)
                                                    {
                                                        if (conn0._f3a9a_.GroupParent != null && conn0._f3a9a_.GroupParent.group_members.Contains(conn0._f3a9a_))
                                                            conn0._f3a9a_.GroupParent.group_members.Remove(conn0._f3a9a_);
                                                        FTCircuit._f2f4f_(circ_comps, conn0._f3a9a_);
                                                    }
                                                    FTComponent dt0;
                                                    if ((dt0 = conn0._f3ab0_(circ_comps)) != null)
                                                    {
                                                        if (conn0.component.GroupParent != null && conn0.component.GroupParent.group_members.Contains(dt0))
                                                            conn0.component.GroupParent.group_members.Remove(dt0);
                                                        FTCircuit._f2f4f_(circ_comps, dt0);
                                                    }
                                                }
                                            }
                                        }   
                                    }

                                    // This check runs whether or not lost layers were handled. A
                                    // group left with fewer than two members is passed to
                                    // FTCircuit._f2f4f_, and this component is detached from it.
                                    if ( GroupParent != null && GroupParent.group_members.Count < 2)
                                    {
                                        FTCircuit._f2f4f_( circ_comps, GroupParent);

                                        GroupParent = null;
                                        GraphProps.parent = null;
                                    }

                                    // restore scale
                                    PointD origin0 = GraphProps.origin;
                                    SizeD ext0 = GraphProps.extent;
                                    PointD ref0 = GraphProps._f3603_;
                                    SizeD bound0 = GraphProps._f3604_;

                                    // Rescale runs with fx, but origin, extent, _f3603_ and
                                    // _f3604_ were saved before it and are written back after, so
                                    // any change it makes to those four is undone.
                                    GraphProps.Rescale(fx, true, false);

                                    GraphProps.origin = origin0;
                                    GraphProps.extent = ext0;
                                    GraphProps._f3603_ = ref0;
                                    GraphProps._f3604_ = bound0;

                                    // Connectors recorded at the start get their old _f3a8a_ back;
                                    // new connectors keep what the rebuild gave them.
                                    foreach (FTConnector conn in GetAllConnectors())
                                    {
                                        if (conn_pos.ContainsKey(conn))
                                            conn.GraphProps._f3a8a_ = conn_pos[conn];
                                    }

                                    // The bounds start at 0, so the box always contains 0,0. For
                                    // example, layers spanning X 5 to 60 give x_min 0, x_max 60
                                    // and cx 30.
                                    double x_min = 0;
                                    double x_max = 0;
                                    double y_min = 0;
                                    double y_max = 0;

                                    foreach ( ComponentGraphics.LayerInfo ge in GraphProps.Layers)
                                    {
                                        RectangleD ex1 = ge.GetRealExtent();
                                        if ( ex1.X < x_min)
                                            x_min = ex1.X;
                                        if ( ex1.X + ex1.Width > x_max)
                                            x_max = ex1.X + ex1.Width;
                                        if ( ex1.Y < y_min)
                                            y_min = ex1.Y;
                                        if ( ex1.Y + ex1.Height > y_max)
                                            y_max = ex1.Y + ex1.Height;
                                    }

                                    double cx = (x_min + x_max) / 2;
                                    double cy = (y_min + y_max) / 2;

                                    double d = 0;

                                    // Every layer is shifted by -cx, -cy so the box is centered on
                                    // 0,0. d becomes the X of the first connector of the last CON
                                    // layer minus the origin recorded for the old CON connector.
                                    foreach ( ComponentGraphics.LayerInfo ge in GraphProps.Layers)
                                    {
                                        ge.reference_x -= cx;
                                        ge.reference_y -= cy;

                                        if (ge.name.StartsWith("CON"))
                                        {
                                            if (ge.LayerConnectors != null && ge.LayerConnectors.Length != 0)
                                            {
                                                PointD p1 = ge.LayerConnectors[0].Origin;
                                                d = p1.X - first_conn_pos.X;
                                            }
                                        }
                                    }

                                    RectangleD ex_extent = GraphProps.GetRealExtent();

                                    // When FTCompare._f4083_ accepts d, the origin moves so the
                                    // new extent keeps the old center; for example, a width change
                                    // from 60 to 80 moves origin.X by -10. Otherwise the offsets
                                    // that _f3595_ gives for d * fx0 and the saved rotation r0 are
                                    // also subtracted, x with first argument 1 and y with first
                                    // argument 0.
                                    if ( FTCompare._f4083_( d))
                                    {
                                        GraphProps.origin = new PointD(GraphProps.origin.X + GraphProps.extent.Width / 2 - 
                                            ex_extent.Width / 2, GraphProps.origin.Y + GraphProps.extent.Height / 2 -
                                            ex_extent.Height / 2);
                                    }
                                    else
                                    {
                                            double shift_x = _f3595_( 1, r0, d * fx0, 0);
                                            double shift_y = _f3595_( 0, r0, d * fx0, 0);

                                            GraphProps.origin = new PointD(GraphProps.origin.X - shift_x + GraphProps.extent.Width / 2 -
                                                ex_extent.Width / 2, GraphProps.origin.Y - shift_y + 
                                                GraphProps.extent.Height / 2 - ex_extent.Height / 2);
                                    }
                                    // The extent is replaced only after both origin formulas have
                                    // read the old one.
                                    GraphProps.extent = new SizeD(ex_extent.Width, ex_extent.Height);

                                    foreach ( FTConnector tg in GetAllConnectors())
                                    {
                                        if ( tg._f3a9d_ )
                                        {
                                            tg._f3a9d_ = false;
                                            if ( tg.GraphProps.visible)
                                                tg.AddFlowMarker( circ_comps.basic_unit, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // This point is reached after success and after any swallowed exception alike, so
            // rotation, _f247_ and _f248_ always get their saved values back, even if the layers
            // were only partly rebuilt.
            this.GraphProps.rotation = r0;
            this.GraphProps._f247_ = fx0;
            this.GraphProps._f248_ = fy0;
        }

        /// <summary>
        /// Clones the first layer of lc, adds x to its reference_x and appends it. The clone is
        /// returned so the caller can adjust it further.
        /// </summary>
        ComponentGraphics.LayerInfo AddLayerCopy(List<ComponentGraphics.LayerInfo> layers, FTComponent lc, double x)
        {
            ComponentGraphics.LayerInfo layer = lc.GraphProps.Layers[0].Clone(true, true);

            layer.reference_x += x;
            layers.Add(layer);
            return layer;
        }
		/// <summary>
		/// Lays body segments end to end: each clone is placed at x and measured after the shift,
		/// then x advances by its width and count grows by one. For example, widths 20 and 30
		/// starting from x = 0 put the second segment at 20 and leave x at 50.
		/// </summary>
		static void AppendBodySegment(FTComponent body, List<ComponentGraphics.LayerInfo> layers, ref double x, ref int count)
		{
			ComponentGraphics.LayerInfo cyl_body1 = body.GraphProps.Layers[0].Clone(true, true);
			cyl_body1.reference_x += x;
			RectangleD ex1 = cyl_body1.GetRealExtent();
			layers.Add(cyl_body1);
			count++;
			x += ex1.Width;
		}

        /// <summary>
        /// True only when the first layer name of act starts with AMAN in any letter case and ends
        /// in 2, 4, 6, 8 or 10; for example, AMAN_12 passes and AMAN_20 does not. A null act, or
        /// any exception while reading the name, gives false.
        /// </summary>
        public static bool _f38db_( FTComponent act)
        {
            try
            {
                if ( act != null)
                {
                    string mo_name = act.GraphProps.Layers[0].name;
                    if ( mo_name.ToUpper().StartsWith( "AMAN"))
                    {
                        if ( mo_name.EndsWith( "2") || 
                             mo_name.EndsWith( "4") || 
                             mo_name.EndsWith( "6") || 
                             mo_name.EndsWith( "8") || 
                             mo_name.EndsWith( "10"))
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
        /// Returns 1 for an AMECH name ending in a lowercase a, -1 for one ending in a lowercase b,
        /// and 0 otherwise. The prefix is compared in upper case, but the suffix test is
        /// case-sensitive, so a name ending in A gives 0. A null act or any exception also gives 0.
        /// </summary>
        static int _f38dc_( FTComponent act)
        {
            try
            {
                if ( act != null)
                {
                    string mo_name = act.GraphProps.Layers[0].name;
                    if ( mo_name.ToUpper().StartsWith( "AMECH") && mo_name.EndsWith( "a"))
                        return 1;
                    
                    if ( mo_name.ToUpper().StartsWith( "AMECH") && mo_name.EndsWith( "b"))
                        return -1;
                }
            }
            catch
            {
            }

            return 0;
        }
    }
}
