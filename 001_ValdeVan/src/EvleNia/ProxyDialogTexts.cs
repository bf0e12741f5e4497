using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace EvleNia {
    /// <summary>
    /// texts if different from the default texts defined after the dialog has been defined
    /// </summary>
    public class ProxyDialogTexts {

        /// <summary>
        /// dialog title
        /// </summary>
        public String DialogTitle { get; set; }

        /// <summary>
        /// message to user
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// label for user name
        /// </summary>
        public String LabelUserName { get; set; }

        /// <summary>
        /// label for password
        /// </summary>
        public String LabelPassword { get; set; }

        /// <summary>
        /// label for remember info
        /// </summary>
        public String RememberCredentials { get; set; }

        /// <summary>
        /// OK button text
        /// </summary>
        public String ButtonOK { get; set; }

        /// <summary>
        /// Cancel button text
        /// </summary>
        public String ButtonCancel { get; set; }

        /// <summary>
        /// Builds the override map for the dialog: only properties that are neither null nor empty
        /// get an entry, so a blank property leaves the dialog's default text in place. The keys
        /// start with "~" and must match the dialog's text identifiers exactly; a new property
        /// needs its key added here or it is never applied.
        /// </summary>
        internal Dictionary<String, String> GetDictionary() {
            Dictionary<String, String> dict = new Dictionary<String, String>();

            if (!String.IsNullOrEmpty(DialogTitle))
                dict["~ProxyCredentials"] = DialogTitle;
            if (!String.IsNullOrEmpty(Message)) dict["~MessagePleaseEnterYourProxyCredentials"] = Message;
            if (!String.IsNullOrEmpty(LabelUserName)) dict["~UserName"] = LabelUserName;
            if (!String.IsNullOrEmpty(LabelPassword)) dict["~Password"] = LabelPassword;
            if (!String.IsNullOrEmpty(RememberCredentials)) dict["~RememberCredentials"] = RememberCredentials;
            if (!String.IsNullOrEmpty(ButtonOK)) dict["~ButtonOK"] = ButtonOK;
            if (!String.IsNullOrEmpty(ButtonCancel)) dict["~ButtonCancel"] = ButtonCancel;
            // An object with no properties set returns an empty dictionary, never null.
            return dict;
        }
    }
}
