// Stands in for the output of the [Disposable] source generator (Pro.Common.SourceGenerator), which is not in the
// first commit: each class gets IDisposable, a _disposed flag, Dispose() and Dispose(bool). Disposing runs the class's
// OnDispose (when it has one) and then disposes the members named in its [Disposable(...)] attribute, once.
using System.CodeDom.Compiler;

namespace Pro.Common.AuthenticatingApiConsumer.OAuth2
{
    public abstract partial class OAuth2ApiConsumerBase : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_renewTokensSemaphore as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Background
{
    public partial class Worker : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_cancellationTokenSource as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Cache.AsyncCache
{
    public sealed partial class AsyncCacheItem<TKey, TValue> : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_value as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Collections
{
    public partial class GeneralizingGenericEnumerator<TConcrete, TGeneral> : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_input as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Collections.Concurrency.Locking
{
    public partial class LockingList<T> : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_lock as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Components.Reversibility
{
    public partial class UndoStackTransaction : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                OnDispose();
            }
        }
    }
}

namespace Pro.Common.Downloads
{
    public partial class DownloadProcess : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_progressSubject as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.HTTP
{
    public sealed partial class RestClientFactory : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
        }
    }
}

namespace Pro.Common.OAuth.Authenticator
{
    public abstract partial class OAuth2AuthenticatorBase : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_renewTokensSemaphore as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Time.Timer
{
    internal partial class DispatchedPeriodicTimer : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                OnDispose();
            }
        }
    }
}

namespace Pro.Common.Time.Timer
{
    internal partial class DispatcherOneShotTimer : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                OnDispose();
            }
        }
    }
}

namespace Pro.Common.Time.Timer
{
    internal partial class OneShotTimer : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_timer as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Time.Timer
{
    internal partial class PeriodicTimer : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_timer as IDisposable)?.Dispose();
            }
        }
    }
}

namespace Pro.Common.Utility
{
    public partial class Debouncer : IDisposable
    {
        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        private bool _disposed;

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (disposing)
            {
                (_timer as IDisposable)?.Dispose();
            }
        }
    }
}
