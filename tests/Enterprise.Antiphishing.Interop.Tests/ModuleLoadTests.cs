/*
 * Tests the C++ module's load-failure exceptions and its start-up and unload bookkeeping. The
 * exception tests build ModuleLoadException and ModuleLoadExceptionHandlerException through the
 * module's throw helpers. They check the message, the inner and nested exceptions, the ToString
 * layout and a BinaryFormatter round-trip. The life-cycle tests wrap each run in ModuleState,
 * which saves the module's static flags, counters and progress markers and resets most of them as
 * a fresh load finds them. Dispose puts every saved value back, so running
 * LanguageSupportInitialize and DomainUnload here leaves the loaded module's state as it was.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using CrtImplementationDetails;
using Xunit;

namespace Enterprise.Antiphishing.Interop.Tests
{
    /// <summary>Module load errors, and the module's start and unload.</summary>
    public unsafe class ModuleLoadTests
    {
        /// <summary>
        /// The fixed text that the nested-failure exception carries, whatever exceptions it wraps.
        /// </summary>
        private const string NestedMessage = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        [Fact]
        public void NestedLoadErrorCarriesMessageInnerAndNested()
        {
            var inner = new InvalidOperationException("primary");
            var nested = new ArgumentException("cleanup");
            // The primary failure becomes InnerException and the cleanup failure becomes
            // NestedException; neither changes the message.
            var e = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.ThrowNestedModuleLoadException(inner, nested));
            Assert.Equal(NestedMessage, e.Message);
            Assert.Same(inner, e.InnerException);
            Assert.Same(nested, e.NestedException);
        }

        [Fact]
        public void LoadErrorCarriesMessageAndInner()
        {
            var inner = new InvalidOperationException("stage");
            var e = Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("failed\n", inner));
            Assert.Equal("failed\n", e.Message);
            Assert.Same(inner, e.InnerException);
            // Without an inner exception, the helper throws with InnerException null.
            Assert.Null(Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("alone")).InnerException);
        }

        [Fact]
        public void ToStringGivesBothSectionsEmptyForNull()
        {
            var e = new ModuleLoadExceptionHandlerException("load", new InvalidOperationException("first"), new ArgumentException("second"));
            string text = e.ToString();
            // ToString starts with a newline, the type name and the message, then frames each
            // exception's own text between start and end markers.
            Assert.StartsWith("\n" + typeof(ModuleLoadExceptionHandlerException) + ": load\n--- Start of primary exception ---\nSystem.InvalidOperationException: first", text);
            Assert.Contains("--- End of primary exception ---\n\n--- Start of nested exception ---\nSystem.ArgumentException: second", text);
            Assert.EndsWith("\n--- End of nested exception ---\n", text);

            e = new ModuleLoadExceptionHandlerException("load", null, null);
            // With both exceptions null, each section is empty and only the markers remain.
            Assert.Equal("\n" + typeof(ModuleLoadExceptionHandlerException) + ": load\n--- Start of primary exception ---\n\n--- End of primary exception ---\n\n--- Start of nested exception ---\n\n--- End of nested exception ---\n", e.ToString());
        }

        [Fact]
        public void SerializationKeepsNestedException()
        {
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            // The round-trip checks that NestedException is written with the base exception data
            // and comes back with its type and message.
            formatter.Serialize(stream, new ModuleLoadExceptionHandlerException("load", new InvalidOperationException("first"), new ArgumentException("second")));
            stream.Position = 0;
            var copy = (ModuleLoadExceptionHandlerException)formatter.Deserialize(stream);
            Assert.Equal("load", copy.Message);
            Assert.Equal("first", copy.InnerException.Message);
            Assert.IsType<ArgumentException>(copy.NestedException);
            Assert.Equal("second", copy.NestedException.Message);
        }

        /// <summary>The module's start-up and unload state, put back after each test.</summary>
        private sealed class ModuleState : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so these capture the live values
            /// before the body resets them.
            /// </summary>
            private readonly int Initialized = Module1.Initialized, Uninitialized = Module1.Uninitialized, LoadCount = Module1.LoadCount, LockRefCount = Module1.LockRefCount;
            private readonly bool InitializedPerProcess = Module1.InitializedPerProcess, InitializedNative = Module1.InitializedNative, OwnsNativeStartup = Module1.OwnsNativeStartup, IsDefaultDomain = Module1.IsDefaultDomain, Entered = Module1.Entered;
            private readonly Progress NativeProgress = Module1.NativeProgress, VtablesProgress = Module1.VtablesProgress, PerAppDomainProgress = Module1.PerAppDomainProgress, PerProcessProgress = Module1.PerProcessProgress;
            private readonly __scrt_native_startup_state state = Module1.__scrt_current_native_startup_state;
            private readonly IntPtr LockHandle = (IntPtr)Module1.LockHandle;

            /// <summary>Saves the state, then sets it as a fresh load finds it.</summary>
            internal ModuleState()
            {
                // LockRefCount, IsDefaultDomain and LockHandle are saved but not reset here, so
                // the tests see their current values.
                Module1.Initialized = Module1.Uninitialized = Module1.LoadCount = 0;
                Module1.InitializedPerProcess = Module1.InitializedNative = Module1.OwnsNativeStartup = Module1.Entered = false;
                Module1.NativeProgress = Module1.VtablesProgress = Module1.PerAppDomainProgress = Module1.PerProcessProgress = Progress.NotStarted;
                Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            }

            public void Dispose()
            {
                // Every saved field is restored, including those the constructor did not reset.
                Module1.Initialized = Initialized; Module1.Uninitialized = Uninitialized; Module1.LoadCount = LoadCount; Module1.LockRefCount = LockRefCount;
                Module1.InitializedPerProcess = InitializedPerProcess; Module1.InitializedNative = InitializedNative; Module1.OwnsNativeStartup = OwnsNativeStartup; Module1.IsDefaultDomain = IsDefaultDomain; Module1.Entered = Entered;
                Module1.NativeProgress = NativeProgress; Module1.VtablesProgress = VtablesProgress; Module1.PerAppDomainProgress = PerAppDomainProgress; Module1.PerProcessProgress = PerProcessProgress;
                Module1.__scrt_current_native_startup_state = state;
                Module1.LockHandle = (void*)LockHandle;
            }
        }

        [Fact]
        public void ModuleStartsAndUnloads()
        {
            // The module ran its start when it was loaded.
            Assert.Equal(1, Module1.Initialized);
            Assert.Equal(Progress.Finished, Module1.PerAppDomainProgress);
            using (new ModuleState())
            {
                int slot = 0;
                // A 4-byte int serves as the LanguageSupport object.
                LanguageSupport* self = Module1.LanguageSupportInit((LanguageSupport*)&slot);
                // Initialize runs every stage from the reset state: the load is counted once and
                // each progress marker ends at Finished.
                Module1.LanguageSupportInitialize(self);
                Module1.LanguageSupportDestroy(self);
                Assert.Equal(1, Module1.LoadCount);
                Assert.Equal(1, Module1.Initialized);
                Assert.True(Module1.Entered && Module1.InitializedPerProcess && Module1.InitializedNative && Module1.OwnsNativeStartup);
                Assert.Equal(new[] { Progress.Finished, Progress.Finished, Progress.Finished, Progress.Finished }, new[] { Module1.VtablesProgress, Module1.NativeProgress, Module1.PerProcessProgress, Module1.PerAppDomainProgress });
                Assert.Equal(__scrt_native_startup_state.initialized, Module1.__scrt_current_native_startup_state);
                Assert.False(Module1.NeedsManagedInitialization());

                // Unloading with one load counted drops the count to 0 and clears the per-process
                // and native state, so managed initialization is needed again.
                Module1.DomainUnload(null, EventArgs.Empty);
                Assert.Equal(0, Module1.LoadCount);
                Assert.False(Module1.InitializedPerProcess || Module1.InitializedNative || Module1.OwnsNativeStartup);
                Assert.Equal(__scrt_native_startup_state.uninitialized, Module1.__scrt_current_native_startup_state);
                Assert.True(Module1.NeedsManagedInitialization());
            }
        }

        [Fact]
        public void FailingStageThrowsItsMessage()
        {
            using (new ModuleState())
            {
                // A load that is already counted, together with native start-up marked as in
                // progress, makes the native stage fail.
                Module1.LoadCount = 1;
                Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
                IntPtr slot = Marshal.AllocHGlobal(4);
                LanguageSupport* self = Module1.LanguageSupportInit((LanguageSupport*)slot);
                // The failure surfaces as ModuleLoadException with the native-stage message and an
                // InvalidOperationException inside.
                var e = Assert.Throws<ModuleLoadException>(() => Module1.LanguageSupportInitialize((LanguageSupport*)slot));
                // Destroy is still called after the throw, before the slot is freed.
                Module1.LanguageSupportDestroy(self);
                Marshal.FreeHGlobal(slot);
                Assert.Equal("The C++ module failed to load during native initialization.\n", e.Message);
                Assert.IsType<InvalidOperationException>(e.InnerException);
                // The failed attempt leaves LoadCount at 1, and the per-process stage never
                // starts.
                Assert.Equal(1, Module1.LoadCount);
                Assert.Equal(Progress.NotStarted, Module1.PerProcessProgress);
            }
        }

        [Fact]
        public void UnloadWorkRunsOnce()
        {
            using (new ModuleState())
            {
                Module1.Initialized = 1;
                Module1.LoadCount = 2;
                Module1.InitializedPerProcess = true;
                Module1.Entered = true;
                Module1.DomainUnload(null, EventArgs.Empty);
                Module1.DomainUnload(null, EventArgs.Empty);
                // Only the first of the three calls does work: the count falls from 2 to 1 and
                // Uninitialized becomes 1. With a load still counted, the per-process state stays.
                Module1.DomainUnload(null, EventArgs.Empty);
                Assert.Equal(1, Module1.LoadCount);
                Assert.Equal(1, Module1.Uninitialized);
                Assert.True(Module1.InitializedPerProcess);
            }
        }

        [Fact]
        public void LockObjectLivesWhileReferenced()
        {
            using (new ModuleState())
            {
                // With no lock handle, entering the lock fails.
                Module1.LockHandle = null;
                Assert.False(Module1.TryEnterLock());
                // AddLockReference creates the lock object. AddReferenceAndCheckLock takes another
                // reference and reports that the lock is present.
                Module1.AddLockReference();
                object lockObject = Module1.GetLockObject();
                Assert.True(Module1.AddReferenceAndCheckLock());
                Module1.ReleaseLockReference();
                // Releasing one reference keeps the same object alive.
                Assert.Same(lockObject, Module1.GetLockObject());
                Assert.True(Module1.TryEnterLock());
                Assert.True(Module1.TryExitLock());
                // This second release drops the last reference taken here, freeing the lock and
                // clearing its handle.
                Module1.ReleaseLockReference();
                Assert.False(Module1.IsLockAllocated());
                Assert.True(Module1.GetLockHandle() == null);
            }
        }
    }
}
