using System;


namespace DDEManager {
  /// <summary>
  /// The exception thrown if a <see cref="DDEConnection"/> is created before
  /// <see cref="DDEConnection.Initialize"/> was called.
  /// </summary>
  [Serializable]
  public class DDEConnectionNotInitializedException : DDEConnectionException {

    public DDEConnectionNotInitializedException(string message) : base(message) { }
  }
}
