namespace GalriVia
{
    public partial class FTComponent
    {
        /// <summary>
        /// The owner a component stands for: _f35dd_ is the ID of the owning component (0 or less:
        /// none).
        /// </summary>
        public class OwnerInfo
        {
            public long _f35dd_;
        }

        public void _f353b_(ComponentGraphics.DrawState state, FTCircuit.SelectionFilterTypes sel_types, bool selection_active_layer_only, int selection_active_layer_pos, bool select_objects_of_anchored = false)
        {
            SetState(state, sel_types, selection_active_layer_only, selection_active_layer_pos, select_objects_of_anchored);
        }

        public void _f39ae_(ComponentGraphics.DrawState state, FTCircuit.SelectionFilterTypes sel_types, bool selection_active_layer_only = false, int selection_active_layer_pos = 0, bool select_objects_of_anchored = false)
        {
            SetState(state, sel_types, selection_active_layer_only, selection_active_layer_pos, select_objects_of_anchored);
        }
    }
}
