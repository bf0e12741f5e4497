using System;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Base;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Edits the name and comment of a list definition: the boxes show the definition's values when it is set and
    /// write each change back to it.
    /// </summary>
    public class TemplateNameAndCommentControl : UserControl
    {
        private readonly TextBox textBoxName = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox textBoxComment = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private FlexListDefinition m_ListDefinition;

        public TemplateNameAndCommentControl()
        {
            Controls.Add(textBoxComment);
            Controls.Add(new Label { Text = "~LabelComment", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(textBoxName);
            Controls.Add(new Label { Text = "~LabelName", Dock = DockStyle.Top, AutoSize = true });
            GalriVia.SharedResources.TranslateControls(this);
            textBoxName.TextChanged += (s, e) => { if (m_ListDefinition != null) m_ListDefinition.Name = textBoxName.Text; };
            textBoxComment.TextChanged += (s, e) => { if (m_ListDefinition != null) m_ListDefinition.Comment = textBoxComment.Text; };
        }

        public FlexListDefinition ListDefinition
        {
            get { return m_ListDefinition; }
            set
            {
                m_ListDefinition = null;
                textBoxName.Text = value?.Name ?? string.Empty;
                textBoxComment.Text = value?.Comment ?? string.Empty;
                m_ListDefinition = value;
            }
        }
    }
}
