/*
 * Collects string key/value pairs grouped by Category, creating each category's inner dictionary
 * the first time a key is added to it.
 */
using System;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Config.Base.Templates
{
    public class TemplateInfo
    {
        public enum Category
        {
            General,
            Date,
            Attributes
        }
        private Dictionary<Category, Dictionary<string, string>> keyValuePairs = new Dictionary<Category, Dictionary<string, string>>();
        /// <summary>
        /// Null or empty keys are ignored. Adding an existing key in the same category overwrites
        /// its value, and null values are stored as given.
        /// </summary>
        public void Add(string key, string value, Category category)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }
                if (!keyValuePairs.ContainsKey(category))
                {
                    keyValuePairs[category] = new Dictionary<string, string>();
                }
                keyValuePairs[category][key] = value;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns the stored dictionary itself, so edits to it change this object. For a category
        /// with no entries it returns a new empty dictionary that is not kept, so anything added to
        /// it is lost.
        /// </summary>
        public Dictionary<string, string> GetDictionaryFor(Category category)
        {
            try
            {
                if (keyValuePairs.ContainsKey(category))
                {
                    return keyValuePairs[category];
                }
                return new Dictionary<string, string>(0);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
