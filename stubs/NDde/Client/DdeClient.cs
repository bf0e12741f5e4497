// Stand-in for the NDde library (no registry serves it, Windows DDE is not on this machine), written from the
// calls of part 002 (DDEConnection): a DDE client that connects by service and topic to a DdeServer of this
// process. Requests, pokes and advise loops run the server's handlers at once; the callbacks of the Begin*
// calls and the Advise and Disconnected events follow in order, on the synchronizing object's thread when one
// was given, else on a worker thread.
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using NDde.Server;


namespace NDde.Client {
  public sealed class DdeClient : IDisposable {
    private readonly ISynchronizeInvoke fSyncObj;
    private readonly object             fLock = new object();
    private          DdeConversation    fConversation;
    /// <summary> The last queued callback or event; the next one runs after it. </summary>
    private          Task               fQueue = Task.FromResult(0);


    public DdeClient(string service, string topic) : this(service, topic, null) { }

    public DdeClient(string service, string topic, ISynchronizeInvoke synchronizingObject) {
      Service = service;
      Topic = topic;
      fSyncObj = synchronizingObject;
    }


    public string Service { get; private set; }
    public string Topic { get; private set; }
    public bool IsConnected => fConversation != null;

    public event EventHandler<DdeAdviseEventArgs> Advise;
    public event EventHandler<DdeDisconnectedEventArgs> Disconnected;


    public void Connect() {
      DdeConversation conv = DdeServer.fConnect(this);
      lock (fLock) {
        fConversation = conv;
      }
    }

    /// <remarks> The server answers within this process, so no call waits for the timeout. </remarks>
    public byte[] Request(string item, int format, int timeout) {
      DdeConversation conv = fOpen();
      return conv.Server.fRequest(conv, item, format);
    }

    public void Poke(string item, byte[] data, int format, int timeout) {
      DdeConversation conv = fOpen();
      conv.Server.fPoke(conv, item, data, format);
    }

    public IAsyncResult BeginRequest(string item, int format, AsyncCallback callback, object asyncState) {
      return fBegin(callback, asyncState, conv => conv.Server.fRequest(conv, item, format));
    }

    public byte[] EndRequest(IAsyncResult asyncResult) {
      return fEnd(asyncResult);
    }

    public IAsyncResult BeginPoke(string item, byte[] data, int format, AsyncCallback callback, object asyncState) {
      return fBegin(callback, asyncState, conv => { conv.Server.fPoke(conv, item, data, format); return null; });
    }

    public void EndPoke(IAsyncResult asyncResult) {
      fEnd(asyncResult);
    }

    /// <param name="hot"> <c>true</c>: the Advise event carries the data, else only the item name. </param>
    /// <param name="acknowledge"> Events are raised one after the other in any case. </param>
    /// <param name="adviseState"> Handed to every Advise event of this loop. </param>
    public IAsyncResult BeginStartAdvise(string item, int format, bool hot, bool acknowledge,
                                         AsyncCallback callback, object asyncState, object adviseState) {
      var loop = new DdeAdviseLoop(item, format, hot, adviseState);
      return fBegin(callback, asyncState, conv => { conv.Server.fStartAdvise(conv, loop); return null; });
    }

    public void EndStartAdvise(IAsyncResult asyncResult) {
      fEnd(asyncResult);
    }

    public IAsyncResult BeginStopAdvise(string item, AsyncCallback callback, object asyncState) {
      return fBegin(callback, asyncState, conv => { conv.Server.fStopAdvise(conv, item); return null; });
    }

    public void EndStopAdvise(IAsyncResult asyncResult) {
      fEnd(asyncResult);
    }

    /// <summary> The callback of the operation is not called any more. </summary>
    public void Abandon(IAsyncResult asyncResult) {
      ((DdeAsyncResult)asyncResult).Abandoned = true;
    }

    /// <summary> Ends the conversation; the Disconnected event is only for ends that the server makes. </summary>
    public void Dispose() {
      DdeConversation conv;
      lock (fLock) {
        conv = fConversation;
        fConversation = null;
      }
      if (conv != null) {
        conv.Server.fClose(conv);
      }
    }


    internal void fOnAdvise(DdeAdviseLoop loop, byte[] data) {
      fPost(() => Advise?.Invoke(this, new DdeAdviseEventArgs(loop.Item, loop.Format, loop.Hot ? data : null, loop.State)));
    }

    internal void fOnServerDisconnect(DdeConversation conversation) {
      lock (fLock) {
        if (fConversation != conversation) {
          return;
        }
        fConversation = null;
      }
      fPost(() => Disconnected?.Invoke(this, new DdeDisconnectedEventArgs()));
    }


    private DdeConversation fOpen() {
      DdeConversation conv = fConversation;
      if (conv == null) {
        throw new DdeException("The client is not connected to " + Service + "|" + Topic + ".");
      }
      return conv;
    }

    private IAsyncResult fBegin(AsyncCallback callback, object asyncState, Func<DdeConversation, byte[]> operation) {
      DdeConversation conv = fOpen();
      var ar = new DdeAsyncResult(asyncState);
      try {
        ar.Data = operation(conv);
      }
      catch (DdeException exc) {
        ar.Error = exc;
      }
      fPost(() => {
        if (!ar.Abandoned && callback != null) {
          callback(ar);
        }
      });
      return ar;
    }

    private byte[] fEnd(IAsyncResult asyncResult) {
      var ar = (DdeAsyncResult)asyncResult;
      if (ar.Error != null) {
        throw ar.Error;
      }
      return ar.Data;
    }

    /// <summary> Queues a callback or event behind the ones queued before it. </summary>
    private void fPost(Action action) {
      if (fSyncObj != null) {
        fSyncObj.BeginInvoke(action, null);
        return;
      }
      lock (fLock) {
        fQueue = fQueue.ContinueWith(t => action(), TaskScheduler.Default);
      }
    }
  }


  /// <summary> An advise loop that a client started on an item. </summary>
  internal sealed class DdeAdviseLoop {
    public DdeAdviseLoop(string item, int format, bool hot, object state) {
      Item = item;
      Format = format;
      Hot = hot;
      State = state;
    }

    public string Item { get; private set; }
    public int Format { get; private set; }
    public bool Hot { get; private set; }
    public object State { get; private set; }
  }


  /// <summary> A Begin* operation; it has run when Begin* returns, its callback follows. </summary>
  internal sealed class DdeAsyncResult : IAsyncResult {
    private ManualResetEvent fWait;

    public DdeAsyncResult(object asyncState) {
      AsyncState = asyncState;
    }

    public byte[] Data;
    public DdeException Error;
    public volatile bool Abandoned;

    public object AsyncState { get; private set; }
    public bool IsCompleted => true;
    public bool CompletedSynchronously => false;
    public WaitHandle AsyncWaitHandle => fWait ?? (fWait = new ManualResetEvent(true));
  }
}
