/*
 * One recorded change of a textual link for an object: old text, new text and object ID. It comes
 * with a value comparison and a readable dump.
 */
using System;

namespace ValdeVan.FluidTools.Table.Base
{
    public class UpdatedAttributeLinkInfo
    {
        public string OldTextualLink { get; set; }

        public string NewTextualLink { get; set; }

        public long ObjectID { get; set; }

        public UpdatedAttributeLinkInfo(string oldTextualLink, string newTextualLink, long ObjectID)
        {
            this.OldTextualLink = oldTextualLink;
            this.NewTextualLink = newTextualLink;
            this.ObjectID = ObjectID;
        }

        /// <summary>
        /// The default instance has empty strings and ID 0.
        /// </summary>
        public UpdatedAttributeLinkInfo() : this("", "", 0)
        {
        }

        /// <summary>
        /// Both strings are compared ordinally, so case counts and null equals only null. After
        /// that the IDs must match. The same instance gives true and a null argument gives false.
        /// </summary>
        public bool IsEqualTo(UpdatedAttributeLinkInfo other)
        {
            try
            {
                if (other == this)
                {
                    return true;
                }

                if (other == null)
                {
                    return false;
                }

                if (!string.Equals(this.OldTextualLink, other.OldTextualLink, 
                     StringComparison.Ordinal))
                {
                    return false;
                }

                if (!string.Equals(this.NewTextualLink, other.NewTextualLink,
                     StringComparison.Ordinal))
                {
                    return false;
                }

                if (this.ObjectID != other.ObjectID)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public override string ToString()
        {
            // Example: Old: 'a', New: 'b', ID: 7.
            return String.Format("Old: '{0}', New: '{1}', ID: {2}", this.OldTextualLink,
                     this.NewTextualLink, this.ObjectID);
        }
    }
}
