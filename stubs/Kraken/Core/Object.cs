// Stand-in for the Kraken engine's base Object (not available here); only what src/ calls.
namespace Kraken.Core
{
    public abstract class Object : System.IDisposable
    {
        protected bool _Disposed;

        public virtual void Dispose()
        {
            _Disposed = true;
        }

        public bool IsDisposed()
        {
            return _Disposed;
        }
    }
}
