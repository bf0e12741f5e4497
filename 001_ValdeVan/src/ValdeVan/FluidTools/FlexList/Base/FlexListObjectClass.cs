/*
 * Describes one object class by name, display name and description, plus an optional delegate that
 * creates a dummy object of that class. Equality looks at Name alone, compared ordinally, so two
 * instances with the same name but different display texts are equal. CreateCopy copies the texts
 * and keeps the same delegate.
 */
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Hält die Metadata einer Liste zusammen
    /// </summary>
    public class FlexListObjectClass : IEquatable<FlexListObjectClass>
    {
        /// <summary>
        /// Public field, null unless assigned; copies point to the same delegate.
        /// </summary>
        public CreateDummyObjectDelegate CreateDummyObject;

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public FlexListObjectClass() : this( "", "", "" )
        {
        }

        public FlexListObjectClass( string name, string displayName, string description )
        {
            this.Name        = name;
            this.DisplayName = displayName;
            this.Description = description;
        }

        protected FlexListObjectClass( FlexListObjectClass copy )
        {
            this.Name        = copy.Name;
            this.DisplayName = copy.DisplayName;
            this.Description = copy.Description;
            this.CreateDummyObject = copy.CreateDummyObject;
        }

        public FlexListObjectClass CreateCopy()
        {
            return new FlexListObjectClass( this );
        }
        
        #region IEquatable

        public override bool Equals( object obj )
        {
            // An argument that is not a FlexListObjectClass becomes null and compares unequal.
            return this.Equals(obj as FlexListObjectClass);
        }

        public bool Equals( FlexListObjectClass other )
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals( other, this ))
                {
                    return true;
                }

                if (string.Equals( this.Name, other.Name ) == false)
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

        public override int GetHashCode()
        {
            // Returns the same value for every instance, which stays consistent with the
            // name-based Equals. In hash-based collections, all instances share one bucket.
            return 1;
        }
        #endregion


        public override string ToString()
        {
            return $"Class:'{this.Name}'";
        }

    
        public delegate IFlexListObject CreateDummyObjectDelegate();
    }
}
