using System;
using System.Runtime.Serialization;


namespace DDEManager {
  /// <summary>
  /// The exception thrown if any DDE manager error occurs.
  /// </summary>
  [Serializable]
  public class DDEManagerException : Exception {
    
    /// <summary>
    /// Constructors only forward to Exception; this is the base type of the library's own
    /// exceptions.
    /// </summary>
    public DDEManagerException() : base() { }

    public DDEManagerException(string message) : base(message) { }

    public DDEManagerException(string message, Exception inner) : base(message, inner) { }

    /// <summary>
    /// Needed so the serializable exception can be rebuilt when deserialized.
    /// </summary>
    protected DDEManagerException(SerializationInfo info, StreamingContext context)
      : base(info, context) { }
  }
}
