/*
 * Gives the module's native C++ objects C# struct types whose main job is to carry the right
 * 32-bit size, so pointers to them can be cast, offset and stepped as the native code does.
 * Module1 and NativeMethods take pointers to these structs, cast them to byte* and read or write
 * fields at fixed offsets; most of the structs declare no fields at all. StructLayout Size sets
 * sizeof, so arithmetic on a typed pointer advances by the native size, and a local or stackalloc
 * of the same width can stand in for a native object. The global alias makes pelnelix a second
 * name for the eka namespace in every file of the compilation.
 */
global using pelnelix = global::eka;
using System.Runtime.InteropServices;

// Native types of the module with their 32-bit layouts. Sizes come from the offsets the code reads
// and writes; types the code only passes around (tags, allocators, opaque targets) stay empty.
// A type whose layout another name shares is marked "layout of X" (C# has no typedef).
// Strings: data pointer 0, length 4, capacity 8, allocator 12, inline buffer 16 (32 bytes).
// Vectors: begin 0, end 4, capacity end 8, allocator 12 (16 bytes).
namespace anti_phishing_facade
{
    public struct AnalysisConfig
    {
        /// <summary>
        /// HeuristicsAndKsn equals Heuristics | Ksn (1 | 2 = 3), so OR-ing the two switches yields
        /// a named member. Basic (0) is also the default of a field that was never set.
        /// </summary>
        public struct Config
        {
            // Heuristics and Ksn are the two switches GetAnalysisConfig combines.
            public enum Type : uint { Basic = 0, Heuristics = 1, Ksn = 2, HeuristicsAndKsn = 3 }
        }
    }
    /// <summary>
    /// Two 4-byte ints and a one-byte bool fill 9 bytes. Padding to the ints' 4-byte alignment
    /// brings the total to 12. HttpConfiguration keeps the same 12, so one can be read through a
    /// pointer to the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] // two ints and a bool (FacadeConfigurationInit)
    public struct Configuration
    {
        /// <summary>
        /// The enum has no named members, so every value reaches it through a cast from uint, and
        /// default(KsnStatisticsModeValue) is 0. eka.KsnStatisticsMode is 4 bytes to hold this
        /// uint.
        /// </summary>
        public enum KsnStatisticsModeValue : uint { }
    }
    /// <summary>
    /// Under the string layout the string at 0 takes 32 bytes, leaving 4 bytes after it to make up
    /// the 36.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 36)] public struct DetectedPhishingUrlInfo { } // string at 0
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct HttpConfiguration { } // layout of Configuration
    /// <summary>
    /// Each interface struct is 4 bytes because a pointer to it is dereferenced only once, to fetch
    /// the vtable pointer; calls then go through slot indexes, so the object's full size is not
    /// needed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IHttpPlainUrlAnalyzerFactoryLegacy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IMailSessionFactoryLegacy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IMailSessionLegacy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPlainUrlAnalyzerLegacy { }
    public struct Settings { }
}
namespace app_core
{
    namespace facade
    {
        /// <summary>
        /// Shares its name with app_core.service_manager.IServiceManager. C# treats the two as
        /// separate pointer types, so moving a pointer from one to the other needs an explicit
        /// cast.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IServiceManager { }
    }
    namespace service_manager
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDataStorageHandler { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IServiceManager { }
    }
}
namespace cf
{
    namespace anti_malware
    {
        namespace AnalysisConfig
        {
            /// <summary>
            /// The byte base matches the one-byte eka.AnalysisConfigValue, so a value fits that
            /// slot. Like the other empty enums here, its values come only from casts.
            /// </summary>
            public enum Value : byte { }
        }
        /// <summary>
        /// A byte at 0 and an int at 4 leave padding at bytes 1 to 3. The int's 4-byte alignment is
        /// why the total is 8 and not 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct Configuration { } // byte at 0, int at 4
        namespace DetectSource
        {
            /// <summary>
            /// One byte, the same width as eka.DetectSourceValue.
            /// </summary>
            public enum Value : byte { }
        }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPlainUrlAnalyzerFactoryLegacy { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPlainUrlAnalyzerLegacy { }
        /// <summary>
        /// Two bytes with no fields, so a Verdict* advances 2 bytes per element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 2)] public struct Verdict { }
    }
    namespace services
    {
        namespace anti_phishing
        {
            namespace heuristic
            {
                /// <summary>
                /// A 32-byte string at 16 ends at 48, leaving 8 bytes after it within the 56.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 56)] public struct HeuristicVerdictInfo { } // string at 16
            }
        }
    }
}
namespace eka
{
    /// <summary>
    /// The two ints take bytes 0 to 7, then the 4-byte AllocatorRef follows, 8 + 4 = 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct AllocatorBinding { } // two ints, AllocatorRef at 8
    /// <summary>
    /// AllocatorRef, AllocatorSlot and abi_v1_allocator are all 4 bytes. ConstructAllocatorSlot
    /// relies on this when it casts an AllocatorSlot* to AllocatorRef* and writes through it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct AllocatorRef { } // layout of abi_v1_allocator
    /// <summary>
    /// The exception family keeps eka.Exception's 60 bytes, so each one can be viewed through an
    /// eka.Exception* without reading past its end. GetCurrentExceptionResult views the thrown
    /// object this way.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct BadQueryInterfaceException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct BadQueryInterfaceExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CheckFailedException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CheckFailedExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CheckResultFailedException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CheckResultFailedExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CodeValue { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CreateInstanceException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct CreateInstanceExceptionImpl { }
    /// <summary>
    /// 24 bytes is the size of a Win32 CRITICAL_SECTION in a 32-bit process.
    /// eka.windows.CriticalSection has the same size, so a pointer to either addresses one block,
    /// and CriticalSectionGuard holds such a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct CriticalSection { } // a CRITICAL_SECTION
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct DataStorageRef { }
    public struct DefaultMemoryResource { }
    /// <summary>
    /// Holds one locator pointer at 0, the same single field as ServiceStrategyBase and
    /// ServiceLocatorStrategy. A strategy pointer therefore converts to the base with a plain cast
    /// and reads the locator at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)] // layout of ServiceStrategyBase
    public unsafe struct DirectServiceStrategy { [FieldOffset(0)] public IServiceLocator* serviceLocator; }
    // Message pointer 12, result 16, message string 24, inner exception 56.
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct Exception { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct File { } // layout of windows.File
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct GetInterfaceException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct GetInterfaceExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IIO { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IObject { }
    /// <summary>
    /// NativeMethods.Register casts an IServiceLocator* to IServiceRegistry* without adjusting it,
    /// so both views start at the same vtable pointer. GetInterface calls slot 0 of that table and
    /// Register calls slot 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IServiceLocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IServiceRegistry { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IStructMetaInfoRegistry { }
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct ITracer
    {
        /// <summary>
        /// Warning is the only named level, at 0. GetCurrentExceptionResult accepts a TraceLevel
        /// but does not read it.
        /// </summary>
        public enum TraceLevel : uint { Warning }
    }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct InvalidArgumentException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct InvalidArgumentExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct InvalidResultException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct InvalidResultExceptionImpl { }
    public struct NoServiceStrategy { }
    public struct NullLock { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct RegistryRef { }
    /// <summary>
    /// The first 60 bytes are eka.Exception's, so a ResultCodeException* can also be read as an
    /// eka.Exception*, and the code adds the last 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct ResultCodeException { } // Exception, then the code at 60
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct ResultCodeExceptionImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct RuntimeError { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct RuntimeErrorImpl { }
    public struct SerObjDescriptor { }
    public struct Serializable { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ServiceLocatorRef { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ServiceManagerRef { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct SystemException { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public struct SystemExceptionImpl { }
    public struct ZeroCounterA { }
    public struct ZeroCounterB { }
    public struct ZeroCounterC { }
    public struct aam { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct aan { }
    /// <summary>
    /// DirectoryInfo is 32 bytes, so a range of n items spans 32 * n bytes; with 3 items the end
    /// lies 96 bytes past the begin.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct DirectoryInfoRangeGuard { } // DirectoryInfo begin, end
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DirectoryInfoBlockGuard { } // DirectoryInfo begin, end, allocator
    /// <summary>
    /// DataInfo is 40 bytes, so the same two pointers over 3 items lie 120 bytes apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct DataInfoRangeGuard { } // layout of DirectoryInfoRangeGuard, for DataInfo
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DataInfoBlockGuard { } // layout of DirectoryInfoBlockGuard, for DataInfo
    /// <summary>
    /// Each string and byte vector keeps one of these at offset 12. Module1 passes its address to
    /// AllocateBytes and CopyAllocatorHandle as the allocator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct abi_v1_allocator { } // an IAllocator*
    public struct ach { }
    public struct ZeroCounterD { }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct acj { [FieldOffset(0)] public ach* Ptr; }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct CriticalSectionGuard { [FieldOffset(0)] public CriticalSection* mxLock; }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct DataStoragePtr { [FieldOffset(0)] public storage.IDataStorage* _storage; }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct DataStorageFactoryPtr { [FieldOffset(0)] public storage.IDataStorageFactory* _ptr; }
    /// <summary>
    /// A 4-byte int. storage.ChangeStatus.Type has a uint base of the same width, so the value
    /// converts between the two with a cast and keeps its bits.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct ChangeStatusValue { [FieldOffset(0)] public int _Value; }
    /// <summary>
    /// Ptr and End point into an array of 36-byte JournalItemInfo, so End - Ptr counts items: two
    /// pointers 72 bytes apart give 2.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct JournalItemRangeGuard { [FieldOffset(0)] public storage.JournalItemInfo* Ptr; [FieldOffset(4)] public storage.JournalItemInfo* End; }
    /// <summary>
    /// Stores the same three slots as ints rather than pointers, so an item count needs the byte
    /// difference divided by 36; for example, 108 bytes is 3 items.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)] // layout of DirectoryInfoBlockGuard: begin, end, allocator
    public struct JournalItemBlockGuard { [FieldOffset(0)] public int p_0; [FieldOffset(4)] public int p_1; [FieldOffset(8)] public int a_1; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct UrlNormalizerPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NormalizeModeValue { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct PlainUrlAnalyzerFactoryPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct PlainUrlAnalyzerPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] public struct AnalysisConfigValue { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ByteRangeGuard { }
    /// <summary>
    /// ResizeByteVector stackallocs three ints in this shape. It hands the block the byte vector
    /// gives up when it grows to AllocatedBufferRelease, with the allocator in the third int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ByteBlockGuard { } // begin, end, allocator
    /// <summary>
    /// ConstructAllocatorSlot passes default(attach_ref_t). Being empty, it carries only its type.
    /// </summary>
    public struct attach_ref_t { }
    namespace datetime
    {
        [StructLayout(LayoutKind.Sequential, Size = 60)] public struct TimeSystemError { }
    }
    namespace detail
    {
        /// <summary>
        /// A 4-byte slot precedes the File at 4, 4 + 4 = 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct FileIO { } // File at 4
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct RefCounter { }
        /// <summary>
        /// Its three 4-byte slots match the three values GetCurrentExceptionResult receives: the
        /// tracer, the trace level and the header text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct TraceExceptionProcessor { } // tracer, header, level
        public struct TraceStream { }
        public struct VoidExceptionProcessor { }
        public struct aaq { }
        /// <summary>
        /// A void** at 0 and a char* at 4: two 32-bit pointers, 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        public unsafe struct SavedPointerSlot { [FieldOffset(0)] public void** first; [FieldOffset(4)] public char* second; }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct polymorphic_allocator_base { }
        /// <summary>
        /// A Win32 HANDLE is pointer-sized, so FileHandle and FindHandle take 4 bytes in a 32-bit
        /// process.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FileHandle { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FindHandle { }
    }
    public struct du { }
    /// <summary>
    /// First is a wide-char pointer and Second a count, so the span covers 2 * Second bytes: 10
    /// chars end 20 bytes after First.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct WideCharSpan { [FieldOffset(0)] public char* First; [FieldOffset(4)] public uint Second; }
    public struct ef { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct error_code_t { }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct ServiceStrategyBase { [FieldOffset(0)] public IServiceLocator* _serviceLocator; }
    /// <summary>
    /// Matches SettingsSerObjHolder: an object at 0, a descriptor at 4 and the allocator part at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SerObjHolder { } // layout of SettingsSerObjHolder
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct AllocatorSlot { } // an allocator slot
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct TracerPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct VoidPointer { }
    namespace file_flags
    {
        /// <summary>
        /// The access bits sit in the low word and the share bits from 0x10000, so they combine
        /// with OR without overlap: Read | Write | ShareRead gives 0x10003.
        /// </summary>
        [System.Flags]
        public enum AccessMode : uint
        {
            Read = 0x1, Write = 0x2, Execute = 0x4,
            ShareRead = 0x10000, ShareWrite = 0x20000, ShareDelete = 0x40000,
        }
        /// <summary>
        /// The values run 1 to 5 and no member is 0, so default(CreateDisposition) names none of
        /// them.
        /// </summary>
        public enum CreateDisposition : uint { CreateAlways = 1, CreateNew = 2, OpenAlways = 3, OpenExisting = 4, TruncateExisting = 5 }
        /// <summary>
        /// Attribute bits sit in the low word and access-pattern bits from 0x10000, so Hidden |
        /// SequentialScan is 0x40004, with each part still testable by its own mask.
        /// </summary>
        [System.Flags]
        public enum FileFlags : uint
        {
            ReadOnly = 0x1, Archive = 0x2, Hidden = 0x4, System = 0x8,
            NoBuffering = 0x10000, RandomAccess = 0x20000, SequentialScan = 0x40000,
        }
        /// <summary>
        /// 0, 1 and 2 are also the numbers Win32 uses for FILE_BEGIN, FILE_CURRENT and FILE_END.
        /// </summary>
        public enum SeekMethod : uint { Begin = 0, Current = 1, End = 2 }
    }
    namespace filesystem
    {
        /// <summary>
        /// The 592 bytes of WIN32_FIND_DATAW break down as 44 bytes of attribute, time, size and
        /// reserved fields, then names of 260 and 14 wide chars (520 + 28 bytes).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 596)] public struct FileFind { } // layout of windows.filesystem.FileFind
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct format_iid { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ServiceLocatorStrategy { } // layout of ServiceStrategyBase
    /// <summary>
    /// CopyVariantObjectPointer writes an IObject* into it, so its 4 bytes are that one pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ObjectPtr { }
    namespace memory_detail
    {
        /// <summary>
        /// _Owns at 8 is one byte; the size of 12 pads it to the pointers' 4-byte alignment.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        public unsafe struct JournalItemPointerRangeGuard
        {
            [FieldOffset(0)] public storage.JournalItemInfo** _Begin;
            [FieldOffset(4)] public storage.JournalItemInfo** _End;
            [FieldOffset(8)] public byte _Owns;
        }
    }
    namespace mpl_v2
    {
        /// <summary>
        /// Tag structs have no fields, and C# gives an empty struct size 1. They carry only their
        /// type when passed or named.
        /// </summary>
        public struct NarrowCharTag { }
        public struct WideCharTag { }
        public struct acf { }
        public struct DataStorageFactoryTag { }
        public struct UrlNormalizerTag { }
        public struct PlainUrlAnalyzerTag { }
        public struct PlainUrlAnalyzerFactoryTag { }
        public struct AllocatorTag { }
        public struct WideCharTraitsTag { }
        public struct ServiceLocatorTag { }
        public struct WideOutputTag { }
        public struct TracerTag { }
        public struct ServiceManagerTag { }
        public struct DataStorageHandlerTag { }
        public struct ServiceRegistryTag { }
        public struct ObjectTag { }
        public struct MailSessionTag { }
        public struct FacadeServiceManagerTag { }
        public struct StructMetaInfoRegistryTag { }
        public struct MailSessionFactoryTag { }
        public struct FacadePlainUrlAnalyzerTag { }
        public struct HttpUrlAnalyzerFactoryTag { }
    }
    public struct ZeroServiceRefCounter { }
    public struct polymorphic_memory_resource { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] public struct DetectSourceValue { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct MailSessionFactoryPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct MailSessionPtr { }
    /// <summary>
    /// Four bytes, the width of the uint base of anti_phishing_facade.AnalysisConfig.Config.Type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct AnalysisConfigTypeValue { }
    namespace stream
    {
        // A value or pointer at 0, then format_options_t at 4.
        [StructLayout(LayoutKind.Sequential, Size = 28)] public struct FormatState { }
        /// <summary>
        /// FormatStream, StreamString, StreamValue and StreamTarget keep FormatState's 28 bytes: a
        /// 4-byte value or pointer, then the 24-byte format_options_t, 4 + 24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 28)] public struct FormatStream { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StreamFill { }
        [StructLayout(LayoutKind.Sequential, Size = 28)] public struct StreamString { }
        [StructLayout(LayoutKind.Sequential, Size = 28)] public struct StreamValue { }
        namespace detail
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CountDetail { }
            [StructLayout(LayoutKind.Sequential, Size = 28)] public struct StreamTarget { } // layout of FormatStream
            [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ValueHolder { }
        }
        /// <summary>
        /// Five ints take bytes 0 to 19. The flag byte at 20 is padded to 24 for the ints'
        /// alignment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)] public struct format_options_t { } // five ints and a byte flag at 20
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct width { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct success_code_t { }
    namespace types
    {
        /// <summary>
        /// Three 4-byte slots come first, so the allocator lands at 12 as it does in the vector
        /// layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct AllocatedBuffer { } // allocator at 12
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct AllocatedRange { } // allocator at 12
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct BasicString { } // layout of InlineWideStorage
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CountedRange { }
        /// <summary>
        /// DestroyNarrowString and AppendFillNarrowChars pass a narrow string to MoveToDeleter as
        /// this type. The shared 32-byte layout keeps the data pointer, length, capacity and
        /// allocator at the same offsets through that cast.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct InlineStorage { } // layout of InlineWideStorage
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct PointerRange { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct PointerRangeCopy { }
        public struct RawBlock { }
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct SpanRange { } // layout of ByteVector
        /// <summary>
        /// Covers only the first 12 bytes of a 16-byte byte vector, the three pointers before the
        /// allocator. ResizeByteVector and CopyByteVector pass their vector to SetSpanRange as this
        /// type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SpanStorage { }
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct StorageBlock { } // layout of CharBlockDeleter
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringView { } // layout of RawWideString
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DataInfoVectorAllocatorPart { } // allocator at 12
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DirectoryInfoVectorPointers { } // DirectoryInfo begin, end, capacity end
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DataInfoVectorPointers { } // DataInfo begin, end, capacity end
        // JournalItemInfo vector, with JournalItemVectorStorage and JournalItemVectorPointers as its views.
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public unsafe struct JournalItemVector
        {
            /// <summary>
            /// In-use items run from _Data to Last and capacity to pos. With _Data at 0x1000, Last
            /// at 0x1048 and pos at 0x1090, the vector holds 2 items of 36 bytes with room for 4.
            /// </summary>
            [FieldOffset(0)] public storage.JournalItemInfo* _Data;
            [FieldOffset(4)] public storage.JournalItemInfo* Last;
            [FieldOffset(8)] public storage.JournalItemInfo* pos;
        }
        /// <summary>
        /// Gives the same three slots as uints for arithmetic on raw addresses. Bytes 12 to 15 hold
        /// the allocator, as JournalItemVectorAllocatorPart shows.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public struct JournalItemVectorStorage { [FieldOffset(0)] public uint First; [FieldOffset(4)] public uint Last; [FieldOffset(8)] public uint pos; }
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct JournalItemVectorAllocatorPart { } // allocator at 12
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        public unsafe struct JournalItemVectorPointers
        {
            [FieldOffset(0)] public storage.JournalItemInfo* _InteriorFirst;
            [FieldOffset(4)] public storage.JournalItemInfo* _InteriorLast;
            [FieldOffset(8)] public storage.JournalItemInfo* _ContainerLast;
        }
        /// <summary>
        /// Offset and Size are the data pointer and length. The 16 bytes from 16 hold up to 7 wide
        /// chars and the terminator, so a text of at most 7 chars needs no heap block.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)] // layout of InlineWideStorage
        public unsafe struct WideString { [FieldOffset(0)] public char* Offset; [FieldOffset(4)] public uint Size; }
        public struct empty_t { }
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct ByteVector { } // byte vector
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct ResizableWideString { } // layout of InlineWideStorage
        /// <summary>
        /// InitNarrowString points the data at the buffer at 16 and sets capacity 15. When
        /// AppendFillNarrowChars grows the text past that, say 15 chars plus 3, it takes a 19-byte
        /// heap block and stores capacity 18.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct NarrowString { } // layout of InlineWideStorage, narrow chars
        [StructLayout(LayoutKind.Sequential, Size = 32)] public struct InlineWideStorage { } // 7 chars and terminator inline
        public struct gj { }
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct gl { } // allocator at 12
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CharBlockDeleter { } // data, allocator, size
        [StructLayout(LayoutKind.Sequential, Size = 12)] public struct RawWideString { } // first, length, capacity
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideCharRange { }
        public struct null_t { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ByteRange { }
        /// <summary>
        /// The tag takes 8 bytes, then the value follows; the largest value is a 32-byte string, 8
        /// + 32 = 40. Module1's ConstructVariant methods receive this value slot under unrelated
        /// pointer types and cast it to the alternative they build.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 40)] // tag, then the value at 8 (up to a string)
        public struct variant_t
        {
            [StructLayout(LayoutKind.Sequential, Size = 4)] public struct init_variant_visitor { }
        }
        public struct wa { }
        /// <summary>
        /// Item pointers inside step by DataInfo's 40 bytes, and the allocator sits at 12 as in the
        /// other vectors.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DataInfoVector { } // DataInfo vector
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DirectoryInfoVector { } // DirectoryInfo vector
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DirectoryInfoVectorStorage { } // layout of DirectoryInfoVector
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DataInfoVectorStorage { } // layout of DataInfoVector
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct DirectoryInfoVectorAllocatorPart { } // allocator at 12
    }
    namespace vector_detail
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct DirectoryInfoCopyInserter { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct DataInfoCopyInserter { }
        public struct inserter_default_1_t { }
    }
    /// <summary>
    /// 8 bytes. ZeroEightByteElements clears _Count * 4 chars for _Count of these, so 5 of them
    /// zero 40 bytes and the returned end lies 40 bytes on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct wh { }
    namespace windows
    {
        [StructLayout(LayoutKind.Sequential, Size = 24)] public struct CriticalSection { } // layout of eka.CriticalSection
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct File { }
        namespace filesystem
        {
            [StructLayout(LayoutKind.Sequential, Size = 596)] public struct FileFind { } // handle, then WIN32_FIND_DATAW (592)
            [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FileType { }
        }
        namespace security
        {
            /// <summary>
            /// SECURITY_ATTRIBUTES in a 32-bit process is three 4-byte fields: length, security
            /// descriptor pointer and inherit flag, 12 bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SecurityAttributes { }
        }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct system_result_t { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct KsnStatisticsMode { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct SettingsSerObjHolder { } // object, descriptor, allocator part at 8
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StructMetaInfoRegistryPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FacadeServiceManagerPtr { }
    public struct xj { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct HttpUrlAnalyzerFactoryPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FacadePlainUrlAnalyzerPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IOPtr { }
    public struct zw { }
}
namespace native_arrays
{
    public struct PathSeparatorChars { }
    public struct PathSeparatorCharsAlt { }
    public struct NarrowCharArray { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct SingleUintArray { }
}
namespace hash_providers
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IMD5HashByIOProvider { }
}
namespace msclr
{
    // GCHandle slots.
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct AutoGcRoot { }
    /// <summary>
    /// A GCHandle in pointer form fits in 4 bytes in a 32-bit process. Module1.FreeGCHandle takes
    /// this type, and ReleaseObjectsCache points it at offsets 12 and 8 of the cache.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct GcRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct TracerGcRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ObjectsCacheGcRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StreamGcRoot { }
}
namespace network_services
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IUrlNormalizer { }
    namespace normalize_mode
    {
        public enum Enum : uint { }
    }
}
namespace std
{
    /// <summary>
    /// StreamBuffer fills bytes 0 to 55, so bytes 56 to 59 lie between it and the mode word at 60.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct BufferHandle { } // StreamBuffer, then mode word at 60
    public struct ErrorState { }
    [StructLayout(LayoutKind.Sequential, Size = 56)] public struct LocaleHolder { } // layout of StreamBuffer, locale at 52
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct MapContainer { } // layout of StringMap
    [StructLayout(LayoutKind.Sequential, Size = 36)] public struct NodeValue { } // layout of StringMapEntry
    /// <summary>
    /// The 64-byte BufferHandle starts at 104 and ends at 168, so it is the stream's last member.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 168)] public struct OutputStream { } // stream buffer (BufferHandle) at 104
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct SetContainer { } // layout of StringMapTree
    /// <summary>
    /// WriteCharsToOstream reads the put-next pointer through offset 32 and the room count through
    /// offset 48, both inside the area pointers from 12 to 48.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)] public struct StreamBuffer { } // area pointers 12 to 48, locale at 52
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct StreamPosition { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct StringCompact { } // layout of NarrowString
    public struct StringHandle { }
    public struct StringProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] // layout of NarrowString
    public struct StringStorage
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct StorageBuffer { }
    }
    public struct TreeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct TreeAllocatorBase { } // layout of StringMapAllocatorValPair
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct TreeHead { } // layout of StringMapTreeVal
    [StructLayout(LayoutKind.Sequential, Size = 52)] public struct TreeNode { } // layout of StringMapNode
    public struct _Container_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Container_base12 { }
    public struct _Fake_allocator { }
    public struct _Fake_proxy_ptr_impl { }
    public struct _Iterator_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Iterator_base12 { }
    public struct _One_then_variadic_args_t { }
    public struct _Value_init_tag { }
    public struct _Zero_then_variadic_args_t { }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct StringMapIterator { [FieldOffset(0)] public StringMapNode* _Ptr; }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct StringMapUncheckedConstIterator { [FieldOffset(0)] public StringMapNode* _Ptr; }
    [StructLayout(LayoutKind.Sequential, Size = 32)] public struct EkaStringHolder { } // a string, destroyed as eka.types.WideString
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct StringMapConstIterator { [FieldOffset(0)] public StringMapNode* _Ptr; }
    public struct StringLess { }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapComparePair { [FieldOffset(0)] public StringMapNode* _First; [FieldOffset(4)] public uint _Size; }
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public unsafe struct StringMapUncheckedIterator { [FieldOffset(0)] public StringMapNode* _Ptr; }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapNodeBoolPair { [FieldOffset(0)] public StringMapNode* _Ptr; [FieldOffset(4)] public bool _Val; }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapTempNodeAlloc { [FieldOffset(0)] public StringMapNodeAllocator* _Mypair; [FieldOffset(4)] public StringMapNode* _Tptr; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StringMapTempNode { } // layout of StringMapTempNodeAlloc
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ScopedOneBytePtr { }
    public struct IdentityCastTag { }
    public struct bad_alloc { }
    public struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct exception_ptr { } // two pointers, as the CRT keeps it
    // Narrow string: 15 chars and terminator inline at 0, size at 16, capacity at 20.
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct NarrowString { }
    /// <summary>
    /// InitNarrowStringFromRange takes this by value only to pick the range form; as an empty
    /// struct it carries no data.
    /// </summary>
    public struct forward_iterator_tag { }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMap { [FieldOffset(0)] public StringMapNode* _First; [FieldOffset(4)] public uint _Size; }
    /// <summary>
    /// _Myhead is the tree's head node and _Mysize the element count, which is 0 for an empty map.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapTree { [FieldOffset(0)] public StringMapNode* _Myhead; [FieldOffset(4)] public uint _Mysize; }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapTreeVal { [FieldOffset(0)] public StringMapNode* _First; [FieldOffset(4)] public uint _Size; }
    public struct StringMapNodeAllocator { }
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct StringMapAllocatorValPair { [FieldOffset(0)] public StringMapNode* _First; [FieldOffset(4)] public uint _Size; }
    // Wide string: 7 chars and terminator inline at 0, size at 16, capacity at 20.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct WideString { [FieldOffset(16)] public uint _Mysize; [FieldOffset(20)] public uint _Myres; }
    public struct NarrowOutputStream
    {
        /// <summary>
        /// WriteCharsToOstream builds one from two stackalloc ints: the stream at 0, and at 4 a 1
        /// when the stream's state word is 0. A state word with badbit (4) or any other bit set
        /// makes that flag 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct sentry { } // state byte at 4
    }
    public struct CharAllocator { }
    // Tree node of 52 bytes: links, two flag bytes at 12 and 13, value (StringMapEntry) at 16.
    [StructLayout(LayoutKind.Explicit, Size = 52)]
    public unsafe struct StringMapNode { [FieldOffset(0)] public StringMapNode* _Left; [FieldOffset(4)] public StringMapNode* _Parent; [FieldOffset(8)] public StringMapNode* _Right; }
    /// <summary>
    /// 36 bytes, placed at 16 in the node after the three links and two flag bytes: 16 + 36 = 52.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 36)] public struct StringMapEntry { }
    public struct length_error { }
    [StructLayout(LayoutKind.Explicit, Size = 24)] // layout of WideString
    public struct WideStringVal
    {
        /// <summary>
        /// A capacity of 7 means the text sits in the 16-byte buffer at 0. A larger value means
        /// those first 4 bytes hold a heap pointer, as MSVC's std::wstring keeps it.
        /// </summary>
        [FieldOffset(20)] public uint _Myres;
        /// <summary>
        /// The 16 bytes shared by the inline buffer and the heap pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct _Bxty { }
    }
    public struct WideCharAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct WideStringAllocatorPair { } // layout of WideString
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CharVectorIterator { }
    /// <summary>
    /// ReleaseVectorBlock gives back end - first bytes, then clears all three slots; with first at
    /// 0x2000 and end at 0x2040 it frees 64 bytes, eight 8-byte elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct EightByteVector { } // vectors: first, last, end
    public struct EightByteAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct EightByteVectorPair { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct VectorTidyGuard { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CharVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorPointerTriple { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CharVectorConstIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CharVectorPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorPointerTripleAlt { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct EightByteBackoutGuard { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct VectorTidyGuardAlt { }
}
namespace storage
{
    namespace ChangeStatus
    {
        public enum Type : uint { }
    }
    // Records that begin with a string (eka.types.WideString).
    [StructLayout(LayoutKind.Sequential, Size = 40)] public struct DataInfo { }
    /// <summary>
    /// DirectoryInfo is just its leading 32-byte string; DataInfo adds 8 bytes after the string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)] public struct DirectoryInfo { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDataStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDataStorageEvents { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDataStorageFactory { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IDataStorageSubscription { }
    /// <summary>
    /// 36 bytes, the stride every JournalItemInfo pointer and vector above steps by.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 36)] public struct JournalItemInfo { }
}
namespace Enterprise.Eka.Common
{
    /// <summary>
    /// Has the same 16 bytes as eka.NativeObjectsCache. ReleaseObjectsCache frees the handle at 12,
    /// then the one at 8, before it gives the block back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct EkaObjectsCache { } // cache root at 8, tracer root at 12
    public struct HashMD5Provider { }
}
namespace Enterprise.Antiphishing.Interop
{
    public struct DataStorage { }
    public struct DataStorageFactory { }
    public struct DataStorageSubscription { }
}
/// <summary>
/// A 4-byte slot precedes the stream root at 4, 4 + 4 = 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ReadableManagedStreamToNativeIioAdapter { } // stream root at 4
/// <summary>
/// ModuleStart passes a 4-byte int local as the LanguageSupport, and RunStartupStages reads the
/// same address as MessageGcRoot. Both types must stay 4 bytes wide to fit that one slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct LanguageSupport { } // layout of MessageGcRoot
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct MessageGcRoot { } // message root
/// <summary>
/// Has no size set. ConstructVariantObject only casts its datetime_t* to eka.ObjectPtr* and writes
/// an object pointer there.
/// </summary>
public struct datetime_t { }
