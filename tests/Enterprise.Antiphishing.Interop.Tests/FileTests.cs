/*
 * Drives the module's native file layer from managed tests. Paths are built in raw 32-byte blocks.
 * Files are opened through a File holder whose handle is then moved into a FileIO, and folders are
 * listed with a FileFind. The flag mappings and path joins are also checked on their own. Each
 * test gets its own temporary folder, created in the constructor and deleted with all its contents
 * in Dispose, since xUnit builds a new instance of the class for every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using eka.file_flags;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Files opened with mapped access, their holders, folder search, file types, paths.</summary>
    public unsafe class FileTests : IDisposable
    {
        /// <summary>
        /// A GUID-based name under the temp path keeps separate test runs from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "apfiles" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // A native wide path (32 bytes), made as the module makes a record's name.
        internal static eka.types.WideString* NewPath(byte* block, string text)
        {
            // InitDirectoryInfo sets up an empty string in the block first, then
            // CopyStringUnmanaged fills it. The same block address is returned as a WideString, so
            // the caller keeps owning the block and releases it with DestroyDirectoryInfo.
            Module1.InitDirectoryInfo((storage.DirectoryInfo*)block);
            Module1.CopyStringUnmanaged(text, (eka.types.BasicString*)block);
            return (eka.types.WideString*)block;
        }

        internal static string Read(eka.types.WideString* s)
        {
            // Reads the string's layout directly: the character pointer at offset 0 and the
            // character count in the int at byte offset 4. No terminator is needed because the
            // count bounds the copy.
            return new string(*(char**)s, 0, *((int*)s + 1));
        }

        private static int Open(int* handle, string path, AccessMode mode, CreateDisposition disposition)
        {
            // The managed string is pinned only for the call. InitFile prepares the caller's int
            // as an empty holder, and CreateFile writes the new handle into it. The call returns 0
            // on success or a mapped error code, using no security attributes and no template.
            fixed (char* name = path)
            {
                return Module1.CreateFile(Module1.InitFile((eka.windows.File*)handle), name, Module1.ToDesiredAccess(mode),
                    Module1.ToShareMode(mode), null, Module1.ToCreationDisposition(disposition), Module1.ToFlagsAndAttributes(0), null);
            }
        }

        [Fact]
        public void FileIsOpenedSizedThroughItsHoldersAndItsFolderListedWithTypes()
        {
            // A 10-byte file and one subfolder give the search below exactly one entry of each
            // kind.
            File.WriteAllBytes(Path.Combine(folder, "data.bin"), new byte[10]);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            byte* pathBlock = stackalloc byte[32], nameBlock = stackalloc byte[32], findBlock = stackalloc byte[596];
            eka.types.WideString* path = NewPath(pathBlock, folder), name = NewPath(nameBlock, "data.bin");
            // append_path writes the joined path back into path, which is then used both for the
            // size query and to open the file.
            Module1.append_path(path, name);
            ulong size, pos;
            Assert.Equal(0, Module1.GetFileSize(path, &size));
            Assert.Equal(10ul, size);

            int handle;
            Assert.Equal(0, Open(&handle, Read(path), AccessMode.Read | AccessMode.Write | AccessMode.ShareRead, CreateDisposition.OpenExisting));
            eka.File* file = (eka.File*)&handle;
            // Seeking 4 back from the end of the 10-byte file lands on 10 - 4 = 6.
            Assert.Equal(0, Module1.SeekFile(file, SeekMethod.End, -4, &pos));
            Assert.Equal(6ul, pos);
            // Growing the file to 20 bytes does not move the position, which still reads 6.
            Assert.Equal(0, Module1.SetFileSize(file, 20));
            Assert.Equal(0, Module1.GetFilePosition(file, &pos));
            Assert.Equal(6ul, pos);
            Assert.Equal(0, Module1.FlushFile(file));

            // The handle moves into a FileIO (at offset 4); the File holder is left empty.
            int* io = stackalloc int[2];
            // Because the holder is emptied before DestroyFile runs, the handle stays open for the
            // FileIO calls below and is closed only by file_io_close.
            io[1] = (int)Module1.__release((eka.detail.FileHandle*)file);
            Module1.DestroyFile(file);
            eka.detail.FileIO* fileIO = (eka.detail.FileIO*)io;
            // Method 1 counts from the current position: 6 + 3 = 9.
            Assert.Equal(0, Module1.SeekFileIO(fileIO, 1, 3, &pos));
            Assert.Equal(9ul, pos);
            // Shrinking to 8 leaves the position at 9, past the new end. The on-disk length
            // checked after file_io_close shows that the truncation reached the file.
            Assert.Equal(0, Module1.SetFileIOSize(fileIO, 8));
            Assert.Equal(0, Module1.GetFileIOPosition(fileIO, &pos));
            Assert.Equal(9ul, pos);
            Assert.Equal(0, Module1.FlushFileIO(fileIO));
            Module1.file_io_close(fileIO);
            Assert.Equal(8L, new FileInfo(Path.Combine(folder, "data.bin")).Length);

            eka.filesystem.FileFind* find = Module1.InitFind((eka.filesystem.FileFind*)findBlock);
            // pathBlock's string is released before NewPath reuses the block for the search
            // pattern.
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)pathBlock);
            eka.types.WideString* pattern = NewPath(pathBlock, folder + "\\*");
            // The trailing \* makes the search list the folder's contents, and 0 means a first
            // entry was found.
            Assert.Equal(0, Module1.file_find_first(find, pattern));
            var entries = new Dictionary<string, string>();
            int next;
            do
            {
                uint type;
                Module1.GetFindFileType(find, (eka.windows.filesystem.FileType*)&type);
                // Each entry's name overwrites nameBlock's string. Dictionary.Add would throw if
                // the same name came twice.
                Module1.windows_file_find_name((eka.windows.filesystem.FileFind*)find, name);
                var fileType = (eka.windows.filesystem.FileType*)&type;
                entries.Add(Read(name), Module1.IsDirectory(fileType) ? "dir" : Module1.IsRegularFile(fileType) ? "file" : "?");
            }
            while ((next = Module1.FindNext(find)) == 0);
            Assert.Equal(1, next);
            Module1.DestroyFind(find);
            // Only the two created entries appear, so the listing yields no . or .. entries.
            Assert.Equal(new Dictionary<string, string> { { "data.bin", "file" }, { "sub", "dir" } }, entries);

            // Opening a file that does not exist returns this mapped code and leaves the holder at
            // -1, with nothing open.
            Assert.Equal(-2147417854, Open(&handle, Path.Combine(folder, "missing.bin"), AccessMode.Read, CreateDisposition.OpenExisting));
            Assert.Equal(-1, handle);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)pathBlock);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)nameBlock);
        }

        [Fact]
        public void CreateFileClosesTheHandleItsHolderHeldAndKeepsMinusOneOnFailure()
        {
            string path = Path.Combine(folder, "a.txt");
            int handle;
            // The first open succeeds, and its handle is kept to show below that reusing the
            // holder closes it.
            Assert.Equal(0, Open(&handle, path, AccessMode.Write, CreateDisposition.CreateNew));
            int first = handle;
            fixed (char* missing = Path.Combine(folder, "no", "b.txt"))
            {
                // The same holder is reused for a path inside a folder that does not exist. The
                // call returns a mapped code that differs from the one for a nonexistent file in
                // an existing folder.
                Assert.Equal(-2147417853, Module1.CreateFile((eka.windows.File*)&handle, missing, 0x80000000, 0, null, 3, 0, null));
            }
            Assert.Equal(-1, handle);
            // Closing the saved handle again throws, which shows CreateFile had already closed the
            // holder's earlier handle.
            Assert.Throws<Enterprise.Eka.Interfaces.EkaException>(() => Module1.CloseHandleFastCheck_real((void*)first));
            Module1.DestroyFile((eka.windows.File*)&handle);
        }

        [Fact]
        public void UnknownSeekMethodSeeksFromTheStartAndReadOnlyHandleRefusesSizeFlushAndNegativeSeek()
        {
            File.WriteAllBytes(Path.Combine(folder, "r.bin"), new byte[5]);
            int handle;
            Assert.Equal(0, Open(&handle, Path.Combine(folder, "r.bin"), AccessMode.Read, CreateDisposition.OpenExisting));
            eka.File* file = (eka.File*)&handle;
            ulong pos;
            // Seeking to the end of the 5-byte file succeeds on a read-only handle.
            Assert.Equal(0, Module1.SeekFile(file, SeekMethod.End, 0, &pos));
            // 7 is not a known seek method, so the offset 2 is taken from the start and the
            // position becomes 2.
            Assert.Equal(0, Module1.SeekFile(file, Module1.ToSeekMethod(7), 2, &pos));
            Assert.Equal(2ul, pos);
            Assert.Equal(unchecked((int)0x80070083), Module1.SeekFile(file, SeekMethod.Current, -3, &pos)); // ERROR_NEGATIVE_SEEK, wrapped
            // Resizing and flushing both fail with the same mapped code on a handle opened only
            // for reading.
            Assert.Equal(-2147483579, Module1.SetFileSize(file, 1));
            Assert.Equal(-2147483579, Module1.FlushFile(file));
            // The failed negative seek left the position where the last good seek put it.
            Assert.Equal(0, Module1.GetFilePosition(file, &pos));
            Assert.Equal(2ul, pos);
            Module1.DestroyFile(file);
        }

        [Fact]
        public void SearchOfMissingFolderGivesMappedErrorAndHoldsNoHandle()
        {
            byte* pathBlock = stackalloc byte[32], findBlock = stackalloc byte[596];
            eka.filesystem.FileFind* find = Module1.InitFind((eka.filesystem.FileFind*)findBlock);
            // A pattern inside a nonexistent folder gives the same mapped code as opening a file
            // in one.
            Assert.Equal(-2147417853, Module1.file_find_first(find, NewPath(pathBlock, folder + "\\no\\*")));
            // The find's first int is its handle slot, and it stays -1 after the failure, so
            // DestroyFind has nothing to close.
            Assert.Equal(-1, *(int*)find);
            Module1.DestroyFind(find);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)pathBlock);
        }

        [Fact]
        public void FlagsMapToWin32NumberingAndReparsePointIsNeitherFolderNorFile()
        {
            Assert.Equal(0xE0000000u, Module1.ToDesiredAccess(AccessMode.Read | AccessMode.Write | AccessMode.Execute));
            Assert.Equal(7u, Module1.ToShareMode(AccessMode.ShareRead | AccessMode.ShareWrite | AccessMode.ShareDelete));
            // Dispositions 1 to 6 map to 2, 1, 4, 3, 5 and 0 in that order.
            Assert.Equal(new uint[] { 2, 1, 4, 3, 5, 0 }, Array.ConvertAll(new uint[] { 1, 2, 3, 4, 5, 6 }, d => Module1.ToCreationDisposition((CreateDisposition)d)));
            Assert.Equal(0x38000027u, Module1.ToFlagsAndAttributes((FileFlags)0x7000F));
            uint type;
            var fileType = (eka.windows.filesystem.FileType*)&type;
            // The raw type 0x410 reads as a reparse point only: IsDirectory and IsRegularFile both
            // report false.
            Module1.SetFileType(fileType, 0x410);
            Assert.Equal(new[] { false, false, true }, new[] { Module1.IsDirectory(fileType), Module1.IsRegularFile(fileType), Module1.IsReparsePoint(fileType) });
        }

        [Fact]
        public void PathsJoinWithOneSeparator()
        {
            byte* toBlock = stackalloc byte[32], otherBlock = stackalloc byte[32];
            // The join leaves exactly one separator whether neither side, or both sides, carry
            // one.
            Assert.Equal("C:\\dir\\file", Join(toBlock, otherBlock, "C:\\dir", "file"));
            Assert.Equal("C:\\dir\\file", Join(toBlock, otherBlock, "C:\\dir\\", "\\file"));
            // An existing trailing separator is kept as it is, so this result stays with forward
            // slashes.
            Assert.Equal("C:/dir/file", Join(toBlock, otherBlock, "C:/dir/", "file"));
            // An empty first part yields the second part alone, with no leading separator.
            Assert.Equal("file", Join(toBlock, otherBlock, "", "file"));
            fixed (char* separators = "\\/")
            {
                // The separators string is the set of accepted final characters, so a path ending
                // in / counts just as one ending in \ would.
                Assert.True(Module1.ends_with_slash(NewPath(toBlock, "C:\\dir/"), (native_arrays.PathSeparatorChars*)separators));
                Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)toBlock);
                Assert.False(Module1.ends_with_slash(NewPath(toBlock, "C:\\dir"), (native_arrays.PathSeparatorChars*)separators));
            }
            fixed (char* full = "C:\\a\\long\\path.txt")
            {
                // An already full path comes back unchanged in the target string, and the call
                // returns 0.
                Assert.Equal(0, Module1.get_full_path_name_old(full, NewPath(toBlock, "")));
            }
            Assert.Equal("C:\\a\\long\\path.txt", Read((eka.types.WideString*)toBlock));
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)toBlock);
        }

        private static string Join(byte* toBlock, byte* otherBlock, string to, string other)
        {
            // append_path returns the first string with the second appended. Both blocks are
            // destroyed afterwards so the next call can refill them.
            string joined = Read(Module1.append_path(NewPath(toBlock, to), NewPath(otherBlock, other)));
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)toBlock);
            Module1.DestroyDirectoryInfo((storage.DirectoryInfo*)otherBlock);
            return joined;
        }
    }
}
