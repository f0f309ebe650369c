// Stand-in for the native component host: the service locator the KSN infrastructure provides (the module
// registers its services into it and takes the engine's objects from it), the allocator it hands out, and
// plain native objects for the engine's mail-session factory, URL analyzer factories and URL normalizer,
// each counting its releases. Native objects as src/NativeMethods.cs calls them: the first slot points to
// a vtable of function pointers that take the object first.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static unsafe class ComponentHost
{
    private const int Capacity = 16;

    private static readonly string[] ServiceNames = { null, "objects cache", "data-storage factory", "data-storage subscription",
        "allocator", "mail-session factory", "URL analyzer factory", "plain URL analyzer factory", "URL normalizer" };

    /// <summary>
    /// What the host saw, in order: engine objects released, module objects freed, locators released.
    /// </summary>
    public static readonly List<string> Log = new List<string>();

    private static readonly Dictionary<IntPtr, string> Names = new Dictionary<IntPtr, string>();

    private static readonly int* LocatorVtable = Block((int)(delegate*<int*, uint, void*>)&GetInterface, (int)(delegate*<int*, uint, void*, void>)&Register);

    private static readonly int* EngineVtable = Block((int)(delegate*<int*, void>)&Release);

    // Lives as long as the process, like a heap: the module frees its objects after their locator is gone.
    private static readonly int* Allocator = Block((int)Block((int)(delegate*<int*, uint, void*>)&Allocate, (int)(delegate*<int*, int*, void>)&Free));

    /// <summary>
    /// A locator: vtable, count, then (id, object) pairs. It holds the allocator and one engine object
    /// (vtable, release count) for each engine service.
    /// </summary>
    public static eka.IServiceLocator* CreateServiceLocator()
    {
        int* locator = (int*)Marshal.AllocHGlobal(8 + 8 * Capacity);
        locator[0] = (int)LocatorVtable;
        locator[1] = 0;
        Register(locator, NativeMethods.AllocatorId, Allocator);
        for (uint id = NativeMethods.MailSessionFactoryId; id <= NativeMethods.UrlNormalizerId; id++)
        {
            Register(locator, id, Block((int)EngineVtable, 0));
        }
        return (eka.IServiceLocator*)locator;
    }

    /// <summary>
    /// Frees the locator and its engine objects. A null locator frees nothing.
    /// </summary>
    public static void ReleaseServiceLocator(eka.IServiceLocator* serviceLocator)
    {
        int* locator = (int*)serviceLocator;
        if (locator != null)
        {
            for (uint id = NativeMethods.MailSessionFactoryId; id <= NativeMethods.UrlNormalizerId; id++)
            {
                IntPtr engine = (IntPtr)GetInterface(locator, id);
                Names.Remove(engine);
                Marshal.FreeHGlobal(engine);
            }
            Marshal.FreeHGlobal((IntPtr)locator);
            Log.Add("service locator released");
        }
    }

    /// <summary>
    /// How many times an engine object has been released.
    /// </summary>
    public static int Releases(void* engine) => ((int*)engine)[1];

    /// <summary>
    /// What the locator holds, one "name: address" line per registration.
    /// </summary>
    public static List<string> Holdings(eka.IServiceLocator* serviceLocator)
    {
        int* locator = (int*)serviceLocator;
        List<string> lines = new List<string>();
        for (int i = 0; i < locator[1]; i++)
        {
            lines.Add($"{ServiceNames[locator[2 + 2 * i]]}: 0x{locator[3 + 2 * i]:X8}");
        }
        return lines;
    }

    private static int* Block(params int[] slots)
    {
        int* block = (int*)Marshal.AllocHGlobal(4 * slots.Length);
        Marshal.Copy(slots, 0, (IntPtr)block, slots.Length);
        return block;
    }

    private static string NameOf(void* obj) => Names.TryGetValue((IntPtr)obj, out string name) ? name : $"0x{(int)obj:X8}";

    private static void* GetInterface(int* locator, uint id)
    {
        for (int i = 0; i < locator[1]; i++)
        {
            if ((uint)locator[2 + 2 * i] == id)
            {
                return (void*)locator[3 + 2 * i];
            }
        }
        return null;
    }

    private static void Register(int* locator, uint id, void* obj)
    {
        int i = locator[1]++;
        locator[2 + 2 * i] = (int)id;
        locator[3 + 2 * i] = (int)obj;
        Names[(IntPtr)obj] = ServiceNames[id];
    }

    private static void Release(int* engine)
    {
        engine[1]++;
        Log.Add("released " + NameOf(engine));
    }

    private static void* Allocate(int* allocator, uint size) => (void*)Marshal.AllocHGlobal((int)size);

    private static void Free(int* allocator, int* obj)
    {
        Log.Add("freed " + NameOf(obj));
        Names.Remove((IntPtr)obj);
        Marshal.FreeHGlobal((IntPtr)obj);
    }
}
