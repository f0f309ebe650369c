/*
 * Tests the adapter that lets native code read a managed stream. The adapter is built by hand in
 * eight bytes of native memory, with the stream held in a GC root at offset 4. Each test wraps a
 * MemoryStream, calls the adapter's exported methods, and checks both the returned code and the
 * stream's own state. Seeks and size queries pass through to the stream, and every write path
 * returns the not-implemented code with the bytes untouched. An unknown seek origin is rejected
 * without moving the stream, and a null stream gives the not-initialized code.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>The read-only adapter of a managed stream, held through the GC root at offset 4.</summary>
    public unsafe class StreamAdapterTests
    {
        private const int NotImplemented = -2147483582, InvalidArgument = -2147483578, NotInitialized = -2147483541;

        /// <summary>An adapter in native memory whose stream root holds stream.</summary>
        private sealed class Adapter : IDisposable
        {
            private readonly IntPtr memory = Marshal.AllocHGlobal(8);

            internal Adapter(Stream stream)
            {
                // The root is initialized before the stream is assigned. A null stream still
                // leaves an initialized root that holds null, which MissingStreamIsNotInitialized
                // depends on.
                Module1.StreamRootInit((msclr.StreamGcRoot*)(memory + 4));
                Module1.StreamRootAssign((msclr.StreamGcRoot*)(memory + 4), stream);
            }

            internal ReadableManagedStreamToNativeIioAdapter* Self
            {
                get { return (ReadableManagedStreamToNativeIioAdapter*)memory; }
            }

            public void Dispose()
            {
                // Destroy runs while the block is still allocated, since the root it tears down
                // lives at offset 4 of that block.
                Module1.StreamAdapterDestroy(Self);
                Marshal.FreeHGlobal(memory);
            }
        }

        [Fact]
        public void SeekFromBeginCurrentAndEndGivesPositionAndSizeFromStream()
        {
            var stream = new MemoryStream(new byte[10]);
            using (var adapter = new Adapter(stream))
            {
                ulong pos = 0, size = 0;
                // Origins 0, 1 and 2 are begin, current and end, giving 0+3 = 3, then 3+2 = 5,
                // then 10-3 = 7. A null out pointer only skips reporting the position.
                Assert.Equal(0, Module1.StreamAdapterSetPosition(adapter.Self, 0u, 3, &pos));
                Assert.Equal(3ul, pos);
                Assert.Equal(0, Module1.StreamAdapterSetPosition(adapter.Self, 1u, 2, &pos));
                Assert.Equal(5ul, pos);
                Assert.Equal(0, Module1.StreamAdapterSetPosition(adapter.Self, 2u, -3, null));
                Assert.Equal(7L, stream.Position);
                Assert.Equal(0, Module1.StreamAdapterGetPosition(adapter.Self, &pos));
                Assert.Equal(0, Module1.StreamAdapterGetSize(adapter.Self, &size));
                Assert.Equal(7ul, pos);
                Assert.Equal(10ul, size);
            }
        }

        [Fact]
        public void WritingIsRefused()
        {
            var stream = new MemoryStream(new byte[] { 1, 2, 3 });
            using (var adapter = new Adapter(stream))
            {
                byte value = 9;
                // Primed to 5 so the test can see the refusal reset the written count to 0.
                uint written = 5;
                Assert.Equal(NotImplemented, Module1.StreamAdapterWrite(adapter.Self, &value, 1u, &written));
                Assert.Equal(0u, written);
                Assert.Equal(NotImplemented, Module1.StreamAdapterSetSize(adapter.Self, 1ul));
                Assert.Equal(NotImplemented, Module1.StreamAdapterCommit(adapter.Self));
                Assert.Equal(new byte[] { 1, 2, 3 }, stream.ToArray());
            }
        }

        [Fact]
        public void UnknownSeekMethodIsInvalid()
        {
            var stream = new MemoryStream(new byte[10]);
            stream.Position = 2;
            using (var adapter = new Adapter(stream))
            {
                // Primed to 77 to show that origin 3 neither moves the stream from 2 nor writes
                // the out value.
                ulong pos = 77;
                Assert.Equal(InvalidArgument, Module1.StreamAdapterSetPosition(adapter.Self, 3u, 1, &pos));
                Assert.Equal(2L, stream.Position);
                Assert.Equal(77ul, pos);
            }
        }

        [Fact]
        public void MissingStreamIsNotInitialized()
        {
            using (var adapter = new Adapter(null))
            {
                ulong value = 0;
                // Each of the three queries returns the not-initialized code when the root holds
                // null.
                Assert.Equal(NotInitialized, Module1.StreamAdapterSetPosition(adapter.Self, 0u, 0, &value));
                Assert.Equal(NotInitialized, Module1.StreamAdapterGetPosition(adapter.Self, &value));
                Assert.Equal(NotInitialized, Module1.StreamAdapterGetSize(adapter.Self, &value));
            }
        }
    }
}
