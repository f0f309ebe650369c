namespace Enterprise.Antiphishing.Interfaces
{
    public interface IAntiphishingMailCheckerFacade { }
    public interface IAntiphishingUrlCheckerFacade { }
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
    public class EkaException : System.Exception { public EkaException(string message, uint code) : base(message) { } }
}
namespace Enterprise.AI.Interfaces
{
    public interface IInfrastructureFacade { }
}
namespace Enterprise.AI.Interop
{
    public class KsnInfrastructure : System.IDisposable
    {
        public unsafe void* GetServiceLocator() => null;
        protected virtual void Dispose(bool disposing) { }
        public void Dispose() { Dispose(true); }
    }
}
