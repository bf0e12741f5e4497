namespace CompCtrls
{
    // ExceptionDlg (error message with a link to its details file) under the name the product cart dialog uses.
    public class _c28_ : ExceptionDlg
    {
        public _c28_(string title, string message, string file) : base(title, message, file) { }
    }
}
