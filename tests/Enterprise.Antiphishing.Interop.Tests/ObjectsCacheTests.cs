/*
 * Tests the native objects-cache glue by building its native structs by hand in raw memory and
 * calling the exported helpers on Module1. The cache test lays out four 4-byte slots, with slots 2
 * and 3 as GC roots. It initializes both roots before EkaObjectsCacheInit fills them, reads them
 * back, then frees the handles. The byte tests move bytes from native to managed through ToArray,
 * which gives ByteRangeToArray a two-pointer range. They move bytes from managed to native through
 * ArrayToByteVector into a Vector, whose Dispose returns the buffer through the allocator slot
 * before freeing the struct.
 */
using System;
using System.Runtime.InteropServices;
using Enterprise.Eka.Common;
using Enterprise.Eka.Interfaces;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>The native objects cache's bridge to the managed cache and tracer.</summary>
    public unsafe class ObjectsCacheTests
    {
        private sealed class Cache : IObjectsCache
        {
        }

        private sealed class Tracer : IEkaTracer
        {
        }

        /// <summary>A byte vector (first, last, end, allocator), empty.</summary>
        private sealed class Vector : IDisposable
        {
            /// <summary>
            /// Four 4-byte slots hold first, last, end of capacity and the allocator, so pointers
            /// are stored as 32-bit values. Bytes reads first and last, and Dispose reads first,
            /// end and the allocator's address.
            /// </summary>
            private readonly int* slots = (int*)Marshal.AllocHGlobal(16);

            internal Vector()
            {
                // All zero means no buffer, so Bytes yields an empty array and Dispose skips the
                // native free.
                slots[0] = slots[1] = slots[2] = slots[3] = 0;
            }

            internal eka.types.ByteVector* Self
            {
                get { return (eka.types.ByteVector*)slots; }
            }

            internal byte[] Bytes()
            {
                // The length is last minus first: a vector holding 250..254 from address p gives
                // (p+5)-p = 5.
                var bytes = new byte[slots[1] - slots[0]];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = ((byte*)slots[0])[i];
                }
                return bytes;
            }

            public void Dispose()
            {
                if (slots[0] != 0)
                {
                    // Frees the capacity (end minus first), not the length, through the allocator
                    // in slot 3, and only then releases the struct memory.
                    Module1.FreeBytesByAllocatorAddress((int)(slots + 3), (uint)slots[0], (uint)(slots[2] - slots[0]));
                }
                Marshal.FreeHGlobal((IntPtr)slots);
            }
        }

        private static byte[] ToArray(byte* begin, int count)
        {
            // A byte range is a begin pointer and an end pointer one past the last byte. For count
            // 0 both are equal, which is how EmptyBytesGoThrough gets an empty array from a
            // one-byte local.
            int* range = stackalloc int[2];
            range[0] = (int)begin;
            range[1] = (int)(begin + count);
            return Module1.ByteRangeToArray(null, (eka.types.ByteRange*)range);
        }

        [Fact]
        public void NativeObjectReachesCacheAndTracer()
        {
            int* cache = stackalloc int[4];
            // Both roots are initialized before EkaObjectsCacheInit stores the managed cache in
            // slot 2 and the tracer in slot 3.
            Module1.ObjectsCacheRootInit((msclr.ObjectsCacheGcRoot*)(cache + 2), null);
            Module1.TracerRootInit((msclr.TracerGcRoot*)(cache + 3));
            var managedCache = new Cache();
            var tracer = new Tracer();
            Module1.EkaObjectsCacheInit((EkaObjectsCache*)cache, managedCache, tracer);
            Assert.Same(managedCache, Module1.ObjectsCacheRootGet((msclr.ObjectsCacheGcRoot*)(cache + 2)));
            // Slot 3 holds a GCHandle as an IntPtr, so the tracer is read back through
            // GCHandle.FromIntPtr rather than a root getter.
            Assert.Same(tracer, GCHandle.FromIntPtr((IntPtr)cache[3]).Target);
            // The handles are freed by hand; otherwise the cache and tracer would stay rooted
            // after the test.
            Module1.FreeGCHandle((msclr.GcRoot*)(cache + 2));
            Module1.FreeGCHandle((msclr.GcRoot*)(cache + 3));
        }

        [Fact]
        public void BytesGoThroughUnchanged()
        {
            byte* native = stackalloc byte[5];
            for (int i = 0; i < 5; i++)
            {
                native[i] = (byte)(250 + i);
            }
            byte[] managed = ToArray(native, 5);
            Assert.Equal(new byte[] { 250, 251, 252, 253, 254 }, managed);
            using (var vector = new Vector())
            {
                Module1.ArrayToByteVector(null, managed, vector.Self);
                Assert.Equal(managed, vector.Bytes());
            }
        }

        [Fact]
        public void EmptyBytesGoThrough()
        {
            byte value = 1;
            byte[] managed = ToArray(&value, 0);
            Assert.Empty(managed);
            using (var vector = new Vector())
            {
                Module1.ArrayToByteVector(null, managed, vector.Self);
                Assert.Empty(vector.Bytes());
            }
        }

        [Fact]
        public void ArrayReplacesWhatVectorHeld()
        {
            using (var vector = new Vector())
            {
                Module1.ArrayToByteVector(null, new byte[] { 1, 2 }, vector.Self);
                // Growing from 2 to 5 bytes and then shrinking to 1 checks that last follows the
                // new length each time, whatever capacity the vector kept.
                Module1.ArrayToByteVector(null, new byte[] { 3, 4, 5, 6, 7 }, vector.Self);
                Assert.Equal(new byte[] { 3, 4, 5, 6, 7 }, vector.Bytes());
                Module1.ArrayToByteVector(null, new byte[] { 8 }, vector.Self);
                Assert.Equal(new byte[] { 8 }, vector.Bytes());
            }
        }

        [Fact]
        public void NullArrayLeavesVectorAlone()
        {
            using (var vector = new Vector())
            {
                Module1.ArrayToByteVector(null, new byte[] { 1, 2 }, vector.Self);
                // The null array throws before the vector is touched, so the two earlier bytes are
                // still read back.
                Assert.Throws<NullReferenceException>(() => Module1.ArrayToByteVector(null, null, vector.Self));
                Assert.Equal(new byte[] { 1, 2 }, vector.Bytes());
            }
        }
    }
}
