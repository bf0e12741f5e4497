/*
 * Converts Keys values, modifier bits included, into display labels, and into and out of a
 * space-separated stored form. RemoveModifiers splits a combination into a bare key plus Shift,
 * Alt and Control flags. GetKeysString builds the label from those parts; it takes the key text
 * from CodeToString, which checks two fixed tables before asking the active keyboard layout.
 * GetXmlRepresentation writes enum names separated by spaces, and ConvertStringToKeys ORs such
 * tokens back together. TranslationDic is static state shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace RenlaRix
{
    public static class KeysConverter
    {
        /// <summary>
        /// Entries are keyed by "~Key" plus a Keys name, e.g. "~KeyF10". GetKeysString consults
        /// this table through TranslateString, but any non-blank text from CodeToString still takes
        /// precedence over it.
        /// </summary>
        public static Dictionary<string, string> TranslationDic { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// maps keycode to string for those keys where the keycode value has a a different
        /// representation as string in different languages. E.g. 
        /// Keys.D0 = in German is usually "null"
        /// </summary>
        private static Dictionary<Keys, string> ManualKeyToStringMapping = new Dictionary<Keys, string>
        {
            { Keys.D0, "0" },
            { Keys.D1, "1" },
            { Keys.D2, "2" },
            { Keys.D3, "3" },
            { Keys.D4, "4" },
            { Keys.D5, "5" },
            { Keys.D6, "6" },
            { Keys.D7, "7" },
            { Keys.D8, "8" },
            { Keys.D9, "9" },
            { Keys.Multiply, "NumPad*" },
            { Keys.Divide, "NumPad/" },
            { Keys.Subtract, "Numpad-" },
            { Keys.Add, "NumPad+" },
            { Keys.Decimal, "NumPadDec" },
        };

        /// <summary>
        /// couple of keys that contain similar characters (+, -, *, /), but that need to have the keycode as their string representation in a shortcut
        /// to work correctly
        /// E.g. the actual key "*" on the numpad has to be a Keys.Multiply and not a Keys.Alt | Keys.Multiply to be executed properly later
        /// </summary>
        private static HashSet<Keys> ReturnKeysString = new HashSet<Keys>
        {
            Keys.NumPad0,
            Keys.NumPad1,
            Keys.NumPad2,
            Keys.NumPad3,
            Keys.NumPad4,
            Keys.NumPad5,
            Keys.NumPad6,
            Keys.NumPad7,
            Keys.NumPad8,
            Keys.NumPad9,
            Keys.Multiply,
            Keys.Divide,
            Keys.Subtract,
            Keys.Add,
            Keys.Decimal,
            Keys.Space,
        };
        /// <summary>
        /// Each bit is XORed away only after HasFlag confirms it is set, so the XOR always clears a
        /// bit and never sets one. Example: Control | Shift | F10 returns F10, with shiftSet and
        /// controlSet true and altSet false.
        /// </summary>
        public static Keys RemoveModifiers(Keys keyData, out bool shiftSet, out bool altSet, out bool controlSet)
        {
            shiftSet = keyData.HasFlag(Keys.Shift);
            if (shiftSet)
            {
                keyData ^= Keys.Shift;
            }

            altSet = keyData.HasFlag(Keys.Alt);
            if (altSet)
            {
                keyData ^= Keys.Alt;
            }

            controlSet = keyData.HasFlag(Keys.Control);
            if (controlSet)
            {
                keyData ^= Keys.Control;
            }

            return keyData;
        }

        /// <summary>
        /// Resolution order is ManualKeyToStringMapping, then ReturnKeysString, then the keyboard
        /// layout through ToUnicodeEx. The five numpad operator keys are in both tables, so the
        /// manual text wins: Keys.Add gives "NumPad+", not "Add". Any exception is swallowed and
        /// yields false.
        /// </summary>
        public static bool CodeToString(Keys key, out string result)
        {
            result = "";

            if (ManualKeyToStringMapping.ContainsKey(key))
            {
                result = ManualKeyToStringMapping[key];
                return true;
            }

            if (ReturnKeysString.Contains(key))
            {
                result = key.ToString();
                return true;
            }

            try
            {
                byte[] state = new byte[256];
                if (!NativeMethods.GetKeyboardState(state))
                {
                    return false;
                }

                var k = key;
                uint rawScanCode = NativeMethods.MapVirtualKey((uint)k, 0);
                IntPtr keyboardLayout = NativeMethods.GetKeyboardLayout(0);

                // 0x10 and 0x11 are the Shift and Control virtual-key slots. Only this local copy
                // of the state is altered before translation.
                state[0x10] = 0x01;
                state[0x11] = 0x01;

                StringBuilder buf = new StringBuilder();
                int rc = NativeMethods.ToUnicodeEx((uint)k, rawScanCode, state, buf, 5, 0, keyboardLayout);

                result = buf.ToString().ToUpper();
                if (Math.Abs(rc) == 1)
                {
                    int? asciiCharCode = Encoding.UTF8.GetBytes(result)?[0];
                    if(asciiCharCode < 32) // characters below 32 are control chars that start with "^": so we rather use the keycode itself, e.g. in ^F10, ^F and 10
                    {
                        result = key.ToString();
                        return true;
                    }
                }

                if (rc < 0)
                {
                    // A negative rc means a dead key. Translating a space with the same layout
                    // consumes the pending accent, so it does not combine with a later keystroke.
                    // result already holds the dead key's text, and true is returned.
                    NativeMethods.ToUnicodeEx(32u, 32u, state, buf, 5, 0, keyboardLayout);
                }

                if(rc == 0 && key != 0) // string translation does not work for all keys: use the keycode itself as fallback
                {
                    result = key.ToString();
                    return true;
                }

                // Reached for a dead key or any printable translation, which return true with
                // upper-cased text, and for Keys.None with no translation, which returns false.
                return rc != 0;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever VkKeyScan does not throw. Dropping the high byte also drops the
        /// Shift state a character needs, so the Keys value never carries a Shift bit.
        /// </summary>
        public static bool CharToKeyCode(char input, out Keys keycode)
        {
            keycode = Keys.None;

            try
            {
                short virtualKey = NativeMethods.VkKeyScan(input);
                //Only the lower 8 bits of the return value contains the virtual-key code.
                keycode = (Keys)(virtualKey & 0xff);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool CharToKeyCode(string input, out Keys keycode)
        {
            keycode = Keys.None;

            // Accepts exactly one character. Tokens such as "F10" or "Shift" return false here and
            // fall through to the enum parse in ConvertStringToKeys.
            if(string.IsNullOrEmpty(input) || input.Length > 1)
            {
                return false;
            }

            return CharToKeyCode(input[0], out keycode);
        }

        /// <summary>
        /// transforms a string into a keyscode. Returns false, if not succesfull, <see cref="Keys.None"/> if input is empty
        /// </summary>
        /// <param name="input"></param>
        /// <param name="keycode"></param>
        public static bool ConvertStringToKeys(string input, out Keys keycode)
        {
            keycode = Keys.None;

            try
            {
                if(string.IsNullOrWhiteSpace(input))
                {
                    return false;
                }
                // Tokens are split on spaces and ORed together in any order. "F10 Shift Control",
                // the form GetXmlRepresentation writes, yields Control | Shift | F10. Single
                // characters go through the layout first, and continue and break both move on to
                // the next token. Unmatched or empty tokens are ignored, and the method still
                // returns true.
                List<string> parsingStrings = new List<string>(input.Split(' '));
                for (int i = 0; i < parsingStrings.Count; i++)
                {
                    string str = parsingStrings[i];
                    switch (str?.Trim())
                    {
                        case string key when CharToKeyCode(key, out Keys res):
                            keycode |= res;
                            continue;

                        case string key when Enum.TryParse(key, out Keys res):
                            keycode |= res;
                            break;

                        // Reverses ManualKeyToStringMapping, e.g. "NumPad*" ORs in Keys.Multiply.
                        case string key when ManualKeyToStringMapping.ContainsValue(key):
                            foreach(var keypair in ManualKeyToStringMapping)
                            {
                                if (keypair.Value == key)
                                {
                                    keycode |= keypair.Key;
                                }
                            }
                            break;

                        default:
                            break;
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
        /// Expects keyData already stripped of modifiers, as RemoveModifiers returns it. The key
        /// text is CodeToString's non-blank result if there is one, else a TranslationDic entry,
        /// else the enum name. Prefixes always come in the order Control, Alt, Shift, e.g.
        /// "*Control* + *Shift* + S" with the default texts.
        /// </summary>
        public static string GetKeysString(Keys keyData, bool shiftSet, bool altSet, bool controlSet)
        {
            string key = keyData.ToString();
            if (TranslateString("~Key" + key, out string translation))
            {
                key = translation;
            }

            if(CodeToString(keyData, out string resultString) && !string.IsNullOrWhiteSpace(resultString))
            {
                key = resultString;
            }

            string result = (controlSet ? RibbonTranslations.controlTranslation + " + " : "") 
                + (altSet ? RibbonTranslations.altTranslation + " + " : "") 
                + (shiftSet ? RibbonTranslations.shiftTranslation + " + " : "") + key;
            return result;
        }

        /// <summary>
        /// On a miss, TryGetValue overwrites translation with null, so its value is meaningful only
        /// when true is returned.
        /// </summary>
        private static bool TranslateString(string tilde, out string translation)
        {
            translation = tilde;

            if (string.IsNullOrWhiteSpace(tilde))
            {
                return false;
            }

            return TranslationDic.TryGetValue(tilde, out translation);
        }

        /// <summary>
        /// Writes the bare key's name followed by Shift, Alt and Control where present, separated
        /// by spaces. Control | Shift | F10 gives "F10 Shift Control", and Keys.None gives an empty
        /// string.
        /// </summary>
        public static string GetXmlRepresentation(Keys shortcut)
        {
            if(shortcut == Keys.None)
            {
                return "";
            }

            shortcut = RemoveModifiers(shortcut, out bool shift, out bool alt, out bool control);

            string result = shortcut.ToString() + (shift ? " " + Keys.Shift.ToString() : "") + (alt ? " " + Keys.Alt.ToString() : "") + (control ? " " + Keys.Control.ToString() : "");
            return result;
        }
    }
}
