// Stand-in for the Windows API (kernel32) that the module calls: last error, files and folder search
// (CreateFileW, SetFilePointerEx, GetFileSizeEx, SetEndOfFile, FlushFileBuffers, FindFirstFileW,
// FindNextFileW, FindClose, CloseHandle), the process heap, LocalFree and critical sections.
// The work is done on this machine through System.IO, process memory and Monitor; handles are small
// ints kept in a table, -1 being INVALID_HANDLE_VALUE. Pointers are 32-bit, stored in int slots.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>SECURITY_ATTRIBUTES, 12 bytes on 32-bit.</summary>
public struct _SECURITY_ATTRIBUTES
{
    public uint nLength;
    public int lpSecurityDescriptor;
    public int bInheritHandle;
}

/// <summary>GUID, 16 bytes.</summary>
public unsafe struct _GUID
{
    public uint Data1;
    public ushort Data2;
    public ushort Data3;
    public fixed byte Data4[8];
}

/// <summary>EXCEPTION_POINTERS: the exception record, then the context record.</summary>
public struct _EXCEPTION_POINTERS
{
    public int ExceptionRecord;
    public int ContextRecord;
}

/// <summary>
/// CRITICAL_SECTION, 24 bytes on 32-bit. This stand-in keeps in the first slot a GCHandle to the
/// object its Monitor locks; the other slots stay zero.
/// </summary>
public struct _RTL_CRITICAL_SECTION
{
    public int DebugInfo;
    public int LockCount;
    public int RecursionCount;
    public int OwningThread;
    public int LockSemaphore;
    public int SpinCount;
}

/// <summary>WIN32_FIND_DATAW, 592 bytes: FILETIMEs as 64-bit values, the name at offset 44.</summary>
[StructLayout(LayoutKind.Explicit, Size = 592)]
public unsafe struct _WIN32_FIND_DATAW
{
    [FieldOffset(0)] public uint dwFileAttributes;
    [FieldOffset(4)] public long ftCreationTime;
    [FieldOffset(12)] public long ftLastAccessTime;
    [FieldOffset(20)] public long ftLastWriteTime;
    [FieldOffset(28)] public uint nFileSizeHigh;
    [FieldOffset(32)] public uint nFileSizeLow;
    [FieldOffset(36)] public uint dwReserved0;
    [FieldOffset(40)] public uint dwReserved1;
    [FieldOffset(44)] public fixed char cFileName[260];
    [FieldOffset(564)] public fixed char cAlternateFileName[14];
}

internal partial class Module1
{
    private const uint ERROR_FILE_NOT_FOUND = 2, ERROR_ACCESS_DENIED = 5, ERROR_INVALID_HANDLE = 6,
        ERROR_NO_MORE_FILES = 18, ERROR_GEN_FAILURE = 31, ERROR_INVALID_PARAMETER = 87,
        ERROR_NEGATIVE_SEEK = 131;

    [ThreadStatic] private static uint win32LastError;

    /// <summary>Open files (FileStream), searches (Win32Find) and the process heap, by handle value.</summary>
    private static readonly Dictionary<int, object> win32Handles = new Dictionary<int, object>();
    private static int win32LastHandle;
    private static readonly int win32ProcessHeap = Win32AddHandle(new object());

    /// <summary>A folder search: the entries found by FindFirstFileW and the next one to report.</summary>
    private sealed class Win32Find
    {
        internal FileSystemInfo[] Entries;
        internal int Next;
    }

    /// <summary>Handle values are multiples of 4, never 0 or -1.</summary>
    private static int Win32AddHandle(object target)
    {
        lock (win32Handles)
        {
            win32LastHandle += 4;
            win32Handles.Add(win32LastHandle, target);
            return win32LastHandle;
        }
    }

    private static T Win32Object<T>(int handle, bool remove) where T : class
    {
        lock (win32Handles)
        {
            object target;
            T found = win32Handles.TryGetValue(handle, out target) ? target as T : null;
            if (found != null && remove)
            {
                win32Handles.Remove(handle);
            }
            return found;
        }
    }

    /// <summary>Records the error as the thread's last error; the 0 returned is the failing BOOL.</summary>
    private static int Win32Fail(uint error)
    {
        win32LastError = error;
        return 0;
    }

    /// <summary>System.IO reports Win32 errors as HRESULTs 0x8007xxxx; the low word is the code.</summary>
    private static uint Win32ErrorOf(Exception e)
    {
        return ((uint)e.HResult & 0xFFFF0000) == 0x80070000 ? (uint)e.HResult & 0xFFFF : ERROR_GEN_FAILURE;
    }

    private static unsafe string Win32Path(char* path)
    {
        return new string(path).Replace('\\', '/');
    }

    internal static uint GetLastError()
    {
        return win32LastError;
    }

    /// <summary>
    /// Opens or creates the file as a FileStream. GENERIC_READ (0x80000000) or GENERIC_EXECUTE
    /// (0x20000000) reads, GENERIC_WRITE (0x40000000) writes, no access bits open for reading only;
    /// FILE_SHARE_READ/WRITE/DELETE (1/2/4) equal FileShare's values and the dispositions CREATE_NEW 1,
    /// CREATE_ALWAYS 2, OPEN_EXISTING 3, OPEN_ALWAYS 4, TRUNCATE_EXISTING 5 equal FileMode's.
    /// FILE_ATTRIBUTE_READONLY marks a file it creates. Returns -1 with the last error set on failure.
    /// </summary>
    internal static unsafe void* CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile)
    {
        if (dwCreationDisposition < 1 || dwCreationDisposition > 5)
        {
            Win32Fail(ERROR_INVALID_PARAMETER);
            return (void*)-1;
        }
        string path = Win32Path(lpFileName);
        FileMode mode = (FileMode)dwCreationDisposition;
        bool read = (dwDesiredAccess & 0xA0000000) != 0, write = (dwDesiredAccess & 0x40000000) != 0;
        FileAccess access = write ? (read ? FileAccess.ReadWrite : FileAccess.Write) : FileAccess.Read;
        FileShare share = (FileShare)(dwShareMode & 7);
        try
        {
            bool existed = File.Exists(path);
            // FileStream refuses to create with read access only, which Windows allows: the file is
            // made first, then opened for reading.
            if (access == FileAccess.Read && (mode == FileMode.Create || mode == FileMode.CreateNew))
            {
                new FileStream(path, mode, FileAccess.Write, share).Dispose();
                mode = FileMode.Open;
            }
            FileStream stream = new FileStream(path, mode, access, share);
            if (!existed && (dwFlagsAndAttributes & 1) != 0)
            {
                File.SetAttributes(path, FileAttributes.ReadOnly);
            }
            return (void*)Win32AddHandle(stream);
        }
        catch (Exception e)
        {
            Win32Fail(Win32ErrorOf(e));
            return (void*)-1;
        }
    }

    /// <summary>Closes a handle CreateFileW gave; any other value fails with ERROR_INVALID_HANDLE.</summary>
    internal static unsafe int CloseHandle(void* hObject)
    {
        FileStream stream = Win32Object<FileStream>((int)hObject, true);
        if (stream == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        stream.Dispose();
        return 1;
    }

    /// <summary>Writes buffered data to the disk; the handle needs write access (ERROR_ACCESS_DENIED otherwise).</summary>
    internal static int FlushFileBuffers(int hFile)
    {
        FileStream stream = Win32Object<FileStream>(hFile, false);
        if (stream == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        if (!stream.CanWrite)
        {
            return Win32Fail(ERROR_ACCESS_DENIED);
        }
        try
        {
            stream.Flush(true);
            return 1;
        }
        catch (Exception e)
        {
            return Win32Fail(Win32ErrorOf(e));
        }
    }

    /// <summary>
    /// Moves the file pointer from FILE_BEGIN (0), FILE_CURRENT (1) or FILE_END (2); a position past
    /// the end is allowed, one before the start fails with ERROR_NEGATIVE_SEEK. newPos may be null.
    /// </summary>
    internal static unsafe int SetFilePointerEx(void* hFile, long liDistanceToMove, long* lpNewFilePointer, uint dwMoveMethod)
    {
        FileStream stream = Win32Object<FileStream>((int)hFile, false);
        if (stream == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        if (dwMoveMethod > 2)
        {
            return Win32Fail(ERROR_INVALID_PARAMETER);
        }
        try
        {
            long position = liDistanceToMove + (dwMoveMethod == 0 ? 0 : dwMoveMethod == 1 ? stream.Position : stream.Length);
            if (position < 0)
            {
                return Win32Fail(ERROR_NEGATIVE_SEEK);
            }
            position = stream.Seek(position, SeekOrigin.Begin);
            if (lpNewFilePointer != null)
            {
                *lpNewFilePointer = position;
            }
            return 1;
        }
        catch (Exception e)
        {
            return Win32Fail(Win32ErrorOf(e));
        }
    }

    internal static unsafe int GetFileSizeEx(void* hFile, long* lpFileSize)
    {
        FileStream stream = Win32Object<FileStream>((int)hFile, false);
        if (stream == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        try
        {
            *lpFileSize = stream.Length;
            return 1;
        }
        catch (Exception e)
        {
            return Win32Fail(Win32ErrorOf(e));
        }
    }

    /// <summary>Cuts or extends the file to the current position; the handle needs write access.</summary>
    internal static unsafe int SetEndOfFile(void* hFile)
    {
        FileStream stream = Win32Object<FileStream>((int)hFile, false);
        if (stream == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        if (!stream.CanWrite)
        {
            return Win32Fail(ERROR_ACCESS_DENIED);
        }
        try
        {
            stream.SetLength(stream.Position);
            return 1;
        }
        catch (Exception e)
        {
            return Win32Fail(Win32ErrorOf(e));
        }
    }

    /// <summary>
    /// Starts a search: the part after the last separator is the name or wildcard pattern, the part
    /// before it the folder ("dir\\*" lists dir). The first entry fills data. A missing folder fails
    /// with ERROR_PATH_NOT_FOUND, no match with ERROR_FILE_NOT_FOUND. The "." and ".." entries Windows
    /// lists for a wildcard are left out: no caller skips them.
    /// </summary>
    internal static unsafe void* FindFirstFileW(char* lpFileName, _WIN32_FIND_DATAW* lpFindFileData)
    {
        string path = Win32Path(lpFileName);
        int slash = path.LastIndexOf('/');
        string folder = slash < 0 ? "." : slash == 0 ? "/" : path.Substring(0, slash);
        string pattern = path.Substring(slash + 1);
        try
        {
            FileSystemInfo[] entries = pattern.Length == 0 ? new FileSystemInfo[0] : new DirectoryInfo(folder).GetFileSystemInfos(pattern);
            if (entries.Length == 0)
            {
                Win32Fail(ERROR_FILE_NOT_FOUND);
                return (void*)-1;
            }
            Win32FillFindData(entries[0], lpFindFileData);
            return (void*)Win32AddHandle(new Win32Find { Entries = entries, Next = 1 });
        }
        catch (Exception e)
        {
            Win32Fail(Win32ErrorOf(e));
            return (void*)-1;
        }
    }

    /// <summary>Fills data with the next entry; past the last one it fails with ERROR_NO_MORE_FILES.</summary>
    internal static unsafe int FindNextFileW(int hFindFile, _WIN32_FIND_DATAW* lpFindFileData)
    {
        Win32Find find = Win32Object<Win32Find>(hFindFile, false);
        if (find == null)
        {
            return Win32Fail(ERROR_INVALID_HANDLE);
        }
        if (find.Next >= find.Entries.Length)
        {
            return Win32Fail(ERROR_NO_MORE_FILES);
        }
        try
        {
            Win32FillFindData(find.Entries[find.Next++], lpFindFileData);
            return 1;
        }
        catch (Exception e)
        {
            return Win32Fail(Win32ErrorOf(e));
        }
    }

    internal static unsafe int FindClose(void* hFindFile)
    {
        return Win32Object<Win32Find>((int)hFindFile, true) != null ? 1 : Win32Fail(ERROR_INVALID_HANDLE);
    }

    /// <summary>
    /// Attributes as the file system reports them (FILE_ATTRIBUTE_DIRECTORY 0x10, NORMAL 0x80,
    /// REPARSE_POINT 0x400 for a link, ...), UTC FILETIMEs, the size (0 for folders) and the name,
    /// zero-terminated; no short name.
    /// </summary>
    private static unsafe void Win32FillFindData(FileSystemInfo info, _WIN32_FIND_DATAW* data)
    {
        *data = default(_WIN32_FIND_DATAW);
        data->dwFileAttributes = (uint)info.Attributes;
        data->ftCreationTime = info.CreationTimeUtc.ToFileTimeUtc();
        data->ftLastAccessTime = info.LastAccessTimeUtc.ToFileTimeUtc();
        data->ftLastWriteTime = info.LastWriteTimeUtc.ToFileTimeUtc();
        FileInfo file = info as FileInfo;
        long size = file != null && file.Exists ? file.Length : 0;
        data->nFileSizeHigh = (uint)(size >> 32);
        data->nFileSizeLow = (uint)size;
        string name = info.Name;
        for (int i = 0; i < name.Length && i < 259; i++)
        {
            data->cFileName[i] = name[i];
        }
    }

    internal static unsafe void* GetProcessHeap()
    {
        return (void*)win32ProcessHeap;
    }

    /// <summary>
    /// Memory from the process (the same allocator LocalFree, new and delete use). HEAP_ZERO_MEMORY
    /// (8) clears the block; on failure null comes back unless HEAP_GENERATE_EXCEPTIONS (4) asks
    /// for the out-of-memory exception.
    /// </summary>
    internal static unsafe void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes)
    {
        byte* block;
        try
        {
            block = (byte*)Marshal.AllocHGlobal((int)dwBytes);
        }
        catch (OutOfMemoryException) when ((dwFlags & 4) == 0)
        {
            return null;
        }
        if ((dwFlags & 8) != 0)
        {
            for (uint i = 0; i < dwBytes; i++)
            {
                block[i] = 0;
            }
        }
        return block;
    }

    /// <summary>Frees a HeapAlloc block; null frees nothing and succeeds.</summary>
    internal static unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
    {
        Marshal.FreeHGlobal((IntPtr)lpMem);
        return 1;
    }

    /// <summary>Frees memory given as a local handle (AllocHGlobal is LocalAlloc's counterpart); null on success.</summary>
    internal static unsafe void* LocalFree(uint hMem)
    {
        Marshal.FreeHGlobal((IntPtr)(int)hMem);
        return null;
    }

    internal static unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        *lpCriticalSection = default(_RTL_CRITICAL_SECTION);
        lpCriticalSection->DebugInfo = GCHandle.ToIntPtr(GCHandle.Alloc(new object())).ToInt32();
    }

    /// <summary>Waits until no other thread holds the section; the owner may enter again (recursive).</summary>
    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Enter(GCHandle.FromIntPtr((IntPtr)lpCriticalSection->DebugInfo).Target);
    }

    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Exit(GCHandle.FromIntPtr((IntPtr)lpCriticalSection->DebugInfo).Target);
    }

    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        GCHandle.FromIntPtr((IntPtr)lpCriticalSection->DebugInfo).Free();
        lpCriticalSection->DebugInfo = 0;
    }
}
