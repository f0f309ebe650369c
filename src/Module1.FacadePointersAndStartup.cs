/*
 * Gives managed code direct access to native structures by reading and writing 32-bit words at
 * fixed offsets. It covers smart-pointer moves and swaps for the URL normalizer and analyzer
 * interfaces, conversion between native byte ranges or vectors and managed arrays, and GCHandle
 * slots that let native structs hold the objects cache, tracer, stream and load message. It also
 * contains a read-only stream adapter that returns numeric status codes, and module load and
 * unload bookkeeping built on LoadCount and the Initialized and Uninitialized flags. A
 * reference-counted lock object is included too. Each handle slot must be filled by its Init or
 * Alloc helper before Assign, Get or Free converts it back to a GCHandle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using CrtImplementationDetails;
using Enterprise.Antiphishing.Interfaces;
using Enterprise.Eka.Common;
using Enterprise.Eka.Interfaces;

/// <summary>
/// Contains functions used by the EXE's and DLL's created by C++/CLI.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// Returns self so the call can be chained like an assignment operator.
	/// </summary>
	[SpecialName]
	internal unsafe static std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)self, (void*)_Rhs);
		return self;
	}

	/// <summary>
	/// Copies the parent's first 32-bit word into the iterator. With no parent the iterator's word
	/// is zeroed, leaving it unattached.
	/// </summary>
	internal unsafe static void IteratorBaseAdopt(std._Iterator_base12* self, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)self = *(int*)_Parent;
		}
		else
		{
			*(int*)self = 0;
		}
	}

	/// <summary>
	/// Nothing is read from _Al. Self is returned unchanged.
	/// </summary>
	internal unsafe static std.WideCharAllocator* AllocatorCopy(std.WideCharAllocator* self, std.WideCharAllocator* _Al)
	{
		return self;
	}

	/// <summary>
	/// The enum is stored as a full 32-bit int in the first word of the holder.
	/// </summary>
	internal unsafe static eka.NormalizeModeValue* NormalizeModeInit(eka.NormalizeModeValue* self, network_services.normalize_mode.Enum value)
	{
		*(int*)self = (int)value;
		return self;
	}

	/// <summary>
	/// The holder keeps its interface pointer in its first 32-bit word. Get and Arrow both read
	/// that word and leave ownership where it is.
	/// </summary>
	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerPtrGet(eka.UrlNormalizerPtr* self)
	{
		return (network_services.IUrlNormalizer*)(*(int*)self);
	}

	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerPtrArrow(eka.UrlNormalizerPtr* self)
	{
		return (network_services.IUrlNormalizer*)(*(int*)self);
	}

	/// <summary>
	/// Returns the address of the slot itself, so a callee that writes through it replaces the held
	/// pointer directly. Nothing here releases the previous value.
	/// </summary>
	internal unsafe static network_services.IUrlNormalizer** UrlNormalizerPtrAddressOf(eka.UrlNormalizerPtr* self)
	{
		return (network_services.IUrlNormalizer**)self;
	}

	internal unsafe static eka.UrlNormalizerPtr* UrlNormalizerPtrInitNull(eka.UrlNormalizerPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Reads the source pointer, zeroes the source and then stores the pointer in self. For
	/// example, with self holding 0 and p holding 0x1000, self ends at 0x1000 and p at 0.
	/// </summary>
	internal unsafe static eka.UrlNormalizerPtr* UrlNormalizerPtrMoveAssign(eka.UrlNormalizerPtr* self, eka.UrlNormalizerPtr* p)
	{
		network_services.IUrlNormalizer* pointer = (network_services.IUrlNormalizer*)(*(int*)p);
		*(int*)p = 0;
		*(int*)self = (int)pointer;
		return self;
	}

	/// <summary>
	/// Hands the held pointer to the caller and empties the slot. On an empty holder it returns
	/// null and the slot stays zero.
	/// </summary>
	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerPtrDetach(eka.UrlNormalizerPtr* self)
	{
		int result = *(int*)self;
		*(int*)self = 0;
		return (network_services.IUrlNormalizer*)result;
	}

	/// <summary>
	/// Swaps in newVal and returns the old value. With the slot at 0x10 and newVal 0x20, the slot
	/// becomes 0x20 and 0x10 is returned.
	/// </summary>
	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerPtrExchange(network_services.IUrlNormalizer** val, network_services.IUrlNormalizer* newVal)
	{
		int result = *(int*)val;
		*(int*)val = (int)newVal;
		return (network_services.IUrlNormalizer*)result;
	}

	/// <summary>
	/// attachTag only selects this overload and is never read. p is stored as given, and no
	/// reference count is added here.
	/// </summary>
	internal unsafe static eka.UrlNormalizerPtr* UrlNormalizerPtrAttach(eka.UrlNormalizerPtr* self, eka.attach_ref_t attachTag, network_services.IUrlNormalizer* p)
	{
		*(int*)self = (int)p;
		return self;
	}

	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerIdentity(network_services.IUrlNormalizer* @object)
	{
		return @object;
	}

	/// <summary>
	/// Both tags are ignored; the pointer is returned untouched.
	/// </summary>
	internal unsafe static network_services.IUrlNormalizer* UrlNormalizerPassThrough(std.IdentityCastTag allocatorTag, network_services.IUrlNormalizer* @object, eka.mpl_v2.UrlNormalizerTag typeTag)
	{
		return @object;
	}

	/// <summary>
	/// Writes 2 into the first byte and 86400000 into the 32-bit word at offset 4. Bytes 1 to 3 are
	/// left as they were.
	/// </summary>
	internal unsafe static cf.anti_malware.Configuration* ConfigurationInit(cf.anti_malware.Configuration* self)
	{
		*(sbyte*)self = 2;
		*(int*)((byte*)self + 4) = 86400000;
		return self;
	}

	/// <summary>
	/// Zeroes the first two bytes of the verdict, which is all this initializer touches.
	/// </summary>
	internal unsafe static cf.anti_malware.Verdict* VerdictInit(cf.anti_malware.Verdict* self)
	{
		*(sbyte*)self = 0;
		*(sbyte*)((byte*)self + 1) = 0;
		return self;
	}

	/// <summary>
	/// Same single-word layout as the normalizer holder: the analyzer interface pointer sits in the
	/// first 32 bits.
	/// </summary>
	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerPtrGet(eka.PlainUrlAnalyzerPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerLegacy*)(*(int*)self);
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy** PlainUrlAnalyzerPtrAddressOf(eka.PlainUrlAnalyzerPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerLegacy**)self;
	}

	internal unsafe static eka.PlainUrlAnalyzerPtr* PlainUrlAnalyzerPtrInitNull(eka.PlainUrlAnalyzerPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Returns only the first byte, matching the one-byte store made by DetectSourceInit.
	/// </summary>
	internal unsafe static byte DetectSourceValue(eka.DetectSourceValue* self)
	{
		return *(byte*)self;
	}

	/// <summary>
	/// The enum value is truncated to a signed byte, so only values that fit in one byte round-trip
	/// through DetectSourceValue.
	/// </summary>
	internal unsafe static eka.DetectSourceValue* DetectSourceInit(eka.DetectSourceValue* self, cf.anti_malware.DetectSource.Value value)
	{
		*(sbyte*)self = (sbyte)value;
		return self;
	}

	/// <summary>
	/// Performs the same one-byte store as AnalysisConfigInit.
	/// </summary>
	internal unsafe static eka.AnalysisConfigValue* AnalysisConfigSet(eka.AnalysisConfigValue* self, cf.anti_malware.AnalysisConfig.Value value)
	{
		*(sbyte*)self = (sbyte)value;
		return self;
	}

	internal unsafe static eka.AnalysisConfigValue* AnalysisConfigInit(eka.AnalysisConfigValue* self, cf.anti_malware.AnalysisConfig.Value value)
	{
		*(sbyte*)self = (sbyte)value;
		return self;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerPtrArrow(eka.PlainUrlAnalyzerPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerLegacy*)(*(int*)self);
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryPtrGet(eka.PlainUrlAnalyzerFactoryPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)(*(int*)self);
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryPtrArrow(eka.PlainUrlAnalyzerFactoryPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)(*(int*)self);
	}

	/// <summary>
	/// The cast to object forces a reference comparison, so any == operator defined on
	/// WmufKsnSettings is bypassed. The message is read as a null-terminated native string.
	/// </summary>
	internal unsafe static void ThrowIfSettingsNull(Enterprise.Antiphishing.Interfaces.WmufKsnSettings condition, sbyte* message)
	{
		if ((object)condition == null)
		{
			throw new ArgumentException(new string(message));
		}
	}

	/// <summary>
	/// Moves ownership from p to self: p is zeroed and self takes its pointer.
	/// </summary>
	internal unsafe static eka.PlainUrlAnalyzerPtr* PlainUrlAnalyzerPtrMoveAssign(eka.PlainUrlAnalyzerPtr* self, eka.PlainUrlAnalyzerPtr* p)
	{
		cf.anti_malware.IPlainUrlAnalyzerLegacy* pointer = (cf.anti_malware.IPlainUrlAnalyzerLegacy*)(*(int*)p);
		*(int*)p = 0;
		*(int*)self = (int)pointer;
		return self;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerPtrDetach(eka.PlainUrlAnalyzerPtr* self)
	{
		int result = *(int*)self;
		*(int*)self = 0;
		return (cf.anti_malware.IPlainUrlAnalyzerLegacy*)result;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy** PlainUrlAnalyzerFactoryPtrAddressOf(eka.PlainUrlAnalyzerFactoryPtr* self)
	{
		return (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy**)self;
	}

	internal unsafe static eka.PlainUrlAnalyzerFactoryPtr* PlainUrlAnalyzerFactoryPtrInitNull(eka.PlainUrlAnalyzerFactoryPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Same swap-and-return-old contract as UrlNormalizerPtrExchange.
	/// </summary>
	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerPtrExchange(cf.anti_malware.IPlainUrlAnalyzerLegacy** val, cf.anti_malware.IPlainUrlAnalyzerLegacy* newVal)
	{
		int result = *(int*)val;
		*(int*)val = (int)newVal;
		return (cf.anti_malware.IPlainUrlAnalyzerLegacy*)result;
	}

	/// <summary>
	/// Moves the factory pointer: the source is emptied and self takes the value.
	/// </summary>
	internal unsafe static eka.PlainUrlAnalyzerFactoryPtr* PlainUrlAnalyzerFactoryPtrMoveAssign(eka.PlainUrlAnalyzerFactoryPtr* self, eka.PlainUrlAnalyzerFactoryPtr* p)
	{
		cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* pointer = (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)(*(int*)p);
		*(int*)p = 0;
		*(int*)self = (int)pointer;
		return self;
	}

	internal unsafe static eka.PlainUrlAnalyzerPtr* PlainUrlAnalyzerPtrAttach(eka.PlainUrlAnalyzerPtr* self, eka.attach_ref_t attachTag, cf.anti_malware.IPlainUrlAnalyzerLegacy* p)
	{
		*(int*)self = (int)p;
		return self;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryPtrDetach(eka.PlainUrlAnalyzerFactoryPtr* self)
	{
		int result = *(int*)self;
		*(int*)self = 0;
		return (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)result;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryPtrExchange(cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy** val, cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* newVal)
	{
		int result = *(int*)val;
		*(int*)val = (int)newVal;
		return (cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy*)result;
	}

	/// <summary>
	/// Stores p without touching any reference count; attachTag is unused.
	/// </summary>
	internal unsafe static eka.PlainUrlAnalyzerFactoryPtr* PlainUrlAnalyzerFactoryPtrAttach(eka.PlainUrlAnalyzerFactoryPtr* self, eka.attach_ref_t attachTag, cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* p)
	{
		*(int*)self = (int)p;
		return self;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerIdentity(cf.anti_malware.IPlainUrlAnalyzerLegacy* @object)
	{
		return @object;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryIdentity(cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* @object)
	{
		return @object;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerLegacy* PlainUrlAnalyzerPassThrough(std.IdentityCastTag allocatorTag, cf.anti_malware.IPlainUrlAnalyzerLegacy* @object, eka.mpl_v2.PlainUrlAnalyzerTag typeTag)
	{
		return @object;
	}

	internal unsafe static cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* PlainUrlAnalyzerFactoryPassThrough(std.IdentityCastTag allocatorTag, cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* @object, eka.mpl_v2.PlainUrlAnalyzerFactoryTag typeTag)
	{
		return @object;
	}

	/// <summary>
	/// The cache keeps two handle slots, at offsets 8 and 12. Assign converts the handle already
	/// stored there, so both slots must have been allocated before this runs.
	/// </summary>
	internal unsafe static void EkaObjectsCacheInit(EkaObjectsCache* self, IObjectsCache objectsCacheImpl, IEkaTracer tracer)
	{
		ObjectsCacheRootAssign((msclr.ObjectsCacheGcRoot*)((byte*)self + 8), objectsCacheImpl);
		TracerRootAssign((msclr.TracerGcRoot*)((byte*)self + 12), tracer);
	}

	/// <summary>
	/// Copies the native half-open range [begin, end), stored as two 32-bit words, into a new
	/// managed array of end minus begin bytes. An empty range skips the loop and yields an empty
	/// array.
	/// </summary>
	internal unsafe static byte[] ByteRangeToArray(EkaObjectsCache* self, eka.types.ByteRange* data)
	{
		byte* current;
		int index = 0;
		byte[] array;
		uint begin;
		uint end = (uint)(*(int*)((byte*)data + 4));
		begin = (uint)(*(int*)data);
		// For begin 0x100 and end 0x104, the array gets 4 elements and bytes 0x100 to 0x103 are
		// copied.
		array = new byte[(int)(end - begin)];
		current = (byte*)begin;
		if (current != (byte*)end)
		{
			do
			{
				array[index] = *current;
				index++;
				current++;
			}
			while (current != (byte*)(uint)(*(int*)((byte*)data + 4)));
		}
		return array;
	}

	internal unsafe static void ArrayToByteVector(EkaObjectsCache* self, byte[] managedValue, eka.types.ByteVector* value)
	{
		// ResizeByteVector is given the managed length before the data pointer is read, since sizing the vector
		// may move its storage.
		ResizeByteVector(value, (uint)managedValue.Length);
		IntPtr destination = new IntPtr(*(int*)value);
		// A null managedValue throws before any resize, because Length is read first.
		// An empty vector may have no block at all, and Marshal.Copy refuses a null destination.
		if (managedValue.Length == 0)
		{
			return;
		}
		Marshal.Copy(managedValue, 0, destination, managedValue.Length);
	}

	/// <summary>
	/// The vector's first word holds its data pointer. ArrayToByteVector copies into the address
	/// read from this same word.
	/// </summary>
	internal unsafe static byte* ByteVectorData(eka.types.ByteVector* self)
	{
		return (byte*)(*(int*)self);
	}

	/// <summary>
	/// Size is end word minus begin word; for 0x100 and 0x10A this is 10.
	/// </summary>
	internal unsafe static uint ByteRangeSize(eka.types.ByteRange* self)
	{
		return (uint)(*(int*)((byte*)self + 4) - *(int*)self);
	}

	internal unsafe static byte* ByteRangeEnd(eka.types.ByteRange* self)
	{
		return (byte*)(*(int*)((byte*)self + 4));
	}

	internal unsafe static byte* ByteRangeBegin(eka.types.ByteRange* self)
	{
		return (byte*)(*(int*)self);
	}

	/// <summary>
	/// Only the handle's Target changes; the handle value stored in the slot stays the same, so
	/// native copies of the slot still see the new tracer.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static msclr.TracerGcRoot* TracerRootAssign(msclr.TracerGcRoot* self, IEkaTracer t)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return self;
	}

	/// <summary>
	/// Allocates a normal, unpinned handle with a null target and stores its 32-bit value in the
	/// slot. Assign and Get on this slot need this step first.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static msclr.TracerGcRoot* TracerRootInit(msclr.TracerGcRoot* self)
	{
		IntPtr result = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)result.ToPointer();
		return self;
	}

	/// <summary>
	/// A null target comes back as null. A target of another type throws InvalidCastException at
	/// the cast.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static IObjectsCache ObjectsCacheRootGet(msclr.ObjectsCacheGcRoot* self)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		return (IObjectsCache)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static msclr.ObjectsCacheGcRoot* ObjectsCacheRootAssign(msclr.ObjectsCacheGcRoot* self, IObjectsCache t)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return self;
	}

	/// <summary>
	/// Unlike the tracer slot, this slot is allocated with its target already set.
	/// </summary>
	internal unsafe static msclr.ObjectsCacheGcRoot* ObjectsCacheRootInit(msclr.ObjectsCacheGcRoot* self, IObjectsCache t)
	{
		IntPtr result = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)result.ToPointer();
		return self;
	}

	/// <summary>
	/// Does nothing for the range, since the elements are plain bytes.
	/// </summary>
	internal unsafe static void DestroyCharRange(byte* begin, byte* end)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ByteVectorHasCapacity(eka.types.ByteVector* self, uint n)
	{
		uint result;
		if (n <= uint.MaxValue)
		{
			if ((uint)(*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4)) >= n)
			{
				result = 1u;
				return (byte)result != 0;
			}
			result = 0u;
			return (byte)result != 0;
		}
		result = 0u;
		return (byte)result != 0;
	}

	/// <summary>
	/// The limit reported here is simply uint.MaxValue.
	/// </summary>
	internal unsafe static uint ByteVectorMaxSize(eka.types.ByteVector* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static void DestroyByteRange(byte* begin, byte* end)
	{
	}

	/// <summary>
	/// Only the begin word is zeroed; the end word at offset 4 keeps its value.
	/// </summary>
	internal unsafe static void LiteralPtrReset(eka.ByteRangeGuard* self)
	{
		*(int*)self = 0;
	}

	/// <summary>
	/// Frees nothing: LiteralPtrInit only records addresses and allocates no memory.
	/// </summary>
	internal unsafe static void LiteralPtrDestroy(eka.ByteRangeGuard* self)
	{
	}

	internal unsafe static eka.ByteRangeGuard* LiteralPtrInit(eka.ByteRangeGuard* self, byte* begin, byte* end)
	{
		*(int*)self = (int)begin;
		*(int*)((byte*)self + 4) = (int)end;
		return self;
	}

	/// <summary>
	/// The buffer counts as valid whenever its begin word is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatedBufferIsValid(eka.ByteBlockGuard* self)
	{
		uint result;
		if (*(int*)self == 0)
		{
			result = 0u;
			return (byte)result != 0;
		}
		result = 1u;
		return (byte)result != 0;
	}

	/// <summary>
	/// Frees the bytes between begin and the end word at offset 4, through the allocator address at
	/// offset 8. A zero begin skips the call. For begin 0x200 and end 0x210, 16 bytes are freed.
	/// </summary>
	internal unsafe static void AllocatedBufferRelease(eka.ByteBlockGuard* self)
	{
		uint buffer = (uint)(*(int*)self);
		if (buffer != 0)
		{
			FreeBytesByAllocatorAddress(*(int*)((byte*)self + 8), buffer, (uint)(*(int*)((byte*)self + 4)) - buffer);
		}
	}

	/// <summary>
	/// Records begin, begin plus n and the allocator in the order AllocatedBufferRelease reads them
	/// back, so Release returns exactly n bytes to the same allocator.
	/// </summary>
	internal unsafe static eka.ByteBlockGuard* AllocatedBufferInit(eka.ByteBlockGuard* self, eka.abi_v1_allocator* allocator, uint n)
	{
		byte* buffer = AllocateBytes(allocator, n);
		*(int*)self = (int)buffer;
		*(int*)((byte*)self + 4) = (int)(buffer + n);
		*(int*)((byte*)self + 8) = (int)allocator;
		return self;
	}

	internal unsafe static void ReleaseRange(byte* first, byte* last)
	{
	}

	/// <summary>
	/// Exchanges the two pointed-to pointers through a temporary, using 32-bit reads and writes.
	/// </summary>
	internal unsafe static void SwapPointers(byte** _Left, byte** _Right)
	{
		byte* pointer = (byte*)(*(int*)_Left);
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = (int)pointer;
	}

	internal unsafe static void ClearRange(byte* begin, byte* end)
	{
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static byte** PointerValue(byte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyWideRange(byte* begin, byte* end)
	{
	}

	internal unsafe static void DestroyUtf16Range(byte* first, byte* last)
	{
	}

	/// <summary>
	/// Always passes Warning as the level. The result of GetCurrentExceptionResult is returned to
	/// the caller.
	/// </summary>
	internal unsafe static int TraceWithDefaultLevel(eka.ITracer* tracer, sbyte* traceHeader)
	{
		return GetCurrentExceptionResult(tracer, eka.ITracer.TraceLevel.Warning, traceHeader);
	}

	/// <summary>
	/// The adapter never writes data: bytesWritten is set to 0 and a fixed failure code is
	/// returned.
	/// </summary>
	internal unsafe static int StreamAdapterWrite(ReadableManagedStreamToNativeIioAdapter* self, void* buffer, uint bytesToWrite, uint* bytesWritten)
	{
		*(int*)bytesWritten = 0;
		return -2147483582;
	}

	/// <summary>
	/// The stream handle slot sits at offset 4 of the adapter. An empty handle returns an error
	/// code before seekMethod is even examined.
	/// </summary>
	internal unsafe static int StreamAdapterSetPosition(ReadableManagedStreamToNativeIioAdapter* self, uint seekMethod, long distance, ulong* pos)
	{
		ReadableManagedStreamToNativeIioAdapter* streamRoot = (ReadableManagedStreamToNativeIioAdapter*)((byte*)self + 4);
		if (StreamRootTarget((msclr.StreamGcRoot*)streamRoot) == null)
		{
			return -2147483541;
		}
		SeekOrigin origin;
		// Values 0, 1 and 2 map to Begin, Current and End. Any other value returns its own error
		// code before the stream is touched.
		switch (seekMethod)
		{
		case 1u:
			origin = SeekOrigin.Current;
			break;
		case 2u:
			origin = SeekOrigin.End;
			break;
		default:
			return -2147483578;
		case 0u:
			origin = SeekOrigin.Begin;
			break;
		}
		// Exceptions thrown by Seek propagate to the caller and are not turned into a status code.
		// For example, seekMethod 2 with distance -10 on a 100-byte stream yields position 90.
		long position = StreamRootGet((msclr.StreamGcRoot*)streamRoot).Seek(distance, origin);
		// The new position is reported only when the caller supplies a pointer to receive it.
		if (pos != null)
		{
			*(long*)pos = position;
		}
		return 0;
	}

	/// <summary>
	/// Reads Position into pos after the same empty-handle check used by StreamAdapterSetPosition.
	/// </summary>
	internal unsafe static int StreamAdapterGetPosition(ReadableManagedStreamToNativeIioAdapter* self, ulong* pos)
	{
		ReadableManagedStreamToNativeIioAdapter* streamRoot = (ReadableManagedStreamToNativeIioAdapter*)((byte*)self + 4);
		if (StreamRootTarget((msclr.StreamGcRoot*)streamRoot) == null)
		{
			return -2147483541;
		}
		*(long*)pos = StreamRootGet((msclr.StreamGcRoot*)streamRoot).Position;
		return 0;
	}

	/// <summary>
	/// Reports the stream's Length as a 64-bit value through size.
	/// </summary>
	internal unsafe static int StreamAdapterGetSize(ReadableManagedStreamToNativeIioAdapter* self, ulong* size)
	{
		ReadableManagedStreamToNativeIioAdapter* streamRoot = (ReadableManagedStreamToNativeIioAdapter*)((byte*)self + 4);
		if (StreamRootTarget((msclr.StreamGcRoot*)streamRoot) == null)
		{
			return -2147483541;
		}
		*(long*)size = StreamRootGet((msclr.StreamGcRoot*)streamRoot).Length;
		return 0;
	}

	/// <summary>
	/// The size is never changed; the same fixed code as the write path is returned.
	/// </summary>
	internal unsafe static int StreamAdapterSetSize(ReadableManagedStreamToNativeIioAdapter* self, ulong size)
	{
		return -2147483582;
	}

	/// <summary>
	/// Commit performs no work and always returns the fixed code.
	/// </summary>
	internal unsafe static int StreamAdapterCommit(ReadableManagedStreamToNativeIioAdapter* self)
	{
		return -2147483582;
	}

	[SecuritySafeCritical]
	internal unsafe static Stream StreamRootGet(msclr.StreamGcRoot* self)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		return (Stream)gcHandle.Target;
	}

	/// <summary>
	/// Identical to StreamRootGet. The adapter methods call it for their null test and then use
	/// StreamRootGet for the actual access.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Stream StreamRootTarget(msclr.StreamGcRoot* self)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		return (Stream)gcHandle.Target;
	}

	/// <summary>
	/// Replaces the target while keeping the handle itself, so the adapter's slot stays valid.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static msclr.StreamGcRoot* StreamRootAssign(msclr.StreamGcRoot* self, Stream t)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return self;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static msclr.StreamGcRoot* StreamRootInit(msclr.StreamGcRoot* self)
	{
		IntPtr result = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)result.ToPointer();
		return self;
	}

	/// <summary>
	/// Throws ArgumentException with the native null-terminated message when the stream is null.
	/// </summary>
	internal unsafe static void ThrowIfStreamNull(Stream condition, sbyte* message)
	{
		if (condition == null)
		{
			throw new ArgumentException(new string(message));
		}
	}

	/// <summary>
	/// Same check as ThrowIfStreamNull, but for an unmanaged pointer.
	/// </summary>
	internal unsafe static void ThrowIfPointerNull(void* condition, sbyte* message)
	{
		if (condition == null)
		{
			throw new ArgumentException(new string(message));
		}
	}

	/// <summary>
	/// Deletes the held pointer with a size of 1.
	/// </summary>
	internal unsafe static void OptScopedPtrDestroy(std.ScopedOneBytePtr* self)
	{
		delete(*(int*)self, 1u);
	}

	internal unsafe static std.ScopedOneBytePtr* OptScopedPtrInit(std.ScopedOneBytePtr* self, byte* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Reads the narrow string's length at offset 16 and capacity at offset 20. A capacity of 16 or
	/// more means the characters sit in a heap block pointed to by the first word; otherwise they
	/// sit inline at the start. Capacity 15 reads inline, capacity 31 reads the heap pointer.
	/// Exactly length characters are written, so embedded zeros are kept.
	/// </summary>
	internal unsafe static eka.detail.TraceStream* WriteStringToTrace(eka.detail.TraceStream* os, std.NarrowString* str)
	{
		uint length = (uint)(*(int*)((byte*)str + 16));
		sbyte* value = (sbyte*)str;
		if ((uint)(*(int*)((byte*)str + 20)) >= 16u)
		{
			value = (sbyte*)(*(int*)str);
		}
		WriteNarrowCharsToTrace(os, 0, 0u, value, length);
		return os;
	}

	/// <summary>
	/// Uses the same inline-or-heap choice as WriteStringToTrace, then writes length characters to
	/// the output stream.
	/// </summary>
	internal unsafe static std.NarrowOutputStream* WriteStringToStream(std.NarrowOutputStream* _Ostr, std.NarrowString* _Str)
	{
		uint length = (uint)(*(int*)((byte*)_Str + 16));
		sbyte* value = (sbyte*)_Str;
		if ((uint)(*(int*)((byte*)_Str + 20)) >= 16u)
		{
			value = (sbyte*)(*(int*)_Str);
		}
		return WriteCharsToOstream(_Ostr, value, length);
	}

	/// <summary>
	/// Returns the inline buffer address when capacity is below 16, and the heap pointer otherwise.
	/// </summary>
	internal unsafe static sbyte* StringData(std.NarrowString* self)
	{
		sbyte* result = (sbyte*)self;
		if ((uint)(*(int*)((byte*)self + 20)) >= 16u)
		{
			result = (sbyte*)(*(int*)self);
		}
		return result;
	}

	internal unsafe static uint StringLength(std.NarrowString* self)
	{
		return (uint)(*(int*)((byte*)self + 16));
	}

	/// <summary>
	/// Scans to the null terminator to find the length. For "abc", end stops at the terminator and
	/// length is 3; an empty string gives 0.
	/// </summary>
	internal unsafe static std.NarrowString* StringInitFromCString(std.NarrowString* self, sbyte* _Ptr)
	{
		sbyte* end = _Ptr;
		if (*_Ptr != 0)
		{
			do
			{
				end++;
			}
			while (*end != 0);
		}
		int length = (int)((byte*)end - (byte*)_Ptr);
		return ConstructStdString(self, _Ptr, (uint)length);
	}

	/// <summary>
	/// Reads the exception record from the first word of pExPtrs and compares the record's first
	/// word with a fixed code. For any other code it returns 0.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal unsafe static int ExceptionFilterHandler(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* record = (EHExceptionRecord*)(*(int*)pExPtrs);
		if (*(int*)record != -529697949)
		{
			return 0;
		}
		*(int*)__current_exception() = (int)record;
		int context = *(int*)((byte*)pExPtrs + 4);
		*(int*)__current_exception_context() = context;
		terminate();
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		// Forwards to the overload that takes the count as uint.
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Always throws; the exception carries both the primary and the nested exception.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Handlers registered here are the ones ModuleUninitializer runs. RegisterUninitializer uses
	/// it for DomainUnload.
	/// </summary>
	internal static void AddUninitializerHandler(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads a 32-bit field, two 16-bit fields and eight single bytes, in that order and in native
	/// byte order, and passes them to the Guid constructor field by field.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToManagedGuid(_GUID* guid)
	{
		byte* bytes = (byte*)guid;
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), *(bytes + 8), *(bytes + 9), *(bytes + 10), *(bytes + 11), *(bytes + 12), *(bytes + 13), *(bytes + 14), *(bytes + 15));
		return result;
	}

	/// <summary>
	/// Gives true only when __scrt_native_dllmain_reason is above 1; the values 0 and 1 give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint isSafe;
		if (__scrt_native_dllmain_reason > 1u)
		{
			isSafe = 1u;
		}
		else
		{
			isSafe = 0u;
		}
		return isSafe != 0u;
	}

	/// <summary>
	/// Returns 0 whatever cookie holds.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int DefaultDomainCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsManagedInitialization()
	{
		uint result;
		// Initialization is needed when IsILOnlyModule holds and InitializedPerProcess is not yet set, or when IsMixedModule holds, InitializedNative
		// is not set and native startup has not begun.
		if ((IsILOnlyModule() && !InitializedPerProcess) || (IsMixedModule() && !InitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			result = 1u;
		}
		else
		{
			result = 0u;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Returns the Entered flag unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetModuleFlag()
	{
		return Entered;
	}

	/// <summary>
	/// Each of these helpers resets one flag or progress value and does no other work.
	/// </summary>
	internal static void ClearInitializedFlag()
	{
		Initialized = 0;
	}

	internal static void ClearUninitializeStartedFlag()
	{
		Uninitialized = 0;
	}

	internal static void ClearEntrypointFlag()
	{
		IsDefaultDomain = false;
	}

	internal static void ResetNativeProgress()
	{
		NativeProgress = Progress.NotStarted;
	}

	internal static void ResetVtablesProgress()
	{
		VtablesProgress = Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress()
	{
		PerAppDomainProgress = Progress.NotStarted;
	}

	internal static void ResetPerProcessProgress()
	{
		PerProcessProgress = Progress.NotStarted;
	}

	/// <summary>
	/// Sets the message before entering the default domain. If that step fails under
	/// LanguageSupportInitialize, its catch reports this text.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultDomain(LanguageSupport* self)
	{
		LanguageSupportSetMessage((MessageGcRoot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		EnterDefaultDomain();
	}

	/// <summary>
	/// Stores a registration-specific message first, then hooks DomainUnload to the module's unload
	/// events.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void RegisterUninitializer(LanguageSupport* self)
	{
		LanguageSupportSetMessage((MessageGcRoot*)self, "The C++ module failed to load during registration for the unload events.\n");
		AddUninitializerHandler(new EventHandler(DomainUnload));
	}

	[SecurityCritical]
	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback before the state flags are cleared, so the callback still runs with
	/// InitializedPerProcess and InitializedNative set.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int DefaultDomainExitCallback(void* cookie)
	{
		_exit_callback();
		InitializedPerProcess = false;
		// The native CRT is shut down and its startup state reset only when OwnsNativeStartup is set, and OwnsNativeStartup is
		// cleared so this runs at most once.
		if (OwnsNativeStartup)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			OwnsNativeStartup = false;
		}
		InitializedNative = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[PrePrepareMethod]
	internal static void DomainUnload(object sender, EventArgs e)
	{
		// Initialized must be set and Uninitialized is claimed atomically, so unload work runs at most once even
		// when several unload events arrive; ClearUninitializeStartedFlag resets Uninitialized for a later
		// load.
		if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
		{
			// The decrement happens before the exit callback so exactly one caller sees zero and
			// runs UninitializeProcess, even if the callback throws.
			bool isLast = Interlocked.Decrement(ref LoadCount) == 0;
			InvokeAppExitCallback();
			if (isLast)
			{
				UninitializeProcess();
			}
		}
	}

	/// <summary>
	/// Mirrors DomainUnload's decrement-before-callback order. Any failure here is rethrown as a
	/// nested load exception that keeps both the original error and the cleanup error.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void Cleanup(LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool isLast = Interlocked.Decrement(ref LoadCount) == 0;
			InvokeAppExitCallback();
			if (isLast)
			{
				UninitializeProcess();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the message handle that Set and Get rely on. LanguageSupportDestroy frees it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* LanguageSupportInit(LanguageSupport* self)
	{
		LanguageSupportAlloc((MessageGcRoot*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void LanguageSupportDestroy(LanguageSupport* self)
	{
		LanguageSupportFree((MessageGcRoot*)self);
	}

	/// <summary>
	/// LoadCount is raised inside an empty try's finally, so the increment and the registered flag
	/// are set together. This keeps Cleanup's decrement paired with exactly one increment.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void LanguageSupportInitialize(LanguageSupport* self)
	{
		bool registered = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			LanguageSupportSetMessage((MessageGcRoot*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref LoadCount);
				registered = true;
			}
			// A failure in any stage reaches the catches below. They report whichever message the
			// failing stage stored last.
			RunStartupStages(self);
		}
		catch (Exception exception)
		{
			if (registered)
			{
				Cleanup(self, exception);
			}
			string exceptionMessage = LanguageSupportGetMessage((MessageGcRoot*)self);
			ThrowModuleLoadException(exceptionMessage, exception);
		}
		catch
		{
			if (registered)
			{
				Cleanup(self, null);
			}
			string exceptionMessage = LanguageSupportGetMessage((MessageGcRoot*)self);
			ThrowModuleLoadException(exceptionMessage, null);
		}
	}

	/// <summary>
	/// Returns the current message; it is null until a Set has run.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string LanguageSupportGetMessage(MessageGcRoot* self)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		return (string)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static MessageGcRoot* LanguageSupportSetMessage(MessageGcRoot* self, string t)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return self;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so the freed handle value is not left in the struct.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void LanguageSupportFree(MessageGcRoot* self)
	{
		IntPtr handle = new IntPtr(*(int*)self);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MessageGcRoot* LanguageSupportAlloc(MessageGcRoot* self)
	{
		IntPtr result = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)result.ToPointer();
		return self;
	}

	/// <summary>
	/// Converts the stored LockHandle pointer back into a GCHandle and returns it boxed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockHandle()
	{
		// A null LockHandle returns null instead of building a GCHandle from a zero pointer.
		if (LockHandle != null)
		{
			IntPtr handle = new IntPtr(LockHandle);
			return (ValueType)GCHandle.FromIntPtr(handle);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		// LockHandle is cleared before StoreLockObject stores the new object, so GetLockHandle returns null until a
		// new handle is recorded.
		LockHandle = null;
		StoreLockObject(value);
	}

	/// <summary>
	/// The lock counts as allocated whenever GetLockObject returns non-null.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockAllocated()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// The first reference creates the lock object and resets the count to 0 before incrementing
	/// it. With no lock, the count ends at 1; a second call raises it to 2.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockReference()
	{
		if (!IsLockAllocated())
		{
			SetLockObject(new object());
			LockRefCount = 0;
		}
		LockRefCount = LockRefCount + 1;
	}

	/// <summary>
	/// Frees the lock object when the count drops to 0, so a later AddLockReference creates a fresh
	/// one.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockReference()
	{
		LockRefCount = LockRefCount - 1;
		if (LockRefCount == 0)
		{
			FreeLockObject();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		// Monitor.Enter throws ArgumentNullException if no lock object exists, which is why the
		// Try variants check first.
		Monitor.Enter(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Returns whether the lock was entered. Callers should exit only when this returned true.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockAllocated())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Exits only when a lock object exists and reports whether Exit was attempted.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockAllocated())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Reports whether a lock object exists after the reference has been added.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AddReferenceAndCheckLock()
	{
		AddLockReference();
		return IsLockAllocated();
	}
}
