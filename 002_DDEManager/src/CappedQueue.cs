/*
 * Keeps a first-in, first-out queue that never holds more than a set number of items, dropping the
 * oldest to make room. It also remembers the most recently added item in fTail, so the newest
 * value can be read without walking the queue. fTail is set on every Enqueue and cleared when the
 * queue empties through Dequeue or Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DDEManager {

  /// <summary>
  /// A wrapper class for the <see cref="Queue"/> class that
  /// allows a maximum capacity to be set. When enqueuing more
  /// than the maximum capacity, the oldest queued item will be
  /// removed.
  /// </summary>
  internal sealed class CappedQueue<T> : IEnumerable<T> {
    private readonly Queue<T> fQueue;
    /// <summary>
    /// Stored as Object so it can be reset to null for any T; PeekTail casts it back.
    /// </summary>
    private Object            fTail;

    public CappedQueue(int maximumCapacity) {
      if (maximumCapacity < 1) {
        throw new ArgumentOutOfRangeException(
          "maximumCapacity",
          maximumCapacity,
          "Maximum capacity cannot be less than 1"
        );
      }

      MaxCapacity = maximumCapacity;
      fQueue      = new Queue<T>();
    }


    public int MaxCapacity { get; private set; }

    public int Count => fQueue.Count;

    public void Enqueue(T element) {
      // With capacity 3 and three items queued, one oldest item is dropped before the append,
      // leaving three.
      while (fQueue.Count >= MaxCapacity) {
        fQueue.Dequeue();
      }
      fQueue.Enqueue(element);
      fTail = element;
    }

    public T Dequeue() {
      // Removing the last remaining item leaves no newest value, so the tail is cleared.
      if (fQueue.Count == 1) {
        fTail = null;
      }
      return fQueue.Dequeue();
    }

    public T Peek() {
      return fQueue.Peek();
    }

    public T PeekTail() {
      // Guards the empty case, where fTail holds null rather than a queued value.
      if (fQueue.Count == 0) {
        throw new InvalidOperationException("Queue empty.");
      }
      return (T)fTail;
    }

    public bool Contains(T element) {
      return fQueue.Contains(element);
    }

    public T[] ToArray() {
      return fQueue.ToArray();
    }

    public void Clear() {
      fQueue.Clear();
      fTail = null;
    }

    public IEnumerator<T> GetEnumerator() {
      return fQueue.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
  }
}
