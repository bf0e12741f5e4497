using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

using NDde;
using NDde.Client;


namespace DDEManager {

  /// <summary>
  /// Client connections to the same upper-cased server and topic share one DdeClient, reference
  /// counted in fActiveClients.
  /// </summary>
  public sealed class DDEConnection : IDisposable {

    /// <summary> <c>true</c> if <see cref="Initialize"/> has been called. </summary>
    private static         bool fInitialized = false;
    /// <summary> a <see cref="ISynchronizeInvoke"/> object </summary>
    private static         ISynchronizeInvoke                        fSyncObj       = null;
    /// <summary> Collection of DDE clients opened by the management library. </summary>
    private static Dictionary<DdeClient, int> fActiveClients =
      new Dictionary<DdeClient, int>();

    /// <summary> The client this <see cref="DDEConnection"/> uses to communicate via DDE. </summary>
    private        DdeClient                                         fDdeClient;
    /// <summary> Maps item names to DDE data buffers. </summary>
    private Dictionary<string, CappedQueue<string>> fDataBuf =
      new Dictionary<string, CappedQueue<string>>();
    /// <summary> Maximum number of DDE data messages queued in the buffers. </summary>
    private readonly       int                                       fDataBufCapacity;
    /// <summary> DDE clipboard format used for read and write operations. </summary>
    private readonly       int                                       fTextFormat;
    /// <summary> Encoding used for read and write operations. </summary>
    private readonly       Encoding                                  fEncoding;
    /// <summary> Collection of current asynchronous DDE requests. </summary>
    private        List<DDEAsyncRequest> fAsyncRWReqs = new List<DDEAsyncRequest>();
    /// <summary> List of subscribed items. </summary>
    private        List<string>          fSubbedItems = new List<string>();
    /// <summary> <c>true</c> once this connection has released its share of the client. </summary>
    private        bool                  fDisposed = false;


    public DDEConnection(string server, string topic, int dataBufferSize, bool useUnicode) {
      // Initialize must run first so every DdeClient is created with the same synchronizing
      // object, or with none.
      if (!fInitialized) {
        throw new DDEConnectionNotInitializedException(
          "DDEConnection has not been initialized with a synchronizing object yet"
        );
      }
      if (server == null) {
        throw new ArgumentNullException("server", "Server ID cannot be null");
      }
      if (topic == null) {
        throw new ArgumentNullException("topic", "Topic ID cannot be null");
      }
      if (dataBufferSize < 1) {
        throw new ArgumentOutOfRangeException(
          "dataBufferSize",
          dataBufferSize,
          "Buffer size cannot be less than 1"
        );
      }
      fDataBufCapacity = dataBufferSize;
      if (useUnicode) {
        fTextFormat = 13; // CF_UNICODETEXT
        fEncoding = Encoding.Unicode;
      }
      else {
        fTextFormat = 1; // CF_TEXT
        fEncoding = Encoding.Default;
      }

      // Server and topic are upper-cased so that names differing only in case reuse the same
      // shared client.
      server = server.ToUpperInvariant();
      topic = topic.ToUpperInvariant();
      // The search and the new registration happen under one lock, so two constructors cannot
      // create two clients for the same pair.
      lock (fActiveClients) {
        foreach (KeyValuePair<DdeClient, int> entry in fActiveClients) {
          if (entry.Key.Service == server && entry.Key.Topic == topic) {
            fDdeClient = entry.Key;
            ++fActiveClients[fDdeClient];
            break;
          }
        }
        if (fDdeClient == null) {
          try {
            if (fSyncObj == null) {
              fDdeClient = new DdeClient(server, topic);
            }
            else {
              fDdeClient = new DdeClient(server, topic, fSyncObj);
            }
            // Registered before Connect so that the Dispose call in the catch finds a count of 1
            // and removes the entry again.
            fActiveClients[fDdeClient] = 1;
            fDdeClient.Connect();
          }
          catch (DdeException exc) {
            Dispose();
            throw new DDEConnectionException(exc.Message, exc);
          }
        }
      }
      Server = server;
      Topic = topic;
      // Each sharing connection adds its own handler, so all of them are told when the shared
      // client disconnects.
      fDdeClient.Disconnected += fOnDisconnected;
    }


    public string ErrorMsg { get; private set; }
    public string Server { get; private set; }
    public string Topic { get; private set; }
    public bool IsConnected => fDdeClient.IsConnected;


    /// <remarks>
    /// The events are guaranteed to be invoked on the same thread as
    /// when the client was created.
    /// </remarks>
    public event EventHandler Disconnected;


    /// <summary>
    /// Initializes the library. Must be called prior to using any
    /// methods and constructors in this class.
    /// </summary>
    /// <param name="synchronizingObject">
    /// A <see cref="ISynchronizeInvoke"/> object used to marshal calls
    /// to the other threads.
    /// </param>
    /// <returns>
    /// <para><c>true</c> on success, <c>false</c> otherwise.</para>
    /// </returns>
    public static bool Initialize(ISynchronizeInvoke synchronizingObject) {
      // A second call returns false and keeps the first synchronizing object, because existing
      // clients already use it.
      if (fInitialized) {
        return false;
      }
      fSyncObj = synchronizingObject;
      fInitialized = true;
      return true;
    }

    /// <returns>
    /// <para><c>null</c> if no data was read for <paramref name="item"/> yet</para>
    /// <para>or</para>
    /// <para>the first queued not-yet-read data item for <paramref name="item"/>.</para>
    /// </returns>
    public string GetNextData(string item) {
      if (item == null) {
        return null;
      }
      // Buffers are keyed by upper-cased item names, so lookups must be upper-cased too.
      item = item.ToUpperInvariant();
      lock (fDataBuf) {
        if (!fDataBuf.ContainsKey(item)) {
          return null;
        }
        CappedQueue<string> queue = fDataBuf[item];
        Debug.Assert(queue.Count > 0);
        // An empty queue is never left in the map; this only clears up if that rule was broken.
        if (queue.Count == 0) {
          fDataBuf.Remove(item);
          return null;
        }
        string data = queue.Dequeue();
        // The key is removed when the last value is taken, so the null return for a missing key
        // also means "nothing left".
        if (queue.Count == 0) {
          fDataBuf.Remove(item);
        }
        return data;
      }
    }

    /// <returns>
    /// <para><c>null</c> if no data was read for <paramref name="item"/> yet</para>
    /// <para>or</para>
    /// <para>an array containing the not-yet-read data for
    /// <paramref name="item"/>.</para>
    /// </returns>
    public string[] GetAllData(string item) {
      if (item == null) {
        return null;
      }
      item = item.ToUpperInvariant();
      lock (fDataBuf) {
        if (!fDataBuf.ContainsKey(item)) {
          return null;
        }
        CappedQueue<string> queue = fDataBuf[item];
        // The whole queue is taken out of the map at once, so the values returned are never read
        // twice.
        fDataBuf.Remove(item);
        Debug.Assert(queue.Count > 0);
        if (queue.Count > 0) {
          return queue.ToArray();
        }
        else {
          return null;
        }
      }
    }

    public string Read(string item, int timeout) {
      if (item == null) {
        ErrorMsg = "Cannot read null item";
        return null;
      }
      ErrorMsg = null;
      try {
        byte[] data = fDdeClient.Request(item, fTextFormat, timeout);
        // DDE text data ends with a terminating null, which is not part of the value.
        return fEncoding.GetString(data).TrimEnd('\0');
      }
      catch (DdeException exc) {
        ErrorMsg = exc.Message;
        return null;
      }
    }

    public bool ReadAsync(string item) {
      if (item == null) {
        ErrorMsg = "Cannot read null item";
        return false;
      }
      ErrorMsg = null;
      item = item.ToUpperInvariant();
      try {
        DDEAsyncRequest req = new DDEAsyncRequest(item, this);
        // The request is added to the list only after BeginRequest succeeds; a failing call leaves
        // nothing to abandon.
        req.AsyncRes = fDdeClient.BeginRequest(
          item, fTextFormat, fOnReadComplete, req
        );
        lock (fAsyncRWReqs) {
          fAsyncRWReqs.Add(req);
        }
        return true;
      }
      catch (DdeException exc) {
        ErrorMsg = exc.Message;
        return false;
      }
    }

    /// <returns>
    /// <para><c>true</c> if <paramref name="data"/> was written to
    /// <paramref name="item"/>,</para>
    /// <para><c>false</c> otherwise</para>
    /// </returns>
    public bool Write(string item, string data, int timeout) {
      if (item == null) {
        ErrorMsg = "Cannot write null item";
        return false;
      }
      ErrorMsg = null;
      try {
        fDdeClient.Poke(
          item, fEncoding.GetBytes(data + "\0"), fTextFormat, timeout
        );
        return true;
      }
      catch (DdeException exc) {
        ErrorMsg = exc.Message;
        return false;
      }
    }

    /// <returns>
    /// <para><c>true</c> if <paramref name="data"/> was written to
    /// <paramref name="item"/>,</para>
    /// <para><c>false</c> otherwise</para>
    /// </returns>
    public bool WriteAsync(string item, string data) {
      if (item == null) {
        ErrorMsg = "Cannot write null item";
        return false;
      }
      ErrorMsg = null;
      item = item.ToUpperInvariant();
      try {
        byte[] dataBytes = fEncoding.GetBytes(data + "\0");
        DDEAsyncRequest req = new DDEAsyncRequest(item, this);
        req.AsyncRes = fDdeClient.BeginPoke(
          item, dataBytes, fTextFormat, fOnWriteComplete, req
        );
        lock (fAsyncRWReqs) {
          fAsyncRWReqs.Add(req);
        }
        return true;
      }
      catch (Exception exc) {
        // An encoding failure is reported through ErrorMsg like a DDE error; any other exception
        // goes to the caller.
        if (exc is DdeException || exc is EncoderFallbackException) {
          ErrorMsg = exc.Message;
          return false;
        }
        else {
          throw;
        }
      }
    }

    public bool Subscribe(string item) {
      if (item == null) {
        ErrorMsg = "Cannot subscribe to null item";
        return false;
      }
      ErrorMsg = null;
      item = item.ToUpperInvariant();
      try {
        DDEAsyncRequest req = new DDEAsyncRequest(item, this);
        req.AsyncRes = fDdeClient.BeginStartAdvise(
          item, fTextFormat, true, true, fOnStartAdviseComplete, req, this
        );
        return true;
      }
      catch (DdeException exc) {
        ErrorMsg = exc.Message;
        return false;
      }
    }

    public bool Unsubscribe(string item) {
      if (item == null) {
        ErrorMsg = "Cannot unsubscribe from null item";
        return false;
      }
      ErrorMsg = null;
      item = item.ToUpperInvariant();
      lock (fSubbedItems) {
        Debug.Assert(fSubbedItems.Count > 0);
        // Only items whose StartAdvise completed are in the list, so an item with a pending
        // Subscribe cannot be unsubscribed yet.
        if (!fSubbedItems.Contains(item)) {
          ErrorMsg = "Not subscribed to item \"" + item + "\"";
          return false;
        }
      }
      try {
        DDEAsyncRequest req = new DDEAsyncRequest(item, this);
        req.AsyncRes = fDdeClient.BeginStopAdvise(item, fOnStopAdviseComplete, req);
        return true;
      }
      catch (DdeException exc) {
        ErrorMsg = exc.Message;
        return false;
      }
    }


    // destructor
    ~DDEConnection() {
      fDispose(false);
    }

    public void Dispose() {
      fDispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The count drops by one per connection; the shared client is disposed only when no connection
    /// uses it any more.
    /// </summary>
    private void fDispose(bool dispose) {
      if (fDdeClient == null) {
        // we are already disposed!
        return;
      }
      lock (fActiveClients) {
        if (fDisposed) {
          return;
        }
        fDisposed = true;
        Debug.Assert(fActiveClients[fDdeClient] > 0);
        --fActiveClients[fDdeClient];
        if (fActiveClients[fDdeClient] == 0) {
          // remove from active DdeClients
          fActiveClients.Remove(fDdeClient);
          // dispose of client, if desired
          if (dispose) {
            // In the finalizer the client is not disposed, as it may already have been finalized
            // itself.
            fDdeClient.Dispose();
          }
          // clear client reference
          fDdeClient = null;
        }
        else {
          // unsubscribe from items
          fDdeClient.Advise -= fOnAdvise;
          // When other connections still share the client, this connection's subscriptions and
          // pending requests are stopped so they cannot reach it after disposal.
          string[] items;
          lock (fSubbedItems) {
            // Copied first because Unsubscribe locks fSubbedItems itself, and the list is changed
            // later by the stop-advise callback.
            items = fSubbedItems.ToArray();
          }
          foreach (string item in items) {
            Unsubscribe(item);
          }
          // stop asynchronous requests
          lock (fAsyncRWReqs) {
            foreach (DDEAsyncRequest req in fAsyncRWReqs.ToArray()) {
              fDdeClient.Abandon(req.AsyncRes);
              fAsyncRWReqs.Remove(req);
            }
          }
        }
      }
    }


    private void fAppendToReadData(string item, string data) {
      lock (fDataBuf) {
        if (!fDataBuf.ContainsKey(item)) {
          fDataBuf[item] = new CappedQueue<string>(fDataBufCapacity);
        }
        // When the buffer is full, the oldest value is dropped to make room for the new one.
        fDataBuf[item].Enqueue(data.TrimEnd('\0'));
      }
    }

    private void fOnAdvise(object sender, DdeAdviseEventArgs args) {
      // The shared client raises Advise for every connection's subscriptions; only those whose
      // state is this connection are kept.
      if (args.State != this) {
        return;
      }
      lock (fSubbedItems) {
        if (!fSubbedItems.Contains(args.Item)) {
          // programming error or race condition
          return;
        }
      }

      // store advised data, dropping oldest if buffer is full
      fAppendToReadData(args.Item, fEncoding.GetString(args.Data));
    }

    private void fOnDisconnected(object sender, DdeDisconnectedEventArgs args) {
      Disconnected?.Invoke(this, EventArgs.Empty);
      // The handler is removed after the first disconnect, so the event is raised once per
      // connection.
      fDdeClient.Disconnected -= fOnDisconnected;
    }

    private void fOnReadComplete(IAsyncResult ar) {
      DDEAsyncRequest req = (DDEAsyncRequest)ar.AsyncState;
      lock (fAsyncRWReqs) {
        // An empty list means fDispose has already abandoned every request, so the reply is thrown
        // away.
        if (fAsyncRWReqs.Count == 0) {
          // this should not happen
          return;
        }
        fAsyncRWReqs.Remove(req);
      }

      // store reply, dropping oldest if buffer is full
      try {
        fAppendToReadData(req.Item, fEncoding.GetString(fDdeClient.EndRequest(ar)));
      }
      catch (DdeException) {
        return;
      }
    }

    private void fOnWriteComplete(IAsyncResult ar) {
      DDEAsyncRequest req = (DDEAsyncRequest)ar.AsyncState;
      lock (fAsyncRWReqs) {
        if (fAsyncRWReqs.Count == 0) {
          // this should not happen
          return;
        }
        fAsyncRWReqs.Remove(req);
      }
      try {
        fDdeClient.EndPoke(ar);
      }
      catch (Exception exc) {
        // Failed pokes are dropped without a report, since no caller is waiting for the result.
        if (exc is ArgumentException || exc is ArgumentNullException
         || exc is DdeException) {
          return;
        }
        else {
          throw;
        }
      }
    }

    private void fOnStartAdviseComplete(IAsyncResult ar) {
      DDEAsyncRequest req = (DDEAsyncRequest)ar.AsyncState;
      try {
        fDdeClient.EndStartAdvise(ar);
      }
      catch (Exception exc) {
        // A failed StartAdvise leaves the item unsubscribed, so Subscribe has no lasting effect.
        if (exc is ArgumentException || exc is ArgumentNullException
         || exc is DdeException) {
          return;
        }
        else {
          throw;
        }
      }
      lock (fSubbedItems) {
        fSubbedItems.Add(req.Item);
        // The Advise handler is attached only for the first subscribed item, so it is never
        // attached twice.
        if (fSubbedItems.Count == 1) {
          fDdeClient.Advise += fOnAdvise;
        }
      }
    }

    private void fOnStopAdviseComplete(IAsyncResult ar) {
      DDEAsyncRequest req = (DDEAsyncRequest)ar.AsyncState;
      try {
        fDdeClient.EndStopAdvise(ar);
      }
      catch (DdeException) {
        return;
      }
      lock (fSubbedItems) {
        fSubbedItems.Remove(req.Item);
        // The handler is detached again once no item remains subscribed.
        if (fSubbedItems.Count == 0) {
          fDdeClient.Advise -= fOnAdvise;
        }
      }
    }
  }
}
