public struct EHExceptionRecord { }
public enum __scrt_native_startup_state { uninitialized }
namespace CrtImplementationDetails
{
    public enum Progress { NotStarted }
    internal class ModuleLoadException : System.Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, System.Exception inner) : base(message, inner) { }
        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
    internal class ModuleUninitializer { internal static ModuleUninitializer _ModuleUninitializer; internal void AddHandler(System.EventHandler h) { } }
}
