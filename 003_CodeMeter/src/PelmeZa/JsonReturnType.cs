/*
 * Declares a single enum of seven result categories.
 */
using System.Web.Script.Serialization;
using System.Windows.Forms;

using EvleNia;


namespace PelmeZa
{
    /// <summary>
    /// Ok comes first, so it is zero and the enum's default value.
    /// </summary>
    public enum JsonReturnType { Ok, ClientError, TemporarilyUnreachable, ServerError, ServerNotFound, ServerFormatError, UnknownError }

}
