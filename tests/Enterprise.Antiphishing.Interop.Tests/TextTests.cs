/*
 * Exercises the native string helpers. These include a 32-byte wide string that keeps up to seven
 * characters inline and moves to the heap beyond that, and the encoding of single code points to
 * UTF-8 and UTF-16. They also cover number and text formatting into a string through a format
 * stream, the narrow and wide compact std strings, and a stringbuf's put-back and cleanup.
 * NewString zeroes a block and sets up inline storage, and Read copies out the data for exactly
 * the stored length. Tests build native structs in stackalloc blocks and poke fields at fixed
 * offsets, and later asserts depend on the state earlier calls left behind.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Native strings, UTF-8/UTF-16 encoding, formatting into streams, managed conversion.</summary>
    public unsafe class TextTests
    {
        // A native wide string (32 bytes): data 0, length 4, capacity 8, allocator 12, inline chars 16.
        internal static eka.types.BasicString* NewString(byte* block)
        {
            // Zeroing first leaves a length of 0 and an empty allocator before the inline storage
            // is set up.
            for (int i = 0; i < 32; i++)
            {
                block[i] = 0;
            }
            Module1.InitInlineStorage((eka.types.InlineStorage*)block);
            return (eka.types.BasicString*)block;
        }

        internal static string Read(eka.types.BasicString* s)
        {
            // Copies exactly the stored length, so NULs written by ResizeBuffer come through as
            // characters.
            return new string(Module1.GetBufferData(s), 0, (int)Module1.GetBufferLength(s));
        }

        private static bool OnHeap(eka.types.BasicString* s)
        {
            return Module1.HasHeapStorage((eka.types.InlineStorage*)s);
        }

        [Fact]
        public void TextGoesNativeThroughUtf8AndBackInInlineAndHeapStorage()
        {
            RoundTrip("Aé€😀");        // 1-, 2-, 3- and 4-byte characters, 5 chars: inline
            RoundTrip("Aé€😀Aé€😀");   // 10 chars: heap
            byte* narrow = stackalloc byte[32];
            Module1.InitNarrowString((eka.types.NarrowString*)narrow);
            Module1.CopyStringUnmanagedAnsi("Aé€", (eka.types.NarrowString*)narrow); // ANSI copy: every byte of a multi-byte code page
            Assert.Equal("Aé€", System.Runtime.InteropServices.Marshal.PtrToStringAnsi(*(IntPtr*)narrow, *(int*)(narrow + 4)));
            Module1.DestroyNarrowString((eka.types.NarrowString*)narrow);
        }

        private static void RoundTrip(string text)
        {
            // s receives the text in one copy, while back is rebuilt one code point at a time from
            // the UTF-16 encoder's output. Comparing the two checks that the encoders agree with
            // the copy.
            byte* block = stackalloc byte[32], backBlock = stackalloc byte[32];
            sbyte* bytes = stackalloc sbyte[4];
            char* pair = stackalloc char[2];
            eka.types.BasicString* s = NewString(block), back = NewString(backBlock);
            Module1.CopyStringUnmanaged(text, s);
            // Seven characters fit inline, so "Aé€😀" (5 UTF-16 units) stays inline and the doubled
            // text (10 units) goes to the heap.
            Assert.Equal(text.Length > 7, OnHeap(s));
            Assert.Equal(text, Module1.InteropConvert((eka.types.WideString*)s));
            var utf8 = new List<byte>();
            char* chars = Module1.GetBufferData(s);
            for (int i = 0; i < (int)Module1.GetBufferLength(s); i++)
            {
                // A high surrogate consumes the next unit too, so 😀 becomes the single code point
                // 0x1F600 and the index skips its low half.
                uint codePoint = char.IsHighSurrogate(chars[i]) ? (uint)char.ConvertToUtf32(chars[i], chars[++i]) : chars[i];
                uint count = Module1.EncodeUtf8(codePoint, bytes);
                Assert.Equal(Module1.GetUtf8Length(codePoint), count);
                for (int k = 0; k < count; k++)
                {
                    utf8.Add((byte)bytes[k]);
                }
                // EncodeUtf16 returns 1 or 2, which is how many chars of pair are appended.
                Module1.AppendWideChars(back, pair, Module1.EncodeUtf16(codePoint, pair));
            }
            Assert.Equal(Encoding.UTF8.GetBytes(text), utf8.ToArray());
            Assert.Equal(text, Encoding.UTF8.GetString(utf8.ToArray()));
            Assert.Equal(text, Read(back));
            Module1.DestroyWideString(s);
            Module1.DestroyWideString(back);
        }

        [Fact]
        public void CodePointRangesEndAtTheirBoundaries()
        {
            sbyte* bytes = stackalloc sbyte[4];
            char* pair = stackalloc char[2];
            // Each pair straddles a UTF-8 boundary: 0x7F/0x80 go from 1 to 2 bytes, 0x7FF/0x800
            // from 2 to 3, and 0xFFFF/0x10000 from 3 to 4. 0x10000 is also the first value needing
            // two UTF-16 units, and 0x10FFFF is the last code point.
            foreach (uint codePoint in new uint[] { 0x7F, 0x80, 0x7FF, 0x800, 0xFFFF, 0x10000, 0x10FFFF })
            {
                string expected = char.ConvertFromUtf32((int)codePoint);
                byte[] utf8 = Encoding.UTF8.GetBytes(expected);
                Assert.Equal((uint)utf8.Length, Module1.GetUtf8Length(codePoint));
                Assert.Equal((uint)utf8.Length, Module1.EncodeUtf8(codePoint, bytes));
                for (int k = 0; k < utf8.Length; k++)
                {
                    Assert.Equal(utf8[k], (byte)bytes[k]);
                }
                Assert.Equal((uint)expected.Length, Module1.EncodeUtf16(codePoint, pair));
                Assert.Equal((uint)expected.Length, Module1.Utf16LengthOfCodePoint(codePoint));
                Assert.Equal(expected, new string(pair, 0, expected.Length));
            }
            // The sentinel byte shows that the out-of-range value 0x110000 writes nothing, and
            // each encoder returns 0 for it.
            bytes[0] = 0x55;
            Assert.Equal(0u, Module1.GetUtf8Length(0x110000));
            Assert.Equal(0u, Module1.EncodeUtf8(0x110000, bytes));
            Assert.Equal(0x55, bytes[0]);
            Assert.Equal(0u, Module1.EncodeUtf16(0x110000, pair));
            uint supplementary = 0x10000;
            // TryEncodeUtf16 returns false for 0x10000, the first value that needs a surrogate
            // pair.
            Assert.False(Module1.TryEncodeUtf16(&supplementary, pair));
        }

        [Fact]
        public void AssignSwitchesToTheHeapPastSevenCharsAndKeepsTheBufferWhenShorter()
        {
            byte* block = stackalloc byte[32];
            eka.types.BasicString* s = NewString(block);
            fixed (char* seven = "1234567", eight = "12345678", three = "abc")
            {
                Module1.AssignText(s, seven);
                Assert.False(OnHeap(s));
                // Inline storage means the data pointer is the inline area inside the block
                // itself.
                Assert.Equal((nint)Module1.GetInlineData((eka.types.InlineStorage*)s), (nint)Module1.GetBufferData(s));
                // Eight characters exceed the inline seven, so storage moves to the heap and a NUL
                // follows at index 8.
                Module1.AssignText(s, eight);
                Assert.True(OnHeap(s));
                Assert.Equal("12345678", Read(s));
                Assert.Equal('\0', Module1.GetBufferData(s)[8]);
                char* heap = Module1.GetBufferData(s);
                Module1.AssignText(s, three);
                // Assigning fewer characters reuses the same heap buffer rather than going back to
                // inline storage.
                Assert.Equal((nint)heap, (nint)Module1.GetBufferData(s));
                Assert.Equal("abc", Read(s));
                // The source starts one char after the destination in the same buffer, so the copy
                // must handle the overlap.
                Module1.AssignChars(s, heap + 1, 2); // from its own buffer
                Assert.Equal("bc", Read(s));
            }
            Module1.DestroyWideString(s);
            // The block is reset after the destroy, and a null managed string is stored as an
            // empty string.
            Module1.CopyStringUnmanaged(null, NewString(block));
            Assert.Equal("", Read((eka.types.BasicString*)block));
        }

        [Fact]
        public void ResizeAppendsNulsAndShrinkingKeepsTheCapacity()
        {
            byte* block = stackalloc byte[32];
            eka.types.BasicString* s = NewString(block);
            fixed (char* abc = "abc")
            {
                Module1.AssignText(s, abc);
            }
            // Growing from 3 to 10 pads with NULs and passes the inline limit, so the string moves
            // to the heap.
            Module1.ResizeBuffer(s, 10);
            Assert.True(OnHeap(s));
            Assert.Equal("abc\0\0\0\0\0\0\0", Read(s));
            // Capacity sits at offset 8, and shrinking to 2 must leave it unchanged.
            uint capacity = *(uint*)(block + 8);
            Module1.ResizeBuffer(s, 2);
            Assert.Equal("ab", Read(s));
            Assert.Equal(capacity, *(uint*)(block + 8));
            Module1.DestroyWideString(s);
        }

        [Fact]
        public void NumbersAndTextAreFormattedWithWidthFillAndDirection()
        {
            byte* block = stackalloc byte[32], streamBlock = stackalloc byte[28];
            eka.types.BasicString* s = NewString(block);
            // The format stream writes into s, and its options drive every call below. Fields are
            // poked at raw offsets: 4 is the radix, 8 the width limit, 12 the direction and 16 the
            // fill.
            eka.stream.FormatStream* os = Module1.InitStreamBuffer((eka.stream.FormatStream*)streamBlock, s);
            eka.stream.format_options_t* options = Module1.GetStreamFormatOptions(os);
            byte* raw = (byte*)options;
            // Width persists between calls. 0 and 4294967295 print without width, giving
            // "04294967295". 42 in width 6 with fill before gives "    42". 7 with fill after and
            // '*' gives "7*****". 0xBEEF in radix 16, width 10, with '0' between prefix and digits
            // gives "0x0000beef".
            Module1.FormatUint(s, options, 0);
            Module1.FormatUint(s, options, 4294967295);
            Module1.SetWidth(options, 6);
            Module1.FormatUint(s, options, 42);             // direction 1: fill before
            *(int*)(raw + 12) = -1;                          // fill after
            *(int*)(raw + 16) = '*';
            Module1.FormatUint(s, options, 7);
            *(int*)(raw + 4) = 16;                           // radix
            *(int*)(raw + 12) = 0;                           // fill between prefix and digits
            *(int*)(raw + 16) = '0';
            Module1.SetWidth(options, 10);
            var id = default(eka.format_iid);
            Module1.WriteFormatId((eka.stream.detail.StreamTarget*)os, Module1.SetFormatId(&id, 0xBEEF));
            Assert.Equal("04294967295    427*****0x0000beef", Read(s));
            Module1.ResizeBuffer(s, 0);
            *(int*)(raw + 12) = 1;
            *(int*)(raw + 16) = 0x1F600;                     // a fill outside the BMP
            Module1.SetWidth(options, 4);
            fixed (byte* narrow = Encoding.ASCII.GetBytes("ab\0"))
            {
                // Fill 0x1F600 lies outside the BMP, so each fill is a surrogate pair. Width 4 for
                // "ab" takes two fills before it, and 2 pairs plus 2 chars gives 6 units.
                Assert.Equal(6u, Module1.FormatToStream(s, options, (sbyte*)narrow));
                *(int*)(raw + 8) = 1;                        // field width limit: one byte
                Module1.SetWidth(options, 0);
                // With width 0 and the width limit at one byte, only "a" of "ab" is written, so 1
                // is returned.
                Assert.Equal(1u, Module1.FormatToStream(s, options, (sbyte*)narrow));
            }
            Assert.Equal("😀😀aba", Read(s));
            Module1.DestroyWideString(s);
        }

        [Fact]
        public void StdStringsMoveFromInlineToHeapPastTheirCapacity()
        {
            // These 24-byte std strings hold 15 characters inline, and a 16th forces a heap
            // buffer.
            byte* shortBlock = stackalloc byte[24], longBlock = stackalloc byte[24], wide = stackalloc byte[24];
            fixed (byte* fifteen = Encoding.ASCII.GetBytes("fifteen chars!!\0"), sixteen = Encoding.ASCII.GetBytes("sixteen chars!!!\0"))
            {
                var shortString = Module1.StringInitFromCString((std.NarrowString*)shortBlock, (sbyte*)fifteen);
                Assert.Equal((nint)shortBlock, (nint)Module1.StringData(shortString));
                var longString = Module1.StringInitFromCString((std.NarrowString*)longBlock, (sbyte*)sixteen);
                Assert.NotEqual((nint)longBlock, (nint)Module1.StringData(longString));
                Assert.Equal("sixteen chars!!!", new string(Module1.StringData(longString), 0, (int)Module1.StringLength(longString)));
                // After these two assignments both first words are heap pointers, so both are
                // deleted below: the short string moves to the heap and the long one keeps its
                // buffer for the shorter text.
                Module1.AssignCStringAlt((std.StringCompact*)shortBlock, (sbyte*)sixteen);
                Assert.Equal("sixteen chars!!!", new string(Module1.GetCompactData((std.StringCompact*)shortBlock)));
                Module1.AssignCStringAlt((std.StringCompact*)longBlock, (sbyte*)fifteen);
                Assert.Equal("fifteen chars!!", new string(Module1.GetCompactData((std.StringCompact*)longBlock)));
                Module1.delete(*(void**)shortBlock, 32);
                Module1.delete(*(void**)longBlock, 32);
            }
            // Reset gives an empty inline wide string. Growing it to 12 characters makes the
            // capacity field at offset 20 read 15, and its data buffer is deleted at the end.
            Module1.ResetWideStringState((std.WideString*)wide);
            Module1.ResizeWideString((std.WideString*)wide, 5, 'a');
            Assert.Equal("aaaaa", new string(Module1.GetWideStringData((std.WideString*)wide)));
            Module1.ResizeWideString((std.WideString*)wide, 12, 'b');
            Assert.Equal(15u, *(uint*)(wide + 20));
            Assert.Equal("aaaaabbbbbbb", new string(Module1.GetWideStringData((std.WideString*)wide)));
            Module1.delete(*(void**)wide, 32);
        }

        [Fact]
        public void PutBackStepsTheReadPositionAndTidyFreesTheBuffer()
        {
            // std::stringbuf: area pointers at 4..8 and 20..24, counts at 36..40, their addresses at
            // 12..16, 28..32 and 44..48, locale at 52, mode word at 60.
            byte* buf = stackalloc byte[64];
            int* slot = (int*)buf;
            byte* data = (byte*)Module1.AllocateSized(3);
            data[0] = (byte)'a';
            data[1] = (byte)'b';
            data[2] = (byte)'c';
            // Sets the buffer start to data, the read position to data+1, and 2 characters left to
            // read.
            slot[1] = (int)data; slot[5] = (int)(data + 1); slot[9] = 2;
            // The address slots point back at the pointer and count fields, so the helpers reach
            // those fields through them.
            slot[3] = (int)&slot[1]; slot[4] = (int)&slot[2]; slot[7] = (int)&slot[5];
            slot[8] = (int)&slot[6]; slot[11] = (int)&slot[9]; slot[12] = (int)&slot[10];
            slot[15] = 2 | 1;                                // constant, allocated
            var handle = (std.BufferHandle*)buf;
            // In a constant buffer a put-back succeeds only for the character already before the
            // read position, 'a'. That steps the position back to data and the count up to 3.
            Assert.Equal(-1, Module1.PutChar(handle, 'z'));  // constant buffer: only the same char
            Assert.Equal('a', Module1.PutChar(handle, 'a'));
            Assert.Equal((int)data, slot[5]);
            Assert.Equal(3, slot[9]);
            // With the position at the buffer start there is nothing to put back.
            Assert.Equal(-1, Module1.PutChar(handle, 'a')); // at the start
            slot[5] = (int)(data + 2);
            slot[9] = 1;
            // Mode 1 alone makes the buffer writable, so 'z' overwrites data[1], the char before
            // position data+2.
            slot[15] = 1;
            Assert.Equal('z', Module1.PutChar(handle, 'z'));
            Assert.Equal((byte)'z', data[1]);
            // The locale slot at offset 52 gets a fresh 4-byte allocation before the stream is
            // destroyed.
            slot[13] = (int)Module1.@new(4);
            // The stream starts 104 bytes before the stringbuf. Destroying it clears the area
            // pointers, the count, slot 14 and the mode word.
            Module1.DestroyOutputStream((std.OutputStream*)(buf - 104));
            Assert.Equal(0, slot[1] | slot[5] | slot[9] | slot[14] | slot[15]);
        }
    }
}
