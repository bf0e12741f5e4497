/*
 * Turns one XML cell element into an OptionCell in two stages. CreateOptionCell reads the type,
 * option, text, inner text, the comma-separated value lists and the indeterminate flag, and
 * CreateCell picks the concrete cell class from the parsed type. LoadAdditionalCellProperties then
 * applies layout flags, the named styles, inline style attributes, and settings specific to text,
 * number, radio-button and checkbox cells. Both stages are virtual, so a subclass can add cell
 * types or attributes. Any exception thrown along the way is swallowed, and the caller receives
 * null instead of a cell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace BrineVio
{
    /// <summary>
    /// Used to create OptionCells from XML
    /// </summary>
    public class OptionCellFactory
    {
        /// <summary>
        /// Creates a new cell
        /// </summary>
        public virtual OptionCell CreateOptionCell(XmlElement cellElem, Dictionary<string, CellStyle> globalCellStyles)
        {
            try
            {
                // A null element gives null rather than an exception.
                if (cellElem == null)
                {
                    return null;
                }

                // GetAttribute returns an empty string for a missing attribute, so type, option
                // and text are never null here.
                var type = cellElem.GetAttribute("type");
                var option = cellElem.GetAttribute("option");
                var text = cellElem.GetAttribute("text");
                // InnerText concatenates all text inside the element, and it becomes the initial
                // value for cells that hold a value.
                var value = cellElem.InnerText;
                string[] range = null;
                var rangeString = cellElem.GetAttribute("value-range");
                if (!string.IsNullOrEmpty(rangeString))
                {
                    // Items are split on commas without trimming, so "a, b" yields "a" and " b".
                    // value-names is read the same way into names below.
                    range = rangeString.Split(',');
                }

                string[] names = null;
                rangeString = cellElem.GetAttribute("value-names");
                if (!string.IsNullOrEmpty(rangeString))
                {
                    names = rangeString.Split(',');
                }
                var indeterminate = false;
                // Only the presence of the attribute counts, so indeterminate="false" still sets
                // the flag.
                if (cellElem.HasAttribute("indeterminate"))
                {
                    indeterminate = true;
                }

                // Properties are loaded after construction, so style, enabled state and
                // type-specific settings override what the constructors set.
                var cell = CreateCell(type, option, text, value, range, names, indeterminate);
                LoadAdditionalCellProperties( cell, cellElem, globalCellStyles );
                return cell;
            }
            catch (Exception)
            {
                /* ignore any error and return null */
            }
            // Reached only when an exception was caught; the caller gets null even if construction
            // itself succeeded.
            return null;
        }

        /// <summary>
        /// Creates a specific cell
        /// </summary>
        protected virtual OptionCell CreateCell(string type, string option, string text, string value, string[] range, string[] names, bool indeterminate)
        {
            CellType fd;

            fd = CellTypeParser.Parse(type);

            switch (fd)
            {
                // Label and header cells share TextCell, which receives the parsed type fd.
                case CellType.LabelCell:
                case CellType.HeaderCell:
                    return new TextCell(option, fd, text);
                case CellType.TextBoxCell:
                    return new TextBoxCell(option, value, indeterminate);
                case CellType.NumberCell:
                    return new NumberCell(option, value, indeterminate);
                case CellType.FilePathCell:
                    return new FilePathCell(option, value, indeterminate);
                case CellType.ComboBoxCell:
                    return new ComboBoxCell(option, value, range, names, indeterminate);
                // Checkbox cells take both the caption text and the value, while button cells take
                // only the text, so a button's inner text is not used.
                case CellType.CheckBoxCell:
                    return new CheckBoxCell(option, text, value, indeterminate);
                case CellType.ButtonCell:
                    return new ButtonCell(option, text);
                case CellType.SpinCell:
                    // The spin cell's constructor takes only the option, so the value is assigned
                    // afterwards through its Value property.
                    return new OptionCellSpin(option) { Value = value };
                case CellType.RadioButtonCell:
                    return new RadioButtonCell(option, value, range, names, indeterminate);
                case CellType.PlaceHolderCell:
                    return new PlaceHolderCell(option); 
                case CellType.CustomCell:
                    return new CustomCell(option);
                // Any other parsed type falls back to UndefinedCell, which keeps the type and text
                // and draws a red cross over its area.
                default:
                    return new UndefinedCell(fd, option, text);
            }
        }

        /// <summary>
        /// Loads additional properties of an cell (cell style properties) which might change in future developments
        /// </summary>
        protected virtual void LoadAdditionalCellProperties(OptionCell cell, XmlElement cellElem, Dictionary<string, CellStyle> globalCellStyles)
        {
            // Both guards let an overriding CreateCell return null without this method throwing.
            if (cell == null)
            {
                return;
            }

            if (cellElem == null)
            {
                return;
            }

            int colSpan;
            // Each setting is applied only when it parses; an absent or malformed attribute leaves
            // the constructor's value in place. bool.TryParse accepts "true" and "false" in any
            // case.
            if (int.TryParse(cellElem.GetAttribute("col-span"), out colSpan))
            {
                cell.ColSpan = colSpan;
            }

            bool enabled;
            if (bool.TryParse(cellElem.GetAttribute("enabled"), out enabled))
            {
                cell.Enabled = enabled;
            }

            bool ro;
            if (bool.TryParse(cellElem.GetAttribute("read-only"), out ro))
            {
                cell.ReadOnly = ro;
            }

            // Set unconditionally, so a missing attribute assigns an empty string.
            cell.MaxWidthGroup = cellElem.GetAttribute("max-width-group");

            // Checked by presence, so tooltip="" still assigns an empty tooltip, while a missing
            // attribute leaves the tooltip untouched.
            if (cellElem.HasAttribute("tooltip"))
            {
                cell.ToolTip = cellElem.GetAttribute("tooltip");
            }

            // Style precedence runs from the default style, to the style named by the style
            // attribute, to inline attributes applied by Load below; each later step overrides the
            // earlier one.
            if (globalCellStyles != null && globalCellStyles.ContainsKey("default"))
            {
                // The Style setter stores a copy, so the Load below changes only this cell's
                // style, not the shared one.
                cell.Style = globalCellStyles["default"];
            }

            var styleName = cellElem.GetAttribute("style");
            if (globalCellStyles != null && globalCellStyles.ContainsKey(styleName))
            {
                cell.Style = globalCellStyles[styleName];
            }

            // The result of Load is ignored, so an unknown font-style or border name leaves the
            // cell with whatever attributes were applied before the failure.
            cell.Style.Load(cellElem);
            // Runs after Load, so inline font-family, font-size and font-style reach the control.
            cell.ApplyFontFromStyleToControl();

            // Also matches NumberCell and FilePathCell, which derive from TextBoxCell.
            if (cell is TextBoxCell)
            {
                var textCell = (TextBoxCell)cell;

                var tmpErrorMessage = cellElem.GetAttribute("error-message");
                if (!string.IsNullOrEmpty(tmpErrorMessage))
                {
                    // Only a non-empty message replaces the default. For a NumberCell, the text
                    // may contain #Min# and #Max#, which its ErrorMessage getter fills with the
                    // bounds.
                    textCell.ErrorMessage = tmpErrorMessage;
                }

                if (cellElem.HasAttribute("cue-banner"))
                {
                    textCell.CueBanner = cellElem.GetAttribute("cue-banner");
                }
            }

            if (cell is NumberCell)
            {
                var numCell = (NumberCell)cell;

                // Any non-empty value enables the tooltip, including "false". The tooltip is
                // created before min and max are read, which works because its text is built from
                // MinValue and MaxValue each time the control gains focus.
                if (!string.IsNullOrEmpty(cellElem.GetAttribute("min-max-tooltip")))
                {
                    numCell.CreateMinMaxTooltip();
                }
            }

            if (cell is IMinMaxCell)
            {
                var numCell = (IMinMaxCell)cell;

                double val;
                // Bounds use the invariant culture, so "1.5" parses the same under every system
                // locale. A missing bound on a NumberCell stays at the constructor's
                // double.MinValue or double.MaxValue.
                if (Double.TryParse(cellElem.GetAttribute("min"), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
                {
                    numCell.MinValue = val;
                }
                if (Double.TryParse(cellElem.GetAttribute("max"), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
                {
                    numCell.MaxValue = val;
                }
            }

            if (cell is RadioButtonCell)
            {
                var rbcell = (RadioButtonCell)cell;
                var dir = cellElem.GetAttribute("flow-direction");
                try
                {
                    if (!String.IsNullOrEmpty(dir))
                    {
                        // Parsed without regard to case; an unknown direction is ignored, leaving
                        // the constructor's TopDown flow.
                        rbcell.CellControl.FlowDirection = (System.Windows.Forms.FlowDirection)Enum.Parse(typeof(System.Windows.Forms.FlowDirection), dir, true);
                    }
                }
                catch (ArgumentException)
                { /* unknown enum value, ignore */}

                var appearance = cellElem.GetAttribute("appearance");
                // Only "button" (in any case) is recognised. It switches each RadioButton child,
                // which the cell's value range created, to push-button appearance.
                if (!string.IsNullOrEmpty(appearance) && appearance.Equals("button", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var contr in cell.CellControl.Controls)
                    {
                        var radio = contr as RadioButton;
                        if (radio != null)
                        {
                            radio.Appearance = Appearance.Button;
                        }
                    }
                }
            }

            if (cell is CheckBoxCell)
            {
                var rbcell = (CheckBoxCell)cell;

                var appearance = cellElem.GetAttribute("appearance");
                if (!string.IsNullOrEmpty(appearance) && appearance.Equals("button", StringComparison.OrdinalIgnoreCase))
                {
                    // The same "button" check applies to a checkbox, which then renders as a
                    // button that stays pressed while checked.
                    rbcell.CellControl.Appearance = Appearance.Button;
                }
            }
        }
    }
}
