/*
 * Event argument types for option cells. One names the option that was clicked; the other carries
 * an option's new value, an indeterminate flag and a Valid flag. Valid starts true and is the only
 * member that can be changed after construction.
 */
using System;

namespace BrineVio
{
    public class OptionClickedEventArgs : EventArgs
    {
        string _option;

        #region Properties

        public string Option {
            get { return _option; }
        }

        #endregion

        public OptionClickedEventArgs(string option)
        {
            _option = option;
        }

        public override string ToString()
        {
            return "Option: " + Option + " clicked.";
        }
    }

    public class FSOptionEventArgs : EventArgs
    {
        public string Option { get; }
        public string Value { get; }
        public bool Indeterminate { get; }
        public bool Valid { get; set; } = true;

        public FSOptionEventArgs(string option, string value)
        {
            Value = value;
            Option = option;
        }

        /// <summary>
        /// Indeterminate is set only through this overload; the two-argument constructor leaves it
        /// false.
        /// </summary>
        public FSOptionEventArgs(string option, string value, bool indeterminate)
        {
            Value = value;
            Option = option;
            Indeterminate = indeterminate;
        }

        public override string ToString()
        {
            return "Option: " + Option + "; New Value= " + Value;
        }
    }
}
