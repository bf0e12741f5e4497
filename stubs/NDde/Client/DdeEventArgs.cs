// Stand-in for the NDde library (no registry serves it, Windows DDE is not on this machine), written from the
// calls of part 002: the arguments of DdeClient's Advise and Disconnected events.
using System;
using System.Text;


namespace NDde.Client {
  public sealed class DdeAdviseEventArgs : EventArgs {
    private readonly byte[] fData;
    private readonly int    fFormat;

    internal DdeAdviseEventArgs(string item, int format, byte[] data, object state) {
      Item = item;
      fFormat = format;
      fData = data;
      State = state;
    }

    /// <summary> The item as the client named it when it started the advise loop. </summary>
    public string Item { get; private set; }
    /// <summary> The advise state the client handed to BeginStartAdvise. </summary>
    public object State { get; private set; }
    /// <summary> The data as the server sent it. </summary>
    public byte[] Data => fData;
    /// <summary> The data as text: 13 (CF_UNICODETEXT) is UTF-16, other formats the default code page. </summary>
    public string Text => fData == null ? null : (fFormat == 13 ? Encoding.Unicode : Encoding.Default).GetString(fData);
  }

  public sealed class DdeDisconnectedEventArgs : EventArgs {
    internal DdeDisconnectedEventArgs() { }
  }
}
