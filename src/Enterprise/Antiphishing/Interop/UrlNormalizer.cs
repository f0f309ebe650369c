namespace Enterprise.Antiphishing.Interop
{
  using System;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;

  using Enterprise.Antiphishing.Interfaces;

  /// <summary>
  /// Обелочка для вызова майсового нормализатора адреса.
  /// </summary>
  public sealed class UrlNormalizer : IUrlNormalizer, IDisposable
  {
    /// <summary>
    /// Нормалайзер.
    /// </summary>
    private readonly UrlNormalizerHandle m_normalizer;

    /// <summary>
    /// Takes the engine's URL normalizer from the service locator.
    /// </summary>
    /// <param name="serviceLocator">The service locator holding the engine's objects.</param>
    public unsafe UrlNormalizer(global::eka.IServiceLocator* serviceLocator)
    {
      global::eka.NativeUrlNormalizer normalizer;
      normalizer.Normalizer = (global::network_services.IUrlNormalizer*)NativeMethods.GetInterface(serviceLocator, NativeMethods.UrlNormalizerId);
      this.m_normalizer = new UrlNormalizerHandle();
      this.m_normalizer.op_Assign(&normalizer);
    }

    /// <summary>
    /// Обработчик освобождения ресурсов нормализатора.
    /// </summary>
    public void OnUrlNormalizerDisposing()
    {
    }

    /// <summary>
    /// Освобождение ресурсов.
    /// </summary>
    /// <param name="disposing">Признак: (да/нет) освобождение управляемых ресурсов.</param>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // The normalizer handle is released only on explicit disposal. With disposing false
        // nothing is released.
        m_normalizer.Dispose();
      }
    }

    /// <inheritdoc />
    public void Dispose()
    {
      this.Dispose(true);
      // Finalization is skipped because the native normalizer has already been released.
      GC.SuppressFinalize(this);
    }
  }
}
