using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace AutoDisplayAttributesCtrl
{
    /// <summary>
    /// The table of the attributes shown automatically (AutoDisplayAttributesControl) under the name the page and
    /// project properties (ProjectNodePropertiesDialog) use.
    /// </summary>
    public class _c3_ : AutoDisplayAttributesControl
    {
        /// <summary>The settings shown.</summary>
        public FTCircuit.AutoAttributeDisplay[] _f16_
        {
            get { return AutoDisplayAttributes; }
            set { AutoDisplayAttributes = value; }
        }

        /// <summary>The settings as edited, in the order of the rows.</summary>
        public List<FTCircuit.AutoAttributeDisplay> GetAutoAttribList()
        {
            return new List<FTCircuit.AutoAttributeDisplay>(AutoDisplayAttributes);
        }

        /// <summary>The table can be read but not edited (no rows added or deleted).</summary>
        public bool ReadOnly
        {
            get { return Table != null && Table.ReadOnly; }
            set
            {
                if (Table == null)
                    return;
                Table.ReadOnly = value;
                Table.AllowUserToAddRows = Table.AllowUserToDeleteRows = !value;
            }
        }

        DataGridView Table
        {
            get { return Controls.OfType<DataGridView>().FirstOrDefault(); }
        }
    }
}
