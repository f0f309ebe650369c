namespace Enterprise.Antiphishing.Interop
{
  using Enterprise.Antiphishing.Interfaces;
  using anti_phishing_facade;

  /// <summary>
  /// Базовый класс для установления таймаута операции обращения к КСН из антифишинга.
  /// </summary>
  public class KsnTimeoutSetter : IKsnTimeoutSetter
  {
    /// <summary>
    /// Объект для обеспечения единовременной установки настроек КСН и создания потока.
    /// </summary>
    protected object m_syncSetKsnTimeoutAndCreateMailSession;

    /// <summary>
    /// Локатор сервисов.
    /// </summary>
    protected unsafe global::eka.IServiceLocator* m_serviceLocator;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="serviceLocator">Локатор сервисов.</param>
    public unsafe KsnTimeoutSetter(global::eka.IServiceLocator* serviceLocator)
    {
      // Each instance gets its own lock object, so locking on it serializes only callers of this
      // instance.
      this.m_syncSetKsnTimeoutAndCreateMailSession = new object();
      // The locator pointer is stored as given, without a null check. The caller must keep it
      // valid for the lifetime of this object.
      this.m_serviceLocator = serviceLocator;
    }
  }
}
