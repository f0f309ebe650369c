namespace Enterprise.Antiphishing.Interop
{
  using System;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;

  using Enterprise.Antiphishing.Interfaces;
  using cf.anti_malware;
  using anti_phishing_facade;

  /// <summary>
  /// Фасад антифишинга.
  /// </summary>
  public sealed class AntiphishingUrlCheckerFacade : KsnTimeoutSetter, IAntiphishingUrlCheckerFacade
  {
    /// <summary>
    /// Фабрика анализаторов адресов для проверки на фишинг.
    /// </summary>
    private readonly UrlAnalyzerFactoryHandle m_urlAnalyzerFactory;

    /// <summary>
    /// Takes the engine's URL analyzer factory from the service locator.
    /// </summary>
    /// <param name="serviceLocator">The service locator holding the engine's objects.</param>
    public unsafe AntiphishingUrlCheckerFacade(global::eka.IServiceLocator* serviceLocator) : base(serviceLocator)
    {
      global::eka.NativeUrlAnalyzerFactory factory;
      factory.Factory = (IHttpPlainUrlAnalyzerFactoryLegacy*)NativeMethods.GetInterface(serviceLocator, NativeMethods.UrlAnalyzerFactoryId);
      this.m_urlAnalyzerFactory = new UrlAnalyzerFactoryHandle();
      this.m_urlAnalyzerFactory.op_Assign(&factory);
    }

    /// <summary>
    /// Обработчик освобождения ресурсов фасада.
    /// </summary>
    public void OnUrlCheckerDisposing()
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
        // The analyzer factory handle is released only when disposing is true. The finalizer path
        // releases nothing here.
        m_urlAnalyzerFactory.Dispose();
      }
    }

    /// <inheritdoc />
    public void Dispose()
    {
      this.Dispose(true);
      // Finalization is skipped because the handle has already been released.
      GC.SuppressFinalize(this);
    }
  }
}
