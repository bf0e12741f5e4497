/*
 * Declares an asynchronously iterable sequence; the cancellation token defaults, so callers may
 * omit it.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace System.Collections.Generic
{
    [ComVisible(true)]
    public interface IAsyncEnumerable<out T>
    {
        IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default);
    }
}
