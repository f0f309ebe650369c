global using pelnelix = global::eka;
namespace anti_phishing_facade
{
    public struct AnalysisConfig
    {
        public struct Config
        {
            public enum Type : uint { }
        }
    }
    public struct Configuration
    {
        public enum KsnStatisticsModeValue : uint { }
    }
    public struct DetectedPhishingUrlInfo { }
    public struct HttpConfiguration { }
    public struct IHttpPlainUrlAnalyzerFactoryLegacy { }
    public struct IMailSessionFactoryLegacy { }
    public struct IMailSessionLegacy { }
    public struct IPlainUrlAnalyzerLegacy { }
    public struct Settings { }
}
namespace app_core
{
    namespace facade
    {
        public struct IServiceManager { }
    }
    namespace service_manager
    {
        public struct IDataStorageHandler { }
        public struct IServiceManager { }
    }
}
namespace cf
{
    namespace anti_malware
    {
        namespace AnalysisConfig
        {
            public enum Value : uint { }
        }
        public struct Configuration { }
        namespace DetectSource
        {
            public enum Value : uint { }
        }
        public struct IPlainUrlAnalyzerFactoryLegacy { }
        public struct IPlainUrlAnalyzerLegacy { }
        public struct Verdict { }
    }
    namespace services
    {
        namespace anti_phishing
        {
            namespace heuristic
            {
                public struct HeuristicVerdictInfo { }
            }
        }
    }
}
namespace eka
{
    public struct AllocatorBinding { }
    public struct AllocatorRef { }
    public struct BadQueryInterfaceException { }
    public struct BadQueryInterfaceExceptionImpl { }
    public struct CheckFailedException { }
    public struct CheckFailedExceptionImpl { }
    public struct CheckResultFailedException { }
    public struct CheckResultFailedExceptionImpl { }
    public struct CodeValue { }
    public struct CreateInstanceException { }
    public struct CreateInstanceExceptionImpl { }
    public struct CriticalSection { }
    public struct DataStorageRef { }
    public struct DefaultMemoryResource { }
    public struct DirectServiceStrategy { }
    public struct Exception { }
    public struct File { }
    public struct GetInterfaceException { }
    public struct GetInterfaceExceptionImpl { }
    public struct IAllocator { }
    public struct IIO { }
    public struct IObject { }
    public struct IServiceLocator { }
    public struct IServiceRegistry { }
    public struct IStructMetaInfoRegistry { }
    public struct ITracer
    {
        public enum TraceLevel : uint { }
    }
    public struct InvalidArgumentException { }
    public struct InvalidArgumentExceptionImpl { }
    public struct InvalidResultException { }
    public struct InvalidResultExceptionImpl { }
    public struct NoServiceStrategy { }
    public struct NullLock { }
    public struct RegistryRef { }
    public struct ResultCodeException { }
    public struct ResultCodeExceptionImpl { }
    public struct RuntimeError { }
    public struct RuntimeErrorImpl { }
    public struct SerObjDescriptor { }
    public struct Serializable { }
    public struct ServiceLocatorRef { }
    public struct ServiceManagerRef { }
    public struct SystemException { }
    public struct SystemExceptionImpl { }
    public struct ZeroCounterA { }
    public struct ZeroCounterB { }
    public struct ZeroCounterC { }
    public struct aam { }
    public struct aan { }
    public struct aax { }
    public struct aay { }
    public struct aaz { }
    public struct aba { }
    public struct abi_v1_allocator { }
    public struct ach { }
    public struct aci { }
    public struct acj { }
    public struct ack { }
    public struct ade { }
    public struct adf { }
    public struct adi { }
    public struct adr { }
    public struct ads { }
    public struct aip { }
    public struct ais { }
    public struct ajd { }
    public struct aje { }
    public struct ajk { }
    public struct ajz { }
    public struct aka { }
    public struct attach_ref_t { }
    namespace datetime
    {
        public struct TimeSystemError { }
    }
    namespace detail
    {
        public struct FileIO { }
        public struct RefCounter { }
        public struct TraceExceptionProcessor { }
        public struct TraceStream2 { }
        public struct VoidExceptionProcessor { }
        public struct aaq { }
        public struct iw { }
        public struct polymorphic_allocator_base { }
        public struct zj { }
        public struct zq { }
    }
    public struct du { }
    public struct ed { }
    public struct ef { }
    public struct error_code_t { }
    public struct et { }
    public struct ev { }
    public struct fe { }
    public struct ff { }
    public struct fg { }
    namespace file_flags
    {
        public enum AccessMode : uint { }
        public enum CreateDisposition : uint { }
        public enum FileFlags : uint { }
        public enum SeekMethod : uint { }
    }
    namespace filesystem
    {
        public struct FileFind { }
    }
    public struct format_iid { }
    public struct hd { }
    public struct ix { }
    namespace memory_detail
    {
        public struct aea { }
    }
    namespace mpl_v2
    {
        public struct NarrowCharTag { }
        public struct WideCharTag { }
        public struct acf { }
        public struct acz { }
        public struct aiq { }
        public struct ajg { }
        public struct ajh { }
        public struct bp { }
        public struct dl { }
        public struct dw { }
        public struct dy { }
        public struct dz { }
        public struct eb { }
        public struct ec { }
        public struct ee { }
        public struct eg { }
        public struct qk { }
        public struct ql { }
        public struct qm { }
        public struct qn { }
        public struct ye { }
        public struct yf { }
    }
    public struct oe { }
    public struct polymorphic_memory_resource { }
    public struct qa { }
    public struct qb { }
    public struct qc { }
    public struct qe { }
    namespace stream
    {
        public struct FormatState { }
        public struct FormatStream { }
        public struct StreamFill { }
        public struct StreamString { }
        public struct StreamValue { }
        namespace detail
        {
            public struct CountDetail { }
            public struct StreamTarget { }
            public struct ValueHolder { }
        }
        public struct format_options_t { }
        public struct width { }
    }
    public struct success_code_t { }
    namespace types
    {
        public struct AllocatedBuffer { }
        public struct AllocatedRange { }
        public struct BasicString { }
        public struct CountedRange { }
        public struct InlineStorage { }
        public struct PointerRange { }
        public struct PointerRangeCopy { }
        public struct RawBlock { }
        public struct SpanRange { }
        public struct SpanStorage { }
        public struct StorageBlock { }
        public struct StringView { }
        public struct aaa { }
        public struct aab { }
        public struct aac { }
        public struct adh { }
        public struct adj { }
        public struct adk { }
        public struct ado { }
        public struct ej { }
        public struct empty_t { }
        public struct fp { }
        public struct fz { }
        public struct gb { }
        public struct gg { }
        public struct gj { }
        public struct gl { }
        public struct gv { }
        public struct gw { }
        public struct hn { }
        public struct null_t { }
        public struct pu { }
        public struct variant_t
        {
            public struct init_variant_visitor { }
        }
        public struct wa { }
        public struct zn { }
        public struct zo { }
        public struct zx { }
        public struct zy { }
        public struct zz { }
    }
    namespace vector_detail
    {
        public struct aak { }
        public struct aal { }
        public struct inserter_default_1_t { }
    }
    public struct wh { }
    namespace windows
    {
        public struct CriticalSection { }
        public struct File { }
        namespace filesystem
        {
            public struct FileFind { }
            public struct FileType { }
        }
        namespace security
        {
            public struct SecurityAttributes { }
        }
        public struct system_result_t { }
    }
    public struct wj { }
    public struct wx { }
    public struct xa { }
    public struct xb { }
    public struct xj { }
    public struct yb { }
    public struct yc { }
    public struct zp { }
    public struct zw { }
}
namespace g
{
    public struct cq { }
    public struct cr { }
    public struct dv { }
    public struct iu { }
}
namespace hash_providers
{
    public struct IMD5HashByIOProvider { }
}
namespace msclr
{
    public struct AutoGcRoot { }
    public struct GcRoot { }
    public struct hf { }
    public struct hg { }
    public struct xk { }
}
namespace network_services
{
    public struct IUrlNormalizer { }
    namespace normalize_mode
    {
        public enum Enum : uint { }
    }
}
namespace std
{
    public struct BufferHandle { }
    public struct ErrorState { }
    public struct LocaleHolder { }
    public struct MapContainer { }
    public struct NodeValue { }
    public struct OutputStream { }
    public struct SetContainer { }
    public struct StreamBuffer { }
    public struct StreamPosition { }
    public struct StringCompact { }
    public struct StringHandle { }
    public struct StringProxy { }
    public struct StringStorage
    {
        public struct StorageBuffer { }
    }
    public struct TreeAllocator { }
    public struct TreeAllocatorBase { }
    public struct TreeHead { }
    public struct TreeNode { }
    public struct _Container_base0 { }
    public struct _Container_base12 { }
    public struct _Fake_allocator { }
    public struct _Fake_proxy_ptr_impl { }
    public struct _Iterator_base0 { }
    public struct _Iterator_base12 { }
    public struct _One_then_variadic_args_t { }
    public struct _Value_init_tag { }
    public struct _Zero_then_variadic_args_t { }
    public struct acx { }
    public struct acy { }
    public struct adc { }
    public struct adg { }
    public struct adn { }
    public struct adp { }
    public struct adq { }
    public struct adu { }
    public struct adw { }
    public struct adx { }
    public struct akb { }
    public struct ax { }
    public struct bad_alloc { }
    public struct exception { }
    public struct exception_ptr { }
    public struct fh { }
    public struct forward_iterator_tag { }
    public struct he { }
    public struct hh { }
    public struct hi { }
    public struct hj { }
    public struct hl { }
    public struct hw { }
    public struct ip
    {
        public struct sentry { }
    }
    public struct iq { }
    public struct iy { }
    public struct jd { }
    public struct length_error { }
    public struct nk
    {
        public struct _Bxty { }
    }
    public struct nm { }
    public struct no { }
    public struct qj { }
    public struct wg { }
    public struct wi { }
    public struct wv { }
    public struct wy { }
    public struct wz { }
    public struct xc { }
    public struct xd { }
    public struct xf { }
    public struct xg { }
    public struct xh { }
    public struct xi { }
}
namespace storage
{
    namespace ChangeStatus
    {
        public enum Type : uint { }
    }
    public struct DataInfo { }
    public struct DirectoryInfo { }
    public struct IDataStorage { }
    public struct IDataStorageEvents { }
    public struct IDataStorageFactory { }
    public struct IDataStorageSubscription { }
    public struct JournalItemInfo { }
}
namespace Enterprise.Eka.Common
{
    public struct EkaObjectsCache { }
    public struct HashMD5Provider { }
}
namespace Enterprise.Antiphishing.Interop
{
    public struct DataStorage { }
    public struct DataStorageFactory { }
    public struct DataStorageSubscription { }
}
public struct ReadableManagedStreamToNativeIioAdapter { }
public struct LanguageSupport { }
public struct aky { }
public struct datetime_t { }
