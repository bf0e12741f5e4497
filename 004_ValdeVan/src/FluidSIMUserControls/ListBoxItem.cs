/*
 * Wraps a display text and an arbitrary tag for one list box entry, and ToString gives the text.
 * Equality is loose: a match on either the tag or the text is enough.
 */
using System;

namespace FluidSIMUserControls
{
    public class ListBoxItem : IEquatable<ListBoxItem>
    {
        private string text;
        private object tag;

        public Object Tag { get => tag; set => tag = value; }
        public string Text { get => text; set => text = value; }

        public ListBoxItem(string text, object tag)
        {
            this.text = text;
            this.tag = tag;
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Returns false when other is null; null tags are compared without throwing.
        /// </summary>
        public bool Equals(ListBoxItem other)
        {
            if (other is null)
            {
                return false;
            }
            // Static object.Equals counts two null tags as equal, so ("A", null) equals ("B",
            // null) even though the texts differ.
            if (Equals(other.tag, tag) || other.text == text)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            //https://stackoverflow.com/questions/9970363/equality-assertion-fails-when-expected-value-is-a-dictionarystring-int
            return base.GetHashCode();
        }
    }
}
