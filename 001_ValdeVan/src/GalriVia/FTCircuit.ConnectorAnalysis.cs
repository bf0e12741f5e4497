using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;
using System.ComponentModel;
using GalriVia.Options;

namespace GalriVia
{
  /// <summary>
  /// a single circuit in the project
  /// </summary>
  public partial class FTCircuit
  {
    /// <summary>
    /// recursively searches through directly linked connectors
    /// </summary>
    public static List<FTConnector> _f30c3_(FTConnector con, Dictionary<long, List<FTConnector>> _f30b0_, Dictionary<string, bool> _f30b3_, Dictionary<string, List<FTComponent>> potentials, FTKB kb, bool search_through_bridges, bool search_through_galvanic_clusters, bool search_through_terminals, bool consider_tri_con_directions)
    {
      // A connector already in the cache, or one with no partner, yields an empty list; the cached
      // list itself is never returned here, so a revisited connector adds nothing to the caller's
      // result. This is what stops the recursion on loops.
      if (_f30b0_.ContainsKey(con.ID) || con.connection == null)
        return new List<FTConnector>();

      List<FTConnector> ret_cons = new List<FTConnector>();
      var con_line = con.line;
      var connection_line = con.connection.line;
      // A line that carries bridge data (_f353a_) counts only when bridges may be searched
      // through; at least one of the two lines must count for the walk to go on.
      bool con_line_usable = con_line != null && (search_through_bridges || con.line._f353a_ == null);
      bool connection_line_usable = con.connection.line != null && (search_through_bridges || con.connection.line._f353a_ == null);

      if (con.connection != null && con.connection.component != null && (con_line_usable | connection_line_usable)) {
        // there is a usable line
        List<FTConnector> selected_connectors = null;
        bool consider_component = false;

        if (con.connection.component.ClassType == FTObject.ObjectType._e164_) {
          // terminal or connector component
          if (!con.connection.component._f35c2_ || !string.IsNullOrEmpty(con.connection.component._f3519_(FTConst.PotentialTarget)))
            consider_component = true;
        }

        if (consider_component) {

          FTComponent con_comp = con.connection.component;

          // The visit key is built from the component and its connector list; a key already seen
          // means this component was entered before and is skipped, which breaks cycles through
          // parts.
          string source_key = con_comp.ClassType == FTObject.ObjectType._e164_ ? BuildConnectionKey(con_comp, con_comp.GetConnectedConnectors()) : BuildConnectionKey(con_comp, selected_connectors);

          if (!_f30b3_.ContainsKey(source_key)) {
            _f30b3_.Add(source_key, true);

            List<FTConnector> comp_connectors = con_comp.GetConnectedConnectors();
            if (selected_connectors != null) {
              comp_connectors = new List<FTConnector>();
              if (selected_connectors != null)
                foreach (var selected_con in selected_connectors) {
                  if (selected_con.ConnectionType == FTObject.SymbolType.Electric) comp_connectors.Add(selected_con);
              }
            }

            {
              bool directional = false;
              if (consider_tri_con_directions && con_comp._f30c9_) {
                directional = true;
                // For a directional tri-con the connectors are narrowed by SortTriConnectorOutputs relative to the
                // entry connector, and the first branch that yields anything ends the loop.
                comp_connectors = SortTriConnectorOutputs(con_comp, con.connection, comp_connectors);
              }
              foreach (FTConnector next_con in comp_connectors)
                if (next_con != con.connection) {
                  List<FTConnector> linked = _f30c3_(next_con, _f30b0_, _f30b3_, potentials, kb, search_through_bridges, search_through_galvanic_clusters, search_through_terminals, consider_tri_con_directions);
                  if (linked.Count > 0) {
                    ret_cons.AddRange(linked);
                    if (directional) break;
                  }
                }

              if (con.connection.component._f35c2_ && potentials != null) {
                // search in galvanic cluster
                try {
                  // potential id
                  string potential_id = con.connection.component._f3519_(FTConst.PotentialTarget);
                  if (!string.IsNullOrEmpty(potential_id) && potentials.ContainsKey(potential_id)) {
                    // checking out all other components from the same galvanic cluster
                    foreach (FTComponent cluster_comp in potentials[potential_id]) {
                      // The starting component and the entry component are skipped, so a galvanic
                      // group never leads back to the parts that brought the walk here.
                      if (cluster_comp.ID != con.connection.component.ID && cluster_comp.ID != con.component.ID) {
                        // checking all connectors of this particular tri-con
                        foreach (FTConnector cluster_con in cluster_comp.GetAllConnectors()) {
                          // Connectors with is_unattached set are not followed into the group.
                          if (!cluster_con.is_unattached) {
                            // checking all connectors connected to this tri-con
                            List<FTConnector> cluster_linked = _f30c3_(cluster_con, _f30b0_, _f30b3_, potentials, kb, search_through_bridges, search_through_galvanic_clusters, search_through_terminals, consider_tri_con_directions);
                            if (cluster_linked.Count > 0) {
                              // cross-check and removing all duplicate connectors
                              foreach (FTConnector known_con in ret_cons)
                                if (cluster_linked.Contains(known_con))
                                  cluster_linked.Remove(known_con);

                              ret_cons.AddRange(cluster_linked);
                              if (directional && cluster_linked.Count > 0) break;
                            }
                          }
                        }
                      }
                    }
                  }
                } catch { }
              }
            }
          }
        }
        else
          ret_cons.Add(con.connection);
      }

      // The result is cached after the walk, so a connector reached again during its own walk
      // still finds no entry and cannot loop.
      if (!_f30b0_.ContainsKey(con.ID))
        _f30b0_.Add(con.ID, ret_cons);

      return ret_cons;
    }

    /// <summary>
    /// recursively searches through directly linked connectors
    /// </summary>
    public static List<FTConnector> _f30ca_(FTConnector con, Dictionary<long, List<FTConnector>> _f30b0_, Dictionary<long, bool> _f30b3_, Dictionary<string, List<FTComponent>> potentials)
    {
      if (_f30b0_.ContainsKey(con.ID) || con.connection == null)
        return new List<FTConnector>();

      List<FTConnector> ret_cons = new List<FTConnector>();
      var con_line = con.line;
      var connection_line = con.connection.line;
      bool has_con_line = con_line != null;
      bool has_connection_line = con.connection.line != null;

      // Same rules as the walk above, but bridge lines are always usable here.
      if (con.connection != null && con.connection.component != null && (has_con_line | has_connection_line)) {

        bool consider_component = false;
        List<FTConnector> selected_connectors = null;

        if (con.connection.component.ClassType == FTObject.ObjectType._e164_) {
          if (!con.connection.component._f35c2_ || !string.IsNullOrEmpty(con.connection.component._f3519_(FTConst.PotentialTarget))) {
            // 1. component is terminal, or
            // 2. component is tri-con and is not in galvanic cluster
            consider_component = true;
          }
        }

        if (consider_component) {
          var con_comp = con.connection.component;
          // This variant marks visited components by ID rather than by a key string, and always
          // honours tri-con directions.
          if (!_f30b3_.ContainsKey(con_comp.ID)) {
            // algorithm's loop breaker
            _f30b3_.Add(con_comp.ID, true);

            var comp_connectors = con_comp.GetConnectedConnectors();
            if (selected_connectors != null)
              comp_connectors = selected_connectors;
            bool directional = false;
            if (con_comp._f30c9_) {
              directional = true;
              comp_connectors = SortTriConnectorOutputs(con_comp, con.connection, comp_connectors);
            }
            foreach (FTConnector next_con in comp_connectors)
              if (next_con != con.connection) {
                List<FTConnector> linked = _f30ca_(next_con, _f30b0_, _f30b3_, potentials);
                if (linked.Count > 0) {
                  ret_cons.AddRange(linked);
                  if (directional) break;
                }
              }

            if (con.connection.component._f35c2_ && potentials != null) {
              // search in galvanic cluster
              try {
                // potential id
                string potential_id = con.connection.component._f3519_(FTConst.PotentialTarget);
                if (!string.IsNullOrEmpty(potential_id) && potentials.ContainsKey(potential_id)) {
                  // checking out all other components from the same galvanic cluster
                  foreach (FTComponent cluster_comp in potentials[potential_id]) {
                    if (cluster_comp.ID != con.connection.component.ID && cluster_comp.ID != con.component.ID) {
                      // checking all connectors of this particular tri-con
                      foreach (FTConnector cluster_con in cluster_comp.GetAllConnectors()) {
                        if (!cluster_con.is_unattached) {
                          // checking all connectors connected to this tri-con
                          List<FTConnector> cluster_linked = _f30ca_(cluster_con, _f30b0_, _f30b3_, potentials);
                          if (cluster_linked.Count > 0) {
                            // cross-check and removing all duplicate connectors
                            foreach (FTConnector known_con in ret_cons)
                              if (cluster_linked.Contains(known_con))
                                cluster_linked.Remove(known_con);

                            ret_cons.AddRange(cluster_linked);
                            if (directional && cluster_linked.Count > 0) break;
                          }
                        }
                      }
                    }
                  }
                }
              } catch { }
            }
          }
        }
        else
          ret_cons.Add(con.connection);
      }

      if (!_f30b0_.ContainsKey(con.ID))
        _f30b0_.Add(con.ID, ret_cons);

      return ret_cons;
    }

    bool _f30cb_(FTComponent c1, FTComponent c2)
    {
      return false;
    }

    /// <summary>
    /// Connects all components in the page - connects according to their orientation, type, components won't be conncted 
    /// if they are at least semi-"moved" ... Trying hard to guess and create conenctions where really required ...
    /// </summary>
    /// <returns>collection of all connections created during the process</returns>
    public FTLine[] AutoConnectComponents(bool pneu_hor, bool pneu_ver, bool el_hor, bool el_ver, bool hyd_hor, bool hyd_ver, bool digi_hor, bool digi_ver, bool gr_hor, bool gr_ver)
    {
      List<ConnectionPath> connections = new List<ConnectionPath>();

      List<FTLine> lines = new List<FTLine>();
      bool changed = false;

      try {

        List<RectangleD> components_bounds = new List<RectangleD>();

        // Only components flagged AnyConnections contribute obstacle bounds; connector-type components
        // count only when _f3993_ is set.
        foreach (FTComponent c in this.Components)
          if (c.ClassType != FTObject.ObjectType._e166_ || c._f3993_) {
            // ignoring terminal connectors
            if (c.AnyConnections) {
              var bounds = c.GraphProps.GetRealRect();
              // Shrinking each box by 2 on every side keeps a wire that just touches a part's edge
              // from counting as blocked.
              bounds.Inflate(-2, -2);

              components_bounds.Add(bounds);
            }
          }

        // With no obstacle boxes the method returns null rather than an empty array.
        if (components_bounds.Count < 1)
          return null;

        const double line_gap = 10;  // space between connectors and a line

        #region vertical

        if (pneu_ver || el_ver || hyd_ver || digi_ver || gr_ver) {
          Dictionary<int, List<FTConnector>> connectors = new Dictionary<int, List<FTConnector>>(this.Components.Count * 5);

          // vertical connecting of components connectors
          foreach (FTComponent c in this.Components)
            foreach (FTConnector c2 in c.GetMarkedConnectors())
              if ((pneu_ver && c2.ConnectionType == FTObject.SymbolType.Pneumatic) || (el_ver && c2.ConnectionType == FTObject.SymbolType.Electric) || (el_ver && c2.ConnectionType == FTObject.SymbolType.ElectricSinglePole) || (hyd_ver && c2.ConnectionType == FTObject.SymbolType.Hydraulic) || (digi_ver && c2.ConnectionType == FTObject.SymbolType.Digital) || (gr_ver && c2.ConnectionType == FTObject.SymbolType.Grafcet)) {
                // we need more accuratly distiguish connectors in different groups - in fact the definition of a group is
                // not accurate enough - connectors from different components may appear in the same group by e.g. 0.2 pixels
                int x = (int)Math.Round(c2.Center.X);

                if (!connectors.ContainsKey(x))
                  connectors.Add(x, new List<FTConnector>());

                connectors[x].Add(c2);
              }

          List<RectangleD> components_bounds_sorted_right = new List<RectangleD>(components_bounds);
          List<RectangleD> components_bounds_sorted_bottom = new List<RectangleD>(components_bounds);

          components_bounds_sorted_right.Sort(new RectLeftComparer());
          components_bounds_sorted_bottom.Sort(new RectRightDescendingComparer());

          // The split point is taken from the first entries of the two sorted lists; columns left
          // of it scan the list sorted by one edge, the rest scan the other, so the sorted early
          // exit can stop the loop sooner.
          int middle = (int)((components_bounds_sorted_right[0].Left + components_bounds_sorted_bottom[0].Right) / 2);

          foreach (int x in connectors.Keys) {
            List<FTConnector> cons = connectors[x];
            // Connectors in a column are sorted so each neighbouring pair is a candidate; only
            // adjacent pairs are ever wired, never one connector to a distant one.
            cons.Sort(new ConnectorYComparer());

            for (int i = 1; i < cons.Count; i++) {
              FTConnector con1 = cons[i - 1];
              FTConnector con2 = cons[i];

              // With strict connections off, connectors of different kinds may be paired.
              if (con1.ConnectionType == con2.ConnectionType || !GalriVia.Options.FTOptions.StrictConnections.Value) {
                // only enabled when strict  connections are NOT required
                // compatible connector types (enabled when strict connections are required - disabled when they are not required)
                if (con1.component._f397e_ == con2.component._f397e_) {
                  // one of the comps is selected, the second is not:
                  if (con1.component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected || con2.component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected) {
                    // both are not selected
                    if (con1.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected || con2.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected) {
                      // neither of the connectors are connected
                      if (con1.connection == null && con2.connection == null) {
                        if (con1.component != con2.component && !_f30cb_(con1.component, con2.component)) { // does not connect the two tri-cons.
                          // no auto conns for terminals - there might be 2 terminal - 2 jumpers - 4 windows - messy!
                          if (con1.component.ClassType != FTObject.ObjectType._e164_ || con2.component.ClassType != FTObject.ObjectType._e164_) {
                            // must not be connectors for terminal components
                            var pos1 = con1._f3abc_();
                            var pos2 = con2._f3abc_();

                            // The upper connector must face down (or be centred) and the lower one
                            // face up (or be centred), so the wire runs between the parts and not
                            // through them.
                            if (pos1 == FTConnector.Pos.Bottom || pos1 == FTConnector.Pos.Center) {
                              // first is down, and the second up
                              if (pos2 == FTConnector.Pos.Top || pos2 == FTConnector.Pos.Center) {
                                // The probe strip is 2 units wide and stops line_gap short of each
                                // connector; e.g. connectors at Y 0 and 50 give a strip from 10 to
                                // 40. A gap under 20 gives a negative height.
                                RectangleD area = new RectangleD(x - 1, con1.Center.Y + line_gap, 2, con2.Center.Y - con1.Center.Y - 2 * line_gap);

                                bool free = true;
                                if (x < middle) { // area - overkill rectangle:
                                  foreach (RectangleD rect in components_bounds_sorted_right) {
                                    // The list is sorted, so once a box starts past the strip no
                                    // later box can hit it.
                                    if (rect.Left > area.Right)
                                      break; // sorted
                                    if (rect.IntersectsWith(area)) {
                                      free = false;
                                      break;
                                    }
                                  }
                                } else {
                                  // probably faster...
                                  foreach (RectangleD rect in components_bounds_sorted_bottom) {
                                    if (rect.Right < area.Left)
                                      break; // sorted
                                    if (rect.IntersectsWith(area)) {
                                      free = false;
                                      break;
                                    }
                                  }
                                }

                                if (free == true) {
                                  // Points are relative to the first connector. When the X values
                                  // differ the wire jogs at half height, e.g. from (0,0) to
                                  // (0,25), (6,25), (6,50); when aligned it is one straight
                                  // segment.
                                  PointD[] pts = (!FTCompare._f3bf1_(con1.Center.X, con2.Center.X))
                                  ? new PointD[] { new PointD(0, 0), new PointD(0, (con2.Center.Y - con1.Center.Y) / 2), new PointD(con2.Center.X - con1.Center.X, (con2.Center.Y - con1.Center.Y) / 2), new PointD(con2.Center.X - con1.Center.X, con2.Center.Y - con1.Center.Y) }
                                  : new PointD[] { new PointD(0, 0), new PointD(0, con2.Center.Y - con1.Center.Y) };
                                  connections.Add(
                                    new ConnectionPath() {
                                      con1 = con1,
                                      con2 = con2,
                                      points = pts
                                    });
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        #endregion

        #region horizontal

        if (pneu_hor | el_hor | hyd_hor | digi_hor | gr_hor) {
          Dictionary<int, List<FTConnector>> connectors = new Dictionary<int, List<FTConnector>>(this.Components.Count * 5);

          // horizontal connecting of components connectors
          foreach (FTComponent c in this.Components)
            foreach (FTConnector c2 in c.GetMarkedConnectors())
              if ((pneu_hor && c2.ConnectionType == FTObject.SymbolType.Pneumatic) || (el_hor && c2.ConnectionType == FTObject.SymbolType.Electric) || (el_hor && c2.ConnectionType == FTObject.SymbolType.ElectricSinglePole) || (hyd_hor && c2.ConnectionType == FTObject.SymbolType.Hydraulic) || (digi_hor && c2.ConnectionType == FTObject.SymbolType.Digital) || (gr_hor && c2.ConnectionType == FTObject.SymbolType.Grafcet)) {
                // we need more accuratly distiguish connectors in different groups - in fact the definition of a group is
                // not accurate enough - connectors from different components may appear in the same group by e.g. 0.2 pixels
                int y = (int)Math.Round(c2.Center.Y);

                if (!connectors.ContainsKey(y))
                  connectors.Add(y, new List<FTConnector>());

                connectors[y].Add(c2);
              }

          List<RectangleD> components_bounds_sorted_right = new List<RectangleD>(components_bounds);
          List<RectangleD> components_bounds_sorted_bottom = new List<RectangleD>(components_bounds);

          components_bounds_sorted_right.Sort(new RectTopComparer());
          components_bounds_sorted_bottom.Sort(new RectBottomDescendingComparer());

          int middle = (int)((components_bounds_sorted_right[0].Top + components_bounds_sorted_bottom[0].Bottom) / 2);

          foreach (int y in connectors.Keys) {
            List<FTConnector> cons = connectors[y];
            // Same pairing as the vertical pass with the axes swapped: rows keyed by rounded Y,
            // left connector facing right, right connector facing left.
            cons.Sort(new ConnectorXComparer());

            for (int i = 1; i < cons.Count; i++) {
              FTConnector con1 = cons[i - 1];
              FTConnector con2 = cons[i];

              if (con1.ConnectionType == con2.ConnectionType || !GalriVia.Options.FTOptions.StrictConnections.Value) {
                // only enabled when strict  connections are NOT required
                // compatible connector types (enabled when strict connections are required - disabled when they are not required)
                if (con1.component._f397e_ == con2.component._f397e_) {
                  // one of the comps is selected, the second is not:
                  if (con1.component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected || con2.component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected) {
                    // both are not selected
                    if (con1.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected || con2.component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected) {
                      // neither of the connectors are connected
                      if (con1.connection == null && con2.connection == null) {
                        // Unlike the vertical pass, there is no _f30cb_ check here.
                        if (con1.component != con2.component) {
                          // must not be connectors for terminal components
                          if (con1.component.ClassType != FTObject.ObjectType._e164_ || con2.component.ClassType != FTObject.ObjectType._e164_) {
                            var pos1 = con1._f3abc_();
                            var pos2 = con2._f3abc_();

                            if (pos1 == FTConnector.Pos.Right || pos1 == FTConnector.Pos.Center) {
                              // first is right, and the second left
                              if (pos2 == FTConnector.Pos.Left || pos2 == FTConnector.Pos.Center) {
                                // The probe strip is 2 units tall and stops line_gap short of each
                                // connector along X.
                                RectangleD area = new RectangleD(con1.Center.X + line_gap, y - 1, con2.Center.X - con1.Center.X - 2 * line_gap, 2);

                                bool free = true;
                                if (y < middle) { // area - overkill rectangle:
                                  foreach (RectangleD rect in components_bounds_sorted_right) {
                                    if (rect.Top > area.Bottom)
                                      break; // sorted
                                    if (rect.IntersectsWith(area)) {
                                      free = false;
                                      break;
                                    }
                                  }
                                } else {
                                  // probably faster...
                                  foreach (RectangleD rect in components_bounds_sorted_bottom) {
                                    if (rect.Bottom < area.Top)
                                      break; // sorted
                                    if (rect.IntersectsWith(area)) {
                                      free = false;
                                      break;
                                    }
                                  }
                                }

                                if (free == true) {
                                  // When the Y values differ the wire jogs at half width;
                                  // otherwise it is one straight segment.
                                  PointD[] pts = (!FTCompare._f3bf1_(con1.Center.Y, con2.Center.Y))
                                  ? new PointD[] { new PointD(0, 0), new PointD((con2.Center.X - con1.Center.X) / 2, 0), new PointD((con2.Center.X - con1.Center.X) / 2, con2.Center.Y - con1.Center.Y), new PointD(con2.Center.X - con1.Center.X, con2.Center.Y - con1.Center.Y) }
                                  : new PointD[] { new PointD(0, 0), new PointD(con2.Center.X - con1.Center.X, 0) };

                                  connections.Add(
                                    new ConnectionPath() {
                                      con1 = con1,
                                      con2 = con2,
                                      points = pts
                                    });
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        #endregion

        // Wires are placed only when one to four were found; five or more candidates creates none
        // at all.
        if (connections.Count > 0 && connections.Count < 5) { // this limit prevents from wrong wire placing
          foreach (var conn in connections) {
            FTLine line = conn.con1.Connect(conn.con2, conn.points, true, true);
            if (line != null) {
              // The flag is raised when the wire runs downward or leftward by more than one unit.
              if (conn.con1.Center.Y < conn.con2.Center.Y - 1.0)
                line.GraphProps._f351f_ = true;
              if (conn.con1.Center.X > conn.con2.Center.X + 1.0)
                line.GraphProps._f351f_ = true;
              line.NormaliseRoute();
              // The component on the line's connector side is marked changed so the edit is saved.
              line.connector.component.changed = changed = true;
              lines.Add(line);
            }
          }
        }

      } catch { }

      // Any exception leaves the wires made so far in the result; wires made before the fault are
      // not undone.
      return lines.ToArray();
    }

    /// <summary>
    /// Analyses the circuit for "equipotential" tri-cons with bridges and sets specific flags for each tri-con component
    /// </summary>
    public static ComponentList<FTComponent> AnalyseEquipotentialTriConnectors(ComponentList<FTComponent> comps, out bool changed_flag, BackgroundWorker background_worker) {
      changed_flag = false;
      try {
        List<FTConnector> all_cons = new List<FTConnector>();

        foreach (FTComponent c in comps) {
          if (c.ClassType == FTObject.ObjectType._e164_) {
            foreach (FTConnector con in c.GetAllConnectors(all_cons)) {
              if (con.connection != null) {
                var p_lin = con.line;
                if (p_lin == null) p_lin = con.connection.line;

                if (p_lin != null && p_lin._f353a_ != null) {
                  // First every bridge flag on lines at junction parts is cleared, so the second
                  // pass sets it only on lines still attached to a bridged tri-con.
                  p_lin._f353a_._f3539_ = false;
                }
              }
            }
          }
        }

        foreach (FTComponent c in comps) {
          if (c._f38fe_) { // tri con
            // Cancelling returns after the clearing pass, so flags may be left cleared.
            if (background_worker != null && background_worker.CancellationPending) return comps;
            // we're interested in tri-cons with a bridge only
            foreach (FTConnector con in c.GetAllConnectors(all_cons)) {
              if (con.connection != null) {
                int con_pos = con.GetLineDirection(); // connector position
                // Position 5 is the centre and is never usable; each bridge style also excludes
                // one side: BRW 6, BRE 4, BRN 2, BRS 8.
                bool usable = !(con_pos == 5); // everything is ok, if this is not a directional tri-connector
                if (c.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.BRW && con_pos == 6)
                  usable = false;
                else if (c.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.BRE && con_pos == 4)
                  usable = false;
                else if (c.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.BRN && con_pos == 2)
                  usable = false;
                else if (c.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.BRS && con_pos == 8)
                  usable = false;

                if (usable) {
                  var con_line = con.line;
                  if (con_line == null) con_line = con.connection.line;

                  // Lines that lead to a cross-reference component are not marked as bridges.
                  if (con_line != null && con.connection.component.ClassType != FTObject.ObjectType._e165_) {
                    if (con_line._f353a_ == null) {
                      // Bridge data is created only where missing; changed_flag reports that new data
                      // was added, not that a flag changed.
                      con_line._f353a_ = new FTLine.LineLevel();
                      c.changed = changed_flag = true;
                    }

                    con_line._f353a_._f3539_ = true;
                  }
                }
              }
            }
          }
        }
      } catch { }

      return comps;
    }

    /// <summary>
    /// Determines correspondences in a galvanic cluster
    /// </summary>
    public FTComponent[] _f30d5_() {
      ComponentList<FTComponent> comps = new ComponentList<FTComponent>();

      return comps.ToArray();
    }

    /// <summary>
    /// gets all cross-references for circuit
    /// </summary>
    public FTComponent[] _f30d6_() {
      ComponentList<FTComponent> comps = new ComponentList<FTComponent>();

      return comps.ToArray();
    }

    /// <summary>
    /// defines current to which each connector belongs within a circuit area
    /// </summary>
    public static ComponentList<FTComponent> _f30db_(ComponentList<FTComponent> comps, FTCircuit circ, FTProject prj, Hashtable object_table, FTObject.ReferenceDictionary references, PageDivisionData divider, FTComponent[] pot_tri_cons, ref bool changed_flag, BackgroundWorker background_worker) {

      try {
        Dictionary<long, List<FTConnector>> cache = new Dictionary<long, List<FTConnector>>(comps.Count * 5);
        List<FTConnector> all_cons = new List<FTConnector>();

        // reseting tri-con connectors
        foreach (FTComponent c in comps)
          if (c.ClassType == FTObject.ObjectType._e165_) {
            if (c._e165_ != null) {
              // we have a cross-ref.
              if (background_worker != null && background_worker.CancellationPending) return comps;

              cache.Clear();
              // ii counts connectors in the order GetAllConnectors returns them; 0 writes the
              // first side (_f34fe_) and any other value writes the second side (_f34ff_).
              // Starting at -1 makes the first connector land on the second side and the next one,
              // now 0, on the first side.
              int ii = 0; // is connection already found at the other side of the tri-con?
              if (c._e165_._f28fd_) {
                // start at the end connector:
                ii = -1;
              }

              // The designation is built as _f1080_, designation and level joined by colons, e.g.
              // "A:K1:2", and is written only when it differs so an unchanged value does not mark
              // the component.
              string designation = c._e165_._f1080_ + ":" + c._e165_.designation + ":" + c._e165_.level.ToString();
              if (c.designation != designation)
                c.designation = designation;

              foreach (FTConnector con in c.GetAllConnectors(all_cons)) {
                bool reset = true; // need to reset connectors
                if (con.connection != null) {
                  Dictionary<string, bool> visited = new Dictionary<string, bool>();
                  Dictionary<string, List<FTComponent>> potentials = new Dictionary<string, List<FTComponent>>();
                  // Potential tri-cons are fetched once on first need and then reused for every
                  // following connector and component in this call.
                  if (pot_tri_cons == null)
                    pot_tri_cons = circ._f19c6_(FTObject.SymbolType.NA, false, -1, prj); // potential tri-cons

                  // find all the connectors using 'additional rules'
                  if (pot_tri_cons != null) {
                    foreach (var tri_con in pot_tri_cons) {
                      // Tri-cons without a potential ID are left out, so they never join a
                      // galvanic group.
                      string potential_id = tri_con._f3519_(FTConst.PotentialTarget);
                      if (!string.IsNullOrEmpty(potential_id)) {
                        List<FTComponent> comp_list = null;

                        if (potentials.ContainsKey(potential_id))
                          comp_list = potentials[potential_id];
                        else
                          potentials.Add(potential_id, comp_list = new List<FTComponent>(1));

                        comp_list.Add(tri_con);
                      }
                    }
                  }

                  // The flags passed here are search_through_bridges on, galvanic clusters and
                  // terminals off, tri-con directions on; the cache is cleared per component, so
                  // each cross-reference component starts its walk with no remembered connectors.
                  List<FTConnector> found = _f30c3_(con, cache, visited, potentials, null, true, false, false, true);

                  // subsorting
                  if (found.Count > 0) {
                    try {
                      // removing tri-cons of the selected tri-con, that are not terminals
                      List<FTConnector> temp = new List<FTConnector>(found.Count);
                      foreach (FTConnector found_con in found) {
                        // A found connector is dropped only when it belongs to another
                        // cross-reference component and either the starting line or its own line
                        // carries bridge data; connectors with no component are always kept.
                        if (found_con.component == null || found_con.component.ClassType != FTObject.ObjectType._e165_ || ((con.line == null || con.line._f353a_ == null) && (found_con.line == null || found_con.line._f353a_ == null)))
                          temp.Add(found_con);
                      }

                      found = temp;
                    } catch { }
                  }

                  if (found.Count > 0) {
                    reset = false;
                    // connecting connections:
                    if (ii == 0) {
                      // The ID array is reallocated only when its length differs from the result
                      // count; otherwise it is reused, and c.changed is raised only for slots
                      // whose ID actually differs, so an unchanged result leaves the component
                      // unmarked.
                      if (c._e165_._f34fe_._f34fb_ == null || c._e165_._f34fe_._f34fb_.Length != found.Count)
                        c._e165_._f34fe_._f34fb_ = new long[found.Count];
                      FTConnector con2cons = null;
                      for (int i = 0; i < c._e165_._f34fe_._f34fb_.Length; i++) {
                        if (c._e165_._f34fe_._f34fb_[i] != found[i].ID) {
                          c.changed = changed_flag = true;
                          c._e165_._f34fe_._f34fb_[i] = found[i].ID;
                        }
                        if (c._e165_._f34fe_._f110e_ == found[i].ID)
                          con2cons = found[i];
                      }
                      // A single result always wins as the target, even when the stored target ID
                      // matched nothing; with several results the stored ID is tried first and the
                      // stored text through ResolveReferenceConnector second.
                      if (found.Count == 1)
                        con2cons = found[0];

                      // The fallback lookup runs only when no result matched the stored target ID
                      // and a target text was stored earlier.
                      if (con2cons == null && !string.IsNullOrEmpty(c._e165_._f34fe_._f34fa_))
                        con2cons = ResolveReferenceConnector(object_table, references, c._e165_._f34fe_._f34fa_, found);
                      if (con2cons != null) { // we have a cross-reference
                        c._e165_._f34fe_._f110e_ = con2cons.ID;
                        c._e165_._f34fe_.target = con2cons.designation;

                        // The page lookup uses the negated connector ID as its key in object_table, so
                        // a connector with ID 42 is found under -42; only an FTCircuit value at
                        // that key counts as a page.
                        long pid = -con2cons.ID;
                        if (object_table.ContainsKey(pid) && object_table[pid] is FTCircuit) { // we have a cross-reference
                          var target_circ = (FTCircuit)object_table[pid];
                          // The casts to object force a reference comparison, so the same-page
                          // branch is taken only when the target is this very circuit instance.
                          if ((object)target_circ != (object)circ) {  // cross-referenc from different page
                            c._e165_._f34fe_._f34fa_ = BuildCrossPageReference(prj, con2cons, target_circ);
                          } else { // cross-reference on the same page
                            // A same-page target is written as "O", the component ID, a dot and
                            // the connector's _f2e1f_, e.g. "O17.3" for component 17; a target on
                            // another page gets its text from BuildCrossPageReference.
                            c._e165_._f34fe_._f34fa_ = "O" + con2cons.component.ID.ToString() + "." + con2cons._f2e1f_;
                          }
                          c._e165_._f34fe_._f34f8_ = GetColumnDivisionLabel(con2cons.component, target_circ._f2edb_);
                          c._e165_._f34fe_._f34f9_ = target_circ._f2ed2_;
                        }
                      }
                    } else {
                      // Mirror of the first-side block for the second side (_f34ff_); both must
                      // keep the same matching order: stored ID, single result, then stored text.
                      if (c._e165_._f34ff_._f34fb_ == null || c._e165_._f34ff_._f34fb_.Length != found.Count)
                        c._e165_._f34ff_._f34fb_ = new long[found.Count];
                      FTConnector con2cons = null;
                      for (int i = 0; i < c._e165_._f34ff_._f34fb_.Length; i++) {
                        if (c._e165_._f34ff_._f34fb_[i] != found[i].ID) {
                          c.changed = changed_flag = true;
                          c._e165_._f34ff_._f34fb_[i] = found[i].ID;
                        }
                        if (c._e165_._f34ff_._f110e_ == found[i].ID)
                          con2cons = found[i];
                      }
                      if (found.Count == 1)
                        con2cons = found[0];

                      if (con2cons == null && !string.IsNullOrEmpty(c._e165_._f34ff_._f34fa_))
                        con2cons = ResolveReferenceConnector(object_table, references, c._e165_._f34ff_._f34fa_, found);

                      if (con2cons != null) { // we have a cross-reference
                        c._e165_._f34ff_._f110e_ = con2cons.ID;
                        c._e165_._f34ff_.target = con2cons.designation;

                        long pid = -con2cons.ID; // Key to find the page in the hashtable

                        if (object_table.ContainsKey(pid) && object_table[pid] is FTCircuit) { // we have a cross-reference
                          var target_circ = (FTCircuit)object_table[pid];
                          if ((object)target_circ != (object)circ) {  // cross-referenc from different page
                            c._e165_._f34ff_._f34fa_ = BuildCrossPageReference(prj, con2cons, target_circ);
                          } else { // cross-reference on the same page
                            c._e165_._f34ff_._f34fa_ = "O" + con2cons.component.ID.ToString() + "." + con2cons._f2e1f_;
                          }
                          c._e165_._f34ff_._f34f8_ = GetColumnDivisionLabel(con2cons.component, target_circ._f2edb_);
                          c._e165_._f34ff_._f34f9_ = target_circ._f2ed2_;
                        }
                      }
                    }
                  }
                }

                // When nothing was found for a connector, its side loses its ID list and target
                // text; c.changed is not raised for this.
                if (reset) {
                  if (ii == 0) {
                    c._e165_._f34fe_._f34fb_ = null;
                    c._e165_._f34fe_.target = null;
                  } else {
                    c._e165_._f34ff_._f34fb_ = null;
                    c._e165_._f34ff_.target = null;
                  }
                }

                ii++;
              }
            }
          }
      } catch { }

      return comps;
    }

  }
}
