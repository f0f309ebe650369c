namespace Enterprise.Antiphishing.Interop
{
  using System;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;

  using Enterprise.Antiphishing.Interfaces;
  using cf.anti_malware;
  using anti_phishing_facade;

  /// <summary>
  /// Фасад антифишинга для почты (не содержащийся в антифишинге).
  /// </summary>
  public sealed class AntiphishingMailCheckerFacade : KsnTimeoutSetter, IAntiphishingMailCheckerFacade
  {
    /// <summary>
    /// Фабрика создания потоков для проверки почтовых писем на фишинг.
    /// </summary>
    private readonly MailSessionFactoryHandle m_mailSessionFactory;

    /// <summary>
    /// Инфраструктура.
    /// </summary>
    private AI.Interfaces.IInfrastructureFacade m_infrastructure;

    /// <summary>
    /// Takes the engine's mail-session factory from the service locator.
    /// </summary>
    /// <param name="serviceLocator">The service locator holding the engine's objects.</param>
    public unsafe AntiphishingMailCheckerFacade(global::eka.IServiceLocator* serviceLocator) : base(serviceLocator)
    {
      global::eka.NativeMailSessionFactory factory;
      factory.Factory = (IMailSessionFactoryLegacy*)NativeMethods.GetInterface(serviceLocator, NativeMethods.MailSessionFactoryId);
      this.m_mailSessionFactory = new MailSessionFactoryHandle();
      this.m_mailSessionFactory.op_Assign(&factory);
    }

    /// <summary>
    /// Получить конфиг эвристик.
    /// </summary>
    /// <param name="ksnSettings">Исходные настройки КСН в антифишинге.</param>
    /// <param name="useHeuristics">Нужно ли использовать эвристику.</param>
    /// <returns>Конфиг эвристик.</returns>
    private AnalysisConfig.Config.Type GetAnalysisConfig(AntiphishingKsnSettings ksnSettings, [MarshalAs(UnmanagedType.U1)] bool useHeuristics)
    {
      // The two flags choose one of four configs. Heuristics with UseKsnForDetect gives
      // HeuristicsAndKsn, and heuristics alone gives Heuristics.
      if (useHeuristics)
      {
        return ksnSettings.UseKsnForDetect ? AnalysisConfig.Config.Type.HeuristicsAndKsn : AnalysisConfig.Config.Type.Heuristics;
      }
      else
      {
        // Without heuristics, UseKsnForDetect gives Ksn, and neither flag gives Basic.
        return ksnSettings.UseKsnForDetect ? AnalysisConfig.Config.Type.Ksn : AnalysisConfig.Config.Type.Basic;
      }
    }

    /// <summary>
    /// Обработчик освобождения ресурсов фасада.
    /// </summary>
    public void OnMailCheckerDisposing()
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
        // The session factory handle is released only on explicit disposal. With disposing false
        // this method releases nothing.
        m_mailSessionFactory.Dispose();
      }
    }

    /// <inheritdoc />
    public void Dispose()
    {
      // This releases the native factory through its handle.
      this.Dispose(true);
      // Finalization is skipped because the handle has already been released explicitly.
      GC.SuppressFinalize(this);
    }
  }
}
