/*
 * Edits three designation formats (fluidics, electric and user-defined) and shows a live sample of
 * the selected one. Each format is a string of up to four bracketed segments of the form
 * "[pre%XX%post]". SetFormat parses each incoming string into four rows per tab, where a row is a
 * prefix box, a token combo and a suffix box. The Get*Format methods rebuild the string from those
 * rows through BuildFormat. Every box, every combo and the tab switch route to UpdateExample,
 * which rebuilds the selected tab's format and fills it with sample values. When SetFormat is
 * asked to hide a uniform format, the fluidics and electric tabs are removed, and their getters
 * then read the user-defined tab.
 */
namespace DsgnCtrl
{
    using GalriVia;
    using static GalriVia.FTComponent;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// The three tab pages share one layout, so the per-tab methods differ only in which twelve
    /// controls they pass to ParseFormat, ClearRow or BuildFormat.
    /// </summary>
    public class DesignationFormatCtrl : UserControl
    {
        /// <summary>
        /// Set by SetFormat when the format is common to all kinds; this class never clears it.
        /// </summary>
        private bool commonFormatOnly;
        /// <summary>
        /// Matches one segment inside a single pair of square brackets. It captures lazy "pre" text
        /// without brackets, then "id" as a percent sign, any two characters and a percent sign,
        /// then "post" text. ParseFormat uses an identical inline pattern.
        /// </summary>
        internal const string match_str = @"\[(?<pre>[^\[\]]*?)(?<id>%..%)(?<post>[^\[\]]*?)\]";
        private IContainer components;
        private TabControl tabControlFormats;
        private TabPage tabPageFluidics;
        private TabPage tabPageElectric;
        private TextBox textBoxElectricPost4;
        private TextBox textBoxElectricPre4;
        private ComboBox comboBoxElectric4;
        private TextBox textBoxElectricPost3;
        private TextBox textBoxElectricPre3;
        private ComboBox comboBoxElectric3;
        private TextBox textBoxElectricPost2;
        private TextBox textBoxElectricPre2;
        private ComboBox comboBoxElectric2;
        private TextBox textBoxElectricPost1;
        private TextBox textBoxElectricPre1;
        private ComboBox comboBoxElectric1;
        private TabPage tabPageUserDefined;
        private Button buttonReset;
        private TextBox textBoxExample;
        private TextBox textBoxFluidicsPost4;
        private TextBox textBoxFluidicsPre4;
        private ComboBox comboBoxFluidics4;
        private TextBox textBoxFluidicsPost3;
        private TextBox textBoxFluidicsPre3;
        private ComboBox comboBoxFluidics3;
        private TextBox textBoxFluidicsPost2;
        private TextBox textBoxFluidicsPre2;
        private ComboBox comboBoxFluidics2;
        private TextBox textBoxFluidicsPost1;
        private TextBox textBoxFluidicsPre1;
        private ComboBox comboBoxFluidics1;
        private TextBox textBoxUserDefinedPost4;
        private TextBox textBoxUserDefinedPre4;
        private ComboBox comboBoxUserDefined4;
        private TextBox textBoxUserDefinedPost3;
        private TextBox textBoxUserDefinedPre3;
        private ComboBox comboBoxUserDefined3;
        private TextBox textBoxUserDefinedPost2;
        private TextBox textBoxUserDefinedPre2;
        private ComboBox comboBoxUserDefined2;
        private TextBox textBoxUserDefinedPost1;
        private TextBox textBoxUserDefinedPre1;
        private ComboBox comboBoxUserDefined1;
        private CheckBox checkBoxFluidicsAutomatic;
        private CheckBox checkBoxElectricAutomatic;
        private CheckBox checkBoxUserDefinedAutomatic;
        private Label label1;
        private CheckBox checkBoxFreeInputAutomatic;
        private CheckBox checkBoxNumberBeforeComponent;

        /// <summary>
        /// Write-only. The constructor starts the button hidden, so a host must set this to true to
        /// offer a reset.
        /// </summary>
        public bool ShowResetButton
        {
            set
            {
                this.buttonReset.Visible = value;
            }
        }

        /// <summary>
        /// Sample values for the example box. SetExampleValues may replace all of them except exampleNumber
        /// and exampleSuffix.
        /// </summary>
        private string exampleInstallation = "1";
        private string exampleLocation = "2";
        private string exampleComponent = "K3";
        private string exampleNumber = "6";
        private string exampleCircuit = "2";
        private string exampleConnector = "4";
        private string exampleSuffix = "7\tA";

        /// <summary>
        /// The same six FormatItem instances fill all twelve combos, so the entry with the empty
        /// token sits at index 0 in every combo. ParseFormat and ClearRow select index 0 to mean an
        /// empty row.
        /// </summary>
        public DesignationFormatCtrl()
        {
            this.InitializeComponent();
            FormatItem[] items = new FormatItem[] { new FormatItem("", ""), new FormatItem("~TitleInstallation", "%IN%"), new FormatItem("~TitleLocation", "%LC%"), new FormatItem("~TitleComponent", "%CM%"), new FormatItem("~TitleCircuit", "%CT%"), new FormatItem("~TitleConnector", "%CN%") };
            this.comboBoxFluidics1.Items.AddRange(items);
            this.comboBoxFluidics2.Items.AddRange(items);
            this.comboBoxFluidics3.Items.AddRange(items);
            this.comboBoxFluidics4.Items.AddRange(items);
            this.comboBoxElectric1.Items.AddRange(items);
            this.comboBoxElectric2.Items.AddRange(items);
            this.comboBoxElectric3.Items.AddRange(items);
            this.comboBoxElectric4.Items.AddRange(items);
            this.comboBoxUserDefined1.Items.AddRange(items);
            this.comboBoxUserDefined2.Items.AddRange(items);
            this.comboBoxUserDefined3.Items.AddRange(items);
            this.comboBoxUserDefined4.Items.AddRange(items);
            this.buttonReset.Visible = false;
        }

        /// <summary>
        /// A null argument keeps the current sample value, while an empty string replaces it. The
        /// example box is refreshed at once.
        /// </summary>
        public void SetExampleValues(string installation, string location, string component, string circuit, string cn_id)
        {
            if (installation != null)
            {
                this.exampleInstallation = installation;
            }
            if (location != null)
            {
                this.exampleLocation = location;
            }
            if (component != null)
            {
                this.exampleComponent = component;
            }
            if (circuit != null)
            {
                this.exampleCircuit = circuit;
            }
            if (cn_id != null)
            {
                this.exampleConnector = cn_id;
            }
            this.UpdateExample();
        }

        /// <summary>
        /// Scans the items in order and returns the first whose token equals var by ordinal string
        /// equality, or null if none does. An empty var matches the index-0 entry.
        /// </summary>
        private FormatItem GetFormatItem(ComboBox comboBox, string @var)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                FormatItem item = (FormatItem) comboBox.Items[i];
                if (item._var == @var)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// If the segment has no %..% token, such as "[abc]", the match failed and every group
        /// value is empty. Both boxes are then cleared and the index-0 entry is selected.
        /// </summary>
        private void ApplyMatch(TextBox pre, ComboBox comboBox, TextBox post, System.Text.RegularExpressions.Match match)
        {
            pre.Text = match.Groups["pre"].Value;
            // A token that no item carries yields null, which leaves the combo with no selection,
            // so BuildFormat leaves the row out.
            comboBox.SelectedItem = this.GetFormatItem(comboBox, match.Groups["id"].Value);
            post.Text = match.Groups["post"].Value;
        }

        /// <summary>
        /// Resets all four rows, then copies the bracketed segments into rows one to four in order.
        /// Text outside brackets and any fifth or later segment are dropped. Example:
        /// "[%LC%-][%CM%]" gives row 1 pre "", location token, post "-", row 2 the component token,
        /// and rows 3 and 4 stay at index 0.
        /// </summary>
        private void ParseFormat(string format_designation, TextBox pre1, ComboBox cb1, TextBox post1, TextBox pre2, ComboBox cb2, TextBox post2, TextBox pre3, ComboBox cb3, TextBox post3, TextBox pre4, ComboBox cb4, TextBox post4)
        {
            if (format_designation != null)
            {
                pre1.Text = pre2.Text = pre3.Text = pre4.Text = "";
                post1.Text = post2.Text = post3.Text = post4.Text = "";
                // These assignments fire the change handlers, so the example box may be recomputed
                // several times during one parse.
                cb1.SelectedIndex = cb2.SelectedIndex = cb3.SelectedIndex = cb4.SelectedIndex = 0;
                int count = 0;
                // Segments cannot nest. "[a][b]" gives two segments, while "[a[b]" gives only
                // "[b]", because the first bracket never reaches a closing one without crossing
                // another opening bracket.
                foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(format_designation, @"\[[^\[\]]*?\]"))
                {
                    System.Text.RegularExpressions.Match partMatch = System.Text.RegularExpressions.Regex.Match(match.Value, @"\[(?<pre>[^\[\]]*?)(?<id>%..%)(?<post>[^\[\]]*?)\]");
                    count++;
                    if (count == 1)
                    {
                        this.ApplyMatch(pre1, cb1, post1, partMatch);
                    }
                    else if (count == 2)
                    {
                        this.ApplyMatch(pre2, cb2, post2, partMatch);
                    }
                    else if (count == 3)
                    {
                        this.ApplyMatch(pre3, cb3, post3, partMatch);
                    }
                    else if (count == 4)
                    {
                        this.ApplyMatch(pre4, cb4, post4, partMatch);
                    }
                }
            }
        }

        /// <summary>
        /// A null format leaves the fluidics rows as they are, and the same holds for the electric
        /// and user-defined setters below.
        /// </summary>
        private void SetFluidicFormat(string fluidicFormat)
        {
            if (fluidicFormat != null)
            {
                this.ParseFormat(fluidicFormat, this.textBoxFluidicsPre1, this.comboBoxFluidics1, this.textBoxFluidicsPost1, this.textBoxFluidicsPre2, this.comboBoxFluidics2, this.textBoxFluidicsPost2, this.textBoxFluidicsPre3, this.comboBoxFluidics3, this.textBoxFluidicsPost3, this.textBoxFluidicsPre4, this.comboBoxFluidics4, this.textBoxFluidicsPost4);
            }
        }

        private void SetElectricFormat(string electricFormat)
        {
            if (electricFormat != null)
            {
                this.ParseFormat(electricFormat, this.textBoxElectricPre1, this.comboBoxElectric1, this.textBoxElectricPost1, this.textBoxElectricPre2, this.comboBoxElectric2, this.textBoxElectricPost2, this.textBoxElectricPre3, this.comboBoxElectric3, this.textBoxElectricPost3, this.textBoxElectricPre4, this.comboBoxElectric4, this.textBoxElectricPost4);
            }
        }

        private void SetUserDefinedFormat(string format_designation_user_defined)
        {
            if (format_designation_user_defined != null)
            {
                this.ParseFormat(format_designation_user_defined, this.textBoxUserDefinedPre1, this.comboBoxUserDefined1, this.textBoxUserDefinedPost1, this.textBoxUserDefinedPre2, this.comboBoxUserDefined2, this.textBoxUserDefinedPost2, this.textBoxUserDefinedPre3, this.comboBoxUserDefined3, this.textBoxUserDefinedPost3, this.textBoxUserDefinedPre4, this.comboBoxUserDefined4, this.textBoxUserDefinedPost4);
            }
        }

        /// <summary>
        /// Fills all three tabs and the five check boxes from format, and a null format changes
        /// nothing. A null member string, such as a null electric format, leaves only that tab
        /// untouched. The tabs are removed only when hide_if_common is set and format reports
        /// IsUniform, and nothing here adds them back.
        /// </summary>
        public void SetFormat(DesignationFormat format, bool hide_if_common)
        {
            if (format != null)
            {
                this.SetFluidicFormat(format.fluidic);
                this.SetElectricFormat(format.electric);
                this.SetUserDefinedFormat(format.general);
                this.checkBoxFluidicsAutomatic.Checked = format._f404_;
                this.checkBoxElectricAutomatic.Checked = format._f405_;
                this.checkBoxUserDefinedAutomatic.Checked = format._f1b45_;
                this.checkBoxFreeInputAutomatic.Checked = format._f1b46_;
                this.checkBoxNumberBeforeComponent.Checked = format._f25d4_;
            }
            if (hide_if_common && format != null && format.IsUniform)
            {
                this.tabControlFormats.TabPages.Remove(this.tabPageFluidics);
                this.tabControlFormats.TabPages.Remove(this.tabPageElectric);
                this.commonFormatOnly = true;
            }
        }

        /// <summary>
        /// Performs the same reset ParseFormat does before parsing: empty prefix and suffix boxes
        /// and index 0 in all four combos.
        /// </summary>
        private void ClearRow(TextBox pre1, ComboBox cb1, TextBox post1, TextBox pre2, ComboBox cb2, TextBox post2, TextBox pre3, ComboBox cb3, TextBox post3, TextBox pre4, ComboBox cb4, TextBox post4)
        {
            pre1.Text = pre2.Text = pre3.Text = pre4.Text = "";
            post1.Text = post2.Text = post3.Text = post4.Text = "";
            cb1.SelectedIndex = cb2.SelectedIndex = cb3.SelectedIndex = cb4.SelectedIndex = 0;
        }

        /// <summary>
        /// Clears the rows on all three tabs, including tabs removed in common mode. The check
        /// boxes keep their state.
        /// </summary>
        public void ClearAllRows()
        {
            this.ClearRow(this.textBoxFluidicsPre1, this.comboBoxFluidics1, this.textBoxFluidicsPost1, this.textBoxFluidicsPre2, this.comboBoxFluidics2, this.textBoxFluidicsPost2, this.textBoxFluidicsPre3, this.comboBoxFluidics3, this.textBoxFluidicsPost3, this.textBoxFluidicsPre4, this.comboBoxFluidics4, this.textBoxFluidicsPost4);
            this.ClearRow(this.textBoxElectricPre1, this.comboBoxElectric1, this.textBoxElectricPost1, this.textBoxElectricPre2, this.comboBoxElectric2, this.textBoxElectricPost2, this.textBoxElectricPre3, this.comboBoxElectric3, this.textBoxElectricPost3, this.textBoxElectricPre4, this.comboBoxElectric4, this.textBoxElectricPost4);
            this.ClearRow(this.textBoxUserDefinedPre1, this.comboBoxUserDefined1, this.textBoxUserDefinedPost1, this.textBoxUserDefinedPre2, this.comboBoxUserDefined2, this.textBoxUserDefinedPost2, this.textBoxUserDefinedPre3, this.comboBoxUserDefined3, this.textBoxUserDefinedPost3, this.textBoxUserDefinedPre4, this.comboBoxUserDefined4, this.textBoxUserDefinedPost4);
        }

        /// <summary>
        /// In common mode the getter reports the user-defined check box. The setter always writes
        /// the fluidics check box, which the getter does not read in that mode.
        /// </summary>
        public bool FluidicsAutomatic
        {
            get
            {
                if (!this.commonFormatOnly)
                {
                    return this.checkBoxFluidicsAutomatic.Checked;
                }
                return this.UserDefinedAutomatic;
            }
            set
            {
                this.checkBoxFluidicsAutomatic.Checked = value;
            }
        }

        /// <summary>
        /// Behaves like FluidicsAutomatic: it falls back to the user-defined check box in common
        /// mode, and the setter writes only the electric box.
        /// </summary>
        public bool ElectricAutomatic
        {
            get
            {
                if (!this.commonFormatOnly)
                {
                    return this.checkBoxElectricAutomatic.Checked;
                }
                return this.UserDefinedAutomatic;
            }
            set
            {
                this.checkBoxElectricAutomatic.Checked = value;
            }
        }

        public bool UserDefinedAutomatic
        {
            get
            {
                return this.checkBoxUserDefinedAutomatic.Checked;
            }
            set
            {
                this.checkBoxUserDefinedAutomatic.Checked = value;
            }
        }

        public bool FreeInputAutomatic
        {
            get
            {
                return this.checkBoxFreeInputAutomatic.Checked;
            }
            set
            {
                this.checkBoxFreeInputAutomatic.Checked = value;
            }
        }

        public bool NumberBeforeComponent
        {
            get
            {
                return this.checkBoxNumberBeforeComponent.Checked;
            }
            set
            {
                this.checkBoxNumberBeforeComponent.Checked = value;
            }
        }

        /// <summary>
        /// Appends one "[pre token post]" segment per row whose combo shows text, in row order. A
        /// row whose combo shows no text adds nothing, even if its boxes hold text. Example: pre
        /// "-", the component entry and post "" give "[-%CM%]". If no row qualifies, the result is
        /// an empty string.
        /// </summary>
        public string BuildFormat(TextBox pre1, ComboBox cb1, TextBox post1, TextBox pre2, ComboBox cb2, TextBox post2, TextBox pre3, ComboBox cb3, TextBox post3, TextBox pre4, ComboBox cb4, TextBox post4)
        {
            string str = "";
            if (cb1.Text.Length > 0)
            {
                // The cast holds because the combos are DropDownList and contain only FormatItem
                // entries, so displayed text implies a selected item.
                str = str + "[" + pre1.Text + ((FormatItem) cb1.SelectedItem)._var + post1.Text + "]";
            }
            if (cb2.Text.Length > 0)
            {
                str = str + "[" + pre2.Text + ((FormatItem) cb2.SelectedItem)._var + post2.Text + "]";
            }
            if (cb3.Text.Length > 0)
            {
                str = str + "[" + pre3.Text + ((FormatItem) cb3.SelectedItem)._var + post3.Text + "]";
            }
            if (cb4.Text.Length > 0)
            {
                str = str + "[" + pre4.Text + ((FormatItem) cb4.SelectedItem)._var + post4.Text + "]";
            }
            return str;
        }

        /// <summary>
        /// In common mode the fluidics rows are ignored and the user-defined format is returned,
        /// and GetElectricFormat does the same.
        /// </summary>
        public string GetFluidicFormat()
        {
            if (this.commonFormatOnly)
            {
                return this.GetUserDefinedFormat();
            }
            return this.BuildFormat(this.textBoxFluidicsPre1, this.comboBoxFluidics1, this.textBoxFluidicsPost1, this.textBoxFluidicsPre2, this.comboBoxFluidics2, this.textBoxFluidicsPost2, this.textBoxFluidicsPre3, this.comboBoxFluidics3, this.textBoxFluidicsPost3, this.textBoxFluidicsPre4, this.comboBoxFluidics4, this.textBoxFluidicsPost4);
        }

        public string GetElectricFormat()
        {
            if (this.commonFormatOnly)
            {
                return this.GetUserDefinedFormat();
            }
            return this.BuildFormat(this.textBoxElectricPre1, this.comboBoxElectric1, this.textBoxElectricPost1, this.textBoxElectricPre2, this.comboBoxElectric2, this.textBoxElectricPost2, this.textBoxElectricPre3, this.comboBoxElectric3, this.textBoxElectricPost3, this.textBoxElectricPre4, this.comboBoxElectric4, this.textBoxElectricPost4);
        }

        public string GetUserDefinedFormat()
        {
            return this.BuildFormat(this.textBoxUserDefinedPre1, this.comboBoxUserDefined1, this.textBoxUserDefinedPost1, this.textBoxUserDefinedPre2, this.comboBoxUserDefined2, this.textBoxUserDefinedPost2, this.textBoxUserDefinedPre3, this.comboBoxUserDefined3, this.textBoxUserDefinedPost3, this.textBoxUserDefinedPre4, this.comboBoxUserDefined4, this.textBoxUserDefinedPost4);
        }

        private string BuildExample(string str)
        {
            // Installation, location, component, circuit and connector may come from SetExampleValues. The
            // number and suffix always stay at their initial values.
            return DetailedDesignation.FillDesignationFormat(str, this.exampleInstallation, this.exampleLocation, (string) null, (DetailedDesignation) null, "\0", this.exampleComponent, "\0", this.exampleCircuit, this.exampleConnector, this.exampleNumber, this.exampleSuffix);
        }

        /// <summary>
        /// Builds the format of the selected tab. If no tab is selected, the empty format is filled
        /// instead.
        /// </summary>
        private void UpdateExample()
        {
            string format = string.Empty;
            if (this.tabControlFormats.SelectedTab == this.tabPageFluidics)
            {
                format = this.GetFluidicFormat();
            }
            else if (this.tabControlFormats.SelectedTab == this.tabPageElectric)
            {
                format = this.GetElectricFormat();
            }
            else if (this.tabControlFormats.SelectedTab == this.tabPageUserDefined)
            {
                format = this.GetUserDefinedFormat();
            }
            this.textBoxExample.Text = this.BuildExample(format);
        }

        /// <summary>
        /// Only the selected tab's rows are reloaded, each tab from its own FTConst format. All
        /// five check boxes are reset whichever tab is shown, and number-before-component is always
        /// set to false.
        /// </summary>
        private void ButtonReset_Click(object sender, EventArgs e)
        {
            if (this.tabControlFormats.SelectedTab == this.tabPageFluidics)
            {
                this.SetFluidicFormat(FTConst.DesignationFormat);
            }
            else if (this.tabControlFormats.SelectedTab == this.tabPageElectric)
            {
                this.SetElectricFormat(FTConst.DefaultDesignationFormat);
            }
            else if (this.tabControlFormats.SelectedTab == this.tabPageUserDefined)
            {
                this.SetUserDefinedFormat(FTConst.ProjectDesignationFormat);
            }
            this.checkBoxFluidicsAutomatic.Checked = FTConst.DesignationFlagA;
            this.checkBoxElectricAutomatic.Checked = FTConst.DesignationFlagB;
            this.checkBoxUserDefinedAutomatic.Checked = FTConst.DesignationFlagC;
            this.checkBoxFreeInputAutomatic.Checked = FTConst.DesignationFlagD;
            this.checkBoxNumberBeforeComponent.Checked = false;
        }

        /// <summary>
        /// True only when all three formats pass the ContainsComponentPlaceholder check. In common mode the user-defined
        /// format is checked three times.
        /// </summary>
        public bool AreFormatsValid
        {
            // The checks run in fluidics, electric, user-defined order and stop at the first
            // format that fails.
            get
            {
                if (!DesignationFormat.ContainsComponentPlaceholder(this.GetFluidicFormat()))
                {
                    return false;
                }
                if (!DesignationFormat.ContainsComponentPlaceholder(this.GetElectricFormat()))
                {
                    return false;
                }
                if (!DesignationFormat.ContainsComponentPlaceholder(this.GetUserDefinedFormat()))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// All twelve combos share this handler, as the text boxes and the tab control share
        /// theirs, so any edit refreshes the example.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateExample();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.UpdateExample();
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateExample();
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal. The base class disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three identically laid out tab pages of four rows each, plus the example box,
        /// reset button and two shared check boxes. Every prefix and suffix box is wired to
        /// TextBox_TextChanged and every combo to ComboBox_SelectedIndexChanged. The combos use
        /// DropDownList so only listed items can be chosen, and the example box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlFormats = new TabControl();
            this.tabPageFluidics = new TabPage();
            this.checkBoxFluidicsAutomatic = new CheckBox();
            this.textBoxFluidicsPost4 = new TextBox();
            this.textBoxFluidicsPre4 = new TextBox();
            this.comboBoxFluidics4 = new ComboBox();
            this.textBoxFluidicsPost3 = new TextBox();
            this.textBoxFluidicsPre3 = new TextBox();
            this.comboBoxFluidics3 = new ComboBox();
            this.textBoxFluidicsPost2 = new TextBox();
            this.textBoxFluidicsPre2 = new TextBox();
            this.comboBoxFluidics2 = new ComboBox();
            this.textBoxFluidicsPost1 = new TextBox();
            this.textBoxFluidicsPre1 = new TextBox();
            this.comboBoxFluidics1 = new ComboBox();
            this.tabPageElectric = new TabPage();
            this.checkBoxElectricAutomatic = new CheckBox();
            this.textBoxElectricPost4 = new TextBox();
            this.textBoxElectricPre4 = new TextBox();
            this.comboBoxElectric4 = new ComboBox();
            this.textBoxElectricPost3 = new TextBox();
            this.textBoxElectricPre3 = new TextBox();
            this.comboBoxElectric3 = new ComboBox();
            this.textBoxElectricPost2 = new TextBox();
            this.textBoxElectricPre2 = new TextBox();
            this.comboBoxElectric2 = new ComboBox();
            this.textBoxElectricPost1 = new TextBox();
            this.textBoxElectricPre1 = new TextBox();
            this.comboBoxElectric1 = new ComboBox();
            this.tabPageUserDefined = new TabPage();
            this.checkBoxUserDefinedAutomatic = new CheckBox();
            this.textBoxUserDefinedPost4 = new TextBox();
            this.textBoxUserDefinedPre4 = new TextBox();
            this.comboBoxUserDefined4 = new ComboBox();
            this.textBoxUserDefinedPost3 = new TextBox();
            this.textBoxUserDefinedPre3 = new TextBox();
            this.comboBoxUserDefined3 = new ComboBox();
            this.textBoxUserDefinedPost2 = new TextBox();
            this.textBoxUserDefinedPre2 = new TextBox();
            this.comboBoxUserDefined2 = new ComboBox();
            this.textBoxUserDefinedPost1 = new TextBox();
            this.textBoxUserDefinedPre1 = new TextBox();
            this.comboBoxUserDefined1 = new ComboBox();
            this.buttonReset = new Button();
            this.textBoxExample = new TextBox();
            this.label1 = new Label();
            this.checkBoxFreeInputAutomatic = new CheckBox();
            this.checkBoxNumberBeforeComponent = new CheckBox();
            this.tabControlFormats.SuspendLayout();
            this.tabPageFluidics.SuspendLayout();
            this.tabPageElectric.SuspendLayout();
            this.tabPageUserDefined.SuspendLayout();
            base.SuspendLayout();
            this.tabControlFormats.Controls.Add(this.tabPageFluidics);
            this.tabControlFormats.Controls.Add(this.tabPageElectric);
            this.tabControlFormats.Controls.Add(this.tabPageUserDefined);
            this.tabControlFormats.Location = new Point(3, 0);
            this.tabControlFormats.Name = "tabControlFormats";
            this.tabControlFormats.SelectedIndex = 0;
            this.tabControlFormats.Size = new Size(0x132, 0xa7);
            this.tabControlFormats.TabIndex = 4;
            this.tabControlFormats.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
            this.tabPageFluidics.Controls.Add(this.checkBoxFluidicsAutomatic);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPost4);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPre4);
            this.tabPageFluidics.Controls.Add(this.comboBoxFluidics4);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPost3);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPre3);
            this.tabPageFluidics.Controls.Add(this.comboBoxFluidics3);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPost2);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPre2);
            this.tabPageFluidics.Controls.Add(this.comboBoxFluidics2);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPost1);
            this.tabPageFluidics.Controls.Add(this.textBoxFluidicsPre1);
            this.tabPageFluidics.Controls.Add(this.comboBoxFluidics1);
            this.tabPageFluidics.Location = new Point(4, 0x16);
            this.tabPageFluidics.Name = "tabPageFluidics";
            this.tabPageFluidics.Padding = new Padding(3);
            this.tabPageFluidics.Size = new Size(0x12a, 0x8d);
            this.tabPageFluidics.TabIndex = 0;
            this.tabPageFluidics.Text = "~TabFluidics";
            this.tabPageFluidics.UseVisualStyleBackColor = true;
            this.checkBoxFluidicsAutomatic.AutoSize = true;
            this.checkBoxFluidicsAutomatic.Location = new Point(6, 0x76);
            this.checkBoxFluidicsAutomatic.Name = "checkBoxFluidicsAutomatic";
            this.checkBoxFluidicsAutomatic.Size = new Size(0xea, 0x11);
            this.checkBoxFluidicsAutomatic.TabIndex = 12;
            this.checkBoxFluidicsAutomatic.Text = "~OptionViewFrameDesignationAutomatically";
            this.checkBoxFluidicsAutomatic.UseVisualStyleBackColor = true;
            this.textBoxFluidicsPost4.Location = new Point(0xff, 0x5b);
            this.textBoxFluidicsPost4.Name = "textBoxFluidicsPost4";
            this.textBoxFluidicsPost4.Size = new Size(0x25, 20);
            this.textBoxFluidicsPost4.TabIndex = 11;
            this.textBoxFluidicsPost4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxFluidicsPre4.Location = new Point(6, 0x5b);
            this.textBoxFluidicsPre4.Name = "textBoxFluidicsPre4";
            this.textBoxFluidicsPre4.Size = new Size(0x25, 20);
            this.textBoxFluidicsPre4.TabIndex = 9;
            this.textBoxFluidicsPre4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxFluidics4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFluidics4.FormattingEnabled = true;
            this.comboBoxFluidics4.Location = new Point(0x31, 0x5b);
            this.comboBoxFluidics4.Name = "comboBoxFluidics4";
            this.comboBoxFluidics4.Size = new Size(200, 0x15);
            this.comboBoxFluidics4.TabIndex = 10;
            this.comboBoxFluidics4.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxFluidicsPost3.Location = new Point(0xff, 0x40);
            this.textBoxFluidicsPost3.Name = "textBoxFluidicsPost3";
            this.textBoxFluidicsPost3.Size = new Size(0x25, 20);
            this.textBoxFluidicsPost3.TabIndex = 8;
            this.textBoxFluidicsPost3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxFluidicsPre3.Location = new Point(6, 0x40);
            this.textBoxFluidicsPre3.Name = "textBoxFluidicsPre3";
            this.textBoxFluidicsPre3.Size = new Size(0x25, 20);
            this.textBoxFluidicsPre3.TabIndex = 6;
            this.textBoxFluidicsPre3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxFluidics3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFluidics3.FormattingEnabled = true;
            this.comboBoxFluidics3.Location = new Point(0x31, 0x40);
            this.comboBoxFluidics3.Name = "comboBoxFluidics3";
            this.comboBoxFluidics3.Size = new Size(200, 0x15);
            this.comboBoxFluidics3.TabIndex = 7;
            this.comboBoxFluidics3.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxFluidicsPost2.Location = new Point(0xff, 0x25);
            this.textBoxFluidicsPost2.Name = "textBoxFluidicsPost2";
            this.textBoxFluidicsPost2.Size = new Size(0x25, 20);
            this.textBoxFluidicsPost2.TabIndex = 5;
            this.textBoxFluidicsPost2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxFluidicsPre2.Location = new Point(6, 0x25);
            this.textBoxFluidicsPre2.Name = "textBoxFluidicsPre2";
            this.textBoxFluidicsPre2.Size = new Size(0x25, 20);
            this.textBoxFluidicsPre2.TabIndex = 3;
            this.textBoxFluidicsPre2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxFluidics2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFluidics2.FormattingEnabled = true;
            this.comboBoxFluidics2.Location = new Point(0x31, 0x25);
            this.comboBoxFluidics2.Name = "comboBoxFluidics2";
            this.comboBoxFluidics2.Size = new Size(200, 0x15);
            this.comboBoxFluidics2.TabIndex = 4;
            this.comboBoxFluidics2.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxFluidicsPost1.Location = new Point(0xff, 10);
            this.textBoxFluidicsPost1.Name = "textBoxFluidicsPost1";
            this.textBoxFluidicsPost1.Size = new Size(0x25, 20);
            this.textBoxFluidicsPost1.TabIndex = 2;
            this.textBoxFluidicsPost1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxFluidicsPre1.Location = new Point(6, 10);
            this.textBoxFluidicsPre1.Name = "textBoxFluidicsPre1";
            this.textBoxFluidicsPre1.Size = new Size(0x25, 20);
            this.textBoxFluidicsPre1.TabIndex = 0;
            this.textBoxFluidicsPre1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxFluidics1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFluidics1.FormattingEnabled = true;
            this.comboBoxFluidics1.Location = new Point(0x31, 10);
            this.comboBoxFluidics1.Name = "comboBoxFluidics1";
            this.comboBoxFluidics1.Size = new Size(200, 0x15);
            this.comboBoxFluidics1.TabIndex = 1;
            this.comboBoxFluidics1.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tabPageElectric.Controls.Add(this.checkBoxElectricAutomatic);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPost4);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPre4);
            this.tabPageElectric.Controls.Add(this.comboBoxElectric4);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPost3);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPre3);
            this.tabPageElectric.Controls.Add(this.comboBoxElectric3);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPost2);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPre2);
            this.tabPageElectric.Controls.Add(this.comboBoxElectric2);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPost1);
            this.tabPageElectric.Controls.Add(this.textBoxElectricPre1);
            this.tabPageElectric.Controls.Add(this.comboBoxElectric1);
            this.tabPageElectric.Location = new Point(4, 0x16);
            this.tabPageElectric.Name = "tabPageElectric";
            this.tabPageElectric.Padding = new Padding(3);
            this.tabPageElectric.Size = new Size(0x12a, 0x8d);
            this.tabPageElectric.TabIndex = 1;
            this.tabPageElectric.Text = "~TabElectric";
            this.tabPageElectric.UseVisualStyleBackColor = true;
            this.checkBoxElectricAutomatic.AutoSize = true;
            this.checkBoxElectricAutomatic.Location = new Point(6, 0x76);
            this.checkBoxElectricAutomatic.Name = "checkBoxElectricAutomatic";
            this.checkBoxElectricAutomatic.Size = new Size(0xea, 0x11);
            this.checkBoxElectricAutomatic.TabIndex = 0x18;
            this.checkBoxElectricAutomatic.Text = "~OptionViewFrameDesignationAutomatically";
            this.checkBoxElectricAutomatic.UseVisualStyleBackColor = true;
            this.textBoxElectricPost4.Location = new Point(0xff, 0x5b);
            this.textBoxElectricPost4.Name = "textBoxElectricPost4";
            this.textBoxElectricPost4.Size = new Size(0x25, 20);
            this.textBoxElectricPost4.TabIndex = 0x17;
            this.textBoxElectricPost4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxElectricPre4.Location = new Point(6, 0x5b);
            this.textBoxElectricPre4.Name = "textBoxElectricPre4";
            this.textBoxElectricPre4.Size = new Size(0x25, 20);
            this.textBoxElectricPre4.TabIndex = 0x15;
            this.textBoxElectricPre4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxElectric4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxElectric4.FormattingEnabled = true;
            this.comboBoxElectric4.Location = new Point(0x31, 0x5b);
            this.comboBoxElectric4.Name = "comboBoxElectric4";
            this.comboBoxElectric4.Size = new Size(200, 0x15);
            this.comboBoxElectric4.TabIndex = 0x16;
            this.comboBoxElectric4.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxElectricPost3.Location = new Point(0xff, 0x40);
            this.textBoxElectricPost3.Name = "textBoxElectricPost3";
            this.textBoxElectricPost3.Size = new Size(0x25, 20);
            this.textBoxElectricPost3.TabIndex = 20;
            this.textBoxElectricPost3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxElectricPre3.Location = new Point(6, 0x40);
            this.textBoxElectricPre3.Name = "textBoxElectricPre3";
            this.textBoxElectricPre3.Size = new Size(0x25, 20);
            this.textBoxElectricPre3.TabIndex = 0x12;
            this.textBoxElectricPre3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxElectric3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxElectric3.FormattingEnabled = true;
            this.comboBoxElectric3.Location = new Point(0x31, 0x40);
            this.comboBoxElectric3.Name = "comboBoxElectric3";
            this.comboBoxElectric3.Size = new Size(200, 0x15);
            this.comboBoxElectric3.TabIndex = 0x13;
            this.comboBoxElectric3.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxElectricPost2.Location = new Point(0xff, 0x25);
            this.textBoxElectricPost2.Name = "textBoxElectricPost2";
            this.textBoxElectricPost2.Size = new Size(0x25, 20);
            this.textBoxElectricPost2.TabIndex = 0x11;
            this.textBoxElectricPost2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxElectricPre2.Location = new Point(6, 0x25);
            this.textBoxElectricPre2.Name = "textBoxElectricPre2";
            this.textBoxElectricPre2.Size = new Size(0x25, 20);
            this.textBoxElectricPre2.TabIndex = 15;
            this.textBoxElectricPre2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxElectric2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxElectric2.FormattingEnabled = true;
            this.comboBoxElectric2.Location = new Point(0x31, 0x25);
            this.comboBoxElectric2.Name = "comboBoxElectric2";
            this.comboBoxElectric2.Size = new Size(200, 0x15);
            this.comboBoxElectric2.TabIndex = 0x10;
            this.comboBoxElectric2.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxElectricPost1.Location = new Point(0xff, 10);
            this.textBoxElectricPost1.Name = "textBoxElectricPost1";
            this.textBoxElectricPost1.Size = new Size(0x25, 20);
            this.textBoxElectricPost1.TabIndex = 14;
            this.textBoxElectricPost1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxElectricPre1.Location = new Point(6, 10);
            this.textBoxElectricPre1.Name = "textBoxElectricPre1";
            this.textBoxElectricPre1.Size = new Size(0x25, 20);
            this.textBoxElectricPre1.TabIndex = 12;
            this.textBoxElectricPre1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxElectric1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxElectric1.FormattingEnabled = true;
            this.comboBoxElectric1.Location = new Point(0x31, 10);
            this.comboBoxElectric1.Name = "comboBoxElectric1";
            this.comboBoxElectric1.Size = new Size(200, 0x15);
            this.comboBoxElectric1.TabIndex = 13;
            this.comboBoxElectric1.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.tabPageUserDefined.Controls.Add(this.checkBoxUserDefinedAutomatic);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPost4);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPre4);
            this.tabPageUserDefined.Controls.Add(this.comboBoxUserDefined4);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPost3);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPre3);
            this.tabPageUserDefined.Controls.Add(this.comboBoxUserDefined3);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPost2);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPre2);
            this.tabPageUserDefined.Controls.Add(this.comboBoxUserDefined2);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPost1);
            this.tabPageUserDefined.Controls.Add(this.textBoxUserDefinedPre1);
            this.tabPageUserDefined.Controls.Add(this.comboBoxUserDefined1);
            this.tabPageUserDefined.Location = new Point(4, 0x16);
            this.tabPageUserDefined.Name = "tabPageUserDefined";
            this.tabPageUserDefined.Padding = new Padding(3);
            this.tabPageUserDefined.Size = new Size(0x12a, 0x8d);
            this.tabPageUserDefined.TabIndex = 2;
            this.tabPageUserDefined.Text = "~TabUserDefined";
            this.tabPageUserDefined.UseVisualStyleBackColor = true;
            this.checkBoxUserDefinedAutomatic.AutoSize = true;
            this.checkBoxUserDefinedAutomatic.Location = new Point(6, 0x76);
            this.checkBoxUserDefinedAutomatic.Name = "checkBoxUserDefinedAutomatic";
            this.checkBoxUserDefinedAutomatic.Size = new Size(0xea, 0x11);
            this.checkBoxUserDefinedAutomatic.TabIndex = 12;
            this.checkBoxUserDefinedAutomatic.Text = "~OptionViewFrameDesignationAutomatically";
            this.checkBoxUserDefinedAutomatic.UseVisualStyleBackColor = true;
            this.textBoxUserDefinedPost4.Location = new Point(0xff, 0x5b);
            this.textBoxUserDefinedPost4.Name = "textBoxUserDefinedPost4";
            this.textBoxUserDefinedPost4.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPost4.TabIndex = 11;
            this.textBoxUserDefinedPost4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxUserDefinedPre4.Location = new Point(6, 0x5b);
            this.textBoxUserDefinedPre4.Name = "textBoxUserDefinedPre4";
            this.textBoxUserDefinedPre4.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPre4.TabIndex = 9;
            this.textBoxUserDefinedPre4.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxUserDefined4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxUserDefined4.FormattingEnabled = true;
            this.comboBoxUserDefined4.Location = new Point(0x31, 0x5b);
            this.comboBoxUserDefined4.Name = "comboBoxUserDefined4";
            this.comboBoxUserDefined4.Size = new Size(200, 0x15);
            this.comboBoxUserDefined4.TabIndex = 10;
            this.comboBoxUserDefined4.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxUserDefinedPost3.Location = new Point(0xff, 0x40);
            this.textBoxUserDefinedPost3.Name = "textBoxUserDefinedPost3";
            this.textBoxUserDefinedPost3.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPost3.TabIndex = 8;
            this.textBoxUserDefinedPost3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxUserDefinedPre3.Location = new Point(6, 0x40);
            this.textBoxUserDefinedPre3.Name = "textBoxUserDefinedPre3";
            this.textBoxUserDefinedPre3.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPre3.TabIndex = 6;
            this.textBoxUserDefinedPre3.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxUserDefined3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxUserDefined3.FormattingEnabled = true;
            this.comboBoxUserDefined3.Location = new Point(0x31, 0x40);
            this.comboBoxUserDefined3.Name = "comboBoxUserDefined3";
            this.comboBoxUserDefined3.Size = new Size(200, 0x15);
            this.comboBoxUserDefined3.TabIndex = 7;
            this.comboBoxUserDefined3.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxUserDefinedPost2.Location = new Point(0xff, 0x25);
            this.textBoxUserDefinedPost2.Name = "textBoxUserDefinedPost2";
            this.textBoxUserDefinedPost2.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPost2.TabIndex = 5;
            this.textBoxUserDefinedPost2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxUserDefinedPre2.Location = new Point(6, 0x25);
            this.textBoxUserDefinedPre2.Name = "textBoxUserDefinedPre2";
            this.textBoxUserDefinedPre2.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPre2.TabIndex = 3;
            this.textBoxUserDefinedPre2.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxUserDefined2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxUserDefined2.FormattingEnabled = true;
            this.comboBoxUserDefined2.Location = new Point(0x31, 0x25);
            this.comboBoxUserDefined2.Name = "comboBoxUserDefined2";
            this.comboBoxUserDefined2.Size = new Size(200, 0x15);
            this.comboBoxUserDefined2.TabIndex = 4;
            this.comboBoxUserDefined2.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.textBoxUserDefinedPost1.Location = new Point(0xff, 10);
            this.textBoxUserDefinedPost1.Name = "textBoxUserDefinedPost1";
            this.textBoxUserDefinedPost1.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPost1.TabIndex = 2;
            this.textBoxUserDefinedPost1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.textBoxUserDefinedPre1.Location = new Point(6, 10);
            this.textBoxUserDefinedPre1.Name = "textBoxUserDefinedPre1";
            this.textBoxUserDefinedPre1.Size = new Size(0x25, 20);
            this.textBoxUserDefinedPre1.TabIndex = 0;
            this.textBoxUserDefinedPre1.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.comboBoxUserDefined1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxUserDefined1.FormattingEnabled = true;
            this.comboBoxUserDefined1.Location = new Point(0x31, 10);
            this.comboBoxUserDefined1.Name = "comboBoxUserDefined1";
            this.comboBoxUserDefined1.Size = new Size(200, 0x15);
            this.comboBoxUserDefined1.TabIndex = 1;
            this.comboBoxUserDefined1.SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            this.buttonReset.Location = new Point(0xc6, 0xa7);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(0x6f, 0x17);
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new EventHandler(this.ButtonReset_Click);
            this.textBoxExample.Location = new Point(0x5b, 0xa9);
            this.textBoxExample.Name = "textBoxExample";
            this.textBoxExample.ReadOnly = true;
            this.textBoxExample.Size = new Size(0x65, 20);
            this.textBoxExample.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(5, 0xac);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "~LabelExample";
            this.checkBoxFreeInputAutomatic.AutoSize = true;
            this.checkBoxFreeInputAutomatic.Location = new Point(8, 0xc3);
            this.checkBoxFreeInputAutomatic.Name = "checkBoxFreeInputAutomatic";
            this.checkBoxFreeInputAutomatic.Size = new Size(0x10f, 0x11);
            this.checkBoxFreeInputAutomatic.TabIndex = 13;
            this.checkBoxFreeInputAutomatic.Text = "~OptionFrameDesignationForFreeInputAutomatically";
            this.checkBoxFreeInputAutomatic.UseVisualStyleBackColor = true;
            this.checkBoxNumberBeforeComponent.AutoSize = true;
            this.checkBoxNumberBeforeComponent.Location = new Point(8, 0xda);
            this.checkBoxNumberBeforeComponent.Name = "checkBoxAutoEnumerateLinesByComponents";
            this.checkBoxNumberBeforeComponent.Size = new Size(0xba, 0x11);
            this.checkBoxNumberBeforeComponent.TabIndex = 14;
            this.checkBoxNumberBeforeComponent.Text = "~OptionNumberBeforeComponent";
            this.checkBoxNumberBeforeComponent.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.checkBoxNumberBeforeComponent);
            base.Controls.Add(this.checkBoxFreeInputAutomatic);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBoxExample);
            base.Controls.Add(this.tabControlFormats);
            base.Controls.Add(this.buttonReset);
            base.Margin = new Padding(0);
            base.Name = "_c66_";
            base.Size = new Size(0x137, 0xf0);
            this.tabControlFormats.ResumeLayout(false);
            this.tabPageFluidics.ResumeLayout(false);
            this.tabPageFluidics.PerformLayout();
            this.tabPageElectric.ResumeLayout(false);
            this.tabPageElectric.PerformLayout();
            this.tabPageUserDefined.ResumeLayout(false);
            this.tabPageUserDefined.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Combo entry that pairs display text, passed through SharedResources.TransProg, with the
        /// token written into formats. ToString supplies what the combo shows, which is the text
        /// BuildFormat tests for emptiness.
        /// </summary>
        private class FormatItem
        {
            public string text;
            /// <summary>
            /// Token such as %CM% that GetFormatItem compares against and BuildFormat writes
            /// between the prefix and suffix.
            /// </summary>
            public string _var;

            public FormatItem(string t, string v)
            {
                this.text = SharedResources.TransProg(t);
                this._var = v;
            }

            public override string ToString()
            {
                return this.text;
            }
        }
    }
}
