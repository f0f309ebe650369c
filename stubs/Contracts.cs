// Stand-in for the product's managed contract assemblies (Enterprise.Antiphishing.Interfaces,
// Enterprise.Eka.Interfaces, Enterprise.AI.Interop, Enterprise.AI.Interfaces): only the members the library
// calls or implements. KsnInfrastructure provides the service locator made by the component host stand-in.
namespace Enterprise.Antiphishing.Interfaces
{
    public interface IAntiphishingMailCheckerFacade : System.IDisposable { }
    public interface IAntiphishingUrlCheckerFacade : System.IDisposable { }
    public interface IWmufUrlCheckerFacade { }
    public interface IUrlNormalizer { }
    public interface IKsnTimeoutSetter { }
    public class AntiphishingKsnSettings { public bool UseKsnForDetect { get; set; } }
    public class WmufKsnSettings { }
    public class MailData { }
}
namespace Enterprise.Eka.Interfaces
{
    public interface IStorageUpdatedNotifier { }
    public interface IEkaTracer { }
    public interface IObjectsCache { }
    public class EkaException : System.Exception { public EkaException(string message, uint code) : base(message) { HResult = unchecked((int)code); } }
}
namespace Enterprise.AI.Interfaces
{
    public interface IInfrastructureFacade { }
}
namespace Enterprise.AI.Interop
{
    public unsafe class KsnInfrastructure : System.IDisposable
    {
        private eka.IServiceLocator* m_serviceLocator = ComponentHost.CreateServiceLocator();
        public void* GetServiceLocator() => m_serviceLocator;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ComponentHost.ReleaseServiceLocator(m_serviceLocator);
                m_serviceLocator = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
