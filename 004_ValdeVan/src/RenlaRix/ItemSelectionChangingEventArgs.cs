/*
 * Event data for a pending change to one item's selected state. It holds the item index, the
 * proposed and current values, and the inherited Cancel flag that a handler can set to stop the
 * change.
 */
using System.ComponentModel;

namespace RenlaRix
{
    public class ItemSelectionChangingEventArgs : CancelEventArgs
    {
        public int Index { get; private set; }
        public bool NewValue { get; private set; }
        public bool CurrentValue { get; private set; }

        public ItemSelectionChangingEventArgs(int index, bool newValue, bool currentValue)
        {
            Index = index;
            NewValue = newValue;
            CurrentValue = currentValue;
        }

        public override string ToString()
        {
            return string.Format("Index={0}, NewValue={1}, CurrentValue={2}", Index, NewValue, CurrentValue);
        }
    }

}
