/*
 * Resolves this circuit's page settings, translates its texts and attributes, manages its undo
 * snapshots, cleans up stray labels, and reports which features its components use. Most settings
 * getters follow one pattern: a local field or flag decides whether the circuit's own value is
 * used, and otherwise the value comes from the node that
 * `prj.circuit_tree.FindFolderAndIndex(this)` returns for this circuit. There are two translation
 * paths. One works from a language code and database entries and handles texts marked with "~".
 * The other uses a `LanguageTable` and handles the remaining texts and all user attributes. The
 * undo members share `undo_snapshots` and the count `_f107e_`. A snapshot level can hold its
 * components and project in memory or only as temp file paths, and those files are loaded back and
 * deleted on first use.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using ValdeVan.Common;

namespace GalriVia
{
/**
 * Basic class that contains a circuit with all its components / attributes / text
 */
public partial class FTCircuit
{

  /// <summary>
  /// Returns null when `_f2dcf_` is false, when the project or its tree is missing, or when this
  /// circuit has no node in the tree; otherwise it returns `_f434f_()` of the node that holds this
  /// circuit.
  /// </summary>
  public FTTreeNode GetInheritedTreeNode(FTProject prj)
  {
    if(!_f2dcf_) { return null; }
    if(prj == null || prj.circuit_tree == null) { return null; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return null; } return node._f434f_();
  }

  /// <summary>
  /// A non-null local `_f22fd_` always wins, and when `_f2ee9_` is false the local value is
  /// returned even if it is null. Past the first check `_f2ee9_` is true, so without a tree or node
  /// the fallback is `SharedResources._f3423_`; otherwise the node supplies `_f4348_()`.
  /// </summary>
  public string _f2efa_(FTProject prj)
  {
    if(_f22fd_ != null || !_f2ee9_) { return _f22fd_; }
    if(prj == null || prj.circuit_tree == null) { return(_f2ee9_ ? SharedResources._f3423_ : ""); }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return(_f2ee9_ ? SharedResources._f3423_ : ""); }
    return node._f4348_();
  }

  /// <summary>
  /// Same resolution as `_f2efa_`, using local `_f22fc_`, fallback `SharedResources._f3422_` and
  /// the node's `_f4349_()`.
  /// </summary>
  public string _f2efb_(FTProject prj)
  {
    if(_f22fc_ != null || !_f2ee9_) { return _f22fc_; }
    if(prj == null || prj.circuit_tree == null) { return(_f2ee9_ ? SharedResources._f3422_ : ""); }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return(_f2ee9_ ? SharedResources._f3422_ : ""); }
    return node._f4349_();
  }

  /// <summary>
  /// No flag is involved here: a non-null local `_f22fb_` is returned, otherwise the tree node's
  /// `_f434a_()`, or `SharedResources._f3420_` when no node can be found.
  /// </summary>
  public string _f2efc_(FTProject prj)
  {
    if(_f22fb_ != null) { return _f22fb_; }
    if(prj == null || prj.circuit_tree == null) { return SharedResources._f3420_; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return SharedResources._f3420_; }
    return node._f434a_();
  }

  /// <summary>
  /// The node is consulted only when `_f2dda_` is true; a missing project, tree or node also falls
  /// back to the circuit's own `_f2dd9_` list.
  /// </summary>
  public List<AutoAttributeDisplay> FindCircuitAutoAttributeDisplay(FTProject prj)
  {
    if(!_f2dda_) { return _f2dd9_; } // do not inherit value
    if(prj == null || prj.circuit_tree == null) { return _f2dd9_; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return _f2dd9_; }
    return node.FindNodeAutoAttributeDisplay();
  }

  /// <summary>
  /// Inherits `node._f434b_()` only when `_f2ee7_` is true; otherwise, or when no node is found,
  /// the local `_f2ee6_` is returned.
  /// </summary>
  public _f2ee5_ _f2efd_(FTProject prj)
  {
    if(!_f2ee7_) { return _f2ee6_; } // do not inherit value
    if(prj == null || prj.circuit_tree == null) { return _f2ee6_; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return _f2ee6_; }
    return node._f434b_();
  }

  /// <summary>
  /// The effective basic unit is the node's `_f434c_()` when `_f2eeb_` is set and a node exists,
  /// and otherwise this circuit's `basic_unit`.
  /// </summary>
  public double _f2efe_(FTProject prj)
  {
    if(!_f2eeb_) { return basic_unit; }
    if(prj == null || prj.circuit_tree == null) { return basic_unit; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return basic_unit; }
    return node._f434c_();
  }

  /// <summary>
  /// A non-null local `_f1292_` wins; otherwise the node's `_f4350_()` is returned, or null when
  /// the circuit is not in a project tree.
  /// </summary>
  public string _f2eff_(FTProject prj)
  {
    if(_f1292_ != null) { return _f1292_; }
    if(prj == null || prj.circuit_tree == null) { return null; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return null; } return node._f4350_();
  }
  /// <summary>
  /// Same pattern as `_f2eff_`, using `_f1294_` and the node's `_f4351_()`.
  /// </summary>
  public string _f2f00_(FTProject prj)
  {
    if(_f1294_ != null) { return _f1294_; }
    if(prj == null || prj.circuit_tree == null) { return null; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return null; } return node._f4351_();
  }
  /// <summary>
  /// Same pattern as `_f2eff_`, using `_f1293_` and the node's `_f4352_()`.
  /// </summary>
  public string _f2f01_(FTProject prj)
  {
    if(_f1293_ != null) { return _f1293_; }
    if(prj == null || prj.circuit_tree == null) { return null; }
    var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return null; } return node._f4352_();
  }
  /// <summary>
  /// The local `_f2dd1_` is returned unless `overwrite_inherit` is true or `_f2dd0_` is set. In
  /// those cases the node's `_f2f02_` is asked with `false`, and a missing node or any exception
  /// yields false.
  /// </summary>
  public bool _f2f02_(FTProject prj, bool overwrite_inherit = false)
  {
    try
    {
      if(!overwrite_inherit && _f2dd0_ == false) { return _f2dd1_; }
      if(prj == null || prj.circuit_tree == null) { return false; }
      var node = prj.circuit_tree.FindFolderAndIndex(this); if(node == null) { return false; }
      return node._f2f02_(false);
    }
    catch { }
    return false;
  }

  // rescale all comps with factor new_basic_unit / basic_unit
  public static bool ChangeBasicUnit(ComponentList<FTComponent> comps, double new_basic_unit, bool scale_font_size = false)
  {
    // Returns false for a null list and when `FTCompare._f3bf1_` reports the two units as
    // matching; only a rescale returns true.
    if(comps == null) { return false; }
    var old_unit = comps.basic_unit;
    if(comps != null && !FTCompare._f3bf1_(new_basic_unit, old_unit))
    {
      // The factor is new over old: going from a unit of 2.5 to 5 gives 2, so every scaled
      // coordinate doubles.
      var factor = new_basic_unit / old_unit;
      foreach(var c in comps)
      {
        if(c.GraphProps.layer > 0) // scale everything, except instruction text
        {
          c.GraphProps.Rescale(factor, scale_font_size, true);
          // `_f2e58_` is called on each component right after its geometry has been rescaled.
          c._f2e58_();
        }
      }
      // The new unit is stored on the list only after rescaling, so a second call with the same
      // value finds the units matching and does nothing.
      comps.basic_unit = new_basic_unit;
      return true;
    }
    return false;
  }

  // rescale all comps with factor new_basic_unit / basic_unit
  public bool ChangeBasicUnit(double new_basic_unit, bool scale_font_size = false)
  {
    // The comparison uses the circuit's `basic_unit`, while the static overload compares against
    // `Components.basic_unit`. Without components, only the circuit field changes.
    if(!FTCompare._f3bf1_(new_basic_unit, basic_unit))
    {
      if(Components != null) { ChangeBasicUnit(Components, new_basic_unit, scale_font_size); }
      basic_unit = new_basic_unit;
      return true;
    }
    return false;
  }

  // Component specific translation for boardlists, tablelists and databases in tree exports
  public void TranslateTexts(List<XMLInOut.DkiDbStruct> db_entries, string language)
  {
    // With null database entries nothing happens. Otherwise `SetChangedFlag` is called whatever
    // the static pass returns.
    if(db_entries != null)
    {
      _f2f05_(Components, db_entries, language, null);
      SetChangedFlag();
    }
  }

  // Component specific translation for boardlists, tablelists and databases in tree exports
  public static bool _f2f05_(ComponentList<FTComponent> comps, List<XMLInOut.DkiDbStruct> db_entries, string language, BackgroundWorker worker)
  {
    // Returns false at once, translating nothing, when `SharedResources._f3369_` reports the debug
    // menu or when no language is given.
    if(SharedResources._f3369_(SharedResources._f3363_.DebugMenu)) { return false; }
    if(string.IsNullOrEmpty(language)) { return false; }
    bool changed = false;
    try
    {
      Dictionary<string, XMLInOut.DkiDbStruct> part_nr_mapping = null;
      if(db_entries != null)
      {
        // Database entries are indexed by part number. If two entries share a part number, the
        // first one is kept and the later ones are ignored.
        part_nr_mapping = new Dictionary<string, XMLInOut.DkiDbStruct>(db_entries.Count);
        foreach(var item in db_entries)
        {
          if(!part_nr_mapping.ContainsKey(item.partno)) { part_nr_mapping.Add(item.partno, item); }
        }
      }

      foreach(var comp in comps)
      {
        // Cancelling returns false, and changes already made to earlier components stay in place.
        if(worker != null && worker.CancellationPending) { return false; }
        if(comp.DKI.description != null)
        {
          try
          {
            // The description is trimmed before lookup, and the translated text is written both to
            // `DKI.description` and to the `DKIDescription` attribute, passing through
            // `comp._f3519_` for that attribute.
            comp.DKI.description = SharedResources._f343d_(comp.DKI.description.Trim(), language, false);
            comp.SetAttribute(FTConst.DKIDescription, comp.DKI.description, comp._f3519_(FTConst.DKIDescription));
          }
          catch { }
        }
        if(comp.UserAttributes != null)
        {
          foreach(var attrib in comp.UserAttributes)
          {
            try
            {
              // `_f396d_` is cleared first, so it stays null unless the name starts with "~" and
              // its translation no longer starts with "~". An untranslated key therefore leaves no
              // value behind.
              attrib._f396d_ = null;
              if(!string.IsNullOrEmpty(attrib.name) && attrib.name.StartsWith("~"))
              {
                var translated_value = SharedResources._f343d_(attrib.name, language, false);
                if(!translated_value.StartsWith("~")) { attrib._f396d_ = translated_value; }
              }
            }
            catch { }
          }
        }
        try
        {
          // When `_f1c96_` is null, the symbol name label is translated, and a part number found
          // in the database refills the attributes from that row. Otherwise only the labels of
          // existing attributes are translated. Only these helper results set `changed`;
          // description and attribute-name edits above do not.
          if(comp.DKI._f1c96_ == null)
          {
            comp.DKI._f3a05_(FTConst.DKISymbolName, SharedResources._f343d_(FTConst.DKISymbolName, language, false)); // number
            if(comp.DKI.part_nr != null && comp.DKI.part_nr.Length > 0 && part_nr_mapping != null && part_nr_mapping.ContainsKey(comp.DKI.part_nr))
            {
              if(_f2f0c_(language, part_nr_mapping, comp.DKI)) { changed = true; }
            }
          }
          else if(comp.DKI.Attributes != null)
          {
            if(_f2f0b_(language, comp.DKI)) { changed = true; }
          }
        }
        catch { }
        // Lines attached to the component's connectors get the same database or relabel treatment
        // as the component itself.
        foreach(var con in comp.GetAllConnectors())
        {
          if(con.line != null && con.line.DKI != null)
          {
            try
            {
              var ln = con.line;
              if(ln.DKI._f1c96_ == null)
              {
                if(ln.DKI.part_nr != null && ln.DKI.part_nr.Length > 0 && part_nr_mapping != null && part_nr_mapping.ContainsKey(ln.DKI.part_nr))
                {
                  if(_f2f0c_(language, part_nr_mapping, ln.DKI)) { changed = true; }
                }
              }
              else if(ln.DKI.Attributes != null)
              {
                if(_f2f0b_(language, ln.DKI)) { changed = true; }
              }
            }
            catch { }
          }
        }
      }

    }
    catch { }

    // This second pass has its own try, so an exception in the attribute pass above does not stop
    // the text translation.
    try // symbol and instruction texts with translation markers
    {
      foreach(var comp in comps)
      {
        // Only layer-0 text boxes that are not linked texts qualify, and only when the first
        // current line or the first saved original line starts with "~".
        if(comp.GraphProps.layer == 0 && comp.GraphProps.text_box != null && !comp.GraphProps.text_box.IsLinkedText)
        {
          if((comp.GraphProps.text_box.TextLines != null && comp.GraphProps.text_box.TextLines.Length > 0 && comp.GraphProps.text_box.TextLines[0].StartsWith("~")) || // Text_org[0]
             (comp.GraphProps.text_box._f367e_ != null && comp.GraphProps.text_box._f367e_.Length > 0 && comp.GraphProps.text_box._f367e_[0].StartsWith("~"))) // Text_old[0]
          {
            // The saved original in `_f367e_` is preferred, so re-translating into another
            // language starts again from the "~" keys rather than from an earlier translation.
            var org = comp.GraphProps.text_box._f367e_ ?? (string[]) comp.GraphProps.text_box.TextLines.Clone();
            var text = new string[org.Length];
            bool btemp = false;
            for(int i = 0; i < org.Length; ++i)
            {
              var txt = org[i];
              if(txt == null) { txt = ""; }
              var translated_value = txt;
              // Lines without a leading "~" are copied unchanged; only marked lines go through the
              // language lookup.
              if(translated_value.StartsWith("~")) { translated_value = SharedResources._f343d_(translated_value, language, false); }
              text[i] = translated_value;
              if(comp.GraphProps.text_box.TextLines[i] != translated_value) { btemp = true; }
            }
            if(btemp)
            {
              // The originals are stored in `_f367e_` beside the translated `TextLines`. When
              // `_f3677_` is set, `_f3641_` runs on the graphics after the text changes.
              comp.GraphProps.text_box.TextLines = text; comp.GraphProps.text_box._f367e_ = org;
              changed = true; if(comp.GraphProps.text_box._f3677_) { comp.GraphProps._f3641_(); }
            }
          }
        }
      }
    }
    catch { }
    return changed;
  }

  // change component specific values to encourage boardlist and tablelists export
  private static bool _f2f0b_(string language, FTComponent.DkiInfo dki)
  {
    // Works on a copy made by `Clone(false)` and reports a change only when `FTCompare.DKIEqual`
    // finds the copy and the edited info different.
    bool changed = false;
    try
    {
      if(dki.Attributes != null)
      {
        var dki2 = dki.Clone(false);
        // Each call sets an attribute label to the translation of its own constant key. The price
        // label is touched only if that attribute already exists.
        dki._f3a05_(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, language, false)); // supplier
        dki._f3a05_(FTConst.DKISymbolName, SharedResources._f343d_(FTConst.DKISymbolName, language, false)); // number
        if(dki.GetAttribute(FTConst.DKIListPriceUnitEUR) != null) { dki._f3a05_(FTConst.DKIListPriceUnitEUR, SharedResources._f343d_(FTConst.DKIListPriceUnitEUR, language, false)); } // ~DKIOnRequest
        dki._f3a05_(FTConst.DKIType, SharedResources._f343d_(FTConst.DKIType, language, false)); // type
        dki._f3a05_(FTConst.DKIPackagingUnit, SharedResources._f343d_(FTConst.DKIPackagingUnit, language, false)); // info
        dki._f3a05_(FTConst._f3fd1_, SharedResources._f343d_(FTConst._f3fd1_, language, false)); // info2
        dki._f3a05_(FTConst.DKIOther, SharedResources._f343d_(FTConst.DKIOther, language, false)); // info3
        dki._f3a05_(FTConst.DKIUnit, SharedResources._f343d_(FTConst.DKIUnit, language, false)); // info4
        dki._f3a05_(FTConst.DKIIdentCode1, SharedResources._f343d_(FTConst.DKIIdentCode1, language, false)); // info5
        dki._f3a05_(FTConst.DKIIdentCode2, SharedResources._f343d_(FTConst.DKIIdentCode2, language, false)); // info6
        if(FTCompare.DKIEqual(dki2, dki) == false) { changed = true; }
      }

    }
    catch { }
    return changed;
  }

  // change component specific values to encourage boardlist and tablelists export
  private static bool _f2f0c_(string language, Dictionary<string, XMLInOut.DkiDbStruct> part_nr_mapping, FTComponent.DkiInfo dki)
  {
    // The caller has already checked that the part number is in the mapping, so the dictionary
    // indexer finds a row here.
    bool changed = false;
    try
    {
      if(dki.Attributes != null)
      {
        var dki2 = dki.Clone(false);
        var drow = part_nr_mapping[dki.part_nr];
        // `_f3a04_` writes both the translated label and a value taken from the database row, with
        // an empty final argument for each attribute.
        dki._f3a04_(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, language, false), drow.partno, ""); // supplier
        if(!string.IsNullOrEmpty(dki.sym_name))
        {
          dki._f3a04_(FTConst.DKISymbolName, SharedResources._f343d_(FTConst.DKISymbolName, language, false), dki.sym_name, ""); // number
        }
        else { dki._f3a06_(FTConst.DKISymbolName); }
        // The price value comes from `NumberText.Price` on the row's `value1`, with the translated
        // "~DKIOnRequest" text as the alternative it is given.
        if(dki.GetAttribute(FTConst.DKIListPriceUnitEUR) != null) { dki._f3a04_(FTConst.DKIListPriceUnitEUR, SharedResources._f343d_(FTConst.DKIListPriceUnitEUR, language, false), NumberText.Price(drow.value1, SharedResources._f343d_("~DKIOnRequest", language, false)), ""); } // ~DKIOnRequest
        // When `SharedResources._f257b_` is set and `DKIIdentCode1` has a value, that value
        // replaces the database type. For example, an ident code of "X1" and a row type of "T"
        // write "X1".
        var inxtype = dki.GetAttributeValue(FTConst.DKIIdentCode1); var type = drow.type; dki._f3a04_(FTConst.DKIType, SharedResources._f343d_(FTConst.DKIType, language, false), SharedResources._f257b_ && !string.IsNullOrEmpty(inxtype) ? inxtype : type, ""); // type, INX priority for backup export
        dki._f3a04_(FTConst.DKIPackagingUnit, SharedResources._f343d_(FTConst.DKIPackagingUnit, language, false), drow._f49bc_, ""); // info
        dki._f3a04_(FTConst._f3fd1_, SharedResources._f343d_(FTConst._f3fd1_, language, false), drow._f1f2a_, ""); // info2
        dki._f3a04_(FTConst.DKIOther, SharedResources._f343d_(FTConst.DKIOther, language, false), drow._f1f2b_, ""); // info3
        dki._f3a04_(FTConst.DKIUnit, SharedResources._f343d_(FTConst.DKIUnit, language, false), drow._f1f2d_, ""); // info4
        // keep info5+6 always
        dki._f3a05_(FTConst.DKIIdentCode1, SharedResources._f343d_(FTConst.DKIIdentCode1, language, false)); // info5
        dki._f3a05_(FTConst.DKIIdentCode2, SharedResources._f343d_(FTConst.DKIIdentCode2, language, false)); // info6
        if(FTCompare.DKIEqual(dki2, dki) == false) { changed = true; }
      }

    }
    catch { }
    return changed;
  }
  public void TranslateTexts(SharedResources.LanguageTable translations, FTProject prj)
  {
    if(translations != null)
    {
      // Passes this circuit as the reference circuit, which supplies the link delimiter for every
      // lookup.
      FTCircuit._f2f05_(Components, this, prj, translations, null);
      SetChangedFlag();
    }
  }
  public static bool _f2f05_(ComponentList<FTComponent> comps, FTCircuit ref_circ, FTProject prj, SharedResources.LanguageTable translations, BackgroundWorker worker)
  {
    // Texts are translated in the first try and user attributes in the second. Each pass catches
    // its own exceptions, so a failure in one does not skip the other.
    bool changed = false;
    try
    {
      foreach(var comp in comps)
      {
        // A grouped component is handled only when its group parent's `_f3997_` is false or its
        // own text box has `_f3686_` set.
        if(comp.GroupParent == null || comp.GroupParent._f3997_ == false || (comp.GraphProps.text_box != null && comp.GraphProps.text_box._f3686_))
        {
          if(comp._f3998_ == true && comp.GraphProps.text_box != null && comp.GraphProps.text_box.TextLines != null)
          {
            if(worker != null && worker.CancellationPending) { return false; }
            // This takes every text the language-code pass leaves alone: any layer other than 0,
            // any linked text, and any text whose first current and first saved original line both
            // lack a leading "~".
            if(comp.GraphProps.layer != 0 || comp.GraphProps.text_box == null || comp.GraphProps.text_box.IsLinkedText || // for each symbol graphic and for instruction texts
                                        ((comp.GraphProps.text_box.TextLines == null || comp.GraphProps.text_box.TextLines.Length == 0 || !comp.GraphProps.text_box.TextLines[0].StartsWith("~")) && // Text_org[0]
                                         (comp.GraphProps.text_box._f367e_ == null || comp.GraphProps.text_box._f367e_.Length == 0 || !comp.GraphProps.text_box._f367e_[0].StartsWith("~")))) // Text_old[0]
            {
              var mapping = translations;
              bool btemp = false;
              // A text box with its own `_f22fc_` gets a per-component table from
              // `GetTranslationTable` instead of the shared one.
              if(comp.GraphProps.text_box._f22fc_ != null) // keep local symbol translation
              {
                mapping = SharedResources.GetTranslationTable(comp, ref_circ, prj);
              }
              // With no table, saved originals are put back into `TextLines` and `_f367e_` is
              // cleared, which undoes an earlier translation.
              if(mapping == null)
              {
                if(comp.GraphProps.text_box._f367e_ != null)
                {
                  comp.GraphProps.text_box.TextLines = comp.GraphProps.text_box._f367e_;
                  comp.GraphProps.text_box._f367e_ = null;
                  btemp = true;
                }
              }
              else
              {
                // As in the other pass, translation starts from the saved originals when they
                // exist. The originals are stored only if at least one line changed.
                var org = comp.GraphProps.text_box._f367e_ ?? (string[]) comp.GraphProps.text_box.TextLines.Clone();
                var text = new string[org.Length];
                for(int i = 0; i < org.Length; ++i)
                {
                  var txt = org[i];
                  if(txt == null) { txt = ""; }
                  // Each line is translated whole or by marked keys, using the project's link
                  // delimiter as the marker.
                  var translated_value = _f2f0f_(mapping, txt, ref_circ._f2f0d_(prj));
                  text[i] = translated_value;
                  if(comp.GraphProps.text_box.TextLines[i] != translated_value) { btemp = true; }
                }
                if(btemp)
                {
                  comp.GraphProps.text_box.TextLines = text; comp.GraphProps.text_box._f367e_ = org;
                }
              }
              if(btemp)
              {
                changed = true;
                if(comp.GraphProps.text_box._f3677_) { comp.GraphProps._f3641_(); }
              }
            }
          }
        }
      }
    }
    catch { }
    try
    {
      // `cons` is passed to every `GetAllConnectors` call in this loop.
      var cons = new List<FTConnector>();
      foreach(var comp in comps)
      {
        if(comp.UserAttributeCount > 0 && comp.UserAttributes != null) // connected
        {
          // Cancellation is checked only for components that have user attributes.
          if(worker != null && worker.CancellationPending) { return false; }
          foreach(var attrib in comp.UserAttributes)
          {
            // Attributes always use the shared table, even for components whose text used a local
            // one above.
            _f2f0e_(translations, attrib, ref_circ._f2f0d_(prj));
          }
        }
        foreach(var con in comp.GetAllConnectors(cons))
        {
          if(con.line != null && con.line.UserAttributes != null)
          {
            foreach(var attrib in con.line.UserAttributes)
            {
              _f2f0e_(translations, attrib, ref_circ._f2f0d_(prj));
            }
          }
        }
      }
    }
    catch { }
    return changed;
  }

  public char _f2f0d_(FTProject prj)
  {
    // Without a project the marker is '\0', so the key-splitting branch of `_f2f0f_` applies only
    // to strings that contain that character.
    if(prj != null) { return prj.GetLinkDelimiter(); }
    return '\0';
  }
  private static void _f2f0e_(SharedResources.LanguageTable translations, FTComponent.ComponentAttribute attrib, char marker)
  {
    // With no table or no name, the attribute is left as it was. A name missing from the table
    // keeps its previous `_f396f_`.
    if(translations != null)
    {
      if(attrib.name != null)
      {
        if(translations.id_texts.ContainsKey(attrib.name)) { attrib._f396f_ = translations.id_texts[attrib.name]; }

        if(attrib.value != null)
        {
          // `_f396e_` receives the translated value, or the value itself when neither the whole
          // value nor any marked key is found in the table.
          attrib._f396e_ = _f2f0f_(translations, attrib.value, marker);
        }
      }
    }
  }

  public static string _f2f0f_(SharedResources.LanguageTable translations, string str, char marker)
  {
    try
    {
      if(string.IsNullOrEmpty(str) || translations == null) { return str; }
      // A whole-string match wins first, so a value that is itself a table key is translated
      // directly without splitting.
      if(translations.id_texts.TryGetValue(str, out var text)) { return text; }
      if(str.Contains(marker))
      {
        var sb = new StringBuilder();
        string key, txt, pretext;
        // `_f367b_` yields rows of text before a key, the key, and text after it. For example, the
        // rows ["Pump ", "K1", ""] with K1 mapped to "Motor" give "Pump Motor", and an unknown key
        // is kept as written.
        foreach(var row in FTComponent.ComponentGraphics.FTTextBox._f367b_(str, marker))
        {
          pretext = row[0]; key = row[1]; txt = row[2];
          sb.Append(pretext);
          sb.Append(translations.id_texts.ContainsKey(key) ? translations.id_texts[key] : key);
          sb.Append(txt);
        }
        return sb.ToString();
      }
    }
    catch { }
    // Any exception, an empty string or a missing table returns the input unchanged.
    return str;
  }

  // remove markers %Text%
  public static string _f2f13_(string str, char marker)
  {
    try
    {
      // Null or empty input, input without the marker, or an exception all return the string as
      // given.
      if(string.IsNullOrEmpty(str)) { return str; }
      if(str.Contains(marker))
      {
        var sb = new StringBuilder();
        // The pieces from `StringHelper.QuotedSplit` on the marker are joined with no separator,
        // so the marker characters themselves are dropped.
        foreach(var txt in StringHelper.QuotedSplit(str, marker, StringSplitOptions.None))
        {
          sb.Append(txt);
        }
        return sb.ToString();
      }
    }
    catch { }
    return str;
  }

  // undo+redo support
  public int _f2f1c_ { get { return _f107e_; } }
  /// <summary>
  /// `_f2f1c_` exposes `_f107e_`, which bounds the snapshot loops below, and `_f2f1d_` exposes
  /// `_f2f1b_`.
  /// </summary>
  public int _f2f1d_ { get { return _f2f1b_; } }

  /// <summary>
  /// Takes over the undo history of another circuit. The source is prepared with `_f2f44_(false)`
  /// first, then its array is copied and its counters taken. `Array.Clone` is shallow, so both
  /// arrays share the snapshot objects until the source's array is set to null and `_f2f46_` runs
  /// on it.
  /// </summary>
  public void _f2f1e_(FTCircuit circ)
  {
    circ._f2f44_(false);
    undo_snapshots = (CircuitSnapshot[]) circ.undo_snapshots.Clone();
    _f2f1a_ = circ._f2f1a_;
    _f107e_ = circ._f107e_;
    _f2f1b_ = circ._f2f1b_;
    circ.undo_snapshots = null;
    circ._f2f46_();
  }
  public UndoSnapshot _f2f21_(string description)
  {
    // Returns null when there is no history, or when none of the first `_f107e_` levels still
    // holds its components in memory.
    if(undo_snapshots == null) { return null; }
    try
    {
      var lst = new List<UndoSnapshot>();
      for(int i = 0; i < _f107e_; ++i)
      {
        if(undo_snapshots[i].Components != null)
        {
          var uredo = new UndoSnapshot(undo_snapshots[i].Components, description, undo_snapshots[i].project, i,
                                undo_snapshots[i].basic_unit, undo_snapshots[i]._f2ee8_, undo_snapshots[i]._f2f18_, undo_snapshots[i]._f2e4b_);
          lst.Add(uredo);
          // The list never holds more than one entry: the loop stops at the first level with
          // in-memory components and wraps it, together with its index, in a new `UndoSnapshot`.
          if(lst.Count > 0) { break; }
        }
      }
      return lst.Count > 0 ? lst[0] : null;
    }
    catch { }
    return null;
  }

  public void MoveUndoLevelToDisk(int level, string circuit_file, string project_file, double basic_unit)
  {
    // Only a level below `_f107e_` whose components are still in memory is changed. The files are
    // not written here: the given paths and unit are recorded so that `_f2f23_` and `_f2f24_` can
    // read them back, and the memory references are dropped.
    if(undo_snapshots != null && _f107e_ > level)
    {
      if(undo_snapshots[level].Components != null)
      {
        undo_snapshots[level].circuit_temp_file = circuit_file; undo_snapshots[level].project_temp_file = project_file; undo_snapshots[level].basic_unit = basic_unit;
        undo_snapshots[level].Components = null; undo_snapshots[level].project = null;
      }
    }
  }

  private ComponentList<FTComponent> _f2f23_(int level)
  {
    if(undo_snapshots == null) { return null; }
    try
    {
      // Loads the components from the level's temp file only when they are not in memory and the
      // file exists. The file is deleted and its path cleared even if reading returned no circuit.
      if(undo_snapshots[level].Components == null && undo_snapshots[level].circuit_temp_file != null && File.Exists(undo_snapshots[level].circuit_temp_file))
      {
        var filename = undo_snapshots[level].circuit_temp_file;
        if(filename != null && File.Exists(filename))
        {
          var xi = new XMLInOut(_f132f_);
          xi.creator_app = SharedResources.creator_app; xi._f4881_ = true;
          var circ = xi.ReadCircuitFile(filename, null);
          if(circ != null) { undo_snapshots[level].Components = circ.Components; }
          File.Delete(filename); undo_snapshots[level].circuit_temp_file = null;
        }
      }
    }
    catch { }
    // The saved basic unit is reapplied to the list, because the read circuit's components may
    // carry a different one.
    if(undo_snapshots[level].Components != null) { undo_snapshots[level].Components.basic_unit = undo_snapshots[level].basic_unit; }
    return undo_snapshots[level].Components;
  }

  private FTProject _f2f24_(int level, string directory)
  {
    if(undo_snapshots == null) { return null; }
    try
    {
      // Loads the level's project from its temp file in the same load-once-then-delete way as the
      // component loader.
      if(undo_snapshots[level].project == null && undo_snapshots[level].project_temp_file != null && File.Exists(undo_snapshots[level].project_temp_file))
      {
        var filename = undo_snapshots[level].project_temp_file;
        if(filename != null && File.Exists(filename))
        {
          var prj = new XMLInOut(_f132f_) { _f4881_ = true }.XMLReadProject(filename, null);
          if(prj != null)
          {
            if(prj.circuit_tree != null)
            {
              prj.circuit_tree._f431d_ = false;
              foreach(FTCircuit circ in prj.circuit_tree)
              {
                // Circuit paths outside `directory` are moved into it by file name, so
                // "/old/a.xml" becomes "a.xml" under `directory`. Circuits whose file is then
                // missing get `_f2f49_` set.
                if(directory != null && !circ.file_name.StartsWith(directory))
                {
                  circ.file_name = Path.Combine(directory, Path.GetFileName(circ.file_name));
                }
                if(!File.Exists(circ.file_name)) { circ._f2f49_ = true; }
              }
            }
            undo_snapshots[level].project = prj;
          }
          File.Delete(filename); undo_snapshots[level].project_temp_file = null;
        }
      }
    }
    catch { }
    // Restores this circuit's `basic_unit` from the level, but only when it has components.
    if(Components != null) { basic_unit = undo_snapshots[level].basic_unit; }
    return undo_snapshots[level].project;
  }

  public string _f2f25_(FTObject.SymbolType domain, int n)
  {
    // Returns null whatever the arguments.
    return null;
  }

  public static bool DetachEmptyOperandTexts(ComponentList<FTComponent> components)
  {
    // Returns true when at least one text was detached. Each component is guarded separately, so
    // one failure does not stop the rest.
    bool changed = false;
    foreach(var comp in components)
    {
      try
      {
        // Only layer-0 linked texts whose attached object is a layer-0 component are considered.
        if(comp.GraphProps.layer == 0 && comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsLinkedText &&
           comp.attached_object != null && comp.attached_object is FTComponent)
        {
          var label_parent = (FTComponent) comp.attached_object;
          if(label_parent.GraphProps.layer == 0 && label_parent.UserAttributes != null)
          {
            foreach(var attr in label_parent.UserAttributes)
            {
              // The link is cut on both sides only for the parent attribute that points back to
              // this text and has an empty value. The search stops at the first such attribute.
              if(attr._f3970_ == comp && string.IsNullOrEmpty(attr.value))
              {
                attr._f3970_ = null; // PLC: keep ignore, comp.parent not meaningful
                comp.attached_object = null;
                comp.GraphProps.text_box.LinkIds = null; // PLC: keep operand, comp.parent not meaningful
                changed = true; break;
              }
            }
          }
        }
      }
      catch { }
    }
    return changed;
  }

  public void RemoveOrphanTexts()
  {
    // deleting unused labels
    try
    {
      // Removal candidates are collected first and removed afterwards, so `Components` is not
      // changed while it is being enumerated.
      var lst = new List<FTComponent>();
      foreach(var c in Components)
      {
        if(c.GroupParent == null && c.GraphProps.text_box != null)
        {
          // A candidate has no group parent, a text box, no `_f34ef_` or one that is hidden, no
          // user attributes, a `DKI._f3a02_` below 1, and is neither a table nor a terminal strip.
          if(c._f34ef_ == null || !c._f34ef_.GraphProps.visible)
          {
            if(c.UserAttributeCount < 1 && c.DKI._f3a02_ < 1 && c.ClassType != FTObject.ObjectType.Table && c.ClassType != FTObject.ObjectType.TerminalStrip)
            {
              if(!c.GraphProps.text_box.IsLinkedText) // label
              {
                if(c.GraphProps.text_box.TextLines == null || c.GraphProps.text_box.TextLines.Length < 1 || //erroneous labels/texts
                   (c.GraphProps.text_box.TextLines.Length == 1 && string.IsNullOrEmpty(c.GraphProps.text_box.TextLines[0])))
                { lst.Add(c); continue; }
              }
              if(c.GraphProps.text_box.IsLinkedText) // PLC operand
              {
                // A linked text with no link names is removed. A plain label is removed when it
                // has no lines or only one empty line.
                if(c.GraphProps.text_box.LinkNames == null || c.GraphProps.text_box.LinkNames.Length < 1) { lst.Add(c); }
              }
            }
          }
        }
      }
      foreach(var c in lst) { Components.Remove(c); }
    }
    catch { }
    // `SetChangedFlag` runs even when nothing was removed or an exception ended the scan.
    SetChangedFlag();
  }

  /// <summary>
  /// Like each feature flag below, this scans `Components`, returns true at the first match, and
  /// returns false when there are no components or an exception occurs. A match here is a text box
  /// with `_f3695_` or `_f3696_` set and a non-null `ConnectionList`.
  /// </summary>
  public bool _f2f28_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            if(comp.GraphProps.text_box != null)
            {
              if(comp.GraphProps.text_box._f3695_ || comp.GraphProps.text_box._f3696_)
              {
                if(comp.GraphProps.text_box.ConnectionList != null) { return true; }
              }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any connector of any component has the rotational connection type.
  /// </summary>
  public bool _f2f29_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          var cons = new List<FTConnector>();
          foreach(var comp in Components)
          {
            foreach(var con in comp.GetAllConnectors(cons))
            {
              if(con.ConnectionType == FTObject.SymbolType.Rotational) { return true; }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any connector of any component has the electric connection type.
  /// </summary>
  public bool _f2f2a_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          var cons = new List<FTConnector>();
          foreach(var comp in Components)
          {
            foreach(var con in comp.GetAllConnectors(cons))
            {
              if(con.ConnectionType == FTObject.SymbolType.Electric) { return true; }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any component's `_f34d1_` has a non-null `_f3936_`.
  /// </summary>
  public bool _f2f2b_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components) { if(comp._f34d1_._f3936_ != null) { return true; } }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when a text box is marked as a flex list and actually holds one.
  /// </summary>
  public bool _f2f2c_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            if(comp.GraphProps.text_box != null && comp.GraphProps.text_box.IsFlexList && comp.GraphProps.text_box.FlexList != null)
            {
              return true;
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when a text box has `_f3692_` set and a non-null `TableLink`.
  /// </summary>
  public bool _f2f2d_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            if(comp.GraphProps.text_box != null && comp.GraphProps.text_box._f3692_ && comp.GraphProps.text_box.TableLink != null)
            {
              return true;
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any component has an `_e165_` whose level is not 1.
  /// </summary>
  public bool _f2f2e_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components) { if(comp._e165_ != null && comp._e165_.level != 1) { return true; } }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any component has `_f35fc_` set.
  /// </summary>
  public bool _f2f2f_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components) { if(comp._f35fc_) { return true; } }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any graphics layer of any component carries a hatching.
  /// </summary>
  public bool _f2f30_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            foreach(var layer in comp.GraphProps.Layers)
            {
              if(layer.Hatching != null) { return true; }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// Narrower than `_f2f30_`: the hatching must also have `_f36ca_` or `_f1247_` set.
  /// </summary>
  public bool _f2f31_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            foreach(var layer in comp.GraphProps.Layers)
            {
              if(layer.Hatching != null)
              {
                if(layer.Hatching._f36ca_ || layer.Hatching._f1247_)
                {
                  return true;
                }
              }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// Only components of type `_e169_` are checked. A match needs exactly one primitive besides
  /// hatching on layer 0, and that first primitive must have `_f36d6_` set.
  /// </summary>
  public bool _f2f32_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          foreach(var comp in Components)
          {
            if(comp.ClassType == FTObject.ObjectType._e169_) // label
            {
              var list = comp.GraphProps.Layers[0]._f37e1_; if(list != null && comp.GraphProps.Layers[0].PrimitiveCountWithoutHatching == 1 && list[0]._f36d6_)
              {
                return true; // broken
              }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }

  /// <summary>
  /// True when any connector's line has an end cap other than `CAP_NONE` at either end.
  /// </summary>
  public bool _f2f33_
  {
    get
    {
      try
      {
        if(Components != null)
        {
          var list = new List<FTConnector>();
          foreach(var comp in Components)
          {
            foreach(var con in comp.GetAllConnectors(list))
            {
              if(con.line != null)
              {
                if(con.line.GraphProps._f3527_ != LineEndCap.CAP_NONE || con.line.GraphProps._f3528_ != LineEndCap.CAP_NONE)
                {
                  return true;
                }
              }
            }
          }
        }
      }
      catch { }
      return false;
    }
  }
}
}
