using System;
using System.Threading;

namespace CodeMeter
{
	internal class ProbeSession : ConnectionBase
	{
		private readonly TimedBlockGuard blockGuard;

		private static readonly object syncRoot;

		internal ProbeSession()
		{
			blockGuard = new TimedBlockGuard();
		}

		/// <summary>
		/// Idempotent: once the Read flag is set, later calls skip base initialisation and return
		/// true.
		/// </summary>
		protected virtual bool Reset()
		{
			if ((State & FileAccessFlags.Read) != 0)
			{
				return true;
			}
			if (!base.Initialize())
			{
				return false;
			}
			State |= FileAccessFlags.Read;
			return true;
		}

		protected virtual void GetLastError()
		{
			// Clears the state before the base reset, so the next Reset call runs base
			// initialisation again.
			State = FileAccessFlags.None;
			base.Reset();
		}

		private bool ConnectToServer()
		{
			byte[] addressBytes = Api.profiling.py.GetAddressBytes();
			IpAddressBytes obj = new IpAddressBytes();
			obj.SetBytes(addressBytes[0], addressBytes[1], addressBytes[2], addressBytes[3]);
			return Connect(obj);
		}

		internal bool Probe(CodeMeterSession session, uint requestLength, uint responseLength)
		{
			return ProbeWithRetry(session, requestLength, responseLength, false);
		}

		internal bool ProbeWithRetry(CodeMeterSession session, uint requestLength, uint responseLength, bool checkTiming)
		{
			if (!CodeMeterProbe.GetInstance().IsAvailable())
			{
				ActivationClient.GetInstance().ReportError(ErrorCodes2.ServerNotFound);
				return false;
			}
			// The lock is static, so exchanges from every ProbeSession instance in the process run
			// one at a time.
			object obj = syncRoot;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(obj, ref lockTaken);
				bool result = false;
				// Starts at three tries. A start-pending server or an overload rejection raises
				// the limit to 20 for the rest of the loop.
				int attempts = 3;
				int delay = 1000;
				for (int i = 0; i < attempts; i++)
				{
					DateTime start = DateTime.UtcNow;
					result = ExchangeOnce(session, requestLength, responseLength);
					if (result && ErrorCodes2.ServerStartPending == session.LastError)
					{
						Thread.Sleep(delay);
						attempts = 20;
						continue;
					}
					if (ErrorCodes2.RequestOverloadRejected == LastError)
					{
						// Linear backoff on overload: 1000 ms after the first try, 2000 ms after
						// the second, and so on.
						Thread.Sleep((i + 1) * delay);
						attempts = 20;
						continue;
					}
					if (result)
					{
						break;
					}
					if (checkTiming && (LastError == ErrorCodes2.ServerNotFound || LastError == ErrorCodes2.SendFault))
					{
						CodeMeterProbe.GetInstance().Evaluate(true);
					}
					TimeSpan t = DateTime.UtcNow.Subtract(start);
					// Stops retrying once a single try used at least 95% of the value from
					// Api.profiling.ᜀ(). A zero LastError is then replaced with NetworkFault so
					// the report is never blank.
					if (t.TotalMilliseconds >= Api.profiling.ᜀ() * 0.95)
					{
						if (LastError == 0)
						{
							LastError = ErrorCodes2.NetworkFault;
						}
						break;
					}
				}
				// Reports LastError on every path that got past the availability check, success
				// included.
				ActivationClient.GetInstance().ReportError(LastError);
				return result;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		private bool ExchangeOnce(CodeMeterSession session, uint requestLength, uint responseLength)
		{
			uint counter = 0u;
			byte enabled = 0;
			byte reserved = 0;
			uint length = Math.Max(responseLength, 4096u);
			// Sized for the larger of the reply (at least 4096) and the request plus 56 header
			// bytes. For example, a 100-byte request needs 156 bytes.
			EnsureBufferCapacity((int)Math.Max(length, requestLength + 16u + 4u + 32u + 4u));
			if (!ConnectToServer())
			{
				return false;
			}
			uint messageLength = requestLength;
			byte[] sessionInfo;
			if (!session.TryGetSessionInfo(out sessionInfo))
			{
				LastError = ErrorCodes2.NetworkFault;
				return false;
			}
			// The payload starts at offset 16. Offset 15 is kept free for the marker byte that
			// SendRequest writes.
			Array.Copy(sessionInfo, 0, buffer, 16, Math.Min(sessionInfo.Length, buffer.Length - 1));
			byte flagByte = session.ReadFlagByte();
			bool plain = flagByte > 0;
			if (!plain)
			{
				if (!blockGuard.EncryptCbc(buffer, 16, ref messageLength))
				{
					LastError = ErrorCodes2.SendProtectionFailed;
					return false;
				}
				if (messageLength > Api.profiling.qb)
				{
					LastError = ErrorCodes2.BufferOverflow;
					return false;
				}
			}
			if (!SendRequest(buffer, 15u, messageLength, flagByte))
			{
				return false;
			}
			session.ResetCounter();
			// Keeps receiving while TryReadCounter accepts the reply. The first reply it rejects
			// is kept in buffer and checked below.
			while (true)
			{
				if (!Receive(ref length, ref enabled, ref reserved))
				{
					return false;
				}
				session.SetEnabled(enabled);
				if (!plain)
				{
					if (1u == length)
					{
						return false;
					}
					if (!blockGuard.DecryptCbc(buffer, 0, ref length))
					{
						LastError = ErrorCodes2.AnalysingDetected;
						return false;
					}
				}
				counter = 0u;
				if (!session.TryReadCounter(buffer, length, ref counter))
				{
					break;
				}
			}
			if (session.TryReadStatus(buffer, length))
			{
				LastError = ErrorCodes2.RequestOverloadRejected;
				return false;
			}
			if (!session.TryValidateResponse(buffer))
			{
				LastError = ErrorCodes2.NetworkFault;
				return false;
			}
			LastError = session.LastError;
			return true;
		}

		private bool SendRequest(byte[] A_0, uint A_1, uint A_2, byte A_3)
		{
			// Puts the marker byte just before the payload and counts it in the length, so the
			// send covers payload length + 1.
			A_0[A_1] = 160;
			A_2++;
			return SendMessage(A_0, A_1, A_2, A_3);
		}

		static ProbeSession()
		{
			syncRoot = new object();
		}
	}
}
