/*
 * Helpers that read and write native structures through raw pointers at fixed byte offsets: format
 * option blocks, stream wrappers, string buffers with a small inline area, allocator-backed
 * storage blocks, single-pointer interface holders and exception destructors. Pointer fields are
 * stored and read as 32-bit integers, so every offset assumes that layout. String buffers keep the
 * data pointer at 0, length at 4, capacity at 8, an allocator at 12 and inline characters at 16.
 * MoveToDeleter, HasHeapStorage and SwapBuffers all decide between inline and heap storage by
 * comparing the data pointer with the inline address. Holder helpers pass ownership by copying the
 * stored pointer and zeroing the source.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using msclr;
internal partial class Module1 {
/// <summary>
/// The body is empty, so a call only forces its argument expression to be evaluated; the value
/// itself is dropped.
/// </summary>
internal static void ConsumeResult([MarshalAs(UnmanagedType.U1)] bool expressionResult)
{
}
/// <summary>
/// Assignment copies no bytes from other: the target keeps its current contents and is returned so
/// calls can be chained.
/// </summary>
[SpecialName]
internal static unsafe std.ErrorState* CopyAssignErrorState(std.ErrorState* self, std.ErrorState* other)
{
return self;
}
/// <summary>
/// Writes the default option block: width 0, precision 10, field width limit -1, notation 1, flags
/// 32 and a zero bool-alpha byte. The offsets are the ones the getters and setters below read, and
/// the stream initializers further down write the same six defaults starting at offset 4 of their
/// own structs.
/// </summary>
internal static unsafe eka.stream.format_options_t* ResetFormatOptions(eka.stream.format_options_t* options)
{
*(int*)(options) = 0;
*(int*)(nint.Add((nint)options, 4)) = 10;
*(int*)(nint.Add((nint)options, 8)) = -1;
*(int*)(nint.Add((nint)options, 12)) = 1;
*(int*)(nint.Add((nint)options, 16)) = 32;
*(sbyte*)(nint.Add((nint)options, 20)) = 0;
return options;
}
/// <summary>
/// Only the width field at offset 0 changes; the other options keep their values.
/// </summary>
internal static unsafe void SetWidth(eka.stream.format_options_t* options, int w)
{
*(int*)(options) = w;
}
internal static unsafe int GetWidth(eka.stream.format_options_t* options)
{
return *(int*)(options);
}
internal static unsafe void SetPrecision(eka.stream.format_options_t* options, int r)
{
*(int*)(nint.Add((nint)options, 4)) = r;
}
internal static unsafe int GetPrecision(eka.stream.format_options_t* options)
{
return *(int*)(nint.Add((nint)options, 4));
}
/// <summary>
/// No setter for this field appears here, so it stays at the -1 that ResetFormatOptions writes
/// unless other code changes it.
/// </summary>
internal static unsafe int GetFieldWidthLimit(eka.stream.format_options_t* options)
{
return *(int*)(nint.Add((nint)options, 8));
}
/// <summary>
/// The unsigned value is stored as int bits and GetFlags casts it back, so values above
/// int.MaxValue round-trip unchanged.
/// </summary>
internal static unsafe void SetFlags(eka.stream.format_options_t* options, uint f)
{
*(int*)(nint.Add((nint)options, 16)) = (int)f;
}
internal static unsafe uint GetFlags(eka.stream.format_options_t* options)
{
return (uint)(*(int*)(nint.Add((nint)options, 16)));
}
internal static unsafe int GetNotation(eka.stream.format_options_t* options)
{
return *(int*)(nint.Add((nint)options, 12));
}
/// <summary>
/// Any nonzero byte at offset 20 counts as true, not just 1.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsBoolAlpha(eka.stream.format_options_t* options)
{
return *(byte*)(nint.Add((nint)options, 20)) != 0;
}
/// <summary>
/// Overwrites the single int field and returns the same pointer, so the result can be passed
/// straight on to a stream write call.
/// </summary>
internal static unsafe eka.stream.width* SetStreamWidth(eka.stream.width* self, int n)
{
*(int*)(self) = n;
return self;
}
internal static unsafe eka.stream.StreamFill* SetFillChar(eka.stream.StreamFill* self, uint ch)
{
*(int*)(self) = (int)(uint)((ch));
return self;
}
internal static unsafe eka.format_iid* SetFormatId(eka.format_iid* self, uint id)
{
*(int*)(self) = (int)(uint)((id));
return self;
}
/// <summary>
/// Returns the address of the string stored 24 bytes into the exception object; nothing is copied,
/// so the pointer is only valid while the exception lives.
/// </summary>
internal static unsafe eka.types.BasicString* GetExceptionPayload(eka.Exception* self)
{
return (eka.types.BasicString*)(nint.Add((nint)self, 24));
}
/// <summary>
/// Like every Destroy*Exception wrapper in this class, this casts the pointer to the base exception
/// type and hands it to DestroyException, so the base part must sit at the same address as the
/// derived object.
/// </summary>
internal static unsafe void DestroyRuntimeError(eka.RuntimeError* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyRuntimeErrorImpl(eka.RuntimeErrorImpl* self)
{
DestroyException((eka.Exception*)self);
}
/// <summary>
/// The result code is read from byte offset 60 of the exception object.
/// </summary>
internal static unsafe int GetResultCode(eka.ResultCodeException* self)
{
return *(int*)(nint.Add((nint)self, 60));
}
internal static unsafe void DestroyResultCodeException(eka.ResultCodeException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyResultCodeExceptionImpl(eka.ResultCodeExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroySystemException(eka.SystemException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroySystemExceptionImpl(eka.SystemExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyInvalidResultException(eka.InvalidResultException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyInvalidResultExceptionImpl(eka.InvalidResultExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyInvalidArgumentException(eka.InvalidArgumentException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyInvalidArgumentExceptionImpl(eka.InvalidArgumentExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyBadQueryInterfaceException(eka.BadQueryInterfaceException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyBadQueryInterfaceExceptionImpl(eka.BadQueryInterfaceExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyGetInterfaceException(eka.GetInterfaceException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyGetInterfaceExceptionImpl(eka.GetInterfaceExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyCreateInstanceException(eka.CreateInstanceException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyCreateInstanceExceptionImpl(eka.CreateInstanceExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
/// <summary>
/// Copy-assignment ignores other and sets the count to 1, so the copied counter starts fresh with a
/// single reference.
/// </summary>
[SpecialName]
internal static unsafe eka.detail.RefCounter* CopyRefCounter(eka.detail.RefCounter* self, eka.detail.RefCounter* other)
{
*(int*)(self) = 1;
return self;
}
/// <summary>
/// Copies the single 4-byte field the allocator base consists of.
/// </summary>
[SpecialName]
internal static unsafe eka.detail.polymorphic_allocator_base* CopyAllocatorBase(eka.detail.polymorphic_allocator_base* self, eka.detail.polymorphic_allocator_base* other)
{
*(int*)(self) = *(int*)(other);
return self;
}
internal static unsafe void DestroyCheckFailedException(eka.CheckFailedException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyCheckFailedExceptionImpl(eka.CheckFailedExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyCheckResultFailedException(eka.CheckResultFailedException* self)
{
DestroyException((eka.Exception*)self);
}
internal static unsafe void DestroyCheckResultFailedExceptionImpl(eka.CheckResultFailedExceptionImpl* self)
{
DestroyException((eka.Exception*)self);
}
[SpecialName]
internal static unsafe eka.error_code_t* CopyErrorCode(eka.error_code_t* self, eka.error_code_t* other)
{
*(int*)(self) = *(int*)(other);
return self;
}
[SpecialName]
internal static unsafe eka.success_code_t* CopySuccessCode(eka.success_code_t* self, eka.success_code_t* other)
{
*(int*)(self) = *(int*)(other);
return self;
}
[SpecialName]
internal static unsafe eka.CodeValue* CopyCodeValue(eka.CodeValue* self, eka.CodeValue* other)
{
*(int*)(self) = *(int*)(other);
return self;
}
/// <summary>
/// The two leading ints are copied directly; the allocator reference at offset 8 goes through
/// CopyAllocatorRef rather than a raw copy.
/// </summary>
[SpecialName]
internal static unsafe eka.AllocatorBinding* CopyAllocatorBinding(eka.AllocatorBinding* self, eka.AllocatorBinding* other)
{
*(int*)(self) = *(int*)(other);
*(int*)(nint.Add((nint)self, 4)) = *(int*)(nint.Add((nint)other, 4));
CopyAllocatorRef((eka.AllocatorRef*)(nint.Add((nint)self, 8)), (eka.AllocatorRef*)(nint.Add((nint)other, 8)));
return self;
}
/// <summary>
/// Hands the section to the Win32 DeleteCriticalSection call, which requires an initialized section
/// that no thread still owns.
/// </summary>
internal static unsafe void DeleteWindowsCriticalSection(eka.windows.CriticalSection* section)
{
DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
}
/// <summary>
/// Only negative codes fail; zero and positive codes return silently. The code is reinterpreted as
/// unsigned for the exception, so -1 is reported as 4294967295, and the null-terminated narrow
/// message becomes a managed string.
/// </summary>
internal static unsafe void check_succeeded_eka(int ekaErrorCode, sbyte* message)
{
if ((byte)((ekaErrorCode < 0 ? 1 : 0)) != 0)
{
throw new global::Enterprise.Eka.Interfaces.EkaException(new string(message), (uint)(ekaErrorCode));
}
}
/// <summary>
/// Same check as the overload above; the message text is fetched from the compact string with
/// GetCompactData before conversion.
/// </summary>
internal static unsafe void check_succeeded_eka(int ekaErrorCode, std.StringCompact* message)
{
if ((byte)((ekaErrorCode < 0 ? 1 : 0)) != 0)
{
throw new global::Enterprise.Eka.Interfaces.EkaException(new string(GetCompactData(message)), (uint)(ekaErrorCode));
}
}
/// <summary>
/// This and the five getters below ignore the object and always return 0.
/// </summary>
internal static unsafe uint GetZeroCountA(eka.ZeroCounterA* self)
{
return 0;
}
internal static unsafe uint GetZeroCountB(eka.ZeroCounterA* self)
{
return 0;
}
internal static unsafe uint GetZeroCountC(eka.ZeroCounterB* self)
{
return 0;
}
internal static unsafe uint GetZeroCountD(eka.ZeroCounterB* self)
{
return 0;
}
internal static unsafe uint GetZeroCountE(eka.ZeroCounterC* self)
{
return 0;
}
internal static unsafe uint GetZeroCountF(eka.ZeroCounterC* self)
{
return 0;
}
/// <summary>
/// Reads the stored handler pointer without changing ownership; ReleaseDataStorage is the variant
/// that also clears it.
/// </summary>
internal static unsafe app_core.service_manager.IDataStorageHandler* GetStorageHandle(eka.DataStorageRef* self)
{
return (app_core.service_manager.IDataStorageHandler*)(*(int*)(self));
}
/// <summary>
/// Every default memory resource reports itself equal to whatever resource it is compared with.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsEqualTo(eka.DefaultMemoryResource* self, eka.polymorphic_memory_resource* other)
{
return true;
}
/// <summary>
/// Deallocate and Allocate pass size and alignment unchanged to the aligned free and allocate
/// helpers.
/// </summary>
internal static unsafe void Deallocate(eka.DefaultMemoryResource* self, void* ptr, uint bytes, uint alignment)
{
FreeAligned((void*)(ptr), (uint)(bytes), (uint)(alignment));
}
internal static unsafe void* Allocate(eka.DefaultMemoryResource* self, uint bytes, uint alignment)
{
return AllocateAligned((uint)(bytes), (uint)(alignment));
}
/// <summary>
/// Counts UTF-16 units before the first zero unit, advancing the cursor 2 bytes at a time. A null
/// pointer yields 0, and so does a string whose first unit is zero; for "ab" followed by a zero
/// unit the loop runs twice and returns 2.
/// </summary>
internal static unsafe uint GetWideStringLength(char* p)
{
if (p == null)
{
return 0;
}
char* cursor;
uint length;
cursor = p;
length = 0;
if (*(ushort*)(p) != 0)
{
do
{
length = length + 1;
cursor = (char*)(((nint)((char*)(cursor)) + sizeof(short)));
}
while (*(ushort*)(cursor) != 0);
}
return length;
}
/// <summary>
/// Narrow counterpart of GetWideStringLength: instead of moving a cursor it indexes p by the
/// running length, stopping at the first zero byte. Null yields 0.
/// </summary>
internal static unsafe uint GetStringLength(sbyte* p)
{
if (p == null)
{
return 0;
}
uint length = 0;
if (*(sbyte*)(p) != 0)
{
do
{
length = length + 1;
}
while (*(sbyte*)(nint.Add((nint)p, unchecked((int)(length)))) != 0);
}
return length;
}
/// <summary>
/// The source must be zero-terminated because its length is measured first; a null source gives
/// length 0 to AssignChars.
/// </summary>
internal static unsafe eka.types.BasicString* AssignText(eka.types.BasicString* self, char* s)
{
AssignChars((eka.types.BasicString*)(self), (char*)(s), (uint)(GetWideStringLength(s)));
return self;
}
/// <summary>
/// Copies from another buffer using its data pointer at offset 0 and length at offset 4, so the
/// source needs no terminator and may contain embedded zeros.
/// </summary>
internal static unsafe eka.types.BasicString* AssignText(eka.types.BasicString* self, eka.types.BasicString* str)
{
AssignChars((eka.types.BasicString*)(self), (char*)(*(int*)(str)), (uint)(*(int*)(nint.Add((nint)str, 4))));
return self;
}
/// <summary>
/// Empty means the length field at offset 4 is zero, regardless of capacity or stored characters.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsEmpty(eka.types.BasicString* self)
{
return (byte)(((*(int*)(nint.Add((nint)self, 4))) == 0 ? 1 : 0)) != 0;
}
/// <summary>
/// A buffer is handed to the inline-storage assignment directly, so the buffer must begin with the
/// inline-storage layout.
/// </summary>
internal static unsafe eka.types.BasicString* AssignBuffer(eka.types.BasicString* self, eka.types.BasicString* other)
{
AssignInlineStorage((eka.types.InlineStorage*)(self), (eka.types.InlineStorage*)(other));
return self;
}
internal static unsafe void ResetNativeObjectsCache(eka.NativeObjectsCache* self)
{
}
internal static unsafe void ResetNativeDataStorageFactory(eka.NativeDataStorageFactory* self)
{
}
internal static unsafe void ResetNativeDataStorageSubscription(eka.NativeDataStorageSubscription* self)
{
}
internal static unsafe app_core.service_manager.IDataStorageHandler* GetStorageHandleRef(eka.DataStorageRef* self)
{
return (app_core.service_manager.IDataStorageHandler*)(*(int*)(self));
}
/// <summary>
/// Size is end minus begin measured in bytes from the raw addresses at offsets 4 and 0; begin 1000
/// and end 1016 give 16.
/// </summary>
internal static unsafe uint GetSpanSize(eka.types.SpanRange* self)
{
return (uint)(((*(int*)(nint.Add((nint)self, 4))) - (*(int*)(self))));
}
/// <summary>
/// The allocator lives inside the span at offset 12; a null span yields null rather than the
/// address 12.
/// </summary>
internal static unsafe eka.abi_v1_allocator* GetSpanAllocator(eka.types.SpanRange* self)
{
return (eka.abi_v1_allocator*)(((self != null) ? (eka.abi_v1_allocator*)(nint.Add((nint)self, 12)) : null));
}
internal static unsafe void ResetSpan(eka.types.SpanRange* self)
{
}
internal static unsafe eka.types.SpanStorage* AsSpanStorage(eka.types.SpanRange* self)
{
return (eka.types.SpanStorage*)(self);
}
internal static unsafe eka.types.SpanStorage* AsSpanStorageView(eka.types.SpanRange* self)
{
return (eka.types.SpanStorage*)(self);
}
internal static unsafe eka.IServiceLocator* GetServiceLocator(eka.ServiceLocatorRef* self)
{
return (eka.IServiceLocator*)(*(int*)(self));
}
internal static unsafe void SetChar(char* c, char d)
{
*(char*)(c) = (char)((ushort)(d));
}
/// <summary>
/// Does anything only when the capacity at offset 8 is nonzero and the data pointer is not the
/// inline area at offset 16, i.e. the characters live on the heap. The heap block is either handed
/// to the deleter or freed on the spot, in both cases sized capacity + 1, the same count
/// AllocateChars requests; capacity 15 gives 16. The fields of self are not cleared here.
/// </summary>
internal static unsafe void MoveToDeleter(eka.types.InlineStorage* self, eka.types.StorageBlock* deleter)
{
uint capacity = (uint)(*(int*)(nint.Add((nint)self, 8)));
uint allocator;
uint data;
if (capacity > 0 && !((*(int*)(self)) == nint.Add((nint)self, 16)))
{
// The deleter takes ownership, so whatever block it already holds is freed first, but only when
// both its data pointer and its allocator are nonzero.
if (deleter != null)
{
char* buffer;
eka.types.InlineStorage* allocatorSlot;
uint blockCapacity;
// The deleter records the address of the allocator embedded in self, not a copy of it, so self
// must stay alive for as long as the deleter may free through it.
allocatorSlot = (eka.types.InlineStorage*)(nint.Add((nint)self, 12));
blockCapacity = (uint)(capacity);
buffer = (char*)(*(int*)(self));
data = (uint)((*(int*)(deleter)));
if (data != 0)
{
allocator = (uint)((*(int*)(nint.Add((nint)deleter, 4))));
if (allocator != 0)
{
FreeBytes((eka.abi_v1_allocator*)(allocator), (void*)(data), (uint)((*(int*)(nint.Add((nint)deleter, 8)))));
}
}
*(int*)(deleter) = (int)buffer;
*(int*)(nint.Add((nint)deleter, 4)) = (int)allocatorSlot;
*(int*)(nint.Add((nint)deleter, 8)) = unchecked((int)(blockCapacity + 1));
}
else
{
FreeBytes((eka.abi_v1_allocator*)(nint.Add((nint)self, 12)), (void*)(*(int*)(self)), (uint)(capacity + 1));
}
}
}
internal static unsafe eka.abi_v1_allocator* GetBufferAllocator(eka.types.BasicString* self)
{
return (eka.abi_v1_allocator*)(((self != null) ? (eka.abi_v1_allocator*)(nint.Add((nint)self, 12)) : null));
}
internal static unsafe char* GetBufferData(eka.types.BasicString* self)
{
return (char*)(*(int*)(self));
}
/// <summary>
/// Reports a fixed maximum of int.MaxValue characters, independent of the buffer's state.
/// </summary>
internal static unsafe uint GetMaxSize(eka.types.BasicString* self)
{
return 2147483647;
}
internal static unsafe uint GetBufferLength(eka.types.BasicString* self)
{
return (uint)((*(int*)(nint.Add((nint)self, 4))));
}
/// <summary>
/// The body is empty; length, capacity and data pointer are left as they are.
/// </summary>
internal static unsafe void ClearBuffer(eka.types.BasicString* self)
{
}
internal static unsafe eka.types.StringView* AsStringView(eka.types.BasicString* self)
{
return (eka.types.StringView*)(self);
}
internal static unsafe eka.types.StringView* AsStringViewRef(eka.types.BasicString* self)
{
return (eka.types.StringView*)(self);
}
internal static unsafe void DeleteGenericCriticalSection(eka.CriticalSection* section)
{
DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
}
/// <summary>
/// The same pointer is passed both as tree head and as tree allocator, so the container must begin
/// with both parts at its start.
/// </summary>
internal static unsafe void DestroyMapContainer(std.MapContainer* self)
{
DestroyTree((std.TreeHead*)self, (std.TreeAllocator*)self);
}
/// <summary>
/// Frees the block currently held, if both data and allocator are nonzero, before taking over the
/// new data, allocator and size. A held block with a zero allocator is dropped without being freed.
/// </summary>
internal static unsafe void AssignStorage(eka.types.StorageBlock* self, char* data, eka.abi_v1_allocator* alloc, uint size)
{
uint allocator;
uint storedData;
storedData = (uint)((*(int*)(self)));
if (storedData != 0)
{
allocator = (uint)((*(int*)(nint.Add((nint)self, 4))));
if (allocator != 0)
{
FreeBytes((eka.abi_v1_allocator*)(allocator), (void*)(storedData), (uint)((*(int*)(nint.Add((nint)self, 8)))));
}
}
*(int*)(self) = (int)data;
*(int*)(nint.Add((nint)self, 4)) = (int)alloc;
*(int*)(nint.Add((nint)self, 8)) = unchecked((int)(size));
}
/// <summary>
/// Frees the held block under the same both-nonzero rule but leaves all three fields unchanged, so
/// the block needs InitStorage or AssignStorage before it can be released again.
/// </summary>
internal static unsafe void ReleaseStorage(eka.types.StorageBlock* self)
{
uint allocator;
uint storedData;
storedData = (uint)((*(int*)(self)));
if (storedData != 0)
{
allocator = (uint)((*(int*)(nint.Add((nint)self, 4))));
if (allocator != 0)
{
FreeBytes((eka.abi_v1_allocator*)(allocator), (void*)(storedData), (uint)((*(int*)(nint.Add((nint)self, 8)))));
}
}
}
/// <summary>
/// With all fields zero, a later ReleaseStorage or AssignStorage on this block frees nothing.
/// </summary>
internal static unsafe eka.types.StorageBlock* InitStorage(eka.types.StorageBlock* self)
{
*(int*)(self) = 0;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 8)) = 0;
return self;
}
internal static unsafe void ResetCountedRange(eka.types.CountedRange* self)
{
*(int*)(self) = 0;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 8)) = 0;
}
internal static unsafe uint GetCountedRangeMaxValue(eka.types.CountedRange* self)
{
return uint.MaxValue;
}
/// <summary>
/// Only the allocator slot at offset 12 is set; the other fields of the range are left untouched.
/// </summary>
internal static unsafe eka.types.AllocatedRange* InitAllocatedRangeWithAllocator(eka.types.AllocatedRange* self, eka.abi_v1_allocator* allocator)
{
eka.abi_v1_allocator* target;
target = (eka.abi_v1_allocator*)(nint.Add((nint)self, 12));
CopyAllocatorRef((eka.AllocatorRef*)(target), (eka.AllocatorRef*)(allocator));
return self;
}
/// <summary>
/// Begin and current position both point at storage and the end at storage + n bytes, giving an
/// empty span of capacity n; n = 64 puts the end 64 bytes after begin.
/// </summary>
internal static unsafe void SetSpanStorage(eka.types.SpanStorage* self, byte* storage, uint n)
{
*(int*)(self) = (int)storage;
*(int*)(nint.Add((nint)self, 4)) = (int)storage;
*(int*)(nint.Add((nint)self, 8)) = ((int)(nint.Add((nint)storage, (int)n)));
}
/// <summary>
/// The stored int is turned back into a GCHandle and freed, then zeroed. Converting a zero value
/// throws, so the root must hold a live handle when this runs, and must not be freed twice.
/// </summary>
[SecurityCritical, DebuggerStepThrough]
internal static unsafe void FreeGCHandle(msclr.GcRoot* self)
{
IntPtr handleValue = new IntPtr((*(int*)(self)));
GCHandle handle = (GCHandle)(handleValue);
handle.Free();
*(int*)(self) = 0;
}
[DebuggerStepThrough, SecurityCritical]
internal static unsafe void FreeAutoGcRootHandle(msclr.AutoGcRoot* self)
{
IntPtr handleValue = new IntPtr((*(int*)(self)));
GCHandle handle = (GCHandle)(handleValue);
handle.Free();
*(int*)(self) = 0;
}
internal static unsafe void DestroySetContainer(std.SetContainer* self)
{
DestroyTree((std.TreeHead*)self, (std.TreeAllocator*)self);
}
internal static unsafe int GetZeroInt(eka.NullLock* self)
{
return 0;
}
/// <summary>
/// memmove is used, so source and destination may overlap; n characters become n * 2 bytes.
/// </summary>
internal static unsafe char* CopyChars(char* s, char* p, uint n)
{
memmove((void*)(s), (void*)(p), (uint)((n * sizeof(char))));
return s;
}
/// <summary>
/// An empty buffer points at its own inline area at offset 16 with length 0 and capacity 7. Because
/// the data pointer equals the inline address, HasHeapStorage and MoveToDeleter treat it as owning
/// no heap memory.
/// </summary>
internal static unsafe void InitInlineStorage(eka.types.InlineStorage* self)
{
*(int*)(self) = ((int)(nint.Add((nint)self, 16)));
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 8)) = 7;
}
internal static void Noop()
{
}
/// <summary>
/// Uses the same test as MoveToDeleter: nonzero capacity and a data pointer other than the inline
/// area.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool HasHeapStorage(eka.types.InlineStorage* self)
{
return (byte)((((((uint)(*(int*)(nint.Add((nint)self, 8))) > 0)) && !((*(int*)(self)) == nint.Add((nint)self, 16))) ? 1 : 0)) != 0;
}
internal static unsafe eka.types.AllocatedBuffer* InitAllocatedBufferWithAllocator(eka.types.AllocatedBuffer* self, eka.abi_v1_allocator* allocator)
{
eka.abi_v1_allocator* target;
target = (eka.abi_v1_allocator*)(nint.Add((nint)self, 12));
CopyAllocatorRef((eka.AllocatorRef*)(target), (eka.AllocatorRef*)(allocator));
return self;
}
/// <summary>
/// Stores the pointer, zero at offset 4 and n at offset 8; GetStringViewCapacity reads that n back.
/// </summary>
internal static unsafe void SetFirstChars(eka.types.StringView* self, char* first, uint n)
{
*(int*)(self) = (int)first;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 8)) = unchecked((int)(n));
}
internal static unsafe uint GetStringViewCapacity(eka.types.StringView* self)
{
return (uint)((*(int*)(nint.Add((nint)self, 8))));
}
/// <summary>
/// Growing appends zero characters through AppendFillChars; shrinking only rewrites the length
/// field and leaves capacity and characters alone. Length 5 resized to 8 appends 3 zeros; 8 resized
/// to 3 sets the length to 3.
/// </summary>
internal static unsafe void ResizeBuffer(eka.types.BasicString* self, uint new_size)
{
uint length;
length = (uint)((*(int*)(nint.Add((nint)self, 4))));
if (new_size > length)
{
AppendFillChars((eka.types.BasicString*)(self), (char)(0), (uint)(new_size - length), (uint)(0), (uint)(length));
}
else
{
*(int*)(nint.Add((nint)self, 4)) = ((int)(new_size));
}
}
[SpecialName]
internal static unsafe eka.abi_v1_allocator* CopyAllocator(eka.abi_v1_allocator* self, eka.abi_v1_allocator* other)
{
CopyAllocatorRef((eka.AllocatorRef*)(self), (eka.AllocatorRef*)(other));
return self;
}
internal static unsafe void ReleaseStorageCopy(eka.types.StorageBlock* self)
{
uint allocator;
uint storedData;
storedData = (uint)((*(int*)(self)));
if (storedData != 0)
{
allocator = (uint)((*(int*)(nint.Add((nint)self, 4))));
if (allocator != 0)
{
FreeBytes((eka.abi_v1_allocator*)(allocator), (void*)(storedData), (uint)((*(int*)(nint.Add((nint)self, 8)))));
}
}
}
/// <summary>
/// Begin is storage, current is storage + size and end is storage + capacity, all in bytes; size 4
/// and capacity 16 give a span holding 4 bytes with 12 more free.
/// </summary>
internal static unsafe void SetSpanRange(eka.types.SpanStorage* self, byte* storage, uint size, uint capacity)
{
*(int*)(self) = (int)storage;
*(int*)(nint.Add((nint)self, 4)) = ((int)(nint.Add((nint)storage, (int)size)));
*(int*)(nint.Add((nint)self, 8)) = ((int)(nint.Add((nint)storage, (int)capacity)));
}
internal static unsafe std.TreeHead* AsTreeHead(std.SetContainer* self)
{
return (std.TreeHead*)(self);
}
internal static unsafe std.TreeAllocator* AsTreeAllocator(std.SetContainer* self)
{
return (std.TreeAllocator*)(self);
}
internal static unsafe void NoopNullLock(eka.NullLock* self)
{
}
/// <summary>
/// Returns the inline area's address whether or not the buffer is currently using it.
/// </summary>
internal static unsafe char* GetInlineData(eka.types.InlineStorage* self)
{
return (char*)(nint.Add((nint)self, 16));
}
/// <summary>
/// Requests one character more than capacity, leaving room for a terminator; MoveToDeleter frees
/// with the same capacity + 1. A null buffer passes a null allocator.
/// </summary>
internal static unsafe char* AllocateChars(eka.types.BasicString* self, uint capacity)
{
return AllocateChars((eka.abi_v1_allocator*)(((self != null) ? (eka.abi_v1_allocator*)(nint.Add((nint)self, 12)) : null)), (uint)(capacity + 1));
}
internal static unsafe void* AsVoidPointer(eka.types.RawBlock* self)
{
return (void*)(self);
}
internal static unsafe std.TreeAllocator* AsTreeAllocatorFromBase(std.TreeAllocatorBase* self)
{
return (std.TreeAllocator*)(self);
}
internal static unsafe eka.abi_v1_allocator* GetBufferAllocatorRef(eka.types.BasicString* self)
{
return (eka.abi_v1_allocator*)(((self != null) ? (eka.abi_v1_allocator*)(nint.Add((nint)self, 12)) : null));
}
internal static unsafe void* AsVoidPointerView(eka.types.RawBlock* self)
{
return (void*)(self);
}
/// <summary>
/// The string pointer goes at offset 0 and the default option block from ResetFormatOptions is
/// written at offset 4.
/// </summary>
internal static unsafe eka.stream.StreamString* InitStreamFromString(eka.stream.StreamString* self, sbyte* str)
{
*(int*)(self) = (int)str;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 4 + 4)) = 10;
*(int*)(nint.Add((nint)self, 4 + 8)) = -1;
*(int*)(nint.Add((nint)self, 4 + 12)) = 1;
*(int*)(nint.Add((nint)self, 4 + 16)) = 32;
*(sbyte*)(nint.Add((nint)self, 4 + 20)) = 0;
return self;
}
/// <summary>
/// Passes the option block at offset 4 and the string pointer at offset 0 to FormatCString and
/// returns output so calls can be chained.
/// </summary>
internal static unsafe eka.types.BasicString* FormatToOutput(eka.types.BasicString* output, eka.stream.StreamString* fmt)
{
FormatCString((eka.types.BasicString*)(output), (eka.stream.format_options_t*)(nint.Add((nint)fmt, 4)), (sbyte*)(*(int*)(fmt)));
return output;
}
internal static unsafe eka.stream.FormatStream* WriteFormatId(eka.stream.detail.StreamTarget* os, eka.format_iid* value)
{
return WriteFormatIdToStream((eka.stream.FormatStream*)(os), (eka.format_iid*)(value));
}
[return: MarshalAs(UnmanagedType.U1)]
internal static bool Identity([MarshalAs(UnmanagedType.U1)] bool value)
{
return value;
}
/// <summary>
/// Swaps through int reinterpretation, which preserves every bit of both values.
/// </summary>
internal static unsafe void SwapUints(uint* _Left, uint* _Right)
{
uint temp;
temp = (uint)(*(int*)(_Left));
*(int*)(_Left) = ((int)(*(int*)(_Right)));
*(int*)(_Right) = unchecked((int)(temp));
}
/// <summary>
/// Swaps allocators, capacities and lengths first, then the data pointers, then the characters of
/// any buffer that uses its inline area. The counts captured at the start are the lengths before
/// the swap.
/// </summary>
internal static unsafe void SwapBuffers(eka.types.BasicString* self, eka.types.BasicString* other)
{
eka.types.BasicString* otherAllocator;
char* otherChars;
char* selfChars = (char*)(*(int*)(self));
uint selfCount = (uint)((*(int*)(nint.Add((nint)self, 4))));
uint otherCount;
char* otherInline;
char* selfInline;
selfInline = (char*)(nint.Add((nint)self, 16));
otherChars = (char*)(*(int*)(other));
otherCount = (uint)((*(int*)(nint.Add((nint)other, 4))));
otherInline = (char*)(nint.Add((nint)other, 16));
otherAllocator = (eka.types.BasicString*)(nint.Add((nint)other, 12));
SwapAllocators((eka.abi_v1_allocator*)(nint.Add((nint)self, 12)), (eka.abi_v1_allocator*)(otherAllocator));
{
uint sizeTemp;
uint capacityTemp;
uint* selfSize;
uint* otherSize;
capacityTemp = (uint)((*(int*)(nint.Add((nint)self, 8))));
*(int*)(nint.Add((nint)self, 8)) = ((int)((*(int*)(nint.Add((nint)other, 8)))));
*(int*)(nint.Add((nint)other, 8)) = unchecked((int)(capacityTemp));
otherSize = (uint*)(nint.Add((nint)other, 4));
selfSize = (uint*)(nint.Add((nint)self, 4));
sizeTemp = (uint)((*(int*)(selfSize)));
*(int*)(selfSize) = ((int)((*(int*)(otherSize))));
*(int*)(otherSize) = unchecked((int)(sizeTemp));
}
// An inline buffer's characters cannot move by pointer, so its partner must point at the partner's
// own inline area. A heap pointer moves across instead, and its count becomes 0 so the copy loops
// below skip it.
if ((nint)(selfChars) == (nint)(selfInline))
{
*(int*)(other) = (int)otherInline;
}
else
{
*(int*)(other) = (int)selfChars;
selfChars = selfInline;
selfCount = 0;
}
if ((nint)(otherChars) == (nint)(otherInline))
{
*(int*)(self) = (int)selfInline;
}
else
{
*(int*)(self) = (int)otherChars;
otherChars = otherInline;
otherCount = 0;
}
// Exchanges characters while both sides still have some left; the remainder of the longer side is
// copied below. For self "ab" and other "xyz", both inline, two pairs swap here, then 'z' moves
// into self, other is terminated after "ab" and self after "xyz".
while (selfCount > 0 && otherCount > 0)
{
char swapped;
swapped = (char)((ushort)((*(ushort*)(selfChars))));
*(ushort*)(selfChars) = *(ushort*)(otherChars);
*otherChars = swapped;
selfChars = (char*)(nint.Add((nint)selfChars, sizeof(short)));
otherChars = (char*)(nint.Add((nint)otherChars, sizeof(short)));
selfCount = selfCount - 1;
otherCount = otherCount - 1;
}
// The first leftover position gets a zero on the side it is copied from, which terminates the
// shorter string there; the copy then finishes and terminates the receiving side.
if (selfCount > 0)
{
*(ushort*)(otherChars) = *(ushort*)(selfChars);
otherChars = (char*)(nint.Add((nint)otherChars, sizeof(short)));
*(short*)(selfChars) = 0;
selfChars = (char*)(nint.Add((nint)selfChars, sizeof(short)));
selfCount = selfCount - 1;
while (selfCount > 0)
{
*(ushort*)(otherChars) = *(ushort*)(selfChars);
selfChars = (char*)(nint.Add((nint)selfChars, sizeof(short)));
otherChars = (char*)(nint.Add((nint)otherChars, sizeof(short)));
selfCount = selfCount - 1;
}
*(short*)(otherChars) = 0;
}
else if (otherCount > 0)
{
*(ushort*)(selfChars) = *(ushort*)(otherChars);
selfChars = (char*)(nint.Add((nint)selfChars, sizeof(short)));
*(short*)(otherChars) = 0;
otherChars = (char*)(nint.Add((nint)otherChars, sizeof(short)));
otherCount = otherCount - 1;
while (otherCount > 0)
{
*(ushort*)(selfChars) = *(ushort*)(otherChars);
selfChars = (char*)(nint.Add((nint)selfChars, sizeof(short)));
otherChars = (char*)(nint.Add((nint)otherChars, sizeof(short)));
otherCount = otherCount - 1;
}
*(short*)(selfChars) = 0;
}
else
{
*(short*)(selfChars) = 0;
*(short*)(otherChars) = 0;
}
}
/// <summary>
/// Takes the pointer from p and zeros p before storing it into self. Any pointer self held before
/// is overwritten, not released.
/// </summary>
internal static unsafe eka.ServiceManagerRef* MoveServiceManager(eka.ServiceManagerRef* self, eka.ServiceManagerRef* p)
{
app_core.service_manager.IServiceManager* manager;
manager = (app_core.service_manager.IServiceManager*)(*(int*)(p));
*(int*)(p) = 0;
*(int*)(self) = (int)manager;
return self;
}
internal static unsafe eka.DataStorageRef* MoveDataStorage(eka.DataStorageRef* self, eka.DataStorageRef* p)
{
app_core.service_manager.IDataStorageHandler* handler;
handler = (app_core.service_manager.IDataStorageHandler*)(*(int*)(p));
*(int*)(p) = 0;
*(int*)(self) = (int)handler;
return self;
}
/// <summary>
/// The count is the byte distance from begin to end; the result points one past the last byte
/// written, so copying 10 bytes returns out + 10.
/// </summary>
internal static unsafe byte* CopyBytes(byte* begin, byte* end, byte* @out)
{
uint count = (uint)((int)(nint.Subtract((nint)end, (int)begin)));
if (count != 0)
{
memmove((void*)(@out), (void*)(begin), (uint)(count));
}
return (byte*)(((int)count) + (nint)@out);
}
/// <summary>
/// Unlike GetWideStringLength, p is read immediately and must not be null; the tag only selects the
/// overload.
/// </summary>
internal static unsafe uint GetWideLength(eka.mpl_v2.WideCharTag tag, char* p)
{
uint length = 0;
if (*(ushort*)(p) != 0)
{
do
{
length = unchecked(length + 1);
p = (char*)(nint.Add((nint)p, sizeof(short)));
} while (*(ushort*)(p) != 0);
}
return length;
}
internal static unsafe uint GetNarrowLength(eka.mpl_v2.NarrowCharTag tag, sbyte* p)
{
uint length = 0;
if (*(sbyte*)(p) != 0)
{
do
{
length = unchecked(length + 1);
p = (sbyte*)(nint.Add((nint)p, sizeof(sbyte)));
} while (*(sbyte*)(p) != 0);
}
return length;
}
internal static unsafe eka.types.InlineStorage* IdentityInlineStorage(eka.types.InlineStorage* _Arg)
{
return _Arg;
}
/// <summary>
/// Returns the pointer to the larger unsigned value; when both values are equal, second wins.
/// </summary>
internal static unsafe uint* MaxPointer(uint* first, uint* second)
{
uint* result;
result = ((uint)((*(int*)(second)))) >= ((uint)((*(int*)(first)))) ? (second) : (first);
return result;
}
/// <summary>
/// Returns refs unchanged and releases nothing; the two functions below do the same.
/// </summary>
internal static unsafe uint ReleaseObjectsCache(global::Enterprise.Eka.Common.EkaObjectsCache* obj, uint refs, void* context)
{
return refs;
}
internal static unsafe uint ReleaseDataStorageFactory(global::Enterprise.Antiphishing.Interop.DataStorageFactory* obj, uint refs, void* context)
{
return refs;
}
internal static unsafe uint ReleaseDataStorageSubscription(global::Enterprise.Antiphishing.Interop.DataStorageSubscription* obj, uint refs, void* context)
{
return refs;
}
/// <summary>
/// The count is the byte distance between the pointers, so both the memmove and the returned
/// position are in bytes; a 3-character range copies 6 bytes and returns out advanced by 3
/// characters.
/// </summary>
internal static unsafe char* CopyWideChars(char* begin, char* end, char* @out)
{
uint count = (uint)((int)(nint.Subtract((nint)end, (int)begin)));
if (count != 0)
{
memmove((void*)(@out), (void*)(begin), (uint)(count));
}
return (char*)(((int)count) + (nint)@out);
}
internal static unsafe std.TreeHead* IdentityTreeHead(std.TreeHead* _Val)
{
return _Val;
}
/// <summary>
/// The sub-object at offset 104 has its stream buffer destroyed first and its locale released
/// afterwards.
/// </summary>
internal static unsafe void DestroyOutputStream(std.OutputStream* self)
{
std.OutputStream* streamPart;
streamPart = (std.OutputStream*)(nint.Add((nint)self, 104));
DestroyStreamBuffer((std.OutputStream*)(streamPart));
LocaleRelease((std.LocaleHolder*)(streamPart));
}
internal static unsafe eka.IServiceRegistry* GetServiceRegistry(eka.RegistryRef* self)
{
return (eka.IServiceRegistry*)(*(int*)(self));
}
/// <summary>
/// Proceeds only when StreamGetLast is non-null and lies above what StreamGetEnd returns. It then
/// accepts when meta is -1, when meta equals the byte just before that position, or when bit 2 of
/// the int at offset 60 is clear. On acceptance it calls StreamSetWidth with -1 and, unless meta is
/// -1, writes meta at the new position. It returns 0 for -1 and meta otherwise; a rejection returns
/// -1.
/// </summary>
internal static unsafe int PutChar(std.BufferHandle* self, int _Meta)
{
sbyte* current = StreamGetLast((std.StreamBuffer*)(self));
if (current != null && (nuint)(nint)(current) > (nuint)(nint)(StreamGetEnd((std.StreamBuffer*)(self))))
{
if ((byte)(((-1 == _Meta) ? 1 : 0)) != 0 || (byte)((((sbyte)_Meta == *(sbyte*)(nint.Add((nint)current, -1))) ? 1 : 0)) != 0 || (*(int*)(nint.Add((nint)self, 60)) & 2) == 0)
{
StreamSetWidth((std.StreamBuffer*)(self), -1);
if ((byte)(((-1 == _Meta) ? 1 : 0)) == 0)
{
*StreamGetLast((std.StreamBuffer*)(self)) = (sbyte)(_Meta);
}
return (_Meta) == -1 ? 0 : _Meta;
}
}
return -1;
}
/// <summary>
/// Returns the stored pointer and clears the holder, so the caller becomes responsible for the
/// handler.
/// </summary>
internal static unsafe app_core.service_manager.IDataStorageHandler* ReleaseDataStorage(eka.DataStorageRef* self)
{
app_core.service_manager.IDataStorageHandler* handler = (app_core.service_manager.IDataStorageHandler*)(*(int*)(self));
*(int*)(self) = 0;
return handler;
}
/// <summary>
/// Exposes the address of the stored pointer so it can be written in place.
/// </summary>
internal static unsafe app_core.service_manager.IDataStorageHandler** AsDataStoragePtr(eka.DataStorageRef* self)
{
return (app_core.service_manager.IDataStorageHandler**)(self);
}
/// <summary>
/// Clears the holder without releasing what it pointed to.
/// </summary>
internal static unsafe eka.DataStorageRef* ResetDataStorage(eka.DataStorageRef* self)
{
*(int*)(self) = 0;
return self;
}
internal static unsafe app_core.service_manager.IServiceManager* ReleaseServiceManager(eka.ServiceManagerRef* self)
{
app_core.service_manager.IServiceManager* manager = (app_core.service_manager.IServiceManager*)(*(int*)(self));
*(int*)(self) = 0;
return manager;
}
internal static unsafe app_core.service_manager.IServiceManager** AsServiceManagerPtr(eka.ServiceManagerRef* self)
{
return (app_core.service_manager.IServiceManager**)(self);
}
internal static unsafe eka.ServiceManagerRef* ResetServiceManager(eka.ServiceManagerRef* self)
{
*(int*)(self) = 0;
return self;
}
/// <summary>
/// The buffer pointer goes at offset 0 and the default option block at offset 4, the same layout
/// GetFormatOptions reads.
/// </summary>
internal static unsafe eka.stream.FormatStream* InitStreamBuffer(eka.stream.FormatStream* self, eka.types.BasicString* buffer)
{
*(int*)(self) = (int)buffer;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 4 + 4)) = 10;
*(int*)(nint.Add((nint)self, 4 + 8)) = -1;
*(int*)(nint.Add((nint)self, 4 + 12)) = 1;
*(int*)(nint.Add((nint)self, 4 + 16)) = 32;
*(sbyte*)(nint.Add((nint)self, 4 + 20)) = 0;
return self;
}
internal static unsafe eka.stream.FormatStream* AsStream(eka.stream.detail.StreamTarget* self)
{
return (eka.stream.FormatStream*)(self);
}
internal static unsafe eka.stream.format_options_t* GetFormatOptions(eka.stream.StreamValue* self)
{
return (eka.stream.format_options_t*)(nint.Add((nint)self, 4));
}
internal static unsafe eka.stream.format_options_t* GetFormatOptionsView(eka.stream.StreamValue* self)
{
return (eka.stream.format_options_t*)(nint.Add((nint)self, 4));
}
internal static unsafe eka.stream.StreamValue* InitStreamValue(eka.stream.StreamValue* self, int value)
{
*(int*)(self) = value;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 4 + 4)) = 10;
*(int*)(nint.Add((nint)self, 4 + 8)) = -1;
*(int*)(nint.Add((nint)self, 4 + 12)) = 1;
*(int*)(nint.Add((nint)self, 4 + 16)) = 32;
*(sbyte*)(nint.Add((nint)self, 4 + 20)) = 0;
return self;
}
internal static unsafe eka.types.BasicString* IdentityBuffer(eka.types.BasicString* stream)
{
return stream;
}
internal static unsafe sbyte* GetStreamString(eka.stream.StreamString* self)
{
return (sbyte*)(*(int*)(self));
}
internal static unsafe eka.stream.format_options_t* GetStreamFormatOptions(eka.stream.StreamString* self)
{
return (eka.stream.format_options_t*)(nint.Add((nint)self, 4));
}
/// <summary>
/// Resets the whole option block to defaults as well as replacing the string, so any width or flags
/// set earlier are lost.
/// </summary>
internal static unsafe eka.stream.StreamString* SetStreamString(eka.stream.StreamString* self, sbyte* value)
{
*(int*)(self) = (int)value;
*(int*)(nint.Add((nint)self, 4)) = 0;
*(int*)(nint.Add((nint)self, 4 + 4)) = 10;
*(int*)(nint.Add((nint)self, 4 + 8)) = -1;
*(int*)(nint.Add((nint)self, 4 + 12)) = 1;
*(int*)(nint.Add((nint)self, 4 + 16)) = 32;
*(sbyte*)(nint.Add((nint)self, 4 + 20)) = 0;
return self;
}
internal static unsafe eka.IServiceRegistry* GetServiceRegistryRef(eka.RegistryRef* self)
{
return (eka.IServiceRegistry*)(*(int*)(self));
}
/// <summary>
/// A plain read then write with no atomic operation; the previous pointer is returned to the
/// caller.
/// </summary>
internal static unsafe app_core.service_manager.IDataStorageHandler* ExchangeDataStorage(app_core.service_manager.IDataStorageHandler** val, app_core.service_manager.IDataStorageHandler* newVal)
{
app_core.service_manager.IDataStorageHandler* previous = (app_core.service_manager.IDataStorageHandler*)(*(int*)(val));
*(int*)(val) = (int)newVal;
return previous;
}
internal static unsafe app_core.service_manager.IServiceManager* ExchangeServiceManager(app_core.service_manager.IServiceManager** val, app_core.service_manager.IServiceManager* newVal)
{
app_core.service_manager.IServiceManager* previous = (app_core.service_manager.IServiceManager*)(*(int*)(val));
*(int*)(val) = (int)newVal;
return previous;
}
internal static unsafe eka.stream.detail.ValueHolder* SetValueHolder(eka.stream.detail.ValueHolder* self, int value_)
{
*(int*)(self) = value_;
return self;
}
internal static unsafe sbyte* IdentityStr(sbyte* _Val)
{
return _Val;
}
/// <summary>
/// Adds the 64-bit fields at offsets 0 and 8; 100 and 20 give 120.
/// </summary>
internal static unsafe long SumOffsets(std.StreamPosition* self)
{
return (*(long*)(nint.Add((nint)self, 8))) + (*(long*)(self));
}
/// <summary>
/// Maps -1 to 0 and returns any other value unchanged.
/// </summary>
internal static unsafe int GetMetaOrZero(int* _Meta)
{
int isEof;
int value = ((int)((*(int*)(_Meta))));
isEof = (value == -1 ? 1 : 0);
return isEof != 0 ? 0 : value;
}
/// <summary>
/// Compares only the first byte at each pointer, not whole strings.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CharsEqual(sbyte* _Left, sbyte* _Right)
{
return (byte)((((*(sbyte*)(_Left)) == (*(sbyte*)(_Right))) ? 1 : 0)) != 0;
}
}
