/*
 * Exercises the module's raw memory helpers by laying native structures out in stack or unmanaged
 * bytes and reading their fields at fixed offsets. The structures covered are a journal item
 * vector that grows by doubling, aligned large blocks and 32-bit size overflow checks, a compact
 * narrow string whose large buffers take the aligned path, and a map tree walked in order. It also
 * covers ownership moves for service references and wide strings, and a critical section shared
 * with a second thread. The offsets used assume 4-byte pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Allocators, tree nodes, vectors, owning pointers and critical sections.</summary>
    public unsafe class MemoryTests
    {
        private static storage.JournalItemInfo* Item(byte* vector, int index)
        {
            // Items are 36 bytes apart, counted from the block address stored at offset 0 of the
            // vector.
            return (storage.JournalItemInfo*)(*(byte**)vector + index * 36);
        }

        [Fact]
        public void JournalVectorGrowsKeepsItsItemsAndHandsItsBlockBack()
        {
            byte* vector = stackalloc byte[16];              // begin 0, end 4, capacity end 8, allocator 12
            var v = (eka.types.JournalItemVector*)vector;
            var inserter = default(eka.vector_detail.inserter_default_1_t);
            // Appending 3 default items to an empty vector allocates room for exactly 3.
            Module1.AppendDefaultJournalItems(v, &inserter, 3);                    // empty: a block of 3
            Assert.Equal(3u, Module1.GetJournalItemCount(v));
            Assert.Equal(3u, Module1.GetJournalVectorCapacity(Module1.AsJournalVectorBounds(v)));
            // Each item starts with a BasicString, freshly built with length 0.
            var text = (eka.types.BasicString*)Item(vector, 1);
            Assert.Equal(0u, Module1.GetBufferLength(text));
            fixed (char* t = "a heap string")
            {
                Module1.AssignText(text, t);
            }
            char* heap = Module1.GetBufferData(text);
            Module1.AppendDefaultJournalItems(v, &inserter, 1);                    // full: twice the capacity
            Assert.Equal(4u, Module1.GetJournalItemCount(v));
            // Adding one item to a full vector of 3 doubles the room to 6 instead of growing to 4.
            Assert.Equal(6u, Module1.GetJournalVectorCapacity(Module1.AsJournalVectorBounds(v)));
            text = (eka.types.BasicString*)Item(vector, 1);
            // The string survived the reallocation into the new block.
            Assert.Equal("a heap string", TextTests.Read(text));
            Assert.Equal((nint)heap, (nint)Module1.GetBufferData(text)); // moved, not copied
            Assert.Equal(0u, Module1.GetBufferLength((eka.types.BasicString*)Item(vector, 3)));
            byte* block = *(byte**)vector;
            Module1.AppendDefaultJournalItems(v, &inserter, 2);                    // fits: built in place
            // 4 + 2 = 6 fits the capacity, so the block address is unchanged.
            Assert.Equal((nint)block, *(nint*)vector);
            Assert.Equal(6u, Module1.GetJournalItemCount(v));
            Module1.ClearJournalItems(v);
            Assert.Equal(0u, Module1.GetJournalItemCount(v));
            // Clearing destroys the items but keeps the block, so capacity stays 6 until
            // FreeJournalVectorStorage returns it.
            Assert.Equal(6u, Module1.GetJournalVectorCapacity(Module1.AsJournalVectorBounds(v)));
            Module1.FreeJournalVectorStorage((eka.types.JournalItemVectorStorage*)v);
        }

        [Fact]
        public void LargeBlocksAreAlignedAndOversizedCountsAreRefused()
        {
            byte* large = (byte*)Module1.AllocateSized(5000);
            // A 5000-byte request takes the large-block path, and the returned address is 32-byte
            // aligned.
            Assert.Equal(0, (int)large % 32);
            // The raw allocation's address is stored just before the aligned one, so the gap is 4
            // to 35 bytes: the 4-byte slot plus up to 31 bytes of padding.
            byte* raw = *(byte**)(large - 4);
            Assert.InRange((int)(large - raw), 4, 35);
            for (int i = 0; i < 5000; i++)
            {
                large[i] = 1;
            }
            // The raw block is freed with the request size plus 35, the most the alignment can
            // add.
            Module1.delete(raw, 5035);
            Assert.True(Module1.AllocateSized(0) == null);
            var resource = default(eka.DefaultMemoryResource);
            byte* block = (byte*)Module1.Allocate(&resource, 64, 8);
            for (int i = 0; i < 64; i++)
            {
                block[i] = 2;
            }
            Module1.Deallocate(&resource, block, 64, 8);
            // 0x7FFFFFFF characters take 2 × 0x7FFFFFFF = 0xFFFFFFFE bytes, which still fits in 32
            // bits; 0x80000000 characters would not, so that count is refused.
            Assert.Equal(0xFFFFFFFEu, Module1.GetWideCharByteCount(0x7FFFFFFF));
            Assert.Throws<OutOfMemoryException>(() => Module1.GetWideCharByteCount(0x80000000));
            // 82,595,525 nodes of 52 bytes need 4,294,967,300 bytes, just past 2^32, so the count
            // is refused.
            Assert.Throws<OutOfMemoryException>(() => { Module1.AllocateTreeNodes(null, 82595525); });
        }

        [Fact]
        public void StdStringBlocksPastFourKilobytesGoBackTheAlignedWay()
        {
            byte* s = stackalloc byte[24];
            // 8000 letters followed by a zero byte, so every C-string read of this array stops at
            // its end.
            byte[] text = new byte[8001];
            for (int i = 0; i < 8000; i++)
            {
                text[i] = (byte)('a' + i % 26);
            }
            fixed (byte* p = text)
            {
                Module1.ResetStringState((std.StringCompact*)s);
                // Starting 3000 bytes in gives a 5000-byte string, large enough that its buffer,
                // whose address sits at offset 0, is 32-byte aligned.
                Module1.AssignCStringAlt((std.StringCompact*)s, (sbyte*)p + 3000);  // 5000 bytes: aligned
                Assert.Equal(0, *(int*)s % 32);
                Module1.AssignCStringAlt((std.StringCompact*)s, (sbyte*)p);         // 8000 bytes: the 5000 go back
                // The length lives at offset 16 and the capacity at offset 20 of the 24-byte
                // string.
                Assert.Equal(8000u, *(uint*)(s + 16));
                Assert.Equal(new string((sbyte*)p), new string(Module1.GetCompactData((std.StringCompact*)s)));
            }
            // The buffer is freed with capacity + 1 bytes, which counts the terminator.
            Module1.DeallocateSized(*(void**)s, *(uint*)(s + 20) + 1);
        }

        private static byte* Node(byte* head, string text, bool nil = false)
        {
            byte* node = (byte*)Module1.AllocateTreeNodes(null, 1);       // 52 bytes: left 0, parent 4, right 8, nil 13, value 16
            // The node is zeroed so its parent and nil byte start clear, and left and right then
            // point to the head.
            for (int i = 0; i < 52; i++)
            {
                node[i] = 0;
            }
            *(byte**)node = head;
            *(byte**)(node + 8) = head;
            // The value string at offset 16 is initialized before any text is assigned to it.
            Module1.InitInlineStorage((eka.types.InlineStorage*)(node + 16));
            fixed (char* t = text)
            {
                Module1.AssignText((eka.types.BasicString*)(node + 16), t);
            }
            return node;
        }

        [Fact]
        public void TreeIteratesInOrderAndIsFreedWithItsHead()
        {
            byte* tree = stackalloc byte[8];
            // The tree's 8 bytes hold the head pointer at 0 and the element count at 4. A fresh
            // head's parent points back to itself, which marks the tree as empty.
            Module1.ConstructTreeWithComparator((std.StringMapTree*)tree, null);
            byte* head = *(byte**)tree;
            Assert.Equal((nint)head, *(nint*)(head + 4));
            // The nodes are linked by hand: b is the root under the head and a and c are its
            // children. The head's left and right point to the smallest and largest nodes, and the
            // count is set to 3 to match.
            byte* a = Node(head, "a"), b = Node(head, "b, a heap string"), c = Node(head, "c");
            *(byte**)(head + 4) = b; *(byte**)head = a; *(byte**)(head + 8) = c;
            *(byte**)(b + 4) = head; *(byte**)b = a; *(byte**)(b + 8) = c;
            *(byte**)(a + 4) = b; *(byte**)(c + 4) = b;
            *(int*)(tree + 4) = 3;
            string order = "";
            // Iteration starts at the head's left, the smallest node, and stops when advancing
            // returns to the head.
            for (byte* it = *(byte**)head; it != head; Module1.AdvanceTreeIterator((std.StringMapUncheckedConstIterator*)&it))
            {
                order += TextTests.Read((eka.types.BasicString*)(it + 16))[0];
            }
            Assert.Equal("abc", order);
            Module1.DestroySetContainer((std.SetContainer*)tree);
        }

        [Fact]
        public void OwnershipMovesLeaveExactlyOneHolder()
        {
            int first = 0, second = 0;
            var manager = (app_core.service_manager.IServiceManager*)0x1000;
            // Constructing with attach_ref_t stores the pointer in the holder's single int.
            Module1.ConstructServiceManagerRef((eka.ServiceManagerRef*)&first, default(eka.attach_ref_t), manager);
            // Moving empties the source and leaves the pointer only in the target.
            Module1.MoveServiceManager((eka.ServiceManagerRef*)&second, (eka.ServiceManagerRef*)&first);
            Assert.Equal(0, first);
            Assert.Equal(0x1000, second);
            // Exchange returns the held pointer and stores the new one. Release then hands the new
            // one out and empties the holder.
            Assert.Equal((nint)manager, (nint)Module1.ExchangeServiceManager((app_core.service_manager.IServiceManager**)&second, (app_core.service_manager.IServiceManager*)0x2000));
            Assert.Equal(0x2000, (int)Module1.ReleaseServiceManager((eka.ServiceManagerRef*)&second));
            Assert.Equal(0, second);

            byte* source = stackalloc byte[32], target = stackalloc byte[32];
            eka.types.BasicString* from = TextTests.NewString(source), to = TextTests.NewString(target);
            fixed (char* heapText = "0123456789", inlineText = "xy")
            {
                // Ten characters go to the heap and two stay inline, so both storage cases of
                // AssignBuffer are covered.
                Module1.AssignText(from, heapText);
                Module1.AssignText(to, inlineText);
                char* heap = Module1.GetBufferData(from);
                // A heap buffer is moved: the target takes the same address, and the source is
                // left empty and inline.
                Module1.AssignBuffer(to, from);
                Assert.Equal((nint)heap, (nint)Module1.GetBufferData(to));
                Assert.Equal("0123456789", TextTests.Read(to));
                Assert.Equal("", TextTests.Read(from));
                Assert.False(Module1.HasHeapStorage((eka.types.InlineStorage*)from));
                Module1.AssignText(from, inlineText);
                Module1.AssignBuffer(to, from);              // inline content is copied across
                Assert.Equal("xy", TextTests.Read(to));
                // An inline source is copied into the target's own inline area at offset 16 of its
                // block.
                Assert.Equal((nint)(target + 16), (nint)Module1.GetBufferData(to));
            }
            Module1.DestroyWideString(from);
            Module1.DestroyWideString(to);
        }

        [Fact]
        public void CriticalSectionKeepsASecondThreadOutUntilLeft()
        {
            // The section lives in unmanaged memory, so both threads use one fixed address.
            IntPtr memory = Marshal.AllocHGlobal(64);
            var section = (eka.CriticalSection*)memory;
            Module1.ConstructCriticalSection(section);
            var guard = default(eka.CriticalSectionGuard);
            // Building the guard enters the section on this thread.
            Module1.ConstructLockGuard(&guard, section);
            bool entered = false;
            var thread = new Thread(() =>
            {
                Module1.LockCriticalSection((eka.CriticalSection*)memory);
                entered = true;
                Module1.UnlockCriticalSection((eka.CriticalSection*)memory);
            });
            thread.Start();
            // The other thread stays blocked in LockCriticalSection, so it has not finished after
            // 300 ms.
            Assert.False(thread.Join(300));
            Assert.False(entered);
            // Destroying the guard leaves the section, which lets the thread enter and finish.
            Module1.DestroyLockGuard(&guard);
            Assert.True(thread.Join(10000));
            Assert.True(entered);
            // The section is deleted only after the thread has left it, and its memory is freed
            // last.
            Module1.DeleteGenericCriticalSection(section);
            Marshal.FreeHGlobal(memory);
        }
    }
}
