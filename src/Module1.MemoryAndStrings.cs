using System;
internal partial class Module1 {
// ---- Memory: allocators over the process heap, operator new, std containers' blocks ----
/// <summary>
/// The allocator pair of DefaultMemoryResource: HeapAllocAligned and HeapFreeAligned.
/// </summary>
internal static unsafe void* AllocateAligned(uint bytes, uint alignment)
{
return HeapAllocAligned(bytes, alignment);
}
internal static unsafe void FreeAligned(void* ptr, uint bytes, uint alignment)
{
HeapFreeAligned(ptr, bytes, alignment);
}
internal static unsafe void* OperatorNew(uint bytes)
{
return @new(bytes);
}
/// <summary>
/// Large blocks (4096 bytes or more) come from the aligned path, as in AllocateWideChars, AllocateTreeNodes and EightByteAllocatorAllocate.
/// </summary>
internal static unsafe void* AllocateLargeBlock(uint bytes)
{
return AllocateAligned(bytes);
}
/// <summary>
/// A count whose byte size does not fit in 32 bits (std::bad_array_new_length, a bad_alloc).
/// </summary>
internal static void ThrowBadArrayNewLength()
{
throw new OutOfMemoryException("bad array new length");
}
/// <summary>
/// The tree already holds its maximum element count (std::length_error).
/// </summary>
internal static void ThrowMapSetTooLong()
{
throw new InvalidOperationException("map/set too long");
}
/// <summary>
/// Growth of a container's capacity: at least doubled, up to maxSize, and never below needed.
/// </summary>
internal static uint GrowCapacity(uint capacity, uint needed, uint maxSize)
{
uint newCapacity = capacity > maxSize / 2 ? maxSize : capacity * 2;
return newCapacity < needed ? needed : newCapacity;
}
/// <summary>
/// Frees a block made by AllocateSized, AllocateWideChars or AllocateStringBuffer: from 4096 bytes on, the block
/// came from AllocateAligned, which keeps the raw pointer just below the aligned one and asked for 35
/// bytes more.
/// </summary>
internal static unsafe void DeallocateSized(void* ptr, uint bytes)
{
if (bytes >= 4096u)
{
delete(*(void**)(nint.Add((nint)ptr, -4)), bytes + 35);
}
else
{
delete(ptr, bytes);
}
}
/// <summary>
/// An abi_v1_allocator slot holds an IAllocator pointer that is carried along with the memory; the
/// memory itself comes from, and goes back to, the process heap. Counts are in elements (chars here).
/// </summary>
internal static unsafe char* AllocateChars(eka.abi_v1_allocator* allocator, uint count)
{
return (char*)(AllocateBytes(allocator, count * sizeof(char)));
}
internal static unsafe void FreeBytes(eka.abi_v1_allocator* allocator, void* data, uint count)
{
HeapFreeDefault(data);
}
/// <summary>
/// Journal items are 36 bytes each.
/// </summary>
internal static unsafe storage.JournalItemInfo* AllocateJournalItems(eka.abi_v1_allocator* allocator, uint n)
{
return (storage.JournalItemInfo*)(AllocateBytes(allocator, n * 36u));
}
internal static unsafe void FreeJournalItems(eka.abi_v1_allocator* allocator, uint first, uint n)
{
FreeBytes(allocator, (void*)(first), n);
}
/// <summary>
/// Copies the IAllocator pointer held in the slot; the module keeps no reference counts.
/// </summary>
internal static unsafe eka.AllocatorRef* CopyAllocatorRef(eka.AllocatorRef* self, eka.AllocatorRef* other)
{
CopyAllocatorBase((eka.detail.polymorphic_allocator_base*)(self), (eka.detail.polymorphic_allocator_base*)(other));
return self;
}
internal static unsafe void AssignAllocatorRef(eka.AllocatorRef* self, eka.AllocatorRef* other)
{
CopyAllocatorRef(self, other);
}
internal static unsafe void AssignAllocatorSlot(eka.AllocatorSlot* self, eka.AllocatorSlot* other)
{
CopyAllocatorRef((eka.AllocatorRef*)(self), (eka.AllocatorRef*)(other));
}
internal static unsafe void SwapAllocators(eka.abi_v1_allocator* self, eka.abi_v1_allocator* other)
{
SwapAllocators((eka.AllocatorRef*)(self), (eka.AllocatorRef*)(other));
}
/// <summary>
/// The strategy's service locator is its first field; no reference is added.
/// </summary>
internal static unsafe eka.ServiceStrategyBase* InitStrategyServiceLocator(eka.ServiceStrategyBase* self, eka.IServiceLocator* serviceLocator)
{
*(int*)(self) = (int)serviceLocator;
return self;
}
// ---- Tree (std::map/std::set): node links left 0, parent 4, right 8, is-nil byte 13 ----
/// <summary>
/// Frees every node under the head (the root is the head's parent), then the head, whose value was
/// never built.
/// </summary>
internal static unsafe void DestroyTree(std.TreeHead* self, std.TreeAllocator* allocator)
{
std.TreeNode* head = (std.TreeNode*)(*(int*)(self));
DestroyTreeNodes(self, allocator, (std.TreeNode*)(*(int*)(nint.Add((nint)head, 4))));
DeallocateTreeNode(allocator, head);
}
/// <summary>
/// Steps an iterator to the next node in order: the leftmost node of the right subtree, or else the
/// first ancestor reached from a left child (the head after the last node).
/// </summary>
internal static unsafe std.StringMapUncheckedConstIterator* AdvanceTreeIterator(std.StringMapUncheckedConstIterator* self)
{
nint node = *(int*)(self);
nint right = *(int*)(nint.Add(node, 8));
if (*(sbyte*)(nint.Add(right, 13)) == 0)
{
node = right;
while (*(sbyte*)(nint.Add(*(int*)(node), 13)) == 0)
{
node = *(int*)(node);
}
}
else
{
nint parent = *(int*)(nint.Add(node, 4));
while (*(sbyte*)(nint.Add(parent, 13)) == 0 && node == *(int*)(nint.Add(parent, 8)))
{
node = parent;
parent = *(int*)(nint.Add(node, 4));
}
node = parent;
}
*(int*)(self) = (int)node;
return self;
}
// ---- Journal item vector (36-byte items: a string, then the change status at 32) ----
internal static unsafe void InitJournalItems(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
{
for (; begin != end; begin = (storage.JournalItemInfo*)(nint.Add((nint)begin, 36)))
{
ConstructWideString((eka.types.WideString*)(begin));
ConstructDefaultChangeStatus((eka.ChangeStatusValue*)(nint.Add((nint)begin, 32)));
}
}
/// <summary>
/// Move-constructs the items into raw memory at out: each new string takes the old one's buffer,
/// which is left empty but still to be destroyed. Returns the end of the items written.
/// </summary>
internal static unsafe storage.JournalItemInfo* MoveJournalItems(storage.JournalItemInfo* begin, storage.JournalItemInfo* end, storage.JournalItemInfo* @out)
{
for (; begin != end; begin = (storage.JournalItemInfo*)(nint.Add((nint)begin, 36)), @out = (storage.JournalItemInfo*)(nint.Add((nint)@out, 36)))
{
ConstructWideString((eka.types.WideString*)(@out));
SwapBuffers((eka.types.BasicString*)(@out), (eka.types.BasicString*)(begin));
*(int*)(nint.Add((nint)@out, 32)) = *(int*)(nint.Add((nint)begin, 32));
}
return @out;
}
/// <summary>
/// The growing path of AppendDefaultJournalItems: a new block of at least twice the capacity takes the moved items and n new
/// ones, and the old block is released with the allocator at offset 12.
/// </summary>
internal static unsafe void GrowAndAppendJournalItems(eka.types.JournalItemVector* self, eka.vector_detail.inserter_default_1_t* inserter, uint n)
{
storage.JournalItemInfo* data = (storage.JournalItemInfo*)(*(int*)(self));
storage.JournalItemInfo* last = (storage.JournalItemInfo*)(*(int*)(nint.Add((nint)self, 4)));
uint size = GetJournalItemCount(self);
uint capacity = GetJournalVectorCapacity(AsJournalVectorBounds(self));
if (n > GetMaxJournalItemCount(self) - size)
{
ThrowBadArrayNewLength();
}
uint newCapacity = GrowCapacity(capacity, size + n, GetMaxJournalItemCount(self));
eka.abi_v1_allocator* allocator = (eka.abi_v1_allocator*)(nint.Add((nint)self, 12));
storage.JournalItemInfo* block = AllocateJournalItems(allocator, newCapacity);
DefaultInsertJournalItems(inserter, MoveJournalItems(data, last, block), n);
if (data != null)
{
DestroyJournalItemsReverse(data, last);
FreeJournalItems(allocator, (uint)(data), capacity);
}
SetJournalVectorStorageAndSize(AsJournalVectorBounds(self), block, size + n, newCapacity);
}
// ---- Native wide strings: data 0, length 4, capacity 8, allocator 12, 7 inline chars at 16 ----
/// <summary>
/// The destructor: a heap buffer goes back to its allocator, inline storage needs nothing.
/// </summary>
internal static unsafe void DestroyWideString(eka.types.BasicString* self)
{
MoveToDeleter((eka.types.InlineStorage*)(self), null);
}
internal static unsafe void DestroyWideString(eka.types.WideString* self)
{
DestroyWideString((eka.types.BasicString*)(self));
}
internal static unsafe void DestroyException(eka.Exception* self)
{
DestroyWideString(GetExceptionPayload(self));
}
/// <summary>
/// Compares the chars as unsigned values, then the lengths: below zero when self sorts first.
/// </summary>
internal static unsafe int CompareWideStrings(eka.types.WideString* self, eka.types.WideString* other)
{
char* left = (char*)(*(int*)(self));
char* right = (char*)(*(int*)(other));
uint leftLength = (uint)(*(int*)(nint.Add((nint)self, 4)));
uint rightLength = (uint)(*(int*)(nint.Add((nint)other, 4)));
uint count = leftLength < rightLength ? leftLength : rightLength;
for (uint i = 0; i < count; i++)
{
if (left[i] != right[i])
{
return left[i] < right[i] ? -1 : 1;
}
}
return leftLength < rightLength ? -1 : (leftLength > rightLength ? 1 : 0);
}
/// <summary>
/// Makes room for n chars and a terminator, keeping the chars and the length. The capacity at least
/// doubles, so repeated appends stay linear.
/// </summary>
internal static unsafe void EnsureCapacity(eka.types.BasicString* self, uint n)
{
uint capacity = (uint)(*(int*)(nint.Add((nint)self, 8)));
if (n <= capacity)
{
return;
}
uint newCapacity = GrowCapacity(capacity, n, GetMaxSize(self));
char* buffer = AllocateChars(self, newCapacity);
uint length = (uint)(*(int*)(nint.Add((nint)self, 4)));
CopyChars(buffer, (char*)(*(int*)(self)), length);
buffer[length] = (char)0;
MoveToDeleter((eka.types.InlineStorage*)(self), null);
*(int*)(self) = (int)buffer;
*(int*)(nint.Add((nint)self, 8)) = unchecked((int)(newCapacity));
}
/// <summary>
/// Room for count more chars after the current length. Its caller passes 0 in the middle, which is
/// not read.
/// </summary>
internal static unsafe void EnsureExtraCapacity(eka.types.BasicString* self, int unused, uint count)
{
EnsureCapacity(self, (uint)(*(int*)(nint.Add((nint)self, 4))) + count);
}
/// <summary>
/// The chars are copied before the old buffer is released, so s may point into self.
/// </summary>
internal static unsafe void AssignChars(eka.types.BasicString* self, char* s, uint n)
{
char* data = (char*)(*(int*)(self));
if (n > (uint)(*(int*)(nint.Add((nint)self, 8))))
{
data = AllocateChars(self, n);
CopyChars(data, s, n);
MoveToDeleter((eka.types.InlineStorage*)(self), null);
*(int*)(self) = (int)data;
*(int*)(nint.Add((nint)self, 8)) = unchecked((int)(n));
}
else
{
CopyChars(data, s, n);
}
data[n] = (char)0;
*(int*)(nint.Add((nint)self, 4)) = unchecked((int)(n));
}
/// <summary>
/// Move assignment: self releases its buffer, then takes other's content and allocator, leaving
/// other empty on its inline buffer.
/// </summary>
internal static unsafe void AssignInlineStorage(eka.types.InlineStorage* self, eka.types.InlineStorage* other)
{
if (self == other)
{
return;
}
MoveToDeleter(self, null);
InitInlineStorage(self);
SwapBuffers((eka.types.BasicString*)(self), (eka.types.BasicString*)(other));
}
internal static unsafe eka.types.BasicString* AppendCharsWithCount(eka.types.BasicString* self, char* s, uint n)
{
return AppendCharRange(self, s, s + n);
}
/// <summary>
/// Replaces erase chars at pos with count copies of ch; ResizeBuffer passes erase 0 and pos at the
/// end, which appends.
/// </summary>
internal static unsafe void AppendFillChars(eka.types.BasicString* self, char ch, uint count, uint erase, uint pos)
{
uint length = (uint)(*(int*)(nint.Add((nint)self, 4)));
uint newLength = length - erase + count;
EnsureCapacity(self, newLength);
char* data = (char*)(*(int*)(self));
CopyChars(data + pos + count, data + pos + erase, length - pos - erase);
FillCharBuffer(data + pos, count, ch);
data[newLength] = (char)0;
*(int*)(nint.Add((nint)self, 4)) = unchecked((int)(newLength));
}
// ---- Formatting into a wide string ----
/// <summary>
/// n copies of the fill code point; one outside the BMP is written as a surrogate pair each time.
/// Returns the chars written.
/// </summary>
internal static unsafe uint WriteRepeatedCodePoint(eka.types.BasicString* os, uint n, uint ch, eka.mpl_v2.WideOutputTag tag)
{
char* units = stackalloc char[2];
uint unitCount = EncodeUtf16(ch, units);
if (unitCount == 1)
{
return WriteRepeatedChar(os, n, units[0]);
}
for (uint i = 0; i < n; i++)
{
AppendWideChars(os, units, unitCount);
}
return n * unitCount;
}
/// <summary>
/// Narrow text is widened byte by byte (zero-extended), so n bytes give n chars, as the padding
/// in FormatNarrowWithPadding counts them.
/// </summary>
internal static unsafe uint WriteWidenedChars(eka.types.BasicString* os, sbyte* str, uint n, eka.mpl_v2.WideOutputTag tag)
{
EnsureExtraCapacity(os, 0, n);
uint length = (uint)(*(int*)(nint.Add((nint)os, 4)));
char* dest = (char*)(*(int*)(os)) + length;
for (uint i = 0; i < n; i++)
{
dest[i] = (char)ReadByteChar(str + i);
}
dest[n] = (char)0;
*(int*)(nint.Add((nint)os, 4)) = unchecked((int)(length + n));
return n;
}
/// <summary>
/// Digits of value in radix (lower-case letters above 9), written with the padding rules of
/// FormatWideWithPadding.
/// </summary>
internal static unsafe uint FormatUintInRadix(eka.types.BasicString* os, eka.stream.format_options_t* options, uint value, uint radix, char* prefix, uint prefix_len)
{
char* digits = stackalloc char[32];
char* first = digits + 32;
do
{
uint digit = value % radix;
*--first = (char)(digit < 10 ? '0' + digit : 'a' + digit - 10);
value /= radix;
}
while (value != 0);
return FormatWideWithPadding(os, options, first, (uint)(digits + 32 - first), prefix, prefix_len);
}
/// <summary>
/// An interface id is written in hex after "0x" with the stream's options; direction 0 pads between
/// the prefix and the digits.
/// </summary>
internal static unsafe eka.stream.FormatStream* WriteFormatIdToStream(eka.stream.FormatStream* os, eka.format_iid* value)
{
char* prefix = stackalloc char[2];
prefix[0] = '0';
prefix[1] = 'x';
FormatUintInRadix(GetStreamBuffer(os), GetStreamFormatOptions(os), (uint)(*(int*)(value)), 16, prefix, 2);
return os;
}
// ---- std::string (buffer or pointer at 0, size 16, capacity 20; inline below 16) ----
/// <summary>
/// Builds the string from count bytes at ptr, without reading what self held before.
/// </summary>
internal static unsafe std.StringCompact* ConstructStdString(std.StringCompact* self, sbyte* ptr, uint count)
{
uint capacity = 15;
sbyte* data = (sbyte*)(self);
if (count > capacity)
{
capacity = count | 15;
if (capacity < 22)
{
capacity = 22;
}
data = AllocateStringBuffer((std.StringHandle*)(self), capacity + 1);
*(int*)(self) = (int)data;
}
CopyMemoryForward(data, ptr, count);
data[count] = 0;
*(int*)(nint.Add((nint)self, 16)) = unchecked((int)(count));
*(int*)(nint.Add((nint)self, 20)) = unchecked((int)(capacity));
return self;
}
internal static unsafe std.NarrowString* ConstructStdString(std.NarrowString* self, sbyte* ptr, uint count)
{
return (std.NarrowString*)(ConstructStdString((std.StringCompact*)(self), ptr, count));
}
/// <summary>
/// Assigns count bytes in place when they fit; otherwise a new buffer (growing by half at least)
/// takes them before the old one is freed.
/// </summary>
internal static unsafe std.StringCompact* AssignStdString(std.StringCompact* self, sbyte* ptr, uint count)
{
uint capacity = (uint)(*(int*)(nint.Add((nint)self, 20)));
sbyte* data = GetCompactData(self);
if (count > capacity)
{
uint newCapacity = count | 15;
if (newCapacity < capacity + capacity / 2)
{
newCapacity = capacity + capacity / 2;
}
data = AllocateStringBuffer((std.StringHandle*)(self), newCapacity + 1);
CopyMemoryForward(data, ptr, count);
if (capacity >= 16)
{
DeallocateSized((void*)(*(int*)(self)), capacity + 1);
}
*(int*)(self) = (int)data;
*(int*)(nint.Add((nint)self, 20)) = unchecked((int)(newCapacity));
}
else
{
CopyMemoryForward(data, ptr, count);
}
data[count] = 0;
*(int*)(nint.Add((nint)self, 16)) = unchecked((int)(count));
return self;
}
// ---- std::wstring (8 inline chars at 0, size 16, capacity 20) ----
/// <summary>
/// Appends count copies of ch. When they do not fit, the new capacity is the size rounded up to
/// 8n-1, at least one and a half times the old one.
/// </summary>
internal static unsafe void AppendFillStdWideString(std.WideString* self, uint count, char ch)
{
uint size = (uint)(*(int*)(nint.Add((nint)self, 16)));
uint capacity = (uint)(*(int*)(nint.Add((nint)self, 20)));
char* data = GetWideStringData(self);
if (count > capacity - size)
{
uint newCapacity = (size + count) | 7;
if (newCapacity < capacity + capacity / 2)
{
newCapacity = capacity + capacity / 2;
}
char* buffer = AllocateWideChars((std.WideCharAllocator*)(self), newCapacity + 1);
CopyChars(buffer, data, size);
if (capacity >= 8)
{
DeallocateSized(data, (capacity + 1) * 2);
}
*(int*)(self) = (int)buffer;
*(int*)(nint.Add((nint)self, 20)) = unchecked((int)(newCapacity));
data = buffer;
}
FillCharBuffer(data + size, count, ch);
data[size + count] = (char)0;
*(int*)(nint.Add((nint)self, 16)) = unchecked((int)(size + count));
}
// ---- std::stringbuf (get area through the pointers at 12, 28, 44; put area 16, 32, 48) ----
/// <summary>
/// eback: the start of the get area.
/// </summary>
internal static unsafe sbyte* StreamGetEnd(std.StreamBuffer* self)
{
return *(sbyte**)(*(int*)(nint.Add((nint)self, 12)));
}
/// <summary>
/// gptr: the next char to read.
/// </summary>
internal static unsafe sbyte* StreamGetLast(std.StreamBuffer* self)
{
return *(sbyte**)(*(int*)(nint.Add((nint)self, 28)));
}
/// <summary>
/// gbump: moves the read position by n, and the count of chars left to read the other way.
/// </summary>
internal static unsafe void StreamSetWidth(std.StreamBuffer* self, int n)
{
*(int*)(*(int*)(nint.Add((nint)self, 44))) -= n;
*(int*)(*(int*)(nint.Add((nint)self, 28))) += n;
}
/// <summary>
/// Frees the buffer when the mode word at 60 has its allocated bit (1), from the start of the get
/// area to the end of the put area (or of the get area when there is none), then empties both areas,
/// the high-water mark at 56 and that bit.
/// </summary>
internal static unsafe void DestroyStreamBuffer(std.OutputStream* self)
{
std.StreamBuffer* buffer = (std.StreamBuffer*)(self);
if ((*(int*)(nint.Add((nint)self, 60)) & 1) != 0)
{
sbyte* first = StreamGetEnd(buffer);
sbyte* put = *(sbyte**)(*(int*)(nint.Add((nint)self, 32)));
sbyte* end = put != null ? put + *(int*)(*(int*)(nint.Add((nint)self, 48))) : StreamGetLast(buffer) + *(int*)(*(int*)(nint.Add((nint)self, 44)));
DeallocateSized(first, (uint)(end - first));
}
*(int*)(*(int*)(nint.Add((nint)self, 12))) = 0;
*(int*)(*(int*)(nint.Add((nint)self, 28))) = 0;
*(int*)(*(int*)(nint.Add((nint)self, 44))) = 0;
*(int*)(*(int*)(nint.Add((nint)self, 16))) = 0;
*(int*)(*(int*)(nint.Add((nint)self, 32))) = 0;
*(int*)(*(int*)(nint.Add((nint)self, 48))) = 0;
*(int*)(nint.Add((nint)self, 56)) = 0;
*(int*)(nint.Add((nint)self, 60)) &= ~1;
}
/// <summary>
/// The stream buffer owns the locale object at 52 (4 bytes). The locale's shared implementation is
/// counted by the C++ runtime and not touched here.
/// </summary>
internal static unsafe void LocaleRelease(std.LocaleHolder* self)
{
void* locale = (void*)(*(int*)(nint.Add((nint)self, 52)));
if (locale != null)
{
delete(locale, 4u);
}
}
}
