/*
 * Gives a copied line a designation that no other line or component in this circuit already uses,
 * and optionally none used by lines in the project's circuit tree. It first collects the taken
 * designations into one set. It then counts upward from a base name until it finds a free
 * candidate. When the line's detailed designation is active, the candidate is built from the
 * designation format pattern. Otherwise it is just the base name plus a number.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GalriVia
{
    public partial class FTCircuit
    {
        /// <summary>
        /// A caller-supplied usedDesignations set is added to in place, so one set can be reused
        /// across several calls. When it is null, a fresh set is created.
        /// </summary>
        public void MakeCopiedLineDesignationUnique(FTLine copiedLine, string copied_designation, FTProject prj, bool consider_project, System.Collections.Generic.HashSet<string> usedDesignations = null)
        {
            // Nothing changes unless this gate and both auto-enumeration options below are on.
            if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                return;
            }
            if (!GalriVia.Options.FTOptions.AutoDesignationEnumeration.Value || !GalriVia.Options.FTOptions.AutoDesignationEnumLinesV7.Value)
            {
                return;
            }
            try
            {
                string baseName = null;
                // The regex runs right to left and strips leading digits and trailing digits or
                // underscores. For example, "12Pipe_3" becomes "Pipe". An all-digit designation
                // such as "123" leaves an empty base, so the line is left unchanged.
                baseName = Regex.Replace(copied_designation, "^[\\d]*(?<pre>.*?)[\\d_]*$", "${pre}", RegexOptions.RightToLeft);
                if (baseName != null && baseName.Length > 0)
                {
                    if (usedDesignations == null)
                    {
                        usedDesignations = new System.Collections.Generic.HashSet<string>();
                    }
                    // Component designations enter the set only when their flags allow it. Every
                    // named line on any connector counts as taken, except the copied line itself,
                    // so its own current name is not treated as a clash.
                    foreach (FTComponent component in Components)
                    {
                        if (!component._f3965_ || component._f3556_)
                        {
                            if (!component._f35fc_)
                            {
                                usedDesignations.Add(component.designation);
                            }
                        }
                        FTConnector[] allConnectors = component.GetAllConnectors();
                        foreach (FTConnector myconnector in allConnectors)
                        {
                            if (myconnector.line != null && (object)myconnector.line != (object)copiedLine)
                            {
                                FTLine line = myconnector.line;
                                if (!string.IsNullOrEmpty(line.designation))
                                {
                                    usedDesignations.Add(line.designation);
                                }
                            }
                        }
                    }
                    // Lines elsewhere in the project count only when the caller asks for it and
                    // the project check on this circuit passes.
                    if (consider_project && prj != null && prj.circuit_tree != null && prj._f2e71_(this))
                    {
                        FTComponent[] array;
                        if ((array = prj.circuit_tree._f435e_()) != null)
                        {
                            FTComponent[] array2 = array;
                            foreach (FTComponent myComponent in array2)
                            {
                                FTConnector[] allConnectors2 = myComponent.GetAllConnectors();
                                foreach (FTConnector myconnector2 in allConnectors2)
                                {
                                    if (myconnector2.line != null)
                                    {
                                        FTLine line2 = myconnector2.line;
                                        if (!string.IsNullOrEmpty(line2.designation))
                                        {
                                            usedDesignations.Add(line2.designation);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The detailed designation path rebuilds the name from the format pattern and
                    // the line's parts rather than from the plain designation.
                    if (copiedLine._f34d7_._f39ce_)
                    {
                        string circuitValueA = _f2eff_(prj);
                        string circuitValueB = _f2f00_(prj);
                        string circuitValueC = _f2f01_(prj);
                        DesignationFormat designationFormat = GetDesignationFormat(prj);
                        // Each circuit-level value is copied into the line only when its matching
                        // flag is set. This happens before any candidate is built, so the fill
                        // calls below see the updated values.
                        if (copiedLine._f34d7_._f39cb_)
                        {
                            copiedLine._f34d7_._f1292_ = circuitValueA;
                        }
                        if (copiedLine._f34d7_._f39cd_)
                        {
                            copiedLine._f34d7_._f1294_ = circuitValueB;
                        }
                        if (copiedLine._f34d7_._f39cc_)
                        {
                            copiedLine._f34d7_._f1293_ = circuitValueC;
                        }
                        string counterText = copiedLine._f34d7_._f39c9_;
                        string formatPattern = designationFormat.fluidic;
                        // The fluidic pattern is the default. Electric and user-defined systems
                        // switch to their own pattern, and each falls back to a shared default
                        // when the format has none.
                        if (copiedLine._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric)
                        {
                            formatPattern = designationFormat.electric;
                        }
                        else if (copiedLine._f34d7_.designating_system == FTComponent.DesignatingSystem.UserDefined)
                        {
                            formatPattern = designationFormat.general;
                        }
                        if (formatPattern == null)
                        {
                            formatPattern = SharedResources._f22f5_;
                            if (copiedLine._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric)
                            {
                                formatPattern = SharedResources._f22f6_;
                            }
                            else if (copiedLine._f34d7_.designating_system == FTComponent.DesignatingSystem.UserDefined)
                            {
                                formatPattern = SharedResources._f22f7_;
                            }
                        }
                        bool numberFirst = designationFormat._f25d4_;
                        int counter = 2;
                        string candidate = FTComponent.DetailedDesignation.FillDesignationFormat(formatPattern, copiedLine._f34d7_._f1292_, copiedLine._f34d7_._f1294_, copiedLine._f34d7_._f9f9_, copiedLine._f34d7_._f39c6_, copiedLine._f34d7_.PrefixText, counterText, copiedLine._f34d7_._f39ca_, copiedLine._f34d7_._f1293_, null, _f2e30_, null);
                        // When the pattern contains %CM%, the number is placed inside the counter
                        // text. The flag puts it before or after the base. With base "P", the
                        // tries are "P1", "P2" and so on, or "1P", "2P" and so on.
                        if (formatPattern != null && formatPattern.Contains("%CM%"))
                        {
                            baseName = Regex.Replace(copiedLine._f34d7_._f39c9_, "^[\\d]*(?<pre>.*?)[\\d_]*$", "${pre}", RegexOptions.RightToLeft);
                            do
                            {
                                // The counter starts at 2, so the first try uses 1. The loop stops
                                // at the first free candidate. After the try built from 100000 it
                                // stops regardless, keeping that last candidate.
                                candidate = (numberFirst ? FTComponent.DetailedDesignation.FillDesignationFormat(formatPattern, copiedLine._f34d7_._f1292_, copiedLine._f34d7_._f1294_, copiedLine._f34d7_._f9f9_, copiedLine._f34d7_._f39c6_, copiedLine._f34d7_.PrefixText, counterText = (counter - 1) + baseName, copiedLine._f34d7_._f39ca_, copiedLine._f34d7_._f1293_, null, _f2e30_, null) : FTComponent.DetailedDesignation.FillDesignationFormat(formatPattern, copiedLine._f34d7_._f1292_, copiedLine._f34d7_._f1294_, copiedLine._f34d7_._f9f9_, copiedLine._f34d7_._f39c6_, copiedLine._f34d7_.PrefixText, counterText = baseName + (counter - 1), copiedLine._f34d7_._f39ca_, copiedLine._f34d7_._f1293_, null, _f2e30_, null));
                            }
                            while (counter++ <= 100000 && usedDesignations.Contains(candidate));
                        }
                        else
                        {
                            // Without %CM%, the formatted candidate is kept if free. Otherwise the
                            // raw counter text gets a suffix such as "_2" or "_3", which replaces
                            // the formatted form entirely.
                            while (usedDesignations.Contains(candidate))
                            {
                                candidate = (counterText = copiedLine._f34d7_._f39c9_ + "_" + counter);
                                // This cap stops the search after the "_100001" try, even if that
                                // name is also taken.
                                if (counter++ > 100000)
                                {
                                    break;
                                }
                            }
                        }
                        // The designation and the counter text are written together, so the stored
                        // counter matches the number actually chosen.
                        copiedLine.designation = candidate;
                        copiedLine._f34d7_._f39c9_ = counterText;
                    }
                    else
                    {
                        string designation = copiedLine.designation;
                        int i = 2;
                        // The plain path tries the base name followed by 1, 2 and so on. For
                        // example, "Line3" with "Line1" already taken becomes "Line2". The same
                        // 100000 cap applies, and the last try is kept even if it is taken.
                        do
                        {
                            designation = baseName + (i - 1);
                        }
                        while (i++ <= 100000 && usedDesignations.Contains(designation));
                        copiedLine.designation = designation;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
