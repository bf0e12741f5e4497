using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace RenlaRix
{
    /// <summary>
    /// Maps each full key combination, modifiers included, to one command ident. One ident may
    /// still have several combinations.
    /// </summary>
    public class ShortcutHandler
    {
        private Dictionary<Keys, string> ShortCutDictionary { get; } = new Dictionary<Keys, string>();
        public ShortcutHandler() : base()
        {

        }

        /// <summary>
        /// Creates a new <see cref="ShortcutHandler"/> instance based on the ribbonConfig xml passed to it.
        /// </summary>
        /// <param name="ribbonConfig"></param>
        public ShortcutHandler(string ribbonConfig) : this()
        {
            ReadShortcuts(ribbonConfig);
        }

        /// <summary>
        /// Sets <paramref name="ident"/> as command to the passed <paramref name="shortcut"/>
        /// </summary>
        /// <returns>
        /// Returns true or false depending if adding the shortcut worked.
        /// E.g. it will return *false* if the shortcut is already in use
        /// </returns>
        public bool AddShortcut(Keys shortcut, string ident)
        {
            // An existing combination is never replaced; it has to be removed first. Blank idents
            // are refused.
            if (ShortCutDictionary.ContainsKey(shortcut) || string.IsNullOrWhiteSpace(ident))
            {
                return false;
            }

            ShortCutDictionary.Add(shortcut, ident);
            return true;
        }

        /// <summary>
        ///  Returns the Ident of the Command assigned to the passed Shortcut, null if none is assigned to this shortcut
        /// </summary>
        public string GetShortcut(Keys shortcut)
        {
            return this[shortcut];
        }

        public bool RemoveShortcut(Keys shortcut)
        {
            try
            {
                if (ShortCutDictionary.ContainsKey(shortcut))
                {
                    return ShortCutDictionary.Remove(shortcut);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns null when nothing is assigned. The lookup needs the exact combination: F5 and
        /// Shift|F5 are different entries.
        /// </summary>
        public string this[Keys shortcut]
        {
            get
            {
                try
                {
                    ShortCutDictionary.TryGetValue(shortcut, out string result);
                    return result;
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Will add all found shortcuts to itself, clears out the dictionary first.
        /// Shortcut will be replaced, if latter ones are assigned:
        /// e.g. if there are two xml nodes with stuff like <item shortcut="F10" id="myId1"/> and <item shortcut="F10" id="myId2"/>
        /// the shortcut F10 will point to ident "myId2" after reading shortcuts.
        /// </summary>
        public bool ReadShortcuts(string ribbonConfig)
        {
            // A blank config returns false before the table is cleared, so the current shortcuts
            // stay as they are.
            if(string.IsNullOrWhiteSpace(ribbonConfig))
            {
                return false;
            }

            try
            {
                // The table is cleared before parsing, so malformed XML leaves it empty and
                // returns false.
                ShortCutDictionary.Clear();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(ribbonConfig);

                foreach (var node in doc.SelectNodes("//*[@shortcut]"))
                {
                    // Elements whose ident or shortcut cannot be read are skipped. Because
                    // AddShortcut refuses keys already present, the first element in document
                    // order keeps a repeated shortcut.
                    if (node is XmlElement elem && RibbonConverter.GetIdent(elem, out var ident) && RibbonConverter.GetShortcut(elem, out var shortcut))
                    {
                        AddShortcut(shortcut, ident);
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns the Shortcut of the command with the current passed Ident. Returns <see cref="Keys.None"/> if no shortcut is assigned.
        /// </summary>
        public Keys GetShortCutForIdent(string ident)
        {
            if(string.IsNullOrWhiteSpace(ident) || !ShortCutDictionary.ContainsValue(ident))
            {
                return Keys.None;
            }
            foreach (var pair in ShortCutDictionary)
            {
                if (pair.Value == ident)
                {
                    return pair.Key;
                }
            }
            return Keys.None;
        }

        /// <summary>
        /// Returns a List of all currently assigned shortcuts
        /// </summary>
        public List<Keys> GetAllAssignedShortcuts()
        {
            List<Keys> result = new List<Keys>();
            foreach(var key in ShortCutDictionary.Keys)
            {
                result.Add(key);
            }

            return result;
        }
    }
}
