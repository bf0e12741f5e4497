namespace PartsListCtrl
{
    // The names under which part 004's drawing window and parts-list commands use members of the
    // parts list control.
    public partial class PartsListControl
    {
        public bool _f4ddb_(string file_name, bool header, bool quotation, char seperator, bool only_selected, System.Text.Encoding encoding)
        {
            return ExportToDisk(file_name, header, quotation, seperator, only_selected, encoding);
        }

        /// <summary>Brings the rows' selection in line with the drawings' selection (the drawing window calls it when its views refresh).</summary>
        public void _ff62_() { ResetAllHighlighting(); }

        /// <summary>True while a cell of the list is being edited (its editor has the focus), as Setup checks.</summary>
        public bool IsEditingText
        {
            get { return dataGridView1 != null && dataGridView1.EditingControl != null && dataGridView1.EditingControl.Focused; }
        }
    }
}
