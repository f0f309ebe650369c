/*
 * Low-level helpers that work on raw memory with 32-bit pointers stored as ints. There are Win32
 * find and file handle wrappers whose single slot uses -1 for "no handle". There are vectors of
 * 32-byte DirectoryInfo and 40-byte DataInfo elements, held as begin, end and capacity-end
 * pointers with an allocator slot at offset 12. There are wide strings that use either an inline
 * buffer or a heap block, and guards that undo partly built element ranges or free element blocks.
 * Closing goes through FindClose or CloseHandle, and a failure passes GetLastError to
 * __unwrap_and_throw. Element counts come from byte distances divided by element size, and counts
 * whose byte size would pass 32 bits are refused.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Returns the stored handle value as a pointer and leaves the wrapper unchanged.
    /// </summary>
    internal static unsafe void* __arg_ptr_to_ret(eka.detail.FindHandle* a) {
    return (void*)*(int*)a;
}
/// <summary>
/// Reports whether the wrapper holds a handle; -1 (INVALID_HANDLE_VALUE) is the only empty value,
/// so 0 counts as valid.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool __is_valid(eka.detail.FindHandle* a) {
    int b;
    if (*(int*)a == -1) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// Returns 0 when the wrapper was already empty or FindClose succeeded; otherwise returns whatever
/// __unwrap_and_throw yields for the last error code.
/// </summary>
internal static unsafe int __close_valid(eka.detail.FindHandle* a) {
    int b;
    // Reading the slot as uint makes -1 compare equal to uint.MaxValue.
    uint c = (uint)(*(int*)a);
    int d;
    if (c == uint.MaxValue) {
        d = 0;
    }
    else {
        d = 1;
    }
    if ((byte)d != 0) {
        // The slot is set to -1 before FindClose runs, so even if closing fails, later checks see
        // an empty wrapper and the same handle is not closed again.
        uint e = c;
        *(int*)a = -1;
        int f;
        if (FindClose((void*)e) != 0) {
            f = 0;
        }
        else {
            f = __unwrap_and_throw(GetLastError());
        }
        b = f;
    }
    else {
        b = 0;
    }
    return b;
}
/// <summary>
/// Closes a held find handle but, unlike __close_valid, does not set the slot back to -1, so the
/// wrapper still reports valid afterwards; the error result is not returned.
/// </summary>
internal static unsafe void __close_if_valid(eka.detail.FindHandle* a) {
    uint b = (uint)(*(int*)a);
    int c;
    if (b == uint.MaxValue) {
        c = 0;
    }
    else {
        c = 1;
    }
    if ((byte)c != 0 && FindClose((void*)b) == 0) {
        __unwrap_and_throw(GetLastError());
    }
}
/// <summary>
/// Overwrites the stored handle without closing the previous one; reset is the variant that closes
/// first.
/// </summary>
internal static unsafe eka.detail.FindHandle* __assign(eka.detail.FindHandle* a, void* h) {
    *(int*)a = (int)h;
    return a;
}
internal static unsafe void* __arg_ptr_to_ret(eka.detail.FileHandle* a) {
    return (void*)*(int*)a;
}
/// <summary>
/// Same -1 test as the find-handle version.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool __is_valid(eka.detail.FileHandle* a) {
    int b;
    if (*(int*)a == -1) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// The new value is stored only after __close_valid has returned, so the old handle is closed first
/// and the slot briefly holds -1.
/// </summary>
internal static unsafe eka.detail.FileHandle* reset(eka.detail.FileHandle* a, void* handle) {
    __close_valid(a);
    *(int*)a = (int)handle;
    return a;
}
/// <summary>
/// Same sequence as the find-handle __close_valid: mark the slot -1, then call CloseHandle,
/// returning 0 or the __unwrap_and_throw result.
/// </summary>
internal static unsafe int __close_valid(eka.detail.FileHandle* a) {
    int b;
    uint c = (uint)(*(int*)a);
    int d;
    if (c == uint.MaxValue) {
        d = 0;
    }
    else {
        d = 1;
    }
    if ((byte)d != 0) {
        uint e = c;
        *(int*)a = -1;
        int f;
        if (CloseHandle((void*)e) != 0) {
            f = 0;
        }
        else {
            f = __unwrap_and_throw(GetLastError());
        }
        b = f;
    }
    else {
        b = 0;
    }
    return b;
}
/// <summary>
/// Closes with CloseHandle but leaves the stored value in place and discards the error result.
/// </summary>
internal static unsafe void __close_if_valid(eka.detail.FileHandle* a) {
    uint b = (uint)(*(int*)a);
    int c;
    if (b == uint.MaxValue) {
        c = 0;
    }
    else {
        c = 1;
    }
    if ((byte)c != 0 && CloseHandle((void*)b) == 0) {
        __unwrap_and_throw(GetLastError());
    }
}
internal static unsafe eka.detail.FileHandle* __assign(eka.detail.FileHandle* a, void* h) {
    *(int*)a = (int)h;
    return a;
}
/// <summary>
/// Returns the -1 sentinel that the handle wrappers in this file treat as empty.
/// </summary>
internal static unsafe void* invalid_handle() {
    return (void*)(-1);
}
/// <summary>
/// Reports zero references whatever the counter holds.
/// </summary>
internal static unsafe uint count(eka.ZeroServiceRefCounter* a) {
    return 0;
}
internal static unsafe uint get_service_ref_count(eka.ZeroServiceRefCounter* a) {
    return 0;
}
/// <summary>
/// Returns the same object; the service locator argument is not used.
/// </summary>
internal static unsafe eka.xj* _copy_with_sl(eka.xj* a, eka.IServiceLocator* sl) {
    return a;
}
/// <summary>
/// Counts UTF-16 units up to the terminating zero, and a null pointer yields 0; for 'a','b',0 the
/// loop runs twice and returns 2.
/// </summary>
internal static unsafe uint __strlen(char* p) {
    if (p == null) {
        return 0;
    }
    uint a;
    char* b = p;
    a = 0;
    if (*(ushort*)p != 0) {
        do {
            a = a + 1;
            // Steps 2 bytes, one UTF-16 unit.
            b = (char*)((nint)b + 2);
        }
        while (*(ushort*)b != 0);
    }
    return a;
}
/// <summary>
/// Stores the pointer at offset 0 and the count at offset 4; no characters are copied.
/// </summary>
internal static unsafe eka.WideCharSpan* local_ptr(eka.WideCharSpan* a, char* data, uint size) {
    *(int*)a = (int)data;
    *(int*)((nint)a + 4) = (int)size;
    return a;
}
/// <summary>
/// Frees the block only when begin is non-null, with a count of (offset 8 − begin) &gt;&gt; 5 in
/// 32-byte elements; for example, a 96-byte block gives 3. Element strings are not destroyed here.
/// </summary>
internal static unsafe void __destroy(eka.types.DirectoryInfoVectorStorage* a) {
    uint b = (uint)(*(int*)a);
    int c;
    if (b == 0) {
        c = 0;
    }
    else {
        c = 1;
    }
    if ((byte)c != 0) {
        // The allocator used for freeing is the slot at offset 12 of the storage.
        __deallocate_directory_infos((eka.abi_v1_allocator*)((nint)a + 12), (storage.DirectoryInfo*)b, (uint)((int)((uint)(*(int*)((nint)a + 8)) - b) >> 5));
    }
}
internal static unsafe void init(eka.types.DirectoryInfoVector* a) {
}
internal static unsafe eka.types.DirectoryInfoVectorPointers* get_info_els(eka.types.DirectoryInfoVector* a) {
    return (eka.types.DirectoryInfoVectorPointers*)a;
}
/// <summary>
/// Same as the DirectoryInfo version but with 40-byte elements, so a 120-byte block gives a count
/// of 3.
/// </summary>
internal static unsafe void __destroy(eka.types.DataInfoVectorStorage* a) {
    uint b = (uint)(*(int*)a);
    int c;
    if (b == 0) {
        c = 0;
    }
    else {
        c = 1;
    }
    if ((byte)c != 0) {
        __deallocate_data_infos((eka.abi_v1_allocator*)((nint)a + 12), (storage.DataInfo*)b, (uint)((*(int*)((nint)a + 8) - (int)b) / 40));
    }
}
internal static unsafe void init(eka.types.DataInfoVector* a) {
}
internal static unsafe eka.types.DataInfoVectorPointers* get_data_els(eka.types.DataInfoVector* a) {
    return (eka.types.DataInfoVectorPointers*)a;
}
/// <summary>
/// Returns the held interface pointer and zeroes the slot, so ownership passes to the caller.
/// </summary>
internal static unsafe eka.IIO* _detach(eka.IOPtr* a) {
    int b = *(int*)a;
    *(int*)a = 0;
    return (eka.IIO*)b;
}
/// <summary>
/// Gives up ownership: returns the handle and leaves -1, so no later close touches it.
/// </summary>
internal static unsafe void* __release(eka.detail.FindHandle* a) {
    int b = *(int*)a;
    *(int*)a = -1;
    return (void*)b;
}
internal static unsafe void* native(eka.detail.FindHandle* a) {
    return (void*)*(int*)a;
}
internal static unsafe void* __release(eka.detail.FileHandle* a) {
    int b = *(int*)a;
    *(int*)a = -1;
    return (void*)b;
}
internal static unsafe void* native(eka.detail.FileHandle* a) {
    return (void*)*(int*)a;
}
/// <summary>
/// Returns 0 when CloseHandle succeeds, otherwise the __unwrap_and_throw result for GetLastError;
/// there is no wrapper slot to reset.
/// </summary>
internal static unsafe int CloseHandleFastCheck_real(void* h) {
    int a;
    if (CloseHandle(h) != 0) {
        a = 0;
    }
    else {
        a = __unwrap_and_throw(GetLastError());
    }
    return a;
}
/// <summary>
/// Only -1 is treated as invalid; a null handle is reported as valid.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsValidHandleFastCheck_real(void* h) {
    int a;
    if (!((nint)h != -1)) {
        a = 0;
    }
    else {
        a = 1;
    }
    return (byte)a != 0;
}
internal static unsafe void Trace_Flush(eka.zw* a) {
}
internal static unsafe void OutputTraceHelper_Wchar(char* c, [MarshalAs(UnmanagedType.U2)] char d) {
    *c = d;
}
/// <summary>
/// Releases the heap buffer of an inline-capable wide string. Nothing happens unless the field at
/// offset 8 is non-zero and the data pointer differs from the inline buffer at offset 16. With a
/// deleter, the deleter first frees any block it already owns, then takes the string's block, the
/// allocator slot address (offset 12) and size b + 1, so freeing is deferred. Without a deleter, b
/// + 1 chars are freed at once.
/// </summary>
internal static unsafe void _release_data(eka.types.InlineWideStorage* a, eka.types.CharBlockDeleter* deleter) {
    uint b = (uint)(*(int*)((nint)a + 8));
    uint c, d;
    int e;
    if (b > 0 && !(*(int*)a == (nint)a + 16)) {
        e = 1;
    }
    else {
        e = 0;
    }
    if ((byte)e != 0) {
        if (deleter != null) {
            char* f;
            uint h;
            eka.types.InlineWideStorage* n = (eka.types.InlineWideStorage*)((nint)a + 12);
            h = b;
            f = (char*)*(int*)a;
            d = (uint)(*(int*)deleter);
            // The deleter's old block is freed only when both its data pointer and its allocator
            // are non-null.
            if (d != 0) {
                c = (uint)(*(int*)((nint)deleter + 4));
                if (c != 0) {
                    __deallocate_chars((eka.abi_v1_allocator*)c, (char*)d, (uint)(*(int*)((nint)deleter + 8)));
                }
            }
            *(int*)deleter = (int)f;
            *(int*)((nint)deleter + 4) = (int)n;
            *(int*)((nint)deleter + 8) = (int)h + 1;
        }
        else {
            __deallocate_chars((eka.abi_v1_allocator*)((nint)a + 12), (char*)*(int*)a, b + 1);
        }
    }
}
/// <summary>
/// Always reports int.MaxValue as the largest size.
/// </summary>
internal static unsafe uint max_size(eka.types.ResizableWideString* a) {
    return 2147483647;
}
internal static unsafe void reserve(eka.types.ResizableWideString* a) {
}
internal static unsafe eka.types.RawWideString* as_raw(eka.types.ResizableWideString* a) {
    return (eka.types.RawWideString*)a;
}
/// <summary>
/// The length is the 32-bit field at offset 8.
/// </summary>
internal static unsafe uint length(eka.types.NarrowString* a) {
    return (uint)(*(int*)((nint)a + 8));
}
/// <summary>
/// Frees the block currently owned (when its data and allocator are both non-null), then takes
/// ownership of the new data, allocator and size.
/// </summary>
internal static unsafe void _move(eka.types.CharBlockDeleter* a, char* data, eka.abi_v1_allocator* alloc, uint size) {
    uint b;
    uint c = (uint)(*(int*)a);
    if (c != 0) {
        b = (uint)(*(int*)((nint)a + 4));
        if (b != 0) {
            __deallocate_chars((eka.abi_v1_allocator*)b, (char*)c, (uint)(*(int*)((nint)a + 8)));
        }
    }
    *(int*)a = (int)data;
    *(int*)((nint)a + 4) = (int)alloc;
    *(int*)((nint)a + 8) = (int)size;
}
/// <summary>
/// Frees the owned block but leaves all three fields set; init is what zeroes them.
/// </summary>
internal static unsafe void _clean_data(eka.types.CharBlockDeleter* a) {
    uint b;
    uint c = (uint)(*(int*)a);
    if (c != 0) {
        b = (uint)(*(int*)((nint)a + 4));
        if (b != 0) {
            __deallocate_chars((eka.abi_v1_allocator*)b, (char*)c, (uint)(*(int*)((nint)a + 8)));
        }
    }
}
/// <summary>
/// A zero data pointer means _clean_data, _move and __destroy free nothing.
/// </summary>
internal static unsafe eka.types.CharBlockDeleter* init(eka.types.CharBlockDeleter* a) {
    *(int*)a = 0;
    *(int*)((nint)a + 4) = 0;
    *(int*)((nint)a + 8) = 0;
    return a;
}
/// <summary>
/// With begin zero, is_initialized returns false and __destroy frees nothing.
/// </summary>
internal static unsafe void init(eka.types.DirectoryInfoVectorStorage* a) {
    *(int*)a = 0;
    *(int*)((nint)a + 4) = 0;
    *(int*)((nint)a + 8) = 0;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool is_initialized(eka.types.DirectoryInfoVectorStorage* a) {
    int b;
    if (*(int*)a == 0) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// Stores the allocator in the slot at offset 12, the same slot __destroy hands to
/// __deallocate_directory_infos.
/// </summary>
internal static unsafe eka.types.DirectoryInfoVectorAllocatorPart* init_with(eka.types.DirectoryInfoVectorAllocatorPart* b, eka.abi_v1_allocator* a) {
    eka.abi_v1_allocator* c = (eka.abi_v1_allocator*)((nint)b + 12);
    __assign_allocator((eka.AllocatorSlot*)c, (eka.AllocatorSlot*)a);
    return b;
}
/// <summary>
/// Divides the byte distance between offsets 0 and 8 by 32 using a shift; 64 bytes apart gives 2.
/// </summary>
internal static unsafe uint length(eka.types.DirectoryInfoVectorPointers* a) {
    return (uint)(*(int*)((nint)a + 8) - *(int*)a >> 5);
}
internal static unsafe void init(eka.types.DataInfoVectorStorage* a) {
    *(int*)a = 0;
    *(int*)((nint)a + 4) = 0;
    *(int*)((nint)a + 8) = 0;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool is_initialized(eka.types.DataInfoVectorStorage* a) {
    int b;
    if (*(int*)a == 0) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
internal static unsafe eka.types.DataInfoVectorAllocatorPart* init_with(eka.types.DataInfoVectorAllocatorPart* b, eka.abi_v1_allocator* a) {
    eka.abi_v1_allocator* c = (eka.abi_v1_allocator*)((nint)b + 12);
    __assign_allocator((eka.AllocatorSlot*)c, (eka.AllocatorSlot*)a);
    return b;
}
/// <summary>
/// Divides the byte distance by 40; 80 bytes apart gives 2.
/// </summary>
internal static unsafe uint length(eka.types.DataInfoVectorPointers* a) {
    return (uint)((*(int*)((nint)a + 8) - *(int*)a) / 40);
}
/// <summary>
/// Swaps in the new pointer and returns the old one; neither is released.
/// </summary>
internal static unsafe eka.IIO* _exchange(eka.IIO** val, eka.IIO* newVal) {
    eka.IIO* a = *val;
    *val = newVal;
    return a;
}
/// <summary>
/// Moves n wide chars (n &lt;&lt; 1 bytes) with memmove, so overlapping ranges are handled.
/// </summary>
internal static unsafe char* move(char* s, char* p, uint n) {
    memmove((void*)s, (void*)p, n << 1);
    return s;
}
/// <summary>
/// Points data at the inline buffer at offset 16, zeroes offset 4 and stores 7 at offset 8;
/// allocated() stays false while data is the inline buffer.
/// </summary>
internal static unsafe void init(eka.types.InlineWideStorage* a) {
    *(int*)a = (int)((nint)a + 16);
    *(int*)((nint)a + 4) = 0;
    *(int*)((nint)a + 8) = 7;
}
internal static void unreachable() {
}
/// <summary>
/// Uses the same test as _release_data: offset 8 non-zero and data not equal to the inline buffer.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool allocated(eka.types.InlineWideStorage* a) {
    int b;
    if ((uint)(*(int*)((nint)a + 8)) > 0u && !(*(int*)a == (nint)a + 16)) {
        b = 1;
    }
    else {
        b = 0;
    }
    return (byte)b != 0;
}
internal static unsafe eka.types.gl* init_with(eka.types.gl* b, eka.abi_v1_allocator* a) {
    eka.abi_v1_allocator* c = (eka.abi_v1_allocator*)((nint)b + 12);
    __assign_allocator((eka.AllocatorSlot*)c, (eka.AllocatorSlot*)a);
    return b;
}
/// <summary>
/// Stores first at offset 0, zero at offset 4 and n at offset 8, which is the value
/// length(RawWideString) returns.
/// </summary>
internal static unsafe void init(eka.types.RawWideString* a, char* first, uint n) {
    *(int*)a = (int)first;
    *(int*)((nint)a + 4) = 0;
    *(int*)((nint)a + 8) = (int)n;
}
internal static unsafe uint length(eka.types.RawWideString* a) {
    return (uint)(*(int*)((nint)a + 8));
}
/// <summary>
/// Frees the owned block when data and allocator are both non-null; the fields are not cleared.
/// </summary>
internal static unsafe void __destroy(eka.types.CharBlockDeleter* a) {
    uint b;
    uint c = (uint)(*(int*)a);
    if (c != 0) {
        b = (uint)(*(int*)((nint)a + 4));
        if (b != 0) {
            __deallocate_chars((eka.abi_v1_allocator*)b, (char*)c, (uint)(*(int*)((nint)a + 8)));
        }
    }
}
/// <summary>
/// Builds an empty vector over n slots: begin and end both at storage, capacity end at storage +
/// n*32, so n = 4 puts it 128 bytes on.
/// </summary>
internal static unsafe void init(eka.types.DirectoryInfoVectorPointers* a, storage.DirectoryInfo* storage, uint n) {
    *(int*)a = (int)storage;
    *(int*)((nint)a + 4) = (int)storage;
    *(int*)((nint)a + 8) = (int)((int)n * 32 + (nint)storage);
}
/// <summary>
/// Same as the DirectoryInfo version with 40-byte slots, so n = 4 puts the capacity end 160 bytes
/// on.
/// </summary>
internal static unsafe void init(eka.types.DataInfoVectorPointers* a, storage.DataInfo* storage, uint n) {
    *(int*)a = (int)storage;
    *(int*)((nint)a + 4) = (int)storage;
    *(int*)((nint)a + 8) = (int)((int)n * 40 + (nint)storage);
}
/// <summary>
/// The inline buffer starts at offset 16 of the storage.
/// </summary>
internal static unsafe char* data(eka.types.InlineWideStorage* a) {
    return (char*)((nint)a + 16);
}
/// <summary>
/// Requests capacity + 1 chars, one more than asked, from the allocator slot at offset 12; a null
/// string pointer passes a null allocator.
/// </summary>
internal static unsafe char* __reserve_internal(eka.types.ResizableWideString* a, uint capacity) {
    nint b;
    if (a != null) {
        b = (nint)a + 12;
    }
    else {
        b = 0;
    }
    return __allocate_chars((eka.abi_v1_allocator*)b, capacity + 1);
}
/// <summary>
/// With size 2 and capacity 5, end lands 64 bytes and capacity end 160 bytes past storage.
/// </summary>
internal static unsafe void init(eka.types.DirectoryInfoVectorPointers* a, storage.DirectoryInfo* storage, uint size, uint capacity) {
    *(int*)a = (int)storage;
    *(int*)((nint)a + 4) = (int)((int)size * 32 + (nint)storage);
    *(int*)((nint)a + 8) = (int)((int)capacity * 32 + (nint)storage);
}
/// <summary>
/// With size 2 and capacity 5, end lands 80 bytes and capacity end 200 bytes past storage.
/// </summary>
internal static unsafe void init(eka.types.DataInfoVectorPointers* a, storage.DataInfo* storage, uint size, uint capacity) {
    *(int*)a = (int)storage;
    *(int*)((nint)a + 4) = (int)((int)size * 40 + (nint)storage);
    *(int*)((nint)a + 8) = (int)((int)capacity * 40 + (nint)storage);
}
internal static unsafe eka.abi_v1_allocator* alloc_ptr(eka.types.ResizableWideString* a) {
    nint b;
    if (a != null) {
        b = (nint)a + 12;
    }
    else {
        b = 0;
    }
    return (eka.abi_v1_allocator*)b;
}
internal static unsafe eka.types.WideCharRange* init(eka.types.WideCharRange* a, char* begin, char* end) {
    *(int*)a = (int)begin;
    *(int*)((nint)a + 4) = (int)end;
    return a;
}
/// <summary>
/// Forwards to the five-argument overload with both middle arguments zero.
/// </summary>
internal static unsafe void OutputTraceHelper_Wchars(eka.detail.TraceStream* os, char* str, uint n) {
    OutputTraceHelper_Wchars(os, 0, 0, str, n);
}
/// <summary>
/// Throws ArgumentException built from the narrow message when the pointer is null.
/// </summary>
internal static unsafe void _verify(char* condition, sbyte* message) {
    if (condition == null) {
        throw new ArgumentException(new string(message));
    }
}
internal static unsafe char* c_str(char* ptr) {
    return ptr;
}
internal static unsafe string InteropConvert(eka.types.WideString* str) {
    return InteropConvert((char*)*(int*)str);
}
/// <summary>
/// Throws ArgumentException with the narrow message when the condition is false.
/// </summary>
internal static unsafe void _verify([MarshalAs(UnmanagedType.U1)] bool condition, sbyte* message) {
    if (!condition) {
        throw new ArgumentException(new string(message));
    }
}
internal static unsafe int file_find_first(eka.filesystem.FileFind* a, eka.types.WideString* path) {
    return windows_file_find_first((eka.windows.filesystem.FileFind*)a, path);
}
internal static unsafe eka.types.WideString* append_path(eka.types.WideString* to, eka.types.WideString* other) {
    return append_path_with_slash_hack(to, other);
}
internal static unsafe int GetFileSize(eka.types.WideString* path, ulong* size) {
    return windows_get_file_size(path, size);
}
/// <summary>
/// True when last_path_symbol returns non-zero for this separator set.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ends_with_slash(eka.types.WideString* a, native_arrays.PathSeparatorChars* b) {
    int c;
    if (last_path_symbol(a, (char*)b) == 0) {
        c = 0;
    }
    else {
        c = 1;
    }
    return (byte)c != 0;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ends_with_slash(eka.types.WideString* a, native_arrays.PathSeparatorCharsAlt* b) {
    int c;
    if (last_path_symbol(a, (char*)b) == 0) {
        c = 0;
    }
    else {
        c = 1;
    }
    return (byte)c != 0;
}
/// <summary>
/// Writes the string by its data pointer (offset 0) and length (offset 4).
/// </summary>
internal static unsafe eka.detail.TraceStream* OutputTraceHelper(eka.detail.TraceStream* os, eka.types.WideString* str) {
    OutputTraceHelper_Wchars(os, 0, 0, (char*)*(int*)str, (uint)(*(int*)((nint)str + 4)));
    return os;
}
/// <summary>
/// Destroys the string at the start of each 32-byte element from begin up to end; equal pointers do
/// nothing, and the block itself is not freed.
/// </summary>
internal static unsafe void _rel_deep(storage.DirectoryInfo* begin, storage.DirectoryInfo* end) {
    storage.DirectoryInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DirectoryInfo*)((nint)a + 32);
        }
        while ((nint)a != (nint)end);
    }
}
internal static unsafe void _vector_swap(storage.DirectoryInfo** _Left, storage.DirectoryInfo** _Right) {
    storage.DirectoryInfo* a = *_Left;
    *_Left = *_Right;
    *_Right = a;
}
/// <summary>
/// Same walk as the DirectoryInfo version with 40-byte steps.
/// </summary>
internal static unsafe void _rel_deep(storage.DataInfo* begin, storage.DataInfo* end) {
    storage.DataInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DataInfo*)((nint)a + 40);
        }
        while ((nint)a != (nint)end);
    }
}
internal static unsafe void _vector_swap(storage.DataInfo** _Left, storage.DataInfo** _Right) {
    storage.DataInfo* a = *_Left;
    *_Left = *_Right;
    *_Right = a;
}
/// <summary>
/// Returns refs unchanged.
/// </summary>
internal static unsafe uint _release(Enterprise.Eka.Common.HashMD5Provider* obj, uint refs, void* __unnamed002) {
    return refs;
}
internal static unsafe eka.NoServiceStrategy* init(eka.NoServiceStrategy* a, eka.IServiceLocator** A_0) {
    return a;
}
/// <summary>
/// Same counting as __strlen but with no null check.
/// </summary>
internal static unsafe uint strlen(eka.mpl_v2.WideCharTraitsTag __unnamed000, char* p) {
    uint a = 0;
    if (*(ushort*)p != 0) {
        do {
            a = a + 1;
            p = (char*)((nint)p + 2);
        }
        while (*(ushort*)p != 0);
    }
    return a;
}
internal static unsafe eka.vector_detail.DirectoryInfoCopyInserter* vector_inserter(eka.vector_detail.DirectoryInfoCopyInserter* a, storage.DirectoryInfo* element) {
    *(int*)a = (int)element;
    return a;
}
internal static unsafe eka.vector_detail.DataInfoCopyInserter* vector_inserter(eka.vector_detail.DataInfoCopyInserter* a, storage.DataInfo* element) {
    *(int*)a = (int)element;
    return a;
}
/// <summary>
/// Returns the held pointer and zeroes the slot, so the caller becomes owner.
/// </summary>
internal static unsafe eka.aam* __save_release(eka.aan* a) {
    int b = *(int*)a;
    *(int*)a = 0;
    return (eka.aam*)b;
}
internal static unsafe eka.aam* native(eka.aan* a) {
    return (eka.aam*)*(int*)a;
}
internal static unsafe eka.aam** address(eka.aan* a) {
    return (eka.aam**)a;
}
internal static unsafe eka.aan* reset(eka.aan* a) {
    *(int*)a = 0;
    return a;
}
internal static unsafe eka.aam* _release_and_provide_rvalue_if_changed(eka.aan* a) {
    int b = *(int*)a;
    *(int*)a = 0;
    return (eka.aam*)b;
}
internal static unsafe eka.aam* arg(eka.aan* a) {
    return (eka.aam*)*(int*)a;
}
/// <summary>
/// Swaps in newVal and returns the previous pointer; neither is released.
/// </summary>
internal static unsafe eka.aam* _exchange(eka.aam** val, eka.aam* newVal) {
    eka.aam* a = *val;
    *val = newVal;
    return a;
}
internal static unsafe int find_last_path_separator(eka.types.WideString* a, native_arrays.PathSeparatorChars* b) {
    return last_path_symbol(a, (char*)b);
}
internal static unsafe int find_last_path_separator(eka.types.WideString* a, native_arrays.PathSeparatorCharsAlt* b) {
    return last_path_symbol(a, (char*)b);
}
internal static unsafe int append(sbyte** @in, eka.types.WideString* @out, uint outOffset) {
    return append_shorten_path(@in, @out, outOffset);
}
/// <summary>
/// Passes the data value at offset 0 and the length at offset 4.
/// </summary>
internal static unsafe eka.detail.TraceStream* OutputTraceHelperNarrowString(eka.detail.TraceStream* os, eka.types.NarrowString* str) {
    OutputTraceHelperNarrowChars(os, 0, 0, *(int*)str, (uint)(*(int*)((nint)str + 4)));
    return os;
}
internal static unsafe void _details(eka.detail.VoidExceptionProcessor* a, eka.ResultCodeException* A_0) {
}
internal static unsafe void _details(eka.detail.VoidExceptionProcessor* a, eka.Exception* A_0) {
}
internal static unsafe void _details(eka.detail.VoidExceptionProcessor* a, std.bad_alloc* A_0) {
}
internal static unsafe void _details(eka.detail.VoidExceptionProcessor* a, std.length_error* A_0) {
}
internal static unsafe void _details(eka.detail.VoidExceptionProcessor* a, std.exception* A_0) {
}
internal static unsafe void _check(char* condition, sbyte* message) {
    if (condition == null) {
        throw new ArgumentException(new string(message));
    }
}
internal static unsafe int windows_file_find_name(eka.windows.filesystem.FileFind* a, eka.types.WideString* path) {
    // The found name is read from offset 48 of the find state and copied into path; the result is
    // always 0.
    char* b = (char*)((nint)a + 48);
    assign_path(path, b, path_length(b));
    return 0;
}
internal static unsafe eka.types.WideString* __append_path(eka.types.WideString* to, eka.types.WideString* other) {
    return append_path_with_slash_hack(to, other);
}
/// <summary>
/// Appends n copies in place when there is room. n is capped at 107374182 so n*40 fits in 32 bits
/// (107374182*40 = 4294967280). If capacity end minus end is at least n*40, [end, end + n*40) is
/// filled from the inserter's element and end advances by n*40. Otherwise, or for a larger n,
/// _construct_at_end takes over.
/// </summary>
internal static unsafe void _vector_move_down_objects(eka.types.DataInfoVector* a, eka.vector_detail.DataInfoCopyInserter* inserter, uint n) {
    if (n <= 107374182) {
        uint a1;
        storage.DataInfo* a2;
        uint b;
        b = (uint)(*(int*)((nint)a + 4));
        a1 = n * 40;
        int c;
        if ((uint)(*(int*)((nint)a + 8) - (int)b) < a1) {
            c = 0;
        }
        else {
            c = 1;
        }
        byte d = (byte)c;
        if (d != 0) {
            a2 = (storage.DataInfo*)b;
            // With n zero the copy is skipped and end advances by 0.
            if (n != 0) {
                _vector_detail_copy_data(a2, (storage.DataInfo*)((int)a1 + (nint)a2), *(int*)inserter);
            }
            *(int*)((nint)a + 4) = *(int*)((nint)a + 4) + (int)a1;
            return;
        }
    }
    _construct_at_end(a, inserter, n);
}
/// <summary>
/// Same as the DataInfo version with 32-byte elements; 134217727*32 = 4294967264 still fits in 32
/// bits.
/// </summary>
internal static unsafe void _vector_move_down_objects(eka.types.DirectoryInfoVector* a, eka.vector_detail.DirectoryInfoCopyInserter* inserter, uint n) {
    if (n <= 134217727) {
        uint a1;
        storage.DirectoryInfo* a2;
        uint b;
        b = (uint)(*(int*)((nint)a + 4));
        a1 = n * 32;
        int c;
        if ((uint)(*(int*)((nint)a + 8) - (int)b) < a1) {
            c = 0;
        }
        else {
            c = 1;
        }
        byte d = (byte)c;
        if (d != 0) {
            a2 = (storage.DirectoryInfo*)b;
            if (n != 0) {
                _vector_detail_copy_data(a2, (storage.DirectoryInfo*)((int)a1 + (nint)a2), *(int*)inserter);
            }
            *(int*)((nint)a + 4) = *(int*)((nint)a + 4) + (int)a1;
            return;
        }
    }
    _construct_at_end(a, inserter, n);
}
/// <summary>
/// Destroys each element's string from begin forward; the block is not freed.
/// </summary>
internal static unsafe void _rel_vector(storage.DirectoryInfo* begin, storage.DirectoryInfo* end) {
    storage.DirectoryInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DirectoryInfo*)((nint)a + 32);
        }
        while ((nint)a != (nint)end);
    }
}
internal static unsafe storage.DirectoryInfo** _Iter_cat(storage.DirectoryInfo** _Arg) {
    return _Arg;
}
internal static unsafe void _rel_vector(storage.DataInfo* begin, storage.DataInfo* end) {
    storage.DataInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DataInfo*)((nint)a + 40);
        }
        while ((nint)a != (nint)end);
    }
}
internal static unsafe storage.DataInfo** _Iter_cat(storage.DataInfo** _Arg) {
    return _Arg;
}
internal static unsafe uint _release(eka.detail.FileIO* obj, uint refs, void* __unnamed002) {
    return refs;
}
/// <summary>
/// Allocates nothing: returns true only when the spare room (capacity end minus end) already holds
/// n elements, and false above max_size.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool reserve(eka.types.DirectoryInfoVector* a, uint n) {
    if (n > 134217727) {
        return false;
    }
    int b;
    if ((uint)(*(int*)((nint)a + 8) - *(int*)((nint)a + 4)) < n * 32) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// Same test with 40-byte elements and a limit of 107374182.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool reserve(eka.types.DataInfoVector* a, uint n) {
    if (n > 107374182) {
        return false;
    }
    int b;
    if ((uint)(*(int*)((nint)a + 8) - *(int*)((nint)a + 4)) < n * 40) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// Closes any current find handle first, then stores the new one.
/// </summary>
internal static unsafe eka.detail.FindHandle* reset(eka.detail.FindHandle* a, void* handle) {
    __close_valid(a);
    *(int*)a = (int)handle;
    return a;
}
internal static unsafe char* c_str(eka.types.ResizableWideString* a) {
    return (char*)*(int*)a;
}
/// <summary>
/// Measures s with __strlen, so a null s gives a zero-length assignment.
/// </summary>
internal static unsafe eka.types.ResizableWideString* assign(eka.types.ResizableWideString* a, char* s) {
    assign(a, s, __strlen(s));
    return a;
}
/// <summary>
/// Each unit is 2 bytes, so pos 3 is 6 bytes past the data pointer.
/// </summary>
internal static unsafe char* at(eka.types.ResizableWideString* a, uint pos) {
    return (char*)((int)(pos * 2) + *(int*)a);
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool empty(eka.types.ResizableWideString* a) {
    return (byte)(*(int*)((nint)a + 4) == 0 ? 1 : 0) != 0;
}
internal static unsafe uint length(eka.types.ResizableWideString* a) {
    return (uint)(*(int*)((nint)a + 4));
}
internal static unsafe eka.types.ResizableWideString* __assign(eka.types.ResizableWideString* a, char* s) {
    __assign(a, s, __strlen(s));
    return a;
}
/// <summary>
/// The file handle sits at offset 4 of FileIO; __close_if_valid does not reset it to -1.
/// </summary>
internal static unsafe void file_io_close(eka.detail.FileIO* a) {
    eka.File* a1 = (eka.File*)((nint)a + 4);
    __close_if_valid((eka.detail.FileHandle*)a1);
}
internal static unsafe uint max_size(eka.types.DirectoryInfoVector* a) {
    return 134217727;
}
internal static unsafe eka.types.DirectoryInfoVectorPointers* raw(eka.types.DirectoryInfoVector* a) {
    return (eka.types.DirectoryInfoVectorPointers*)a;
}
internal static unsafe uint max_size(eka.types.DataInfoVector* a) {
    return 107374182;
}
internal static unsafe eka.types.DataInfoVectorPointers* raw(eka.types.DataInfoVector* a) {
    return (eka.types.DataInfoVectorPointers*)a;
}
internal static unsafe eka.types.RawWideString* raw(eka.types.ResizableWideString* a) {
    return (eka.types.RawWideString*)a;
}
internal static unsafe void _swap(eka.detail.aaq* a) {
}
/// <summary>
/// Growing appends new_size − b units through __string_buffer_append_null; shrinking only lowers
/// the length at offset 4 and leaves the buffer contents unchanged.
/// </summary>
internal static unsafe void resize(eka.types.ResizableWideString* a, uint new_size) {
    uint b = (uint)(*(int*)((nint)a + 4));
    if (new_size > b) {
        __string_buffer_append_null(a, 0, new_size - b, 0, b);
    }
    else {
        *(int*)((nint)a + 4) = (int)new_size;
    }
}
internal static unsafe int _normalize_common(eka.du __unnamed000, eka.types.WideString* a, native_arrays.PathSeparatorChars* b) {
    return last_path_symbol(a, (char*)b);
}
internal static unsafe int _normalize_common(eka.du __unnamed000, eka.types.WideString* a, native_arrays.PathSeparatorCharsAlt* b) {
    return last_path_symbol(a, (char*)b);
}
/// <summary>
/// Copies inPath into outPath as-is, measured by path_length, and returns 0.
/// </summary>
internal static unsafe int get_full_path_name_old(char* inPath, eka.types.WideString* outPath) {
    assign_path(outPath, inPath, path_length(inPath));
    return 0;
}
/// <summary>
/// Copies only the data pointer, so outPath aliases inPath's buffer; the result is always 0.
/// </summary>
internal static unsafe int get_full_path_name(eka.types.WideString* inPath, char** outPath) {
    *(int*)outPath = *(int*)inPath;
    return 0;
}
internal static unsafe char* raw(char* path) {
    return path;
}
/// <summary>
/// Fills n 40-byte slots starting at ptr from the inserter's element; n zero does nothing.
/// </summary>
internal static unsafe void _rel_deep(eka.vector_detail.DataInfoCopyInserter* a, storage.DataInfo* ptr, uint n) {
    if (n != 0) {
        _vector_detail_copy_data(ptr, (storage.DataInfo*)((int)(n * 40) + (nint)ptr), *(int*)a);
    }
}
internal static unsafe void _rel_deep(eka.vector_detail.DirectoryInfoCopyInserter* a, storage.DirectoryInfo* ptr, uint n) {
    if (n != 0) {
        _vector_detail_copy_data(ptr, (storage.DirectoryInfo*)((int)(n * 32) + (nint)ptr), *(int*)a);
    }
}
/// <summary>
/// Destroys each element's string from begin forward.
/// </summary>
internal static unsafe void _destroy_range(storage.DirectoryInfo* begin, storage.DirectoryInfo* end) {
    storage.DirectoryInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DirectoryInfo*)((nint)a + 32);
        }
        while ((nint)a != (nint)end);
    }
}
internal static unsafe void _destroy_range(storage.DataInfo* begin, storage.DataInfo* end) {
    storage.DataInfo* a = begin;
    if ((nint)begin != (nint)end) {
        do {
            __destroy_string((eka.types.WideString*)a);
            a = (storage.DataInfo*)((nint)a + 40);
        }
        while ((nint)a != (nint)end);
    }
}
/// <summary>
/// A zero begin leaves the guard disarmed, so _destroy does nothing.
/// </summary>
internal static unsafe void init(eka.DirectoryInfoRangeGuard* a) {
    *(int*)a = 0;
}
/// <summary>
/// When armed, steps back from end to begin and destroys each element's string, undoing
/// construction in reverse order.
/// </summary>
internal static unsafe void _destroy(eka.DirectoryInfoRangeGuard* a) {
    storage.DirectoryInfo* a1, a2, a3;
    uint b = (uint)(*(int*)a);
    if (b != 0) {
        a3 = (storage.DirectoryInfo*)*(int*)((nint)a + 4);
        a2 = (storage.DirectoryInfo*)b;
        a1 = a3;
        if ((nint)a3 != (nint)a2) {
            do {
                a1 = (storage.DirectoryInfo*)((nint)a1 - 32);
                __destroy_string((eka.types.WideString*)a1);
            }
            while ((nint)a1 != (nint)a2);
        }
    }
}
/// <summary>
/// Arms the guard over [begin, end).
/// </summary>
internal static unsafe eka.DirectoryInfoRangeGuard* reset(eka.DirectoryInfoRangeGuard* a, storage.DirectoryInfo* begin, storage.DirectoryInfo* end) {
    *(int*)a = (int)begin;
    *(int*)((nint)a + 4) = (int)end;
    return a;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool is_initialized(eka.DirectoryInfoBlockGuard* a) {
    int b;
    if (*(int*)a == 0) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
/// <summary>
/// When begin is non-null, frees (end − begin) &gt;&gt; 5 elements through the allocator stored at
/// offset 8.
/// </summary>
internal static unsafe void _destroy(eka.DirectoryInfoBlockGuard* a) {
    uint b = (uint)(*(int*)a);
    if (b != 0) {
        __deallocate_directory_infos((eka.abi_v1_allocator*)*(int*)((nint)a + 8), (storage.DirectoryInfo*)b, (uint)((int)((uint)(*(int*)((nint)a + 4)) - b) >> 5));
    }
}
/// <summary>
/// Records begin, begin + n*32 and the allocator, so _destroy frees exactly the n elements
/// allocated here.
/// </summary>
internal static unsafe eka.DirectoryInfoBlockGuard* reset(eka.DirectoryInfoBlockGuard* a, eka.abi_v1_allocator* allocator, uint n) {
    storage.DirectoryInfo* b = __allocate_directory_infos(allocator, n);
    *(int*)a = (int)b;
    *(int*)((nint)a + 4) = (int)((int)n * 32 + (nint)b);
    *(int*)((nint)a + 8) = (int)allocator;
    return a;
}
internal static unsafe void init(eka.DataInfoRangeGuard* a) {
    *(int*)a = 0;
}
/// <summary>
/// Same reverse destruction as the DirectoryInfo guard, stepping 40 bytes.
/// </summary>
internal static unsafe void _destroy(eka.DataInfoRangeGuard* a) {
    storage.DataInfo* a1, a2, a3;
    uint b = (uint)(*(int*)a);
    if (b != 0) {
        a3 = (storage.DataInfo*)*(int*)((nint)a + 4);
        a2 = (storage.DataInfo*)b;
        a1 = a3;
        if ((nint)a3 != (nint)a2) {
            do {
                a1 = (storage.DataInfo*)((nint)a1 - 40);
                __destroy_string((eka.types.WideString*)a1);
            }
            while ((nint)a1 != (nint)a2);
        }
    }
}
/// <summary>
/// Arms the guard over [begin, end).
/// </summary>
internal static unsafe eka.DataInfoRangeGuard* reset(eka.DataInfoRangeGuard* a, storage.DataInfo* begin, storage.DataInfo* end) {
    *(int*)a = (int)begin;
    *(int*)((nint)a + 4) = (int)end;
    return a;
}
/// <summary>
/// True when the block pointer at offset 0 is non-null.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool is_initialized(eka.DataInfoBlockGuard* a) {
    int b;
    if (*(int*)a == 0) {
        b = 0;
    }
    else {
        b = 1;
    }
    return (byte)b != 0;
}
}
