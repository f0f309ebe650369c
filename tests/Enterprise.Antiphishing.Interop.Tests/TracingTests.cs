/*
 * Tests the tracing helpers. A trace stream is built by hand as a pointer to a wide string
 * followed by format options. Text from a wide path, a narrow string, a raw wide char span and a
 * std::string is appended in that order and read back as one string. The second test sets up a
 * trace exception processor and makes a hand-built record the current exception. It checks that
 * tracing through the processor returns the result stored in the exception object.
 */
using System;
using System.Text;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Text written to a trace stream (its wide buffer at 0, format options at 4) and the trace exception processor.</summary>
    public unsafe class TracingTests
    {
        private static eka.detail.TraceStream* NewTraceStream(byte* os, byte* buffer)
        {
            // An empty path serves as the wide buffer that collects the trace.
            FileTests.NewPath(buffer, "");
            *(byte**)os = buffer;
            // Options are reset so that stack leftovers cannot act as a width, fill or radix and
            // change the text.
            Module1.ResetFormatOptions((eka.stream.format_options_t*)(os + 4));
            return (eka.detail.TraceStream*)os;
        }

        private static void Narrow(byte* narrow, string text)
        {
            Module1.InitNarrowString((eka.types.NarrowString*)narrow);
            fixed (byte* bytes = Encoding.ASCII.GetBytes(text + "\0"))
            {
                // Chars are copied with an explicit length, so the trailing NUL is not part of the
                // string.
                Module1.AssignNarrowChars((eka.types.NarrowString*)narrow, (sbyte*)bytes, (uint)text.Length);
            }
        }

        [Fact]
        public void TextOfEveryWriterReachesTheTraceStreamWhole()
        {
            byte* os = stackalloc byte[28], buffer = stackalloc byte[32], wide = stackalloc byte[32], narrow = stackalloc byte[32], std = stackalloc byte[24];
            eka.detail.TraceStream* trace = NewTraceStream(os, buffer);
            Module1.OutputTraceHelper(trace, FileTests.NewPath(wide, "wide path C:\\dir\\file; "));
            Narrow(narrow, "narrow text on the heap; ");
            Module1.OutputTraceHelperNarrowString(trace, (eka.types.NarrowString*)narrow);
            fixed (char* chars = "chars; ")
            {
                // Length 7 covers all of "chars; " and no terminator.
                Module1.OutputTraceHelper_Wchars(trace, chars, 7);
            }
            fixed (byte* bytes = Encoding.ASCII.GetBytes("a std::string longer than 15\0"))
            {
                Module1.StringInitFromCString((std.NarrowString*)std, (sbyte*)bytes);
            }
            // WriteStringToTrace returns the same stream it was given.
            Assert.True(trace == Module1.WriteStringToTrace(trace, (std.NarrowString*)std));
            Assert.Equal("wide path C:\\dir\\file; narrow text on the heap; chars; a std::string longer than 15", FileTests.Read((eka.types.WideString*)buffer));
            // The std::string is longer than 15 characters, so its first word is a heap pointer
            // that must be deleted.
            Module1.delete(*(int*)std, 0u);
            Module1.DestroyNarrowString((eka.types.NarrowString*)narrow);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)wide);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)buffer);
        }

        [Fact]
        public void TraceExceptionProcessorHandsTheExceptionInFlightItsResult()
        {
            byte* processor = stackalloc byte[12], exception = stackalloc byte[64];
            // The exception object's field at offset 16 carries the result that the processor must
            // hand back.
            var record = new EHExceptionRecord { pExceptionObject = (int)exception };
            *(int*)(exception + 16) = -2147483579;
            fixed (byte* header = Encoding.ASCII.GetBytes("header\0"))
            {
                Module1.InitTraceExceptionProcessor((eka.detail.TraceExceptionProcessor*)processor, (eka.ITracer*)0x100, eka.ITracer.TraceLevel.Warning, (sbyte*)header);
                *Module1.__current_exception() = &record;
                try
                {
                    // The processor holds the tracer at offset 0 and the header at offset 4, and
                    // both are passed back in here.
                    Assert.Equal(-2147483579, Module1.TraceWithDefaultLevel(*(eka.ITracer**)processor, *(sbyte**)(processor + 4)));
                }
                finally
                {
                    *Module1.__current_exception() = null;
                }
            }
        }
    }
}
