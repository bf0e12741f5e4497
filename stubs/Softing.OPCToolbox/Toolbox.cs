// Stand-in for the Softing OPC toolbox (OPC DA client; served by no registry), with only the types
// and members part 001 (cOPCDAReadWrite) uses, written from those callers. OPC servers are devices
// and programs that cannot be had here, so this is a plain stand-in: the toolbox core initialises,
// sessions, subscriptions and items can be made and removed, but every attempt to reach a server
// (connect, read, write, browse) fails with E_FAIL, objects stay DISCONNECTED and no value or
// callback ever arrives. The caller's own failure paths then run.
using System;
using System.Collections.Generic;

namespace Softing.OPCToolbox
{
    /// <summary>HRESULT-style result codes: 0 is success, negative values are failures.</summary>
    public enum EnumResultCode
    {
        S_OK = 0,
        E_FAIL = unchecked((int)0x80004005)
    }

    public static class ResultCode
    {
        public static bool FAILED(int result)
        {
            return result < 0;
        }
    }

    /// <summary>OPC quality of a value.</summary>
    public enum EnumQuality
    {
        GOOD = 0xC0,
        QUALITY_NOT_SET = 0xFFFF
    }

    [Flags]
    public enum EnumAccessRights
    {
        READABLE = 1,
        WRITEABLE = 2,
        READWRITEABLE = READABLE | WRITEABLE
    }

    /// <summary>A value with its quality and time stamp.</summary>
    public class ValueQT
    {
        public ValueQT() : this(null, EnumQuality.QUALITY_NOT_SET, DateTime.MinValue)
        {
        }

        public ValueQT(object data, EnumQuality quality, DateTime timeStamp)
        {
            Data = data;
            Quality = quality;
            TimeStamp = timeStamp;
        }

        public object Data { get; }
        public EnumQuality Quality { get; }
        public DateTime TimeStamp { get; }
    }
}

namespace Softing.OPCToolbox.Client
{
    public enum EnumExecutionType { SYNCHRONOUS, ASYNCHRONOUS }

    /// <summary>The state of a session, subscription or item; without a server it stays DISCONNECTED.</summary>
    public enum EnumObjectState { DISCONNECTED }

    public enum EnumOPCSpecification { DA20 }

    public enum EnumServerBrowserData { PROGID }

    /// <summary>How a request runs, and the context number of asynchronous requests.</summary>
    public class ExecutionOptions
    {
        public EnumExecutionType ExecutionType { get; set; }
        public uint ExecutionContext { get; set; }
    }

    public delegate void ValueChangedEventHandler(DaItem aDaItem, ValueQT aValue);

    public delegate void DataChangedEventHandler(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] errors);

    public delegate void SubscriptionReadEventHandler(DaSubscription aDaSubscription, uint executionContext, DaItem[] items, ValueQT[] values, int[] errors, int result);

    public delegate void SubscriptionWriteEventHandler(DaSubscription aDaSubscription, uint executionContext, DaItem[] items, ValueQT[] values, int[] errors, int result);

    /// <summary>The toolbox core: one per process, holding the sessions.</summary>
    public class Application
    {
        private readonly List<DaSession> sessions = new List<DaSession>();

        public static Application Instance { get; } = new Application();

        /// <summary>Starts the core; nothing outside the process is needed for that.</summary>
        public int Initialize()
        {
            return (int)EnumResultCode.S_OK;
        }

        internal void AddDaSession(DaSession session)
        {
            lock (sessions)
                sessions.Add(session);
        }

        public int RemoveDaSession(DaSession session)
        {
            lock (sessions)
                return sessions.Remove(session) ? (int)EnumResultCode.S_OK : (int)EnumResultCode.E_FAIL;
        }
    }

    /// <summary>A connection to the OPC DA server at a URL; no server can be reached here.</summary>
    public class DaSession
    {
        private readonly List<DaSubscription> subscriptions = new List<DaSubscription>();

        public DaSession(string url)
        {
            Application.Instance.AddDaSession(this);
        }

        public EnumObjectState CurrentState { get { return EnumObjectState.DISCONNECTED; } }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            return (int)EnumResultCode.E_FAIL;
        }

        public int Disconnect(ExecutionOptions executionOptions)
        {
            return (int)EnumResultCode.S_OK;
        }

        internal void AddDaSubscription(DaSubscription subscription)
        {
            lock (subscriptions)
                subscriptions.Add(subscription);
        }

        public int RemoveDaSubscription(DaSubscription subscription)
        {
            lock (subscriptions)
                return subscriptions.Remove(subscription) ? (int)EnumResultCode.S_OK : (int)EnumResultCode.E_FAIL;
        }
    }

    /// <summary>A group of items that a server would update at the given rate.</summary>
    public class DaSubscription
    {
        private readonly List<DaItem> items = new List<DaItem>();

        public DaSubscription(uint updateRate, DaSession session)
        {
            session?.AddDaSubscription(this);
        }

        public EnumObjectState CurrentState { get { return EnumObjectState.DISCONNECTED; } }

        public DaItem[] ItemList
        {
            get { lock (items) return items.ToArray(); }
        }

        // No server sends data or completes a request here, so these events are never raised and keep no handlers.
        public event DataChangedEventHandler DataChanged { add { } remove { } }
        public event SubscriptionReadEventHandler ReadCompleted { add { } remove { } }
        public event SubscriptionWriteEventHandler WriteCompleted { add { } remove { } }

        internal void AddDaItem(DaItem item)
        {
            lock (items)
                items.Add(item);
        }

        public int RemoveDaItem(DaItem item)
        {
            lock (items)
                return items.Remove(item) ? (int)EnumResultCode.S_OK : (int)EnumResultCode.E_FAIL;
        }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            return (int)EnumResultCode.E_FAIL;
        }

        public int Disconnect(ExecutionOptions executionOptions)
        {
            return (int)EnumResultCode.S_OK;
        }

        /// <summary>Reading needs the server, so it fails with a failure result for every item.</summary>
        public int Read(uint waitTime, DaItem[] items, out ValueQT[] values, out int[] results, ExecutionOptions executionOptions)
        {
            values = null;
            results = Failed(items);
            return (int)EnumResultCode.E_FAIL;
        }

        /// <summary>Writing needs the server, so it fails with a failure result for every item.</summary>
        public int Write(DaItem[] items, ValueQT[] values, out int[] results, ExecutionOptions executionOptions)
        {
            results = Failed(items);
            return (int)EnumResultCode.E_FAIL;
        }

        private static int[] Failed(DaItem[] items)
        {
            var results = new int[items?.Length ?? 0];
            for (int i = 0; i < results.Length; i++)
                results[i] = (int)EnumResultCode.E_FAIL;
            return results;
        }
    }

    /// <summary>An item of a server's address space; without a server it has no value, type or rights.</summary>
    public class DaItem
    {
        public DaItem(string id, DaSubscription subscription)
        {
            Id = id;
            subscription?.AddDaItem(this);
        }

        public string Id { get; }
        public ValueQT ValueQT { get; } = new ValueQT();
        public Type NativeDatatype { get { return null; } }
        public EnumAccessRights AccessRights { get { return 0; } }

        // No server sends values here, so these events are never raised and keep no handlers.
        public event ValueChangedEventHandler ValueChanged { add { } remove { } }
        public event EventHandler ValueQTChanged { add { } remove { } }

        public int Connect(bool deep, bool active, ExecutionOptions executionOptions)
        {
            return (int)EnumResultCode.E_FAIL;
        }
    }

    /// <summary>What a server browse found about one server.</summary>
    public class ServerBrowserData
    {
        public string ProgId { get; set; } = "";
    }

    /// <summary>Lists the OPC servers of a host; no OPC server is installed here, so browsing fails.</summary>
    public class ServerBrowser
    {
        public ServerBrowser(string host)
        {
        }

        public int Browse(EnumOPCSpecification specification, EnumServerBrowserData whatData, out ServerBrowserData[] serverData, ExecutionOptions executionOptions)
        {
            serverData = new ServerBrowserData[0];
            return (int)EnumResultCode.E_FAIL;
        }
    }
}

// Imported by files of part 004 (using directives) although none of their types is used there.
namespace Softing.OPCToolbox.Server { internal static class NamespaceMarker { } }
namespace Softing.Opc.Ae { internal static class NamespaceMarker { } }
