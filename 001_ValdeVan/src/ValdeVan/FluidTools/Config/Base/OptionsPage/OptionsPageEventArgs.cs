using ValdeVan.FluidTools.Config.Base.Options;
using System;

namespace ValdeVan.FluidTools.Config.Base.OptionsPage
{
    /// <summary>
    /// Event data for a single option on an options page; the properties are settable only from
    /// derived classes.
    /// </summary>
    public class OptionsPageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the ident to the event source.
        /// </summary>
        public string Ident
        {
            get;
            protected set;
        }
        /// <summary>
        /// Gets the references the event source option.
        /// </summary>
        public IOption Option
        {
            get;
            protected set;
        }
        /// <summary>
        /// Gets the references to the options collection.
        /// </summary>
        public OptionsCollection Options
        {
            get;
            protected set;
        }
        /// <summary>
        /// Gets the reference to the options dialog control which contains the options page.
        /// </summary>
        public OptionsPageControlBase OptionsDialogControl
        {
            get;
            protected set;
        }

        /// <summary>
        /// The options dialog control under the names the pages use.
        /// </summary>
        public OptionsPageControlBase OptionsView { get { return OptionsDialogControl; } }
        public OptionsPageControlBase OptionPage { get { return OptionsDialogControl; } }
        public OptionsPageControlBase Context { get { return OptionsDialogControl; } }
        public OptionsPageControlBase OptionsPageView { get { return OptionsDialogControl; } }
        public OptionsPageControlBase OptionsPageControls { get { return OptionsDialogControl; } }

        public OptionsPageEventArgs(string ident, IOption option, OptionsCollection options, OptionsPageControlBase optionsDialogControl)
        {
            Ident = ident;
            Option = option;
            Options = options;
            OptionsDialogControl = optionsDialogControl;
        }

        public override string ToString()
        {
            return string.Format("Option {0}", Ident);
        }
    }
}
