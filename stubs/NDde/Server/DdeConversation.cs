// Stand-in for the NDde library (no registry serves it, Windows DDE is not on this machine), written from the
// calls of part 002: one open conversation between a DdeClient and a DdeServer of this process, and the
// answers a server's poke and request handlers give.
using System;
using System.Collections.Generic;

using NDde.Client;


namespace NDde.Server {
  public sealed class DdeConversation {
    /// <summary> The client's advise loops on this conversation, by item name. </summary>
    internal readonly Dictionary<string, DdeAdviseLoop> fAdviseLoops =
      new Dictionary<string, DdeAdviseLoop>(StringComparer.OrdinalIgnoreCase);
    /// <summary> Set when either side has ended the conversation. </summary>
    internal bool fClosed;

    internal DdeConversation(DdeServer server, DdeClient client) {
      Server = server;
      Client = client;
      Topic = client.Topic;
    }

    public string Topic { get; private set; }
    internal DdeServer Server { get; private set; }
    internal DdeClient Client { get; private set; }
  }

  public enum PokeResult {
    Processed,
    NotProcessed
  }

  public sealed class RequestResult {
    public static readonly RequestResult NotProcessed = new RequestResult(null);

    public RequestResult(byte[] data) {
      Data = data;
    }

    internal byte[] Data { get; private set; }
  }
}
