using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>
    /// J6: the owning handles lend what they were given, report validity and release it exactly once.
    /// </summary>
    [Collection("ComponentHost")]
    public unsafe class HandleTests : System.IDisposable
    {
        private readonly eka.IServiceLocator* m_serviceLocator = ComponentHost.CreateServiceLocator();

        public void Dispose()
        {
            ComponentHost.ReleaseServiceLocator(m_serviceLocator);
        }

        private void* Engine(eka.IServiceLocator* serviceLocator, uint id)
        {
            return NativeMethods.GetInterface(serviceLocator, id);
        }

        [Fact]
        public void EngineHandle_LendsItsObject_AndReleasesItOnce()
        {
            eka.NativeMailSessionFactory factory;
            factory.Factory = (anti_phishing_facade.IMailSessionFactoryLegacy*)Engine(m_serviceLocator, NativeMethods.MailSessionFactoryId);
            MailSessionFactoryHandle handle = new MailSessionFactoryHandle();
            Assert.False(handle.IsValid());

            handle.op_Assign(&factory);
            Assert.True(handle.IsValid());
            Assert.True(handle.op_MemberSelection() == factory.Factory);

            handle.Dispose();
            handle.Dispose();
            Assert.False(handle.IsValid());
            Assert.Equal(1, ComponentHost.Releases(factory.Factory));
        }

        [Fact]
        public void ModuleObjectHandle_LendsItsObject_AndFreesItOnceThroughNativeMethods()
        {
            eka.NativeDataStorageFactory* factory = (eka.NativeDataStorageFactory*)NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageFactory));
            DataStorageFactoryHandle handle = new DataStorageFactoryHandle().op_Assign(factory);
            Assert.True(handle.Get() == factory && handle.op_MemberSelection() == factory);

            ComponentHost.Log.Clear();
            handle.Dispose();
            handle.Dispose();
            Assert.Equal(new[] { $"freed 0x{(int)factory:X8}" }, ComponentHost.Log);
            Assert.True(handle.Get() == null);
        }

        [Fact]
        public void Reset_WithAnotherObject_ReleasesTheHeldOneOnly()
        {
            eka.IServiceLocator* other = ComponentHost.CreateServiceLocator();
            try
            {
                network_services.IUrlNormalizer* first = (network_services.IUrlNormalizer*)Engine(m_serviceLocator, NativeMethods.UrlNormalizerId);
                network_services.IUrlNormalizer* second = (network_services.IUrlNormalizer*)Engine(other, NativeMethods.UrlNormalizerId);
                UrlNormalizerHandle handle = new UrlNormalizerHandle();
                handle.Reset(first);
                handle.Reset(second);
                Assert.Equal(1, ComponentHost.Releases(first));
                Assert.Equal(0, ComponentHost.Releases(second));
                Assert.True(handle.op_MemberSelection() == second);

                void* held = NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageFactory));
                void* next = NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageFactory));
                ComponentHost.Log.Clear();
                DataStorageFactoryHandle factoryHandle = new DataStorageFactoryHandle().op_Assign((eka.NativeDataStorageFactory*)held).op_Assign((eka.NativeDataStorageFactory*)next);
                Assert.Equal(new[] { $"freed 0x{(int)held:X8}" }, ComponentHost.Log);
                factoryHandle.Dispose();
            }
            finally
            {
                ComponentHost.ReleaseServiceLocator(other);
            }
        }

        [Fact]
        public void Reset_WithTheHeldObject_ReleasesNothing()
        {
            cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* engine = (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)Engine(m_serviceLocator, NativeMethods.PlainUrlAnalyzerFactoryId);
            PlainUrlAnalyzerFactoryHandle engineHandle = new PlainUrlAnalyzerFactoryHandle();
            engineHandle.Reset(engine);
            engineHandle.Reset(engine);
            Assert.Equal(0, ComponentHost.Releases(engine));

            eka.NativeDataStorageSubscription* subscription = (eka.NativeDataStorageSubscription*)NativeMethods.Allocate(m_serviceLocator, sizeof(eka.NativeDataStorageSubscription));
            ComponentHost.Log.Clear();
            DataStorageSubscriptionHandle handle = new DataStorageSubscriptionHandle().op_Assign(subscription).op_Assign(subscription);
            Assert.Empty(ComponentHost.Log);
            handle.Dispose();
        }

        [Fact]
        public void EmptyHandles_ReleaseNothing()
        {
            // A locator without the service hands out null; the handle then holds nothing.
            eka.NativeUrlAnalyzerFactory missing;
            missing.Factory = (anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy*)Engine(m_serviceLocator, NativeMethods.ObjectsCacheId);
            UrlAnalyzerFactoryHandle engineHandle = new UrlAnalyzerFactoryHandle();
            engineHandle.op_Assign(&missing);
            Assert.False(engineHandle.IsValid());

            ComponentHost.Log.Clear();
            engineHandle.Dispose();
            new ObjectsCacheHandle().Dispose();
            new DataStorageFactoryHandle().op_Assign(null).Dispose();
            Assert.Empty(ComponentHost.Log);
        }
    }
}
