/// <summary>
/// Calls into native objects. A native object's first slot points to its vtable: 4-byte slots holding
/// function pointers that take the object as their first argument.
/// </summary>
internal static unsafe class NativeMethods
{
  // Service ids the module registers with the service locator and asks it for.
  internal const uint ObjectsCacheId = 1, DataStorageFactoryId = 2, DataStorageSubscriptionId = 3, AllocatorId = 4,
    MailSessionFactoryId = 5, UrlAnalyzerFactoryId = 6, PlainUrlAnalyzerFactoryId = 7, UrlNormalizerId = 8;

  /// <summary>
  /// The object registered under id (IServiceLocator slot 0), or null.
  /// </summary>
  internal static void* GetInterface(eka.IServiceLocator* serviceLocator, uint id)
  {
    return ((delegate*<eka.IServiceLocator*, uint, void*>)(*(int**)serviceLocator)[0])(serviceLocator, id);
  }

  /// <summary>
  /// Registers obj under id (IServiceRegistry slot 1; the locator is also the registry).
  /// </summary>
  private static void Register(eka.IServiceLocator* serviceLocator, uint id, void* obj)
  {
    eka.IServiceRegistry* registry = (eka.IServiceRegistry*)serviceLocator;
    ((delegate*<eka.IServiceRegistry*, uint, void*, void>)(*(int**)registry)[1])(registry, id, obj);
  }

  /// <summary>
  /// Releases an engine object (IObject slot 0). A null pointer releases nothing.
  /// </summary>
  internal static void Release(void* obj)
  {
    if (obj != null)
    {
      ((delegate*<void*, void>)(*(int**)obj)[0])(obj);
    }
  }

  /// <summary>
  /// Memory for a module object from the allocator the service locator provides (IAllocator slot 0).
  /// The object keeps that allocator at offset 0 to be freed with it.
  /// </summary>
  internal static void* Allocate(eka.IServiceLocator* serviceLocator, int size)
  {
    eka.IAllocator* allocator = (eka.IAllocator*)GetInterface(serviceLocator, AllocatorId);
    void* obj = ((delegate*<eka.IAllocator*, uint, void*>)(*(int**)allocator)[0])(allocator, (uint)size);
    *(int*)obj = (int)allocator;
    return obj;
  }

  /// <summary>
  /// Gives a module object back to its allocator (IAllocator slot 1). A null pointer frees nothing.
  /// </summary>
  private static void Free(void* obj)
  {
    if (obj != null)
    {
      eka.IAllocator* allocator = *(eka.IAllocator**)obj;
      ((delegate*<eka.IAllocator*, void*, void>)(*(int**)allocator)[1])(allocator, obj);
    }
  }

  internal static void RegisterObjectsCache(eka.IServiceLocator* serviceLocator, eka.NativeObjectsCache* cache)
  {
    Register(serviceLocator, ObjectsCacheId, cache);
  }

  internal static void RegisterDataStorageFactory(eka.IServiceLocator* serviceLocator, eka.NativeDataStorageFactory* factory)
  {
    Register(serviceLocator, DataStorageFactoryId, factory);
  }

  internal static void RegisterDataStorageSubscription(eka.IServiceLocator* serviceLocator, eka.NativeDataStorageSubscription* subscription)
  {
    Register(serviceLocator, DataStorageSubscriptionId, subscription);
  }

  /// <summary>
  /// Frees the tracer and cache GC roots (offsets 12 and 8), then the cache.
  /// </summary>
  internal static void ReleaseObjectsCache(eka.NativeObjectsCache* cache)
  {
    if (cache != null)
    {
      Module1.FreeGCHandle((msclr.GcRoot*)((byte*)cache + 12));
      Module1.FreeGCHandle((msclr.GcRoot*)((byte*)cache + 8));
      Free(cache);
    }
  }

  internal static void ReleaseDataStorageFactory(eka.NativeDataStorageFactory* factory)
  {
    Free(factory);
  }

  internal static void ReleaseDataStorageSubscription(eka.NativeDataStorageSubscription* subscription)
  {
    Free(subscription);
  }
}
