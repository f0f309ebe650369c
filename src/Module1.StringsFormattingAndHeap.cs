/*
 * Low-level helpers over raw native memory: accessors and constructors for handle structs that
 * hold one pointer, byte and char range copies, UTF-16 encoding, and heap allocation wrappers.
 * Text output uses a block of format options; InitFormatState fills it with width, radix,
 * precision, alignment and fill values. FormatCString measures a narrow string against the
 * precision and passes it to FormatNarrowWithPadding, which writes padding, an optional prefix and
 * the text in an order set by the alignment field. Appends into a BasicString go through
 * AppendCharRangeTagged and FillStringChars, which read the data pointer at offset 0 and the size
 * at offset 4 and write a NUL after the last char. The move helpers read the source handle's
 * pointer before clearing the source, and sized allocation switches to an over-aligned block at
 * 4096 bytes.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Maps bits of the mode value to a different flag set: bit 0 clear gives 4, bit 1 clear gives
    /// 2, bit 3 gives 8 and bit 2 gives 16, and other input bits are ignored. For example, mode 9
    /// (bits 0 and 3) yields 2 | 8 = 10, and mode 0 yields 4 | 2 = 6.
    /// </summary>
    internal static int ComputeModeFlags(int _Mode)
    {
        int flags = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            flags |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            flags |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            flags |= 16;
        }
        return flags;
    }

    /// <summary>
    /// Passes the arguments straight to FormatCString and returns the char count that call reports.
    /// </summary>
    internal static unsafe uint FormatToStream(pelnelix.types.BasicString* os, pelnelix.stream.format_options_t* options, sbyte* str)
    {
        return FormatCString(os, options, str);
    }

    internal static unsafe uint* PassThroughUintPointer(uint* arg)
    {
        return arg;
    }

    internal static unsafe void SwapChars(char* left, char* right)
    {
        char tmp = *left;
        *left = *right;
        *right = tmp;
    }

    internal static unsafe void CopyStringUnmanaged(string @string, pelnelix.types.BasicString* outputString)
    {
        // A null argument becomes an empty string, so the native copy is made from a non-null
        // string and nothing is appended.
        string text = @string ?? string.Empty;
        char* buffer = (char*)Marshal.StringToHGlobalUni(text).ToPointer();
        // The length counts UTF-16 chars, not bytes, which matches the char count that AppendChars
        // also passes to AppendCharsWithCount.
        uint length = (uint)text.Length;
        AppendCharsWithCount(outputString, buffer, length);
        // The temporary native copy is freed right after AppendCharsWithCount returns, so AppendCharsWithCount must not keep the
        // buffer pointer.
        Marshal.FreeHGlobal((IntPtr)buffer);
    }

    /// <summary>
    /// Stores the interface pointer in the handle's first word as it is and returns the handle. The
    /// tag argument is not read, and no other part of the handle is written.
    /// </summary>
    internal static unsafe pelnelix.ServiceManagerRef* ConstructServiceManagerRef(pelnelix.ServiceManagerRef* self, pelnelix.attach_ref_t unused, app_core.service_manager.IServiceManager* p)
    {
        *(app_core.service_manager.IServiceManager**)self = p;
        return self;
    }

    internal static unsafe pelnelix.DataStorageRef* ConstructDataStorageRef(pelnelix.DataStorageRef* self, pelnelix.attach_ref_t unused, app_core.service_manager.IDataStorageHandler* p)
    {
        *(app_core.service_manager.IDataStorageHandler**)self = p;
        return self;
    }

    /// <summary>
    /// The pointer is read from the source, then the source is cleared, and only then is the
    /// destination written. In that order, moving a handle onto itself keeps its pointer instead of
    /// nulling it.
    /// </summary>
    internal static unsafe pelnelix.RegistryRef* MoveRegistryRef(pelnelix.RegistryRef* self, pelnelix.RegistryRef* other)
    {
        pelnelix.IServiceRegistry* registry = *(pelnelix.IServiceRegistry**)other;
        *(pelnelix.IServiceRegistry**)other = null;
        *(pelnelix.IServiceRegistry**)self = registry;
        return self;
    }

    /// <summary>
    /// Builds a one-element range over a single uint. The begin word points at the uint, and the
    /// end word at offset 4 points just past it, so end minus begin is one element.
    /// </summary>
    internal static unsafe pelnelix.types.PointerRange* InitRangeFromPointer(pelnelix.types.PointerRange* self, native_arrays.SingleUintArray* r)
    {
        *(uint**)self = (uint*)r;
        *(uint**)((byte*)self + 4) = (uint*)((byte*)r + 4);
        return self;
    }

    /// <summary>
    /// Copies both words of the range, begin at offset 0 and end at offset 4. Afterwards both
    /// ranges point at the same uints; the uints themselves are not copied.
    /// </summary>
    internal static unsafe pelnelix.types.PointerRangeCopy* CopyRange(pelnelix.types.PointerRangeCopy* self, pelnelix.types.PointerRange* r)
    {
        *(uint**)self = *(uint**)r;
        *(uint**)((byte*)self + 4) = *(uint**)((byte*)r + 4);
        return self;
    }

    /// <summary>
    /// Copies end - begin bytes with memmove, so the source and destination may overlap, and
    /// returns the destination just past the last byte written. An empty range skips the call and
    /// returns the destination unchanged.
    /// </summary>
    internal static unsafe byte* CopyBytes2(byte* begin, byte* end, byte* @out)
    {
        uint count = (uint)(end - begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return @out + count;
    }

    internal static unsafe pelnelix.IServiceLocator* PassThroughLocator(pelnelix.IServiceLocator* @object)
    {
        return @object;
    }

    /// <summary>
    /// Frees a subtree by recursing into the child pointer at offset 8 and following the pointer at
    /// offset 0 in the loop, so only one side adds recursion depth. The walk stops at any node
    /// whose byte at offset 13 is nonzero, and such a node is not freed here.
    /// </summary>
    internal static unsafe void DestroyTreeNodes(std.TreeHead* self, std.TreeAllocator* allocator, std.TreeNode* rootNode)
    {
        while (*((sbyte*)rootNode + 13) == 0)
        {
            DestroyTreeNodes(self, allocator, *(std.TreeNode**)((byte*)rootNode + 8));
            // The next node is read from offset 0 before FreeTreeNode runs, because that call
            // releases the node's memory.
            std.TreeNode* node = rootNode;
            rootNode = *(std.TreeNode**)rootNode;
            FreeTreeNode(allocator, node);
        }
    }

    /// <summary>
    /// Releases the 52-byte node block without destroying the value at offset 16, unlike
    /// FreeTreeNode.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.TreeAllocator* allocator, std.TreeNode* node)
    {
        delete((void*)node, 52u);
    }

    /// <summary>
    /// The count is in bytes, because both pointers are cast to byte first. The return value moves
    /// the destination forward by that many bytes, which equals end - begin chars; a 3-char range
    /// gives a count of 6.
    /// </summary>
    internal static unsafe char* CopyChars(char* begin, char* end, char* @out)
    {
        uint count = (uint)((byte*)end - (byte*)begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return (char*)((byte*)@out + count);
    }

    /// <summary>
    /// Returns the pointer whose target holds the larger value; when the values are equal, left is
    /// returned.
    /// </summary>
    internal static unsafe sbyte** SelectGreaterPointer(sbyte** left, sbyte** right)
    {
        return *left >= *right ? left : right;
    }

    internal static unsafe std.BufferHandle* PassThroughBufferHandle(std.BufferHandle* value)
    {
        return value;
    }

    internal static unsafe sbyte* PassThroughSbytePointer(sbyte* value)
    {
        return value;
    }

    /// <summary>
    /// Uses the same read, clear, write order as MoveRegistryRef, so moving a handle onto itself
    /// keeps the allocator pointer.
    /// </summary>
    internal static unsafe pelnelix.abi_v1_allocator* MoveAllocatorHandle(pelnelix.abi_v1_allocator* self, pelnelix.abi_v1_allocator* other)
    {
        pelnelix.IAllocator* allocator = *(pelnelix.IAllocator**)other;
        *(pelnelix.IAllocator**)other = null;
        *(pelnelix.IAllocator**)self = allocator;
        return self;
    }

    /// <summary>
    /// Delegates to AssignAllocatorRef with both handles viewed as AllocatorRef, and returns the
    /// destination so calls can be chained.
    /// </summary>
    internal static unsafe pelnelix.abi_v1_allocator* CopyAllocatorHandle(pelnelix.abi_v1_allocator* self, pelnelix.abi_v1_allocator* other)
    {
        AssignAllocatorRef((pelnelix.AllocatorRef*)self, (pelnelix.AllocatorRef*)other);
        return self;
    }

    /// <summary>
    /// The sentry counts as good when its byte at offset 4 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOk(std.NarrowOutputStream.sentry* sentry)
    {
        return *((byte*)sentry + 4) != 0;
    }

    /// <summary>
    /// Range layout: the begin pointer is at offset 0 and the end pointer at offset 4.
    /// </summary>
    internal static unsafe uint* GetRangeEnd(pelnelix.types.PointerRange* range)
    {
        return *(uint**)((byte*)range + 4);
    }

    internal static unsafe uint* GetRangeBegin(pelnelix.types.PointerRange* range)
    {
        return *(uint**)range;
    }

    /// <summary>
    /// Gives the stored pointer to the caller and clears the handle, so the handle no longer refers
    /// to the registry after this call.
    /// </summary>
    internal static unsafe pelnelix.IServiceRegistry* ReleaseRegistry(pelnelix.RegistryRef* self)
    {
        pelnelix.IServiceRegistry* registry = *(pelnelix.IServiceRegistry**)self;
        *(pelnelix.IServiceRegistry**)self = null;
        return registry;
    }

    /// <summary>
    /// Returns the address of the handle's pointer slot, so a caller can write a new registry
    /// pointer directly into it.
    /// </summary>
    internal static unsafe pelnelix.IServiceRegistry** GetRegistryAddress(pelnelix.RegistryRef* self)
    {
        return (pelnelix.IServiceRegistry**)self;
    }

    internal static unsafe pelnelix.RegistryRef* ResetRegistryRef(pelnelix.RegistryRef* self)
    {
        *(pelnelix.IServiceRegistry**)self = null;
        return self;
    }

    internal static unsafe pelnelix.types.BasicString* AppendChars(pelnelix.types.BasicString* self, char* s, uint n)
    {
        AppendCharsWithCount(self, s, n);
        return self;
    }

    /// <summary>
    /// Stores the new pointer and returns the previous one.
    /// </summary>
    internal static unsafe pelnelix.IServiceRegistry* ExchangeRegistry(pelnelix.IServiceRegistry** val, pelnelix.IServiceRegistry* newVal)
    {
        pelnelix.IServiceRegistry* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe uint FormatCString(pelnelix.types.BasicString* os, pelnelix.stream.format_options_t* options, sbyte* str)
    {
        // Offset 8 of the options holds the precision. InitFormatState sets it to -1, and a
        // negative value here means no limit: the whole NUL-terminated string is measured.
        int limit = *(int*)((byte*)options + 8);
        uint length = (uint)limit;
        if (limit < 0)
        {
            length = GetStringLength(str);
        }
        else
        {
            // With a non-negative limit, at most limit bytes are scanned, and the first NUL found
            // shortens the length. For limit 3, "ab" gives 2 and "abcdef" gives 3, and limit 0
            // reads no bytes. A buffer without a terminator can therefore be formatted as long as
            // the limit stays inside it.
            sbyte* p = str;
            for (uint remaining = length; remaining != 0u; --remaining, ++p)
            {
                if (*p == 0)
                {
                    length = (uint)(p - str);
                    break;
                }
            }
        }
        // No prefix is passed, so the fill is placed only by the alignment rule in
        // FormatNarrowWithPadding.
        return FormatNarrowWithPadding(os, options, str, length, null, 0u);
    }

    /// <summary>
    /// The FormatStream holds a pointer to the target string in its first word and the format
    /// options at offset 4. The char count returned by FormatCString is dropped, and the stream is
    /// returned so calls can be chained.
    /// </summary>
    internal static unsafe pelnelix.stream.FormatStream* FormatCStringToStream(pelnelix.stream.FormatStream* os, native_arrays.NarrowCharArray* arg)
    {
        FormatCString(*(pelnelix.types.BasicString**)os, (pelnelix.stream.format_options_t*)((byte*)os + 4), (sbyte*)arg);
        return os;
    }

    internal static unsafe pelnelix.abi_v1_allocator* PassThroughAllocatorHandle(pelnelix.abi_v1_allocator* arg)
    {
        return arg;
    }

    internal static unsafe char* PassThroughChar(char* arg)
    {
        return arg;
    }

    /// <summary>
    /// The buffer comes from Marshal.StringToHGlobalUni, so it must be released with
    /// Marshal.FreeHGlobal, as CopyStringUnmanaged does.
    /// </summary>
    internal static unsafe char* StringToHGlobal(string @string)
    {
        return (char*)Marshal.StringToHGlobalUni(@string).ToPointer();
    }

    internal static unsafe app_core.service_manager.IServiceManager* PassThroughServiceManager(app_core.service_manager.IServiceManager* @object)
    {
        return @object;
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* PassThroughStorageHandler(app_core.service_manager.IDataStorageHandler* @object)
    {
        return @object;
    }

    internal static unsafe pelnelix.RegistryRef* ConstructRegistryRef(pelnelix.RegistryRef* self, pelnelix.attach_ref_t unused, pelnelix.IServiceRegistry* p)
    {
        *(pelnelix.IServiceRegistry**)self = p;
        return self;
    }

    internal static unsafe pelnelix.types.PointerRange* InitRangeCopy(pelnelix.types.PointerRange* self, native_arrays.SingleUintArray* r)
    {
        *(uint**)self = (uint*)r;
        *(uint**)((byte*)self + 4) = (uint*)((byte*)r + 4);
        return self;
    }

    internal static unsafe byte* CopyBytesForward(byte* begin, byte* end, byte* @out)
    {
        uint count = (uint)(end - begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return @out + count;
    }

    /// <summary>
    /// The two tag arguments only choose this overload and are never read; the pointer is returned
    /// unchanged.
    /// </summary>
    internal static unsafe pelnelix.IServiceLocator* ConstructServiceLocatorRef(std.IdentityCastTag unusedSelector, pelnelix.IServiceLocator* @object, pelnelix.mpl_v2.ServiceLocatorTag unusedTag)
    {
        return @object;
    }

    /// <summary>
    /// Unlike ExchangeRegistry, the new value is read through a pointer, so the caller's source
    /// slot keeps its value.
    /// </summary>
    internal static unsafe std.TreeNode* ExchangeNodePointer(std.TreeNode** val, std.TreeNode** newVal)
    {
        std.TreeNode* old = *val;
        *val = *newVal;
        return old;
    }

    /// <summary>
    /// Destroys the wide string stored at offset 16 before releasing the 52-byte node block, so
    /// DestroyTreeNodes cleans up each node's value as it frees the node.
    /// </summary>
    internal static unsafe void FreeTreeNode(std.TreeAllocator* allocator, std.TreeNode* node)
    {
        std.NodeValue* value = (std.NodeValue*)((byte*)node + 16);
        DestroyWideString((pelnelix.types.BasicString*)value);
        delete((void*)node, 52u);
    }

    internal static unsafe void DoNothingNodeRef(std.TreeNode** obj)
    {
    }

    internal static unsafe char* CopyWideChars2(char* begin, char* end, char* @out)
    {
        uint count = (uint)((byte*)end - (byte*)begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return (char*)((byte*)@out + count);
    }

    /// <summary>
    /// Both accessors return the options block that starts at offset 4, just after the leading uint
    /// written by InitFormatState.
    /// </summary>
    internal static unsafe pelnelix.stream.format_options_t* GetFormatOptions(pelnelix.stream.FormatState* state)
    {
        return (pelnelix.stream.format_options_t*)((byte*)state + 4);
    }

    internal static unsafe pelnelix.stream.format_options_t* GetFormatOptionsPointer(pelnelix.stream.FormatState* state)
    {
        return (pelnelix.stream.format_options_t*)((byte*)state + 4);
    }

    /// <summary>
    /// Writes the value into the first word and then the default options: width 0, radix 10,
    /// precision -1 (no limit), alignment 1 (fill before the text), fill code point 32 (a space).
    /// It also clears the byte at offset 20.
    /// </summary>
    internal static unsafe pelnelix.stream.FormatState* InitFormatState(pelnelix.stream.FormatState* self, uint value)
    {
        byte* options = (byte*)self + 4;
        *(uint*)self = value;
        *(int*)options = 0;
        *(int*)(options + 4) = 10;
        *(int*)(options + 8) = -1;
        *(int*)(options + 12) = 1;
        *(int*)(options + 16) = 32;
        *(sbyte*)(options + 20) = 0;
        return self;
    }

    internal static unsafe pelnelix.stream.format_options_t* GetStreamFormatOptions(pelnelix.stream.FormatStream* stream)
    {
        return (pelnelix.stream.format_options_t*)((byte*)stream + 4);
    }

    /// <summary>
    /// The stream's first word is a pointer to the target string, not the string itself.
    /// </summary>
    internal static unsafe pelnelix.types.BasicString* GetStreamBuffer(pelnelix.stream.FormatStream* stream)
    {
        return *(pelnelix.types.BasicString**)stream;
    }

    /// <summary>
    /// Scans exactly n bytes and does not stop at a NUL. It returns the first match, or null when
    /// there is none, including when n is 0.
    /// </summary>
    internal static unsafe sbyte* FindCharInBuffer(sbyte* p, uint n, sbyte c)
    {
        for (; n != 0u; --n, ++p)
        {
            if (*p == c)
            {
                return p;
            }
        }
        return null;
    }

    internal static unsafe pelnelix.stream.detail.CountDetail* InitCountDetail(pelnelix.stream.detail.CountDetail* self, uint value)
    {
        *(uint*)self = value;
        return self;
    }

    /// <summary>
    /// The alignment at offset 12 decides where the fill goes: negative puts it after the text,
    /// zero between the prefix and the text, and positive before the prefix. The width at offset 0
    /// covers the prefix and text together, and the fill code point comes from offset 16.
    /// </summary>
    internal static unsafe uint FormatNarrowWithPadding(pelnelix.types.BasicString* os, pelnelix.stream.format_options_t* options, sbyte* str, uint n, char* prefix, uint prefix_len)
    {
        int direction = *(int*)((byte*)options + 12);
        bool padRight = direction < 0;
        bool padMiddle = direction == 0;
        bool padLeft = !padRight && !padMiddle;
        uint written = 0u;
        uint width = *(uint*)options;
        // Example: width 8 with 3 chars of text and a 2-char prefix gives 3 fill code points. When
        // the width is not larger than text plus prefix, no fill is written.
        uint padLength = width > n + prefix_len ? width - n - prefix_len : 0u;
        if (padLeft && padLength != 0u)
        {
            // Plain assignment is enough here because nothing has been counted yet.
            written = WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        if (prefix_len != 0u)
        {
            AppendCharRangeTagged(os, prefix, prefix + prefix_len, new std.forward_iterator_tag());
            written += prefix_len;
        }
        if (padMiddle && padLength != 0u)
        {
            written += WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        // The narrow text goes through WriteWidenedChars, and the count that call returns is added
        // instead of n.
        written += WriteWidenedChars(os, str, n, new pelnelix.mpl_v2.WideOutputTag());
        if (padRight && padLength != 0u)
        {
            written += WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        return written;
    }

    internal static unsafe char* IntPtrToCharPointer(IntPtr intPtr)
    {
        return (char*)intPtr.ToPointer();
    }

    internal static unsafe app_core.service_manager.IServiceManager* ConstructServiceManager(std.IdentityCastTag unusedSelector, app_core.service_manager.IServiceManager* @object, pelnelix.mpl_v2.ServiceManagerTag unusedTag)
    {
        return @object;
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* ConstructStorageHandler(std.IdentityCastTag unusedSelector, app_core.service_manager.IDataStorageHandler* @object, pelnelix.mpl_v2.DataStorageHandlerTag unusedTag)
    {
        return @object;
    }

    internal static unsafe pelnelix.IServiceRegistry* PassThroughRegistry(pelnelix.IServiceRegistry* @object)
    {
        return @object;
    }

    internal static unsafe uint* GetRangeBeginPointer(native_arrays.SingleUintArray* r)
    {
        return (uint*)r;
    }

    internal static unsafe uint* GetRangeEndPointer(native_arrays.SingleUintArray* r)
    {
        return (uint*)((byte*)r + 4);
    }

    internal static unsafe byte* CopyBytesOut(byte* begin, byte* end, byte* @out)
    {
        uint count = (uint)(end - begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return @out + count;
    }

    internal static unsafe std.NodeValue* PassThroughNodeValue(std.NodeValue* value)
    {
        return value;
    }

    /// <summary>
    /// Destroys only the string inside the value; the allocator argument is not used.
    /// </summary>
    internal static unsafe void DestroyNodeValueWithAllocator(std.TreeAllocator* allocator, std.NodeValue* value)
    {
        DestroyWideString((pelnelix.types.BasicString*)value);
    }

    internal static unsafe char* CopyCharsOut(char* begin, char* end, char* @out)
    {
        uint count = (uint)((byte*)end - (byte*)begin);
        if (count != 0u)
        {
            memmove((void*)@out, (void*)begin, count);
        }
        return (char*)((byte*)@out + count);
    }

    /// <summary>
    /// Always destroys the string at self, and bit 0 of flags also frees the 36-byte block. The
    /// returned pointer is self either way, so after a free it no longer points at live memory.
    /// </summary>
    internal static unsafe void* DeleteNodeValue(std.NodeValue* self, uint flags)
    {
        DestroyWideString((pelnelix.types.BasicString*)self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 36u);
        }
        return (void*)self;
    }

    internal static unsafe void DestroyNodeValue(std.NodeValue* self)
    {
        DestroyWideString((pelnelix.types.BasicString*)self);
    }

    /// <summary>
    /// Returns n, the number of chars passed in, whatever AppendCharRangeTagged does.
    /// </summary>
    internal static unsafe uint WriteWideChars(pelnelix.types.BasicString* stream, char* str, uint n)
    {
        AppendCharRangeTagged(stream, str, str + n, new std.forward_iterator_tag());
        return n;
    }

    internal static unsafe void AppendWideChars(pelnelix.types.BasicString* cont, char* str, uint n)
    {
        AppendCharRangeTagged(cont, str, str + n, new std.forward_iterator_tag());
    }

    /// <summary>
    /// The size and data pointer are read after EnsureCapacity, so they reflect whatever that call left. A
    /// target shorter than the current size truncates without filling. The write at data[n] needs
    /// room for n + 1 chars.
    /// </summary>
    internal static unsafe void FillStringChars(pelnelix.types.BasicString* self, uint n, char c)
    {
        EnsureCapacity(self, n);
        uint size = *(uint*)((byte*)self + 4);
        char* data = *(char**)self;
        if (n > size)
        {
            char* dest = data + size;
            for (uint remaining = n - size; remaining != 0u; --remaining, ++dest)
            {
                *dest = c;
            }
        }
        *(uint*)((byte*)self + 4) = n;
        data[n] = '\0';
    }

    /// <summary>
    /// Writes n copies of c and returns the start of the buffer rather than its end.
    /// </summary>
    internal static unsafe char* FillCharBuffer(char* s, uint n, char c)
    {
        char* dest = s;
        for (uint remaining = n; remaining != 0u; --remaining, ++dest)
        {
            *dest = c;
        }
        return s;
    }

    /// <summary>
    /// Returns the word at offset 8; the size is at offset 4 and the data pointer at offset 0.
    /// </summary>
    internal static unsafe uint GetStringBufferSize(pelnelix.types.BasicString* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe uint* DereferenceUintIterator(pelnelix.ef unusedTag, uint** it)
    {
        return *it;
    }

    internal static unsafe uint WriteUintFill(pelnelix.types.BasicString* stream, uint n, uint ch)
    {
        return WriteRepeatedCodePoint(stream, n, ch, new pelnelix.mpl_v2.WideOutputTag());
    }

    internal static unsafe uint WriteNarrowChars(pelnelix.types.BasicString* stream, sbyte* str, uint n)
    {
        return WriteWidenedChars(stream, str, n, new pelnelix.mpl_v2.WideOutputTag());
    }

    /// <summary>
    /// Follows the same layout and alignment rules as FormatNarrowWithPadding, except that the text
    /// is already wide. It is appended as it is, so exactly n is added to the count for it.
    /// </summary>
    internal static unsafe uint FormatWideWithPadding(pelnelix.types.BasicString* os, pelnelix.stream.format_options_t* options, char* str, uint n, char* prefix, uint prefix_len)
    {
        int direction = *(int*)((byte*)options + 12);
        bool padRight = direction < 0;
        bool padMiddle = direction == 0;
        bool padLeft = !padRight && !padMiddle;
        uint written = 0u;
        uint width = *(uint*)options;
        uint padLength = width > n + prefix_len ? width - n - prefix_len : 0u;
        if (padLeft && padLength != 0u)
        {
            written = WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        if (prefix_len != 0u)
        {
            AppendCharRangeTagged(os, prefix, prefix + prefix_len, new std.forward_iterator_tag());
            written += prefix_len;
        }
        if (padMiddle && padLength != 0u)
        {
            written += WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        AppendCharRangeTagged(os, str, str + n, new std.forward_iterator_tag());
        written += n;
        if (padRight && padLength != 0u)
        {
            written += WriteRepeatedCodePoint(os, padLength, *(uint*)((byte*)options + 16), new pelnelix.mpl_v2.WideOutputTag());
        }
        return written;
    }

    /// <summary>
    /// The radix is read from offset 4 of the options (10 after InitFormatState), and no prefix is
    /// passed.
    /// </summary>
    internal static unsafe uint FormatUint(pelnelix.types.BasicString* os, pelnelix.stream.format_options_t* options, uint value)
    {
        uint radix = *(uint*)((byte*)options + 4);
        return FormatUintInRadix(os, options, value, radix, null, 0u);
    }

    /// <summary>
    /// The result is in chars, while CharDistance returns bytes for the same pair of pointers.
    /// </summary>
    internal static unsafe int CountChars(char* first, char* last)
    {
        return (int)(last - first);
    }

    internal static unsafe pelnelix.IServiceRegistry* ConstructServiceRegistry(std.IdentityCastTag unusedSelector, pelnelix.IServiceRegistry* @object, pelnelix.mpl_v2.ServiceRegistryTag unusedTag)
    {
        return @object;
    }

    internal static unsafe uint* GetRangeFirstPointer(native_arrays.SingleUintArray* r)
    {
        return (uint*)r;
    }

    internal static unsafe uint* GetRangeLastPointer(native_arrays.SingleUintArray* r)
    {
        return (uint*)((byte*)r + 4);
    }

    internal static unsafe uint ByteDistance(byte* begin, byte* end)
    {
        return (uint)(end - begin);
    }

    /// <summary>
    /// Returns a byte count: a 3-char range gives 6.
    /// </summary>
    internal static unsafe uint CharDistance(char* begin, char* end)
    {
        return (uint)((byte*)end - (byte*)begin);
    }

    internal static unsafe pelnelix.types.BasicString* AppendCharRange(pelnelix.types.BasicString* self, char* first, char* last)
    {
        AppendCharRangeTagged(self, first, last, new std.forward_iterator_tag());
        return self;
    }

    internal static unsafe void FillWideChars(pelnelix.mpl_v2.WideCharTraitsTag unusedTag, char* s, uint n, char c)
    {
        for (; n != 0u; --n, ++s)
        {
            *s = c;
        }
    }

    /// <summary>
    /// Code points up to 0xFFFF are stored as one unit. Above that, 0x10000 is subtracted and the
    /// 20-bit remainder is split into a high and a low surrogate. For U+1F600, 0xF600 &gt;&gt; 10 =
    /// 0x3D gives 0xD83D and 0xF600 &amp; 0x3FF = 0x200 gives 0xDE00. Beyond 0x10FFFF nothing is
    /// written and 0 is returned.
    /// </summary>
    internal static unsafe uint EncodeUtf16(uint wc, char* s)
    {
        if (wc <= 0xFFFFu)
        {
            *s = (char)wc;
            return 1u;
        }
        if (wc <= 0x10FFFFu)
        {
            wc -= 0x10000u;
            s[0] = (char)((wc >> 10) + 0xD800u);
            s[1] = (char)((wc & 0x3FFu) + 0xDC00u);
            return 2u;
        }
        return 0u;
    }

    /// <summary>
    /// Gives the number of units EncodeUtf16 writes for the value: 1, 2, or 0 for values past
    /// 0x10FFFF.
    /// </summary>
    internal static uint Utf16LengthOfCodePoint(uint wc)
    {
        if (wc <= 0xFFFFu)
        {
            return 1u;
        }
        return wc > 0x10FFFFu ? 0u : 2u;
    }

    internal static unsafe uint* GetRangeFirstAddress(native_arrays.SingleUintArray* range)
    {
        return (uint*)range;
    }

    internal static unsafe uint* GetRangeLastAddress(native_arrays.SingleUintArray* range)
    {
        return (uint*)((byte*)range + 4);
    }

    /// <summary>
    /// The count is in chars. Data is written starting at data + size, followed by a terminator, so
    /// after the EnsureExtraCapacity call the buffer must hold count + 1 more chars. An empty range leaves the
    /// string and its terminator untouched.
    /// </summary>
    internal static unsafe void AppendCharRangeTagged(pelnelix.types.BasicString* self, char* first, char* last, std.forward_iterator_tag unusedTag)
    {
        uint count = (uint)(last - first);
        if (count > 0u)
        {
            EnsureExtraCapacity(self, 0, count);
            uint size = *(uint*)((byte*)self + 4);
            char* dest = *(char**)self + size;
            for (; first != last; ++first, ++dest)
            {
                *dest = *first;
            }
            *dest = '\0';
            *(uint*)((byte*)self + 4) = size + count;
        }
    }

    /// <summary>
    /// Grows the string by n copies of ch by asking FillStringChars for a target size of the
    /// current size plus n. When n is 0 the string is left untouched, and n is always returned.
    /// </summary>
    internal static unsafe uint WriteRepeatedChar(pelnelix.types.BasicString* stream, uint n, char ch)
    {
        if (n > 0u)
        {
            FillStringChars(stream, *(uint*)((byte*)stream + 4) + n, ch);
        }
        return n;
    }

    /// <summary>
    /// Accepts only values up to 0xFFFF, so EncodeUtf16 writes a single unit here. Larger values
    /// return false and leave the output untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryEncodeUtf16(uint* @in, char* @out)
    {
        uint wc = *@in;
        if (wc > 0xFFFFu)
        {
            return false;
        }
        EncodeUtf16(wc, @out);
        return true;
    }

    internal static unsafe uint CopyUint(uint* src_begin, uint* src_end, uint* dst)
    {
        *dst = *src_begin;
        return 1u;
    }

    internal static unsafe std.StringHandle* ConstructStringFromAllocator(std.StringHandle* self, std.StringHandle* allocator)
    {
        return self;
    }

    internal static unsafe std.StringHandle* PassThroughStringHandle(std.StringHandle* arg)
    {
        return arg;
    }

    internal static unsafe std.StringHandle* PassThroughStringHandleAlt(std.StringHandle* arg)
    {
        return arg;
    }

    internal static unsafe std.StringHandle* PassThroughStringHandleSecond(std.StringHandle* arg)
    {
        return arg;
    }

    internal static unsafe std.StringStorage* PassThroughStringStorage(std.StringStorage* value)
    {
        return value;
    }

    internal static unsafe std.StringStorage* PassThroughStringStorageAlt(std.StringStorage* value)
    {
        return value;
    }

    /// <summary>
    /// Keeps only the low byte, as a signed value: 0x1FF becomes -1.
    /// </summary>
    internal static unsafe sbyte ReadSbyteMeta(int* meta)
    {
        return (sbyte)(*meta);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualInts(int* left, int* right)
    {
        return *left == *right;
    }

    /// <summary>
    /// The cast through byte keeps the result between 0 and 255, so a char stored as -1 yields 255.
    /// </summary>
    internal static unsafe int ReadByteChar(sbyte* ch)
    {
        return (byte)(*ch);
    }

    internal static int ReturnNegativeOne()
    {
        return -1;
    }

    internal static unsafe void NoOpSbytePointerRef(sbyte** obj)
    {
    }

    internal static unsafe std.StringHandle* PassThroughStringHandleThird(std.StringHandle* self)
    {
        return self;
    }

    internal static unsafe std.StringStorage.StorageBuffer* PassThroughStorageBuffer(std.StringStorage.StorageBuffer* self)
    {
        return self;
    }

    internal static unsafe void NoOpStorageBuffer(std.StringStorage.StorageBuffer* self)
    {
    }

    internal static unsafe void NoOpStringStorage(std.StringStorage* self)
    {
    }

    internal static unsafe void NoOpStringProxy(std.StringProxy* self)
    {
    }

    internal static unsafe std._Fake_proxy_ptr_impl* PassThroughFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return self;
    }

    /// <summary>
    /// Resets to an empty inline string: the size at offset 16 becomes 0, the capacity at offset 20
    /// becomes 15, and the first inline byte becomes the terminator.
    /// </summary>
    internal static unsafe void ResetStringState(std.StringCompact* self)
    {
        *(uint*)((byte*)self + 16) = 0u;
        *(uint*)((byte*)self + 20) = 15u;
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Measures the string up to its NUL and passes the pointer and length to ConstructStdString;
    /// the NUL is not counted.
    /// </summary>
    internal static unsafe std.StringCompact* AssignCString(std.StringCompact* self, sbyte* ptr)
    {
        sbyte* end = ptr;
        while (*end != 0)
        {
            ++end;
        }
        return ConstructStdString(self, ptr, (uint)(end - ptr));
    }

    internal static unsafe void NoOpFakeProxy(std._Fake_proxy_ptr_impl* self)
    {
    }

    /// <summary>
    /// A capacity of 16 or more at offset 20 means offset 0 holds a pointer to the text. Below
    /// that, the text sits inline at the start of the object, which is the case after
    /// ResetStringState sets the capacity to 15.
    /// </summary>
    internal static unsafe sbyte* GetStorageData(std.StringStorage* self)
    {
        return *(uint*)((byte*)self + 20) >= 16u ? *(sbyte**)self : (sbyte*)self;
    }

    /// <summary>
    /// The first argument is the destination, and memmove returns it, so the result is first1.
    /// </summary>
    internal static unsafe sbyte* CopyMemoryForward(sbyte* first1, sbyte* first2, uint count)
    {
        return (sbyte*)memmove((void*)first1, (void*)first2, count);
    }

    internal static unsafe uint MaxStringSize(std.StringHandle* self)
    {
        return uint.MaxValue;
    }

    internal static unsafe std.StringHandle* CastProxyToStringHandle(std.StringProxy* self)
    {
        return (std.StringHandle*)self;
    }

    internal static unsafe std.StringHandle* CastCompactToStringHandle(std.StringCompact* self)
    {
        return (std.StringHandle*)self;
    }

    internal static unsafe uint GetMaxCompactSize(std.StringCompact* self)
    {
        return 2147483647u;
    }

    internal static unsafe std.StringHandle* CastProxyToStringHandleAlt(std.StringProxy* self)
    {
        return (std.StringHandle*)self;
    }

    internal static unsafe std.StringHandle* CastCompactToStringHandleAlt(std.StringCompact* self)
    {
        return (std.StringHandle*)self;
    }

    internal static uint IdentityCount(uint count)
    {
        return count;
    }

    /// <summary>
    /// Sizes of 4096 bytes or more go to AllocateAligned, smaller nonzero sizes go to OperatorNew,
    /// and 0 returns null without allocating.
    /// </summary>
    internal static unsafe sbyte* AllocateStringBuffer(std.StringHandle* self, uint count)
    {
        void* buffer;
        if (count >= 4096u)
        {
            buffer = AllocateAligned(count);
        }
        else if (count != 0u)
        {
            buffer = OperatorNew(count);
        }
        else
        {
            buffer = null;
        }
        return (sbyte*)buffer;
    }

    internal static unsafe void CopyByte(sbyte* left, sbyte* right)
    {
        *left = *right;
    }

    internal static unsafe sbyte** PassThroughSbytePointerRef(sbyte** value)
    {
        return value;
    }

    internal static unsafe sbyte** PassThroughSbytePointerArg(sbyte** arg)
    {
        return arg;
    }

    internal static unsafe void AssignSbytePointer(sbyte** obj, sbyte** value)
    {
        *obj = *value;
    }

    internal static uint IdentityLength(uint length)
    {
        return length;
    }

    internal static unsafe uint GetCStringLength(sbyte* first)
    {
        sbyte* end = first;
        while (*end != 0)
        {
            ++end;
        }
        return (uint)(end - first);
    }

    /// <summary>
    /// Works like AssignCString, but gives the measured length to AssignStdString.
    /// </summary>
    internal static unsafe std.StringCompact* AssignCStringAlt(std.StringCompact* self, sbyte* ptr)
    {
        sbyte* end = ptr;
        while (*end != 0)
        {
            ++end;
        }
        return AssignStdString(self, ptr, (uint)(end - ptr));
    }

    internal static unsafe uint* MaxUintPointer(uint* left, uint* right)
    {
        return *left >= *right ? left : right;
    }

    /// <summary>
    /// Returns the pointer whose target holds the smaller value; when the values are equal, left is
    /// returned.
    /// </summary>
    internal static unsafe uint* MinUintPointer(uint* left, uint* right)
    {
        return *right >= *left ? left : right;
    }

    internal static int GetMaxInt()
    {
        return int.MaxValue;
    }

    /// <summary>
    /// Allocates 35 extra bytes, rounds raw + 35 down to a multiple of 32, and stores the raw
    /// pointer in the pointer-sized slot just below that aligned address. Example: raw 0x1004 gives
    /// 0x1027, which rounds down to 0x1020.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint bytes)
    {
        uint total = bytes + 35u;
        // Checks for unsigned overflow: if bytes + 35 wraps, the sum is not larger than bytes, and
        // ThrowBadArrayNewLength is called. For example, 0xFFFFFFF0 wraps to 0x13.
        if (total <= bytes)
        {
            ThrowBadArrayNewLength();
        }
        void* raw = OperatorNew(total);
        if (raw != null)
        {
            void* aligned = (void*)(((ulong)raw + 35UL) & ~31UL);
            *((void**)aligned - 1) = raw;
            return aligned;
        }
        // A null raw block goes to _invalid_parameter_noinfo_noreturn; the null return after it
        // runs only if that call returns.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    internal static unsafe void* AllocateRaw(uint bytes)
    {
        return OperatorNew(bytes);
    }

    /// <summary>
    /// Uses the same size split as AllocateStringBuffer: 4096 bytes or more are aligned, 1 to 4095
    /// use plain allocation, and 0 gives null.
    /// </summary>
    internal static unsafe void* AllocateSized(uint bytes)
    {
        if (bytes >= 4096u)
        {
            return AllocateAligned(bytes);
        }
        if (bytes != 0u)
        {
            return OperatorNew(bytes);
        }
        return null;
    }

    internal static unsafe void* PlacementNew(uint size, void* where)
    {
        return where;
    }

    internal static unsafe pelnelix.IAllocator* GetAllocatorInterface(pelnelix.AllocatorRef* self)
    {
        return *(pelnelix.IAllocator**)self;
    }

    /// <summary>
    /// Reorders the arguments for Win32 HeapAlloc, which takes the heap, then the flags, then the
    /// size. Without an exception-raising flag it returns null on failure.
    /// </summary>
    internal static unsafe void* HeapAllocWithFlags(void* heap, uint size, uint flags)
    {
        return HeapAlloc(heap, flags, size);
    }

    internal static unsafe void* HeapAllocDefault(uint size)
    {
        return HeapAlloc(GetProcessHeap(), 0u, size);
    }

    internal static unsafe void* HeapAllocAligned(uint bytes, uint alignment)
    {
        return HeapAlloc(GetProcessHeap(), 0u, bytes);
    }

    /// <summary>
    /// HeapFree returns nonzero on success, which is mapped here to true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HeapFreeWithFlags(void* heap, void* ptr, uint flags)
    {
        return HeapFree(heap, flags, ptr) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HeapFreeDefault(void* ptr)
    {
        return HeapFree(GetProcessHeap(), 0u, ptr) != 0;
    }

    internal static unsafe void HeapFreeAligned(void* ptr, uint bytes, uint alignment)
    {
        HeapFree(GetProcessHeap(), 0u, ptr);
    }

    /// <summary>
    /// Uses the same threshold of 16 as GetStorageData: true when the capacity means offset 0 holds
    /// a pointer to the text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLongStringStorage(std.StringStorage* self)
    {
        return *(uint*)((byte*)self + 20) >= 16u;
    }

    internal static unsafe sbyte* PassThroughSbytePointerB(sbyte* ptr)
    {
        return ptr;
    }

    internal static unsafe sbyte* GetStorageDataAlt(std.StringStorage* self)
    {
        return *(uint*)((byte*)self + 20) >= 16u ? *(sbyte**)self : (sbyte*)self;
    }

    internal static unsafe sbyte* GetCompactData(std.StringCompact* self)
    {
        return *(uint*)((byte*)self + 20) >= 16u ? *(sbyte**)self : (sbyte*)self;
    }

    internal static unsafe void NoOpContainerBase(std._Container_base0* self)
    {
    }

    internal static unsafe void NoOpContainerBaseWithAllocator(std._Container_base0* self, std._Fake_allocator* allocator)
    {
    }

    internal static unsafe pelnelix.IAllocator** PassThroughAllocatorRef(pelnelix.IAllocator** arg)
    {
        return arg;
    }

    internal static unsafe void SwapAllocatorRefs(pelnelix.IAllocator** left, pelnelix.IAllocator** right)
    {
        pelnelix.IAllocator* tmp = *left;
        *left = *right;
        *right = tmp;
    }

    /// <summary>
    /// Swaps the allocator pointers held in the first word of each handle.
    /// </summary>
    internal static unsafe void SwapAllocators(pelnelix.AllocatorRef* self, pelnelix.AllocatorRef* other)
    {
        pelnelix.IAllocator* tmp = *(pelnelix.IAllocator**)self;
        *(pelnelix.IAllocator**)self = *(pelnelix.IAllocator**)other;
        *(pelnelix.IAllocator**)other = tmp;
    }

    internal static unsafe pelnelix.IAllocator* GetAllocator(pelnelix.AllocatorRef* self)
    {
        return *(pelnelix.IAllocator**)self;
    }

    internal static unsafe pelnelix.IAllocator* GetAllocatorAlt(pelnelix.AllocatorRef* self)
    {
        return *(pelnelix.IAllocator**)self;
    }

    internal static unsafe pelnelix.IAllocator* GetAllocatorSecond(pelnelix.AllocatorRef* self)
    {
        return *(pelnelix.IAllocator**)self;
    }

    internal static unsafe pelnelix.AllocatorRef* PassThroughAllocatorRefHandle(pelnelix.AllocatorRef* arg)
    {
        return arg;
    }

    internal static unsafe pelnelix.IAllocator* ConstructAllocator(std.IdentityCastTag unusedSelector, pelnelix.IAllocator* @object, pelnelix.mpl_v2.AllocatorTag unusedTag)
    {
        return @object;
    }

    internal static unsafe pelnelix.IAllocator* PassThroughAllocator(pelnelix.IAllocator* @object)
    {
        return @object;
    }

    /// <summary>
    /// Stores the pointer as it is; the tag argument is not read.
    /// </summary>
    internal static unsafe pelnelix.AllocatorRef* ConstructAllocatorRef(pelnelix.AllocatorRef* self, pelnelix.attach_ref_t unused, pelnelix.IAllocator* p)
    {
        *(pelnelix.IAllocator**)self = p;
        return self;
    }

    /// <summary>
    /// Stores the new pointer and returns the old one, which is now held only by the caller.
    /// </summary>
    internal static unsafe pelnelix.IAllocator* ExchangeAllocator(pelnelix.IAllocator** val, pelnelix.IAllocator* newVal)
    {
        pelnelix.IAllocator* old = *val;
        *val = newVal;
        return old;
    }
}
