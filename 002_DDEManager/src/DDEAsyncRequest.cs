using System;


namespace DDEManager {
  /// <summary>
  /// Class that encapsulates an asynchronous DDE request.
  /// </summary>
  internal sealed class DDEAsyncRequest {

    /// <summary>
    /// Stored upper-cased by every caller in this library, so it matches buffer and subscription
    /// keys.
    /// </summary>
    public string Item;
    /// <summary>
    /// Set only after Begin* returns; the completion callback must not rely on it being assigned
    /// yet.
    /// </summary>
    public IAsyncResult AsyncRes;
    public DDEConnection Owner;


    public DDEAsyncRequest(string item, DDEConnection owner) {
      Item = item;
      Owner = owner;
    }
  }
}
