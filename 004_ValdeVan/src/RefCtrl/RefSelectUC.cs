/*
 * Edits a reference format string made of up to six bracketed segments, each shown as a row
 * holding a prefix box, a placeholder combo box and a suffix box. SetFormat parses a string such
 * as "[p.%PG%][/%PN%]" into the rows, and GetFormat rebuilds the string from them. Text or
 * selection changes in rows one to four re-render a read-only preview through
 * FTCircuit.FormatReferenceText, using sample context fields that SetContext can override.
 * InitializeComponent must run before the combo boxes are filled, because it creates them.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalriVia;

namespace RefCtrl
{
    public partial class RefSelectUC : UserControl
    {
        public RefSelectUC()
        {
            InitializeComponent();
            // The same item instances are shared by all six combo boxes. Index 0 is the blank
            // entry that SetFormat resets every row to.
            FormatItem[] items = new FormatItem[]
            {
                new FormatItem("", ""),
                new FormatItem("~TitleIdentification", "%ID%"),
                new FormatItem("~TitlePage", "%PG%"),
                new FormatItem("~PageNumber", "%PN%"),
                new FormatItem("~TitlePageColumn", "%CL%"),
                new FormatItem("~TitlePageRow", "%RW%"),
                new FormatItem("~LabelTargetObject", "%TO%"),
                new FormatItem("~LabelTargetConnector", "%TC%")
            };
            cb1.Items.AddRange(items);
            cb2.Items.AddRange(items);
            cb3.Items.AddRange(items);
            cb4.Items.AddRange(items);
            cb5.Items.AddRange(items);
            cb6.Items.AddRange(items);
            // The reset button stays hidden until a caller sets ShowResetButton to true.
            buttonReset.Visible = false;
        }

        /// <summary>
        /// A null argument keeps the current sample value. Function, equipment part and format ID
        /// always keep their field defaults.
        /// </summary>
        public void SetContext(string code, string powerSystem, string generation, string section)
        {
            if (code != null)
            {
                strCode = code;
            }
            if (powerSystem != null)
            {
                strPowerSystem = powerSystem;
            }
            if (generation != null)
            {
                strGeneration = generation;
            }
            if (section != null)
            {
                strSection = section;
            }
            UpdateExample();
        }

        /// <summary>
        /// This is a linear search by placeholder. A null result clears the combo's selection in
        /// SetRow.
        /// </summary>
        private FormatItem GetFormatItem(ComboBox comboBox, string var)
        {
            foreach (FormatItem item in comboBox.Items)
            {
                if (item.var == var)
                {
                    return item;
                }
            }
            return null;
        }

        private void SetRow(TextBox pre, ComboBox comboBox, TextBox post, Match match)
        {
            // If the segment did not match match_str, every group value is empty: the row gets
            // empty texts and, through the var "" lookup, the blank entry.
            pre.Text = match.Groups["pre"].Value;
            comboBox.SelectedItem = GetFormatItem(comboBox, match.Groups["id"].Value);
            post.Text = match.Groups["post"].Value;
        }

        /// <summary>
        /// The control parameters shadow the fields of the same names, so this overload fills
        /// whichever controls it is handed.
        /// </summary>
        private void SetFormat(string format_designation, bool suppressInherited,
            TextBox pre1, ComboBox cb1, TextBox post1,
            TextBox pre2, ComboBox cb2, TextBox post2,
            TextBox pre3, ComboBox cb3, TextBox post3,
            TextBox pre4, ComboBox cb4, TextBox post4,
            TextBox pre5, ComboBox cb5, TextBox post5,
            TextBox pre6, ComboBox cb6, TextBox post6)
        {
            if (format_designation != null)
            {
                // Rows are cleared first so that rows without a matching segment end up empty.
                // Each assignment fires the change handlers, so the preview is recomputed along
                // the way.
                pre1.Text = pre2.Text = pre3.Text = pre4.Text = pre5.Text = pre6.Text = "";
                post1.Text = post2.Text = post3.Text = post4.Text = post5.Text = post6.Text = "";
                cb1.SelectedIndex = cb2.SelectedIndex = cb3.SelectedIndex = cb4.SelectedIndex = cb5.SelectedIndex = cb6.SelectedIndex = 0;

                int count = 0;
                // Each bracketed segment without nested brackets becomes one row, in order;
                // segments beyond the sixth are ignored. For "[p.%PG%][/%PN%]", row 1 gets "p."
                // and %PG%, and row 2 gets "/" and %PN%.
                foreach (Match part in Regex.Matches(format_designation, @"\[[^\[\]]*?\]"))
                {
                    Match match = Regex.Match(part.Value, match_str);
                    count++;
                    if (count == 1)
                    {
                        SetRow(pre1, cb1, post1, match);
                    }
                    else if (count == 2)
                    {
                        SetRow(pre2, cb2, post2, match);
                    }
                    else if (count == 3)
                    {
                        SetRow(pre3, cb3, post3, match);
                    }
                    else if (count == 4)
                    {
                        SetRow(pre4, cb4, post4, match);
                    }
                    else if (count == 5)
                    {
                        SetRow(pre5, cb5, post5, match);
                    }
                    else if (count == 6)
                    {
                        SetRow(pre6, cb6, post6, match);
                    }
                }
            }
            // The check box is set even when the format is null. It is hidden unless the
            // DetailedDesignation option is present.
            checkBox1.Checked = suppressInherited;
            if (!SharedResources.HasOption(SharedResources.Options.DetailedDesignation))
            {
                checkBox1.Visible = false;
            }
        }

        public void SetFormat(string formatDesignation, bool suppressInherited)
        {
            // A null format leaves both the rows and the check box untouched.
            if (formatDesignation != null)
            {
                SetFormat(formatDesignation, suppressInherited,
                    pre1, cb1, post1,
                    pre2, cb2, post2,
                    pre3, cb3, post3,
                    pre4, cb4, post4,
                    pre5, cb5, post5,
                    pre6, cb6, post6);
            }
        }

        /// <summary>
        /// Turns [ and ] into ( and ) so that user text cannot create extra segment boundaries when
        /// the string is parsed again; "a[b]" becomes "a(b)". Any exception yields an empty string.
        /// </summary>
        private static string EscapeBrackets(TextBox textBox)
        {
            try
            {
                return textBox.Text.Replace('[', '(').Replace(']', ')');
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Concatenates one "[pre var post]" segment per row, in row order, for each combo whose
        /// text is non-empty. A row with "p.", %PG% and an empty suffix gives "[p.%PG%]".
        /// </summary>
        public string GetFormat()
        {
            string format = "";
            if (cb1.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre1) + ((FormatItem)cb1.SelectedItem).var + EscapeBrackets(post1) + "]";
            }
            if (cb2.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre2) + ((FormatItem)cb2.SelectedItem).var + EscapeBrackets(post2) + "]";
            }
            if (cb3.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre3) + ((FormatItem)cb3.SelectedItem).var + EscapeBrackets(post3) + "]";
            }
            if (cb4.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre4) + ((FormatItem)cb4.SelectedItem).var + EscapeBrackets(post4) + "]";
            }
            if (cb5.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre5) + ((FormatItem)cb5.SelectedItem).var + EscapeBrackets(post5) + "]";
            }
            if (cb6.Text.Length > 0)
            {
                format = format + "[" + EscapeBrackets(pre6) + ((FormatItem)cb6.SelectedItem).var + EscapeBrackets(post6) + "]";
            }
            return format;
        }

        public bool GetSuppressInherited()
        {
            return checkBox1.Checked;
        }

        private void UpdateExample()
        {
            string format = GetFormat();
            // The preview renders the current format with the sample context fields.
            textBoxExample.Text = FTCircuit.FormatReferenceText(format, false, strCode, strPowerSystem, strFunction, strGeneration, strSection, strEquipmentPart, strFormatID);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // The reset goes through the public SetFormat, so a null default designation would
            // leave the rows unchanged.
            ResetFormat(FTConst.DefaultFormatDesignation, FTConst.DefaultSuppressInherited);
        }

        private void ResetFormat(string formatDesignation, bool suppressInherited)
        {
            SetFormat(formatDesignation, suppressInherited);
        }

        private void rdb_comboBoxRD_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateExample();
        }

        private void rdb_textBoxRDPre_TextChanged(object sender, EventArgs e)
        {
            UpdateExample();
        }

        private void textBoxExample_TextChanged(object sender, EventArgs e)
        {
        }

        private void label4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A combo box entry. The display text is translated once, at construction, and ToString
        /// supplies it to the combo box. The var field is the placeholder written into the format
        /// string.
        /// </summary>
        private class FormatItem
        {
            public string text;
            public string var;

            public FormatItem(string t, string v)
            {
                text = SharedResources.TransProg(t);
                var = v;
            }

            public override string ToString()
            {
                return text;
            }
        }
    }
}
