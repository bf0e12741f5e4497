// Stand-in for the NDde library (no registry serves it, Windows DDE is not on this machine), written from the
// calls of part 002: the error that a failed DDE connection, request, poke or advise reports.
using System;


namespace NDde {
  [Serializable]
  public class DdeException : Exception {
    public DdeException(string message) : base(message) { }
  }
}
