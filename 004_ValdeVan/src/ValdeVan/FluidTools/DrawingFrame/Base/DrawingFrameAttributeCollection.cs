using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValdeVan.FluidTools.DrawingFrame.Base
{
    /// <summary>
    /// Attributes keyed by Ident, at most one per ident; enumeration order is the dictionary's
    /// order.
    /// </summary>
    public class DrawingFrameAttributeCollection : IEnumerable<DrawingFrameAttribute>
    {
        private readonly Dictionary<string, DrawingFrameAttribute> m_Attributes = new Dictionary<string, DrawingFrameAttribute>();

        /// <summary>
        /// Adds a new DrawingFrameAttribute
        /// </summary>
        /// <param name="ident">The attribute identifier</param>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Attribute value: e.g. Two-Port Valve</param>
        /// <param name="userDefined">true, if the attribute has been added manually.
        /// Only user defined attributes can be removed by the user.</param>
        /// <param name="overwriteExistingEntry">true: if an entry exists and ident is the same, the old entry is replaced by the new one.</param>
        public void Add(string ident, string name, string value, bool userDefined, bool overwriteExistingEntry)
        {
            Add(new DrawingFrameAttribute()
            {
                Ident = ident,
                Name = name,
                Value = value,
                UserDefined = userDefined
            }, overwriteExistingEntry);
        } //Add()

        /// <summary>
        /// Changes the value of an existing attribute.
        /// </summary>
        /// <param name="ident">String that identifies the attribute that shall be updated.</param>
        /// <param name="value">The new value for the specified attribute.</param>
        public void ChangeAttributeValue(string ident, string value)
        {
            try
            {
                // Does nothing for an empty or unknown ident; it never adds an entry.
                if (string.IsNullOrEmpty(ident) == false && (m_Attributes != null))
                {
                    if (m_Attributes.ContainsKey(ident))
                    {
                        m_Attributes[ident].Value = value;
                    }
                }
            }
            catch (Exception)
            {
            }
        } //ChangeAttributeValue()

        /// <summary>
        /// Get an existing attribute, specified by ident
        /// </summary>
        /// <param name="ident">The attribute identifier</param>
        /// <returns>The attribute, or null when it does not exist</returns>
        public DrawingFrameAttribute Get(string ident)
        {
            try
            {
                if (Contains(ident))
                {
                    return m_Attributes[ident];
                }
            }
            catch (Exception)
            {
            }

            return null;
        } //Get()

        /// <summary>
        /// Gets an attribute value as string
        /// </summary>
        /// <param name="ident">The attribute identifier</param>
        /// <returns>Empty string, when attribute does not exist, otherwise attribute value</returns>
        public string GetAttributeValue(string ident)
        {
            try
            {
                if (Contains(ident))
                {
                    return m_Attributes[ident].Value;
                }
            }
            catch (Exception)
            {
            }

            return "";
        } //GetAttributeValue()

        /// <summary>
        /// Returns true, if the attribute exists in this collection
        /// </summary>
        /// <param name="ident">The attribute identifier</param>
        /// <returns>Whether it exists. Returns false on invalid parameters</returns>
        public bool Contains(string ident)
        {
            try
            {
                if ((m_Attributes != null) && string.IsNullOrEmpty(ident) == false)
                {
                    return m_Attributes.ContainsKey(ident);
                }
            }
            catch (Exception)
            {
            }

            return false;
        } //Contains()

        /// <summary>
        /// Removes an attribute that has been added manually ('user defined'). Attributes that
        /// are not user defined can not be removed this way!
        /// </summary>
        /// <param name="ident">The attribute identifier</param>
        /// <returns>true, if the attribute has been removed, false otherwise.</returns>
        public bool RemoveUserDefined(string ident)
        {
            try
            {
                // Built-in attributes stay in place; only entries flagged UserDefined are removed.
                if (Contains(ident) && m_Attributes[ident].UserDefined)
                {
                    return m_Attributes.Remove(ident);
                }
            }
            catch (Exception)
            {
            }
            return false;
        } //RemoveUserDefined()

        #region IEnumerable<T> Implementation
        public IEnumerator<DrawingFrameAttribute> GetEnumerator()
        {
            foreach (DrawingFrameAttribute attr in m_Attributes.Values)
            {
                yield return attr;
            }
        } //GetEnumerator()

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        } //IEnumerable.GetEnumerator()

        #endregion //IEnumerable<T> Implementation

        #region Collection Members

        /// <summary>
        /// Adds a new DrawingFrameAttribute to this collection
        /// </summary>
        /// <param name="newAttribute">New DrawingFrameAttribute</param>
        /// <param name="overwriteExistingEntry">true: if an entry exists and ident is the same, the old entry is replaced by the new one.</param>
        public void Add(DrawingFrameAttribute newAttribute, bool overwriteExistingEntry)
        {
            try
            {
                if ((newAttribute != null) && (m_Attributes != null))
                {
                    // Without overwrite, an existing entry for the same ident is kept and the new
                    // one is dropped silently.
                    if (overwriteExistingEntry || (m_Attributes.ContainsKey(newAttribute.Ident) == false))
                    {
                        // Unlike the other members, this does not reject an empty ident, so an
                        // attribute with an empty ident can be stored but not found through
                        // Contains or Get.
                        m_Attributes[newAttribute.Ident] = newAttribute;
                    }
                }
            }
            catch (Exception)
            {
            }
        } //Add()

        public void Add(DrawingFrameAttribute item)
        {
            // Defaults to replacing an entry with the same ident.
            this.Add(item, true);
        }

        public void Clear()
        {
            try
            {
                if (m_Attributes != null)
                {
                    m_Attributes.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        public bool Contains(DrawingFrameAttribute item)
        {
            try
            {
                if (m_Attributes == null)
                    return false;

                if (item == null)
                    return false;

                if (String.IsNullOrEmpty(item.Ident))
                    return false;

                return m_Attributes.ContainsKey(item.Ident);
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void CopyTo(DrawingFrameAttribute[] array, int arrayIndex)
        {
            // Copies as many as fit and stops at the end of the array without raising an error; a
            // negative index is not checked.
            if (array != null && arrayIndex < array.Length && m_Attributes != null)
            {
                int i = arrayIndex;
                foreach (DrawingFrameAttribute attr in m_Attributes.Values)
                {
                    if (i >= array.Length)
                    {
                        //No more space on the target side.
                        break;
                    }

                    array[i] = attr;
                    i += 1;
                }
            }
        }

        public int Count
        {
            get { return (m_Attributes == null ? 0 : m_Attributes.Count); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(DrawingFrameAttribute item)
        {
            try
            {
                if (m_Attributes == null)
                    return false;

                if (item == null)
                    return false;

                if (String.IsNullOrEmpty(item.Ident))
                    return false;

                // Removes only when the stored entry's UserDefined flag equals the given item's,
                // so an item with the matching flag can remove even an attribute that is not user
                // defined.
                if (m_Attributes.ContainsKey(item.Ident) && (m_Attributes[item.Ident].UserDefined == item.UserDefined))
                {
                    return m_Attributes.Remove(item.Ident);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns true, when the specified attribute ident is user defined, in other words: it was
        /// added manually.
        /// </summary>
        /// <param name="ident">Attribute ident</param>
        /// <returns>true, if user defined, false otherwise. Returns false on exceptions.</returns>
        public bool IsUserDefined(string ident)
        {
            try
            {
                if (m_Attributes == null)
                    return false;

                if (String.IsNullOrEmpty(ident))
                    return false;

                if (m_Attributes.ContainsKey(ident))
                {
                    return m_Attributes[ident].UserDefined;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
        #endregion //Collection Members

    } //DrawingFrameAttributeCollection
}
