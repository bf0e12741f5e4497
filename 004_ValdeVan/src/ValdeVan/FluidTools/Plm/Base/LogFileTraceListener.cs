/*
 * Appends timestamped trace output to a log file while it is registered in Trace.Listeners. Create
 * registers a listener only when the path is non-empty and its directory exists, returning null
 * otherwise or on any exception; Close unregisters it. WriteLine funnels into Write, which
 * serializes appends under a lock and retries on access-denied errors.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ValdeVan.FluidTools.Plm.Base
{
	public class LogFileTraceListener : TraceListener
	{
		public string LogFile { get; set; }

		public static LogFileTraceListener Create (string logFile)
		{
			try {
				if (!string.IsNullOrEmpty (logFile) && Directory.Exists (Path.GetDirectoryName (logFile))) {
					LogFileTraceListener listener = new LogFileTraceListener (logFile);
					Trace.Listeners.Add (listener);
					return listener;
				}
			} catch (Exception) {
				// Intentionally suppressed
			}
			return null;
		}

		#region Private API

		private readonly string m_Mutex = "Mutex";

		private LogFileTraceListener (string logFile)
		{
			Name = Path.GetFileName (logFile);
			LogFile = logFile;
		}

		#endregion

		#region Public API

		public void Close ()
		{
			Trace.Listeners.Remove (this);
		}

		public override void Write (string message)
		{
			try {
				lock (m_Mutex) {
					int retryCount = 0;
					bool written = false;
					// Up to 20 attempts 100 ms apart, so a file held by another process can block
					// the caller about two seconds before the message is dropped.
					while (!written && retryCount < 20) {
						try {
							string txt = string.Format ("{0:yyyy-MM-dd HH:mm:ss}: {1}", DateTime.Now, message);
							if (Directory.Exists (Path.GetDirectoryName (this.LogFile))) {
								File.AppendAllText (this.LogFile, txt);
							}
							written = true;
						} catch (UnauthorizedAccessException) {
							retryCount++;
							Thread.Sleep (100);
						}
					}
				}
			} catch {
				// Intentionally suppressed
			}
		}

		public override void WriteLine (string message)
		{
			try {
				Write (message + Environment.NewLine);
			} catch {
				// Intentionally suppressed
			}
		}

		#endregion
	}
}
