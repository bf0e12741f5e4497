using System;
using System.Diagnostics;
using System.Threading;

using DDEManager;


namespace DDEExample {
  /// <summary>
  /// A DDEService offers the item "Pressure" on the topic "Pump"; a DDEConnection to it reads it,
  /// writes it and subscribes to it, and the values that came back are printed.
  /// </summary>
  internal static class Program {
    private static int Main() {
      DDEConnection.Initialize(null);
      using (var service = new DDEService("DDEExample", null)) {
        service.RegisterItem("Pump", "Pressure", "1.5 bar", 10, 10);
        using (var connection = new DDEConnection("DDEExample", "Pump", 10, true)) {
          Console.WriteLine("read:       " + connection.Read("Pressure", 1000));

          connection.Write("Pressure", "2.0 bar", 1000);
          Console.WriteLine("written:    " + service.GetNextClientData("Pump", "Pressure"));

          connection.Subscribe("Pressure");
          service.AppendServerData("Pump", "Pressure", "2.5 bar");
          // The advised value arrives on another thread.
          string advised = null;
          var watch = Stopwatch.StartNew();
          while (advised == null && watch.ElapsedMilliseconds < 5000) {
            Thread.Sleep(10);
            advised = connection.GetNextData("Pressure");
          }
          Console.WriteLine("subscribed: " + (advised ?? "(nothing)"));
          return advised == null ? 1 : 0;
        }
      }
    }
  }
}
