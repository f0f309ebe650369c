namespace eka
{
    public struct NativeDataStorageFactory { }
    public struct NativeDataStorageSubscription { }
    public struct NativeMailSessionFactory { }
    public struct NativeObjectsCache { }
    public struct NativePlainUrlAnalyzerFactory { }
    public struct NativeUrlAnalyzerFactory { }
    public struct NativeUrlNormalizer { }
}
