/// <summary>
/// Pointer arithmetic in the form the module writes it (nint.Add / nint.Subtract), which net48's
/// IntPtr lacks.
/// </summary>
internal static class NintExtensions
{
    extension(nint)
    {
        public static nint Add(nint pointer, int offset) => pointer + offset;
        public static nint Subtract(nint pointer, int offset) => pointer - offset;
    }
}
