/*
 * Declares asynchronous cleanup, returning a ValueTask for the caller to await.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace System
{
    [ComVisible(true)]
    public interface IAsyncDisposable
    {
        ValueTask DisposeAsync();
    }
}
