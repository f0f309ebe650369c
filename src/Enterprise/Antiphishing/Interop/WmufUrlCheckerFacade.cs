namespace Enterprise.Antiphishing.Interop
{
  using System;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;

  using Enterprise.Antiphishing.Interfaces;
  using cf.anti_malware;
  using anti_phishing_facade;

  /// <summary>
  /// Фасад проверки ссылок для WMUF.
  /// </summary>
  public sealed class WmufUrlCheckerFacade : IWmufUrlCheckerFacade, IDisposable
  {
    /// <summary>
    /// Фабрика анализаторов адресов для проверки на фишинг.
    /// </summary>
    private readonly PlainUrlAnalyzerFactoryHandle m_urlAnalyzerFactory;

    /// <summary>
    /// Takes the engine's plain URL analyzer factory from the service locator.
    /// </summary>
    /// <param name="serviceLocator">The service locator holding the engine's objects.</param>
    public unsafe WmufUrlCheckerFacade(global::eka.IServiceLocator* serviceLocator)
    {
      global::eka.NativePlainUrlAnalyzerFactory factory;
      factory.Factory = (IPlainUrlAnalyzerFactoryLegacy*)NativeMethods.GetInterface(serviceLocator, NativeMethods.PlainUrlAnalyzerFactoryId);
      this.m_urlAnalyzerFactory = new PlainUrlAnalyzerFactoryHandle();
      this.m_urlAnalyzerFactory.op_Assign(&factory);
    }

    /// <summary>
    /// Обработчик освобождения ресурсов фасада.
    /// </summary>
    public void OnWmufUrlCheckerDisposing()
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
        // The plain analyzer factory handle is released only when disposing is true.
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
