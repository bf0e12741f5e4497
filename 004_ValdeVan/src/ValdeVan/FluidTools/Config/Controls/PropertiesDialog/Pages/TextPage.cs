/*
 * Provides the Text page of the component properties dialog, which edits a component's text box:
 * its plain text or attribute-link lines, its formatting, frame style and custom language. Create
 * checks that the component has a text box. The constructor then builds the declarative layout,
 * the formatting toolbar and the initial values, in that order. SetOptionValues rewrites stored
 * link lines to the targets' current designations and fills AttribLinkIDs, which maps link text to
 * object IDs. ApplyValuesTo writes everything back and uses that map to rebuild the ID array.
 * Toolbar handlers write formatting straight into the component held in _c, and ApplyValuesTo
 * copies it from there, so _c must be set before either runs.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ValdeVan.FluidTools.Common.Controls;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.OptionsPageBuilder;
using BrowseObjectsCtrl;
using GalriVia;
using static GalriVia.AdoDb;
using FTSearchListCtrl;
using TextAlignHor = GalriVia.FTComponent.ComponentGraphics.TextAlignHor;
using TextAlignVer = GalriVia.FTComponent.ComponentGraphics.TextAlignVer;
using Group = ValdeVan.FluidTools.Config.Base.OptionsPageBuilder.Group;

// the context the component properties dialog hands its pages (the main window's services)
using TextPageOptionsDialogContext = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.ComponentPropertiesContext;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
	/// <summary>
	/// Options page whose option objects hold the text-box values while the dialog is open; the
	/// cell and click overrides translate grid events into updates of the component in _c.
	/// </summary>
	public class TextPage : OptionsPage
    {
        /// <summary>
        /// Holds the editor lines: the text-box text for plain text, or the link lines when
        /// AttribLink is on. Null or empty means the page has not been filled yet, which
        /// SetOptionValues uses to tell a first load from a reload.
        /// </summary>
        public Base.Options.StringArrayOption Lines { get; set; } = new Base.Options.StringArrayOption("Lines");
        public Base.Options.BoolOption AttribLink { get; set; } = new Base.Options.BoolOption("AttribLink", false);
        public Base.Options.BoolOption FixedTextWidth { get; set; } = new Base.Options.BoolOption("FixedTextWidth", false);
        public Base.Options.BoolOption InheritLanguage { get; set; } = new Base.Options.BoolOption("InheritLanguage", true);
        public Base.Options.StringOption CustomLanguage { get; set; } = new Base.Options.StringOption("CustomLanguage");

        /// <summary>
        /// ValueRange and ValueNames are parallel by index, so a frame style added to one list
        /// needs its display name at the same position in the other.
        /// </summary>
        public Base.Options.EnumOption<GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle> TextFrameStyle { get; set; } = new Base.Options.EnumOption<GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle>("TextFrameStyle", GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None)
        {
            ValueRange = new List<GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle>()
            {
                GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None,
                GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect,
                GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.RoundedRect,
                GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.StadiumShape,
                GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Ellipse
            },
            ValueNames = new List<string>()
            {
                "~MenuItemNoBorder",
                "~MenuItemDrawRectangle",
                "~RoundedRectangle",
                "~StadiumShape",
                "~MenuItemDrawEllipse"
            }
        };

        /// <summary>
        /// Set by SetOptionValues and read by the toolbar handlers, AfterOptionValueChanged and
        /// ApplyValuesTo, which copies formatting from it rather than from any option object.
        /// </summary>
        FTComponent _c;
        FTCircuit _circ;
        FTProject _prj;
        /// <summary>
        /// Maps a link line's exact text to the object ID it refers to. It is filled from the
        /// stored IDs and from AppendLine, and read by ApplyValuesTo and ButtonBrowse_Click. Two
        /// lines with the same text share one entry, and the last ID written wins.
        /// </summary>
        readonly Dictionary<String, Int64> AttribLinkIDs = new Dictionary<string, Int64>();
        TextPageOptionsDialogContext context;
        /// <summary>
        /// Called after every value change and toolbar edit so the dialog can redraw its preview;
        /// may be null.
        /// </summary>
        Action updatePreview;
        /// <summary>
        /// Called with true before a modal dialog opens and with false after it closes.
        /// </summary>
        readonly Action<bool> lockDialog;
		/// <summary>
		/// Holds the formatting toolbar; OptionCellCreated places it into the custom cell named
		/// Lines.Ident + ".Format".
		/// </summary>
		Panel formatPanel;
        TextFormattingToolStrip formatToolStrip;
        /// <summary>
        /// The editor control, captured in OptionCellCreated; until then it is null and the
        /// insertion methods return without doing anything.
        /// </summary>
        System.Windows.Forms.RichTextBox textBox;

        /// <summary>
        /// Idents of the button cells; OptionClicked compares the clicked ident against these
        /// strings.
        /// </summary>
        const string BrowseAttributesButton = @"BrowseAttributes.Button";
        const string PredefinedVarButton = @"PredefinedVar.Button";
        const string FindAttributeLinkTargetButton = @"FindAttributeLinkTarget.Button";
        const string CharKey1Button = @"CharKey1.Button";
        const string CharKey2Button = @"CharKey2.Button";
        const string CharKey3Button = @"CharKey3.Button";
        const string CharKey4Button = @"CharKey4.Button";
        const string CharKey5Button = @"CharKey5.Button";
        const string CharKey6Button = @"CharKey6.Button";
        const string CharKey7Button = @"CharKey7.Button";
        const string CharMapButton = @"CharMap.Button";

        /// <summary>
        /// Returns null when the component has no text box or when construction throws, so every
        /// caller must check for null before using the page.
        /// </summary>
        public static TextPage Create(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj, TextPageOptionsDialogContext context, System.Action updatePreview, Action<bool> lockDialog)
        {
            try
            {
                if (c == null || c.GraphProps == null || c.GraphProps.text_box == null)
                    return null;
                return new TextPage(pageStyles, c, circ, prj, context, updatePreview, lockDialog);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The order matters: CreateNonOptionsUI must run before SetOptionValues, because
        /// SetOptionValues fills the toolbar only when it already exists. The layout is built from
        /// the parameter c, since _c is not assigned until SetOptionValues runs.
        /// </summary>
        protected TextPage(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c, FTCircuit circ, FTProject prj, TextPageOptionsDialogContext context, System.Action updatePreview, Action<bool> lockDialog )
            : base(@"text")
        {
            _circ = circ;
            _prj = prj;
            this.context = context;
            this.updatePreview = updatePreview;
            this.lockDialog = lockDialog;
            DisplayName = @"~TabEditText";
            iconIdent = "dialog-comp-props-tab-text";

            CreatePageXml(pageStyles, c);
            CreateNonOptionsUI();
            SetOptionValues(c, circ, prj);
        }

		/// <summary>
		/// Builds the page on a 24-column grid. The Enabled strings tie a cell's enabled state
		/// either to another option's ident or to a literal true/false value.
		/// </summary>
		private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c)
		{
			Base.OptionsPageBuilder.Page page = new Base.OptionsPageBuilder.Page(this.Ident);
			page.DisplayName = this.DisplayName;
			page.IconIdent = this.iconIdent;
			page.Columns = 24;
			if (pageStyles != null)
				foreach (var style in pageStyles)
					page.AddStyle(style);

			page.Body.Text = this.DisplayName;
			page.Body.Style.Ident = "header";

            Row rowAttribLink = page.Body.AddRow();
            rowAttribLink.AddBool(AttribLink.Ident, @"~IsAttributeLink").ColSpan = 8;
            // Tying Enabled to AttribLink.Ident enables these two buttons only while the
            // attribute-link box is checked.
            rowAttribLink.AddControl(BrowseAttributesButton, @"~ButtonBrowse").Enabled = AttribLink.Ident;
            rowAttribLink.AddControl(PredefinedVarButton, @"~ButtonPredefinedVariable").Enabled = AttribLink.Ident;
            // Evaluated once, at build time, as the literal "true" or "false";
            // AfterOptionValueChanged re-checks the live button after each change.
            rowAttribLink.AddControl(@"FindAttributeLinkTarget.Button", @"~ButtonFindTarget").Enabled = HasValidAttributeLinkTarget(c).ToString().ToLowerInvariant();

			var body = page.Body;
			Row rowTextBox = body.AddRow();
            // This ident is matched in OptionCellCreated, which puts formatPanel into the cell.
            rowTextBox.AddCustomControl(Lines.Ident + ".Format");
			Row rowTextArea = body.AddRow();
			// The text area takes half of the page height and is never shorter than 150.
			rowTextArea.PercentHeight = 0.5;
			rowTextArea.AddRichTextBox(Lines.Ident).MinHeight = 150;

            Row rowCharacters = body.AddRow();
            rowCharacters.Style.Margin.All = 0;
            // Each button's caption is the same character that OptionClicked inserts for its
            // ident, so changing one of them means changing the other too.
            rowCharacters.AddControl(CharKey1Button, @"Ø").ColSpan = 1;
            rowCharacters.AddControl(CharKey2Button, @"±").ColSpan = 1;
            rowCharacters.AddControl(CharKey3Button, @"¼").ColSpan = 1;
            rowCharacters.AddControl(CharKey4Button, @"½").ColSpan = 1;
            rowCharacters.AddControl(CharKey5Button, @"¾").ColSpan = 1;
            rowCharacters.AddControl(CharKey6Button, @"•").ColSpan = 1;
            rowCharacters.AddControl(CharKey7Button, @"×").ColSpan = 1;
            rowCharacters.AddControl(CharMapButton, @"~ButtonLaunchCharacterMap");

            var optFixedTextWidthCell = rowCharacters.AddBool(@"FixedTextWidth", @"~OptionFixedTextWidth");
            optFixedTextWidthCell.ColSpan = 6;
            optFixedTextWidthCell.Style.ContentAlignment = ContentAlignment.MiddleCenter;
            rowCharacters.AddEnum(@"TextFrameStyle");

            // Added last so the translation group sits below the text and the character buttons.
            CreateTranslationSection(page, c);

			// The page object is serialised here, so any rows or cells added after this line would
			// not appear.
			this.Xml = page.CreateXmlNode(false);
		}

		private void CreateTranslationSection(Base.OptionsPageBuilder.Page page, FTComponent c)
		{
			// Without the custom-language feature no translation group is built at all.
			if (!SharedResources.IsSupportedFeature(SharedResources.Features.CustomLanguages))
				return;
            if (c.GraphProps.text_box == null)
                return;

			Group translation = page.Body.AddGroup(@"~LabelCustomTranslations", @"sub-header");
			Row rowCustomLang = translation.AddRow();
			rowCustomLang.AddBool(InheritLanguage.Ident, @"~OptionInheritFromCircuit");
			var customLanguageCell = rowCustomLang.AddEnum(CustomLanguage.Ident);
			// The ":false" suffix enables the language combo only while InheritLanguage is
			// unchecked.
			customLanguageCell.Enabled = InheritLanguage.Ident + ":false";
			customLanguageCell.ColSpan = 6;
			// The ident CustomLanguage.Ident + ".Button" is routed to ButtonTransTable_Click in
			// OptionClicked.
			rowCustomLang.AddControl(CustomLanguage.Ident + ".Button", @"~ButtonShowTranslationTable");
		}

        void CreateNonOptionsUI()
        {
            // The guard keeps a second call from creating another toolbar and subscribing the
            // handlers twice.
            if (formatToolStrip == null && formatPanel == null)
            {
                formatToolStrip = new TextFormattingToolStrip
                {
                    Dock = DockStyle.Fill,
					GripStyle = ToolStripGripStyle.Hidden
                };

                // Frame style is edited through the TextFrameStyle enum cell instead, so the
                // toolbar hides its own control for it.
                formatToolStrip.SetFrameStyleVisible(false);
                formatToolStrip.UpdateItems();
                // Each handler writes one formatting value into the text box of _c and then
                // refreshes the preview.
                formatToolStrip.FontFamilyChanged += new System.EventHandler(this.ToolStrip_FontFamilyChanged);
                formatToolStrip.FontSizeChanged += new System.EventHandler(this.ToolStrip_FontSizeChanged);
                formatToolStrip.FontStyleChanged += new System.EventHandler(this.ToolStrip_FontStyleChanged);
                formatToolStrip.FontColorChanged += new System.EventHandler(this.ToolStrip_FontColorChanged);
                formatToolStrip.TextBackgroundColorChanged += new System.EventHandler(this.ToolStrip_TextBackgroundColorChanged);
                formatToolStrip.TextAlignHorizontalChanged += new System.EventHandler(this.ToolStrip_TextAlignHorizontalChanged);
                formatToolStrip.TextAlignVerticalChanged += new System.EventHandler(this.ToolStrip_TextAlignVerticalChanged);

                formatPanel = new Panel { AutoSize = true };
                formatPanel.Controls.Add(formatToolStrip);
            }
        }

        /// <summary>
        /// Refreshes the current page with the provided data.
        /// </summary>
        public void SetOptionValues(GalriVia.FTComponent c, FTCircuit circ, FTProject prj)
        {
            // Stored first, because the language helpers and the toolbar code below read _c, not
            // the parameter.
            _c = c;

            try
            {

                if (SharedResources.IsSupportedFeature(SharedResources.Features.CustomLanguages))
                {
                    SetCustomLanguageValueRange(circ, prj);
                    SelectCurrentEffectiveCustomLanguage(circ, prj);

                    // Inherit is checked exactly when the component has no language of its own.
                    InheritLanguage.Value = c.GraphProps.text_box.custom_language == null;

                    // Hide translation controls entirely when there are no valid
                    // custom language names to select.
                    if (CustomLanguage.ValueRange == null || CustomLanguage.ValueRange.Count == 0)
                    {
                        InheritLanguage.Visible = false;
                        CustomLanguage.Visible = false;
                    }
                }

                // A filled Lines means this is a reload. The lines being edited are kept and
                // pushed back into the component at the end, instead of being reloaded from it.
                bool dynamicText = false;
                if ((Lines.Value == null) || (Lines.Value.Length < 1))
                {
                    if (c.GraphProps.text_box.attrib_link)
                    {
                        // IDs are only used when the ID array is parallel to lines; if the lengths
                        // differ, the stored lines are shown unchanged and no IDs are recorded.
                        if (c.GraphProps.text_box.attrib_link_object_ids != null && c.GraphProps.text_box.attrib_link_object_ids.Length == c.GraphProps.text_box.lines.Length)
                        {
                            for (int i = 0; i < c.GraphProps.text_box.attrib_link_object_ids.Length; i++)
                            {
                                try
                                {
                                    Int64 id = c.GraphProps.text_box.attrib_link_object_ids[i];

                                    try
                                    {
                                        // Records the ID under the old link text before it is
                                        // rewritten, so both the old and the new text map to the
                                        // same object.
                                        if (id >0 && !String.IsNullOrEmpty(c.GraphProps.text_box.lines[i]))
                                            AttribLinkIDs[c.GraphProps.text_box.lines[i]] = id;
                                    }
                                    catch
                                    {
                                    }

                                    // Starts as the page's circuit; only prj.FindObjectByID can
                                    // change it, through its out parameter.
                                    FTCircuit targetCircuit = circ;
                                    // The target is looked up by id in the circuit first. The project
                                    // searches (objects, tree nodes, circuits) only run when the
                                    // circuit lookup found nothing and a project exists.
                                    object target = circ.FindObjectByID(id);
                                    if (prj != null)
                                    {
                                        if (target == null)
                                            target = prj.FindObjectByID(id, out targetCircuit);

                                        if (target == null)
                                            target = prj.FindTreeNodeByID(id);
                                        if (target == null)
                                            target = prj.FindCircuitByID(id);
                                    }

                                    if (target != null)
                                    {
                                        // The attribute name is the last dot-separated segment:
                                        // "Sheet2.K1.Voltage" gives "Voltage".
                                        string[] split = c.GraphProps.text_box.lines[i].Split('.');
                                        int splitLength = split.Length;

                                        // For example, line "K1.Voltage" whose target is now named
                                        // K5 in the same circuit becomes "K5.Voltage".
                                        if (target is FTComponent)
                                        {
                                            FTComponent ref_c = (FTComponent)target;
                                            string attrib = split[splitLength - 1];
                                            string newLink = ref_c.designation + '.' + attrib;
                                            // Links to the same circuit stay unqualified. Links into another circuit get
                                            // that circuit's designation as a prefix, e.g.
                                            // "Sheet2.K2.Voltage".
                                            if (targetCircuit == circ)
                                                c.GraphProps.text_box.lines[i] = newLink;
                                            else if (prj != null)
                                                c.GraphProps.text_box.lines[i] = CircuitDesignation(prj, targetCircuit) + '.' + newLink;
                                        }
                                        else if (target is FTLine)
                                        {
                                            FTLine ref_l = (FTLine)target;
                                            string attrib = split[splitLength - 1];
                                            string newLink = ref_l.designation + '.' + attrib;
                                            if (targetCircuit == circ)
                                                c.GraphProps.text_box.lines[i] = newLink;
                                            else if (prj != null)
                                                c.GraphProps.text_box.lines[i] = CircuitDesignation(prj, targetCircuit) + '.' + newLink;
                                        }
                                        else if (target is FTConnector)
                                        {
                                            FTConnector ref_con = (FTConnector)target;
                                            // Connector links carry the owner's designation as
                                            // well, e.g. owner "V1", connector "P", attribute
                                            // "Flow" gives "V1.P.Flow".
                                            FTComponent parentOfCon = ref_con.component as FTComponent;
                                            string attrib = split[splitLength - 1];
                                            string newLink = parentOfCon.designation + '.' + ref_con.designation + '.' + attrib;
                                            if (parentOfCon != null)
                                            {
                                                if (targetCircuit == circ)
                                                    c.GraphProps.text_box.lines[i] = newLink;
                                                else if (prj != null)
                                                    c.GraphProps.text_box.lines[i] = CircuitDesignation(prj, targetCircuit) + '.' + newLink;
                                            }
                                        }
                                        else if (target is FTCircuit)
                                        {
                                            FTCircuit ref_circ = (FTCircuit)target;

                                            // In same-circuit links, RightToLeft with lazy groups
                                            // makes "a" the text after the last dot, so
                                            // "Folder.Page.Title" becomes "Title". Links to other
                                            // circuits get that text behind the target circuit's
                                            // path, and a line without a dot only gets the prefix.
                                            if (ref_circ == circ)
                                                c.GraphProps.text_box.lines[i] = Regex.Replace(c.GraphProps.text_box.lines[i], "^(.*?)\\.(?<a>.*?)$", "${a}", RegexOptions.RightToLeft);
                                            else if (c.GraphProps.text_box.lines[i].Contains("."))
                                                c.GraphProps.text_box.lines[i] = Regex.Replace(c.GraphProps.text_box.lines[i], "^(.*?)\\.(?<a>.*?)$", CircuitDesignation(prj, ref_circ) + ".${a}", RegexOptions.RightToLeft);
                                            else
                                                c.GraphProps.text_box.lines[i] = CircuitDesignation(prj, ref_circ) + '.' + c.GraphProps.text_box.lines[i];
                                        }
                                        else if (target is FTTreeNode)
                                        {
                                            FTTreeNode ref_node = (FTTreeNode)target;
                                            {
                                                if (ref_node != null)
                                                {
                                                    // Swaps everything before the last dot for the
                                                    // node's text: "Old.Title" becomes node text +
                                                    // ".Title". A line without a dot does not match and
                                                    // stays as it is.
                                                    c.GraphProps.text_box.lines[i] = Regex.Replace(c.GraphProps.text_box.lines[i], "^(.*?)(?<a>\\..*?)$", CircuitDesignation(prj, ref_node) + "${a}", RegexOptions.RightToLeft);
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        // Records the ID under the rewritten text too, since that
                                        // is the text shown in the editor and looked up later in
                                        // ApplyValuesTo.
                                        if (id > 0 && !String.IsNullOrEmpty(c.GraphProps.text_box.lines[i]))
                                            AttribLinkIDs[c.GraphProps.text_box.lines[i]] = id;
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        // The possibly rewritten link lines become the editor content; plain text
                        // uses the separate text array.
                        Lines.Value = c.GraphProps.text_box.lines;
                    }
                    else
                        Lines.Value = c.GraphProps.text_box.text;
                }
                else
                {
                    dynamicText = true;
                }

                if (formatToolStrip != null)
                {
                    // Shows the component's current formatting in the toolbar; its change events
                    // then write back into _c.
                    formatToolStrip.FontFamily = _c?.GraphProps?.text_box?.font_name;
                    formatToolStrip.FontSize = _c.GraphProps.text_box.height;
                    formatToolStrip.FontStyle = _c.GraphProps.text_box.text_style;
                    formatToolStrip.FontColor = _c.GraphProps.text_box.color;
                    formatToolStrip.TextBackgroundColor = _c.GraphProps.text_box.text_back_color;
                    formatToolStrip.TextAlignHorizontal = _c.GraphProps.text_box.text_align_hor;
                    formatToolStrip.TextAlignVertical = _c.GraphProps.text_box.text_align_vert;
                }

                // Frame style comes from _c, which AfterOptionValueChanged updates whenever the
                // enum cell changes.
                TextFrameStyle.Value = _c.GraphProps.text_box.text_frame_style;
                AttribLink.Value = c.GraphProps.text_box.attrib_link;
                // The width of a text box follows its text in this model (it keeps no fixed width).
                FixedTextWidth.Value = false;

                // On a reload the edited values are written back, with the current designation as
                // old and new, so no rename takes place.
                if (dynamicText)
                    ApplyValuesTo(c, circ, prj, c.designation);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the language choices from the keys of the translation file named by the circuit's
        /// table, using each key both as value and as display name. If there is no table or the
        /// file is not loaded, the range is left untouched, and an empty or null range hides both
        /// language controls in SetOptionValues.
        /// </summary>
        private void SetCustomLanguageValueRange(FTCircuit circ, FTProject prj)
        {
            try
            {
                // The languages are the columns of the circuit's translation table file.
                SharedResources.LanguageTable table = SharedResources.GetTranslationTable(circ, prj);
                Dictionary<string, SharedResources.LanguageTable> languages = null;
                if (table != null && table.file != null)
                    SharedResources.TranslationFiles.TryGetValue(table.file, out languages);

                if (languages != null)
                {
                    CustomLanguage.ValueRange = new List<string>();
                    CustomLanguage.ValueNames = new List<string>();
                    foreach (var lang in languages.Keys)
                    {
                        CustomLanguage.ValueRange.Add(lang);
                        CustomLanguage.ValueNames.Add(lang);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Shows the component's own language when it has one, otherwise whatever circ._f2efb_(prj)
        /// returns.
        /// </summary>
        private void SelectCurrentEffectiveCustomLanguage(FTCircuit circ, FTProject prj)
        {
            try
            {
                if (_c?.GraphProps?.text_box?.custom_language != null)
                    CustomLanguage.Value = _c.GraphProps.text_box.custom_language;
                else
                    CustomLanguage.Value = circ._f2efb_(prj);
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Writes the page into c. Text, link flag, lines and language come from the option
		/// objects, but formatting comes from _c, where the toolbar handlers stored it.
		/// oldDesignation is used to re-prefix link lines when the component has been renamed.
		/// </summary>
		public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj, string oldDesignation)
		{
            if (c == null || c.GraphProps == null || c.GraphProps.text_box == null)
                return;

            try
			{
				// Lines.Value must not be null here: string.Join would throw and the outer catch
				// would skip every later step. Tabs become spaces, and embedded "\n" split into
				// separate lines, so ["A\tB", "C\nD"] becomes ["A B", "C", "D"].
				c.GraphProps.text_box.text = string.Join("\n", Lines.Value).Replace("\t", " ").Split('\n');

				c.GraphProps.text_box.font_name = _c.GraphProps.text_box.font_name;
				c.GraphProps.text_box.height = _c.GraphProps.text_box.height;
				c.GraphProps.text_box.text_style = _c.GraphProps.text_box.text_style;
				c.GraphProps.text_box.text_align_hor = _c.GraphProps.text_box.text_align_hor;
				c.GraphProps.text_box.text_align_vert = _c.GraphProps.text_box.text_align_vert;
				c.GraphProps.text_box.color = _c.GraphProps.text_box.color;
				c.GraphProps.text_box.text_back_color = _c.GraphProps.text_box.text_back_color;

				c.GraphProps.text_box.text_frame_style = _c.GraphProps.text_box.text_frame_style;

				c.GraphProps.text_box.attrib_link = AttribLink.Value;
				if (c.GraphProps.text_box.attrib_link)
				{
                    bool attribLinksChanged = false;
                    try
                    {
                        // Any length difference counts as a change, and so does any exception
                        // thrown during the comparison.
                        if ((c.GraphProps.text_box.lines == null) || (c.GraphProps.text_box.lines.Length != Lines.Value.Length))
                            attribLinksChanged = true;
                        else
                        {
                            for (int i = 0; i < c.GraphProps.text_box.lines.Length; i++)
                            {
                                // A stored line that ends with "." + the edited line counts as
                                // unchanged, so a stored "Sheet2.K1.Voltage" shown as "K1.Voltage"
                                // keeps its circuit prefix.
                                if (c.GraphProps.text_box.lines[i] != Lines.Value[i] && !c.GraphProps.text_box.lines[i].EndsWith("." + Lines.Value[i]))
                                {
                                    attribLinksChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        attribLinksChanged = true;
                    }
                    if (attribLinksChanged)
                    {
                        // This assigns the same array object, so the rename loop below also
                        // changes the contents of Lines.Value.
                        c.GraphProps.text_box.lines = Lines.Value;


						// An empty edit is stored as a single empty line, so lines is never an
						// empty array.
						if (c.GraphProps.text_box.lines.Length < 1)
							c.GraphProps.text_box.lines = new String[] { "" };
						else
						{
							for (int i = 0; i < c.GraphProps.text_box.lines.Length; i++)
							{
								// Re-prefixes own-component links after a rename: with old "K1"
								// and new "K2", "K1.Voltage" becomes "K2.Voltage".
								if (c.GraphProps.text_box.lines[i].StartsWith(oldDesignation + "."))
									c.GraphProps.text_box.lines[i] = c.designation + c.GraphProps.text_box.lines[i].Substring(oldDesignation.Length);
							}
						}
					}
					try
					{
						if (c.GraphProps.text_box.lines.Length > 0)
						{
							// A fresh, zero-filled array replaces the IDs when the counts differ.
							// Lines whose text is not a key of AttribLinkIDs keep the ID already
							// at that index, or 0 in a fresh array.
							if ((c.GraphProps.text_box.attrib_link_object_ids == null) || (c.GraphProps.text_box.lines.Length != c.GraphProps.text_box.attrib_link_object_ids.Length))
							{
								c.GraphProps.text_box.attrib_link_object_ids = new Int64[c.GraphProps.text_box.lines.Length];
							}
							for (int i = 0; i < c.GraphProps.text_box.lines.Length; i++)
							{
								if (AttribLinkIDs.ContainsKey(c.GraphProps.text_box.lines[i]))
									c.GraphProps.text_box.attrib_link_object_ids[i] = AttribLinkIDs[c.GraphProps.text_box.lines[i]];
							}
						}
					}
					catch
					{
					}
				}
				else
					c.GraphProps.text_box.lines = null;

                // Clears the component's own language and shows the value returned by
                // circ._f2efb_(prj) in the combo, which AfterOptionValueChanged then refreshes.
                if (InheritLanguage.Value)
                {
                    c.GraphProps.text_box.custom_language = null;
                    CustomLanguage.Value = circ._f2efb_(prj);
                }
                else
                {
                    c.GraphProps.text_box.custom_language = CustomLanguage.Value;
                }
                

                //IF we have set the attrib_link to true we have to update the ref attribs
                if(c.GraphProps.text_box.attrib_link )
                {
                    // Runs only for link text, after the lines and IDs have been written above;
                    // _f132f_ is passed through as it stands.
                    FTCircuit.UpdateTextLinks(c, circ, prj, null, this.context?._f132f_);
                }
                else
                {
                    // (plain text is sized by the drawing from its lines in this model: no separate autosize step)
                }
                		}
            catch (Exception)
			{
			}
		}

		/// <summary>
		/// Grid cells are created after the page is built; this captures the editor control and
		/// hosts the toolbar, which makes the text-editing methods usable.
		/// </summary>
		public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
		{
			base.OptionCellCreated(sender, eventArgs);

			var optionText = sender as RichTextBoxOptionCell;
			if (optionText != null && eventArgs.Ident == Lines.Ident)
			{
				textBox = optionText.CellControl;
				if (textBox != null)
					SetTextArea();
			}

			var formatTextCell = sender as BrineVio.CustomCell;
			if (formatTextCell != null && eventArgs.Ident == Lines.Ident + ".Format")
			{
				formatTextCell.CellControl = formatPanel;
				formatTextCell.ShowAlwaysExpanded = true;
			}
        }

		/// <summary>
		/// Every change rewrites the whole component through ApplyValuesTo and then refreshes the
		/// preview.
		/// </summary>
		public override void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
		{
			base.AfterOptionValueChanged(sender, eventArgs);

            // ApplyValuesTo copies the frame style from _c, not from the option, so without this
            // line a new frame style would be lost.
            if (eventArgs.Ident == TextFrameStyle.Ident)
                _c.GraphProps.text_box.text_frame_style = TextFrameStyle.Value;

            ApplyValuesTo(_c, _circ, _prj, _c.designation);

			updatePreview?.Invoke();

			// Refreshes the combo so it shows the inherited value that ApplyValuesTo just set.
			if (eventArgs.Ident == InheritLanguage.Ident && InheritLanguage.Value == true)
				eventArgs.Context.UpdateOptionsView(CustomLanguage.Ident);

			// The link IDs may have changed, so the find-target button is enabled again only when
			// the first ID is still positive.
			var cell = eventArgs.Context.GetOptionCell(FindAttributeLinkTargetButton) as BrineVio.ButtonCell;
			if (cell != null)
				cell.CellControl.Enabled = HasValidAttributeLinkTarget(_c);
		}

		/// <summary>
		/// True only when the text box exists, link mode is on and the first link ID is positive;
		/// the other IDs are not checked.
		/// </summary>
		private bool HasValidAttributeLinkTarget(FTComponent component)
		{
			if (component?.GraphProps?.text_box == null)
				return false;
			if (!component.GraphProps.text_box.attrib_link)
				return false;
			if (component?.GraphProps?.text_box?.attrib_link_object_ids == null)
				return false;
			if (component.GraphProps.text_box.attrib_link_object_ids.Length == 0)
				return false;
            return (component.GraphProps.text_box.attrib_link_object_ids[0] > 0);
        }

        /// <summary>
        /// Dispatches on the clicked cell's ident; an ident matching none of the branches is
        /// ignored.
        /// </summary>
        public override void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionClicked(sender, eventArgs);

			if (eventArgs.Ident == BrowseAttributesButton)
				ButtonBrowse_Click(sender, eventArgs);
            else if (eventArgs.Ident == PredefinedVarButton)
                ButtonPredefinedVariable_Click(sender, eventArgs);
            else if (eventArgs.Ident == FindAttributeLinkTargetButton)
				ButtonFindAttributeLinkTarget_Click(sender, eventArgs);
			else if (eventArgs.Ident == CharKey1Button)
				InsertCharacter("Ø");
			else if (eventArgs.Ident == CharKey2Button)
				InsertCharacter("±");
			else if (eventArgs.Ident == CharKey3Button)
				InsertCharacter("¼");
			else if (eventArgs.Ident == CharKey4Button)
				InsertCharacter("½");
			else if (eventArgs.Ident == CharKey5Button)
				InsertCharacter("¾");
			else if (eventArgs.Ident == CharKey6Button)
				InsertCharacter("•");
			else if (eventArgs.Ident == CharKey7Button)
				InsertCharacter("×");
			else if (eventArgs.Ident == CharMapButton)
				ButtonCharMap_Click(sender, eventArgs);
			else if (eventArgs.Ident == CustomLanguage.Ident + ".Button")
				ButtonTransTable_Click(sender, eventArgs);
        }

        /// <summary>
        /// The lookup key is the whole editor text joined with "\n", so an ID is preselected only
        /// when the full text equals a recorded link line, in practice a single-line link.
        /// </summary>
        void ButtonBrowse_Click(object sender, OptionsDataGridCellEventArgs e)
        {
            lockDialog?.Invoke(true);
            Int64 i64Id = -1;
            string attrStr = string.Join("\n", Lines.Value);
            if (AttribLinkIDs.ContainsKey(attrStr))
                i64Id = AttribLinkIDs[attrStr];

            var selform = new BrowseAttribs(_prj,_circ, GalriVia.Options.FTOptions.LanguageProductCatalogue.Value, true, true, true, true, false, attrStr, i64Id, null, null, false);
            if (selform.ShowDialog() == DialogResult.OK)
                if (selform.SelectedAttribute != null)
                {
                    // Drops everything up to the first dot when the dot is not the first
                    // character: "Sheet1.K1.Voltage" becomes "K1.Voltage". A leading dot is
                    // removed in the next step instead, so ".K1.Voltage" also becomes
                    // "K1.Voltage".
                    int i = selform.SelectedAttribute.IndexOf('.');
                    if (i > 0)
                        selform.SelectedAttribute = selform.SelectedAttribute.Remove(0, i + 1);
                    if (selform.SelectedAttribute.StartsWith("."))
                        selform.SelectedAttribute = selform.SelectedAttribute.Substring(1);

                    AppendLine(selform.SelectedAttribute, selform.SelectedID);
                }
            lockDialog?.Invoke(false);
        }

        void ButtonPredefinedVariable_Click(object sender, EventArgs e)
        {
            lockDialog?.Invoke(true);

            using (PredefinedVariableSelectionDialog dialog = new PredefinedVariableSelectionDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.selectedVariableIdent))
                        this.AppendLine(dialog.selectedVariableIdent, _circ != null ? _circ.ID : -1);
                }
            }

            lockDialog?.Invoke(false);
        }

        /// <summary>
        /// Opens the target of every positive ID in turn, so a text with several links can open
        /// several circuits or dialogs.
        /// </summary>
        void ButtonFindAttributeLinkTarget_Click(object sender, OptionsDataGridCellEventArgs eventArgs)
		{
            try
            {
                if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                    return;
                if (_c.GraphProps.text_box.attrib_link_object_ids == null)
                    return;
                if (_c.GraphProps.text_box.attrib_link_object_ids.Length == 0)
                    return;

                for(int i = 0;i<_c.GraphProps.text_box.attrib_link_object_ids.Length; ++i)
                {
                    Int64 id = _c.GraphProps.text_box.attrib_link_object_ids[i];
                    if (id > 0)
                       ShowLinkTarget(id);
                }
            }
            catch (Exception)
            {
            }
        }

        void ButtonCharMap_Click(object sender, EventArgs e)
        {
            if (textBox == null)
                return;

            try
            {
                // The selection is saved and put back after the modal map closes, so the chosen
                // character replaces the selection that was active before it opened.
                var oldStart = textBox.SelectionStart;
                var oldLen = textBox.SelectionLength;
                var charmap = new CompCtrls.CharMap(textBox.Font);
                var res = charmap.ShowDialog();
                textBox.SelectionStart = oldStart;
                textBox.SelectionLength = oldLen;
                if (res == DialogResult.OK)
                    textBox.SelectedText = charmap.SelectedChar;
                textBox.Focus();
            }
            catch (Exception)
            {
            }
        }

        void ButtonTransTable_Click(object sender, EventArgs e)
        {
            try
            {
                lockDialog?.Invoke(true);
                
                SearchList dialog = null; 

                // FluidDraw V7 supports custom language translation on the component/text level
                SharedResources.LanguageTable lang = SharedResources.GetTranslationTable(_c,_circ,_prj);
                if (lang != null)
                    dialog = new SearchList(lang, CustomLanguage.Value, this.context?.ProductDatabase);
                else
                {
                    // alternatively if component makes no use of language translation, use project translations
                    SharedResources.TranslationIdList defaultProject = SharedResources.GetTranslationIdList(_circ,_prj);
                    if (defaultProject != null)
                        dialog = new SearchList(defaultProject, this.context?.ProductDatabase ,(string)null);
                }

                if (dialog != null)
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(dialog.str))
                        {
                            // Inserted with ID -1, so no link ID is recorded for translation text.
                            AppendLine(dialog.str, -1);
                        }
                    }

                    // Reported even when the dialog was cancelled, because the table can be edited
                    // inside it.
                    if (dialog.modified)
                        this.context?.SetChangedFlag?.Invoke();
                }
            }
            catch (Exception)
            {
            }

            lockDialog?.Invoke(false);
        }

        /// <summary>
        /// Overwrites a font family in text box of selected component instances
        /// </summary>
        void ToolStrip_FontFamilyChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

            if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.font_name = formatToolStrip.FontFamily;
                // Family and style change the editor font, so the editor is refreshed here; size,
                // colours and alignment leave it as it is.
                SetTextArea();
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites a font size in text box of selected component instances
        /// </summary>
        void ToolStrip_FontSizeChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.height = formatToolStrip.FontSize;
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites a font style in text box of selected component instances
        /// </summary>
        void ToolStrip_FontStyleChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.text_style = formatToolStrip.FontStyle;
                SetTextArea();
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites a font color in text box of selected component instances
        /// </summary>
        void ToolStrip_FontColorChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.color = formatToolStrip.FontColor;
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites a text back color in text box of selected component instances
        /// </summary>
        void ToolStrip_TextBackgroundColorChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.text_back_color = formatToolStrip.TextBackgroundColor;
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites alignment hor. in text box of selected component instances
        /// </summary>
        void ToolStrip_TextAlignHorizontalChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.text_align_hor = formatToolStrip.TextAlignHorizontal;
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites alignment vert. in text box of selected component instances
        /// </summary>
        void ToolStrip_TextAlignVerticalChanged(object sender, System.EventArgs e)
        {
			if (formatToolStrip == null)
				return;

			if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;

            try
            {
                _c.GraphProps.text_box.text_align_vert = formatToolStrip.TextAlignVertical;
                updatePreview?.Invoke();
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Both methods do the same thing; this one simply forwards to FocusOnTextControl.
		/// </summary>
		public void FocusTextControl() => FocusOnTextControl();

		public void FocusOnTextControl()
		{
			textBox?.Focus();
		}

        /// <summary>
        /// Replaces the current selection, or inserts at the caret when nothing is selected, then
        /// returns focus to the editor.
        /// </summary>
        void InsertCharacter(string str)
        {
            if (textBox == null)
                return;

            try
            {
                textBox.SelectedText = str;
                textBox.Focus();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds str as a line at the caret and records its ID when the ID is positive. Without the
        /// FluidDrawV6 feature the editor is cleared first, so only the new line remains.
        /// </summary>
        void AppendLine(string str, Int64 ID)
        {
            if (textBox == null)
                return;

            try
            {
                if (!SharedResources.IsSupportedFeature(SharedResources.Features.FluidDrawV6))
                    textBox.Text = "";

                if (ID > 0 && !String.IsNullOrEmpty(str))
                    AttribLinkIDs[str] = ID;

                int curLineIndex = textBox.SelectionStart;
                if (curLineIndex >= 0)
                {
                    int lineNum = textBox.GetLineFromCharIndex(curLineIndex);
                    // Splitting on the characters of Environment.NewLine breaks at each of them
                    // separately.
                    string[] lines = textBox.Text.Split(System.Environment.NewLine.ToCharArray());
                    // An empty caret line is replaced by str. Otherwise str is inserted before it,
                    // so "A", "B" with the caret on "B" gives "A", str, "B". The inner assignment
                    // to Text is overwritten by the join on the next line.
                    if (lines[lineNum].Length < 1)
                    {
                        lines[lineNum] = textBox.Text = str;
                        textBox.Text = string.Join(Environment.NewLine, lines);
                    }
                    else
                    {
                        System.Collections.Generic.List<string> newLines = new System.Collections.Generic.List<string>(lines);
                        newLines.Insert(lineNum, textBox.Text = str);
                        textBox.Text = String.Join(Environment.NewLine, newLines.ToArray());
                    }
                }
                else
                    textBox.Text = str;
            }
            catch (Exception)
            {
                // On any failure, including a line index beyond the split array, the whole editor
                // text becomes str.
                textBox.Text = str;
            }
        }

        /// <summary>
        /// Sets the font of the text area to the current options values.
        /// </summary>
        void SetTextArea()
        {
            if (_c == null || _c.GraphProps == null || _c.GraphProps.text_box == null)
                return;
            if (textBox == null)
                return;
            try
            {
                // The editor always uses size 12 with the component's family and style, so its
                // text size does not follow the text box height.
                textBox.Font = SharedResources.GetFont(null, _c.GraphProps.text_box.font_name, 12, _c.GraphProps.text_box.text_style);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>The project path of a circuit ("Folder.Page") and of a tree node (its text), as text links name them.</summary>
        static string CircuitDesignation(FTProject prj, FTCircuit circ) => prj?.circuit_tree?._f4358_(circ);
        /// <summary>
        /// A tree node's path is just its text; a null node gives null.
        /// </summary>
        static string CircuitDesignation(FTProject prj, FTTreeNode node) => node?.text;

        /// <summary>
        /// Looks the ID up in the page's circuit first and then in the project, which also returns
        /// the owning circuit. It opens that circuit when it differs, then the matching properties
        /// dialog. Tree nodes and circuits are not searched here, so such IDs open nothing.
        /// </summary>
        void ShowLinkTarget(Int64 id)
        {
            try
            {
                FTCircuit circ = _circ;
                FTObject target = _circ.FindObjectByID(id);

                if (target == null && _prj != null)
                {
                    target = _prj.FindObjectByID(id, out circ);
                }

                if (target != null)
                {
                    if (circ != _circ && context?.OpenCircuit != null)
                        context.OpenCircuit(circ);

                    if (target is FTComponent && context?.OpenCompPropsDlg != null)
                        context.OpenCompPropsDlg(circ,target as FTComponent);

                    // A visible connector opens its own dialog; a hidden one opens the dialog of
                    // the component that owns it.
                    if (target is FTLine )
                        context?.OpenLinePropsDlg?.Invoke(circ,target as FTLine );
                    else if (target is FTConnector)
                    {
                        FTConnector target_con = target as FTConnector;
                        if (target_con.GraphProps.visible)
                        {
                            // (connectors have no collapsible owner group in this model)
                            context?.OpenConnectorDlg?.Invoke(circ, target_con);
                        }
                        else
                            context?.OpenCompPropsDlg?.Invoke(circ, target_con.component);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
