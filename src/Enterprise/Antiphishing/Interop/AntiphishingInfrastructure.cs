namespace Enterprise.Antiphishing.Interop
{
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;

  using Enterprise.AI.Interop;
  using Enterprise.Antiphishing.Interfaces;
  using cf.anti_malware;
  using anti_phishing_facade;

  /// <summary>
  /// Комплект для обеспечения работы антифишинга.
  /// </summary>
  public sealed class AntiphishingInfrastructure : KsnInfrastructure, Enterprise.Eka.Interfaces.IStorageUpdatedNotifier
  {
    /// <summary>
    /// Кэш объектов.
    /// </summary>
    private readonly ObjectsCacheHandle m_objectsCache;

    /// <summary>
    /// Фабрика прокси DataStorage.
    /// </summary>
    private readonly DataStorageFactoryHandle m_dataStorageFactory;

    /// <summary>
    /// Подписка на обновление хранилища данных.
    /// </summary>
    private readonly DataStorageSubscriptionHandle m_dataStorageSubscription;

    /// <summary>
    /// Базы, с которыми инициализировался антифиишинг.
    /// </summary>
    private string m_basesPath;

    /// <summary>
    /// Makes the objects cache, the data-storage factory and subscription, and registers them with
    /// the service locator of the base.
    /// </summary>
    /// <param name="objectsCache">Managed objects cache behind the native one.</param>
    /// <param name="tracer">Tracer of the native objects cache.</param>
    public unsafe AntiphishingInfrastructure(Enterprise.Eka.Interfaces.IObjectsCache objectsCache, Enterprise.Eka.Interfaces.IEkaTracer tracer)
    {
      global::eka.IServiceLocator* serviceLocator = (global::eka.IServiceLocator*)this.GetServiceLocator();
      global::Enterprise.Eka.Common.EkaObjectsCache* cache = (global::Enterprise.Eka.Common.EkaObjectsCache*)NativeMethods.Allocate(serviceLocator, sizeof(global::eka.NativeObjectsCache));
      // The GC roots are allocated first: EkaObjectsCacheInit only changes their targets.
      Module1.ObjectsCacheRootInit((msclr.ObjectsCacheGcRoot*)((byte*)cache + 8), objectsCache);
      Module1.TracerRootInit((msclr.TracerGcRoot*)((byte*)cache + 12));
      Module1.EkaObjectsCacheInit(cache, objectsCache, tracer);
      this.m_objectsCache = new ObjectsCacheHandle().op_Assign((global::eka.NativeObjectsCache*)cache);
      this.m_dataStorageFactory = new DataStorageFactoryHandle().op_Assign((global::eka.NativeDataStorageFactory*)NativeMethods.Allocate(serviceLocator, sizeof(global::eka.NativeDataStorageFactory)));
      this.m_dataStorageSubscription = new DataStorageSubscriptionHandle().op_Assign((global::eka.NativeDataStorageSubscription*)NativeMethods.Allocate(serviceLocator, sizeof(global::eka.NativeDataStorageSubscription)));
      this.RegisterClientProvidedServices();
    }

    /// <summary>
    /// Регистрация предоставляемых клиенту сервисов.
    /// </summary>
    private unsafe void RegisterClientProvidedServices()
    {
      // The handle lends its pointer through Get without giving it up. The handle still owns the
      // object and releases it in Dispose.
      NativeMethods.RegisterObjectsCache((global::eka.IServiceLocator*)this.GetServiceLocator(), this.m_objectsCache.Get());
      NativeMethods.RegisterDataStorageFactory((global::eka.IServiceLocator*)this.GetServiceLocator(), this.m_dataStorageFactory.Get());
      NativeMethods.RegisterDataStorageSubscription((global::eka.IServiceLocator*)this.GetServiceLocator(), this.m_dataStorageSubscription.Get());
    }

    /// <summary>
    /// Вызывается в начале освобождения ресурсов инфраструктуры.
    /// </summary>
    public void OnInfrastructureDisposing()
    {
    }

    /// <inheritdoc />
    [HandleProcessCorruptedStateExceptions]
    protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // When disposing is true, each step sits in a finally so the following steps still run if an
      // earlier one throws.
      if (disposing)
      {
        try
        {
          this.OnInfrastructureDisposing();
        }
        finally
        {
          try
          {
            // The base infrastructure is disposed before the objects registered with its service
            // locator are released. The order inside this chain is subscription, then storage
            // factory, then objects cache.
            base.Dispose(true);
          }
          finally
          {
            try
            {
              m_dataStorageSubscription.Dispose();
            }
            finally
            {
              try
              {
                m_dataStorageFactory.Dispose();
              }
              finally
              {
                m_objectsCache.Dispose();
              }
            }
          }
        }
      }
      else
      {
        // The finalizer path forwards only to the base and leaves the handles alone.
        base.Dispose(false);
      }
    }
  }
}
