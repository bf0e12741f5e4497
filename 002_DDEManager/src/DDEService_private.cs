/*
 * Runs the DDE server side that DDEService drives, answering client callbacks from per-topic,
 * per-item string buffers. A topic-to-item registry gates connections, advises, pokes, requests
 * and buffer access. Code that uses both locks fRegisteredItems before fConversations, fServerData
 * or fClientData. Client pokes go into fClientData; requests and advises read fServerData, where
 * requests consume all but the last value and advises send the newest one. The SYSTEM topic always
 * counts as registered and answers the reserved items with fixed or built tab-separated lists, and
 * names are compared upper-cased.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using NDde;
using NDde.Server;


namespace DDEManager {

  /// <summary>
  /// Wrapper class for the <see cref="DdeServer"/> that allows
  /// buffered reads and writes. This is an internal class.
  /// Please use the <see cref="DDEService"/> class instead.
  /// </summary>
  internal sealed class DDEService_private : DdeServer {

    /// <summary> "System" </summary>
    internal const string SYSTEM_TOPIC         = "SYSTEM";
    /// <summary> "Topics" </summary>
    internal const string SZDDESYS_ITEM_TOPICS   = "TOPICS";
    /// <summary> "SysItems" </summary>
    internal const string SZDDESYS_ITEM_SYSITEMS = "SYSITEMS";
    /// <summary> "Formats" </summary>
    internal const string SZDDESYS_ITEM_FORMATS  = "FORMATS";
    /// <summary> "TopicItemList" </summary>
    internal const string SZDDE_ITEM_ITEMLIST    = "TOPICITEMLIST";


    /// <summary> Server buffers </summary>
    internal Dictionary<string,Dictionary<string,CappedQueue<string>>> fServerData =
      new Dictionary<string, Dictionary<string, CappedQueue<string>>>();
    /// <summary> Client buffers </summary>
    internal Dictionary<string, Dictionary<string, CappedQueue<string>>> fClientData =
      new Dictionary<string, Dictionary<string, CappedQueue<string>>>();

    /// <summary> Registered items </summary>
    internal Dictionary<string, List<string>>         fRegisteredItems =
      new Dictionary<string, List<string>>();
    /// <summary> All open connections </summary>
    internal Dictionary<string,List<DdeConversation>> fConversations =
      new Dictionary<string, List<DdeConversation>>();


    public DDEService_private(string serviceName) : base(serviceName) { }

    public DDEService_private(string serviceName, ISynchronizeInvoke synchronizingObject)
      : base(serviceName, synchronizingObject) { }


    /// <summary>
    /// A connection is refused unless the topic is SYSTEM or has at least one registered item.
    /// </summary>
    protected override bool OnBeforeConnect(string topic) {
      lock (fRegisteredItems) {
        if (!fTopicIsRegistered(topic)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Registration is checked again; a registered topic's conversation is recorded under its
    /// upper-cased name so DeregisterItem can find and close it, and any other conversation is
    /// disconnected.
    /// </summary>
    protected override void OnAfterConnect(DdeConversation conversation) {
      bool disconnect = false;
      lock (fRegisteredItems) {
        if (!fTopicIsRegistered(conversation.Topic)) {
          disconnect = true;
        }
        else {
          string topic = conversation.Topic.ToUpperInvariant();
          lock (fConversations) {
            if (!fConversations.ContainsKey(topic)) {
              fConversations.Add(topic, new List<DdeConversation>());
            }
            fConversations[topic].Add(conversation);
          }
        }
      }
      // this must be outside a lock
      if (disconnect) {
        try {
          Disconnect(conversation);
        }
        catch {
          // ignore
        }
      }
    }

    /// <summary>
    /// A conversation on an unknown topic is ignored; the topic key is dropped once its last
    /// conversation closes.
    /// </summary>
    protected override void OnDisconnect(DdeConversation conversation) {
      string topic = conversation.Topic.ToUpperInvariant();
      lock (fConversations) {
        if (!fConversations.ContainsKey(topic)) {
          return;
        }
        List<DdeConversation> convs = fConversations[topic];
        convs.Remove(conversation);
        if (convs.Count == 0) {
          fConversations.Remove(topic);
        }
      }
    }

    /// <summary>
    /// Advise is allowed only for registered, non-reserved items outside the SYSTEM topic.
    /// </summary>
    protected override bool OnStartAdvise(DdeConversation conversation, string item, int format) {
      if (conversation.Topic.ToUpperInvariant() == SYSTEM_TOPIC
       || fIsReservedItem(item)) {
        return false;
      }
      lock (fRegisteredItems) {
        // 1 = CF_TEXT, 13 = CF_UNICODETEXT
        if ((format != 1 && format != 13)
         || !fItemIsRegistered(conversation.Topic, item)) {
          return false;
        }
      }
      return true;
    }

    protected override PokeResult OnPoke(DdeConversation conversation,
                                         string item, byte[] data, int format) {
      string topic = conversation.Topic.ToUpperInvariant();
      if (topic == SYSTEM_TOPIC || fIsReservedItem(item)) {
        return PokeResult.NotProcessed;
      }
      
      string dataStr = null;
      // For any format other than 1 or 13 dataStr stays null, which fAppendToBuffer rejects, so
      // the poke is NotProcessed.
      if (format == 1) { // CF_TEXT
        dataStr = Encoding.Default.GetString(data).TrimEnd('\0');
      }
      else if (format == 13) { // CF_UNICODETEXT
        dataStr = Encoding.Unicode.GetString(data).TrimEnd('\0');
      }

      // Duplicates are not allowed here: a poke equal to the newest queued client value counts as
      // Processed but is not queued again.
      if (fAppendToBuffer(fClientData, topic, item, dataStr, false)) {
        return PokeResult.Processed;
      }
      else {
        return PokeResult.NotProcessed;
      }
    }

    protected override RequestResult OnRequest(DdeConversation conversation,
                                               string item, int format) {
      switch (format) {
        case 1:  // CF_TEXT
        case 13: // CF_UNICODETEXT
          string topic = conversation.Topic.ToUpperInvariant();
          item = item.ToUpperInvariant();
          string retval;
          // SYSITEMS and TOPICITEMLIST on the SYSTEM topic both return the same fixed list of
          // reserved items.
          if (topic == SYSTEM_TOPIC) {
            switch (item) {
              case SZDDESYS_ITEM_TOPICS: 
                retval = fGetTopicNames();
                break;
              case SZDDESYS_ITEM_SYSITEMS:
              case SZDDE_ITEM_ITEMLIST:
                retval = "TOPICS\tSYSITEMS\tTOPICITEMLIST\tFORMATS";
                break;
              case SZDDESYS_ITEM_FORMATS: 
                retval = "TEXT\tUNICODETEXT";
                break;
              default:
                retval = null;
                break;
            }
          }
          else {
            switch (item) {
              case SZDDE_ITEM_ITEMLIST:
                retval = fGetItemNames(topic);
                break;
              case SZDDESYS_ITEM_TOPICS:
              case SZDDESYS_ITEM_SYSITEMS:
                retval = null;
                break;
              case SZDDESYS_ITEM_FORMATS:
                retval = "TEXT\tUNICODETEXT";
                break;
              default:
                // keepLastData is true, so once only one value is left, every later request
                // repeats it.
                retval = fGetNextData(fServerData, topic, item, true);
                break;
            }
          }
          // A null result comes from an unknown SYSTEM item, TOPICS or SYSITEMS on a normal topic,
          // or an unregistered item.
          if (retval == null) {
            return RequestResult.NotProcessed;
          }
          byte[] data;
          // The reply is NUL-terminated in the encoding of the requested format.
          if (format == 13) {
            data = Encoding.Unicode.GetBytes(retval + "\0");
          }
          else {
            data = Encoding.Default.GetBytes(retval + "\0");
          }
          return new RequestResult(data);
        default:
          return RequestResult.NotProcessed;
      }
    }

    protected override byte[] OnAdvise(string topic, string item, int format) {
      topic = topic.ToUpperInvariant();
      item = item.ToUpperInvariant();
      string dataStr;
      lock (fRegisteredItems) {
        // 1 = CF_TEXT, 13 = CF_UNICODETEXT
        if ((format != 1 && format != 13)
         || !fItemIsRegistered(topic, item)) {
          return null;
        }
        lock (fServerData) {
          // Server queues stay non-empty: RegisterItem enqueues an initial value and the only
          // dequeue uses keepLastData, so PeekTail does not throw here and sends the newest value
          // without consuming it.
          dataStr = fServerData[topic][item].PeekTail();
        }
      }
      if (dataStr == null) {
        return null;
      }

      if (format == 13) {
        return Encoding.Unicode.GetBytes(dataStr + "\0");
      }
      else {
        return Encoding.Default.GetBytes(dataStr + "\0");
      }
    }


    /// <summary>
    /// Matches case-insensitively against the four reserved item names.
    /// </summary>
    internal static bool fIsReservedItem(string item) {
      item = item.ToUpperInvariant();
      return item == SZDDESYS_ITEM_TOPICS || item == SZDDESYS_ITEM_SYSITEMS
          || item == SZDDESYS_ITEM_FORMATS || item == SZDDE_ITEM_ITEMLIST;
    }

    /// <summary>
    /// With topics PRICES and NEWS registered the result is "SYSTEM\tPRICES\tNEWS", in dictionary
    /// enumeration order.
    /// </summary>
    internal string fGetTopicNames() {
      string namesStr = SYSTEM_TOPIC;
      lock (fRegisteredItems) {
        foreach (string topicName in fRegisteredItems.Keys) {
          namesStr += '\t' + topicName;
        }
      }
      return namesStr;
    }

    /// <summary>
    /// Returns null for an unregistered topic; with items A and B the result is
    /// "TOPICITEMLIST\tFORMATS\tA\tB".
    /// </summary>
    internal string fGetItemNames(string topic) {
      string namesStr = "TOPICITEMLIST\tFORMATS";
      topic = topic.ToUpperInvariant();
      lock (fRegisteredItems) {
        if (!fTopicIsRegistered(topic)) {
          return null;
        }
        foreach (string itemName in fRegisteredItems[topic]) {
          namesStr += '\t' + itemName;
        }
      }
      return namesStr;
    }

    internal string fGetNextData(
      Dictionary<string, Dictionary<string, CappedQueue<string>>> src,
      string topic, string item, bool keepLastData
    ) {
      topic = topic.ToUpperInvariant();
      item = item.ToUpperInvariant();
      lock (fRegisteredItems) {
        if (!fItemIsRegistered(topic, item)) {
          return null;
        }
        lock (src) {
          CappedQueue<string> queue = src[topic][item];
          if (queue.Count == 0) {
            return null;
          }
          // With queue ["a","b"] and keepLastData true, the first call returns "a" and each later
          // call returns "b"; without it the second call returns "b" and empties the queue.
          if (keepLastData && queue.Count == 1) {
            // keep last data set in server buffer
            return queue.Peek();
          }
          return queue.Dequeue();
        }
      }
    }

    /// <summary>
    /// Returns false only for null data or an unregistered item; when the queue is full,
    /// CappedQueue drops the oldest value.
    /// </summary>
    internal bool fAppendToBuffer(
      Dictionary<string, Dictionary<string, CappedQueue<string>>> dst,
      string topic, string item, string data, bool allowDuplicate
    ) {
      lock (fRegisteredItems) {
        if (data == null || !fItemIsRegistered(topic, item)) {
          return false;
        }
        topic = topic.ToUpperInvariant();
        item = item.ToUpperInvariant();
        lock (dst) {
          CappedQueue<string> queue = dst[topic][item];
          // prevent re-adding data with the same value
          if (queue.Count > 0 && !allowDuplicate
           && queue.PeekTail() == data) {
            // A repeat of the newest value counts as success without being queued.
            return true;
          }
          dst[topic][item].Enqueue(data);
        }
      }
      return true;
    }

    internal bool fTopicIsRegistered(string topic) {
      if (String.IsNullOrEmpty(topic)) {
        return false;
      }
      topic = topic.ToUpperInvariant();
      // SYSTEM counts as registered even though it is never a key in fRegisteredItems.
      if (!fRegisteredItems.ContainsKey(topic) && topic != SYSTEM_TOPIC) {
        return false;
      }
      return true;
    }

    internal bool fItemIsRegistered(string topic, string item) {
      if (String.IsNullOrEmpty(item) || !fTopicIsRegistered(topic)) {
        return false;
      }
      topic = topic.ToUpperInvariant();
      item = item.ToUpperInvariant();
      // Reserved items, and any non-empty item on the SYSTEM topic, count as registered; otherwise
      // the item must be in its topic's list.
      if (!fIsReservedItem(item)
       && topic != SYSTEM_TOPIC && !fRegisteredItems[topic].Contains(item)) {
        return false;
      }
      return true;
    }
  }
}
