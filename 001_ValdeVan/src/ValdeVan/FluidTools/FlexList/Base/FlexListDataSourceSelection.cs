/*
 * Describes which data source to fill: an object class, an optional list of circuit IDs, and a
 * flag for excluding global objects. The array constructor copies the IDs into a new list. The
 * list constructor keeps the caller's list, so later changes to that list show up here.
 */
using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// spezifisch zum Setzen der Inhalte für verschiedene Datenquellen (alle oder nur eine)
    /// </summary>
    public class FlexListDataSourceSelection
    {
        public string ObjectClass { get; set; }

        public List<long> CircuitIDs { get; set; }

        public bool ExcludeGlobalObjects { get; set; }

        public FlexListDataSourceSelection( string objectClass )
        {
            this.ObjectClass = objectClass;
            this.CircuitIDs  = null;
        }

        public FlexListDataSourceSelection( string objectClass, long[] circuitIDs, bool excludeGlobalObjects ) : this( objectClass )
        {
            if (circuitIDs != null)
            {
                this.CircuitIDs = new List<long>(circuitIDs);
            }

            this.ExcludeGlobalObjects = excludeGlobalObjects;
        }

        public FlexListDataSourceSelection( string objectClass, List<long> circuitIDs, bool excludeGlobalObjects ) : this( objectClass )
        {
            this.CircuitIDs = circuitIDs;
            this.ExcludeGlobalObjects = excludeGlobalObjects;
        }

        /// <summary>
        /// For class "X", IDs 3 and 7 and the flag false, this gives "ObjectClass: 'X'; CircuitIDs
        /// {3 7}; Globals: False". A null or empty list prints {}, and the Globals value is
        /// ExcludeGlobalObjects.
        /// </summary>
        public override string ToString()
        {
            string circuitIDs = "{";
            if (this.CircuitIDs != null && this.CircuitIDs.Count > 0)
            {
                circuitIDs += string.Join(" ", Array.ConvertAll<long, string>(this.CircuitIDs.ToArray(), ( item => item.ToString() )));
            }
            circuitIDs += "}";
            return $"ObjectClass: '{(this.ObjectClass ?? "null")}'; CircuitIDs {circuitIDs}; Globals: {this.ExcludeGlobalObjects}";
        }
    }
}
