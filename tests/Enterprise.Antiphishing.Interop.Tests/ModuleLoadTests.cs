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
        private const string NestedMessage = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        [Fact]
        public void NestedLoadErrorCarriesMessageInnerAndNested()
        {
            var inner = new InvalidOperationException("primary");
            var nested = new ArgumentException("cleanup");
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
            Assert.Null(Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("alone")).InnerException);
        }

        [Fact]
        public void ToStringGivesBothSectionsEmptyForNull()
        {
            var e = new ModuleLoadExceptionHandlerException("load", new InvalidOperationException("first"), new ArgumentException("second"));
            string text = e.ToString();
            Assert.StartsWith("\n" + typeof(ModuleLoadExceptionHandlerException) + ": load\n--- Start of primary exception ---\nSystem.InvalidOperationException: first", text);
            Assert.Contains("--- End of primary exception ---\n\n--- Start of nested exception ---\nSystem.ArgumentException: second", text);
            Assert.EndsWith("\n--- End of nested exception ---\n", text);

            e = new ModuleLoadExceptionHandlerException("load", null, null);
            Assert.Equal("\n" + typeof(ModuleLoadExceptionHandlerException) + ": load\n--- Start of primary exception ---\n\n--- End of primary exception ---\n\n--- Start of nested exception ---\n\n--- End of nested exception ---\n", e.ToString());
        }

        [Fact]
        public void SerializationKeepsNestedException()
        {
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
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
            private readonly int bqo = Module1.bqo, bqi = Module1.bqi, bqn = Module1.bqn, brg = Module1.brg;
            private readonly bool bqm = Module1.bqm, bqt = Module1.bqt, bqq = Module1.bqq, bqr = Module1.bqr, bqk = Module1.bqk;
            private readonly Progress bqs = Module1.bqs, bqp = Module1.bqp, bqg = Module1.bqg, bqj = Module1.bqj;
            private readonly __scrt_native_startup_state state = Module1.__scrt_current_native_startup_state;
            private readonly IntPtr brf = (IntPtr)Module1.brf;

            /// <summary>Saves the state, then sets it as a fresh load finds it.</summary>
            internal ModuleState()
            {
                Module1.bqo = Module1.bqi = Module1.bqn = 0;
                Module1.bqm = Module1.bqt = Module1.bqq = Module1.bqk = false;
                Module1.bqs = Module1.bqp = Module1.bqg = Module1.bqj = Progress.NotStarted;
                Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            }

            public void Dispose()
            {
                Module1.bqo = bqo; Module1.bqi = bqi; Module1.bqn = bqn; Module1.brg = brg;
                Module1.bqm = bqm; Module1.bqt = bqt; Module1.bqq = bqq; Module1.bqr = bqr; Module1.bqk = bqk;
                Module1.bqs = bqs; Module1.bqp = bqp; Module1.bqg = bqg; Module1.bqj = bqj;
                Module1.__scrt_current_native_startup_state = state;
                Module1.brf = (void*)brf;
            }
        }

        [Fact]
        public void ModuleStartsAndUnloads()
        {
            // The module ran its start when it was loaded.
            Assert.Equal(1, Module1.bqo);
            Assert.Equal(Progress.Finished, Module1.bqg);
            using (new ModuleState())
            {
                int slot = 0;
                LanguageSupport* self = Module1.LanguageSupportInit((LanguageSupport*)&slot);
                Module1.LanguageSupportInitialize(self);
                Module1.LanguageSupportDestroy(self);
                Assert.Equal(1, Module1.bqn);
                Assert.Equal(1, Module1.bqo);
                Assert.True(Module1.bqk && Module1.bqm && Module1.bqt && Module1.bqq);
                Assert.Equal(new[] { Progress.Finished, Progress.Finished, Progress.Finished, Progress.Finished }, new[] { Module1.bqp, Module1.bqs, Module1.bqj, Module1.bqg });
                Assert.Equal(__scrt_native_startup_state.initialized, Module1.__scrt_current_native_startup_state);
                Assert.False(Module1.NeedsManagedInitialization());

                Module1.DomainUnload(null, EventArgs.Empty);
                Assert.Equal(0, Module1.bqn);
                Assert.False(Module1.bqm || Module1.bqt || Module1.bqq);
                Assert.Equal(__scrt_native_startup_state.uninitialized, Module1.__scrt_current_native_startup_state);
                Assert.True(Module1.NeedsManagedInitialization());
            }
        }

        [Fact]
        public void FailingStageThrowsItsMessage()
        {
            using (new ModuleState())
            {
                Module1.bqn = 1;
                Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
                IntPtr slot = Marshal.AllocHGlobal(4);
                LanguageSupport* self = Module1.LanguageSupportInit((LanguageSupport*)slot);
                var e = Assert.Throws<ModuleLoadException>(() => Module1.LanguageSupportInitialize((LanguageSupport*)slot));
                Module1.LanguageSupportDestroy(self);
                Marshal.FreeHGlobal(slot);
                Assert.Equal("The C++ module failed to load during native initialization.\n", e.Message);
                Assert.IsType<InvalidOperationException>(e.InnerException);
                Assert.Equal(1, Module1.bqn);
                Assert.Equal(Progress.NotStarted, Module1.bqj);
            }
        }

        [Fact]
        public void UnloadWorkRunsOnce()
        {
            using (new ModuleState())
            {
                Module1.bqo = 1;
                Module1.bqn = 2;
                Module1.bqm = true;
                Module1.bqk = true;
                Module1.DomainUnload(null, EventArgs.Empty);
                Module1.DomainUnload(null, EventArgs.Empty);
                Module1.DomainUnload(null, EventArgs.Empty);
                Assert.Equal(1, Module1.bqn);
                Assert.Equal(1, Module1.bqi);
                Assert.True(Module1.bqm);
            }
        }

        [Fact]
        public void LockObjectLivesWhileReferenced()
        {
            using (new ModuleState())
            {
                Module1.brf = null;
                Assert.False(Module1.TryEnterLock());
                Module1.AddLockReference();
                object lockObject = Module1.GetLockObject();
                Assert.True(Module1.AddReferenceAndCheckLock());
                Module1.ReleaseLockReference();
                Assert.Same(lockObject, Module1.GetLockObject());
                Assert.True(Module1.TryEnterLock());
                Assert.True(Module1.TryExitLock());
                Module1.ReleaseLockReference();
                Assert.False(Module1.IsLockAllocated());
                Assert.True(Module1.GetLockHandle() == null);
            }
        }
    }
}
