using System.Windows.Forms;

namespace _f22d6_
{
    /// <summary>
    /// The drawing layers dialog (PrintDialogs.DrawingLayersDialog) under the name the export and page setup dialogs
    /// use, with their layer entries (LayerEntry). On OK the chosen states are written back into the caller's entries.
    /// </summary>
    public class LayerSelectionDialog : PrintDialogs.DrawingLayersDialog
    {
        public struct LayerEntry
        {
            public string name;
            public bool active;
        }

        private readonly LayerEntry[] m_Layers;
        private readonly PrintDialogs.DrawingLayersDialog.DrawingLayer[] m_DialogLayers;

        public LayerSelectionDialog(LayerEntry[] layers) : this(layers, ToDialogLayers(layers))
        {
        }

        private LayerSelectionDialog(LayerEntry[] layers, PrintDialogs.DrawingLayersDialog.DrawingLayer[] dialogLayers) : base(dialogLayers)
        {
            m_Layers = layers;
            m_DialogLayers = dialogLayers;
        }

        /// <summary>
        /// True: the layers are taken from the page settings, not from this selection.
        /// </summary>
        public bool _fcdc_
        {
            get { return ApplyPageSettings; }
        }

        private static PrintDialogs.DrawingLayersDialog.DrawingLayer[] ToDialogLayers(LayerEntry[] layers)
        {
            var result = new PrintDialogs.DrawingLayersDialog.DrawingLayer[layers == null ? 0 : layers.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i].name = layers[i].name;
                result[i].active = layers[i].active;
            }
            return result;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK && m_Layers != null)
            {
                for (int i = 0; i < m_Layers.Length && i < m_DialogLayers.Length; i++)
                    m_Layers[i].active = m_DialogLayers[i].active;
            }
            base.OnFormClosed(e);
        }
    }
}
