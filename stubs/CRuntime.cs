// Stand-in for the C/C++ runtime that the module calls: memmove, operator new/delete, terminate,
// the invalid-parameter handler, the array destructor iterator (__ehvec_dtor), the exception slots
// and std::exception_ptr helpers of the C++ exception support, the exit callbacks and native
// start-up state, and the managed helpers of C++/CLI module start-up (CrtImplementationDetails).
// Memory comes from the process (Marshal.AllocHGlobal), the same allocator the Windows API
// stand-in uses.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

/// <summary>
/// The record of a thrown C++ exception (32 bytes on 32-bit): code 0xE06D7363, flags, chained
/// record, address, parameter count, then the magic number, the thrown object and its throw info.
/// </summary>
public struct EHExceptionRecord
{
    public uint ExceptionCode;
    public uint ExceptionFlags;
    public int ExceptionRecord;
    public int ExceptionAddress;
    public uint NumberParameters;
    public uint magicNumber;
    public int pExceptionObject;
    public int pThrowInfo;
}

/// <summary>How far the native start-up of the module has got.</summary>
public enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal partial class Module1
{
    /// <summary>No native start-up runs in this process: the module is loaded by the managed loader.</summary>
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    /// <summary>
    /// The reason of the native DllMain call in progress; none runs here (the module is loaded by
    /// the managed loader), shown by uint.MaxValue, above the attach (1) and detach (0) reasons.
    /// </summary>
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    /// <summary>Per thread: the exception record and context record in flight (two int slots).</summary>
    [ThreadStatic] private static IntPtr crtExceptionSlots;

    /// <summary>Copies count bytes; the ranges may overlap.</summary>
    internal static unsafe void* memmove(void* dest, void* src, uint count)
    {
        byte* d = (byte*)dest, s = (byte*)src;
        if (d + count <= s || s + count <= d)
        {
            Buffer.MemoryCopy(s, d, count, count);
        }
        else if (d < s)
        {
            for (uint i = 0; i < count; i++)
            {
                d[i] = s[i];
            }
        }
        else
        {
            for (uint i = count; i-- > 0;)
            {
                d[i] = s[i];
            }
        }
        return dest;
    }

    /// <summary>operator new: memory from the process; failure throws OutOfMemoryException.</summary>
    internal static unsafe void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>Sized operator delete: frees what @new gave (null frees nothing).</summary>
    internal static unsafe void delete(void* block, uint size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal static unsafe void delete(int block, uint size)
    {
        delete((void*)block, size);
    }

    /// <summary>std::terminate: ends the process at once.</summary>
    internal static void terminate()
    {
        Environment.FailFast("terminate called");
    }

    /// <summary>The C runtime's reaction to an invalid argument: the process ends at once.</summary>
    internal static void _invalid_parameter_noinfo_noreturn()
    {
        Environment.FailFast("Invalid parameter passed to a C runtime function.");
    }

    /// <summary>
    /// Destroys count elements of size bytes from ptr, last first.
    /// </summary>
    internal static unsafe void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
    {
        byte* element = (byte*)ptr + size * count;
        while (count-- > 0)
        {
            element -= size;
            destructor(element);
        }
    }

    private static unsafe int* CrtExceptionSlots()
    {
        if (crtExceptionSlots == IntPtr.Zero)
        {
            crtExceptionSlots = Marshal.AllocHGlobal(8);
            *(long*)crtExceptionSlots = 0;
        }
        return (int*)crtExceptionSlots;
    }

    /// <summary>Address of this thread's slot for the exception record in flight.</summary>
    internal static unsafe void** __current_exception()
    {
        return (void**)CrtExceptionSlots();
    }

    /// <summary>Address of this thread's slot for the context record in flight.</summary>
    internal static unsafe void** __current_exception_context()
    {
        return (void**)(CrtExceptionSlots() + 1);
    }

    /// <summary>
    /// Copy-constructs a std::exception_ptr. Its first slot holds a GCHandle (0 for null) to the
    /// exception it refers to; each copy holds its own handle, so each is destroyed on its own.
    /// </summary>
    internal static unsafe void __ExceptionPtrCopy(void* dest, void* src)
    {
        int handle = *(int*)src;
        *(int*)dest = handle == 0 ? 0 : GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr((IntPtr)handle).Target)).ToInt32();
    }

    internal static unsafe void __ExceptionPtrDestroy(void* ptr)
    {
        int handle = *(int*)ptr;
        if (handle != 0)
        {
            GCHandle.FromIntPtr((IntPtr)handle).Free();
            *(int*)ptr = 0;
        }
    }

    /// <summary>
    /// Would run the exit functions registered with the native runtime and flush its streams; this
    /// module registers none and uses no C streams, so there is nothing to do.
    /// </summary>
    internal static void _cexit()
    {
    }

    /// <summary>Would run the process-wide managed exit functions; the module registers none.</summary>
    internal static void _exit_callback()
    {
    }

    /// <summary>Would run the exit functions registered for this application domain; the module registers none.</summary>
    internal static void _app_exit_callback()
    {
    }
}

namespace CrtImplementationDetails
{
    /// <summary>Progress of a start-up stage of the module.</summary>
    public enum Progress
    {
        NotStarted,
        Started,
        Finished
    }

    /// <summary>The error thrown when the module fails to load.</summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Runs the handlers added for the module's unloading when the application domain unloads or
    /// the process exits, whichever comes first, last added first, each once.
    /// </summary>
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += RunHandlers;
            AppDomain.CurrentDomain.ProcessExit += RunHandlers;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (handlers)
            {
                handlers.Push(handler);
            }
        }

        private void RunHandlers(object sender, EventArgs e)
        {
            EventHandler[] toRun;
            lock (handlers)
            {
                toRun = handlers.ToArray();
                handlers.Clear();
            }
            foreach (EventHandler handler in toRun)
            {
                handler(sender, e);
            }
        }
    }
}
