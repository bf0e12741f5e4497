using System;


namespace DDEManager {
  /// <summary>
  /// The exception thrown if a <see cref="DDEService"/> cannot be registered.
  /// </summary>
  [Serializable]
  public class DDEServiceException : DDEManagerException {

    public DDEServiceException(string message, Exception inner) : base(message, inner) { }
  }
}
