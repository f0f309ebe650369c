/*
 * Checks the owning handle types over engine objects and module allocations. Assigning lends the
 * pointer exactly as given, and validity follows whether a non-null pointer is held. Each held
 * object is released once: either when a different object is assigned or on the first Dispose.
 * Release counts and frees are read back from ComponentHost, whose Log and counters are shared by
 * every test in the ComponentHost collection; xUnit runs tests in one collection one at a time.
 */
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>
    /// The owning handles lend what they were given, report validity and release it exactly once.
    /// </summary>
    [Collection("ComponentHost")]
    public unsafe class HandleTests : System.IDisposable
    {
        /// <summary>
        /// Each test instance gets its own locator, which Dispose releases.
        /// </summary>
        private readonly eka.IServiceLocator* m_serviceLocator = ComponentHost.CreateServiceLocator();

        public void Dispose()
        {
            ComponentHost.ReleaseServiceLocator(m_serviceLocator);
        }

        private void* Engine(eka.IServiceLocator* serviceLocator, uint id)
        {
            // Asks the locator for the service registered under id; the caller casts the result to
            // the interface it expects.
            return NativeMethods.GetInterface(serviceLocator, id);
        }

        [Fact]
        public void EngineHandleLendsItsObjectAndReleasesItOnce()
        {
            eka.NativeMailSessionFactory factory;
            factory.Factory = (anti_phishing_facade.IMailSessionFactoryLegacy*)Engine(m_serviceLocator, NativeMethods.MailSessionFactoryId);
            MailSessionFactoryHandle handle = new MailSessionFactoryHandle();
            Assert.False(handle.IsValid());

            handle.op_Assign(&factory);
            Assert.True(handle.IsValid());
            // The handle returns the very pointer it was given, not a copy.
            Assert.True(handle.op_MemberSelection() == factory.Factory);

            handle.Dispose();
            // The second Dispose finds nothing held, so the release count stays at 1.
            handle.Dispose();
            Assert.False(handle.IsValid());
            Assert.Equal(1, ComponentHost.Releases(factory.Factory));
        }

        [Fact]
        public void ModuleObjectHandleLendsItsObjectAndFreesItOnceThroughNativeMethods()
        {
            eka.NativeDataStorageFactory* factory = (eka.NativeDataStorageFactory*)NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageFactory));
            DataStorageFactoryHandle handle = new DataStorageFactoryHandle().op_Assign(factory);
            Assert.True(handle.Get() == factory && handle.op_MemberSelection() == factory);

            ComponentHost.Log.Clear();
            handle.Dispose();
            handle.Dispose();
            // Exactly one free is logged, naming the block's address as eight hex digits.
            Assert.Equal(new[] { $"freed 0x{(int)factory:X8}" }, ComponentHost.Log);
            Assert.True(handle.Get() == null);
        }

        [Fact]
        public void AssignReleasesTheHeldObjectOnlyWhenAnotherComes()
        {
            // The host's engine objects all have one shape: another service's object is a second normalizer.
            eka.NativeUrlNormalizer normalizer, other;
            normalizer.Normalizer = (network_services.IUrlNormalizer*)Engine(m_serviceLocator, NativeMethods.UrlNormalizerId);
            other.Normalizer = (network_services.IUrlNormalizer*)Engine(m_serviceLocator, NativeMethods.PlainUrlAnalyzerFactoryId);
            UrlNormalizerHandle engineHandle = new UrlNormalizerHandle();
            engineHandle.op_Assign(&normalizer);
            // Assigning the object already held keeps it and releases nothing.
            engineHandle.op_Assign(&normalizer);
            Assert.Equal(0, ComponentHost.Releases(normalizer.Normalizer));
            // Only when a different object arrives is the old one released.
            engineHandle.op_Assign(&other);
            Assert.Equal(1, ComponentHost.Releases(normalizer.Normalizer));
            Assert.True(engineHandle.op_MemberSelection() == other.Normalizer);
            engineHandle.Dispose();

            void* held = NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageSubscription));
            void* next = NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageSubscription));
            ComponentHost.Log.Clear();
            // op_Assign returns the handle, so assignments chain, and assigning the held block
            // again logs no free.
            DataStorageSubscriptionHandle handle = new DataStorageSubscriptionHandle().op_Assign((eka.NativeDataStorageSubscription*)held).op_Assign((eka.NativeDataStorageSubscription*)held);
            Assert.Empty(ComponentHost.Log);
            handle.op_Assign((eka.NativeDataStorageSubscription*)next);
            Assert.Equal(new[] { $"freed 0x{(int)held:X8}" }, ComponentHost.Log);
            handle.Dispose();
        }

        [Fact]
        public void EmptyHandlesReleaseNothing()
        {
            // A locator without the service hands out null; the handle then holds nothing.
            eka.NativeUrlAnalyzerFactory missing;
            missing.Factory = (anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy*)Engine(m_serviceLocator, NativeMethods.ObjectsCacheId);
            UrlAnalyzerFactoryHandle engineHandle = new UrlAnalyzerFactoryHandle();
            // Assigning a wrapper whose pointer is null leaves the handle invalid.
            engineHandle.op_Assign(&missing);
            Assert.False(engineHandle.IsValid());

            ComponentHost.Log.Clear();
            engineHandle.Dispose();
            new ObjectsCacheHandle().Dispose();
            new DataStorageFactoryHandle().op_Assign(null).Dispose();
            // None of the three empty handles logs a free.
            Assert.Empty(ComponentHost.Log);
        }
    }
}
