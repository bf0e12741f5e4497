namespace BrineVio
{
    /// <summary>
    /// Used to display and edit a file path
    /// </summary>
    public class FilePathCell : TextBoxCell
    {
        /// <summary>
        /// Creates a new instance of the FilePathCell class
        /// </summary>
        public FilePathCell(string option, string value, bool indeterminate) : base(option, value, indeterminate)
        {
            // The only difference from TextBoxCell is this default message.
            this.ErrorMessage = "The given path could not be found.";
        }

        public FilePathCell(string option, string value) : this(option, value, false)
        {
        }
    }
}
