/*
 * Event data for BeforeSelectedIndexChanged, carrying a read-only index fixed when
 * FluidSIMComboBoxSym raises the event.
 */
using System;


namespace FluidSIMUserControls
{
    public class SelectIndexChangedEventArgs : EventArgs //To Create Event
    {
        private int indexOldValue;
        public int IndexOldValue
        {
            get { return indexOldValue; }
        }
        public SelectIndexChangedEventArgs(int a_indexOldValue)
        {
            this.indexOldValue = a_indexOldValue;
        }
    }
}
