using System;
using System.Collections.Generic;
using System.ComponentModel;
using NDde;
using NDde.Server;


namespace DDEManager {
  /// <summary>
  /// Class that implements hot DDE links as a server.
  /// </summary>
  public sealed class DDEService : IDisposable {

    /// <summary> The wrapped <see cref="DdeServer"/>. </summary>
    private DDEService_private d;


    /// <param name="serviceName">
    /// Servicename to use. Use <c>null</c> to specify the lib name as service name.
    /// </param>
    /// <exception cref="DDEServiceException">
    /// Thrown if the DDE service cannot be registered.
    /// </exception>
    public DDEService(string serviceName, ISynchronizeInvoke synchronizingObject) {
      // Null selects the default service name; an empty string is rejected.
      if (serviceName != null && serviceName.Length == 0) {
        throw new ArgumentException("Service name cannot be empty.", "serviceName");
      }
      try {
        if (synchronizingObject == null) {
          d = new DDEService_private(serviceName);
        }
        else {
          d = new DDEService_private(serviceName, synchronizingObject);
        }
        d.Register();
      }
      catch (DdeException exc) {
        throw new DDEServiceException(exc.Message, exc);
      }
    }


    /// <summary>
    /// Contains an error message in case <see cref="RegisterItem(string, string, string, int, int)"/>,
    /// <see cref="DeregisterItem(string, string)"/> or
    /// <see cref="AppendServerData(string, string, string)"/> returned <c>false</c>.
    /// </summary>
    public string ErrorMsg { get; private set; }


    /// <summary>
    /// Registers a new item.
    /// </summary>
    /// <returns>
    /// <para><c>true</c> on success,</para>
    /// <para><c>false</c> otherwise</para>
    /// </returns>
    public bool RegisterItem(string topic, string item, string value, int serverBufferSize, int clientBufferSize) {
      if (String.IsNullOrEmpty(topic)) {
        ErrorMsg = "Cannot register null/empty topic";
        return false;
      }
      if (String.IsNullOrEmpty(item)) {
        ErrorMsg = "Cannot register null/empty item";
        return false;
      }
      // Reserved items are answered by the server itself and would conflict with a registered item
      // of the same name.
      if (DDEService_private.fIsReservedItem(item)) {
        ErrorMsg = "The " + item + " item is reserved and cannot be registered";
        return false;
      }
      if (serverBufferSize < 1) {
        ErrorMsg = "Server buffer size cannot be less than 1";
        return false;
      }
      if (clientBufferSize < 1) {
        ErrorMsg = "Client buffer size cannot be less than 1";
        return false;
      }
      topic = topic.ToUpperInvariant();
      // Compared after upper-casing, so "system" in any case is rejected.
      if (topic == DDEService_private.SYSTEM_TOPIC) {
        ErrorMsg = "The system topic is reserved and cannot be registered";
        return false;
      }
      item = item.ToUpperInvariant();
      if (value == null) {
        // A null value is stored as an empty string, so the server buffer always starts with one
        // value.
        value = String.Empty;
      }

      lock (d.fRegisteredItems) {
        if (!d.fRegisteredItems.ContainsKey(topic)) {
          d.fRegisteredItems.Add(topic, new List<string>());
        }
        if (d.fRegisteredItems[topic].Contains(item)) {
          // A duplicate registration returns false without setting ErrorMsg.
          return false;
        }
        d.fRegisteredItems[topic].Add(item);

        // Locks are taken in the order registered items, client data, server data; other code must
        // keep this order to avoid deadlock.
        lock (d.fClientData) {
          lock (d.fServerData) {
            // initialize data buffers
            var dicts = new[] { d.fClientData, d.fServerData };
            foreach (var dic in dicts) {
              if (!dic.ContainsKey(topic)) {
                dic.Add(topic, new Dictionary<string, CappedQueue<string>>());
              }
              int capacity = (dic == d.fServerData) ? serverBufferSize : clientBufferSize;
              dic[topic].Add(item, new CappedQueue<string>(capacity));
            }
            // append value to server data buffer
            d.fServerData[topic][item].Enqueue(value);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Deregisters an item.
    /// </summary>
    /// <returns>
    /// <para><c>true</c> if the item was registered and is deregistered now,</para>
    /// <para><c>false</c> otherwise</para>
    /// </returns>
    public bool DeregisterItem(string topic, string item) {
      if (String.IsNullOrEmpty(topic)) {
        ErrorMsg = "Cannot register null/empty topic";
        return false;
      }
      if (String.IsNullOrEmpty(item)) {
        ErrorMsg = "Cannot register null/empty item";
        return false;
      }

      lock (d.fRegisteredItems) {
        // Checked before upper-casing, because fItemIsRegistered upper-cases itself.
        if (!d.fItemIsRegistered(topic, item)) {
          return false;
        }
        topic = topic.ToUpperInvariant();
        item = item.ToUpperInvariant();

        // close all conversations
        DdeConversation[] convs = null;
        // Every conversation on the topic is closed, even those that never used this item.
        lock (d.fConversations) {
          if (d.fConversations.ContainsKey(topic)) {
            convs = d.fConversations[topic].ToArray();
          }
        }
        if (convs != null) {
          foreach (DdeConversation conv in convs) {
            try {
              d.Disconnect(conv);
            }
            catch {
              // ignore
            }
          }
        }

        // remove item
        List<string> registeredItems = d.fRegisteredItems[topic];
        registeredItems.Remove(item);
        // A topic with no items left is removed, so new clients can no longer connect to it.
        if (registeredItems.Count == 0) {
          d.fRegisteredItems.Remove(topic);
        }

        foreach (var dic in new[] { d.fClientData, d.fServerData }) {
          lock (dic) {
            // Both buffer maps received this topic and item in RegisterItem, so the lookup cannot
            // miss.
            var topics = dic[topic];
            topics.Remove(item);
            if (topics.Count == 0) {
              dic.Remove(topic);
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Returns the first item in the client queue that matches a registered <paramref name="topic"/>
    /// and <paramref name="item"/> combination, or <c>null</c> if the queue is empty.
    /// </summary>
    public string GetNextClientData(string topic, string item) {
      // Client data is fully consumed; an empty queue returns null.
      return d.fGetNextData(d.fClientData, topic, item, false);
    }

    /// <summary>
    /// Returns all items in the client queue that match a registered <paramref name="topic"/>
    /// and <paramref name="item"/> combination, or <c>null</c> if the queue is empty.
    /// Clears the respective queue.
    /// </summary>
    /// <returns>
    /// <para><c>null</c> if the queue is empty,</para>
    /// <para>all queued items otherwise</para>
    /// </returns>
    public string[] GetAllClientData(string topic, string item) {
      if (topic == null || item == null) {
        return null;
      }
      topic = topic.ToUpperInvariant();
      item = item.ToUpperInvariant();
      lock (d.fRegisteredItems) {
        if (!d.fItemIsRegistered(topic, item)) {
          return null;
        }
        lock (d.fClientData) {
          CappedQueue<string> src = d.fClientData[topic][item];
          if (src.Count == 0) {
            return null;
          }
          string[] retval = src.ToArray();
          // The queue is emptied but kept, because the item is still registered and receives new
          // pokes.
          src.Clear();
          return retval;
        }
      }
    }

    /// <summary>
    /// Appends <paramref name="data"/> to the server data queue of the
    /// given <paramref name="item"/> within the given <paramref name="topic"/>
    /// but only if this item was registered before.
    /// </summary>
    /// <returns> <c>true</c> on success, <c>false</c> otherwise </returns>
    public bool AppendServerData(string topic, string item, string data) {
      bool success = d.fAppendToBuffer(
        d.fServerData, topic, item, data, true
      );
      if (success) {
        // send update to clients
        d.Advise(topic, item);
      }
      return success;
    }

    public void Dispose() {
      d.Dispose();
    }
  }
}
