namespace GalriVia
{
    // The names under which part 004 uses members of ComponentGraphics and its text box that the
    // files declare under another name (matched by type and use).
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public partial class FTTextBox
            {
                public string[] text { get { return TextLines; } set { TextLines = value; } }
                /// <summary>The text's own language; null inherits the page's (as FTCircuit._f22fc_ in _f2efb_).</summary>
                public string custom_language { get { return _f22fc_; } set { _f22fc_ = value; } }
                public System.Drawing.Color text_back_color { get { return _f2e82_; } set { _f2e82_ = value; } }
                public System.Drawing.FontStyle text_style { get { return _f242_; } set { _f242_ = value; } }
                public TextFrameStyle text_frame_style { get { return _f2dd3_; } set { _f2dd3_ = value; } }
                // A linked text: its flag, the ids of the objects each line links to and the link names.
                public bool attrib_link { get { return IsLinkedText; } set { IsLinkedText = value; } }
                public bool textDynLink { get { return IsLinkedText; } set { IsLinkedText = value; } }
                public long[] attrib_link_object_ids { get { return LinkIds; } set { LinkIds = value; } }
                public long[] refs_to_component { get { return LinkIds; } set { LinkIds = value; } }
                public long[] how_many_chars { get { return LinkIds; } set { LinkIds = value; } }
                public long[] attribute_ids { get { return LinkIds; } set { LinkIds = value; } }
                public long[] b_poses { get { return LinkIds; } set { LinkIds = value; } }
                public System.Drawing.FontStyle style { get { return _f242_; } set { _f242_ = value; } }
                public string[] dynLinkText { get { return LinkNames; } set { LinkNames = value; } }
                public string[] text_ref_infos { get { return LinkNames; } set { LinkNames = value; } }
                /// <summary>A cached rendering of the link text; this model keeps none (see display_contents).</summary>
                public string[] alreadyDynamicText { get { return display_contents; } set { display_contents = value; } }
            }
        }
    }
}
