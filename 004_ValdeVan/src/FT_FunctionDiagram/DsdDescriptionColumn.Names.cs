namespace FT_FunctionDiagram
{
    // The names under which the diagram, the rows and the texts call the description column of a row (DsdDescriptionColumn).
    partial class DsdDescriptionColumn
    {
        public _c324_ _f568b_(int pos) => GetTextBox(pos);
        public _c324_ GetBox(int pos) => GetTextBox(pos);
        public int _f55cf_() => GetNumberOfTextBoxes();
        public void _f55d0_(int n) => SetNumberOfTextBoxes(n);
    }
}
