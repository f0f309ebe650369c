using System;

internal partial class Module1 {
// ---- Results: a failed Win32 call ----
/// <summary>
/// Maps the Win32 error to the module's result and throws a failure as check_succeeded_eka does;
/// an error that maps to success (0) comes back as the result.
/// </summary>
internal static int __unwrap_and_throw(uint error) {
    int result = Win32ErrorToResult(error);
    if (result < 0) {
        throw new global::Enterprise.Eka.Interfaces.EkaException("Win32 error " + error, (uint)result);
    }
    return result;
}
internal static unsafe void DestroyExceptionBase(eka.Exception* a) {
    DestroyException(a);
}
// ---- Handles: the holder's close before a new handle is stored, and its destructor ----
internal static unsafe void CloseHeldHandle(eka.detail.FileHandle* a) {
    __close_valid(a);
}
internal static unsafe void DestroyHandleHolder(eka.detail.FileHandle* a) {
    __close_if_valid(a);
}
internal static unsafe void DestroyFindHandleHolder(eka.detail.FindHandle* a) {
    __close_if_valid(a);
}
// ---- Files: the handle is at offset 0 ----
internal static unsafe int SeekWindowsFile(eka.windows.File* file, eka.file_flags.SeekMethod seekMethod, long distance, ulong* newPos) {
    return SetFilePointerEx((void*)*(int*)file, distance, (long*)newPos, ToMoveMethod(seekMethod)) != 0 ? 0 : LastErrorToResult();
}
internal static unsafe int GetWindowsFilePosition(eka.windows.File* file, ulong* pos) {
    return SeekWindowsFile(file, eka.file_flags.SeekMethod.Current, 0, pos);
}
/// <summary>
/// The end of file is set at size; the position the file had is then restored.
/// </summary>
internal static unsafe int SetWindowsFileSize(eka.windows.File* file, ulong size) {
    ulong pos;
    int result = GetWindowsFilePosition(file, &pos);
    if (result == 0) {
        result = SeekWindowsFile(file, eka.file_flags.SeekMethod.Begin, (long)size, null);
    }
    if (result == 0) {
        result = SetEndOfFile((void*)*(int*)file) != 0 ? 0 : LastErrorToResult();
        SeekWindowsFile(file, eka.file_flags.SeekMethod.Begin, (long)pos, null);
    }
    return result;
}
/// <summary>
/// Opens the file for reading only long enough to read its size.
/// </summary>
internal static unsafe int windows_get_file_size(eka.types.WideString* path, ulong* size) {
    int handle;
    eka.windows.File* file = InitFile((eka.windows.File*)&handle);
    int result = CreateFile(file, (char*)*(int*)path, 0x80000000, 7, null, 3, 0, null);
    if (result == 0 && GetFileSizeEx((void*)handle, (long*)size) == 0) {
        result = LastErrorToResult();
    }
    DestroyFile(file);
    return result;
}
/// <summary>
/// The search handle goes to offset 0 (closing the one held before) and the first entry to the
/// WIN32_FIND_DATAW at offset 4. The last error is read before that close can change it.
/// </summary>
internal static unsafe int windows_file_find_first(eka.windows.filesystem.FileFind* a, eka.types.WideString* path) {
    void* h = FindFirstFileW((char*)*(int*)path, (_WIN32_FIND_DATAW*)((nint)a + 4));
    uint error = (nint)h == -1 ? GetLastError() : 0;
    reset((eka.detail.FindHandle*)a, h);
    return Win32ErrorToResult(error);
}
// ---- Paths (wide strings: data 0, length 4) ----
internal static unsafe uint path_length(char* path) {
    return __strlen(path);
}
internal static unsafe void assign_path(eka.types.WideString* path, char* s, uint n) {
    AssignChars((eka.types.BasicString*)path, s, n);
}
/// <summary>
/// The path's last char when it is one of the zero-terminated symbols (the separators), else 0.
/// </summary>
internal static unsafe int last_path_symbol(eka.types.WideString* path, char* symbols) {
    uint n = (uint)(*(int*)((nint)path + 4));
    if (n == 0) {
        return 0;
    }
    char c = ((char*)*(int*)path)[n - 1];
    for (char* s = symbols; *s != 0; s++) {
        if (*s == c) {
            return c;
        }
    }
    return 0;
}
/// <summary>
/// Appends other to the path with one separator between them: a backslash is added when neither
/// side has one there, and other's leading separator is dropped when the path already ends with
/// one. An empty side adds no separator.
/// </summary>
internal static unsafe eka.types.WideString* append_path_with_slash_hack(eka.types.WideString* to, eka.types.WideString* other) {
    char* s = (char*)*(int*)other;
    uint n = (uint)(*(int*)((nint)other + 4));
    uint length = (uint)(*(int*)((nint)to + 4));
    if (length != 0 && n != 0) {
        char last = ((char*)*(int*)to)[length - 1];
        bool toSlash = last == '\\' || last == '/';
        bool otherSlash = *s == '\\' || *s == '/';
        if (toSlash && otherSlash) {
            s++;
            n--;
        }
        else if (!toSlash && !otherSlash) {
            char slash = '\\';
            AppendChars((eka.types.BasicString*)to, &slash, 1);
        }
    }
    AppendChars((eka.types.BasicString*)to, s, n);
    return to;
}
/// <summary>
/// Converts the zero-terminated UTF-8 text at *in to UTF-16 and puts it into out from outOffset on
/// (out is cut to outOffset first); *in is moved past the text.
/// </summary>
internal static unsafe int append_shorten_path(sbyte** @in, eka.types.WideString* @out, uint outOffset) {
    uint n = GetStringLength(*@in);
    string text = new string(*@in, 0, (int)n, System.Text.Encoding.UTF8);
    ResizeBuffer((eka.types.BasicString*)@out, outOffset);
    fixed (char* p = text) {
        AppendChars((eka.types.BasicString*)@out, p, (uint)text.Length);
    }
    *@in += n;
    return 0;
}
// ---- Strings ----
internal static unsafe string InteropConvert(char* str) {
    return new string(str);
}
internal static unsafe uint GetNarrowCStringLength(sbyte* s) {
    return GetStringLength(s);
}
/// <summary>
/// A new empty string: no allocator, the inline buffer holding only the terminator.
/// </summary>
internal static unsafe void ConstructWideString(eka.types.WideString* a) {
    *(int*)((nint)a + 12) = 0;
    init((eka.types.InlineWideStorage*)a);
    *(char*)((nint)a + 16) = (char)0;
}
/// <summary>
/// Copy construction: the allocator and the chars of @in.
/// </summary>
internal static unsafe void ConstructWideString(eka.types.WideString* @out, eka.types.WideString* @in) {
    ConstructWideString(@out);
    __assign_allocator((eka.AllocatorSlot*)((nint)@out + 12), (eka.AllocatorSlot*)((nint)@in + 12));
    AssignText((eka.types.BasicString*)@out, (eka.types.BasicString*)@in);
}
internal static unsafe void __destroy_string(eka.types.WideString* a) {
    _release_data((eka.types.InlineWideStorage*)a, null);
}
internal static unsafe eka.types.ResizableWideString* assign(eka.types.ResizableWideString* a, char* s, uint n) {
    AssignChars((eka.types.BasicString*)a, s, n);
    return a;
}
internal static unsafe eka.types.ResizableWideString* __assign(eka.types.ResizableWideString* a, char* s, uint n) {
    return assign(a, s, n);
}
internal static unsafe void __string_buffer_append_null(eka.types.ResizableWideString* a, int ch, uint count, uint erase, uint pos) {
    AppendFillChars((eka.types.BasicString*)a, (char)ch, count, erase, pos);
}
/// <summary>
/// Narrow string (data 0, length 4, capacity 8, allocator 12): a longer text gets a new heap block
/// of n + 1 bytes, filled before the old one is released, so s may point into the string.
/// </summary>
internal static unsafe void StoreNarrowChars(eka.types.NarrowString* a, sbyte* s, uint n) {
    sbyte* data = (sbyte*)*(int*)a;
    if (n > (uint)(*(int*)((nint)a + 8))) {
        data = (sbyte*)AllocateBytes((eka.abi_v1_allocator*)((nint)a + 12), n + 1);
        memmove(data, s, n);
        MoveToDeleter((eka.types.InlineStorage*)a, null);
        *(int*)a = (int)data;
        *(int*)((nint)a + 8) = (int)n;
    }
    else {
        memmove(data, s, n);
    }
    data[n] = 0;
    *(int*)((nint)a + 4) = (int)n;
}
// ---- Allocators and blocks ----
internal static unsafe void __assign_allocator(eka.AllocatorSlot* a, eka.AllocatorSlot* b) {
    CopyAllocator((eka.abi_v1_allocator*)a, (eka.abi_v1_allocator*)b);
}
internal static unsafe void SwapVectorAllocators(eka.abi_v1_allocator* a, eka.abi_v1_allocator* b) {
    SwapAllocators((eka.AllocatorRef*)a, (eka.AllocatorRef*)b);
}
internal static unsafe char* __allocate_chars(eka.abi_v1_allocator* allocator, uint n) {
    return AllocateChars(allocator, n);
}
internal static unsafe void __deallocate_chars(eka.abi_v1_allocator* allocator, char* p, uint n) {
    FreeBytes(allocator, p, n);
}
internal static unsafe storage.DirectoryInfo* __allocate_directory_infos(eka.abi_v1_allocator* allocator, uint n) {
    return (storage.DirectoryInfo*)AllocateBytes(allocator, n * 32);
}
internal static unsafe void __deallocate_directory_infos(eka.abi_v1_allocator* allocator, storage.DirectoryInfo* p, uint n) {
    FreeBytes(allocator, p, n);
}
internal static unsafe void __deallocate_data_infos(eka.abi_v1_allocator* allocator, storage.DataInfo* p, uint n) {
    FreeBytes(allocator, p, n);
}
// ---- DirectoryInfo (32 bytes: the name) and DataInfo (40 bytes: the name, then 8 bytes) vectors ----
/// <summary>
/// Builds a copy of the record at source in every slot of [begin, end).
/// </summary>
internal static unsafe void _vector_detail_copy_data(storage.DirectoryInfo* begin, storage.DirectoryInfo* end, int source) {
    for (nint p = (nint)begin; p != (nint)end; p += 32) {
        ConstructWideString((eka.types.WideString*)p, (eka.types.WideString*)source);
    }
}
internal static unsafe void _vector_detail_copy_data(storage.DataInfo* begin, storage.DataInfo* end, int source) {
    for (nint p = (nint)begin; p != (nint)end; p += 40) {
        ConstructWideString((eka.types.WideString*)p, (eka.types.WideString*)source);
        *(long*)(p + 32) = *(long*)((nint)source + 32);
    }
}
/// <summary>
/// Growth (begin 0, end 4, capacity end 8, allocator 12): a block for at least size + n records
/// (twice the capacity when that is more, up to max_size) gets the n new copies first, since the
/// inserter's record may lie in the old block, then the old records are moved over and the old
/// block released.
/// </summary>
internal static unsafe void _construct_at_end(eka.types.DirectoryInfoVector* a, eka.vector_detail.DirectoryInfoCopyInserter* inserter, uint n) {
    __grow_records((nint)a, *(int*)inserter, n, 32, max_size(a));
}
internal static unsafe void _construct_at_end(eka.types.DataInfoVector* a, eka.vector_detail.DataInfoCopyInserter* inserter, uint n) {
    __grow_records((nint)a, *(int*)inserter, n, 40, max_size(a));
}
internal static unsafe void __grow_records(nint a, int source, uint n, int stride, uint maxSize) {
    nint begin = *(int*)a;
    nint end = *(int*)(a + 4);
    uint size = (uint)((end - begin) / stride);
    uint capacity = (uint)((*(int*)(a + 8) - begin) / stride);
    if (n > maxSize - size) {
        ThrowBadArrayNewLength();
    }
    uint newCapacity = GrowCapacity(capacity, size + n, maxSize);
    eka.abi_v1_allocator* allocator = (eka.abi_v1_allocator*)(a + 12);
    nint block = (nint)AllocateBytes(allocator, newCapacity * (uint)stride);
    nint last = block + (int)size * stride;
    if (stride == 32) {
        _vector_detail_copy_data((storage.DirectoryInfo*)last, (storage.DirectoryInfo*)(last + (int)n * 32), source);
    }
    else {
        _vector_detail_copy_data((storage.DataInfo*)last, (storage.DataInfo*)(last + (int)n * 40), source);
    }
    for (nint from = begin, to = block; from != end; from += stride, to += stride) {
        ConstructWideString((eka.types.WideString*)to);
        SwapBuffers((eka.types.BasicString*)to, (eka.types.BasicString*)from);
        memmove((void*)(to + 32), (void*)(from + 32), (uint)stride - 32);
        __destroy_string((eka.types.WideString*)from);
    }
    if (begin != 0) {
        FreeBytes(allocator, (void*)begin, capacity);
    }
    *(int*)a = (int)block;
    *(int*)(a + 4) = (int)(last + (int)n * stride);
    *(int*)(a + 8) = (int)(block + (int)newCapacity * stride);
}
// ---- Tracing: the stream holds its wide buffer at 0 and its format options at 4 ----
/// <summary>
/// Writes n chars of str, after prefix_len chars of the prefix at address prefix, padded as the
/// stream's options say.
/// </summary>
internal static unsafe void OutputTraceHelper_Wchars(eka.detail.TraceStream* os, int prefix, uint prefix_len, char* str, uint n) {
    FormatWideWithPadding(*(eka.types.BasicString**)os, (eka.stream.format_options_t*)((nint)os + 4), str, n, (char*)prefix, prefix_len);
}
/// <summary>
/// The same for n narrow chars at address str.
/// </summary>
internal static unsafe void OutputTraceHelperNarrowChars(eka.detail.TraceStream* os, int prefix, uint prefix_len, int str, uint n) {
    FormatNarrowWithPadding(*(eka.types.BasicString**)os, (eka.stream.format_options_t*)((nint)os + 4), (sbyte*)str, n, (char*)prefix, prefix_len);
}
}
