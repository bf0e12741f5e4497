/*
 * Wraps one OPC DA item behind a session and subscription, and shares that connection among
 * instances through static tables keyed by server URL, item name and sync/async mode, with a
 * reference count so that the last disposing instance tears it down. Reads take one of four paths:
 * a direct polling loop on the item's cached value, a background worker that keeps a passive
 * last-read copy fresh, a timer that fills a time-sorted history, or the subscription's Read,
 * whose results arrive in ReadCompleted. Writes follow the same split: a write that polls until
 * the cached value matches, a worker that keeps pushing the latest requested value, and a single
 * fire-and-forget write. Errors and log lines go out as events and can be queued until a handler
 * attaches. m_syncList guards read-side state shared with the workers and the timer, and
 * m_syncWrite guards the pending passive write value.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;

using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System.ComponentModel;
using System.Threading;
using System.IO;

/// <summary>
/// Implements IDisposable so that Dispose lowers the shared connection count; the finalizer reaches
/// only the branch of Dispose(bool) that sets the disposed flag, so it never tears down the library
/// objects.
/// </summary>
public class cOPCDAReadWrite : IDisposable
{
    #region Events

    #region EventError
    /// <summary>
    /// Carries the exception and the name passed by the reporting method; plain text errors arrive
    /// here wrapped in a new Exception by ERROR(string, string).
    /// </summary>
    public class EventArgsError : EventArgs
    {
        public Exception Error;
        public string FunctionName;

        public EventArgsError(Exception _error, string _functionName)
        { Error = _error; FunctionName = _functionName; }
    }
    /// <summary>
    /// Raised by ERROR. When no handler is attached and buffering is on, the arguments are queued,
    /// and the next error raised after a handler attaches replays the queue in order before
    /// reporting itself.
    /// </summary>
    public event EventHandler<EventArgsError> EventError;
    #endregion

    #region EventWriteLog
    public class EventArgsLog : EventArgs
    {
        public string LogText;
        public EventArgsLog(string _logText) { LogText = _logText; }
    }
    /// <summary>
    /// Fires only from WriteLog, which does nothing unless internal logging is enabled and a log
    /// path is set, so a handler alone receives no messages.
    /// </summary>
    public event EventHandler<EventArgsLog> EventWriteLog;
    #endregion

    #region EventReadCompleted / EventWriteCompleted
    public class EventArgsReadItem : EventArgs
    {
        /// <summary>
        /// Item points at a reused instance field that the next callback overwrites in place, so a
        /// handler that keeps it beyond the call should Clone it.
        /// </summary>
        public cOPCDAReadWrite.ReadItem Item;
        public EventArgsReadItem(cOPCDAReadWrite.ReadItem _item) { Item = _item; }
    }
    /// <summary>
    /// Both completion events are raised only from handlers that Connect hooks up in asynchronous
    /// mode.
    /// </summary>
    public event EventHandler<EventArgsReadItem> EventReadCompleted;
    public event EventHandler<EventArgsReadItem> EventWriteCompleted;
    #endregion

    #region EventDataChanged
    public class EventArgsDataChanged : EventArgs
    {
        public cOPCDAReadWrite.ReadItem Item;
        public string Value;
        /// <summary>
        /// Value is captured when the arguments are built, while Item is the shared m_SDCDataRItem
        /// that later data changes overwrite.
        /// </summary>
        public EventArgsDataChanged(cOPCDAReadWrite.ReadItem _item) { Item = _item; if (Item != null) Value = Item.Value; }
    }
    /// <summary>
    /// Raised from the subscription's DataChanged callback and reports only the first changed item.
    /// </summary>
    public event EventHandler<EventArgsDataChanged> EventDataChanged;
    #endregion

    #region EventValueChanged
    public class EventArgsValueChanged : EventArgs
    {
        public cOPCDAReadWrite.ReadItem Item;
        public EventArgsValueChanged(cOPCDAReadWrite.ReadItem _item) { Item = _item; }
    }
    /// <summary>
    /// Raised from the item's own ValueChanged callback; StringValue and StringQuality on the item
    /// come from the value the server pushed.
    /// </summary>
    public event EventHandler<EventArgsValueChanged> EventValueChanged;
    #endregion

    #endregion

    #region ------------------------------ Public Member ------------------------------
    public string ExceptionText;

    // Options
    public bool PauseBetweenRetries { get; set; }
    public bool UsePassiveWriting { get; set; }

    /// <summary>
    /// When not NOTHING, the member's name replaces the item's native type name as the conversion
    /// key for writes in SetValueActive and SetValueAsync.
    /// </summary>
    public DataType ValueDataType { get; set; }
    /// <summary>
    /// Sleep between passes of the passive read worker; Initialisation sets it to 25.
    /// </summary>
    public int ReadingDiscresionInMsec { get; set; }
    /// <summary>
    /// Sleep between passes of the passive write worker; Initialisation sets it to 25.
    /// </summary>
    public int WritingDiscresionInMsec { get; set; }

    /// <summary>
    /// Passed as the retry flag to GetValueAsItem; when false the read loop checks quality once and
    /// stops.
    /// </summary>
    public bool ReadWhileValueNotMatches { get; set; }
    /// <summary>
    /// Passed as the retry flag to SetValueActive; when false only one write is issued before the
    /// final match check.
    /// </summary>
    public bool WriteWhileValueNotMatches { get; set; }

    /// <summary>
    /// Each member other than NOTHING has a case label in GetTypedObject with the same text,
    /// because ToString of the member is the lookup key; a renamed member would fall to the default
    /// case and be written as an unparsed string.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Keeps the item's native datatype name as the conversion key.
        /// </summary>
        NOTHING,
        /// <summary>
        /// == I1
        /// </summary>
        SByte,
        /// <summary>
        /// == I2
        /// </summary>
        Int16,
        /// <summary>
        /// == I4
        /// </summary>
        Int32,
        /// <summary>
        /// == I8
        /// </summary>
        Int64,
        /// <summary>
        /// == UI1
        /// </summary>
        Byte,
        /// <summary>
        /// == UI2
        /// </summary>
        UInt16,
        /// <summary>
        /// == UI4
        /// </summary>
        UInt32,
        /// <summary>
        /// == UI8
        /// </summary>
        UInt64,
        /// <summary>
        /// == R4
        /// </summary>
        Single,
        /// <summary>
        /// == R8
        /// </summary>
        Double,
        /// <summary>
        /// == BSTR
        /// </summary>
        String,
        /// <summary>
        /// == BOOL
        /// </summary>
        Bool,
        /// <summary>
        /// == DATE
        /// </summary>
        DateTime,
        /// <summary>
        /// == DECIMAL
        /// </summary>
        Decimal
    }

    /// <summary>
    /// Returns the same array as DaItems.
    /// </summary>
    public DaItem[] Items { get { return m_daItems; } }
    /// <summary>
    /// Process-wide table that maps a connection key to the instance that created the connection;
    /// later instances with the same key copy their library objects from that entry.
    /// </summary>
    public static Hashtable Connections { get { return m_connections; } }

    /// <summary>
    /// Bounds both the polling loop in GetValueAsItem and the write loop in SetValueActive.
    /// </summary>
    public int ConnectRetries { get { return m_connectRetries; } set { m_connectRetries = value; } }

    /// <summary>
    /// Read only in Connect, which runs from the constructor, so a later change has no effect on
    /// the subscription this instance already holds.
    /// </summary>
    public uint SubscriptionUpdateRate { get { return m_subscriptionUpdateRate; } set { m_subscriptionUpdateRate = value; } }
    /// <summary>
    /// Passed as the first argument of the subscription Read in GetValueAsync.
    /// </summary>
    public uint WaitingTime { get { return m_waitingTime; } set { m_waitingTime = value; } }

    /// <summary>
    /// Returns a copy of the timer history taken under the list lock, so callers can iterate while
    /// the timer keeps adding; it is null until a timer tick has produced a good read.
    /// </summary>
    public cOPCDAReadWrite.ReadItem[] ReadBehindBufferPuffer
    {
        get
        {
            lock (m_syncList)
            {
                if (m_timerReadPuffer != null)
                    return m_timerReadPuffer.ToArray();
                return null;
            }
        }
    }

    /// <summary>
    /// Set by Initialisation from the connect result or copied from the owning instance;
    /// GetValueAsItem and GetValueAsync check it, while the write paths check the session state
    /// instead.
    /// </summary>
    public bool IsConnected
    {
        get { return m_isConnected; }
        set { m_isConnected = value; }
    }

    /// <summary>
    /// Also retimes a timer that already exists, so a running timer uses the new interval at once;
    /// the default is 1000.
    /// </summary>
    public uint UpdateRateMsec { get { return m_updateRateMsec; } set { m_updateRateMsec = value; if (m_readTimer != null) m_readTimer.Interval = m_updateRateMsec; } }

    /// <summary>
    /// Setting true creates the timer once and starts it; setting false only stops it, and the
    /// timer is kept for a later restart. Ticks run timerReadPuffer_Elapsed on a thread-pool
    /// thread.
    /// </summary>
    public bool InitTimerReading
    {
        get { return m_initTimerReading; }
        set
        {
            m_initTimerReading = value;
            if (value)
            {
                if (m_readTimer == null)
                {
                    m_readTimer = new System.Timers.Timer(m_updateRateMsec);
                    m_readTimer.Elapsed += new System.Timers.ElapsedEventHandler(timerReadPuffer_Elapsed);
                }
                m_readTimer.Start();
            }
            else
            {
                if (m_readTimer != null)
                    m_readTimer.Stop();
            }
        }
    }

    /// <summary>
    /// A relative path resolves against the process's current directory; null or empty turns file
    /// logging off, and with it the log events and the message queue.
    /// </summary>
    public string LogFilePath
    {
        get { return m_LogFilePath; }
        set { m_LogFilePath = value; }
    }

    /// <summary>
    /// Gates WriteLog and the extra error line that ERROR writes to the file.
    /// </summary>
    public bool EnabledInternLog
    {
        get { return m_enabledInternLog; }
        set { m_enabledInternLog = value; }
    }

    /// <summary>
    /// Exposed so that Initialisation in another instance with the same key can adopt this session,
    /// subscription, item array and options object.
    /// </summary>
    public DaSession Connection { get { return m_daSession; } }
    public DaSubscription Subscription { get { return m_daSubscription; } }
    public DaItem[] DaItems { get { return m_daItems; } }
    public ExecutionOptions ExecutionOptions { get { return m_executionOptions; } }

    #endregion

    #region ------------------------------ Private Member ------------------------------
    /// <summary>
    /// -1 until Connect runs; 0 means the session connected.
    /// </summary>
    private int m_connectResult = -1;

    private int m_connectRetries = 20; // Wiederholungen bei einer Einzelanfrage.
    /// <summary>
    /// SetValueActive issues a new write on passes 1, 11, 21 and so on; with 20 connect retries the
    /// loop runs at most 21 passes and writes on passes 1, 11 and 21.
    /// </summary>
    private int m_retriesPerRequest = 10; // Nach wie vielen Wiederholungen neue Anfrage gestartet wird.
    private int m_retryPauseMsec = 1; // Millisekunden Abstand zwischen Wiederholungen.

    private uint m_updateRateMsec = 1000; //Millisekunden.
    /// <summary>
    /// Default update rate handed to the DaSubscription constructor in Connect.
    /// </summary>
    private uint m_subscriptionUpdateRate = 1;
    /// <summary>
    /// Default wait passed to the subscription Read.
    /// </summary>
    private uint m_waitingTime = 10;

    private string m_LogFilePath = @"opcrw.log";

    /// <summary>
    /// Set only by the private GetValue(int); 0 keeps GetValueAsItem from recording the string
    /// history.
    /// </summary>
    private int m_readPufferSize;
    /// <summary>
    /// Counts started workers; each completion handler decrements it and, once it falls below 1
    /// while disposing, calls Dispose(true) again.
    /// </summary>
    private int m_bkWorkerRunning;
    /// <summary>
    /// Set at the start of managed disposal so that worker completion handlers know to finish the
    /// disposal that was deferred.
    /// </summary>
    private bool m_disposing;
    private bool m_isConnected;
    private bool m_disposed;
    private bool m_enabledInternLog;
    private bool m_initTimerReading;
    /// <summary>
    /// Only the six-argument constructor turns this on; it enables queuing of log lines and errors
    /// while no handler is attached.
    /// </summary>
    private bool m_storeEventMsg;
    private bool m_asynchronous;
    private string m_urlServer;
    private string m_itemName;
    private object m_syncList;
    private object m_syncWrite;
    private System.Timers.Timer m_readTimer;
    /// <summary>
    /// String history of distinct consecutive values, capped at m_readPufferSize.
    /// </summary>
    private List<string> m_readPuffer;
    private List<string> m_deligatedEventMsg;
    private List<EventArgsError> m_deligatedEventErr;
    /// <summary>
    /// Timer history of cloned items, sorted by timestamp and capped at 1000 entries.
    /// </summary>
    private List<ReadItem> m_timerReadPuffer;
    private static Hashtable m_connections;
    /// <summary>
    /// Reference count per connection key, incremented for each adopting instance and decremented
    /// in Dispose.
    /// </summary>
    private static Hashtable m_connectionCounts;
    private DaSession m_daSession;
    private DaSubscription m_daSubscription;
    private DaItem[] m_daItems;
    private ExecutionOptions m_executionOptions;
    /// <summary>
    /// These ReadItem fields are reused: copyToReadItem clears and refills them in place rather
    /// than allocating, so references handed out earlier change with them.
    /// </summary>
    private ReadItem m_lastReadItem;
    private ReadItem m_wWritedItem;
    private ReadItem m_CVCValueChangedReadItem;
    private ReadItem m_SDCDataRItem;
    private ReadItem m_pasLastReadItem;
    private BackgroundWorker m_bkWorkerGet;
    private BackgroundWorker m_bkWorkerSet;
    /// <summary>
    /// The value the write worker keeps pushing; both SetValue and the worker access it under
    /// m_syncWrite.
    /// </summary>
    private string m_pasLastWrittenValue;
    #endregion

    #region ------------------------------ Constructor/Destructor ------------------------------
    /// <summary>
    /// en-US numbers use "." as the decimal separator; GetTypedObject replaces commas with dots
    /// first, so "3,5" and "3.5" both parse as 3.5 for floating types.
    /// </summary>
    private NumberFormatInfo m_myNumberFormatInfo = new CultureInfo("en-US", false).NumberFormat;
    /// <summary>
    /// Connects deep and active in asynchronous mode, with no queuing of messages.
    /// </summary>
    public cOPCDAReadWrite(string urlServer, string itemName)
    {
        Initialisation(urlServer, itemName, true, true, true);
    }
    public cOPCDAReadWrite(string urlServer, string itemName, bool asynchronous)
    {
        Initialisation(urlServer, itemName, true, true, asynchronous);
    }
    /// <summary>
    /// The buffering flag also turns on the internal file log, and both are set before
    /// Initialisation so that messages from connecting are captured.
    /// </summary>
    public cOPCDAReadWrite(string urlServer, string itemName, bool deepConnection, bool activeConnection, bool asynchronous, bool pufferingOfLogMsgAndErrors)
    {
        m_storeEventMsg = pufferingOfLogMsgAndErrors;
        m_enabledInternLog = pufferingOfLogMsgAndErrors;
        Initialisation(urlServer, itemName, deepConnection, activeConnection, asynchronous);
    }
    /// <summary>
    /// Sets defaults, normalises the URL, then either adopts a shared connection or creates one.
    /// Exceptions are reported through ERROR rather than thrown, so a constructed instance may be
    /// unconnected and callers should check IsConnected.
    /// </summary>
    private void Initialisation(string urlServer, string itemName, bool deepConnection, bool activeConnection, bool asynchronous)
    {
        try
        {
            // All to default
            PauseBetweenRetries = true;
            ValueDataType = cOPCDAReadWrite.DataType.NOTHING;
            ReadingDiscresionInMsec = 25;
            WritingDiscresionInMsec = 25;
            ReadWhileValueNotMatches = true;
            WriteWhileValueNotMatches = true;

            m_urlServer = FormatServerUrl(urlServer, true);
            m_itemName = itemName;
            m_asynchronous = asynchronous;
            m_syncList = new object();
            m_syncWrite = new object();

            String serverKey = CreateKey(m_urlServer, m_itemName, asynchronous);

            // The static tables are created by the first instance in the process.
            if (m_connectionCounts == null)
                m_connectionCounts = new Hashtable();

            // Application initialisation runs only when the connection table is first created; a
            // failure is only logged, and the connect attempt goes ahead.
            if (m_connections == null)
            {
                m_connections = new Hashtable();
                if (ResultCode.FAILED(Application.Instance.Initialize()))
                {
                    WriteLog("Failed core-initialisation of OPC: " + serverKey);
                }
            }


            // Adopting copies references, so every instance with this key drives the same item and
            // subscription. The library callbacks stay bound to the creating instance, so the
            // value, data and completion events fire on that instance and not on this one.
            if (m_connections.ContainsKey(serverKey))
            {
                // An existing connection will be used !
                cOPCDAReadWrite otbConnection = (cOPCDAReadWrite)m_connections[serverKey];
                m_daSession = otbConnection.Connection;
                m_daSubscription = otbConnection.Subscription;
                m_daItems = otbConnection.DaItems;
                m_executionOptions = otbConnection.ExecutionOptions;
                IsConnected = otbConnection.IsConnected;

                // The creating instance registered a count of 1, so the second user raises it to
                // 2.
                if (m_connectionCounts.ContainsKey(serverKey))
                {
                    int connectNumber = (int)m_connectionCounts[serverKey];
                    m_connectionCounts[serverKey] = ++connectNumber;
                }
                WriteLog("Using existing connection: " + serverKey);
            }
            else
            {
                // A new connection will be established
                m_connectResult = Connect(m_urlServer, m_itemName, deepConnection, activeConnection, asynchronous);
                // Only a successful connect is registered, so after a failure the next instance
                // with the same key tries to connect again.
                if (m_connectResult == 0)
                {
                    IsConnected = true;
                    if (m_connections != null && !m_connections.ContainsKey(serverKey))
                    {
                        m_connections.Add(serverKey, this);
                        m_connectionCounts.Add(serverKey, 1);
                        WriteLog("Created new connection: " + serverKey);
                    }
                }
                else
                {
                    IsConnected = false;
                    // The string overload of ERROR wraps this message in an Exception before
                    // reporting it.
                    ERROR("Failed creating connection: " + serverKey, "cOPCDAReadWrite");
                }
            }
        }
        catch (Exception e)
        { ERROR(e, "Initialisation"); }
    }
    /// <summary>
    /// Builds the chain of session, subscription and one item, wires callbacks, then connects. Only
    /// the session's connect result is returned, because it replaces the subscription's result.
    /// </summary>
    private int Connect(String urlServer, String itemName, bool deepConnection, bool activeConnection, bool asynchronous)
    {
        int result = -1;
        try
        {
            m_executionOptions = new ExecutionOptions();
            // ExecutionContext starts at 0 and each Read or Write request increments it, giving
            // every request its own number.
            m_executionOptions.ExecutionType = (asynchronous) ? EnumExecutionType.ASYNCHRONOUS : EnumExecutionType.SYNCHRONOUS;
            m_executionOptions.ExecutionContext = 0;

            m_daSession = new DaSession(urlServer);
            m_daSubscription = new DaSubscription(SubscriptionUpdateRate, m_daSession);
            m_daItems = new DaItem[1];
            m_daItems[0] = new DaItem(itemName, m_daSubscription);

            // Value callbacks are attached before connecting so that early updates are delivered.
            m_daItems[0].ValueChanged += new ValueChangedEventHandler(m_DaItem_ValueChanged);
            m_daItems[0].ValueQTChanged += new EventHandler(m_DaItem_ValueQTChanged);

            result = m_daSubscription.Connect(deepConnection, activeConnection, m_executionOptions);
            result = m_daSession.Connect(deepConnection, activeConnection, m_executionOptions);

            if (result != 0)
                WriteLog("Failed create connection for: " + CreateKey(urlServer, itemName, asynchronous));
            else
            {
                // Items aktivieren
                m_daSubscription.DataChanged += new DataChangedEventHandler(m_daSubscription_DataChanged);
                // In synchronous mode these callbacks are never wired, so EventReadCompleted and
                // EventWriteCompleted stay silent.
                if (asynchronous)
                {
                    m_daSubscription.ReadCompleted += new SubscriptionReadEventHandler(m_daSubscription_ReadCompleted);
                    m_daSubscription.WriteCompleted += new SubscriptionWriteEventHandler(m_daSubscription_WriteCompleted);
                }
                // Exceptions from connecting single items are swallowed, so the result still
                // reflects only the session's connect.
                try
                {
                    foreach (DaItem rItem in m_daSubscription.ItemList)
                    { rItem.Connect(deepConnection, activeConnection, m_executionOptions); }
                }
                catch { }
            }
        }
        catch (Exception e)
        { ERROR(e, "Connect"); }
        return result;
    }

    private void m_DaItem_ValueQTChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Runs only when a handler is attached: it refills the reused item from the DaItem, then
    /// overrides StringValue and StringQuality with the pushed value when one is present.
    /// </summary>
    private void m_DaItem_ValueChanged(DaItem aDaItem, ValueQT aValue)
    {
        try
        {
            if (EventValueChanged != null)
            {
                cOPCDAReadWrite.copyToReadItem(aDaItem, ref m_CVCValueChangedReadItem);

                if (aValue != null && aValue.Data != null && m_CVCValueChangedReadItem != null)
                {
                    m_CVCValueChangedReadItem.StringValue = aValue.Data.ToString();
                    m_CVCValueChangedReadItem.StringQuality = aValue.Quality;
                }

                EventValueChanged(this, new EventArgsValueChanged(m_CVCValueChangedReadItem));
            }
        }
        catch (Exception ex)
        {
            ERROR(ex, "ValueChanged");
        }
    }

    /// <summary>
    /// Copies only items[0]; with an empty or null array, whatever m_SDCDataRItem held before
    /// (possibly null) is sent again.
    /// </summary>
    private void m_daSubscription_DataChanged(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] errors)
    {
        try
        {
            if (EventDataChanged != null)
            {
                if (items != null && items.Length > 0)
                    cOPCDAReadWrite.copyToReadItem(items[0], ref m_SDCDataRItem);

                EventDataChanged(this, new EventArgsDataChanged(m_SDCDataRItem));
            }
        }
        catch (Exception ex)
        {
            ERROR(ex, "m_daSubscription_DataChanged");
        }
    }

    /// <summary>
    /// Fills the reused m_wWritedItem from the item's cached state and takes the string value and
    /// quality from the callback's first value; with no items the previous content, or null, is
    /// reported.
    /// </summary>
    private void m_daSubscription_WriteCompleted(DaSubscription aDaSubscription, uint executionContext, DaItem[] items, ValueQT[] values, int[] errors, int result)
    {
        try
        {
            if (EventWriteCompleted != null)
            {
                if (items != null && items.Length > 0 && items[0] != null)
                {
                    cOPCDAReadWrite.copyToReadItem(items[0], ref m_wWritedItem);

                    if (values != null && values.Length > 0 && values[0] != null && m_wWritedItem != null)
                    {
                        m_wWritedItem.StringQuality = values[0].Quality;
                        m_wWritedItem.StringValue = values[0].Data != null ? values[0].Data.ToString() : null;
                    }
                }

                EventWriteCompleted(this, new EventArgsReadItem(m_wWritedItem));
            }
        }
        catch (Exception ex)
        {
            ERROR(ex, "m_daSubscription_WriteCompleted");
        }
    }

    /// <summary>
    /// Copies from m_daItems[0] rather than the callback's item, while the string value and quality
    /// come from values[0].
    /// </summary>
    private void m_daSubscription_ReadCompleted(DaSubscription aDaSubscription, uint executionContext, DaItem[] items, ValueQT[] values, int[] errors, int result)
    {
        try
        {
            if (items != null && items.Length > 0 && items[0] != null)
            {
                cOPCDAReadWrite.copyToReadItem(m_daItems[0], ref m_lastReadItem);

                if (values != null && values.Length > 0 && values[0] != null && m_lastReadItem != null)
                {
                    m_lastReadItem.StringQuality = values[0].Quality;
                    m_lastReadItem.StringValue = values[0].Data != null ? values[0].Data.ToString() : null;
                }
            }

            // Quality here is the item's cached quality set by copyToReadItem, not values[0]; only
            // when it is GOOD does the passive copy get refreshed, so that GetValue(true) returns
            // it.
            if (m_lastReadItem != null && m_lastReadItem.Quality == EnumQuality.GOOD)
            {
                WriteLog("GetValueAsyncCallback: Successful read value!");
                lock (m_syncList)
                {
                    cOPCDAReadWrite.copyToReadItem(m_daItems[0], ref m_pasLastReadItem);
                }
            }
            else
                ERROR("Failed reading value: " + m_itemName, "GetValueAsyncCallback");

            // The event receives the shared m_lastReadItem even after a failed read.
            if (EventReadCompleted != null)
                EventReadCompleted(this, new EventArgsReadItem(m_lastReadItem));
        }
        catch (Exception ex)
        {
            ERROR(ex, "m_daSubscription_ReadCompleted");
        }
    }
    #endregion

    #region ------------------------------ Helper Funktionen ------------------------------
    /// <summary>
    /// Maps VARIANT-style and CLR type names to parsed values. A null value returns null; a parse
    /// error is reported and returns null, which both write paths treat as a refusal to write;
    /// unknown names pass the string through. For example ("1,5", "R8") gives 1.5 as a double, and
    /// ("300", "UI1") overflows and gives null.
    /// </summary>
    private object GetTypedObject(String value, String nativeDatatypeName)
    {
        try
        {
            if (value != null)
            {

                switch (nativeDatatypeName)
                {
                    case "I1":
                    case "SByte":
                        return sbyte.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "I2":
                    case "Int16":
                        return short.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "I4":
                    case "Int32":
                        return Int32.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "I8":
                    case "Int64":
                        return Int64.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "UI1":
                    case "Byte":
                        return Byte.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "UI2":
                    case "UInt16":
                        return UInt16.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "UI4":
                    case "UInt32":
                        return UInt32.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "UI8":
                    case "UInt64":
                        return UInt64.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "R4":
                    case "Single":
                        return Single.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "R8":
                    // Currency items are parsed as double.
                    case "CY":
                    case "Double":
                        return Double.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    case "BSTR":
                    case "String":
                        return value;

                    case "BOOL":
                    case "Bool":
                    case "Boolean":
                        // Boolean.Parse accepts only "true" or "false" in any case, with
                        // surrounding white space, so "1" fails here and yields null.
                        return Boolean.Parse(value);

                    case "DATE":
                    case "DateTime":
                        return DateTime.Parse(value, m_myNumberFormatInfo);

                    case "DECIMAL":
                    case "Decimal":
                        return Decimal.Parse(value.Replace(',', '.'), m_myNumberFormatInfo);

                    default:
                        return value;
                }
            }
        }
        catch (Exception ex)
        { ERROR(ex, "GetTypedObject"); }
        return null;
    }

    public static String FormatServerUrl(String urlServer, bool plusUrlStart)
    {
        string tmpUrlServer = urlServer;
        if (!string.IsNullOrEmpty(urlServer))
        {
            tmpUrlServer = Regex.Replace(urlServer, @"\/\{.+\}", "");

            if (plusUrlStart)
            {
                if (!Regex.IsMatch(tmpUrlServer, @"opcda:\/\/\/"))
                    tmpUrlServer = "opcda:///" + tmpUrlServer;
            }
            else
            {
                tmpUrlServer = Regex.Replace(tmpUrlServer, @"opcda:\/\/\/", "");
            }
        }
        return tmpUrlServer;
    }

    /// <summary>
    /// Returns the native type of the first item, or null when there is no item or the lookup
    /// throws.
    /// </summary>
    public Type GetValueType()
    {
        Type returnType = null;
        try
        {
            if (m_daItems != null && m_daItems.Length > 0)
                returnType = m_daItems[0].NativeDatatype;
        }
        catch (Exception ex)
        { ERROR(ex, "GetValueType"); }

        return returnType;
    }


    /// <summary>
    /// Reuses the target by clearing it, or creates it when null; a null source leaves a cleared
    /// item rather than null. Exceptions are swallowed: if the cached Data is null, ToString throws
    /// after Id, type, timestamp and quality are set, and Value stays null.
    /// </summary>
    public static void copyToReadItem(DaItem sourceItem, ref cOPCDAReadWrite.ReadItem targetItem)
    {
        try
        {
            if (targetItem == null)
                targetItem = new ReadItem();
            else
                targetItem.Clear();

            if (sourceItem == null) return;

            targetItem.Id = sourceItem.Id;
            targetItem.DataType = sourceItem.NativeDatatype;
            targetItem.StringValue = null;
            targetItem.StringQuality = EnumQuality.QUALITY_NOT_SET;
            if (sourceItem.ValueQT != null)
            {
                targetItem.TimeStamp = sourceItem.ValueQT.TimeStamp;
                targetItem.Quality = sourceItem.ValueQT.Quality;
                targetItem.Value = sourceItem.ValueQT.Data.ToString();
            }
            else
            {
                // Without a cached value the timestamp is the local time of the copy, not a server
                // time.
                targetItem.TimeStamp = DateTime.Now;
                targetItem.Quality = EnumQuality.QUALITY_NOT_SET;
                targetItem.Value = null;
            }
        }
        catch
        { }
    }
    /// <summary>
    /// Allocating variant of the copy: null for a null source, otherwise a new item filled the same
    /// way, swallowing the same exceptions.
    /// </summary>
    public static cOPCDAReadWrite.ReadItem copyToReadItem(DaItem sourceItem)
    {
        if (sourceItem == null) return null;
        cOPCDAReadWrite.ReadItem item = new ReadItem();
        try
        {
            item.Id = sourceItem.Id;
            item.DataType = sourceItem.NativeDatatype;
            item.StringValue = null;
            item.StringQuality = EnumQuality.QUALITY_NOT_SET;
            if (sourceItem.ValueQT != null)
            {
                item.TimeStamp = sourceItem.ValueQT.TimeStamp;
                item.Quality = sourceItem.ValueQT.Quality;
                item.Value = sourceItem.ValueQT.Data.ToString();
            }
            else
            {
                item.TimeStamp = DateTime.Now;
                item.Quality = EnumQuality.QUALITY_NOT_SET;
                item.Value = null;
            }
        }
        catch
        { }
        return item;
    }

    private String CreateKey(String urlServer, String itemName, bool asynchronous)
    {
        String tmpKey = itemName;
        // The "AC"/"SC" suffix keeps synchronous and asynchronous instances for the same item on
        // separate connections.
        String typ = asynchronous ? "AC" : "SC";
        try
        {
            tmpKey = urlServer + "|" + itemName + "|" + typ;
        }
        catch { }
        return tmpKey;
    }

    /// <summary>
    /// Opens the file in append mode for each call. When a log handler exists, queued lines are
    /// replayed first and the queue emptied, then the current line is raised; with no handler and
    /// buffering on, the line is queued. All of this sits inside the file block, so nothing is
    /// raised or queued when the file cannot be opened.
    /// </summary>
    private void WriteLog(String logText)
    {
        try
        {
            if (m_enabledInternLog && !String.IsNullOrEmpty(m_LogFilePath))
            {
                using (FileStream fileStream = new FileStream(m_LogFilePath, FileMode.Append))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        DateTime Now = DateTime.Now;
                        // The stamp is the short date, the short time, then seconds and
                        // milliseconds after a colon and a comma, all in the current culture, for
                        // example seconds 5 and milliseconds 7 giving ":05,007".
                        String DataStringToLog = "[" + Now.Date.ToShortDateString() +
                            "][" + Now.ToShortTimeString() + ":" + Now.Second.ToString("00") +
                            "," + Now.Millisecond.ToString("000") + "] " + logText;
                        streamWriter.WriteLine(DataStringToLog);

                        if (EventWriteLog != null)
                        {
                            if (m_deligatedEventMsg != null && m_deligatedEventMsg.Count > 0)
                            {
                                foreach (String ms in m_deligatedEventMsg)
                                    EventWriteLog(this, new EventArgsLog(ms));

                                m_deligatedEventMsg.Clear();
                            }

                            EventWriteLog(this, new EventArgsLog(DataStringToLog));
                        }
                        else if (m_storeEventMsg)
                        {
                            // Stored messages if event is not attacht
                            if (m_deligatedEventMsg == null)
                                m_deligatedEventMsg = new List<string>();
                            m_deligatedEventMsg.Add(DataStringToLog);
                        }

                    }
                }
            }
        }
        catch (Exception e)
        { ERROR(e, "WriteLog"); }
    }
    #endregion

    #region ------------------------------ IDisposable Member ------------------------------
    public void Dispose()
    {
        try
        {
            // GC.SuppressFinalize comes after Dispose(true) so that a finished disposal is not
            // repeated by the finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        catch (Exception ex)
        { ERROR(ex, "Dispose"); }
    }
    /// <summary>
    /// Managed disposal stops the timer, then cancels any busy worker and returns without setting
    /// the disposed flag; each worker's completion handler calls Dispose(true) again once the
    /// running count drops below 1. The shared connection is torn down only when its count reaches
    /// 0.
    /// </summary>
    private void Dispose(bool disposing)
    {
        try
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Managed obj
                    m_disposing = true;
                    // The timer stops first so that no new tick starts a read during teardown.
                    if (m_readTimer != null)
                    {
                        m_readTimer.Stop();
                        m_readTimer.Dispose();
                        m_readTimer = null;
                    }
                    try
                    {
                        bool someThreadCanceled = false;
                        if (m_bkWorkerGet != null && m_bkWorkerGet.IsBusy)
                        {
                            m_bkWorkerGet.CancelAsync();
                            someThreadCanceled = true;
                        }
                        if (m_bkWorkerSet != null && m_bkWorkerSet.IsBusy)
                        {
                            m_bkWorkerSet.CancelAsync();
                            someThreadCanceled = true;
                        }
                        // Leaves m_disposed false so that the deferred call from a worker
                        // completion can run the rest.
                        if (someThreadCanceled)
                            return;
                    }
                    catch (Exception ex)
                    { ERROR(ex, "Dispose_BackgroundWorkerCancelAsync"); }

                    #region Remove connection if it is the last instance !
                    String serverKey = CreateKey(m_urlServer, m_itemName, this.m_asynchronous);
                    if (m_connections != null && m_connections.ContainsKey(serverKey))
                    {
                        // Stays 0 when no count entry exists, which leads to teardown.
                        int connectNumber = 0;
                        if (m_connectionCounts != null && m_connectionCounts.ContainsKey(serverKey))
                        {
                            connectNumber = (int)m_connectionCounts[serverKey];
                            connectNumber--;
                            m_connectionCounts[serverKey] = connectNumber;
                        }
                        if (connectNumber == 0)
                        {
                            #region Remove all instances !
                            // Teardown order: disconnect the subscription, remove the items,
                            // remove the subscription from the session, disconnect the session,
                            // remove it from the application, then drop the table entries.
                            if (m_daSubscription.CurrentState != EnumObjectState.DISCONNECTED)
                                m_daSubscription.Disconnect(new ExecutionOptions());


                            if (m_daItems != null && m_daItems.Length > 0)
                            {
                                for (int i = 0; i < m_daItems.Length; i++)
                                {
                                    DaItem item = m_daItems[i];
                                    try { m_daSubscription.RemoveDaItem(item); }
                                    catch { }
                                    item = null;
                                }
                            }

                            try { m_daSession.RemoveDaSubscription(m_daSubscription); }
                            catch { }
                            m_daSubscription = null;

                            if (m_daSession.CurrentState != EnumObjectState.DISCONNECTED)
                                m_daSession.Disconnect(new ExecutionOptions());

                            try { Application.Instance.RemoveDaSession(m_daSession); }
                            catch { }
                            m_daSession = null;

                            m_executionOptions = null;

                            // Removing the key lets the next instance with the same key build a
                            // fresh connection.
                            m_connections.Remove(serverKey);
                            m_connectionCounts.Remove(serverKey);
                            #endregion
                        }
                    }
                    #endregion

                }
                // Also reached from the finalizer, where it is the only effect.
                m_disposed = true;
            }
        }
        catch (Exception ex)
        { ERROR(ex, "Dispose(bool)"); }
    }

    /// <summary>
    /// Nachdem wird das Objekt könnte Dispose nicht aufgerufen worden sein (ist ein unmanaged obj)
    /// </summary>
    ~cOPCDAReadWrite()
    {
        // With disposing false only the flag is set; the shared library objects are left in place.
        Dispose(false);
    }
    #endregion

    #region ------------------------------ Events und dessen Funktion ------------------------------
    /// <summary>
    /// Wraps the text in a new Exception so that handlers always receive an exception object.
    /// </summary>
    private void ERROR(String errorText, String functionName)
    {
        try
        {
            ERROR(new Exception(errorText), functionName);
        }
        catch { }
    }
    /// <summary>
    /// With a handler attached, any queued errors are raised first and the queue cleared, then the
    /// current one; without a handler and with buffering on, the error is queued. Independently, a
    /// non-null exception adds a line to the file log when internal logging is on.
    /// </summary>
    private void ERROR(Exception ex, String functionName)
    {
        try
        {
            if (EventError != null)
            {
                if (m_deligatedEventErr != null && m_deligatedEventErr.Count > 0)
                {
                    foreach (cOPCDAReadWrite.EventArgsError ms in m_deligatedEventErr)
                        EventError(this, ms);

                    m_deligatedEventErr.Clear();
                }

                EventError(this, new EventArgsError(ex, functionName));
            }
            else if (m_storeEventMsg)
            {
                // Stored messages if event is not attacht
                if (m_deligatedEventErr == null)
                    m_deligatedEventErr = new List<EventArgsError>();
                m_deligatedEventErr.Add(new EventArgsError(ex, functionName));
            }

            // Intern Log schreiben
            if (m_enabledInternLog && ex != null)
                WriteLog("Error: " + ex.Message + " Function: " + functionName);
        }
        catch { }
    }
    #endregion

    #region ------- PassiveReading
    /// <summary>
    /// Polls until cancelled; each pass that reads GOOD quality refreshes m_pasLastReadItem, which
    /// GetValue(true) and GetValueItem(true) return.
    /// </summary>
    private void m_bkWorkerGet_DoWork(object sender, DoWorkEventArgs e)
    {
        //Method GetValueAsItem reads a value while it did not read a good value.
        while (!m_bkWorkerGet.CancellationPending)
        {
            GetValueAsItem(ReadWhileValueNotMatches);
            Thread.Sleep(ReadingDiscresionInMsec);
        }
    }

    /// <summary>
    /// Does nothing while the field holds a worker; the completion handler clears the field, so a
    /// new worker can start only after the previous one has finished.
    /// </summary>
    private void StartAutoReading()
    {
        try
        {
            if (m_bkWorkerGet == null)
            {
                m_bkWorkerGet = new BackgroundWorker();
                m_bkWorkerGet.WorkerSupportsCancellation = true;
                m_bkWorkerGet.DoWork += new DoWorkEventHandler(m_bkWorkerGet_DoWork);
                m_bkWorkerGet.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bkWorkerGet_RunWorkerCompleted);
                m_bkWorkerGet.RunWorkerAsync();
                ++m_bkWorkerRunning;
            }
        }
        catch (Exception ex)
        { ERROR(ex, "StartAutoReading"); }
    }

    /// <summary>
    /// Runs when the loop exits after cancellation and may finish a disposal that Dispose deferred.
    /// </summary>
    private void m_bkWorkerGet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        try
        {
            m_bkWorkerGet = null;
            m_bkWorkerRunning--;
            if (m_bkWorkerRunning < 1 && m_disposing)
                this.Dispose(true);
        }
        catch { }
    }

    /// <summary>
    /// Only requests cancellation; the field keeps the worker until its completion handler runs, so
    /// a StartAutoReading in between starts nothing new.
    /// </summary>
    private void StopAutoReading()
    {
        try
        {
            if (m_bkWorkerGet != null && m_bkWorkerGet.IsBusy)
            {
                m_bkWorkerGet.CancelAsync();
            }
        }
        catch (Exception ex)
        { ERROR(ex, "StopAutoReading"); }
    }

    /// <summary>
    /// Sets the history size, runs one passive GetValue (which starts the read worker), and returns
    /// a copy of the string history taken under the list lock.
    /// </summary>
    private String[] GetValue(int pufferSize)
    {
        // Returns the last readed value
        try
        {
            m_readPufferSize = pufferSize;
            GetValue(true);
        }
        catch (Exception ex)
        { ERROR(ex, "GetValue"); }

        if (m_readPuffer != null)
        {
            lock (m_syncList)
            {
                return (m_readPuffer.ToArray());
            }
        }
        return null;
    }
    private void ClearReadPuffer()
    {
        lock (m_syncList)
        {
            if (m_readPuffer != null)
                m_readPuffer.Clear();
        }
    }


    /// <summary>
    /// Direct mode stops the read worker and reads through the polling loop. Passive mode starts
    /// the worker and returns the last good value it recorded, which can be null on the first call,
    /// before the worker has read.
    /// </summary>
    public String GetValue(bool usePassiveReading)
    {
        // Returns the last readed value
        String returnString = null;
        try
        {
            if (usePassiveReading == false)
            {
                if (m_bkWorkerGet != null && m_bkWorkerGet.IsBusy)
                    StopAutoReading();

                m_lastReadItem = GetValueAsItem(ReadWhileValueNotMatches);
                if (m_lastReadItem != null)
                    returnString = m_lastReadItem.Value;
            }
            else
            {
                StartAutoReading();

                lock (m_syncList)
                {
                    if (m_pasLastReadItem != null)
                        returnString = m_pasLastReadItem.Value;
                }
            }
        }
        catch (Exception ex)
        { ERROR(ex, "GetValue"); }
        return returnString;
    }

    /// <summary>
    /// Passive mode returns a clone, so the caller is not affected by later refreshes; direct mode
    /// returns the shared m_lastReadItem itself.
    /// </summary>
    public ReadItem GetValueItem(bool usePassiveReading)
    {
        // Returns the lastReadedItem
        try
        {
            if (usePassiveReading == false)
            {
                if (m_bkWorkerGet != null && m_bkWorkerGet.IsBusy)
                    StopAutoReading();

                return GetValueAsItem(ReadWhileValueNotMatches);
            }
            else
            {
                StartAutoReading();

                lock (m_syncList)
                {
                    if (m_pasLastReadItem != null)
                        return m_pasLastReadItem.Clone();
                    return null;
                }
            }
        }
        catch (Exception ex)
        { ERROR(ex, "GetValueItem"); }
        return null;
    }
    /// <summary>
    /// Checks connection, item, read rights and session state, then polls the quality of the item's
    /// cached value instead of issuing a Read. On GOOD quality it refreshes the last and passive
    /// copies and, when a size is set, the string history.
    /// </summary>
    private ReadItem GetValueAsItem(bool retryReadingIfFailed)
    {
        // Intern von GetValueItem und GetValue verwendet
        // Returns the readed item and fills the puffer if m_readPufferSize is greater 0.

        try
        {
            if (!IsConnected)
            {
                ERROR("Trying reading with closed connection.", "GetValue");
                return null;
            }
            if (m_daItems == null || m_daItems.Length < 1 || m_daItems[0] == null)
            {
                ERROR("Missing defined DAItem.", "GetValue");
                return null;
            }
            if (m_daItems[0].AccessRights != EnumAccessRights.READABLE && m_daItems[0].AccessRights != EnumAccessRights.READWRITEABLE)
            {
                ERROR("Item is not readable.", "GetValue");
                return null;
            }

            if (m_daSession == null || m_daSession.CurrentState == EnumObjectState.DISCONNECTED)
            {
                ERROR("Trying reading item while closed connection.", "GetValue");
                return null;
            }

            EnumQuality readQuality = EnumQuality.QUALITY_NOT_SET;
            int retries = 0;

            // With 20 connect retries the loop runs at most 20 passes; it also stops early on GOOD
            // quality or when the read worker is being cancelled.
            while (readQuality != EnumQuality.GOOD && retries++ < m_connectRetries
                && (m_bkWorkerGet == null || !m_bkWorkerGet.CancellationPending)
            )
            {
                readQuality = m_daItems[0].ValueQT.Quality;

                // Without retries exactly one quality check is made.
                if (!retryReadingIfFailed)
                    break; //-----------------------------> LOOP OUT!!! ---->
                if (PauseBetweenRetries && readQuality != EnumQuality.GOOD)
                {
                    Thread.Sleep(m_retryPauseMsec);
                }
            }

            if (readQuality == EnumQuality.GOOD)
            {
                WriteLog("GetValue: Successful read value! (" + m_daItems[0].ValueQT.Data.ToString());

                lock (m_syncList)
                {
                    cOPCDAReadWrite.copyToReadItem(m_daItems[0], ref m_lastReadItem);

                    // Records the number of passes; a read that is GOOD on the first pass stores
                    // 1.
                    if (m_lastReadItem != null)
                        m_lastReadItem.PassiveReadRetrys = retries;
                }

                try
                {
                    lock (m_syncList)
                    {
                        cOPCDAReadWrite.copyToReadItem(m_daItems[0], ref m_pasLastReadItem);
                    }
                }
                catch { }
                try
                {
                    // A value is appended only when it differs from the last entry. With size 3
                    // holding [a, b, c], a new d removes 3-3+1 = 1 entry from the front, giving
                    // [b, c, d].
                    if (m_readPufferSize > 0)
                    {
                        lock (m_syncList)
                        {
                            if (m_readPuffer == null)
                                m_readPuffer = new List<String>(m_readPufferSize);

                            object data = m_daItems[0].ValueQT.Data;
                            if (data != null)
                            {
                                if (m_readPuffer.Count < 1 || data.ToString() != m_readPuffer[m_readPuffer.Count - 1])
                                {
                                    if (m_readPuffer.Count >= m_readPufferSize)
                                        m_readPuffer.RemoveRange(0, Math.Max(0, m_readPuffer.Count - m_readPufferSize + 1));
                                    m_readPuffer.Add(data.ToString());
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                { ERROR(ex, "GetValueAsItem_ReadingPuffer"); }

                // The shared field is returned, so the caller sees later refreshes unless it
                // clones the item.
                return m_lastReadItem;
            }

            ERROR("Failed reading value: " + m_itemName, "GetValue");
        }
        catch (Exception ex)
        { ERROR(ex, "GetValue"); }
        return null;
    }

    #endregion ------- PassiveReading

    #region ------- ActiveReading
    /// <summary>
    /// Runs the same precondition checks as the polling read, stops the read worker, then issues
    /// one subscription Read with WaitingTime. A zero result is logged as success; in asynchronous
    /// mode the value arrives through m_daSubscription_ReadCompleted.
    /// </summary>
    public void GetValueAsync()
    {
        // Read non-blocking value asynchronously
        try
        {
            if (!IsConnected)
            {
                ERROR("Trying reading with closed connection.", "GetValueAsync");
                return;
            }
            if (m_daItems == null || m_daItems.Length < 1 || m_daItems[0] == null)
            {
                ERROR("Missing defined DAItem.", "GetValueAsync");
                return;
            }
            if (m_daItems[0].AccessRights != EnumAccessRights.READABLE && m_daItems[0].AccessRights != EnumAccessRights.READWRITEABLE)
            {
                ERROR("Item is not readable.", "GetValue");
                return;
            }

            if (m_daSession == null || m_daSession.CurrentState == EnumObjectState.DISCONNECTED)
            {
                ERROR("Trying reading item while closed connection.", "GetValueAsync");
                return;
            }

            if (m_bkWorkerGet != null && m_bkWorkerGet.IsBusy)
                StopAutoReading();

            ValueQT[] resultValues = null;
            int[] resultErrors = null;

            int hr = m_daSubscription.Read(m_waitingTime, m_daItems, out resultValues, out resultErrors, m_executionOptions);
            // The options object may be shared with other instances on the same connection, so
            // they all advance one counter.
            m_executionOptions.ExecutionContext++;

            if (hr == 0)
                WriteLog("GetValueAsync: Successful read value.");
            else ERROR("Failed reading value.", "GetValueAsync");
        }
        catch (Exception ex)
        { ERROR(ex, "GetValueAsync"); }
    }
    #endregion ------- ActiveReading

    #region ------- PassiveWriting
    /// <summary>
    /// lastNotWrittenValue holds the last value confirmed as written. A write happens when the
    /// pending value differs from it, or on the 12th pass in a row with an equal value, since
    /// numberOfTries is counted only while the values are equal and the pass where it is 11 passes
    /// the check. A failed write resets lastNotWrittenValue to "" so that the next pass retries.
    /// </summary>
    private void m_bkWorkerSet_DoWork(object sender, DoWorkEventArgs e)
    {
        String lastNotWrittenValue = "";
        int numberOfTries = 0;
        while (!m_bkWorkerSet.CancellationPending)
        {
            try
            {
                String tmpLastWrittenValue = null;
                lock (m_syncWrite)
                    tmpLastWrittenValue = m_pasLastWrittenValue;

                if (tmpLastWrittenValue != lastNotWrittenValue || numberOfTries++ > 10)
                {
                    ReadItem rItem = SetValueActive(tmpLastWrittenValue, WriteWhileValueNotMatches);

                    if (rItem != null && rItem.Quality == EnumQuality.GOOD)
                    {
                        lastNotWrittenValue = rItem.Value.ToString();
                        numberOfTries = 0;
                    }
                    else
                        lastNotWrittenValue = "";
                }
            }
            catch
            { }
            // The sleep runs after every pass, including those that throw, so a failing write is
            // retried only at this pace.
            Thread.Sleep(WritingDiscresionInMsec);
        }
    }

    /// <summary>
    /// Same single-worker rule as StartAutoReading, and it also adds to the running count.
    /// </summary>
    private void StartAutoWriting()
    {
        try
        {
            if (m_bkWorkerSet == null)
            {
                m_bkWorkerSet = new BackgroundWorker();
                m_bkWorkerSet.WorkerSupportsCancellation = true;
                m_bkWorkerSet.DoWork += new DoWorkEventHandler(m_bkWorkerSet_DoWork);
                m_bkWorkerSet.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bkWorkerSet_RunWorkerCompleted);
                m_bkWorkerSet.RunWorkerAsync();
                ++m_bkWorkerRunning;
            }
        }
        catch (Exception ex)
        { ERROR(ex, "StartAutoWriting"); }
    }

    private void m_bkWorkerSet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        try
        {
            m_bkWorkerSet = null;
            m_bkWorkerRunning--;
            if (m_bkWorkerRunning < 1 && m_disposing)
                Dispose(true);
        }
        catch { }
    }
    /// <summary>
    /// Unlike StopAutoReading, this disposes the worker and clears the field at once, so a new
    /// worker can start before the old loop has finished; the old worker's completion handler still
    /// decrements the running count and clears the field.
    /// </summary>
    private void StopAutoWriting()
    {
        try
        {
            if (m_bkWorkerSet != null && m_bkWorkerSet.IsBusy)
            {
                m_bkWorkerSet.CancelAsync();
                m_bkWorkerSet.Dispose();
                m_bkWorkerSet = null;
            }
        }
        catch (Exception ex)
        { ERROR(ex, "StopAutoReading"); }
    }
    /// <summary>
    /// Direct mode stops the write worker and writes through SetValueActive; passive mode starts
    /// the worker and then stores the value it should push.
    /// </summary>
    public void SetValue(String value, bool usePassiveWriting)
    {
        try
        {
            if (usePassiveWriting == false)
            {
                if (m_bkWorkerSet != null && m_bkWorkerSet.IsBusy)
                {
                    StopAutoWriting();
                }

                SetValueActive(value, WriteWhileValueNotMatches);
            }
            else
            {
                StartAutoWriting();

                lock (m_syncWrite)
                {
                    m_pasLastWrittenValue = value;
                }
            }
        }
        catch (Exception ex)
        { ERROR(ex, "SetValue"); }
    }
    #endregion ------- PassiveWriting

    #region ------- ActiveWriting
    private bool SetValue(string value)
    {
        ReadItem rItem = SetValueActive(value, WriteWhileValueNotMatches);
        return rItem != null && rItem.Quality == EnumQuality.GOOD;
    }
    /// <summary>
    /// Checks item, write rights and session state, converts the text, then writes and polls until
    /// the text of the item's cached value equals the requested text. The match is on strings, so
    /// "1.50" never equals a double's "1.5" and the loop runs to its bound. If the value already
    /// matches, no write is sent and the method succeeds with a pass count of 0.
    /// </summary>
    public ReadItem SetValueActive(String value, bool retryWritingIfFailed)
    {
        // Writes and returns the written item
        try
        {

            if (m_daItems == null || m_daItems.Length < 1 || m_daItems[0] == null)
            {
                ERROR("Missing defined DAItem.", "SetValueActive");
                return null;
            }
            if (m_daItems[0].AccessRights != EnumAccessRights.WRITEABLE && m_daItems[0].AccessRights != EnumAccessRights.READWRITEABLE)
            {
                ERROR("Item is not writable.", "SetValueActive");
                return null;
            }
            if (this.m_daSession.CurrentState == EnumObjectState.DISCONNECTED)
            {
                ERROR("Trying setting item while closed connection.", "SetValueActive");
                return null;
            }

            // The .NET type name, such as "Double" or "Int32", matches the CLR-style case labels
            // in GetTypedObject.
            String daTypeName = m_daItems[0].NativeDatatype.Name;
            if (ValueDataType != DataType.NOTHING)
                daTypeName = ValueDataType.ToString();

            object valueObj = GetTypedObject(value, daTypeName);
            if (valueObj == null)
            {
                ERROR("Value is not valide! Won't write value!", "SetValueActive");
                return null;
            }

            ValueQT[] valueList = new ValueQT[1];
            // The value goes out with quality not set and a default timestamp, so only the data
            // counts.
            valueList[0] = new ValueQT(valueObj, EnumQuality.QUALITY_NOT_SET, new DateTime());

            EnumResultCode returnCode = EnumResultCode.S_OK;
            int[] originalResult;
            int wCount = 0;
            while (
                (m_daItems[0].ValueQT.Data == null || m_daItems[0].ValueQT.Data.ToString() != value)
                && wCount++ <= m_connectRetries
                )
            {
                if ((wCount - 1) % m_retriesPerRequest == 0)
                {
                    // While the write worker is being cancelled no new write is sent, but the loop
                    // keeps polling.
                    if (m_bkWorkerSet == null || !m_bkWorkerSet.CancellationPending)
                    {
                        returnCode = (EnumResultCode)m_daSubscription.Write(m_daItems, valueList, out originalResult, m_executionOptions);
                        m_executionOptions.ExecutionContext++;
                    }
                }
                if (!retryWritingIfFailed)
                    break;

                Thread.Sleep(1);

                // The extra pause applies only while the last write failed or the cached quality
                // is not GOOD.
                if (PauseBetweenRetries)
                {
                    if (returnCode != EnumResultCode.S_OK || m_daItems[0].ValueQT.Quality != EnumQuality.GOOD)
                    {
                        Thread.Sleep(m_retryPauseMsec);
                    }

                }

            }

            // Success needs both the matching text and GOOD quality; the result is the shared
            // m_wWritedItem.
            if (m_daItems[0].ValueQT.Data != null && m_daItems[0].ValueQT.Data.ToString() == value && m_daItems[0].ValueQT.Quality == EnumQuality.GOOD)
            {
                if (m_wWritedItem == null)
                    m_wWritedItem = new ReadItem();
                else
                    m_wWritedItem.Clear();
                m_wWritedItem.TimeStamp = m_daItems[0].ValueQT.TimeStamp;
                m_wWritedItem.Value = m_daItems[0].ValueQT.Data.ToString();
                m_wWritedItem.Id = m_daItems[0].Id;
                m_wWritedItem.Quality = m_daItems[0].ValueQT.Quality;
                // Stores the number of write-loop passes, not the number of writes sent.
                m_wWritedItem.PassiveReadRetrys = wCount;

                WriteLog("Successful wrote value: " + m_itemName + " > " + value);
                return m_wWritedItem;
            }
            else
                ERROR("Failed writing value: " + m_itemName + " > " + value + " | ConnectionState=" + ((this.m_daSession == null) ? "Null" : this.m_daSession.CurrentState.ToString()) + " | SubscriptionState=" + ((this.m_daSubscription == null) ? "Null" : this.m_daSubscription.CurrentState.ToString()), "SetValueActive");

        }
        catch (Exception ex)
        { ERROR(ex, "SetValueActive"); }
        return null;
    }

    /// <summary>
    /// Runs the same checks and conversion as SetValueActive, stops the write worker, then sends
    /// one write without polling and ignores its result; in asynchronous mode completion is
    /// reported through m_daSubscription_WriteCompleted.
    /// </summary>
    public void SetValueAsync(String value)
    {
        // Write non-blocking value asynchronously
        try
        {
            if (m_daItems == null || m_daItems.Length < 1 || m_daItems[0] == null)
            {
                ERROR("Missing defined DAItem.", "SetValueAsync");
                return;
            }
            if (m_daItems[0].AccessRights != EnumAccessRights.WRITEABLE && m_daItems[0].AccessRights != EnumAccessRights.READWRITEABLE)
            {
                ERROR("Item is not writable.", "SetValue");
                return;
            }
            if (m_daSession == null || m_daSession.CurrentState == EnumObjectState.DISCONNECTED)
            {
                ERROR("Trying setting item while closed connection.", "SetValueAsync");
                return;
            }

            String daTypeName = m_daItems[0].NativeDatatype.Name;
            if (ValueDataType != DataType.NOTHING)
                daTypeName = ValueDataType.ToString();

            object valueObj = GetTypedObject(value, daTypeName);
            if (valueObj == null)
            {
                ERROR("Value if not valide! Won't write value!", "SetValueAsync");
                return;
            }

            if (m_bkWorkerSet != null && m_bkWorkerSet.IsBusy)
                StopAutoWriting();
            ValueQT[] valueList = new ValueQT[1];
            valueList[0] = new ValueQT(valueObj, EnumQuality.QUALITY_NOT_SET, new DateTime());

            int[] originalResult;
            m_daSubscription.Write(m_daItems, valueList, out originalResult, m_executionOptions);
            m_executionOptions.ExecutionContext++;
        }
        catch (Exception ex)
        { ERROR(ex, "SetValueAsync"); }
    }
    #endregion ------- ActiveWriting

    /// <summary>
    /// Each tick runs the polling read, which can block the tick for up to the retry bound, and
    /// clones the result so that later reads do not alter stored entries. A value equal to the
    /// newest entry is skipped. System.Timers.Timer can raise overlapping ticks, and the list lock
    /// keeps their updates to the list apart.
    /// </summary>
    private void timerReadPuffer_Elapsed(object sender, ElapsedEventArgs e)
    {
        try
        {
            ReadItem lastTimerReadItem = GetValueAsItem(this.ReadWhileValueNotMatches);
            if (lastTimerReadItem == null)
                return;
            lastTimerReadItem = lastTimerReadItem.Clone();

            lock (m_syncList)
            {
                if (m_timerReadPuffer == null)
                    m_timerReadPuffer = new List<ReadItem>();

                bool writeToPufferList = true;
                if (m_timerReadPuffer.Count > 0)
                    if (m_timerReadPuffer[m_timerReadPuffer.Count - 1].Value == lastTimerReadItem.Value)
                        writeToPufferList = false;

                if (writeToPufferList)
                {
                    m_timerReadPuffer.Add(lastTimerReadItem);
                    // Sorting by timestamp keeps the oldest entry at index 0, so the cap below
                    // removes the oldest.
                    m_timerReadPuffer.Sort(new Comparison_ReadItem());
                }

                // Only one entry is removed per tick, which is enough because at most one is
                // added.
                if (m_timerReadPuffer != null && m_timerReadPuffer.Count > 1000)
                    m_timerReadPuffer.RemoveAt(0);
            }
        }
        catch (Exception ex)
        { ERROR(ex, "timerReadPuffer_Elapsed"); }
    }

    /// <summary>
    /// Clears the history in place and keeps the list, so ReadBehindBufferPuffer then returns an
    /// empty array rather than null.
    /// </summary>
    public void ClearTimerReadPuffer()
    {
        if (m_timerReadPuffer != null)
            m_timerReadPuffer.Clear();
    }

    /// <summary>
    /// Browses localhost for DA 2.0 servers by ProgID and returns only the first one found, or an
    /// empty array when none are found.
    /// </summary>
    public static string[] BrowseLocalServers()
    {
        ServerBrowser serverBrowser = new ServerBrowser("localhost");
        ExecutionOptions browseOptions = new ExecutionOptions();
        ServerBrowserData[] serverData;
        serverBrowser.Browse(EnumOPCSpecification.DA20, EnumServerBrowserData.PROGID, out serverData, browseOptions);
        if (serverData == null || serverData.Length == 0)
            return new string[0];
        return new string[] { serverData[0].ProgId };
    }

    /// <summary>
    /// Value holds the text of the item's cached data, while StringValue and StringQuality hold
    /// what a callback delivered; PassiveReadRetrys holds the pass count of the loop that produced
    /// the item.
    /// </summary>
    public class ReadItem
    {
        public DateTime TimeStamp = DateTime.MinValue;
        public String Value;
        public String StringValue;
        public String Id;
        public EnumQuality Quality = EnumQuality.QUALITY_NOT_SET;
        public EnumQuality StringQuality = EnumQuality.QUALITY_NOT_SET;
        public Type DataType;
        public bool SubscriptionCallback = false;
        public uint ExecutionContext;
        public int PassiveReadRetrys = 0;

        public ReadItem() { }

        /// <summary>
        /// Restores every field to its initial value so that a reused instance carries nothing from
        /// the previous fill.
        /// </summary>
        public void Clear()
        {
            TimeStamp = DateTime.MinValue;
            Value = null;
            StringValue = null;
            Id = null;
            Quality = EnumQuality.QUALITY_NOT_SET;
            StringQuality = EnumQuality.QUALITY_NOT_SET;
            DataType = null;
            SubscriptionCallback = false;
            ExecutionContext = 0;
            PassiveReadRetrys = 0;
        }

        public ReadItem(DateTime _datetime, String _value, String _id)
        { TimeStamp = _datetime; Value = _value; Id = _id; }
        public ReadItem(DateTime _datetime, String _value, String _id, EnumQuality _quality)
        { TimeStamp = _datetime; Value = _value; Id = _id; Quality = _quality; }

        /// <summary>
        /// A memberwise copy suffices because every field is a value type, an immutable string or a
        /// Type reference.
        /// </summary>
        public ReadItem Clone()
        {
            return (ReadItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Seconds and milliseconds are joined without a separator and the value follows directly,
        /// so 5 seconds, 7 milliseconds and value "12" give ":0500712".
        /// </summary>
        public override string ToString()
        {
            return TimeStamp.ToShortDateString() + "|" +
                 TimeStamp.ToShortTimeString() + ":" + TimeStamp.Second.ToString("00") +
                 TimeStamp.Millisecond.ToString("000") +
                 ((Value != null) ? Value : "");
        }
    }
    public class Comparison_ReadItem : IComparer<ReadItem>
    {
        /// <summary>
        /// Null sorts before any item; when both are null the result is still -1.
        /// </summary>
        public int Compare(ReadItem lhs, ReadItem rhs)
        {
            if (lhs == null)
                return -1;
            if (rhs == null)
                return 1;
            return DateTime.Compare(lhs.TimeStamp, rhs.TimeStamp);
        }
    }





    #region OPC -> OTB - Datentypen




    /// <summary>
    /// The unchecked casts let codes with the high bit set be stored in an int-based enum.
    /// </summary>
    public enum OpcResultCode
    {
        E_NOTIMPL = unchecked((int)0x80004001),

        /// <summary>
        ///  No such interface supported.
        /// </summary>
        E_NOINTERFACE = unchecked((int)0x80004002),

        /// <summary>
        ///  Generic failure.
        /// </summary>
        E_FAIL = unchecked((int)0x80004005),

        E_UNEXPECTED = unchecked((int)0x8000FFFF),

        DISP_E_TYPEMISMATCH = unchecked((int)0x80020005),

        DISP_E_OVERFLOW = unchecked((int)0x8002000A),

        /// <summary>
        ///  There is no connection for this connection point.
        /// </summary>
        CONNECT_E_NOCONNECTION = unchecked((int)0x80040200),

        /// <summary>
        ///  There is no more room in the table of connections for this connection point.
        /// </summary>
        CONNECT_E_ADVISELIMIT = unchecked((int)0x80040201),

        /// <summary>
        ///  General access denied error.
        /// </summary>
        E_ACCESSDENIED = unchecked((int)0x80070005),

        E_OUTOFMEMORY = unchecked((int)0x8007000E),

        /// <summary>
        ///  One or more arguments are invalid.
        /// </summary>
        E_INVALIDARG = unchecked((int)0x80070057),



        E_INVALIDHANDLE = unchecked((int)0xC0040001),

        E_BADTYPE = unchecked((int)0xC0040004),

        E_PUBLIC = unchecked((int)0xC0040005),

        E_BADRIGHTS = unchecked((int)0xC0040006),

        E_UNKNOWNITEMID = unchecked((int)0xC0040007),

        E_INVALIDITEMID = unchecked((int)0xC0040008),

        E_INVALIDFILTER = unchecked((int)0xC0040009),

        E_UNKNOWNPATH = unchecked((int)0xC004000A),

        E_RANGE = unchecked((int)0xC004000B),

        E_DUPLICATENAME = unchecked((int)0xC004000C),

        E_INVALIDCONFIGFILE = unchecked((int)0xC0040010),

        E_NOTFOUND = unchecked((int)0xC0040011),

        E_INVALID_PID = unchecked((int)0xC0040203),



        E_DEADBANDNOTSET = unchecked((int)0xC0040400),

        // Der Kommunikationsserver unterstützt keine Einrichtung des Abweichungsbereichs.
        E_DEADBANDNOTSUPPORTED = unchecked((int)0xC0040401),

        // Der Kommunikationsserver unterstützt die Daten-Pufferung nicht.
        E_NOBUFFERING = unchecked((int)0xC0040402),




        /// <summary>
        ///  Continuation point is not valid
        /// </summary>
        E_INVALIDCONTINUATIONPOINT = unchecked((int)0xC0040403),

        E_RATENOTSET = unchecked((int)0xC0040405),

        E_NOTSUPPORTED = unchecked((int)0xC0040406),

        S_OK = 0x0000000,

        S_FALSE = 0x0000001,

        /// <summary>
        ///  The server does not support the requested rate; replicates the rate.
        /// </summary>
        S_UNSUPPORTEDRATE = 0x004000D,

        /// <summary>
        ///  The value was accepted with altered value or altered time stamps
        /// </summary>
        S_CLAMP = 0x004000E,

        S_INUSE = 0x004000F,

        S_DATAQUEUEOVERFLOW = 0x0040404,
    }



    #endregion
}
