/*
 * Wraps another database reader and passes object class and property queries straight through to
 * it. It adds two queries that merge the properties of every object class into one set of
 * attribute properties.
 */
using System.Collections.Generic;
using System;

namespace ValdeVan.FluidTools.FlexList.Base.ListSupport
{
    internal class FlexListPropertyContainer : FlexListDatabaseReader
    {
        /// <summary>
        /// All reads go through this reader; the container keeps no cache of its own.
        /// </summary>
        private FlexListDatabaseReader m_Collector;

        public FlexListPropertyContainer(FlexListDatabaseReader baseCollector)
        {
            m_Collector = baseCollector;
        }

        #region Public Methods

        /// <summary>
        /// Drops nulls and nameless properties, then deduplicates by Name so the first one met
        /// across classes wins. Only names starting with "dki-attribute" or "user-attribute" are
        /// yielded. Being an iterator, it reads nothing from the wrapped reader until enumerated,
        /// and it reads everything again on each enumeration.
        /// </summary>
        public IEnumerable<FlexListProperty> GetAllFlexListProperties()
        {
            Dictionary<string, FlexListProperty> m_AllFlexListProperties = new Dictionary<string, FlexListProperty>();
            foreach (FlexListObjectClass objectClass in m_Collector.GetObjectClasses())
            {
                foreach (var flexListProperty in m_Collector.GetProperties(objectClass.Name))
                {
                    if (flexListProperty != null && !string.IsNullOrEmpty(flexListProperty.Name))
                    {
                        if (!m_AllFlexListProperties.ContainsKey(flexListProperty.Name))
                        {
                            m_AllFlexListProperties[flexListProperty.Name] = flexListProperty;
                        }
                    }
                }
            }
            foreach (FlexListProperty prop in m_AllFlexListProperties.Values)
            {
                if (prop.Name.StartsWith("dki-attribute") 
                    || prop.Name.StartsWith("user-attribute"))
                {
                    yield return prop;
                }
            }
        }

        /// <summary>
        /// Narrows the merged set to the "user-attribute" properties and yields their display
        /// names, not their names.
        /// </summary>
        internal IEnumerable<string> GetUserAttributeDisplayNames()
        {
            foreach (FlexListProperty prop in GetAllFlexListProperties())
            {
                if (prop.Name.StartsWith("user-attribute"))
                {
                    yield return prop.DisplayName;
                }
            }
        }

        #endregion

        #region Operations

        /// <seealso cref="FlexListDatabaseReader.GetObjectClasses"/>
        public IEnumerable<FlexListObjectClass> GetObjectClasses()
        {
            return m_Collector.GetObjectClasses();
        }

        /// <seealso cref="FlexListDatabaseReader.GetProperties(string)"/>
        public IEnumerable<FlexListProperty> GetProperties(string objectClassName)
        {
            return m_Collector.GetProperties(objectClassName);
        }

        #endregion
    }
}
