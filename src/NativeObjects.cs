using System.Runtime.InteropServices;

namespace eka
{
    // The module's own objects. Each keeps at offset 0 the allocator it was made with (NativeMethods.Allocate).
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativeDataStorageFactory { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativeDataStorageSubscription { }
    // The EkaObjectsCache block: GC roots of the managed cache and tracer at 8 and 12 (EkaObjectsCacheInit).
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct NativeObjectsCache { }

    // The engine's objects as the component host hands them out: the first field is the interface pointer.
    public unsafe struct NativeMailSessionFactory { public anti_phishing_facade.IMailSessionFactoryLegacy* Factory; }
    public unsafe struct NativeUrlAnalyzerFactory { public anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* Factory; }
    public unsafe struct NativePlainUrlAnalyzerFactory { public cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* Factory; }
    public unsafe struct NativeUrlNormalizer { public network_services.IUrlNormalizer* Normalizer; }
}
