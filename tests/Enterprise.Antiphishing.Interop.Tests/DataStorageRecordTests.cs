/*
 * Exercises the module's vectors of 40-byte DataInfo and 32-byte DirectoryInfo records by reading
 * their raw layout. Helpers build a vector in a 16-byte stack buffer and work out count and
 * capacity from its pointer slots. Each test inserts copies through a copy inserter, then checks
 * growth, whether record strings were copied or moved, swap, clear and destroy. The first test
 * also calls the data-storage entry points with a null storage and expects the same failure code
 * from all three. The tests destroy the records and vectors themselves.
 */
using System;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>DirectoryInfo (32 bytes) and DataInfo (40 bytes) records in their vectors, and the data-storage calls.</summary>
    public unsafe class DataStorageRecordTests
    {
        // Vector: begin 0, end 4, capacity end 8, allocator 12.
        private static byte* NewDataVector(byte* v, int allocator)
        {
            // The three inits run in this order on the same 16 bytes: the storage, then the
            // allocator part, then the vector itself. The allocator part gets the address of the
            // allocator word, and the swap test later reads that word's value back at offset 12.
            Module1.init((eka.types.DataInfoVectorStorage*)v);
            Module1.init_with((eka.types.DataInfoVectorAllocatorPart*)v, (eka.abi_v1_allocator*)&allocator);
            Module1.init((eka.types.DataInfoVector*)v);
            return v;
        }

        /// <summary>
        /// Same three-step build as for DataInfo, for the 32-byte directory records.
        /// </summary>
        private static byte* NewDirectoryVector(byte* v, int allocator)
        {
            Module1.init((eka.types.DirectoryInfoVectorStorage*)v);
            Module1.init_with((eka.types.DirectoryInfoVectorAllocatorPart*)v, (eka.abi_v1_allocator*)&allocator);
            Module1.init((eka.types.DirectoryInfoVector*)v);
            return v;
        }

        /// <summary>
        /// Works out the element count from the begin and end slots. For example, begin 0x100 and
        /// end 0x178 with stride 40 give 120 / 40 = 3. An empty vector has both slots at 0 and
        /// gives 0.
        /// </summary>
        private static int Count(byte* v, int stride)
        {
            return (*(int*)(v + 4) - *(int*)v) / stride;
        }

        /// <summary>
        /// Uses the capacity-end slot the same way, so the result stays above Count while the block
        /// has room.
        /// </summary>
        private static int Capacity(byte* v, int stride)
        {
            return (*(int*)(v + 8) - *(int*)v) / stride;
        }

        private static byte* At(byte* v, int i, int stride)
        {
            return *(byte**)v + i * stride;
        }

        /// <summary>
        /// A record starts with its string, whose first slot points to the characters. Comparing
        /// these pointers tells copies, moves and inline storage apart.
        /// </summary>
        private static char* Data(byte* record)
        {
            return *(char**)record;
        }

        [Fact]
        public void DataInfoVectorKeepsCopiesOfItsRecordsThroughGrowthSwapAndClear()
        {
            const string name = "a record name kept on the heap";
            byte* v = stackalloc byte[16], w = stackalloc byte[16], record = stackalloc byte[40], path = stackalloc byte[32];
            NewDataVector(v, 0);
            NewDataVector(w, 0);
            Module1.InitDataInfo((storage.DataInfo*)record);
            // The name is long enough that the test expects each copy to get its own character
            // buffer. The long at offset 32 is a second field that is checked in every copy.
            Module1.CopyStringUnmanaged(name, (eka.types.BasicString*)record);
            *(long*)(record + 32) = 42;
            int inserter;
            // The inserter fits in one int and refers to the source record; each insertion through
            // it copies that record.
            Module1.vector_inserter((eka.vector_detail.DataInfoCopyInserter*)&inserter, (storage.DataInfo*)record);

            // Appending two copies to an empty vector allocates exactly two slots.
            Module1._vector_move_down_objects((eka.types.DataInfoVector*)v, (eka.vector_detail.DataInfoCopyInserter*)&inserter, 2);
            Assert.Equal(2, Count(v, 40));
            Assert.Equal(2, Capacity(v, 40));
            char* first = Data(At(v, 0, 40));
            Assert.True(first != Data(record) && first != Data(At(v, 1, 40)));
            // With count equal to capacity, the test expects reserve of one more to report false.
            Assert.False(Module1.reserve((eka.types.DataInfoVector*)v, 1));
            Module1._vector_move_down_objects((eka.types.DataInfoVector*)v, (eka.vector_detail.DataInfoCopyInserter*)&inserter, 1);
            Assert.Equal(3, Count(v, 40));
            // Adding one record to a full vector of 2 doubles the block to 4 rather than sizing it
            // to 3.
            Assert.Equal(4, Capacity(v, 40));
            Assert.True(first == Data(At(v, 0, 40)));   // moved, not copied
            byte* block = *(byte**)v;
            // Now 3 of 4 slots are used, so one more fits and the next append keeps the same
            // block.
            Assert.True(Module1.reserve((eka.types.DataInfoVector*)v, 1));
            Module1._vector_move_down_objects((eka.types.DataInfoVector*)v, (eka.vector_detail.DataInfoCopyInserter*)&inserter, 1);
            Assert.True(block == *(byte**)v);
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(name, FileTests.Read((eka.types.WideString*)At(v, i, 40)));
                Assert.Equal(42L, *(long*)(At(v, i, 40) + 32));
            }

            // Swap hands w the block and leaves v with w's empty state, begin 0.
            Module1.SwapDataInfoVector((eka.types.DataInfoVector*)v, (eka.types.DataInfoVector*)w);
            Assert.Equal(0, *(int*)v);
            Assert.True(block == *(byte**)w);
            Module1.ClearDataInfoVector((eka.types.DataInfoVector*)w);
            Assert.Equal(0, Count(w, 40));
            // Clear destroys the records but keeps the block, so capacity stays 4.
            Assert.Equal(4, Capacity(w, 40));
            Module1.__destroy((eka.types.DataInfoVectorStorage*)w);
            Module1.__destroy((eka.types.DataInfoVectorStorage*)v);
            // The source record still owns its own string, since the vector held copies.
            Module1.DestroyDataInfo((storage.DataInfo*)record);

            FileTests.NewPath(path, "keys");
            int results = 7;
            // With a null storage, each call returns this same failure code. The enumeration
            // leaves the results word at 7 instead of writing to it.
            Assert.Equal(-2147483581, Module1.EnumerateDataStorageKeys(null, (eka.types.WideString*)path, (eka.types.WideString*)&results, 1));
            Assert.Equal(7, results);
            Assert.Equal(-2147483581, Module1.QueryDataStorage(null, (eka.types.WideString*)path));
            Assert.Equal(-2147483581, Module1.ResetDataStorage((DataStorage*)null));
        }

        [Fact]
        public void DirectoryVectorGrowsFromItsOwnRecordAndSwapsAllocatorsWithStorage()
        {
            byte* v = stackalloc byte[16], w = stackalloc byte[16], record = stackalloc byte[32];
            // Distinct allocator words, 0x1000 and 0x2000, let the swap be checked by value at
            // offset 12.
            NewDirectoryVector(v, 0x1000);
            NewDirectoryVector(w, 0x2000);
            Module1.InitDirectoryInfo((storage.DirectoryInfo*)record);
            Module1.CopyStringUnmanaged("dir", (eka.types.BasicString*)record);
            int inserter;
            Module1.vector_inserter((eka.vector_detail.DirectoryInfoCopyInserter*)&inserter, (storage.DirectoryInfo*)record);
            Module1._vector_move_down_objects((eka.types.DirectoryInfoVector*)v, (eka.vector_detail.DirectoryInfoCopyInserter*)&inserter, 1);
            // Destroying the source leaves the vector's copy intact, and that copy becomes the
            // next source.
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)record);

            // The full vector grows from its own first record, which lies in the block being replaced.
            Module1.vector_inserter((eka.vector_detail.DirectoryInfoCopyInserter*)&inserter, (storage.DirectoryInfo*)At(v, 0, 32));
            // This needs growth from 1 to 3. Every new record reading "dir" shows the source was
            // copied before its old block was freed.
            Module1._vector_move_down_objects((eka.types.DirectoryInfoVector*)v, (eka.vector_detail.DirectoryInfoCopyInserter*)&inserter, 2);
            Assert.Equal(3, Count(v, 32));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("dir", FileTests.Read((eka.types.WideString*)At(v, i, 32)));
                Assert.True(Data(At(v, i, 32)) == (char*)(At(v, i, 32) + 16)); // inline
            }

            Module1.SwapDirectoryInfoVector((eka.types.DirectoryInfoVector*)v, (eka.types.DirectoryInfoVector*)w);
            // Swap exchanges the allocator words as well as the records: v now holds 0x2000, and w
            // holds 0x1000 and the three records.
            Assert.Equal(new[] { 0x2000, 0x1000, 3 }, new[] { *(int*)(v + 12), *(int*)(w + 12), Count(w, 32) });
            Module1.ClearDirectoryInfoVector((eka.types.DirectoryInfoVector*)w);
            Assert.Equal(0, Count(w, 32));
            Module1.__destroy((eka.types.DirectoryInfoVectorStorage*)w);
        }

        [Fact]
        public void CountAboveMaxSizeIsRefusedAndLeavesTheVectorAsItWas()
        {
            byte* v = stackalloc byte[16], record = stackalloc byte[40];
            int* inserter = stackalloc int[1];
            NewDataVector(v, 0);
            Module1.InitDataInfo((storage.DataInfo*)record);
            Module1.vector_inserter((eka.vector_detail.DataInfoCopyInserter*)inserter, (storage.DataInfo*)record);
            // 107374183 records of 40 bytes come to 4294967320 bytes, more than a 32-bit size
            // holds, so reserve reports false.
            Assert.False(Module1.reserve((eka.types.DataInfoVector*)v, 107374183));
            // The append throws OutOfMemoryException.
            Assert.Throws<OutOfMemoryException>(() => Module1._vector_move_down_objects((eka.types.DataInfoVector*)v, (eka.vector_detail.DataInfoCopyInserter*)inserter, 107374183));
            // Begin, end and capacity end are all still 0, so the failure left nothing allocated.
            Assert.Equal(new[] { 0, 0, 0 }, new[] { *(int*)v, *(int*)(v + 4), *(int*)(v + 8) });
            Module1.DestroyDataInfo((storage.DataInfo*)record);
        }
    }
}
