/*
 * Three string marshalling modes; Custom, listed first, has the value zero.
 */
namespace System.Runtime.InteropServices
{
   internal enum StringMarshalling
{
    Custom,
    Utf8,
    Utf16,
}
}
