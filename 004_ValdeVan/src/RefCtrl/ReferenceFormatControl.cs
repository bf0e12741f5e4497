/*
 * Provides a WinForms user control for editing a reference format string made of up to six
 * bracketed segments, each shown as a row with prefix text, a token chosen from a dropdown and
 * suffix text. SetFormat parses a string into the rows and GetFormat rebuilds the string from
 * them. When a control wired to the change handlers is edited, UpdateExample runs the current
 * format through FTCircuit.FormatReferenceText with sample values to show a preview.
 * SetExampleValues can replace some of those sample values.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace RefCtrl
{
    public partial class ReferenceFormatControl : UserControl {
        /// <summary>
        /// Sample values used only for the preview. SetExampleValues can replace four of them, but
        /// titlePageRow, labelTargetObject and labelTargetConnector keep these defaults.
        /// </summary>
        private string titlePage = "K2";
        private string titlePageColumn = "P1";
        private string titlePageRow = "6";
        private string pageNumber = "3";
        private string signalDesignation = "C";
        private string labelTargetObject = "K4";
        private string labelTargetConnector = "5";

        /// <summary>
        /// Matches one segment: an optional prefix, a token of exactly two characters between
        /// percent signs, and an optional suffix, none containing brackets. Because pre is lazy,
        /// "[a%ID%b%PN%c]" gives pre "a", id "%ID%" and post "b%PN%c".
        /// </summary>
        internal const string match_str = @"\[(?<pre>[^\[\]]*?)(?<id>%..%)(?<post>[^\[\]]*?)\]";

        public ReferenceFormatControl() {
            InitializeComponent();
            // All six combo boxes share this one array of items. The empty first entry means "no
            // segment": SetFormat selects it to clear a row, and its empty text makes GetFormat
            // skip that row.
            ReferenceFormatControl.FormatItem[] formatItems = new ReferenceFormatControl.FormatItem[] {
                new ReferenceFormatControl.FormatItem("", ""),
                new ReferenceFormatControl.FormatItem("~TitleIdentification", "%ID%"),
                new ReferenceFormatControl.FormatItem("~TitlePage", "%PG%"),
                new ReferenceFormatControl.FormatItem("~PageNumber", "%PN%"),
                new ReferenceFormatControl.FormatItem("~TitlePageColumn", "%CL%"),
                new ReferenceFormatControl.FormatItem("~TitlePageRow", "%RW%"),
                new ReferenceFormatControl.FormatItem("~LabelTargetObject", "%TO%"),
                new ReferenceFormatControl.FormatItem("~LabelTargetConnector", "%TC%") };
            comboBoxVariable1.Items.AddRange(formatItems);
            comboBoxVariable2.Items.AddRange(formatItems);
            comboBoxVariable3.Items.AddRange(formatItems);
            comboBoxVariable4.Items.AddRange(formatItems);
            comboBoxVariable5.Items.AddRange(formatItems);
            comboBoxVariable6.Items.AddRange(formatItems);
            buttonReset.Visible = false;
        }

        /// <summary>
        /// A null argument keeps the current sample value. The preview is rebuilt straight away.
        /// </summary>
        public void SetExampleValues(string titlePage, string titlePageColumn, string pageNumber, string signalDesignation) {
            if (titlePage != null) { this.titlePage = titlePage; }
            if (titlePageColumn != null) { this.titlePageColumn = titlePageColumn; }
            if (pageNumber != null) { this.pageNumber = pageNumber; }
            if (signalDesignation != null) { this.signalDesignation = signalDesignation; }
            UpdateExample();
        }

        /// <summary>
        /// Pairs a translated display label with the token written into the format. ToString
        /// supplies the text the combo box shows.
        /// </summary>
        class FormatItem {
            public readonly string text;
            public readonly string var;
            public FormatItem(string t, string v) {
                this.text = SharedResources.TransProg(t);
                this.var = v;
            }
            public override string ToString() { return this.text; }
        }

        /// <summary>
        /// Linear search by token. An unknown token returns null, so assigning it to SelectedItem
        /// leaves the combo with no selection and empty text.
        /// </summary>
        ReferenceFormatControl.FormatItem GetFormatItem(ComboBox comboBox, string var) {
            foreach (ReferenceFormatControl.FormatItem item in comboBox.Items) {
                if (item.var == var) { return item; }
            }
            return null;
        }

        /// <summary>
        /// If the segment had no %..% token, the match fails and every group value is empty. The
        /// row then gets empty prefix and suffix and the empty first item, since GetFormatItem("")
        /// finds it.
        /// </summary>
        void SetSegment(TextBox pre, ComboBox comboBox, TextBox post, Match match) {
            pre.Text = match.Groups["pre"].Value;
            comboBox.SelectedItem = GetFormatItem(comboBox, match.Groups["id"].Value);
            post.Text = match.Groups["post"].Value;
        }

        void SetFormat(string format_designation, bool suppressInherited, TextBox pre1, ComboBox cb1,
            TextBox post1, TextBox pre2, ComboBox cb2, TextBox post2, TextBox pre3, ComboBox cb3,
            TextBox post3, TextBox pre4, ComboBox cb4, TextBox post4,
            TextBox pre5, ComboBox cb5, TextBox post5,
            TextBox pre6, ComboBox cb6, TextBox post6) {
            // Every row is cleared first, so rows the new string does not reach end up empty
            // instead of keeping old content.
            if (format_designation != null) {
                pre1.Text = pre2.Text = pre3.Text = pre4.Text = pre5.Text = pre6.Text = "";
                post1.Text = post2.Text = post3.Text = post4.Text = post5.Text = post6.Text = "";
                cb1.SelectedIndex = cb2.SelectedIndex = cb3.SelectedIndex = cb4.SelectedIndex = cb5.SelectedIndex = cb6.SelectedIndex = 0;

                int cnt = 0;
                // Finds each bracket pair with no nested brackets. Text outside brackets is
                // dropped, and segments after the sixth are ignored. For example, "[%PG%][-%CL%]"
                // fills row 1 with token %PG% and row 2 with prefix "-" and token %CL%.
                foreach (Match mm in Regex.Matches(format_designation, @"\[[^\[\]]*?\]")) {
                    Match mc = Regex.Match(mm.Value, match_str);
                    ++cnt;
                    if (1 == cnt) { SetSegment(pre1, cb1, post1, mc); }
                    else if (2 == cnt) { SetSegment(pre2, cb2, post2, mc); }
                    else if (3 == cnt) { SetSegment(pre3, cb3, post3, mc); }
                    else if (4 == cnt) { SetSegment(pre4, cb4, post4, mc); }
                    else if (5 == cnt) { SetSegment(pre5, cb5, post5, mc); }
                    else if (6 == cnt) { SetSegment(pre6, cb6, post6, mc); }
                }
            }
            // The checkbox state is set even when the feature is unavailable; it is only hidden.
            this.checkBoxSuppressInherited.Checked = suppressInherited;
            if (!SharedResources.FeatureAvailable(SharedResources.ExtendedFeature.DetailedDesignation)) {
                this.checkBoxSuppressInherited.Visible = false;
            }
        }

        public void SetFormat(string formatDesignation, bool suppressInherited) {
            if (formatDesignation != null) {
                SetFormat(formatDesignation, suppressInherited, 
                    textBoxPrefix1, comboBoxVariable1, textBoxSuffix1,
                    textBoxPrefix2, comboBoxVariable2, textBoxSuffix2,
                    textBoxPrefix3, comboBoxVariable3, textBoxSuffix3,
                    textBoxPrefix4, comboBoxVariable4, textBoxSuffix4,
                    textBoxPrefix5, comboBoxVariable5, textBoxSuffix5,
                    textBoxPrefix6, comboBoxVariable6, textBoxSuffix6);
            }
        }

        /// <summary>
        /// Brackets typed by the user become parentheses, so the output stays parseable by the
        /// bracket regex in SetFormat.
        /// </summary>
        static string GetSegmentText(TextBox textBox) {
            try { return textBox.Text.Replace('[', '(').Replace(']', ')'); } 
            catch { /* do nothing */ }
            return "";
        }

        /// <summary>
        /// Rows are appended in order, and only rows whose combo shows text are included. For
        /// example, prefix "/" with %PN% in row 1 and all other rows empty gives "[/%PN%]".
        /// </summary>
        public string GetFormat() {
            string r = "";
            if (comboBoxVariable1.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix1) + ((ReferenceFormatControl.FormatItem)comboBoxVariable1.SelectedItem).var + GetSegmentText(textBoxSuffix1) + "]"; 
            }
            if (comboBoxVariable2.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix2) + ((ReferenceFormatControl.FormatItem)comboBoxVariable2.SelectedItem).var + GetSegmentText(textBoxSuffix2) + "]";
            }
            if (comboBoxVariable3.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix3) + ((ReferenceFormatControl.FormatItem)comboBoxVariable3.SelectedItem).var + GetSegmentText(textBoxSuffix3) + "]"; 
            }
            if (comboBoxVariable4.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix4) + ((ReferenceFormatControl.FormatItem)comboBoxVariable4.SelectedItem).var + GetSegmentText(textBoxSuffix4) + "]"; 
            }
            if (comboBoxVariable5.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix5) + ((ReferenceFormatControl.FormatItem)comboBoxVariable5.SelectedItem).var + GetSegmentText(textBoxSuffix5) + "]";
            }
            if (comboBoxVariable6.Text.Length > 0) {
                r += "[" + GetSegmentText(textBoxPrefix6) + ((ReferenceFormatControl.FormatItem)comboBoxVariable6.SelectedItem).var + GetSegmentText(textBoxSuffix6) + "]";
            }
            return r;
        }

        public bool GetSuppressInherited() {
            return this.checkBoxSuppressInherited.Checked;
        }

        /// <summary>
        /// Called on every change to a wired row. Text and selection assignments inside SetFormat
        /// fire these handlers too, so loading a format rebuilds the preview several times.
        /// </summary>
        void UpdateExample() {
            string format = this.GetFormat();
            this.textBoxExample.Text = FTCircuit.FormatReferenceText(format, false, this.titlePage, this.titlePageColumn, this.titlePageRow, this.pageNumber, this.signalDesignation, this.labelTargetObject, this.labelTargetConnector);
        }

        void buttonReset_Click(object sender, EventArgs e) {
            // Reset applies the defaults from FTConst through the same path as an external
            // SetFormat call.
            this.ApplyFormat(FTConst.DefaultReferenceFormat, FTConst.DefaultSuppressInheritedData);
        }

        void ApplyFormat(string formatDesignation, bool suppressInherited) {
            this.SetFormat(formatDesignation, suppressInherited);
        }

        void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
            this.UpdateExample();
        }

        void textBox_TextChanged(object sender, EventArgs e) {
            this.UpdateExample();
        }

        void textBoxExample_TextChanged(object sender, EventArgs e) {
        }

        void labelExample_Click(object sender, EventArgs e) {
        }
    }
}
