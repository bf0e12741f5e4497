// Stand-in for the NDde library (no registry serves it, Windows DDE is not on this machine), written from the
// calls of part 002 (DDEService_private): a DDE server registered under a service name in this process.
// A DdeClient connects to it by service and topic; its requests, pokes and advise loops reach the handlers
// that the derived server overrides, and Advise sends the handler's data to every client advising the item.
using System;
using System.Collections.Generic;
using System.ComponentModel;

using NDde.Client;


namespace NDde.Server {
  public abstract class DdeServer : IDisposable {
    /// <summary> The registered servers of this process; DDE names do not depend on case. </summary>
    private static readonly Dictionary<string, DdeServer> fServers =
      new Dictionary<string, DdeServer>(StringComparer.OrdinalIgnoreCase);

    private readonly ISynchronizeInvoke    fSyncObj;
    private readonly List<DdeConversation> fConversations = new List<DdeConversation>();


    public DdeServer(string service) : this(service, null) { }

    public DdeServer(string service, ISynchronizeInvoke synchronizingObject) {
      // Without a name the server takes the name of the library that declares it.
      Service = service ?? GetType().Assembly.GetName().Name;
      fSyncObj = synchronizingObject;
    }


    public string Service { get; private set; }


    public void Register() {
      lock (fServers) {
        if (fServers.ContainsKey(Service)) {
          throw new DdeException("The service " + Service + " is already registered.");
        }
        fServers.Add(Service, this);
      }
    }

    /// <summary> Ends the conversation; its client is told through its Disconnected event. </summary>
    public void Disconnect(DdeConversation conversation) {
      if (fClose(conversation)) {
        conversation.Client.fOnServerDisconnect(conversation);
      }
    }

    /// <summary> Sends the current data of the item to every client that advises it. </summary>
    public void Advise(string topic, string item) {
      DdeConversation[] convs;
      lock (fConversations) {
        convs = fConversations.ToArray();
      }
      foreach (DdeConversation conv in convs) {
        DdeAdviseLoop loop;
        lock (conv.fAdviseLoops) {
          if (!String.Equals(conv.Topic, topic, StringComparison.OrdinalIgnoreCase)
           || !conv.fAdviseLoops.TryGetValue(item, out loop)) {
            continue;
          }
        }
        byte[] data = fCall(() => OnAdvise(topic, item, loop.Format));
        if (data != null) {
          conv.Client.fOnAdvise(loop, data);
        }
      }
    }

    public void Dispose() {
      lock (fServers) {
        DdeServer registered;
        if (fServers.TryGetValue(Service, out registered) && registered == this) {
          fServers.Remove(Service);
        }
      }
      DdeConversation[] convs;
      lock (fConversations) {
        convs = fConversations.ToArray();
      }
      foreach (DdeConversation conv in convs) {
        Disconnect(conv);
      }
    }


    protected virtual bool OnBeforeConnect(string topic) {
      return true;
    }

    protected virtual void OnAfterConnect(DdeConversation conversation) { }

    protected virtual void OnDisconnect(DdeConversation conversation) { }

    protected virtual bool OnStartAdvise(DdeConversation conversation, string item, int format) {
      return true;
    }

    protected virtual PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format) {
      return PokeResult.NotProcessed;
    }

    protected virtual RequestResult OnRequest(DdeConversation conversation, string item, int format) {
      return RequestResult.NotProcessed;
    }

    protected virtual byte[] OnAdvise(string topic, string item, int format) {
      return null;
    }


    /// <summary> Opens a conversation of the client with the server registered under its service name. </summary>
    internal static DdeConversation fConnect(DdeClient client) {
      DdeServer server;
      lock (fServers) {
        fServers.TryGetValue(client.Service, out server);
      }
      if (server == null || !server.fCall(() => server.OnBeforeConnect(client.Topic))) {
        throw new DdeException("The client failed to connect to " + client.Service + "|" + client.Topic + ".");
      }
      var conv = new DdeConversation(server, client);
      lock (server.fConversations) {
        server.fConversations.Add(conv);
      }
      server.fCall(() => { server.OnAfterConnect(conv); return true; });
      // The handler may have ended the conversation again.
      if (conv.fClosed) {
        throw new DdeException("The server closed the conversation on " + client.Service + "|" + client.Topic + ".");
      }
      return conv;
    }

    /// <summary> Removes the conversation; <c>false</c> if it was closed already. </summary>
    internal bool fClose(DdeConversation conversation) {
      lock (fConversations) {
        if (!fConversations.Remove(conversation)) {
          return false;
        }
        conversation.fClosed = true;
      }
      fCall(() => { OnDisconnect(conversation); return true; });
      return true;
    }

    internal byte[] fRequest(DdeConversation conversation, string item, int format) {
      RequestResult result = fCall(() => OnRequest(conversation, item, format));
      if (result == null || result == RequestResult.NotProcessed) {
        throw new DdeException("The server did not process the request for " + item + ".");
      }
      return result.Data;
    }

    internal void fPoke(DdeConversation conversation, string item, byte[] data, int format) {
      if (fCall(() => OnPoke(conversation, item, data, format)) != PokeResult.Processed) {
        throw new DdeException("The server did not process the poke of " + item + ".");
      }
    }

    internal void fStartAdvise(DdeConversation conversation, DdeAdviseLoop loop) {
      if (!fCall(() => OnStartAdvise(conversation, loop.Item, loop.Format))) {
        throw new DdeException("The server refused the advise loop on " + loop.Item + ".");
      }
      lock (conversation.fAdviseLoops) {
        conversation.fAdviseLoops[loop.Item] = loop;
      }
    }

    internal void fStopAdvise(DdeConversation conversation, string item) {
      lock (conversation.fAdviseLoops) {
        if (!conversation.fAdviseLoops.Remove(item)) {
          throw new DdeException("There is no advise loop on " + item + ".");
        }
      }
    }

    /// <summary> Runs a handler, on the synchronizing object's thread when one was given. </summary>
    private T fCall<T>(Func<T> handler) {
      if (fSyncObj != null && fSyncObj.InvokeRequired) {
        return (T)fSyncObj.Invoke(handler, null);
      }
      return handler();
    }
  }
}
