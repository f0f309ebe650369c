using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using CrtImplementationDetails;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Marks the method the runtime runs when the module loads; net48 lacks the attribute and the
	/// compiler only needs its name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

internal partial class Module1
{
	/// <summary>Set to 1 once the start-up of the module has finished.</summary>
	internal static int Initialized;

	/// <summary>Claimed (set to 1) by the first unload event, so the unload work runs once.</summary>
	internal static int Uninitialized;

	/// <summary>How many loads of the module are counted and not yet unloaded.</summary>
	internal static int LoadCount;

	/// <summary>The per-process start-up has run.</summary>
	internal static bool InitializedPerProcess;

	/// <summary>The native start-up stage has run.</summary>
	internal static bool InitializedNative;

	/// <summary>The native start-up state was moved on by this module, so _cexit undoes it at exit.</summary>
	internal static bool OwnsNativeStartup;

	/// <summary>The module runs in the default application domain.</summary>
	internal static bool IsDefaultDomain;

	/// <summary>The default domain was entered at start-up, so the unload work must leave it.</summary>
	internal static bool Entered;

	/// <summary>Progress of the native, vtable, per-appdomain and per-process stages.</summary>
	internal static Progress NativeProgress, VtablesProgress, PerAppDomainProgress, PerProcessProgress;

	/// <summary>The GCHandle (as a pointer) of the lock object; null when no lock is allocated.</summary>
	internal static unsafe void* LockHandle;

	/// <summary>References held on the lock object.</summary>
	internal static int LockRefCount;

	/// <summary>
	/// The module's start, run by the runtime when the module loads, as a C++/CLI module
	/// constructor does: a LanguageSupport on the stack runs the start-up and is destroyed after.
	/// </summary>
	[ModuleInitializer]
	[SecurityCritical]
	internal static unsafe void ModuleStart()
	{
		int languageSupport = 0;
		LanguageSupport* self = LanguageSupportInit((LanguageSupport*)&languageSupport);
		try
		{
			LanguageSupportInitialize(self);
		}
		finally
		{
			LanguageSupportDestroy(self);
		}
	}

	/// <summary>
	/// The start-up stages in order. The message is set before each one, so a stage that fails
	/// reports its own text. This module has no vtable fixups and no native or managed
	/// initializer tables: each stage records its progress and flags only. The host loads the
	/// module into one domain, so the process-wide stages run in it too.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void RunStartupStages(LanguageSupport* self)
	{
		MessageGcRoot* message = (MessageGcRoot*)self;
		IsDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
		LanguageSupportSetMessage(message, "The C++ module failed to load during vtable initialization.\n");
		VtablesProgress = Progress.Started;
		VtablesProgress = Progress.Finished;
		if (NeedsManagedInitialization())
		{
			InitializeDefaultDomain(self);
		}
		LanguageSupportSetMessage(message, "The C++ module failed to load during native initialization.\n");
		InitializedNative = true;
		// Native start-up may not run inside the native DllMain, nor twice at once.
		if (!__scrt_is_safe_for_managed_code() || __scrt_current_native_startup_state == __scrt_native_startup_state.initializing)
		{
			throw new InvalidOperationException("The module's native start-up cannot run now.");
		}
		if (__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
		{
			NativeProgress = Progress.Started;
			__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
			__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
			OwnsNativeStartup = true;
			NativeProgress = Progress.Finished;
		}
		LanguageSupportSetMessage(message, "The C++ module failed to load during process initialization.\n");
		PerProcessProgress = Progress.Started;
		InitializedPerProcess = true;
		PerProcessProgress = Progress.Finished;
		LanguageSupportSetMessage(message, "The C++ module failed to load during appdomain initialization.\n");
		PerAppDomainProgress = Progress.Started;
		PerAppDomainProgress = Progress.Finished;
		Initialized = 1;
		RegisterUninitializer(self);
	}

	/// <summary>
	/// Initializes the default domain: its callback runs there and the domain counts as entered.
	/// The host loads the module into one domain, so the callback runs in place.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void EnterDefaultDomain()
	{
		DefaultDomainCallback(null);
		Entered = true;
	}

	/// <summary>
	/// The per-process unloading, run when the last domain unloads: the default domain's exit
	/// callback runs if start-up entered it.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void UninitializeProcess()
	{
		if (GetModuleFlag())
		{
			DefaultDomainExitCallback(null);
		}
	}

	/// <summary>Whether the module was loaded as managed code only (IL only): its start-up is per-process managed.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsILOnlyModule()
	{
		PortableExecutableKinds kind;
		ImageFileMachine machine;
		typeof(Module1).Module.GetPEKind(out kind, out machine);
		return (kind & PortableExecutableKinds.ILOnly) != 0;
	}

	/// <summary>Whether the module was loaded as a mixed module, with native code to start.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsMixedModule()
	{
		return !IsILOnlyModule();
	}

	/// <summary>Gives the lock object: a new GCHandle is recorded in LockHandle, or the existing one retargeted.</summary>
	[SecurityCritical]
	internal static unsafe void StoreLockObject(object value)
	{
		ValueType handle = GetLockHandle();
		if (handle == null)
		{
			LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		}
		else
		{
			GCHandle gcHandle = (GCHandle)handle;
			gcHandle.Target = value;
		}
	}

	/// <summary>The lock object, or null when none is allocated.</summary>
	[SecurityCritical]
	internal static object GetLockObject()
	{
		ValueType handle = GetLockHandle();
		return handle != null ? ((GCHandle)handle).Target : null;
	}

	/// <summary>Frees the lock object's handle and clears LockHandle.</summary>
	[SecurityCritical]
	internal static unsafe void FreeLockObject()
	{
		ValueType handle = GetLockHandle();
		if (handle != null)
		{
			((GCHandle)handle).Free();
			LockHandle = null;
		}
	}

	/// <summary>A vector subscript at or past the size (std::out_of_range).</summary>
	internal static void ThrowVectorSubscriptOutOfRange()
	{
		throw new IndexOutOfRangeException("invalid vector subscript");
	}

	/// <summary>A capacity above what the 8-byte element vector can hold (std::length_error).</summary>
	internal static void ThrowEightByteVectorTooLong()
	{
		throw new InvalidOperationException("vector too long");
	}

	/// <summary>A capacity above what the byte vector can hold (std::length_error).</summary>
	internal static void ThrowByteVectorTooLong()
	{
		throw new InvalidOperationException("vector too long");
	}

	/// <summary>
	/// Releases a vector's block (first 0, last 4, end 8): its elements need no destruction and
	/// the block goes back with its capacity in bytes, the size that chose how it was allocated.
	/// The three pointers are then cleared.
	/// </summary>
	internal static unsafe void ReleaseVectorBlock(void* self)
	{
		int first = *(int*)self;
		if (first != 0)
		{
			DeallocateSized((void*)first, (uint)(*(int*)((byte*)self + 8) - first));
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	/// <summary>The same release for the vector a guard points at.</summary>
	internal static unsafe void ReleaseVectorBlockAtAddress(uint _Ptr)
	{
		ReleaseVectorBlock((void*)_Ptr);
	}

	/// <summary>Value-initializes (zeroes) _Count 8-byte elements at _Dest and returns their end.</summary>
	internal static unsafe eka.wh* ZeroEightByteElements(eka.wh* _Dest, uint _Count, std.EightByteAllocator* _Al)
	{
		FillCharBuffer((char*)_Dest, _Count * 4u, '\0');
		return (eka.wh*)((byte*)_Dest + _Count * 8u);
	}

	/// <summary>Copies the object pointer of a variant payload; the module keeps no reference counts.</summary>
	internal static unsafe void CopyVariantObjectPointer(eka.ObjectPtr* @out, eka.ObjectPtr* @in)
	{
		*(eka.IObject**)@out = ObjectPtrGet(@in);
	}

	/// <summary>Copy-constructs a byte vector: its own block of the same size and a copy of the allocator.</summary>
	internal static unsafe void CopyByteVector(eka.types.ByteVector* @out, eka.types.ByteVector* @in)
	{
		uint size = ByteRangeSize((eka.types.ByteRange*)@in);
		eka.abi_v1_allocator* allocator = (eka.abi_v1_allocator*)((byte*)@out + 12);
		CopyAllocatorHandle(allocator, (eka.abi_v1_allocator*)((byte*)@in + 12));
		byte* data = size != 0u ? AllocateBytes(allocator, size) : null;
		CopyBytes(ByteRangeBegin((eka.types.ByteRange*)@in), ByteRangeEnd((eka.types.ByteRange*)@in), data);
		SetSpanRange((eka.types.SpanStorage*)@out, data, size, size);
	}

	internal static unsafe void ConstructVariantObject(datetime_t* storage, eka.ObjectPtr* t)
	{
		CopyVariantObjectPointer((eka.ObjectPtr*)storage, t);
	}

	internal static unsafe void ConstructVariantByteVector(eka.types.NarrowString* storage, eka.types.ByteVector* t)
	{
		CopyByteVector((eka.types.ByteVector*)storage, t);
	}

	internal static unsafe void ConstructVariantPointer(void** storage, eka.VoidPointer* t)
	{
		*storage = GetHeldVoidPointer(t);
	}

	/// <summary>Binds the allocator part at construction; the allocator is stored as given.</summary>
	internal static unsafe void ConstructAllocatorSlot(eka.AllocatorSlot* self, eka.IAllocator* allocator)
	{
		ConstructAllocatorRef((eka.AllocatorRef*)self, default(eka.attach_ref_t), allocator);
	}

	/// <summary>
	/// Resizes a byte vector (first 0, last 4, end 8, allocator 12) to n bytes; new bytes are zero.
	/// A larger block takes the bytes when the spare room is short, and the old block is handed
	/// back through the buffer that held the new one.
	/// </summary>
	internal static unsafe void ResizeByteVector(eka.types.ByteVector* self, uint n)
	{
		byte* first = ByteVectorData(self);
		uint size = ByteRangeSize((eka.types.ByteRange*)self);
		if (n > size && !ByteVectorHasCapacity(self, n - size))
		{
			int* buffer = stackalloc int[3];
			AllocatedBufferInit((eka.ByteBlockGuard*)buffer, (eka.abi_v1_allocator*)((byte*)self + 12), n);
			CopyBytes(first, first + size, (byte*)buffer[0]);
			SwapPointers((byte**)self, (byte**)buffer);
			buffer[1] = *(int*)((byte*)self + 8);
			first = ByteVectorData(self);
			SetSpanRange((eka.types.SpanStorage*)self, first, size, n);
			AllocatedBufferRelease((eka.ByteBlockGuard*)buffer);
		}
		for (uint i = size; i < n; i++)
		{
			first[i] = 0;
		}
		*(int*)((byte*)self + 4) = (int)(first + n);
	}

	/// <summary>n bytes for the allocator slot's owner; the memory comes from the process heap, as for AllocateChars.</summary>
	internal static unsafe byte* AllocateBytes(eka.abi_v1_allocator* allocator, uint n)
	{
		byte* block = (byte*)HeapAllocDefault(n);
		if (block == null)
		{
			throw new OutOfMemoryException();
		}
		return block;
	}

	/// <summary>Gives back size bytes at buffer to the allocator (given as its address).</summary>
	internal static unsafe void FreeBytesByAllocatorAddress(int allocator, uint buffer, uint size)
	{
		FreeBytes((eka.abi_v1_allocator*)allocator, (void*)buffer, size);
	}

	/// <summary>An empty narrow string on its inline buffer (15 chars and the terminator), with no allocator.</summary>
	internal static unsafe void InitNarrowString(eka.types.NarrowString* self)
	{
		*(int*)self = (int)((byte*)self + 16);
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 15;
		*(int*)((byte*)self + 12) = 0;
		*((byte*)self + 16) = 0;
	}

	/// <summary>Narrow string destructor: a heap buffer goes back to its allocator, inline text needs nothing.</summary>
	internal static unsafe void DestroyNarrowString(eka.types.NarrowString* self)
	{
		MoveToDeleter((eka.types.InlineStorage*)self, null);
	}

	/// <summary>Copy-constructs a narrow string: the allocator and the chars of @in.</summary>
	internal static unsafe void CopyNarrowString(eka.types.NarrowString* @out, eka.types.NarrowString* @in)
	{
		InitNarrowString(@out);
		__assign_allocator((eka.AllocatorSlot*)((byte*)@out + 12), (eka.AllocatorSlot*)((byte*)@in + 12));
		StoreNarrowChars(@out, (sbyte*)(*(int*)@in), (uint)(*(int*)((byte*)@in + 4)));
	}

	/// <summary>Constructs a narrow string from the chars in [first, last).</summary>
	internal static unsafe void InitNarrowStringFromRange(eka.types.NarrowString* self, std.CharVectorIterator first, std.CharVectorIterator last, std.forward_iterator_tag iteratorCategory)
	{
		InitNarrowString(self);
		sbyte* begin = CharVectorIteratorGetPointer(&first);
		StoreNarrowChars(self, begin, (uint)(CharVectorIteratorGetPointer(&last) - begin));
	}

	/// <summary>
	/// Narrow string: replaces erase chars at pos with count copies of ch (ResizeNarrowString passes erase 0 and
	/// pos at the end, which appends). A longer text first moves to a new heap block.
	/// </summary>
	internal static unsafe void AppendFillNarrowChars(eka.types.NarrowString* self, sbyte ch, uint count, uint erase, uint pos)
	{
		uint length = (uint)(*(int*)((byte*)self + 4));
		uint newLength = length - erase + count;
		sbyte* data = (sbyte*)(*(int*)self);
		if (newLength > (uint)(*(int*)((byte*)self + 8)))
		{
			sbyte* block = (sbyte*)AllocateBytes((eka.abi_v1_allocator*)((byte*)self + 12), newLength + 1);
			memmove(block, data, length);
			MoveToDeleter((eka.types.InlineStorage*)self, null);
			*(int*)self = (int)block;
			*(int*)((byte*)self + 8) = (int)newLength;
			data = block;
		}
		memmove(data + pos + count, data + pos + erase, length - pos - erase);
		for (uint i = 0; i < count; i++)
		{
			data[pos + i] = ch;
		}
		data[newLength] = 0;
		*(int*)((byte*)self + 4) = (int)newLength;
	}

	internal static unsafe void ConstructVariantNarrowString(bool* storage, eka.types.NarrowString* t)
	{
		CopyNarrowString((eka.types.NarrowString*)storage, t);
	}

	internal static unsafe void ConstructVariantWideString(double* storage, eka.types.WideString* t)
	{
		ConstructWideString((eka.types.WideString*)storage, t);
	}

	/// <summary>Writes n narrow chars to the trace stream, after prefix_len chars of the prefix.</summary>
	internal static unsafe void WriteNarrowCharsToTrace(eka.detail.TraceStream* os, int prefix, uint prefix_len, sbyte* str, uint n)
	{
		OutputTraceHelperNarrowChars(os, prefix, prefix_len, (int)str, n);
	}

	/// <summary>
	/// Manages the C++ exception in flight on this thread (the record __current_exception keeps),
	/// as eka's trace exception processor does: the thrown object is the module's eka exception and
	/// its result is returned. With no exception in flight the rethrow has nothing to throw, which
	/// ends the process (std::terminate). The tracer's interface is not modelled in this module, so
	/// no trace is written.
	/// </summary>
	internal static unsafe int GetCurrentExceptionResult(eka.ITracer* tracer, eka.ITracer.TraceLevel traceLevel, sbyte* traceHeader)
	{
		EHExceptionRecord* record = *(EHExceptionRecord**)__current_exception();
		if (record == null)
		{
			terminate();
		}
		return GetExceptionResult((eka.Exception*)record->pExceptionObject);
	}

	/// <summary>
	/// Inserts n chars into a std::ostream as operator&lt;&lt; does for a std::string. The virtual base
	/// basic_ios lies at the offset the vbtable at 0 gives: state 8, flags 16, width 32, stream buffer
	/// 56, fill 64. A stream that is not good fails at once (the sentry); otherwise the text, padded
	/// to the width before it (after it with the left flag 0x40), goes into the buffer's put area
	/// (next pointer through 32, room through 48) and the width is reset. Too little room sets badbit (4).
	/// </summary>
	internal static unsafe std.NarrowOutputStream* WriteCharsToOstream(std.NarrowOutputStream* _Ostr, sbyte* str, uint n)
	{
		byte* ios = (byte*)_Ostr + *(int*)(*(int*)_Ostr + 4);
		int* sentry = stackalloc int[2];
		sentry[0] = (int)_Ostr;
		sentry[1] = *(int*)(ios + 8) == 0 ? 1 : 0;
		long width = *(long*)(ios + 32);
		uint pad = width > n ? (uint)(width - n) : 0u;
		int state = 4;
		if (IsSentryOk((std.NarrowOutputStream.sentry*)sentry))
		{
			byte* buffer = *(byte**)(ios + 56);
			sbyte** next = *(sbyte***)(buffer + 32);
			int* room = *(int**)(buffer + 48);
			if (*next != null && (uint)*room >= n + pad)
			{
				bool left = (*(int*)(ios + 16) & 0x40) != 0;
				for (uint i = 0; i < n + pad; i++)
				{
					bool isPad = left ? i >= n : i < pad;
					*(*next)++ = isPad ? *(sbyte*)(ios + 64) : str[left ? i : i - pad];
				}
				*room -= (int)(n + pad);
				state = 0;
			}
			*(long*)(ios + 32) = 0;
		}
		*(int*)(ios + 8) |= state;
		return _Ostr;
	}
}
