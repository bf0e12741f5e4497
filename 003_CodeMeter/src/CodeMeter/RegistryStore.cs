/*
 * Reads settings from one subkey path opened under two registry roots. A lookup tries the primary
 * root first, then the secondary, then falls back to a caller default. Close releases whichever
 * keys were opened.
 */
using Microsoft.Win32;

namespace CodeMeter;

internal class RegistryStore
{
    private readonly RegistryKey primaryKey;

    private readonly RegistryKey secondaryKey;

    public RegistryStore(string subKeyPath)
    {
        primaryKey = RegistryRoots.OpenKey(RegistryRoots.GetPrimaryRoot(), subKeyPath);
        secondaryKey = RegistryRoots.OpenKey(RegistryRoots.GetSecondaryRoot(), subKeyPath);
    }

    public void Close()
    {
        if (primaryKey != null)
        {
            primaryKey.Close();
        }

        if (secondaryKey != null)
        {
            secondaryKey.Close();
        }
    }

    /// <summary>
    /// A null key is skipped. The stored value is cast directly, so a value of another registry
    /// type under this name throws InvalidCastException instead of falling back.
    /// </summary>
    public int GetInt(string name, int defaultValue)
    {
        if (primaryKey != null)
        {
            object value = primaryKey.GetValue(name);
            if (value != null)
            {
                return (int)value;
            }
        }

        if (secondaryKey != null)
        {
            object value2 = secondaryKey.GetValue(name);
            if (value2 != null)
            {
                return (int)value2;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// Uses the same lookup order as GetInt; a stored value that is not a string throws on the
    /// cast.
    /// </summary>
    public string GetString(string name, string defaultValue)
    {
        if (primaryKey != null)
        {
            object value = primaryKey.GetValue(name);
            if (value != null)
            {
                return (string)value;
            }
        }

        if (secondaryKey != null)
        {
            object value2 = secondaryKey.GetValue(name);
            if (value2 != null)
            {
                return (string)value2;
            }
        }

        return defaultValue;
    }
}
