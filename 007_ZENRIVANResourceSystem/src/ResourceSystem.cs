/*
 * Holds resource providers keyed by their exact type and runs queued resource requests on its own
 * background thread. Providers call AddRequest, which queues a request and wakes the thread. The
 * thread dequeues and processes requests while fewer than MaxRequestsCount are active, and each
 * request's Completed event lowers the count and wakes it again. Dispose stops the loop and
 * disposes the queue and every provider that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider;
using Debug = UnityEngine.Debug;

namespace ZENRIVAN.ResourceSystem
{
    public class ResourceSystem : IDisposable
    {
        /// <summary>
        /// Read on each pass of the loop, so a change applies from the next dequeue; a value of 0
        /// stops all processing.
        /// </summary>
        public uint MaxRequestsCount { get; set; }
        internal Dictionary<Type, ResourceProvider> ResourceProviders { get; private set; }

        private readonly RequestQueue _requestQueue;
        private int _activeRequestsCount;
        private readonly object _lock = new object();
        private readonly Thread _workingThread;
        private volatile bool _disposed;
        
        /// <summary>
        /// The worker thread starts here, before any provider is bound.
        /// </summary>
        public ResourceSystem(uint maxRequestsCount = 20)
        {
            MaxRequestsCount = maxRequestsCount;
            ResourceProviders = new Dictionary<Type, ResourceProvider>();
            _requestQueue = new RequestQueue();
            _workingThread = new Thread(RunWorkingThread);
            _workingThread.Start();
        }

        public void Bind(ResourceProvider provider)
        {
            var providerType = provider.GetType();
            // A second provider of the same type replaces the first.
            ResourceProviders[providerType] = provider;
            provider.Bind(this);
        }

        public TResourceProvider GetResourceProvider<TResourceProvider>() where TResourceProvider : ResourceProvider
        {
            var providerType = typeof (TResourceProvider);
            ResourceProvider result = null;
            TResourceProvider typedResult = null;
            // Lookup is by exact type: a provider bound as a subclass is not found when asked for
            // by its base type.
            if (ResourceProviders.TryGetValue(providerType, out result))
                typedResult = result as TResourceProvider;
            if (typedResult == null)
                throw new Exception(string.Format("'{0}' not binded to resource system",
                    providerType.Name));
            return typedResult;
        }

        internal void AddRequest(ResourceRequest resourceRequest)
        {
            _requestQueue.Enqueue(resourceRequest);
            NotifyWorkingThread();
        }

        private void RunWorkingThread()
        {
            Action onAssetHandlingComplete = () =>
                                             {
                // Called when a request completes, from whatever thread completes it.
                Interlocked.Decrement(ref _activeRequestsCount);
                NotifyWorkingThread();
            };
            do
            {
                while (_requestQueue.Count > 0 && _activeRequestsCount < MaxRequestsCount)
                {
                    try
                    {
                        // The count is raised before processing, and Completed is attached before
                        // ProcessRequest, so a request that completes synchronously still lowers
                        // it.
                        Interlocked.Increment(ref _activeRequestsCount);
                        var request = _requestQueue.Dequeue();
                        request.Completed += onAssetHandlingComplete;
                        try
                        {
                            request.ProcessRequest();
                        }
                        catch (Exception ex)
                        {
                            // A request whose processing throws is completed with that exception
                            // instead of being left pending.
                            request.Complete(ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures outside request processing are only logged, and the loop goes
                        // on.
                        Debug.LogException(ex);
                    }
                }
                // The state is checked again under the lock, so work or disposal signalled before
                // the wait is not missed; otherwise it sleeps until the next AddRequest or completion.
                lock (_lock)
                {
                    if (!_disposed && !(_requestQueue.Count > 0 && _activeRequestsCount < MaxRequestsCount))
                        Monitor.Wait(_lock);
                }
            } while (!_disposed);
        }

        private void NotifyWorkingThread()
        {
            lock (_lock)
            {
                Monitor.Pulse(_lock);
            }
        }

        public void Dispose()
        {
            // The flag is set before the pulse, so the worker either sees it at its check under
            // the lock or is woken from its wait and leaves the loop.
            _disposed = true;
            NotifyWorkingThread();
            // The worker is not joined, so the queue and providers are disposed while a request
            // may still be in progress.
            _requestQueue.Dispose();
            foreach (var provider in ResourceProviders.Values)
                if (provider is IDisposable)
                    (provider as IDisposable).Dispose();
        }
    }
}
