/*
 * Checks that the module's infrastructure and facades, built over the component host's service
 * locator, take their objects from it and release or free them on Dispose. The host's engine
 * objects count their releases and the host logs each free, so every test reads those counters or
 * the log around Dispose. The tests share the host's static log, and the shared ComponentHost
 * collection makes xUnit run them one at a time.
 */
using System;
using Enterprise.Antiphishing.Interop;
using Enterprise.Eka.Interfaces;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>
    /// The infrastructure and the facades start over the component host's service locator and
    /// release what they took when disposed.
    /// </summary>
    [Collection("ComponentHost")]
    public unsafe class FacadeTests
    {
        private sealed class ObjectsCache : IObjectsCache { }

        private sealed class Tracer : IEkaTracer { }

        [Fact]
        public void InfrastructureRegistersItsObjectsAndDisposeFreesThemAfterTheBase()
        {
            ObjectsCache objectsCache = new ObjectsCache();
            Tracer tracer = new Tracer();
            AntiphishingInfrastructure infrastructure = new AntiphishingInfrastructure(objectsCache, tracer);
            eka.IServiceLocator* serviceLocator = (eka.IServiceLocator*)infrastructure.GetServiceLocator();
            // The infrastructure registers three objects into its locator. The objects cache is
            // read as raw bytes, with a root for the managed cache at offset 8 and a GCHandle to
            // the tracer at offset 12.
            byte* cache = (byte*)NativeMethods.GetInterface(serviceLocator, NativeMethods.ObjectsCacheId);
            void* factory = NativeMethods.GetInterface(serviceLocator, NativeMethods.DataStorageFactoryId);
            void* subscription = NativeMethods.GetInterface(serviceLocator, NativeMethods.DataStorageSubscriptionId);

            Assert.Same(objectsCache, Module1.ObjectsCacheRootGet((msclr.ObjectsCacheGcRoot*)(cache + 8)));
            Assert.Same(tracer, System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)(*(int*)(cache + 12))).Target);
            Assert.True(factory != null && subscription != null && factory != subscription);

            // Clearing the static log leaves only what Dispose does.
            ComponentHost.Log.Clear();
            infrastructure.Dispose();
            // The base releases the locator first, then the module frees the subscription, the
            // factory and the objects cache. Freeing after the locator is gone works because the
            // host's allocator lives as long as the process.
            Assert.Equal(new[] { "service locator released", "freed data-storage subscription", "freed data-storage factory", "freed objects cache" }, ComponentHost.Log);
        }

        [Fact]
        public void MailCheckerFacadeTakesTheMailSessionFactoryAndDisposeReleasesItOnce()
        {
            AssertDisposeReleasesOnce(NativeMethods.MailSessionFactoryId, serviceLocator => new AntiphishingMailCheckerFacade((eka.IServiceLocator*)serviceLocator));
        }

        [Fact]
        public void UrlCheckerFacadeTakesTheUrlAnalyzerFactoryAndDisposeReleasesItOnce()
        {
            AssertDisposeReleasesOnce(NativeMethods.UrlAnalyzerFactoryId, serviceLocator => new AntiphishingUrlCheckerFacade((eka.IServiceLocator*)serviceLocator));
        }

        [Fact]
        public void WmufUrlCheckerFacadeTakesThePlainUrlAnalyzerFactoryAndDisposeReleasesItOnce()
        {
            AssertDisposeReleasesOnce(NativeMethods.PlainUrlAnalyzerFactoryId, serviceLocator => new WmufUrlCheckerFacade((eka.IServiceLocator*)serviceLocator));
        }

        [Fact]
        public void UrlNormalizerTakesTheNormalizerAndDisposeReleasesItOnce()
        {
            AssertDisposeReleasesOnce(NativeMethods.UrlNormalizerId, serviceLocator => new UrlNormalizer((eka.IServiceLocator*)serviceLocator));
        }

        /// <summary>
        /// Makes the facade over a fresh locator, then checks that Dispose releases the engine object
        /// it took exactly once.
        /// </summary>
        private static void AssertDisposeReleasesOnce(uint id, Func<IntPtr, IDisposable> create)
        {
            // A fresh locator gives fresh engine objects, each with a release count of 0.
            eka.IServiceLocator* serviceLocator = ComponentHost.CreateServiceLocator();
            try
            {
                void* engine = NativeMethods.GetInterface(serviceLocator, id);
                IDisposable facade = create((IntPtr)serviceLocator);
                // Construction takes the engine object without releasing it.
                Assert.Equal(0, ComponentHost.Releases(engine));
                facade.Dispose();
                Assert.Equal(1, ComponentHost.Releases(engine));
            }
            finally
            {
                // This runs even when an assertion fails. It also frees the engine objects, so
                // their counts must be read before this.
                ComponentHost.ReleaseServiceLocator(serviceLocator);
            }
        }
    }
}
