using System;


namespace DDEManager {
  /// <summary>
  /// The exception thrown if a <see cref="DDEConnection"/> cannot connect.
  /// </summary>
  [Serializable]
  public class DDEConnectionException : DDEManagerException {

    public DDEConnectionException(string message) : base(message) { }

    public DDEConnectionException(string message, Exception inner) : base(message, inner) { }
  }
}
