using System.Xml;
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    /// <summary>
    /// Build-class for group elements
    /// </summary>
    public class Group : OptionsLayoutBase
    {
        #region XML tags used by this class

        protected static class XmlTags
        {
            public static string Text = "text";
            public static string Type = "type";
            public static string GroupBox = "groupbox";
        }
        #endregion

        /// <summary>
        /// A group can have sub-groups, which is what this variable is used for.
        /// </summary>
        private Group _parentGroup = null;

        public string Text
        {
            get { return GetAttribute(XmlTags.Text); }
            set { SetAttribute(XmlTags.Text, value); }
        }

        public bool RenderAsDialogBox
        {
            // Only the exact value "groupbox" counts as true.
            get  { return (GetAttribute(XmlTags.Type) == XmlTags.GroupBox); }
            set
            {
                if (value == true)
                    SetAttribute( XmlTags.Type, XmlTags.GroupBox);
                else
                    SetAttribute(XmlTags.Type, null);
            }
        }

        /// <summary>
        /// Child elements are written in the order they were added.
        /// </summary>
        private List<OptionsLayoutBase> _groupElements = new List<OptionsLayoutBase>();

        // This constructor is only used internally,
        // so that it is possible to specify the XML element name
        // (required for adding a <page-header>, <page-body>, and <page-footer> as page children)
        protected Group(
            string xmlElementName, 
            string text,
            string style)
            : base(xmlElementName)
        {
            this.Text = text;
            // Reading Style creates a style on demand, so every group always writes a style
            // element.
            Style.Ident = style;
        }

        public Group(
            string text, 
            string style)
            : this("group", text, style)
        {
        }

        public Group(string text) : this(text, null)
        {
        }

        public Group() : this(null)
        {
            
        }

        public Row AddRow()
        {
            try
            {
                Row row = new Row();
                _groupElements.Add(row);

                return row;
            }
            catch (Exception)
            {
            }

            return null;
        }

        public bool AddRow(Row row)
        {
            if (row == null) return false;

            try
            {
                _groupElements.Add(row);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public Group AddGroup()
        {
            return AddGroup((string)null);
        }

        public Group AddGroup(string text)
        {
            return AddGroup(text, null);
        }

        public Group AddGroup(string text, string style)
        {
            try
            {
                Group group = new Group(text, style);
                _groupElements.Add(group);
                // The parent link is used only for the cycle check in AddGroup(Group). Groups
                // added through AddRow do not get one.
                group._parentGroup = this;

                return group;
            }
            catch (Exception)
            {
            }

            return null;
        }

        public bool AddGroup(Group group)
        {
            if (group == null) return false;
            if (group == this) return false; // not allowed to add to itself, as this would crash in the next statement :-(

            // ensure that no self-referencing _parentGroup trees are being build
            Group test = this;
            // Walks up from this group. When the candidate is already one of its ancestors, adding
            // it would create a cycle and make writing recurse forever.
            do 
            {
                test = test._parentGroup;
                if (test == group)
                {
                    return false;
                }
            }
            while (test != null);
            if (group.ContainsGroup(this)) return false;
            
            try
            {
                _groupElements.Add(group);
                // A group that already has a parent is re-parented, but it stays in the old
                // parent's element list, so it is written twice.
                group._parentGroup = this;
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        private bool ContainsGroup(Group target)
        {
            foreach (OptionsLayoutBase element in _groupElements)
            {
                Group child = element as Group;
                if (child != null && (child == target || child.ContainsGroup(target))) return true;
            }
            return false;
        }

        /// <summary>
        /// CORE METHOD: Asks group elements to write their data.
        /// </summary>
        /// <param name="writer">XmlWriter that shall be written to</param>
        internal override void WriteElements(XmlWriter writer)
        {
            if (writer == null) return;

            // let sub-nodes do the work
            foreach (OptionsLayoutBase groupElement in _groupElements)
            {
                groupElement.WriteTo(writer);
            }
        }
    }
}
