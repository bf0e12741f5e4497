/*
 * Carries an identifier and its new value as strings; both are fixed at construction and exposed
 * read-only to value-change handlers.
 */
using System;
namespace FluidSIMUserControls
{
    public class ValueChangedEventArgs : EventArgs
    {
        private string newValue;
        public  string NewValue { get { return newValue; } }
        private string ident;
        public  string Ident { get { return ident; } }
        public ValueChangedEventArgs(string ident, string newVal)
        {
            this.ident = ident;
            this.newValue=newVal;
        }
    }
}
