/*
 * Reads and writes native interop structures at fixed byte offsets, turns Win32 error codes and
 * HRESULTs into one result-code space, and wraps Win32 file and find calls. Holders for the URL
 * analyzer, the HTTP analyzer factory and IIO objects are treated as one pointer slot: a zero
 * first word means empty, and moving or detaching clears the source. File and find holders keep a
 * Win32 handle in their first word, with -1 as the empty value, so InitFile or InitFind must run
 * before CreateFile, FindNext or the Destroy helpers use them. Each failing Win32 call wrapped
 * here passes GetLastError through Win32ErrorToResult, so 0 means success and negative values mean
 * failure. All layouts are read as 32-bit words at fixed offsets, so any change to a native struct
 * has to be matched here.
 */
using Enterprise.Antiphishing.Interop;
    partial class Module1
    {
        /// <summary>
        /// Writes the analysis type as a 32-bit integer into the first word of config. It returns
        /// config so the call can be chained inside an expression.
        /// </summary>
        internal unsafe static eka.AnalysisConfigTypeValue* SetConfigType(eka.AnalysisConfigTypeValue* config, anti_phishing_facade.AnalysisConfig.Config.Type value)
        {
            *(int*)((nint)config) = unchecked((int)value);
            return config;
        }
        
        /// <summary>
        /// Initialises str from s using the length GetNarrowCStringLength computes for it.
        /// </summary>
        internal unsafe static eka.types.NarrowString* InitString(eka.types.NarrowString* str, sbyte* s)
        {
            StoreNarrowChars(str, s, GetNarrowCStringLength(s));
            return str;
        }
        
        /// <summary>
        /// Reads the analyzer pointer from the holder's first slot. The holder is not changed and
        /// keeps the pointer.
        /// </summary>
        internal unsafe static anti_phishing_facade.IPlainUrlAnalyzerLegacy* GetPlainUrlAnalyzer(eka.FacadePlainUrlAnalyzerPtr* ptr)
        {
            return *((anti_phishing_facade.IPlainUrlAnalyzerLegacy**)((nint)ptr));
        }
        
        /// <summary>
        /// Reads the factory pointer from the holder's first slot and leaves the holder as it is.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* GetHttpUrlAnalyzerFactory(eka.HttpUrlAnalyzerFactoryPtr* ptr)
        {
            return *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)ptr));
        }
        
        /// <summary>
        /// Does the same read as GetHttpUrlAnalyzerFactory: the holder keeps the factory and
        /// nothing is cleared.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* AccessHttpUrlAnalyzerFactory(eka.HttpUrlAnalyzerFactoryPtr* ptr)
        {
            return *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)ptr));
        }
        
        /// <summary>
        /// Move-initialises ptr from source. The analyzer pointer is read first, then the first
        /// 32-bit word of source is zeroed, then the pointer is stored into ptr. Because the store
        /// comes last, passing the same holder as both arguments writes the pointer back, and it
        /// survives.
        /// </summary>
        internal unsafe static eka.FacadePlainUrlAnalyzerPtr* InitPlainUrlAnalyzerPtr(eka.FacadePlainUrlAnalyzerPtr* ptr, eka.FacadePlainUrlAnalyzerPtr* source)
        {
            anti_phishing_facade.IPlainUrlAnalyzerLegacy* analyzer = *((anti_phishing_facade.IPlainUrlAnalyzerLegacy**)((nint)source));
            *((int*)((nint)source)) = 0;
            *((anti_phishing_facade.IPlainUrlAnalyzerLegacy**)((nint)ptr)) = analyzer;
            return ptr;
        }
        
        /// <summary>
        /// Empties the holder by zeroing its first word and returns the raw analyzer pointer it
        /// held. From then on only the caller has the pointer. An empty holder returns its stored
        /// zero.
        /// </summary>
        internal unsafe static anti_phishing_facade.IPlainUrlAnalyzerLegacy* DetachPlainUrlAnalyzer(eka.FacadePlainUrlAnalyzerPtr* ptr)
        {
            anti_phishing_facade.IPlainUrlAnalyzerLegacy* analyzer = *((anti_phishing_facade.IPlainUrlAnalyzerLegacy**)((nint)ptr));
            *((int*)((nint)ptr)) = 0;
            return analyzer;
        }
        
        /// <summary>
        /// Returns the address of the holder's slot itself, for calls that fill an out-parameter. A
        /// write through this address replaces the stored factory, and nothing is released here.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy** GetHttpUrlAnalyzerFactoryAddress(eka.HttpUrlAnalyzerFactoryPtr* ptr)
        {
            return ((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)(ptr));
        }
        
        /// <summary>
        /// Marks the factory holder empty by zeroing its first word. Detach and move-initialisation
        /// leave a source holder in this same state.
        /// </summary>
        internal unsafe static eka.HttpUrlAnalyzerFactoryPtr* InitEmptyHttpUrlAnalyzerFactoryPtr(eka.HttpUrlAnalyzerFactoryPtr* ptr)
        {
            *((int*)((nint)ptr)) = 0;
            return ptr;
        }
        
        /// <summary>
        /// Puts newVal into *val and returns the pointer that was there before. No release or
        /// reference-count call is made on either pointer.
        /// </summary>
        internal unsafe static anti_phishing_facade.IPlainUrlAnalyzerLegacy* ExchangePlainUrlAnalyzer(anti_phishing_facade.IPlainUrlAnalyzerLegacy** val, anti_phishing_facade.IPlainUrlAnalyzerLegacy* newVal)
        {
            anti_phishing_facade.IPlainUrlAnalyzerLegacy* previous = *val;
            *val = newVal;
            return previous;
        }
        
        /// <summary>
        /// Move-initialises a factory holder the same way as the analyzer version: read from
        /// source, zero source's first word, then store into ptr.
        /// </summary>
        internal unsafe static eka.HttpUrlAnalyzerFactoryPtr* InitHttpUrlAnalyzerFactoryPtr(eka.HttpUrlAnalyzerFactoryPtr* ptr, eka.HttpUrlAnalyzerFactoryPtr* source)
        {
            anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* factory = *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)source));
            *((int*)((nint)source)) = 0;
            *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)ptr)) = factory;
            return ptr;
        }
        
        /// <summary>
        /// Stores an analyzer pointer into an empty holder exactly as given. attachTag is never
        /// read; it only selects this overload over the move version, and no reference-count call
        /// is made.
        /// </summary>
        internal unsafe static eka.FacadePlainUrlAnalyzerPtr* InitPlainUrlAnalyzerPtr(eka.FacadePlainUrlAnalyzerPtr* ptr, eka.attach_ref_t attachTag, anti_phishing_facade.IPlainUrlAnalyzerLegacy* analyzer)
        {
            *((anti_phishing_facade.IPlainUrlAnalyzerLegacy**)((nint)ptr)) = analyzer;
            return ptr;
        }
        
        /// <summary>
        /// Empties the factory holder by zeroing its first word and returns the factory pointer it
        /// held, so the caller ends up with it.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* DetachHttpUrlAnalyzerFactory(eka.HttpUrlAnalyzerFactoryPtr* ptr)
        {
            anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* factory = *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)ptr));
            *((int*)((nint)ptr)) = 0;
            return factory;
        }
        
        /// <summary>
        /// Puts newVal into *val and returns the old factory pointer. Neither pointer is released
        /// or add-referenced.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* ExchangeHttpUrlAnalyzerFactory(anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy** val, anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* newVal)
        {
            anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* previous = *val;
            *val = newVal;
            return previous;
        }
        
        /// <summary>
        /// Attaches a factory pointer exactly as given. The tag only picks this overload, and no
        /// reference-count call is made.
        /// </summary>
        internal unsafe static eka.HttpUrlAnalyzerFactoryPtr* InitHttpUrlAnalyzerFactoryPtr(eka.HttpUrlAnalyzerFactoryPtr* ptr, eka.attach_ref_t attachTag, anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* factory)
        {
            *((anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)((nint)ptr)) = factory;
            return ptr;
        }
        
        /// <summary>
        /// Returns its argument unchanged; no pointer adjustment happens.
        /// </summary>
        internal unsafe static anti_phishing_facade.IPlainUrlAnalyzerLegacy* CastPlainUrlAnalyzer(anti_phishing_facade.IPlainUrlAnalyzerLegacy* analyzer)
        {
            return analyzer;
        }
        
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* CastHttpUrlAnalyzerFactory(anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* factory)
        {
            return factory;
        }
        
        /// <summary>
        /// castTag and kindTag are never read. They only select this overload, and the analyzer
        /// pointer comes back unchanged.
        /// </summary>
        internal unsafe static anti_phishing_facade.IPlainUrlAnalyzerLegacy* CastPlainUrlAnalyzer(std.IdentityCastTag castTag, anti_phishing_facade.IPlainUrlAnalyzerLegacy* analyzer, eka.mpl_v2.FacadePlainUrlAnalyzerTag kindTag)
        {
            return analyzer;
        }
        
        /// <summary>
        /// The two tag parameters only select this overload; the factory pointer is returned
        /// untouched.
        /// </summary>
        internal unsafe static anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* CastHttpUrlAnalyzerFactory(std.IdentityCastTag castTag, anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* factory, eka.mpl_v2.HttpUrlAnalyzerFactoryTag kindTag)
        {
            return factory;
        }
        
        /// <summary>
        /// Gives the number of bytes EncodeUtf8 will write for code point wc, so a caller can size
        /// a buffer first. Up to 127 needs 1 byte, up to 2047 needs 2, up to 65535 needs 3, and up
        /// to 1114111 (0x10FFFF) needs 4.
        /// </summary>
        internal static uint GetUtf8Length(uint wc)
        {
            if ((wc <= 127))
            {
                return ((uint)(1));
            }
            
            if ((wc <= 2047))
            {
                return ((uint)(2));
            }
            
            if ((wc <= 65535))
            {
                return ((uint)(3));
            }
            
            int length;
            // Values above 0x10FFFF are outside the Unicode range. They get 0, the same count
            // EncodeUtf8 returns for them without writing anything.
            if ((wc > 1114111))
            {
                length = 0;
            }
            else
            {
                length = 4;
            }
            
            return ((uint)(length));
        }
        
        /// <summary>
        /// Writes the UTF-8 bytes of wc to s and returns how many it wrote, using the same
        /// thresholds as GetUtf8Length. s needs room for up to four bytes. Bytes are stored as
        /// sbyte, so -64, -32, -16 and -128 are the lead markers 0xC0, 0xE0, 0xF0 and the trail
        /// marker 0x80.
        /// </summary>
        internal unsafe static uint EncodeUtf8(uint wc, sbyte* s)
        {
            if ((wc <= 127))
            {
                *s = unchecked((sbyte)(wc));
                return ((uint)(1));
            }
            
            // ORing in 0xC0000000 sets only bits that the following mask throws away. The lead
            // byte is therefore 0xC0 plus bits 6–10, and the trail byte is 0x80 plus bits 0–5. For
            // 233 (0xE9), 233>>6 is 3, giving 0xC3, and 233&63 is 41, giving 0xA9.
            if ((wc <= 2047))
            {
                *s = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 6)) & 31 | -64));
                *((sbyte*)((nint)s+1)) = unchecked((sbyte)(wc & 63 | -128));
                return ((uint)(2));
            }
            
            // Three-byte form: the lead byte is 0xE0 plus bits 12–15, followed by trail bytes
            // carrying bits 6–11 and 0–5. For 0x20AC, 0x20AC>>12 is 2, giving 0xE2; (0x20AC>>6)&63
            // is 2, giving 0x82; and 0x20AC&63 is 0x2C, giving 0xAC.
            if ((wc <= 65535))
            {
                *s = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 12)) & 15 | -32));
                *((sbyte*)((nint)s+1)) = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 6)) & 63 | -128));
                *((sbyte*)((nint)s+2)) = unchecked((sbyte)(wc & 63 | -128));
                return ((uint)(3));
            }
            
            // Four-byte form: the lead byte is 0xF0 plus bits 18–20, followed by trail bytes for
            // bits 12–17, 6–11 and 0–5. For 0x1F600 this produces F0 9F 98 80.
            if ((wc <= 1114111))
            {
                *s = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 18)) & 7 | -16));
                *((sbyte*)((nint)s+1)) = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 12)) & 63 | -128));
                *((sbyte*)((nint)s+2)) = unchecked((sbyte)((int)(((uint)(((int)(wc | -1073741824))) >> 6)) & 63 | -128));
                *((sbyte*)((nint)s+3)) = unchecked((sbyte)(wc & 63 | -128));
                return ((uint)(4));
            }
            
            return ((uint)(0));
        }
        
        /// <summary>
        /// Reads the exception pointer stored at byte offset 56 of the exception object.
        /// </summary>
        internal unsafe static eka.Exception* GetInnerException(eka.Exception* exception)
        {
            return *((eka.Exception**)((nint)exception+56));
        }
        
        /// <summary>
        /// Reads the 32-bit result code stored at byte offset 16 of the exception object.
        /// </summary>
        internal unsafe static int GetExceptionResult(eka.Exception* exception)
        {
            return *((int*)((nint)exception+16));
        }
        
        /// <summary>
        /// Returns the narrow string pointer stored at byte offset 12 of the exception object; the
        /// string itself is not copied.
        /// </summary>
        internal unsafe static sbyte* GetExceptionString(eka.Exception* exception)
        {
            return *((sbyte**)((nint)exception+12));
        }
        
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal unsafe static eka.IObject* CastObject(eka.IObject* obj)
        {
            return obj;
        }
        
        /// <summary>
        /// Fills the processor's three fields in layout order: tracer at offset 0, header at 4, and
        /// the level as an int at 8. Only the header pointer is stored, not the text, so the string
        /// must stay valid for as long as the processor is used.
        /// </summary>
        internal unsafe static eka.detail.TraceExceptionProcessor* InitTraceExceptionProcessor(eka.detail.TraceExceptionProcessor* processor, eka.ITracer* tracer, eka.ITracer.TraceLevel traceLevel, sbyte* traceHeader)
        {
            *((eka.ITracer**)((nint)processor)) = tracer;
            *((sbyte**)((nint)processor+4)) = traceHeader;
            *((int*)((nint)processor+8)) = ((int)(traceLevel));
            return processor;
        }
        
        /// <summary>
        /// Returns the same fixed negative result whatever the arguments. It reads neither storage
        /// nor path, and writes nothing into results.
        /// </summary>
        internal unsafe static int EnumerateDataStorageKeys(DataStorage* storage, eka.types.WideString* path, eka.types.WideString* results, uint maxCount)
        {
            return -2147483581;
        }
        
        /// <summary>
        /// Returns the same fixed negative result without reading storage or path.
        /// </summary>
        internal unsafe static int QueryDataStorage(DataStorage* storage, eka.types.WideString* path)
        {
            return -2147483581;
        }
        
        /// <summary>
        /// Returns the same fixed negative result without touching storage.
        /// </summary>
        internal unsafe static int ResetDataStorage(DataStorage* storage)
        {
            return -2147483581;
        }
        
        /// <summary>
        /// Extracts the facility field from bits 16–27. The mask also drops the sign bits that the
        /// arithmetic shift brings in, so 0x80070005 gives 7.
        /// </summary>
        internal static int GetResultFacility(int x)
        {
            return unchecked((x >> 16) & 4095);
        }
        
        /// <summary>
        /// Keeps only the low 16 bits, which hold the code inside an HRESULT; 0x80070005 gives 5.
        /// </summary>
        internal static uint GetResultCode(int x)
        {
            return unchecked(((uint)(x)) & unchecked((uint)(65535)));
        }
        
        /// <summary>
        /// Maps a Win32 error code, or an HRESULT passed in a uint, to a result code. A listed case
        /// returns its fixed value. A case that ends in break, and any value not listed, falls
        /// through to the generic rule after the switch. For values from 0 to 65535 that rule
        /// returns value OR 0x80070000, so 1000 becomes -2147023896.
        /// </summary>
        internal static int Win32ErrorToResult(uint value)
        {
            switch (value)
            {
                case 267: 
                {
                    return -2147417853;
                }
                
                // Zero is a Win32 success code and maps to 0.
                case 0: 
                {
                    return 0;
                }
                
                case 1: 
                {
                    return -2147483582;
                }
                
                case 2: 
                {
                    return -2147417854;
                }
                
                // These two codes share one result, which case 267 above also returns.
                case 3: 
                case 53: 
                {
                    return -2147417853;
                }
                
                // A case that only breaks behaves like an unlisted code. For example, 4 leaves the
                // switch and comes back as 4 | 0x80070000, which is -2147024892.
                case 4: 
                {
                    break;
                }
                
                case 5: 
                {
                    return -2147483579;
                }
                
                case 6: 
                {
                    return -2147417855;
                }
                
                case 7: 
                {
                    break;
                }
                
                case 8: 
                {
                    return -2147483583;
                }
                
                case 9: 
                {
                    break;
                }
                
                case 10: 
                {
                    break;
                }
                
                case 11: 
                {
                    break;
                }
                
                case 12: 
                {
                    break;
                }
                
                case 13: 
                {
                    break;
                }
                
                case 14: 
                {
                    break;
                }
                
                case 15: 
                {
                    break;
                }
                
                case 16: 
                {
                    break;
                }
                
                case 17: 
                {
                    break;
                }
                
                case 18: 
                {
                    break;
                }
                
                case 19: 
                {
                    break;
                }
                
                case 20: 
                {
                    break;
                }
                
                case 21: 
                {
                    return -2147483549;
                }
                
                case 22: 
                {
                    break;
                }
                
                case 23: 
                {
                    break;
                }
                
                case 24: 
                {
                    return -2147483556;
                }
                
                case 25: 
                {
                    break;
                }
                
                case 26: 
                {
                    break;
                }
                
                case 27: 
                {
                    break;
                }
                
                case 28: 
                {
                    break;
                }
                
                case 29: 
                {
                    break;
                }
                
                case 30: 
                {
                    break;
                }
                
                case 31: 
                {
                    return -2147483573;
                }
                
                case 32: 
                case 33: 
                {
                    return -2147417852;
                }
                
                case 34: 
                {
                    break;
                }
                
                case 35: 
                {
                    break;
                }
                
                case 36: 
                {
                    break;
                }
                
                case 37: 
                {
                    break;
                }
                
                case 38: 
                {
                    break;
                }
                
                case 39: 
                {
                    break;
                }
                
                case 40: 
                {
                    break;
                }
                
                case 41: 
                {
                    break;
                }
                
                case 42: 
                {
                    break;
                }
                
                case 43: 
                {
                    break;
                }
                
                case 44: 
                {
                    break;
                }
                
                case 45: 
                {
                    break;
                }
                
                case 46: 
                {
                    break;
                }
                
                case 47: 
                {
                    break;
                }
                
                case 48: 
                {
                    break;
                }
                
                case 49: 
                {
                    break;
                }
                
                case 50: 
                {
                    return -2147483582;
                }
                
                case 51: 
                {
                    break;
                }
                
                case 52: 
                {
                    break;
                }
                
                case 54: 
                {
                    break;
                }
                
                case 55: 
                {
                    break;
                }
                
                case 56: 
                {
                    break;
                }
                
                case 57: 
                {
                    break;
                }
                
                case 58: 
                {
                    break;
                }
                
                case 59: 
                {
                    break;
                }
                
                case 60: 
                {
                    break;
                }
                
                case 61: 
                {
                    break;
                }
                
                case 62: 
                {
                    break;
                }
                
                case 63: 
                {
                    break;
                }
                
                case 64: 
                {
                    break;
                }
                
                case 65: 
                {
                    break;
                }
                
                case 66: 
                {
                    break;
                }
                
                case 67: 
                {
                    break;
                }
                
                case 68: 
                {
                    break;
                }
                
                case 69: 
                {
                    break;
                }
                
                case 70: 
                {
                    break;
                }
                
                case 71: 
                {
                    break;
                }
                
                case 72: 
                {
                    break;
                }
                
                case 73: 
                {
                    break;
                }
                
                case 74: 
                {
                    break;
                }
                
                case 75: 
                {
                    break;
                }
                
                case 76: 
                {
                    break;
                }
                
                case 77: 
                {
                    break;
                }
                
                case 78: 
                {
                    break;
                }
                
                case 79: 
                {
                    break;
                }
                
                case 80: 
                {
                    return -2147417851;
                }
                
                case 81: 
                {
                    break;
                }
                
                case 82: 
                {
                    break;
                }
                
                case 83: 
                {
                    break;
                }
                
                case 84: 
                {
                    break;
                }
                
                case 85: 
                {
                    break;
                }
                
                case 86: 
                {
                    break;
                }
                
                case 87: 
                {
                    return -2147483578;
                }
                
                case 88: 
                {
                    break;
                }
                
                case 89: 
                {
                    break;
                }
                
                case 90: 
                {
                    break;
                }
                
                case 91: 
                {
                    break;
                }
                
                case 92: 
                {
                    break;
                }
                
                case 93: 
                {
                    break;
                }
                
                case 94: 
                {
                    break;
                }
                
                case 95: 
                {
                    break;
                }
                
                case 96: 
                {
                    break;
                }
                
                case 97: 
                {
                    break;
                }
                
                case 98: 
                {
                    break;
                }
                
                case 99: 
                {
                    break;
                }
                
                case 100: 
                {
                    break;
                }
                
                case 101: 
                {
                    break;
                }
                
                case 102: 
                {
                    break;
                }
                
                case 103: 
                {
                    break;
                }
                
                case 104: 
                {
                    break;
                }
                
                case 105: 
                {
                    break;
                }
                
                case 106: 
                {
                    break;
                }
                
                case 107: 
                {
                    break;
                }
                
                case 108: 
                {
                    break;
                }
                
                case 109: 
                {
                    break;
                }
                
                case 110: 
                {
                    break;
                }
                
                case 111: 
                {
                    return -2147483580;
                }
                
                case 112: 
                {
                    return -2147483550;
                }
                
                case 113: 
                {
                    break;
                }
                
                case 114: 
                {
                    break;
                }
                
                case 115: 
                {
                    break;
                }
                
                case 116: 
                {
                    break;
                }
                
                case 117: 
                {
                    break;
                }
                
                case 118: 
                {
                    break;
                }
                
                case 119: 
                {
                    break;
                }
                
                case 120: 
                {
                    break;
                }
                
                case 121: 
                {
                    break;
                }
                
                case 122: 
                {
                    return -2147483580;
                }
                
                case 123: 
                {
                    return -2147417847;
                }
                
                case 124: 
                {
                    break;
                }
                
                case 125: 
                {
                    break;
                }
                
                case 126: 
                {
                    return -2147417838;
                }
                
                case 127: 
                {
                    return -2147417849;
                }
                
                case 128: 
                {
                    break;
                }
                
                case 129: 
                {
                    break;
                }
                
                case 130: 
                {
                    break;
                }
                
                case 131: 
                {
                    break;
                }
                
                case 132: 
                {
                    break;
                }
                
                case 133: 
                {
                    break;
                }
                
                case 134: 
                {
                    break;
                }
                
                case 135: 
                {
                    break;
                }
                
                case 136: 
                {
                    break;
                }
                
                case 137: 
                {
                    break;
                }
                
                case 138: 
                {
                    break;
                }
                
                case 139: 
                {
                    break;
                }
                
                case 140: 
                {
                    break;
                }
                
                case 141: 
                {
                    break;
                }
                
                case 142: 
                {
                    break;
                }
                
                case 143: 
                {
                    break;
                }
                
                case 144: 
                {
                    break;
                }
                
                case 145: 
                {
                    break;
                }
                
                case 146: 
                {
                    break;
                }
                
                case 147: 
                {
                    break;
                }
                
                case 148: 
                {
                    break;
                }
                
                case 149: 
                {
                    break;
                }
                
                case 150: 
                {
                    break;
                }
                
                case 151: 
                {
                    break;
                }
                
                case 152: 
                {
                    break;
                }
                
                case 153: 
                {
                    break;
                }
                
                case 154: 
                {
                    break;
                }
                
                case 155: 
                {
                    break;
                }
                
                case 156: 
                {
                    break;
                }
                
                case 157: 
                {
                    break;
                }
                
                case 158: 
                {
                    break;
                }
                
                case 159: 
                {
                    break;
                }
                
                case 160: 
                {
                    return -2147483578;
                }
                
                case 161: 
                {
                    break;
                }
                
                case 162: 
                {
                    break;
                }
                
                case 163: 
                {
                    break;
                }
                
                case 164: 
                {
                    break;
                }
                
                case 165: 
                {
                    break;
                }
                
                case 166: 
                {
                    break;
                }
                
                case 167: 
                {
                    break;
                }
                
                case 168: 
                {
                    break;
                }
                
                case 169: 
                {
                    break;
                }
                
                case 170: 
                {
                    break;
                }
                
                case 171: 
                {
                    break;
                }
                
                case 172: 
                {
                    break;
                }
                
                case 173: 
                {
                    break;
                }
                
                case 174: 
                {
                    break;
                }
                
                case 175: 
                {
                    break;
                }
                
                case 176: 
                {
                    break;
                }
                
                case 177: 
                {
                    break;
                }
                
                case 178: 
                {
                    break;
                }
                
                case 179: 
                {
                    break;
                }
                
                case 180: 
                {
                    break;
                }
                
                case 181: 
                {
                    break;
                }
                
                case 182: 
                {
                    break;
                }
                
                case 183: 
                {
                    return -2147417851;
                }
                
                case 184: 
                {
                    break;
                }
                
                case 185: 
                {
                    break;
                }
                
                case 186: 
                {
                    break;
                }
                
                case 187: 
                {
                    break;
                }
                
                case 188: 
                {
                    break;
                }
                
                case 189: 
                {
                    break;
                }
                
                case 190: 
                {
                    break;
                }
                
                case 191: 
                {
                    break;
                }
                
                case 192: 
                {
                    break;
                }
                
                case 193: 
                {
                    break;
                }
                
                case 194: 
                {
                    break;
                }
                
                case 195: 
                {
                    break;
                }
                
                case 196: 
                {
                    break;
                }
                
                case 197: 
                {
                    break;
                }
                
                case 198: 
                {
                    break;
                }
                
                case 199: 
                {
                    break;
                }
                
                case 200: 
                {
                    break;
                }
                
                case 201: 
                {
                    break;
                }
                
                case 202: 
                {
                    break;
                }
                
                case 203: 
                {
                    break;
                }
                
                case 204: 
                {
                    break;
                }
                
                case 205: 
                {
                    break;
                }
                
                case 206: 
                {
                    break;
                }
                
                case 207: 
                {
                    break;
                }
                
                case 208: 
                {
                    break;
                }
                
                case 209: 
                {
                    break;
                }
                
                case 210: 
                {
                    break;
                }
                
                case 211: 
                {
                    break;
                }
                
                case 212: 
                {
                    break;
                }
                
                case 213: 
                {
                    break;
                }
                
                case 214: 
                {
                    break;
                }
                
                case 215: 
                {
                    break;
                }
                
                case 216: 
                {
                    break;
                }
                
                case 217: 
                {
                    break;
                }
                
                case 218: 
                {
                    break;
                }
                
                case 219: 
                {
                    break;
                }
                
                case 220: 
                {
                    break;
                }
                
                case 221: 
                {
                    break;
                }
                
                case 222: 
                {
                    break;
                }
                
                case 223: 
                {
                    break;
                }
                
                case 224: 
                {
                    break;
                }
                
                case 225: 
                {
                    break;
                }
                
                case 226: 
                {
                    break;
                }
                
                case 227: 
                {
                    break;
                }
                
                case 228: 
                {
                    break;
                }
                
                case 229: 
                {
                    break;
                }
                
                case 230: 
                {
                    break;
                }
                
                case 231: 
                {
                    break;
                }
                
                case 232: 
                {
                    break;
                }
                
                case 233: 
                {
                    break;
                }
                
                case 234: 
                {
                    return -2147483580;
                }
                
                case 995: 
                {
                    return -2147483567;
                }
                
                case 393: 
                {
                    return -2147417836;
                }
                
                case 637: 
                {
                    return -2147417837;
                }
                
                case 1168: 
                {
                    return -2147483572;
                }
                
                case 1347: 
                {
                    return -2147417840;
                }
                
                case 1413: 
                {
                    return -2147483554;
                }
                
                case 1630: 
                {
                    return -2147483555;
                }
                
                case 1450: 
                {
                    return -2147483540;
                }
                
                case 1460: 
                {
                    return -2147483103;
                }
                
                case 14001: 
                {
                    return -2147417848;
                }
                
            }
            // A value with any of the upper 16 bits set is treated as an HRESULT, using the same
            // test as HResultToResult. A negative value in facility 7 (bits 0x0FFF0000 equal
            // 0x70000) is mapped again through its low 16 bits. Any other negative value gets the
            // fixed fallback, and a nonnegative one yields 0. For example, 0x80070005 recurses on
            // 5 and returns -2147483579.
            if (((((int)(value & 4294901760)) != 0)))
            {
                int retval = 0;
                if (((((int)(value)) < 0)))
                {
                    if ((((int)(value & 268369920)) == 458752))
                    {
                        retval = Win32ErrorToResult(value & 65535);
                    }
                    else
                    {
                        retval = -2147417856;
                    }
                }
                
                return retval;
            }
            
            // ORing with 0x80070000 sets the failure bit and facility 7. The Win32 code stays in
            // the low 16 bits, where GetResultCode can read it back.
            return ((int)(unchecked((int)(value) | -2147024896)));
        }
        
        /// <summary>
        /// Turns every nonnegative HRESULT, including positive success codes, into 0. A negative
        /// HRESULT in facility 7 is mapped through Win32ErrorToResult on its low 16 bits, so
        /// 0x80070005 gets the mapping for 5. Every other failure gets one fixed fallback code.
        /// </summary>
        internal static int HResultToResult(int hr)
        {
            int retval = 0;
            if (((((int)(hr)) < 0)))
            {
                if ((((int)(hr & 268369920)) == 458752))
                {
                    retval = Win32ErrorToResult(((uint)(hr)) & 65535);
                }
                else
                {
                    retval = -2147417856;
                }
            }
            
            return retval;
        }
        
        /// <summary>
        /// Must be called right after the failing Win32 call, because any API call in between may
        /// overwrite the thread's last-error value.
        /// </summary>
        internal static int LastErrorToResult()
        {
            return Win32ErrorToResult(GetLastError());
        }
        
        /// <summary>
        /// Copies the single 32-bit result word from source into target and returns target.
        /// </summary>
        internal unsafe static eka.windows.system_result_t* AssignSystemResult(eka.windows.system_result_t* target, eka.windows.system_result_t* source)
        {
            *((int*)((nint)target)) = *((int*)((nint)source));
            return target;
        }
        
        /// <summary>
        /// Prepares a 32-bit SECURITY_ATTRIBUTES: nLength is 12 for its three 4-byte fields, there
        /// is no security descriptor, and bInheritHandle is false.
        /// </summary>
        internal unsafe static eka.windows.security.SecurityAttributes* InitSecurityAttributes(eka.windows.security.SecurityAttributes* attributes)
        {
            *((int*)((nint)attributes)) = 12;
            *((int*)((nint)attributes+4)) = 0;
            *((int*)((nint)attributes+8)) = ((int)(0));
            return attributes;
        }
        
        /// <summary>
        /// Frees the security descriptor with LocalFree only when one is present. A descriptor
        /// placed here must therefore be memory that LocalFree accepts.
        /// </summary>
        internal unsafe static void DestroySecurityAttributes(eka.windows.security.SecurityAttributes* attributes)
        {
            uint sd = ((uint)(*((int*)((nint)attributes+4))));
            // A zero descriptor, the state InitSecurityAttributes leaves, means there is nothing
            // to free.
            if ((sd != 0))
            {
                LocalFree(sd);
            }
            
        }
        
        /// <summary>
        /// Reinterprets the wrapper as the native struct, since the two share one layout; no copy
        /// is made.
        /// </summary>
        internal unsafe static _SECURITY_ATTRIBUTES* GetNativeSecurityAttributes(eka.windows.security.SecurityAttributes* attributes)
        {
            return ((_SECURITY_ATTRIBUTES*)(attributes));
        }
        
        /// <summary>
        /// Returns the bitwise union of the two access masks.
        /// </summary>
        internal static eka.file_flags.AccessMode CombineFlags(eka.file_flags.AccessMode left, eka.file_flags.AccessMode right)
        {
            return ((eka.file_flags.AccessMode)((uint)(left) | (uint)(right)));
        }
        
        /// <summary>
        /// Keeps only the bits set in both masks; zero means the masks share no flag.
        /// </summary>
        internal static eka.file_flags.AccessMode IntersectFlags(eka.file_flags.AccessMode left, eka.file_flags.AccessMode right)
        {
            return ((eka.file_flags.AccessMode)((uint)(left) & (uint)(right)));
        }
        
        /// <summary>
        /// Keeps the file flags common to both arguments.
        /// </summary>
        internal static eka.file_flags.FileFlags IntersectFlags(eka.file_flags.FileFlags left, eka.file_flags.FileFlags right)
        {
            return ((eka.file_flags.FileFlags)((uint)(left) & (uint)(right)));
        }
        
        /// <summary>
        /// Calls CreateFileW before touching file, then closes any handle file already holds and
        /// stores the new one, even when it is invalid. file must have been set up with InitFile,
        /// because its previous handle gets closed. On success the result is 0; on failure file
        /// holds -1 and the mapped last error is returned.
        /// </summary>
        internal unsafe static int CreateFile(eka.windows.File* file, char* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile)
        {
            void* h = CreateFileW(lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
            CloseHeldHandle(((eka.detail.FileHandle*)(file)));
            *((int*)((nint)file)) = ((int)(h));
            bool isValid;
            // CreateFileW signals failure with INVALID_HANDLE_VALUE (-1), not null, so this test
            // compares against -1.
            if (!((((nint)(h)) != -1)))
            {
                isValid = false;
            }
            else
            {
                isValid = true;
            }
            
            int result;
            if ((isValid == false))
            {
                result = Win32ErrorToResult(GetLastError());
            }
            else
            {
                result = 0;
            }
            
            return result;
        }
        
        /// <summary>
        /// Flushes the handle stored in the file's first word. A nonzero return from
        /// FlushFileBuffers becomes 0; a zero return yields the mapped last error.
        /// </summary>
        internal unsafe static int FlushFile(eka.windows.File* file)
        {
            return FlushFileBuffers(*((int*)((nint)file)))!=0?0:Win32ErrorToResult(GetLastError());
        }
        
        /// <summary>
        /// Builds the CreateFileW access mask from the Read, Write and Execute flags: GENERIC_READ
        /// 0x80000000, GENERIC_WRITE 0x40000000 and GENERIC_EXECUTE 0x20000000. Read plus Write
        /// gives 0xC0000000, and no flags give 0. Share bits are ignored here.
        /// </summary>
        internal static uint ToDesiredAccess(eka.file_flags.AccessMode accessMode)
        {
            uint desiredAccess = 0;
            if ((((accessMode & eka.file_flags.AccessMode.Read) == 0)))
            {
                desiredAccess = 0;
            }
            else
            {
                desiredAccess = 0x80000000;
            }
            
            if ((((accessMode & eka.file_flags.AccessMode.Write) != 0)))
            {
                desiredAccess |= ((uint)(1073741824));
            }
            
            if ((((accessMode & eka.file_flags.AccessMode.Execute) != 0)))
            {
                desiredAccess |= ((uint)(536870912));
            }
            
            return desiredAccess;
        }
        
        /// <summary>
        /// Builds the CreateFileW share mode: ShareRead gives 1, ShareWrite 2 and ShareDelete 4.
        /// ShareRead plus ShareDelete gives 5, and 0 asks for exclusive access.
        /// </summary>
        internal static uint ToShareMode(eka.file_flags.AccessMode accessMode)
        {
            uint shareMode = 0;
            if ((((accessMode & eka.file_flags.AccessMode.ShareRead) == 0)))
            {
                shareMode = 0;
            }
            else
            {
                shareMode = 1;
            }
            
            if ((((accessMode & eka.file_flags.AccessMode.ShareWrite) != 0)))
            {
                shareMode |= 2;
            }
            
            if ((((accessMode & eka.file_flags.AccessMode.ShareDelete) != 0)))
            {
                shareMode |= 4;
            }
            
            return shareMode;
        }
        
        /// <summary>
        /// Maps this library's disposition values to CreateFileW's. 1 becomes 2 (CREATE_ALWAYS), 2
        /// becomes 1 (CREATE_NEW), 3 becomes 4 (OPEN_ALWAYS), 4 becomes 3 (OPEN_EXISTING), and 5
        /// stays 5 (TRUNCATE_EXISTING). The two orders differ, so a value cannot be passed straight
        /// through.
        /// </summary>
        internal static uint ToCreationDisposition(eka.file_flags.CreateDisposition createDisposition)
        {
            switch (((uint)(createDisposition)))
            {
                case 1: 
                {
                    return ((uint)(2));
                }
                
                case 2: 
                {
                    return ((uint)(1));
                }
                
                case 3: 
                {
                    return ((uint)(4));
                }
                
                case 4: 
                {
                    return ((uint)(3));
                }
                
                case 5: 
                {
                    return ((uint)(5));
                }
                
                default: 
                {
                    break;
                }
                
            }
            
            // Any other value gives 0, which lies outside CreateFileW's disposition range of 1 to
            // 5.
            return ((uint)(0));
        }
        
        /// <summary>
        /// Translates file flags into CreateFileW attribute and flag bits: ReadOnly 1, Hidden 2,
        /// System 4, Archive 0x20, SequentialScan 0x08000000, RandomAccess 0x10000000 and
        /// NoBuffering 0x20000000. Hidden plus SequentialScan gives 0x08000002. Flags not tested
        /// here are dropped.
        /// </summary>
        internal static uint ToFlagsAndAttributes(eka.file_flags.FileFlags fileFlags)
        {
            uint flags = 0;
            if ((((fileFlags & eka.file_flags.FileFlags.ReadOnly) == 0)))
            {
                flags = 0;
            }
            else
            {
                flags = 1;
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.Archive) != 0)))
            {
                flags |= 32;
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.Hidden) != 0)))
            {
                flags |= ((uint)(0x00000002));
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.System) != 0)))
            {
                flags |= ((uint)(0x00000004));
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.NoBuffering) != 0)))
            {
                flags |= 536870912;
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.RandomAccess) != 0)))
            {
                flags |= 268435456;
            }
            
            if ((((fileFlags & eka.file_flags.FileFlags.SequentialScan) != 0)))
            {
                flags |= 134217728;
            }
            
            return flags;
        }
        
        /// <summary>
        /// Passes seek methods 0, 1 and 2 through as FILE_BEGIN, FILE_CURRENT and FILE_END. Any
        /// other value falls back to 0, which seeks from the start.
        /// </summary>
        internal static uint ToMoveMethod(eka.file_flags.SeekMethod seekMethod)
        {
            switch (((uint)(seekMethod)))
            {
                case 1: 
                {
                    return ((uint)(1));
                }
                
                case 0: 
                {
                    return ((uint)(0));
                }
                
                case 2: 
                {
                    return ((uint)(2));
                }
                
            }
            
            return ((uint)(0));
        }
        
        /// <summary>
        /// Reinterprets the generic file as a Windows file; both keep their handle in the first
        /// word, as the two InitFile overloads show.
        /// </summary>
        internal unsafe static int SeekFile(eka.File* file, eka.file_flags.SeekMethod seekMethod, long distance, ulong* newPos)
        {
            return SeekWindowsFile(((eka.windows.File*)(file)), seekMethod, distance, newPos);
        }
        
        /// <summary>
        /// Reads the current position through the same reinterpreted Windows file.
        /// </summary>
        internal unsafe static int GetFilePosition(eka.File* file, ulong* pos)
        {
            return GetWindowsFilePosition(((eka.windows.File*)(file)), pos);
        }
        
        /// <summary>
        /// Sets the file size through the Windows file helper; the result passes through unchanged.
        /// </summary>
        internal unsafe static int SetFileSize(eka.File* file, ulong size)
        {
            return SetWindowsFileSize(((eka.windows.File*)(file)), size);
        }
        
        /// <summary>
        /// Flushes the generic file's handle directly from its first word, with the same result
        /// mapping as the Windows overload.
        /// </summary>
        internal unsafe static int FlushFile(eka.File* file)
        {
            return FlushFileBuffers(*((int*)((nint)file)))!=0?0:Win32ErrorToResult(GetLastError());
        }
        
        /// <summary>
        /// A plain cast with no range check; ToMoveMethod is what handles out-of-range values.
        /// </summary>
        internal static eka.file_flags.SeekMethod ToSeekMethod(uint seekMethod)
        {
            return ((eka.file_flags.SeekMethod)(seekMethod));
        }
        
        /// <summary>
        /// FileIO keeps its Windows file at byte offset 4, so this helper and the next three add 4
        /// to io before handing off. The seek method is converted by a plain cast.
        /// </summary>
        internal unsafe static int SeekFileIO(eka.detail.FileIO* io, uint seekMethod, long distance, ulong* pos)
        {
            return SeekWindowsFile(((eka.windows.File*)((nint)io+4)), ((eka.file_flags.SeekMethod)(seekMethod)), distance, pos);
        }
        
        internal unsafe static int GetFileIOPosition(eka.detail.FileIO* io, ulong* pos)
        {
            return GetWindowsFilePosition(((eka.windows.File*)((nint)io+4)), pos);
        }
        
        internal unsafe static int SetFileIOSize(eka.detail.FileIO* io, ulong size)
        {
            return SetWindowsFileSize(((eka.windows.File*)((nint)io+4)), size);
        }
        
        /// <summary>
        /// Reads the handle directly from offset 4 of the FileIO, which is the first word of its
        /// embedded file.
        /// </summary>
        internal unsafe static int FlushFileIO(eka.detail.FileIO* io)
        {
            return FlushFileBuffers(*((int*)((nint)io+4)))!=0?0:Win32ErrorToResult(GetLastError());
        }
        
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal unsafe static eka.IIO* CastIO(eka.IIO* io)
        {
            return io;
        }
        
        /// <summary>
        /// Sets the handle word to -1 (INVALID_HANDLE_VALUE) to mark the file empty. CreateFile
        /// stores the same value when an open fails.
        /// </summary>
        internal unsafe static eka.File* InitFile(eka.File* file)
        {
            *((int*)((nint)file)) = -1;
            return file;
        }
        
        /// <summary>
        /// Marks a Windows file empty with the -1 handle value.
        /// </summary>
        internal unsafe static eka.windows.File* InitFile(eka.windows.File* file)
        {
            *((int*)((nint)file)) = -1;
            return file;
        }
        
        /// <summary>
        /// Cleanup is done by DestroyHandleHolder on the shared handle layout, for both file kinds alike.
        /// </summary>
        internal unsafe static void DestroyFile(eka.File* file)
        {
            DestroyHandleHolder(((eka.detail.FileHandle*)(file)));
        }
        
        internal unsafe static void DestroyFile(eka.windows.File* file)
        {
            DestroyHandleHolder(((eka.detail.FileHandle*)(file)));
        }
        
        /// <summary>
        /// A TimeSystemError begins with the exception base layout, so it is torn down as an
        /// exception.
        /// </summary>
        internal unsafe static void DestroyTimeSystemError(eka.datetime.TimeSystemError* error)
        {
            DestroyExceptionBase(((eka.Exception*)(error)));
        }
        
        /// <summary>
        /// Interprets Win32 file attributes. A directory has FILE_ATTRIBUTE_DIRECTORY (16) set and
        /// FILE_ATTRIBUTE_REPARSE_POINT (1024, bit 10) clear. Attributes 0x10 count as a directory,
        /// while 0x410 counts only as a reparse point.
        /// </summary>
        internal unsafe static bool IsDirectory(eka.windows.filesystem.FileType* fileType)
        {
            uint attributes = *((uint*)fileType);
            return ((attributes >> 10) & 1) == 0 && (attributes & 16) != 0;
        }
        
        /// <summary>
        /// A regular file has neither the directory bit nor the reparse bit. Attributes 0x20
        /// qualify, and a reparse point is never a regular file.
        /// </summary>
        internal unsafe static bool IsRegularFile(eka.windows.filesystem.FileType* fileType)
        {
            uint attributes = *((uint*)fileType);
            return (attributes & 1024) == 0 && (attributes & 16) == 0;
        }
        
        /// <summary>
        /// Tests bit 10 alone, so a reparse point counts as one whether or not the directory bit is
        /// set.
        /// </summary>
        internal unsafe static bool IsReparsePoint(eka.windows.filesystem.FileType* fileType)
        {
            return ((*((uint*)fileType) >> 10) & 1) != 0;
        }
        
        /// <summary>
        /// Stores a raw attribute word as the file type, read later by IsDirectory, IsRegularFile
        /// and IsReparsePoint.
        /// </summary>
        internal unsafe static void SetFileType(eka.windows.filesystem.FileType* fileType, uint val)
        {
            *((int*)((nint)fileType)) = ((int)(val));
        }
        
        /// <summary>
        /// Closes a find handle. A nonzero FindClose return becomes 0; a zero return yields the
        /// mapped last error.
        /// </summary>
        internal unsafe static int CloseFind(void* h)
        {
            return FindClose(h)!=0?0:Win32ErrorToResult(GetLastError());
        }
        
        /// <summary>
        /// Copies dwFileAttributes, the first field of the WIN32_FIND_DATAW that FindNext fills at
        /// offset 4 of find. The resulting type therefore describes the entry last found.
        /// </summary>
        internal unsafe static eka.windows.filesystem.FileType* GetFindFileType(eka.windows.filesystem.FileFind* find, eka.windows.filesystem.FileType* fileType)
        {
            *((int*)((nint)fileType)) = ((int)(*((int*)((nint)find+4))));
            return fileType;
        }
        
        /// <summary>
        /// Makes the same copy as GetFindFileType but returns 0 in every case.
        /// </summary>
        internal unsafe static int QueryFindFileType(eka.windows.filesystem.FileFind* find, eka.windows.filesystem.FileType* fileType)
        {
            *((int*)((nint)fileType)) = ((int)(*((int*)((nint)find+4))));
            return 0;
        }
        
        /// <summary>
        /// Advances the listing using the handle in the first word and writes the entry data at
        /// offset 4. Error 18, which FindNextFileW reports when no entries remain, becomes 1.
        /// Because that result is positive, callers can tell the end of a listing from a failure,
        /// which other errors turn into a negative code.
        /// </summary>
        internal unsafe static int FindNext(eka.windows.filesystem.FileFind* find)
        {
            if ((FindNextFileW(*((int*)((nint)find)), ((_WIN32_FIND_DATAW*)((nint)find+4)))==0))
            {
                uint error = GetLastError();
                return (int)(18==error ? 1 : Win32ErrorToResult(error));
            }
            
            return 0;
        }
        
        /// <summary>
        /// Reads the generic find with the Windows layout: its attributes word is also at offset 4.
        /// </summary>
        internal unsafe static eka.windows.filesystem.FileType* GetFindFileType(eka.filesystem.FileFind* find, eka.windows.filesystem.FileType* fileType)
        {
            *((int*)((nint)fileType)) = ((int)(*((int*)((nint)find+4))));
            return fileType;
        }
        
        /// <summary>
        /// Reinterprets the generic find as a Windows find, which has the same layout, and advances
        /// it.
        /// </summary>
        internal unsafe static int FindNext(eka.filesystem.FileFind* find)
        {
            return FindNext(((eka.windows.filesystem.FileFind*)(find)));
        }
        
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal unsafe static storage.IDataStorage* CastDataStorage(storage.IDataStorage* dataStorage)
        {
            return dataStorage;
        }
        
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal unsafe static hash_providers.IMD5HashByIOProvider* CastMd5HashProvider(hash_providers.IMD5HashByIOProvider* provider)
        {
            return provider;
        }
        
        /// <summary>
        /// -1 is the empty find handle, matching the convention the file holders use.
        /// </summary>
        internal unsafe static eka.filesystem.FileFind* InitFind(eka.filesystem.FileFind* find)
        {
            *((int*)((nint)find)) = -1;
            return find;
        }
        
        internal unsafe static eka.windows.filesystem.FileFind* InitFind(eka.windows.filesystem.FileFind* find)
        {
            *((int*)((nint)find)) = -1;
            return find;
        }
        
        /// <summary>
        /// Hands cleanup of the find handle to DestroyFindHandleHolder; the Windows overload below
        /// does the same.
        /// </summary>
        internal unsafe static void DestroyFind(eka.filesystem.FileFind* find)
        {
            DestroyFindHandleHolder(((eka.detail.FindHandle*)(find)));
        }
        
        /// <summary>
        /// DataInfo begins with a WideString, which is the only part constructed here. It must be
        /// paired with DestroyDataInfo.
        /// </summary>
        internal unsafe static storage.DataInfo* InitDataInfo(storage.DataInfo* info)
        {
            ConstructWideString(((eka.types.WideString*)(info)));
            return info;
        }
        
        /// <summary>
        /// Destroys the leading WideString that InitDataInfo constructed.
        /// </summary>
        internal unsafe static void DestroyDataInfo(storage.DataInfo* info)
        {
            DestroyWideString(((eka.types.WideString*)(info)));
        }
        
        internal unsafe static void DestroyFind(eka.windows.filesystem.FileFind* find)
        {
            DestroyFindHandleHolder(((eka.detail.FindHandle*)(find)));
        }
        
        /// <summary>
        /// DirectoryInfo also begins with a WideString, which is the only part constructed here.
        /// </summary>
        internal unsafe static storage.DirectoryInfo* InitDirectoryInfo(storage.DirectoryInfo* info)
        {
            ConstructWideString(((eka.types.WideString*)(info)));
            return info;
        }
        
        /// <summary>
        /// Destroys the leading WideString that InitDirectoryInfo constructed.
        /// </summary>
        internal unsafe static void DestroyDirectoryInfo(storage.DirectoryInfo* info)
        {
            DestroyWideString(((eka.types.WideString*)(info)));
        }
        
        /// <summary>
        /// The vector layout is begin at 0, end at 4, capacity end at 8 and allocator at 12. The
        /// loop walks the elements in 32-byte steps and destroys the WideString at the start of
        /// each. It then sets end back to begin, so the buffer and its capacity stay allocated. An
        /// empty vector skips the loop.
        /// </summary>
        internal unsafe static void ClearDirectoryInfoVector(eka.types.DirectoryInfoVector* vector)
        {
            storage.DirectoryInfo* end = *((storage.DirectoryInfo**)((nint)vector+4));
            storage.DirectoryInfo* it = *((storage.DirectoryInfo**)vector);
            if (it != end)
            {
                do
                {
                    DestroyWideString(((eka.types.WideString*)(it)));
                    // 32 must equal the DirectoryInfo element size. Otherwise the pointer never
                    // lands exactly on end and the loop runs past it.
                    it = (storage.DirectoryInfo*)((nint)it+32);
                } while (it != end);
            }
            
            *((int*)((nint)vector+4)) = *((int*)vector);
        }
        
        /// <summary>
        /// Swaps the allocators first, then the begin, end and capacity-end words, so each buffer
        /// moves together with the allocator stored beside it.
        /// </summary>
        internal unsafe static void SwapDirectoryInfoVector(eka.types.DirectoryInfoVector* vector, eka.types.DirectoryInfoVector* other)
        {
            SwapVectorAllocators(((eka.abi_v1_allocator*)((vector)!=null ? ((nint)(vector)+12) : 0)), ((eka.abi_v1_allocator*)((other)!=null ? ((nint)(other)+12) : 0)));
            int begin = *((int*)vector); *((int*)vector) = *((int*)other); *((int*)other) = begin;
            int end = *((int*)((nint)vector+4)); *((int*)((nint)vector+4)) = *((int*)((nint)other+4)); *((int*)((nint)other+4)) = end;
            int capacityEnd = *((int*)((nint)vector+8)); *((int*)((nint)vector+8)) = *((int*)((nint)other+8)); *((int*)((nint)other+8)) = capacityEnd;
        }
        
        /// <summary>
        /// Clears the vector the same way as ClearDirectoryInfoVector, but steps 40 bytes per
        /// DataInfo element. end is reset to begin, and the capacity is kept.
        /// </summary>
        internal unsafe static void ClearDataInfoVector(eka.types.DataInfoVector* vector)
        {
            storage.DataInfo* end = *((storage.DataInfo**)((nint)vector+4));
            storage.DataInfo* it = *((storage.DataInfo**)vector);
            if (it != end)
            {
                do
                {
                    DestroyWideString(((eka.types.WideString*)(it)));
                    it = (storage.DataInfo*)((nint)it+40);
                } while (it != end);
            }
            
            *((int*)((nint)vector+4)) = *((int*)vector);
        }
        
        /// <summary>
        /// Swaps allocator, begin, end and capacity-end with the same layout as the directory
        /// vector.
        /// </summary>
        internal unsafe static void SwapDataInfoVector(eka.types.DataInfoVector* vector, eka.types.DataInfoVector* other)
        {
            SwapVectorAllocators(((eka.abi_v1_allocator*)((vector)!=null ? ((nint)(vector)+12) : 0)), ((eka.abi_v1_allocator*)((other)!=null ? ((nint)(other)+12) : 0)));
            int begin = *((int*)vector); *((int*)vector) = *((int*)other); *((int*)other) = begin;
            int end = *((int*)((nint)vector+4)); *((int*)((nint)vector+4)) = *((int*)((nint)other+4)); *((int*)((nint)other+4)) = end;
            int capacityEnd = *((int*)((nint)vector+8)); *((int*)((nint)vector+8)) = *((int*)((nint)other+8)); *((int*)((nint)other+8)) = capacityEnd;
        }
        
        /// <summary>
        /// Empties the IO holder by zeroing its first word and returns the IIO pointer it held to
        /// the caller.
        /// </summary>
        internal unsafe static eka.IIO* DetachIO(eka.IOPtr* ptr)
        {
            eka.IIO* io = *((eka.IIO**)((nint)ptr));
            *((int*)((nint)ptr)) = 0;
            return io;
        }
        
        /// <summary>
        /// Returns the address of the holder's slot for out-parameter calls. A write through it
        /// replaces the stored IIO without releasing it.
        /// </summary>
        internal unsafe static eka.IIO** GetIOAddress(eka.IOPtr* ptr)
        {
            return ((eka.IIO**)(ptr));
        }
        
        /// <summary>
        /// Marks the IO holder empty by zeroing its first word, the same state DetachIO leaves
        /// behind.
        /// </summary>
        internal unsafe static eka.IOPtr* InitEmptyIOPtr(eka.IOPtr* ptr)
        {
            *((int*)((nint)ptr)) = 0;
            return ptr;
        }
    }
