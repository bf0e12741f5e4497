/*
 * Turns the lines of a drawing, or of every drawing in its project, into tabular connection lists
 * for each component whose text box asks for one. BuildConnectionLists first maps cable wire IDs
 * to their cables and lets _f30a4_ fill shared lookup tables from each circuit. Then, for every
 * list component, it filters lines by the list's drawing scope, resolves both ends of each line to
 * a drawing, name and pin, and sorts and pages the resulting tab-separated rows. Those rows fill
 * an XML table template whose data row is repeated once per entry, the result is rendered and read
 * back as a circuit, and _f3054_ turns it into components collected in a separate list. The header
 * text and the flattened rows are also stored on the list component as the ~TableHeader and
 * ~TableRows attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace GalriVia {
  public partial class FTCircuit {

    #region make connection list

    /// <summary>
    /// Returns comps with the collected new_comps appended, returns comps without them if anything
    /// outside a single list fails, and returns null as soon as the worker reports a pending
    /// cancellation. When cables is null it is looked up here. objects must map each line ID to its
    /// FTLine and the negated ID of a line or component to its FTCircuit, and may hold FTConnector
    /// objects under connector numbers.
    /// </summary>
    private static ComponentList<FTComponent> BuildConnectionLists(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj,
      FTComponent[] cables, Hashtable objects, SharedResources.LanguageTable translations, BackgroundWorker worker
    ) {
      try {
        // refkeyHash, idHash, comHash and conHash are filled by _f30a4_; of these, only the keys
        // of the first two and comHash are read here. wireHash maps each wire entry's Id to the ID
        // of the cable holding it.
        Dictionary<long, FTCircuit> refkeyHash = new Dictionary<long, FTCircuit>();
        Dictionary<long, FTCircuit> idHash = new Dictionary<long, FTCircuit>();
        Dictionary<long, long> wireHash = new Dictionary<long, long>();
        Dictionary<string, List<FTComponent>> comHash = new Dictionary<string, List<FTComponent>>();
        List<FTConnector> conHash = new List<FTConnector>();

        // Cable collection is best effort: an exception keeps whatever was added to wireHash
        // before it, and the build carries on.
        try {
          if (cables == null) {
            // When the project's circuit tree passes the _f2e71_ test for ref_circ, cables come
            // from the whole tree; otherwise only ref_circ's own cables are used. The same test
            // decides below whether other circuits are scanned.
            if ((prj != null) && (prj.circuit_tree != null) && prj._f2e71_(ref_circ))
              cables = prj.circuit_tree._f30a8_(null, true);
            else
              cables = ref_circ.getCables();
          }
          if (cables != null && cables.Length > 0) {
            foreach (FTComponent cable in cables) {
              if ((cable.Cable != null) && (cable.Cable.wires != null)) {
                foreach (FTComponent.CableInfo.CableWireEntry wire_pair in cable.Cable.wires) {
                  // A wire Id listed by more than one cable stays mapped to the first cable that
                  // listed it.
                  if (!wireHash.ContainsKey(wire_pair.Id))
                    wireHash.Add(wire_pair.Id, cable.ID);
                }
              }
            }
          }
        } catch {
        }

        // Every other circuit of the tree is scanned before ref_circ, so ref_circ is scanned last;
        // when the test fails, only ref_circ contributes.
        if ((prj != null) && (prj.circuit_tree != null) && prj._f2e71_(ref_circ)) {
          foreach (FTCircuit circ in prj.circuit_tree) {
            if (circ != ref_circ) {
              _f30a4_(refkeyHash, idHash, wireHash, comHash, conHash, circ);
            }
          }
        }
        _f30a4_(refkeyHash, idHash, wireHash, comHash, conHash, ref_circ);

        // The keys are copied into arrays once, so every list component below walks the same key
        // sets; refkeys feed lists in wire mode and ids all others.
        long[] refkeys = new long[refkeyHash.Keys.Count];
        refkeyHash.Keys.CopyTo(refkeys, 0);
        long[] ids = new long[idHash.Keys.Count];
        idHash.Keys.CopyTo(ids, 0);

        // New components are gathered here and appended to comps only after the loop, so the list
        // being enumerated is not changed while it is walked.
        ComponentList<FTComponent> new_comps = new ComponentList<FTComponent>();
        foreach (FTComponent comp in comps) {
          // A failure while building one list abandons that list and moves on to the next
          // component.
          try {
            // Only text boxes with either flag set and a ConnectionList produce a list; _f3695_
            // also selects wire mode below.
            if (comp.GraphProps.text_box != null &&
               (comp.GraphProps.text_box._f3695_ || comp.GraphProps.text_box._f3696_) &&
                comp.GraphProps.text_box.ConnectionList != null) {
              // Cancellation is polled once per list component and aborts the whole build with
              // null, discarding anything gathered in new_comps.
              if (worker != null && worker.CancellationPending) {
                return null;
              }
              // The scope keeps two parallel selections, circuit IDs in _f2e6d_ and circuit names
              // in _f2e6e_. Whichever is present is rebuilt into the other, and the IDs win when
              // both exist.
              if (comp.GraphProps.text_box.ConnectionList.scope._f2e6d_ != null) {
                if (comp.GraphProps.text_box.ConnectionList.scope._f2e6e_ == null)
                  comp.GraphProps.text_box.ConnectionList.scope._f2e6e_ = new List<string>();
                else
                  comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Clear();
                if ((prj != null) && (prj.circuit_tree != null)) {
                  foreach (FTCircuit circ in prj.circuit_tree) {
                    try {
                      if (comp.GraphProps.text_box.ConnectionList.scope._f2e6d_.Contains(circ.ID)) {
                        // Each selected tree circuit is stored under the name _f4358_ gives for
                        // it; a circuit that throws is skipped.
                        comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Add(prj.circuit_tree._f4358_(circ));
                      }
                    } catch {
                    }
                  }
                }
                try {
                  // A ref_circ that fails the tree test is not reached by the loop above, so it is
                  // checked separately and named by _f2ed1_.
                  if ((prj == null) || (prj.circuit_tree == null) || !prj._f2e71_(ref_circ)) {
                    if (comp.GraphProps.text_box.ConnectionList.scope._f2e6d_.Contains(ref_circ.ID))
                      comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Add(ref_circ._f2ed1_);
                  }
                } catch {
                }


              } else if (comp.GraphProps.text_box.ConnectionList.scope._f2e6e_ != null) {
                // Rebuilding from names accepts a circuit when either _f4358_ or _f4359_ of it is
                // in the name list, so a list holding either form resolves to the same IDs.
                comp.GraphProps.text_box.ConnectionList.scope._f2e6d_ = new List<long>();
                if ((prj != null) && (prj.circuit_tree != null)) {
                  foreach (FTCircuit circ in prj.circuit_tree) {
                    try {
                      if (comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Contains(prj.circuit_tree._f4358_(circ))) {
                        comp.GraphProps.text_box.ConnectionList.scope._f2e6d_.Add(circ.ID);
                      } else if (comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Contains(prj.circuit_tree._f4359_(circ))) {
                        comp.GraphProps.text_box.ConnectionList.scope._f2e6d_.Add(circ.ID);
                      }
                    } catch {
                    }
                  }
                }
                try {
                  if ((prj == null) || (prj.circuit_tree == null) || !prj._f2e71_(ref_circ)) {
                    // For a ref_circ that fails the tree test, either its _f2ed1_ or its
                    // description in the name list selects it.
                    if (comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Contains(ref_circ._f2ed1_) ||
                      comp.GraphProps.text_box.ConnectionList.scope._f2e6e_.Contains(ref_circ.description))
                      comp.GraphProps.text_box.ConnectionList.scope._f2e6d_.Add(ref_circ.ID);
                  }
                } catch {
                }
              }

              FTCircuit.ConnectionListSettings conn_list = comp.GraphProps.text_box.ConnectionList;
              // wire_mode chooses the key set, the template, the row marker and the ident cell,
              // and turns off the pin overrides below.
              bool wire_mode = comp.GraphProps.text_box._f3695_;

              // temp_list holds one tab-separated row per entry and temp_attrs the attribute set
              // of the same entry. Row number n always pairs with temp_attrs[n - 1], because both
              // grow together and temp_pos is bumped only when a pair is added.
              List<string> temp_list = new List<string>();
              List<Dictionary<string, string>> temp_attrs = new List<Dictionary<string, string>>(comps.Count * 4);

              // Row numbers start at 1 and are written as eight zero-padded digits, e.g. 3 becomes
              // "00000003", so they parse back exactly after sorting.
              int temp_pos = 1;
              // Lines are visited in the order SortIdsByDesignation returns for the chosen key
              // set.
              foreach (long line_id in SortIdsByDesignation(wire_mode ? refkeys : ids, objects)) {
                FTLine line = (FTLine)objects[line_id];
                // The negated line ID looks up the drawing that holds the line.
                FTCircuit line_ref_circ = (FTCircuit)objects[-line_id];
                // A nonzero scope lets lines from any drawing pass the first test. The
                // scope of selected drawings then limits them to its selection.
                if ((conn_list.scope._f2e6c_ != 0) || (line_ref_circ == ref_circ)) {
                  if (
                    (conn_list.scope._f2e6c_ != FTCircuit.ListScope._f2e6b_._ec4_) ||
                    conn_list.scope._f2e71_(line_ref_circ, prj)
                    ) {
                    Dictionary<string, string> tx_attributes = new Dictionary<string, string>();
                    // A line without a designation becomes a placeholder row in the else branch
                    // instead of a real entry.
                    if (line.designation != null) {
                      // Attributes are keyed by id when present, else by name, and on a repeated
                      // key the first value is kept. These keys are what content="~..." cells look
                      // up later.
                      foreach (FTComponent.ComponentAttribute attr in line.AllAttributes) {
                        if (attr.id != null) {
                          if (!tx_attributes.ContainsKey(attr.id))
                            tx_attributes.Add(attr.id, attr.value);
                        } else {
                          if (!tx_attributes.ContainsKey(attr.name))
                            tx_attributes.Add(attr.name, attr.value);
                        }
                      }

                      // The from side starts at the line's own connector. The to side is always
                      // the connection of whichever connector the from side finally ends on.
                      FTConnector new_connector = line.connector;
                      // connect wires only via first pin
                      if (!wire_mode && (line.Wire != null) && line.Wire._f28fd_) {
                        new_connector = line.connector.connection;
                      }
                      FTComponent new_comp = new_connector.component;
                      // A move-packed component is replaced by what _f399d_ returns, and a
                      // component flagged _f35c2_ is followed through FollowPotentialJunctions
                      // using comHash, which may change both the connector and the component.
                      if (new_comp.is_move_packed) new_comp = new_comp._f399d_();
                      if (new_comp._f35c2_)
                        FollowPotentialJunctions(comHash, ref new_connector, ref new_comp);
                      // The drawing text stays empty when the component has no circuit in objects.
                      // When _f2f1_ holds a tab, the part before the first tab is appended, so
                      // "3\tX" on a drawing whose _f2ed2_ is "A" gives "A.3".
                      string new_dwg = "";
                      if (objects.ContainsKey(-new_comp.ID) &&
                        (objects[-new_comp.ID] is FTCircuit)) {
                        try {
                          new_dwg = ((FTCircuit)objects[-new_comp.ID])._f2ed2_;
                          if ((new_comp._f2f1_ != null) && new_comp._f2f1_.Contains("\t"))
                            new_dwg += "." + new_comp._f2f1_.Split("\t".ToCharArray())[0];
                        } catch {
                        }
                      }
                      try {
                        // Outside wire mode, when _f34ff_._f110e_ is one of the numbers in
                        // _f34ff_._f34fb_, the connector _ff5e_ finds for that number in the
                        // line's drawing, or failing that the FTConnector stored under it in
                        // objects, becomes the from end. Otherwise the connector found above
                        // stays.
                        if (!wire_mode && (line.Wire != null)) {
                          bool pin_found = false;
                          if (line.Wire._f34ff_._f34fb_ != null) {
                            foreach (long _pin_no in line.Wire._f34ff_._f34fb_) {
                              if (line.Wire._f34ff_._f110e_ == _pin_no) {
                                pin_found = true;
                                break;
                              }
                            }
                          }
                          if (pin_found) {
                            FTConnector new_con = line_ref_circ._ff5e_(line.Wire._f34ff_._f110e_);
                            if ((new_con == null) &&
                              objects.ContainsKey(line.Wire._f34ff_._f110e_) &&
                              (objects[line.Wire._f34ff_._f110e_] is FTConnector))
                              new_con = (FTConnector)objects[line.Wire._f34ff_._f110e_];
                            if (new_con != null) {
                              new_connector = new_con;
                              new_comp = new_con.component;
                            }
                          }
                        }
                      } catch {
                      }
                      // Name and pin are read only after every redirection above, so they describe
                      // the final from end.
                      string f_name = new_comp._f399c_();
                      string f_pin = new_connector._f3a82_();

                      // The to side repeats the from side's steps on the other connector, and uses
                      // _f34fe_ instead of _f34ff_ for its pin override.
                      FTConnector old_connector = new_connector.connection;
                      FTComponent old_comp = old_connector.component;
                      if (old_comp.is_move_packed) old_comp = old_comp._f399d_();
                      if (old_comp._f35c2_)
                        FollowPotentialJunctions(comHash, ref old_connector, ref old_comp);
                      string old_dwg = "";
                      if (objects.ContainsKey(-old_comp.ID) &&
                        (objects[-old_comp.ID] is FTCircuit)) {
                        try {
                          old_dwg = ((FTCircuit)objects[-old_comp.ID])._f2ed2_;
                          if ((old_comp._f2f1_ != null) && old_comp._f2f1_.Contains("\t"))
                            old_dwg += "." + old_comp._f2f1_.Split("\t".ToCharArray())[0];
                        } catch {
                        }
                      }
                      try {
                        if (!wire_mode && (line.Wire != null)) {
                          bool pin_found = false;
                          if (line.Wire._f34fe_._f34fb_ != null) {
                            foreach (long _pin_no in line.Wire._f34fe_._f34fb_) {
                              if (line.Wire._f34fe_._f110e_ == _pin_no) {
                                pin_found = true;
                                break;
                              }
                            }
                          }
                          if (pin_found) {
                            FTConnector old_con = line_ref_circ._ff5e_(line.Wire._f34fe_._f110e_);
                            if ((old_con == null) &&
                              objects.ContainsKey(line.Wire._f34fe_._f110e_) &&
                              (objects[line.Wire._f34fe_._f110e_] is FTConnector))
                              old_con = (FTConnector)objects[line.Wire._f34fe_._f110e_];
                            if (old_con != null) {
                              old_connector = old_con;
                              old_comp = old_con.component;
                            }
                          }
                        }
                      } catch {
                      }
                      string t_name = old_comp._f399c_();
                      string t_pin = old_connector._f3a82_();

                      bool is_wire = (line.Wire != null) && line.Wire._f28fd_;
                      if (line.IsElectric)
                        is_wire = false;
                      // When the condition holds, the drawing, name and pin of the two sides are
                      // exchanged as three pairs, so each side's values stay together and only the
                      // row's direction flips.
                      if ((line.GraphProps._f351f_ && line.IsFluid) ||
                        (is_wire && line.IsElectric)) {
                        string ftemp = new_dwg;
                        string ftemp2 = f_name;
                        string ftemp3 = f_pin;
                        new_dwg = old_dwg;
                        f_name = t_name;
                        f_pin = t_pin;
                        old_dwg = ftemp;
                        t_name = ftemp2;
                        t_pin = ftemp3;
                      }

                      // An entry is written only if at least one side has a name; otherwise it
                      // gets no row and uses no number.
                      if (!string.IsNullOrEmpty(f_name) || !string.IsNullOrEmpty(t_name)) {
                        string _iter = string.Format("{0:D8}", temp_pos++);
                        // Row fields in order: 0 number, 1 designation, 2 description, 3 from
                        // drawing, 4 from name, 5 from pin, 6 to drawing, 7 to name, 8 to pin. The
                        // template fills cells by these positions.
                        temp_list.Add(_iter + "\t" + getTabString(line.designation) + "\t" +
                           getTabString(line.DKI.GetDescription(translations)) + "\t" + new_dwg + "\t" + getTabString(f_name)
                           + "\t" + getTabString(f_pin) + "\t" + old_dwg + "\t" + getTabString(t_name) + "\t" + getTabString(t_pin)
                           );

                        temp_attrs.Add(tx_attributes);
                        tx_attributes = new Dictionary<string, string>(); // clear for next insert
                      }
                    } else { // dummy entries in connection list are here
                      string tx_key = "-";

                      // A placeholder row with the "zz" prefix sorts after the real rows, and its
                      // number picks its attribute set. It holds only two fields, so later
                      // substitution leaves its data cells blank.
                      temp_list.Add(string.Format("zz{0:D8}", temp_pos++) + "\t" + tx_key);
                      temp_attrs.Add(tx_attributes);
                    }
                  }
                }
              }

              try {
                // After sorting, each row's first field still carries its original number.
                // Trimming any "z" prefix and parsing it gives the attribute set to carry along,
                // and the row is then renumbered by its new position. E.g. if original row 5 sorts
                // first, temp_attrs[4] moves to slot 0 and the row starts "00000001"; a
                // placeholder "zz00000007" also becomes an ordinary numbered row.
                temp_list.Sort(new FTCircuit.TabRowComparer(4));
                List<Dictionary<string, string>> temp_attrs2 = new List<Dictionary<string, string>>(temp_attrs.Count);
                List<string> temp_list2 = new List<string>(temp_list.Count);
                for (int j = 0; j < temp_list.Count; j++) {
                  string[] f_list = temp_list[j].Split('\t');
                  int old_ix = int.Parse(f_list[0].TrimStart('z'));
                  temp_attrs2.Add(temp_attrs[old_ix - 1]);
                  f_list[0] = string.Format("{0:D8}", j + 1);
                  temp_list2.Add(string.Join("\t", f_list));
                }
                temp_attrs = temp_attrs2;
                temp_list = temp_list2;
              } catch {
                // If reordering fails, the rows fall back to plain string order, and their numbers
                // and temp_attrs are left as they were.
                temp_list.Sort();
              }

              bool truncated = false;
              // The full row count is stored before paging cuts the list.
              comp.GraphProps.text_box.ConnectionList._f2e63_ = temp_list.Count;
              // With a positive _f1227_ the list is paged: page _fc94_ of ref_circ starts _fc94_ *
              // _f1227_ rows in, and at most _f1227_ rows are kept. E.g. with 55 rows and 20 per
              // page, page 1 skips 20 and keeps 20, page 2 skips 40 and keeps the last 15, and
              // page 3 starts past the end and keeps none.
              if (comp.GraphProps.text_box.ConnectionList._f1227_ > 0) {
                if (ref_circ._fc94_ > 0) {
                  int chunk_start = ref_circ._fc94_ * comp.GraphProps.text_box.ConnectionList._f1227_;
                  if (chunk_start > temp_list.Count) {
                    temp_list.Clear();
                  } else {
                    temp_list.RemoveRange(0, chunk_start);
                    temp_attrs.RemoveRange(0, chunk_start);
                  }
                  // truncated records that a later page was requested; it matters below when that
                  // page comes out empty.
                  truncated = true;
                }
                if (temp_list.Count > comp.GraphProps.text_box.ConnectionList._f1227_) {
                  int t_count = temp_list.Count;
                  int r_num = comp.GraphProps.text_box.ConnectionList._f1227_;
                  temp_list.RemoveRange(r_num, t_count - r_num);
                  temp_attrs.RemoveRange(r_num, t_count - r_num);
                }
              }

              // The component's scale factors are used as magnitudes, so a negative factor still
              // gives a positive table scale.
              double scale_x = Math.Abs(comp.GraphProps._f247_);
              double scale_y = Math.Abs(comp.GraphProps._f248_);

              // The template file defaults by mode and is replaced by ConnectionList.template when
              // one is set; both are resolved under SharedResources.tpl_path.
              string table_name = Path.Combine(SharedResources.tpl_path,
                (wire_mode ? "tube-list" : "wiring-list") + ".xml");
              try {
                if (comp.GraphProps.text_box.ConnectionList.template != null) {
                  table_name = Path.Combine(SharedResources.tpl_path,
                    comp.GraphProps.text_box.ConnectionList.template);
                }
              } catch {
              }

              FTCircuit tab_circ = null;

              string ref_key = ref_circ.refKey(prj);
              // temp_str marks the template line that starts the data row, and replace_str2 marks
              // the cell that takes the designation.
              string temp_str = (wire_mode ? "template=\"tube-list\"" : "template=\"wiring-list\"");
              string replace_str2 = wire_mode ? "content=\"tube-ident\"" : "content=\"wiring-ident\"";
              // row_ix is the entry being emitted, or -1 outside the repeated row; row_start is
              // the line the replay jumps back to; lines collects the text later stored as
              // ~TableRows.
              int row_ix = -1; // row counter
              int iter_r = 0; // main input file counter
              int row_start = -1;
              StringBuilder lines = new StringBuilder();

              // table_hdr collects header texts by header row and cell, up to 4 rows of 64 cells
              // each.
              string[][] table_hdr = new string[4][];
              int hdr_row_ctr = 0; int hdr_cell_ctr = 0;

              // The template is processed line by line from this array, and the rewritten lines go
              // to an in-memory stream.
              string[] in_array = SharedResources.readXML(table_name);
              using (MemoryStream stream = new MemoryStream()) {
                using (StreamWriter sw = new StreamWriter(stream)) {

                  bool ignore_style_lines = false;
                  // The loop is left only from the final branch, when a line written there is the
                  // last template line.
                  while (true) {
                    string s = in_array[iter_r];

                    // Header position is tracked on every line: "<row " resets the cell counter,
                    // "</row>" advances the row counter, and a closing or self-closing cell
                    // advances the cell counter.
                    if (s.Contains("<row ")) {
                      hdr_cell_ctr = 0;
                    }

                    if (s.Contains("</row>"))
                      hdr_row_ctr++;

                    if (s.Contains("</cell>"))
                      hdr_cell_ctr++;
                    if (s.Contains("<cell ") && s.EndsWith("/>"))
                      hdr_cell_ctr++;

                    // Any styles section in the template is dropped, closing tag included, because
                    // a generated one is written in front of the tables section.
                    if (ignore_style_lines && s.Contains("</section>")) {
                      ignore_style_lines = false;
                      iter_r++;
                    } else if (ignore_style_lines || s.Contains("<section type=\"styles\"")) {
                      ignore_style_lines = true;
                      iter_r++;
                    } else {
                      // Outside content="~" cells, the first ~word token on a line is replaced by
                      // the value _f343d_ returns for it with ref_key, and that value is also
                      // recorded as header text.
                      if (s.Contains("~") && !s.Contains("content=\"~")) {
                        System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(s, @"(~\w*)");
                        if (match.Success && match.Groups.Count > 1) {
                          string replacement = SharedResources._f343d_(match.Groups[1].ToString(), ref_key, false);

                          s = s.Replace(match.Groups[1].ToString(), replacement);

                          int hdr_row_span = 1;
                          int hdr_col_span = 1;
                          try {
                            // The spans are read from the previous line, and a span attribute that
                            // is missing there leaves the span at 1.
                            if (iter_r > 0 && in_array[iter_r - 1] != null) {
                              System.Text.RegularExpressions.Match span_match =
                                System.Text.RegularExpressions.Regex.Match(in_array[iter_r - 1], @"rowspan=""(\d*)""");
                              if (span_match.Success && span_match.Groups.Count > 1) {
                                int.TryParse(span_match.Groups[1].ToString(), out hdr_row_span);
                              }
                              span_match =
                                System.Text.RegularExpressions.Regex.Match(in_array[iter_r - 1], @"colspan=""(\d*)""");
                              if (span_match.Success && span_match.Groups.Count > 1) {
                                int.TryParse(span_match.Groups[1].ToString(), out hdr_col_span);
                              }
                            }
                          } catch {
                          }
                          // Every cell covered by the span is first set to an empty string so the
                          // header export keeps its grid shape, and the top-left cell then gets
                          // the text. E.g. rowspan="2" colspan="3" blanks six cells and writes the
                          // text into the first.
                          for (int r_ix = 0; r_ix < hdr_row_span; r_ix++) {
                            if (table_hdr[hdr_row_ctr + r_ix] == null)
                              table_hdr[hdr_row_ctr + r_ix] = new string[64];
                            for (int c_ix = 0; c_ix < hdr_col_span; c_ix++) {
                              table_hdr[hdr_row_ctr + r_ix][hdr_cell_ctr + c_ix] = "";
                            }
                          }
                          table_hdr[hdr_row_ctr][hdr_cell_ctr] = replacement;
                        }
                      }

                      // Two styles, head and default, are built from the list's font, style, text
                      // and grid colours, with head also taking the header fill colour; both use
                      // height 8.
                      if (s.Contains("<section type=\"tables\"")) {
                        sw.WriteLine("<section type=\"styles\">");
                        var appendTable = new StringBuilder();
                        sw.Write("<style name=\"head\" ");
                        appendTable.Append("font=\"" + conn_list.font_name + "\" ");
                        appendTable.Append("height=\"8\" ");
                        appendTable.Append("style=\"" + XMLInOut.FontStyleToString(conn_list._f242_) + "\" ");
                        // ToArgb packs alpha, red, green and blue into one int, so X8 gives
                        // #AARRGGBB; opaque black becomes "#FF000000".
                        appendTable.Append("color=\"" + string.Format("#{0:X8}", conn_list._f243_.ToArgb()) + "\" ");
                        appendTable.Append("fill-color=\"" + string.Format("#{0:X8}", conn_list.header_bg_color.ToArgb()) + "\" ");
                        appendTable.Append("grid-color=\"" + string.Format("#{0:X8}", conn_list._f263a_.ToArgb()) + "\" ");
                        appendTable.Append("auto-wrap=\"true\" ");
                        sw.Write(appendTable);
                        sw.WriteLine("/>");

                        appendTable = new StringBuilder();
                        sw.Write("<style name=\"default\" ");
                        appendTable.Append("font=\"" + conn_list.font_name + "\" ");
                        appendTable.Append("height=\"8\" ");
                        appendTable.Append("style=\"" + XMLInOut.FontStyleToString(conn_list._f242_) + "\" ");
                        appendTable.Append("color=\"" + string.Format("#{0:X8}", conn_list._f243_.ToArgb()) + "\" ");
                        appendTable.Append("grid-color=\"" + string.Format("#{0:X8}", conn_list._f263a_.ToArgb()) + "\" ");
                        appendTable.Append("auto-wrap=\"true\" ");

                        sw.Write(appendTable);
                        sw.WriteLine("/>");
                        sw.WriteLine("</section>");
                        sw.WriteLine(s);
                        iter_r++;
                      } else if (s.Contains("<table ")) {
                        // Spacing multiplies the list's spacing factors by _f241_, and font_scale
                        // relates _f241_ to the height 8 used in the styles. E.g. _f241_ = 4 gives
                        // font_scale 0.5, so a box scale of 2 yields exp-scale-x 1.
                        SizeF unit_size = new SizeF((float)conn_list._f241_, (float)conn_list._f241_);
                        double t_char_space = conn_list._f2639_ * unit_size.Width;
                        double t_line_spac = conn_list._f2638_ * unit_size.Height;
                        double font_scale = conn_list._f241_ / 8.0;

                        s = s.Replace("<table ", "<table " +
                          string.Format(SharedResources._f138_,
                          "exp-scale-x=\"{0}\" exp-scale-y=\"{1}\" line-space=\"{2}\" cell-space=\"{3}\" ",
                          scale_x * font_scale,
                          scale_y * font_scale,
                          t_line_spac,
                          t_char_space));
                        sw.WriteLine(s);
                        iter_r++;
                      } else {
                        // The first line holding temp_str starts the repeated data row, provided
                        // there are rows. row_start is the line before it, and because ++iter_r
                        // follows each jump, every replay resumes on the temp_str line itself.
                        if (row_start < 0 && s.Contains(temp_str) && temp_list != null && temp_list.Count > 0) {
                          row_ix = 0;
                          row_start = iter_r - 1;
                        }
                        // Each closing row tag inside the repeat moves to the next entry and jumps
                        // back until all entries are written; with 3 entries the block is written
                        // 3 times and row_ix then returns to -1.
                        if (row_ix >= 0 && s.Contains("</row")) {
                          if (++row_ix >= temp_list.Count) {
                            row_ix = -1; // done
                          } else {
                            iter_r = row_start;
                          }
                        }
                        if (row_ix >= 0) { // replace variables in header rows with sheet names
                          // Cells are filled from the current row's fields; a cell names its
                          // placeholder with var="...", and "#" is used when it has none.
                          string[] sheet_list = temp_list[row_ix].Split('\t');
                          if (sheet_list.Length > 1) {
                            string replace_str = "#";
                            if (s.Contains("var=\"")) {
                              System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(s, "var\\s*=\\s*\"(.*?)\"");
                              if (match.Success && match.Groups.Count > 1) {
                                replace_str = match.Groups[1].ToString();
                              }
                            }

                            if (s.Contains("content=\"")) {
                              // The ident cell takes the designation and starts a new record in
                              // lines, so ~TableRows holds one newline-led record per entry, with
                              // tab-separated values in template cell order.
                              if (s.Contains(replace_str2)) { // connection list header line
                                s = s.Replace(replace_str, sheet_list[1]);
                                lines.Append("\n");
                                lines.Append(sheet_list[1]);
                              } else if (s.Contains("content=\"~")) { // user defined attribute
                                string value = "";
                                Dictionary<string, string> dict = temp_attrs[row_ix];
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(s, "content\\s*=\\s*\"(.*?)\"");
                                if (match.Success && match.Groups.Count > 1) {
                                  string key = match.Groups[1].ToString();
                                  if (dict.ContainsKey(key))
                                    value = dict[key];
                                }
                                lines.Append("\t" + value);
                                s = s.Replace(replace_str, value);
                              } else if (sheet_list.Length > 8) {
                                if (s.Contains("content=\"item-pos\"")) {
                                  // Leading spaces and zeros are trimmed from the number, so
                                  // "00000012" shows as 12.
                                  s = s.Replace(replace_str, sheet_list[0].TrimStart(" 0".ToCharArray()));
                                }
                                if (s.Contains("content=\"comp-descr\"")) {
                                  s = s.Replace(replace_str, sheet_list[2]);
                                  lines.Append("\t" + sheet_list[2]);
                                }
                                if (s.Contains("content=\"ext-comp-page\"")) {
                                  s = s.Replace(replace_str, sheet_list[3]);
                                  lines.Append("\t" + sheet_list[3]);
                                }
                                if (s.Contains("content=\"ext-comp-ident\"")) {
                                  s = s.Replace(replace_str, sheet_list[4]);
                                  lines.Append("\t" + sheet_list[4]);
                                }
                                if (s.Contains("content=\"ext-comp-con\"")) {
                                  s = s.Replace(replace_str, sheet_list[5]);
                                  lines.Append("\t" + sheet_list[5]);
                                }
                                if (s.Contains("content=\"int-comp-page\"")) {
                                  s = s.Replace(replace_str, sheet_list[6]);
                                  lines.Append("\t" + sheet_list[6]);
                                }
                                if (s.Contains("content=\"int-comp-ident\"")) {
                                  s = s.Replace(replace_str, sheet_list[7]);
                                  lines.Append("\t" + sheet_list[7]);
                                }
                                if (s.Contains("content=\"int-comp-con\"")) {
                                  s = s.Replace(replace_str, sheet_list[8]);
                                  lines.Append("\t" + sheet_list[8]);
                                }
                              } else {
                                s = s.Replace(replace_str, "");
                              }
                              // The var attribute is removed once substituted, so it is not passed
                              // on to the renderer.
                              s = System.Text.RegularExpressions.Regex.Replace(s, "var\\s*=\\s*\".*?\"", "");
                            }
                          }
                        } else {
                          // Content cells outside the repeat lose their var attribute without any
                          // substitution.
                          if (s.Contains("content=\"")) {
                            s = System.Text.RegularExpressions.Regex.Replace(s, "var\\s*=\\s*\".*?\"", "");
                          }
                        }

                        sw.WriteLine(s);
                        if (++iter_r >= in_array.Length)
                          break;
                      }
                    }
                  }
                  // The writer is flushed and the stream rewound so the renderer reads the whole
                  // rewritten template from the start.
                  sw.Flush();
                  stream.Position = 0;
                  FTTable.TableRenderer table_renderer = new FTTable.TableRenderer(); // make empty object to invoke _f6754_
                  // The renderer's output is read back as a circuit; if rendering or opening
                  // fails, tab_circ stays null and no table components are made for this list.
                  System.IO.MemoryStream outstream = table_renderer._f6754_(stream, false);
                  if (outstream != null) {
                    XMLInOut xmlio_table = new XMLInOut(null);
                    xmlio_table._f4886_ = true;
                    if (xmlio_table.OpenInputFromData(outstream)) {
                      tab_circ = xmlio_table.ReadCircuitFile(null, null);
                    }
                  }
                }
              }

              // Header rows are joined with tabs and each is ended with a newline, stopping at the
              // first unset row and, within a row, at the first unset cell; cells "A" and "B" give
              // "A\tB\n".
              StringBuilder hdr_str = new StringBuilder();
              for (int col = 0; col < table_hdr.Length; col++) {
                if (table_hdr[col] == null)
                  break;
                for (int row = 0; row < table_hdr[col].Length; row++) {
                  if (table_hdr[col][row] == null)
                    break;
                  if (row > 0)
                    hdr_str.Append("\t");
                  hdr_str.Append(table_hdr[col][row]);
                }
                hdr_str.Append("\n");
              }
              // Both attributes are set even when no table circuit was produced.
              comp.SetAttribute("~TableHeader", hdr_str.ToString(), "");
              comp.SetAttribute("~TableRows", lines.ToString(), "");

              if (tab_circ != null) {
                // An empty later page gets, in place of the rendered table, one plain component
                // plus a group whose only member is that component.
                if (truncated && temp_list.Count < 1) {
                  FTComponent new_group = new FTComponent(FTObject.ObjectType._e166_);
                  new_group._f3993_ = true;
                  FTComponent dummy_comp = new FTComponent(FTObject.ObjectType.Component);
                  new_group.group_members = new ComponentList<FTComponent>(1, comps.basic_unit);
                  new_group.group_members.Add(dummy_comp);
                  dummy_comp.GroupParent = new_group;
                  tab_circ.Components = new ComponentList<FTComponent>(2, comps.basic_unit);
                  tab_circ.Components.Add(dummy_comp);
                  tab_circ.Components.Add(new_group);
                }

                // new_comps is passed to _f3054_ together with the list component and the table
                // circuit; its contents are appended to comps once every list is done.
                _f3054_(ref_circ, new_comps, comp, scale_x, scale_y, tab_circ, false);
              }
            }
          } catch { }
        }
        if (new_comps.Count > 0) {
          comps.AddRange(new_comps);
        }
      } catch {
      }
      // Reached both on success and after a caught failure, so callers get comps either way unless
      // cancellation returned null earlier.
      return comps;
    }
    #endregion
  }
}
