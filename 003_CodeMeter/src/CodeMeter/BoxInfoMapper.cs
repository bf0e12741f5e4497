/*
 * Converts authentication options into a numeric access-flag and key-source pair, and copies a
 * box-info record field by field into an extended header. Both are static helpers, and the private
 * constructor keeps the class from being instantiated.
 */
using System;

namespace CodeMeter;

internal class BoxInfoMapper
{
    private BoxInfoMapper()
    {
    }

    /// <summary>
    /// Splits option into two independent parts: the bits under Extended2 choose accessFlags and
    /// the bits under KeysourceMask choose keySource. It returns false as soon as either part holds
    /// a value not listed. If the first part fails, both outs are 0; if the second fails,
    /// accessFlags is already set and keySource is 0. Callers must therefore check the result
    /// before using either out.
    /// </summary>
    internal static bool TryParseOption(CmAuthenticate.Option option, out int accessFlags, out int keySource)
    {
        accessFlags = 0;
        keySource = 0;
        CmAuthenticate.Option mode = option & CmAuthenticate.Option.Extended2;
        // Above the threshold, only Serial (32) and Extended2 (64) are accepted. At or below it,
        // zero gives 0, only Extended gives 16, and any other value fails.
        if ((int)mode > 65536)
        {
            if (mode == CmAuthenticate.Option.Serial)
            {
                accessFlags = 32;
            }
            else if (mode == CmAuthenticate.Option.Extended2)
            {
                accessFlags = 64;
            }
            else
            {
                return false;
            }
        }
        else if ((int)mode == 0)
        {
            accessFlags = 0;
        }
        else if (mode == CmAuthenticate.Option.Extended)
        {
            accessFlags = 16;
        }
        else
        {
            return false;
        }

        mode = option & CmAuthenticate.Option.KeysourceMask;
        // Key sources map to 0 through 4 in the listed order and Pisk maps to 7, so 5 and 6 are
        // never produced; an unlisted masked value fails.
        switch (mode)
        {
            case CmAuthenticate.Option.FirmKey:
                keySource = 0;
                break;
            case CmAuthenticate.Option.HiddenData:
                keySource = 1;
                break;
            case CmAuthenticate.Option.SecretData:
                keySource = 2;
                break;
            case CmAuthenticate.Option.BoxKey:
                keySource = 3;
                break;
            case CmAuthenticate.Option.SerialKey:
                keySource = 4;
                break;
            case CmAuthenticate.Option.Pisk:
                keySource = 7;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Scalars are copied under different names: MajorVersion goes to Status, MinorVersion to Kind,
    /// BoxKeyId to Length and UserKeyId to Version. Both Array.Copy calls need header.Nonce and
    /// header.Signature to exist and be at least as long as the source keys, or they throw.
    /// </summary>
    internal static BoxExtendedHeader ToBoxRecord(CmBoxInfo boxInfo)
    {
        BoxExtendedHeader header = new BoxExtendedHeader();
        header.Serial = boxInfo.SerialNumber;
        header.Flags = boxInfo.BoxMask;
        header.Status = boxInfo.MajorVersion;
        header.Kind = boxInfo.MinorVersion;
        header.Length = boxInfo.BoxKeyId;
        header.Version = boxInfo.UserKeyId;
        Array.Copy(boxInfo.BoxPublicKey, 0, header.Nonce, 0, boxInfo.BoxPublicKey.Length);
        Array.Copy(boxInfo.SerialPublicKey, 0, header.Signature, 0, boxInfo.SerialPublicKey.Length);
        return header;
    }
}
