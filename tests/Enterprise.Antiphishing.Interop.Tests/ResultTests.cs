/*
 * Checks the result-code helpers: Win32 errors and HRESULTs are mapped to results, and an HRESULT
 * is split into facility and code. They also read the last error after a failed native call, and
 * check_succeeded_eka turns a negative result into an EkaException carrying the message and code.
 * Check copies the message into a NUL-terminated ASCII buffer, pins it while the call runs, and
 * returns null when nothing is thrown. Other tests cover closing invalid handles and messages held
 * in a compact string, whose text is either inline or behind a heap pointer.
 */
using System;
using Enterprise.Eka.Interfaces;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Win32 errors and HRESULTs mapped to results, and failed results thrown as EkaException.</summary>
    public unsafe class ResultTests
    {
        private static EkaException Check(int code, string text)
        {
            // The NUL is appended because the native side reads a C string. The pin lasts only for
            // the fixed block, so the call must run inside it.
            fixed (byte* message = System.Text.Encoding.ASCII.GetBytes(text + "\0"))
            {
                sbyte* m = (sbyte*)message;
                return Record.Exception(() => Module1.check_succeeded_eka(code, m)) as EkaException;
            }
        }

        [Fact]
        public void MappedCodesGiveTheirResultsAndAFailedResultThrowsItsTextAndCode()
        {
            // Win32 error 5 and the HRESULT that wraps it (facility 7, code 5, as the next two
            // lines split out) map to the same result.
            Assert.Equal(-2147483579, Module1.Win32ErrorToResult(5));
            Assert.Equal(-2147483579, Module1.HResultToResult(unchecked((int)0x80070005)));
            Assert.Equal(7, Module1.GetResultFacility(unchecked((int)0x80070005)));
            Assert.Equal(5u, Module1.GetResultCode(unchecked((int)0x80070005)));
            int handle = -1;
            // A random name under the temp folder does not exist, so opening it fails, and the
            // same mapped result is then read back from the thread's last error.
            fixed (char* missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")))
            {
                Assert.Equal(-2147417854, Module1.CreateFile((eka.windows.File*)&handle, missing, 0x80000000, 0, null, 3, 0, null));
            }
            Assert.Equal(-2147417854, Module1.LastErrorToResult());

            EkaException thrown = Check(-2147417854, "file not found");
            Assert.Equal("file not found", thrown.Message);
            Assert.Equal(-2147417854, thrown.HResult);
            // Zero and positive codes count as success, so no exception is recorded.
            Assert.Null(Check(0, "ok"));
            Assert.Null(Check(1, "ok"));
        }

        [Fact]
        public void UnmappedWin32CodesAreWrappedAndHResultsUnwrapped()
        {
            Assert.Equal(0, Module1.Win32ErrorToResult(0));
            Assert.Equal(-2147024892, Module1.Win32ErrorToResult(4));               // a case that only breaks
            // Code 4000 is 0xFA0, and it comes back wrapped as 0x80070FA0: facility 7 with the
            // code in the low 16 bits.
            Assert.Equal(unchecked((int)0x80070FA0), Module1.Win32ErrorToResult(4000)); // no case at all
            Assert.Equal(-2147483579, Module1.Win32ErrorToResult(0x80070005));       // an HRESULT passed as a code
            Assert.Equal(0, Module1.Win32ErrorToResult(0x00070005));                 // a success HRESULT
            // HResultToResult likewise turns a positive value such as 1 into 0.
            Assert.Equal(0, Module1.HResultToResult(1));
            Assert.Equal(-2147417856, Module1.HResultToResult(unchecked((int)0x80004005)));
        }

        [Fact]
        public void FailedCloseThrowsMappedCodeAfterMarkingTheHolderEmpty()
        {
            var thrown = Assert.Throws<EkaException>(() => Module1.CloseHandleFastCheck_real((void*)12345));
            Assert.Equal(-2147417855, thrown.HResult); // ERROR_INVALID_HANDLE

            // Two handle holders sit side by side, both set to 12345. __close_valid marks its
            // holder -1 even though the close throws, and a second call on the emptied holder
            // returns 0. __close_if_valid leaves its holder at 12345 when it throws.
            int* holder = stackalloc int[2];
            holder[0] = holder[1] = 12345;
            Assert.Throws<EkaException>(() => Module1.__close_valid((eka.detail.FileHandle*)holder));
            Assert.Equal(-1, holder[0]);
            Assert.Equal(0, Module1.__close_valid((eka.detail.FileHandle*)holder));
            Assert.Throws<EkaException>(() => Module1.__close_if_valid((eka.detail.FindHandle*)(holder + 1)));
            Assert.Equal(12345, holder[1]);
        }

        [Fact]
        public void CompactStringMessageIsReadInlineOrFromTheHeap()
        {
            // A 24-byte compact string holds 16 bytes of inline text (or a heap pointer in the
            // first four), the length at 16 and the capacity at 20. Capacity 15 keeps the text
            // inline.
            byte* compact = stackalloc byte[24];
            byte[] text = System.Text.Encoding.ASCII.GetBytes("short\0");
            for (int i = 0; i < text.Length; i++)
            {
                compact[i] = text[i];
            }
            *(int*)(compact + 16) = 5;
            *(int*)(compact + 20) = 15;
            var inline = Assert.Throws<EkaException>(() => Module1.check_succeeded_eka(-1, (std.StringCompact*)compact));
            Assert.Equal("short", inline.Message);
            Assert.Equal(-1, inline.HResult);

            fixed (byte* heap = System.Text.Encoding.ASCII.GetBytes("a message longer than fifteen\0"))
            {
                *(byte**)compact = heap;
                *(int*)(compact + 20) = 31;
                // With capacity 31, the first four bytes are read as the heap pointer just stored.
                // The whole text comes back up to its NUL although the length field still says 5.
                var onHeap = Assert.Throws<EkaException>(() => Module1.check_succeeded_eka(-2, (std.StringCompact*)compact));
                Assert.Equal("a message longer than fifteen", onHeap.Message);
            }
        }
    }
}
