/*
 * Undoable formatting commands for a Table2D. Each static Create checks its preconditions and
 * returns null if they fail or if the constructor throws. Each constructor snapshots the prior
 * value of every affected cell or style, mostly as CellValue entries of row, column and a boxed
 * value. Execute writes the new value, and Undo writes the snapshot back. Cell-level writes look
 * each stored position up again through GetMainCell, so positions rather than cell objects are
 * kept. Every Execute catches exceptions and returns false, and every Undo swallows them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Table.Base
{
    #region Helper struct

    /// <summary>
    /// Immutable record of one cell position and a boxed value. Each Undo casts Value back to
    /// exactly the type its constructor stored: an alignment enum, FontStyle, the font size, a
    /// string, an int ARGB color or a border collection. The stored type and the cast type must
    /// therefore stay in step.
    /// </summary>
    internal struct CellValue
    {
        private readonly int m_Row;
        private readonly int m_Column;
        private readonly object m_Value;

        public int Row
        {
            get { return m_Row; }
        }

        public int Column
        {
            get { return m_Column; }
        }

        public object Value
        {
            get { return m_Value; }
        }

        public CellValue(int row, int column, object value)
        {
            m_Row = row;
            m_Column = column;
            m_Value = value;
        }
    }

    #endregion

    #region HorizontalAlignmentCommand

    /// <summary>
    /// Sets one horizontal alignment on every cell selected when the command was created. The list
    /// of previous alignments also serves as the list of targets for Execute, so later changes to
    /// the selection do not change which cells Execute and Undo touch.
    /// </summary>
    public class HorizontalAlignmentCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly HorizontalAlignment m_NewAlignment;
        private readonly List<CellValue> m_PreviousAlignments = new List<CellValue>();

        /// <summary>
        /// Returns null for a null table, an empty selection, or any exception thrown while the
        /// constructor reads the selection, so callers must check for null before calling Execute.
        /// </summary>
        public static HorizontalAlignmentCommand Create(Table2D table, HorizontalAlignment newAlignment)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new HorizontalAlignmentCommand(table, newAlignment);
                }
            }
            catch (System.Exception)
            { }

            return null;
        }

        private HorizontalAlignmentCommand(Table2D table, HorizontalAlignment newAlignment)
        {
            this.table = table;
            m_NewAlignment = newAlignment;
            
            foreach (CellBase cell in table.Selection.Cells)
            {
                // The alignment is boxed as HorizontalAlignment, and Undo unboxes it with the same
                // type.
                m_PreviousAlignments.Add(new CellValue(cell.Row, cell.Column, cell.HorizontalAlignment));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue cell in m_PreviousAlignments)
                {
                    // Because the position is looked up again rather than a CellBase being kept,
                    // whatever cell GetMainCell returns at this moment receives the alignment;
                    // positions that resolve to null are skipped.
                    CellBase mainCell = table.GetMainCell(cell.Row, cell.Column);
                    if (mainCell != null)
                    {
                        mainCell.HorizontalAlignment = m_NewAlignment;
                    }
                }

                // True is returned even if no position resolved to a cell. An exception partway
                // through leaves the cells already processed changed and returns false.
                return true;
            }
            catch (System.Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue cell in m_PreviousAlignments)
                {
                    // Entries are replayed in recording order, so if two recorded positions
                    // resolve to the same main cell, the later entry's value is the one left in
                    // place.
                    if (table.GetMainCell(cell.Row, cell.Column) != null)
                    {
                        table.GetMainCell(cell.Row, cell.Column).HorizontalAlignment = (HorizontalAlignment)cell.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region VerticalAlignmentCommand

    /// <summary>
    /// Follows the same snapshot, apply and restore pattern as HorizontalAlignmentCommand, but for
    /// the vertical alignment. The ValdeVan.Common.VerticalAlignment type is named in full in the
    /// field, in Create and in the Undo cast.
    /// </summary>
    public class VerticalAlignmentCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly ValdeVan.Common.VerticalAlignment m_NewAlignment;
        private readonly List<CellValue> m_PreviousAlignments = new List<CellValue>();

        public static VerticalAlignmentCommand Create(Table2D table, ValdeVan.Common.VerticalAlignment newAlignment)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new VerticalAlignmentCommand(table, newAlignment);
                }
            }
            catch (System.Exception)
            { }

            return null;
        }

        private VerticalAlignmentCommand(Table2D table, ValdeVan.Common.VerticalAlignment newAlignment)
        {
            this.table = table;
            m_NewAlignment = newAlignment;

            foreach (CellBase cell in table.Selection.Cells)
            {
                // Boxed as ValdeVan.Common.VerticalAlignment, which is the type Undo casts back
                // to.
                m_PreviousAlignments.Add(new CellValue(cell.Row, cell.Column, cell.VerticalAlignment));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue cell in m_PreviousAlignments)
                {
                    CellBase mainCell = table.GetMainCell(cell.Row, cell.Column);
                    if (mainCell != null)
                    {
                        // Positions whose main cell is null are skipped rather than treated as a
                        // failure.
                        mainCell.VerticalAlignment = m_NewAlignment;
                    }
                }

                return true;
            }
            catch (System.Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue cell in m_PreviousAlignments)
                {
                    if (table.GetMainCell(cell.Row, cell.Column) != null)
                    {
                        table.GetMainCell(cell.Row, cell.Column).VerticalAlignment = (ValdeVan.Common.VerticalAlignment)cell.Value;
                    }
                }
            }
            catch (System.Exception)
            { }
        }
    }

    #endregion

    #region BoldCommand

    /// <summary>
    /// Toggles Bold across the whole selection in a single direction chosen from the focused cell.
    /// If the focused cell is already bold, every selected cell has Bold cleared; otherwise every
    /// selected cell gets Bold set. Execute leaves the other FontStyle flags alone.
    /// </summary>
    public class BoldCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly bool m_MakeBold;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static BoldCommand Create(Table2D table)
        {
            try
            {
                // Besides a non-empty selection, a focused cell is required, because the
                // constructor reads its font style to choose the toggle direction.
                if ((table != null) && !table.Selection.IsEmpty && (table.Selection.FocusedCell != null))
                {
                    return new BoldCommand(table);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private BoldCommand(Table2D table)
        {
            this.table = table;

            // Example: a focused cell with Bold|Italic makes m_MakeBold false, so Execute turns a
            // selected cell with Bold|Underline into Underline alone.
            if ((table.Selection.FocusedCell.CellStyle.FontStyle & FontStyle.Bold) == FontStyle.Bold)
            {
                m_MakeBold = false;
            }
            else
            {
                m_MakeBold = true;
            }

            foreach (CellBase cell in table.Selection.Cells)
            {
                // The whole FontStyle is recorded, not just the Bold bit. Undo therefore also
                // resets Italic, Underline and Strikeout to the values they had at construction.
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontStyle));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        if (m_MakeBold)
                        {
                            // OR sets only the Bold bit, so cells that are already bold stay the
                            // same.
                            cell.CellStyle.FontStyle |= FontStyle.Bold;
                        }
                        else
                        {
                            // AND with the complement clears only the Bold bit.
                            cell.CellStyle.FontStyle &= ~FontStyle.Bold;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // Undo assigns the full recorded FontStyle instead of flipping the bit
                        // back, so cells that were already in the target state before Execute
                        // return exactly to their original style.
                        cell.CellStyle.FontStyle = (FontStyle)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region ItalicCommand

    /// <summary>
    /// Follows the same toggle pattern as BoldCommand, applied to FontStyle.Italic. The direction
    /// comes from the focused cell, and the whole FontStyle of each selected cell is recorded for
    /// Undo.
    /// </summary>
    public class ItalicCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly bool m_MakeItalic;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static ItalicCommand Create(Table2D table)
        {
            try
            {
                if ((table != null) && !table.Selection.IsEmpty && (table.Selection.FocusedCell != null))
                {
                    return new ItalicCommand(table);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ItalicCommand(Table2D table)
        {
            this.table = table;

            // Example: a focused cell with Regular style makes m_MakeItalic true, so every
            // selected cell gains Italic, including cells that already had it.
            if ((table.Selection.FocusedCell.CellStyle.FontStyle & FontStyle.Italic) == FontStyle.Italic)
            {
                m_MakeItalic = false;
            }
            else
            {
                m_MakeItalic = true;
            }

            foreach (CellBase cell in table.Selection.Cells)
            {
                // The full FontStyle is kept so that Undo restores every flag, not only Italic.
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontStyle));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        if (m_MakeItalic)
                        {
                            cell.CellStyle.FontStyle |= FontStyle.Italic;
                        }
                        else
                        {
                            // Only the Italic bit is cleared; Bold, Underline and Strikeout are
                            // kept as they are.
                            cell.CellStyle.FontStyle &= ~FontStyle.Italic;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // Restores the recorded FontStyle as a whole.
                        cell.CellStyle.FontStyle = (FontStyle)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region UnderlineCommand

    /// <summary>
    /// Follows the same toggle pattern as BoldCommand, applied to FontStyle.Underline. The focused
    /// cell decides whether underline is added to or removed from all selected cells.
    /// </summary>
    public class UnderlineCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly bool m_MakeUnderline;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static UnderlineCommand Create(Table2D table)
        {
            try
            {
                if ((table != null) && !table.Selection.IsEmpty && (table.Selection.FocusedCell != null))
                {
                    return new UnderlineCommand(table);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private UnderlineCommand(Table2D table)
        {
            this.table = table;

            // A focused cell without Underline makes m_MakeUnderline true, even if other selected
            // cells are already underlined.
            if ((table.Selection.FocusedCell.CellStyle.FontStyle & FontStyle.Underline) == FontStyle.Underline)
            {
                m_MakeUnderline = false;
            }
            else
            {
                m_MakeUnderline = true;
            }

            foreach (CellBase cell in table.Selection.Cells)
            {
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontStyle));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        if (m_MakeUnderline)
                        {
                            // Only the Underline bit is set; the other flags on the cell are
                            // preserved.
                            cell.CellStyle.FontStyle |= FontStyle.Underline;
                        }
                        else
                        {
                            cell.CellStyle.FontStyle &= ~FontStyle.Underline;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // The recorded FontStyle replaces the current one completely.
                        cell.CellStyle.FontStyle = (FontStyle)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region StrikeoutCommand

    /// <summary>
    /// Follows the same toggle pattern as BoldCommand, applied to FontStyle.Strikeout. The
    /// direction is taken from the focused cell, and the full FontStyle of each selected cell is
    /// snapshotted.
    /// </summary>
    public class StrikeoutCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly bool m_MakeStrikeout;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static StrikeoutCommand Create(Table2D table)
        {
            try
            {
                if ((table != null) && !table.Selection.IsEmpty && (table.Selection.FocusedCell != null))
                {
                    return new StrikeoutCommand(table);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private StrikeoutCommand(Table2D table)
        {
            this.table = table;

            // Example: a focused cell with Strikeout|Bold makes m_MakeStrikeout false, so Execute
            // removes Strikeout from every selected cell and leaves Bold.
            if ((table.Selection.FocusedCell.CellStyle.FontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                m_MakeStrikeout = false;
            }
            else
            {
                m_MakeStrikeout = true;
            }

            foreach (CellBase cell in table.Selection.Cells)
            {
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontStyle));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        if (m_MakeStrikeout)
                        {
                            cell.CellStyle.FontStyle |= FontStyle.Strikeout;
                        }
                        else
                        {
                            // Only the Strikeout bit is cleared.
                            cell.CellStyle.FontStyle &= ~FontStyle.Strikeout;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // The recorded FontStyle replaces the current one completely, which also
                        // reverts the other flags.
                        cell.CellStyle.FontStyle = (FontStyle)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region ChangeFontSizeCommand

    /// <summary>
    /// Sets one font size on the cell style of every selected cell and records each previous size
    /// for Undo. Create applies no range check to emSize, so any double value reaches Execute.
    /// </summary>
    public class ChangeFontSizeCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly double m_NewFontSize;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static ChangeFontSizeCommand Create(Table2D table, double emSize)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new ChangeFontSizeCommand(table, emSize);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeFontSizeCommand(Table2D table, double emSize)
        {
            this.table = table;
            m_NewFontSize = emSize;

            foreach (CellBase cell in table.Selection.Cells)
            {
                // The previous FontSize is boxed here, and Undo unboxes it with a double cast.
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontSize));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // Every resolved cell receives the same size, whatever size it had before.
                        cell.CellStyle.FontSize = m_NewFontSize;
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // Undo writes back each cell's own recorded size, so a selection with
                        // mixed sizes returns to its mixed state.
                        cell.CellStyle.FontSize = (double)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region ChangeFontFamilyCommand

    /// <summary>
    /// Sets one font family name on the cell style of every selected cell and records each previous
    /// name as a string. Create does not check fontFamily, so a null or empty name is passed on to
    /// the cell styles unchanged.
    /// </summary>
    public class ChangeFontFamilyCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly string m_NewFontFamily;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static ChangeFontFamilyCommand Create(Table2D table, string fontFamily)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new ChangeFontFamilyCommand(table, fontFamily);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeFontFamilyCommand(Table2D table, string fontFamily)
        {
            this.table = table;
            m_NewFontFamily = fontFamily;
            
            foreach (CellBase cell in table.Selection.Cells)
            {
                // The previous FontFamily is stored as the boxed value, and Undo casts it back
                // with a string cast.
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FontFamily));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // The same family string is assigned to each resolved cell's style.
                        cell.CellStyle.FontFamily = m_NewFontFamily;
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        cell.CellStyle.FontFamily = (string)value.Value;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }


    #endregion

    #region ChangeFontColorCommand

    /// <summary>
    /// Sets one font color on every selected cell through FontColor. Both the new color and the
    /// previous colors are kept as ARGB integers and turned back into Color values with
    /// Color.FromArgb.
    /// </summary>
    public class ChangeColorCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        /// <summary>
        /// ARGB integer; for example, unchecked((int)0xFFFF0000) is opaque red.
        /// </summary>
        private readonly int m_NewColor;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static ChangeColorCommand Create(Table2D table, int argbColor)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new ChangeColorCommand(table, argbColor);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeColorCommand(Table2D table, int argbColor)
        {
            this.table = table;
            m_NewColor = argbColor;

            foreach (CellBase cell in table.Selection.Cells)
            {
                // The value is stored as the integer from ToArgb, so the Color that Undo rebuilds
                // has the same ARGB components but carries no known-color name.
                m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.FontColor.ToArgb()));
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // A Color is built from the ARGB integer for each cell.
                        cell.FontColor = Color.FromArgb(m_NewColor);
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue value in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // The boxed value is unboxed with an int cast, matching the ToArgb integer
                        // that the constructor stored.
                        cell.FontColor = Color.FromArgb((int)value.Value);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region ChangeBackgroundColorCommand

    /// <summary>
    /// Changes the fill color of a named cell style for the whole table rather than for the
    /// selection. The constructor records the style's old fill and which main cells in rows using
    /// that style carry their own non-default fill. Execute creates the style if it is missing,
    /// sets its fill and resets those cells' own fill to the default. Undo writes the old fill back
    /// into the style and reapplies the recorded per-cell colors.
    /// </summary>
    public class ChangeStyleBackColorCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D _m_Table;
        private readonly string m_StyleName;
        /// <summary>
        /// Positions and previous ARGB fills of main cells that had their own non-default fill when
        /// the command was created.
        /// </summary>
        private readonly List<CellValue> m_CellsWithIndividualFillColors = new List<CellValue>();
        /// <summary>
        /// If the named style did not exist yet, this holds the default style's fill, so Undo
        /// writes the default fill into the style that Execute created.
        /// </summary>
        private readonly int m_OldColor;
        private readonly int m_NewColor;

        public static ChangeStyleBackColorCommand Create(Table2D table, string styleName, int argbColor)
        {
            try
            {
                // The selection is not consulted; Create needs only a non-null table and a
                // non-empty style name.
                if (table != null && 
                    !string.IsNullOrEmpty(styleName))
                {
                    return new ChangeStyleBackColorCommand(table, styleName, argbColor);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeStyleBackColorCommand(Table2D table, string styleName, int argbColor)
        {
            _m_Table = table;
            m_StyleName = styleName;
            m_NewColor = argbColor;

            CellStyle style = _m_Table.GetStyle(m_StyleName);
            if (style != null)
            {
                m_OldColor = style.FillColor.ToArgb();
            }
            else
            {
                m_OldColor = CellStyle.DefaultStyle.FillColor.ToArgb();
            }

            // Only rows whose HasCellStyle reports this style name are scanned, and within each
            // such row every column is checked.
            for (int row = 0; row < table.Rows.Count; ++row)
            {
                if (table.Rows[row].HasCellStyle(styleName))
                {
                    for (int col = 0; col < table.Columns.Count; ++col)
                    {
                        if (!table.IsSubCell(row, col)) // Only check main cells!
                        {
                            CellBase cell = table.GetMainCell(row, col);
                            if (IsCellStyleCellWithModifiedFillColor(cell))
                            {
                                // Records the cell's own fill before Execute resets it, so Undo
                                // can put it back.
                                m_CellsWithIndividualFillColors.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FillColor.ToArgb()));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-null cell that has a cell style whose fill differs in ARGB
        /// from the default style's fill. Comparing ToArgb values treats a named color and an
        /// ARGB-built color with the same components as equal, whereas Color equality also compares
        /// how the color was created.
        /// </summary>
        private bool IsCellStyleCellWithModifiedFillColor(CellBase cell)
        {
            if (cell != null && cell.HasCellStyle)
            {
                if (cell.CellStyle.FillColor.ToArgb() != CellStyle.DefaultStyle.FillColor.ToArgb())
                {
                    return true;
                }
            }

            return false;
        }

        public bool Execute()
        {
            try
            {
                CellStyle style = _m_Table.GetStyle(m_StyleName);
                if (style == null)
                {
                    // A style missing at this point is created, so Execute can add a style that
                    // did not exist when the constructor ran.
                    style = _m_Table.CreateStyle(m_StyleName);
                }

                style.FillColor = Color.FromArgb(m_NewColor);

                // Get rid of per-cell-colors
                foreach (CellValue cellValue in m_CellsWithIndividualFillColors)
                {
                    CellBase cell = _m_Table.GetMainCell(cellValue.Row, cellValue.Column);
                    if (cell != null && cell.HasCellStyle)
                    {
                        // Setting the default fill puts these cells back in the state that
                        // IsCellStyleCellWithModifiedFillColor treats as not individually colored.
                        cell.CellStyle.FillColor = CellStyle.DefaultStyle.FillColor;
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                // The style is looked up again by name, so it can be the one that Execute created.
                _m_Table.GetStyle(m_StyleName).FillColor = Color.FromArgb(m_OldColor);

                // Reset per-cell-colors
                foreach (CellValue cellValue in m_CellsWithIndividualFillColors)
                {
                    CellBase cell = _m_Table.GetMainCell(cellValue.Row, cellValue.Column);
                    if (cell != null)
                    {
                        cell.BackgroundColor = Color.FromArgb((int)cellValue.Value);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    /// <summary>
    /// Sets one background color on every selected cell through BackgroundColor. For each cell it
    /// records the cell style's own fill if that fill differs from the default, and otherwise the
    /// default style's fill, so a cell without an individual fill returns to the default fill on
    /// Undo.
    /// </summary>
    public class ChangeBackgroundColorCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D table;
        private readonly int m_NewBackgroundColor;
        private readonly List<CellValue> m_PreviousCellValues = new List<CellValue>();

        public static ChangeBackgroundColorCommand Create(Table2D table, int argbBackgroundColor)
        {
            try
            {
                if (table != null && !table.Selection.IsEmpty)
                {
                    return new ChangeBackgroundColorCommand(table, argbBackgroundColor);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeBackgroundColorCommand(Table2D table, int argbBackgroundColor)
        {
            this.table = table;
            m_NewBackgroundColor = argbBackgroundColor;

            foreach (CellBase cell in table.Selection.Cells)
            {
                if (cell.HasCellStyle)
                {
                    // The colors are compared as ARGB integers. Example: a styled cell whose fill
                    // equals the default records the default's ARGB in the else branch, just as a
                    // cell with no cell style does.
                    if (cell.CellStyle.FillColor.ToArgb() != CellStyle.DefaultStyle.FillColor.ToArgb())
                    { // Cell has individual back color
                        m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.FillColor.ToArgb()));
                    }
                    else
                    {
                        m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, CellStyle.DefaultStyle.FillColor.ToArgb()));
                    }
                }
                else
                { // With the DefaultStyle
                    m_PreviousCellValues.Add(new CellValue(cell.Row, cell.Column, CellStyle.DefaultStyle.FillColor.ToArgb()));
                }
            }
        }

        public bool Execute()
        {
            try
            {
                foreach (CellValue cellValue in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(cellValue.Row, cellValue.Column);
                    if (cell != null)
                    {
                        // Every resolved cell receives the same color, whatever color it recorded.
                        cell.BackgroundColor = Color.FromArgb(m_NewBackgroundColor);
                    }
                }

                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                foreach (CellValue cellValue in m_PreviousCellValues)
                {
                    CellBase cell = table.GetMainCell(cellValue.Row, cellValue.Column);
                    if (cell != null)
                    {
                        // Each cell gets back its own recorded ARGB color through BackgroundColor.
                        cell.BackgroundColor = Color.FromArgb((int)cellValue.Value);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion

    #region ChangeTableBorderColorCommand

    /// <summary>
    /// Applies one border color to the whole table by passing ApplyUniformStyle a UniformCellStyle
    /// in which only BorderColor is set. The constructor snapshots the table style's border color,
    /// named row styles, per-cell styles and explicit cell borders, and Undo writes these layers
    /// back in that order. The selection plays no part.
    /// </summary>
    public class ChangeTableBorderColorCommand : FormulaCommandBase, ICommand
    {
        private readonly Table2D _m_Table;
        /// <summary>
        /// The table-level border color as an ARGB integer.
        /// </summary>
        private readonly int m_PreviousTableColor;
        private readonly int m_NewColor;

        /// <summary>
        /// Keyed by style name, so rows that share one named style produce a single entry, and the
        /// last row scanned supplies its value.
        /// </summary>
        private readonly Dictionary<string, int> m_PreviousRowStyle = new Dictionary<string, int>();
        /// <summary>
        /// Main cells whose own cell style had a border color other than the default.
        /// </summary>
        private readonly List<CellValue> m_PreviousCellStyle = new List<CellValue>();
        /// <summary>
        /// The value of each entry is a CellBorderCollection copy made with CreateCopy, so later
        /// edits to the cell's borders do not change the snapshot.
        /// </summary>
        private readonly List<CellValue> m_PreviousCellBorder = new List<CellValue>();

        public static ChangeTableBorderColorCommand Create(Table2D table, int argbColor)
        {
            try
            {
                // Only a non-null table is required.
                if (table != null)
                {
                    return new ChangeTableBorderColorCommand(table, argbColor);
                }
            }
            catch (Exception)
            { }

            return null;
        }

        private ChangeTableBorderColorCommand(Table2D table, int argbColor)
        {
            _m_Table = table;
            m_NewColor = argbColor;
            m_PreviousTableColor = table.CellStyle.BorderColor.ToArgb();

            foreach (RowColumnBase row in table.Rows)
            {
                // Only rows whose style has a non-empty name are cached, because Undo finds these
                // styles again by name through GetStyle.
                if (row.CellStyle != null &&
                    !string.IsNullOrEmpty(row.CellStyle.Name) &&
                    row.CellStyle.BorderColor != CellStyle.DefaultStyle.BorderColor)
                {
                    // Cache information only if cellstyle does not have DefaultStyle.BorderColor
                    m_PreviousRowStyle[row.CellStyle.Name] = row.CellStyle.BorderColor.ToArgb();
                }
            }

            // Each main cell is checked against two separate conditions, so one cell can add an
            // entry to both lists.
            foreach (CellBase cell in table.AllMainCells)
            {
                if (cell.HasCellStyle  && cell.CellStyle.BorderColor != CellStyle.DefaultStyle.BorderColor)
                {
                    m_PreviousCellStyle.Add(new CellValue(cell.Row, cell.Column, cell.CellStyle.BorderColor.ToArgb()));
                }

                // A cell is snapshotted if it has at least one of the four borders. Undo does not
                // touch cells that had no borders here.
                if (cell.Borders.HasLeftBorder || cell.Borders.HasRightBorder ||
                    cell.Borders.HasTopBorder || cell.Borders.HasBottomBorder)
                {
                    m_PreviousCellBorder.Add(new CellValue(cell.Row, cell.Column, cell.Borders.CreateCopy()));
                }
            }
        }

        public bool Execute()
        {
            try
            {
                // Only BorderColor is assigned on the new UniformCellStyle before it is applied to
                // the table.
                UniformCellStyle newStyle = new UniformCellStyle();
                newStyle.BorderColor = Color.FromArgb(m_NewColor);

                _m_Table.ApplyUniformStyle(newStyle);
                
                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        public void Undo()
        {
            try
            {
                // Layers are restored from the table style outward to cell borders, so the most
                // specific snapshot is written last.
                _m_Table.CellStyle.BorderColor = Color.FromArgb(m_PreviousTableColor);

                foreach (KeyValuePair<string, int> pair in m_PreviousRowStyle)
                {
                    CellStyle style = _m_Table.GetStyle(pair.Key);
                    // Styles that can no longer be found by name are skipped.
                    if (style != null)
                    {
                        style.BorderColor = Color.FromArgb(pair.Value);
                    }
                }

                foreach (CellValue value in m_PreviousCellStyle)
                {
                    CellBase cell = _m_Table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        // Entries exist only for cells that had a cell style when the command was
                        // created.
                        cell.CellStyle.BorderColor = Color.FromArgb((int)value.Value);
                    }
                }

                foreach (CellValue value in m_PreviousCellBorder)
                {
                    CellBase cell = _m_Table.GetMainCell(value.Row, value.Column);
                    if (cell != null)
                    {
                        CellBorderCollection border = value.Value as CellBorderCollection;
                        if (border != null)
                        {
                            // Only sides present in the snapshot are written back; a side the
                            // snapshot lacks keeps its current value.
                            if (border.HasLeftBorder)
                            {
                                // The side is copied again so that the snapshot stays unshared,
                                // and a later Execute and Undo cycle still restores the same
                                // values.
                                cell.Borders.Left = border.Left.CreateCopy();
                            }
                            if (border.HasRightBorder)
                            {
                                cell.Borders.Right = border.Right.CreateCopy();
                            }
                            if (border.HasTopBorder)
                            {
                                cell.Borders.Top = border.Top.CreateCopy();
                            }
                            if (border.HasBottomBorder)
                            {
                                cell.Borders.Bottom = border.Bottom.CreateCopy();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
    }

    #endregion
}
