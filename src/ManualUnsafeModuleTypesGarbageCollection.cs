using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
/// Владеющая обертка над неуправляемым кэшем объектов.
/// </summary>
public partial class ObjectsCacheHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::eka.NativeObjectsCache* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe ObjectsCacheHandle()
  {
    // The handle starts empty, and Get returns null until op_Assign supplies an object.
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // The native release comes first, then the pointer is cleared. A repeated Dispose therefore
    // passes null rather than the pointer already released.
    NativeMethods.ReleaseObjectsCache(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    // The finalization path releases exactly as explicit disposal does.
    NativeMethods.ReleaseObjectsCache(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  /// <returns>Текущая обертка.</returns>
  [SpecialName]
  public unsafe ObjectsCacheHandle op_Assign(global::eka.NativeObjectsCache* ptr)
  {
    // SpecialName exposes this as an assignment operator. It returns the wrapper itself so the
    // assignment can be used as an expression.
    this.Reset(ptr);
    return this;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::eka.NativeObjectsCache* op_MemberSelection()
  {
    return this.m_ptr;
  }

  /// <summary>
  /// Получение указателя на внутренний объект.
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  public unsafe global::eka.NativeObjectsCache* Get()
  {
    // The pointer is lent, not handed over. The caller must not release it or use it after
    // Dispose.
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Both branches release the native cache in the same way. Only the caller context differs.
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    // Finalization is skipped once the native object has been released explicitly.
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над неуправляемой фабрикой прокси DataStorage.
/// </summary>
public partial class DataStorageFactoryHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::eka.NativeDataStorageFactory* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe DataStorageFactoryHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // The native factory is released, and the pointer is cleared so a later Dispose does not pass
    // the old value again.
    NativeMethods.ReleaseDataStorageFactory(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    NativeMethods.ReleaseDataStorageFactory(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  /// <returns>Текущая обертка.</returns>
  [SpecialName]
  public unsafe DataStorageFactoryHandle op_Assign(global::eka.NativeDataStorageFactory* ptr)
  {
    this.Reset(ptr);
    return this;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::eka.NativeDataStorageFactory* op_MemberSelection()
  {
    return this.m_ptr;
  }

  /// <summary>
  /// Получение указателя на внутренний объект.
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  public unsafe global::eka.NativeDataStorageFactory* Get()
  {
    // The pointer stays owned by this handle and becomes invalid after Dispose.
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над неуправляемой подпиской хранилища данных.
/// </summary>
public partial class DataStorageSubscriptionHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::eka.NativeDataStorageSubscription* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe DataStorageSubscriptionHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // The native subscription is released, and the pointer is cleared so a repeated Dispose passes
    // null.
    NativeMethods.ReleaseDataStorageSubscription(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    NativeMethods.ReleaseDataStorageSubscription(this.m_ptr);
    this.m_ptr = null;
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  /// <returns>Текущая обертка.</returns>
  [SpecialName]
  public unsafe DataStorageSubscriptionHandle op_Assign(global::eka.NativeDataStorageSubscription* ptr)
  {
    this.Reset(ptr);
    return this;
  }

  /// <summary>
  /// Получение указателя на внутренний объект.
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  public unsafe global::eka.NativeDataStorageSubscription* Get()
  {
    // The pointer stays owned by this handle and becomes invalid after Dispose.
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над фабрикой потоков проверки почты.
/// </summary>
public partial class MailSessionFactoryHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::anti_phishing_facade.IMailSessionFactoryLegacy* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe MailSessionFactoryHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // This releases through Reset with null, unlike the three handles above, which call a native
    // release function directly.
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  [SpecialName]
  public unsafe void op_Assign(global::eka.NativeMailSessionFactory* ptr)
  {
    // ptr is dereferenced, so it must not be null. Its first pointer-sized field is read as the
    // factory interface pointer, and that value is what gets stored.
    this.Reset(*(global::anti_phishing_facade.IMailSessionFactoryLegacy**)ptr);
  }

  /// <summary>
  /// Проверка на корректность.
  /// </summary>
  /// <returns>Признак: (да/нет) задан целевой объект.</returns>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool IsValid()
  {
    // This is true only after op_Assign stored a non-null interface pointer and before any Reset.
    return this.m_ptr != null;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::anti_phishing_facade.IMailSessionFactoryLegacy* op_MemberSelection()
  {
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  public unsafe void Reset()
  {
    // The parameterless Reset is the same as Reset with null and leaves the handle empty.
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      // Both branches end in Reset with null, so explicit and finalizer release behave
      // identically.
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над фабрикой анализаторов адресов.
/// </summary>
public partial class UrlAnalyzerFactoryHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe UrlAnalyzerFactoryHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // This releases through Reset with null, leaving IsValid false afterwards.
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  [SpecialName]
  public unsafe void op_Assign(global::eka.NativeUrlAnalyzerFactory* ptr)
  {
    // ptr is dereferenced, so it must not be null. Its first pointer-sized field is taken as the
    // analyzer factory interface pointer.
    this.Reset(*(global::anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy**)ptr);
  }

  /// <summary>
  /// Проверка на корректность.
  /// </summary>
  /// <returns>Признак: (да/нет) задан целевой объект.</returns>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool IsValid()
  {
    // This is true only while a non-null interface pointer is held.
    return this.m_ptr != null;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* op_MemberSelection()
  {
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  public unsafe void Reset()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над нормализатором адреса.
/// </summary>
public partial class UrlNormalizerHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::network_services.IUrlNormalizer* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe UrlNormalizerHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // This releases through Reset with null, leaving IsValid false afterwards.
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  [SpecialName]
  public unsafe void op_Assign(global::eka.NativeUrlNormalizer* ptr)
  {
    // ptr is dereferenced, so it must not be null. Its first pointer-sized field is taken as the
    // normalizer interface pointer.
    this.Reset(*(global::network_services.IUrlNormalizer**)ptr);
  }

  /// <summary>
  /// Проверка на корректность.
  /// </summary>
  /// <returns>Признак: (да/нет) задан целевой объект.</returns>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool IsValid()
  {
    return this.m_ptr != null;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::network_services.IUrlNormalizer* op_MemberSelection()
  {
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  public unsafe void Reset()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

/// <summary>
/// Владеющая обертка над фабрикой анализаторов простых адресов.
/// </summary>
public partial class PlainUrlAnalyzerFactoryHandle : IDisposable
{
  /// <summary>
  /// Целевой объект C++.
  /// </summary>
  private unsafe global::cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* m_ptr;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public unsafe PlainUrlAnalyzerFactoryHandle()
  {
    this.m_ptr = null;
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при явном освобождении.
  /// </summary>
  private unsafe void DestroyNative()
  {
    // This releases through Reset with null, leaving IsValid false afterwards.
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение неуправляемого объекта при финализации.
  /// </summary>
  private unsafe void FinalizeNative()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Перегрузка оператора присваивания бинарного объекта.
  /// </summary>
  /// <param name="ptr">Бинарный объект для значения целевого объекта.</param>
  [SpecialName]
  public unsafe void op_Assign(global::eka.NativePlainUrlAnalyzerFactory* ptr)
  {
    // ptr is dereferenced, so it must not be null. Its first pointer-sized field is taken as the
    // plain analyzer factory interface pointer.
    this.Reset(*(global::cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy**)ptr);
  }

  /// <summary>
  /// Проверка на корректность.
  /// </summary>
  /// <returns>Признак: (да/нет) задан целевой объект.</returns>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool IsValid()
  {
    return this.m_ptr != null;
  }

  /// <summary>
  /// Перегрузка операции «->».
  /// </summary>
  /// <returns>Указатель на внутренний объект.</returns>
  [SpecialName]
  public unsafe global::cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* op_MemberSelection()
  {
    // The pointer stays owned by this handle and must not be used after Dispose or Reset.
    return this.m_ptr;
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  public unsafe void Reset()
  {
    this.Reset(null);
  }

  /// <summary>
  /// Освобождение памяти.
  /// </summary>
  /// <param name="disposing">Признак: (да/нет) управляемая память.</param>
  [HandleProcessCorruptedStateExceptions]
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  /// <summary>
  /// Освобождение всей памяти.
  /// </summary>
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

public partial class ObjectsCacheHandle
{
  /// <summary>
  /// Releases the held cache unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::eka.NativeObjectsCache* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.ReleaseObjectsCache(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class DataStorageFactoryHandle
{
  /// <summary>
  /// Releases the held factory unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::eka.NativeDataStorageFactory* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.ReleaseDataStorageFactory(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class DataStorageSubscriptionHandle
{
  /// <summary>
  /// Releases the held subscription unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::eka.NativeDataStorageSubscription* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.ReleaseDataStorageSubscription(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class MailSessionFactoryHandle
{
  /// <summary>
  /// Releases the held factory unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::anti_phishing_facade.IMailSessionFactoryLegacy* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.Release(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class UrlAnalyzerFactoryHandle
{
  /// <summary>
  /// Releases the held factory unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::anti_phishing_facade.IHttpPlainUrlAnalyzerFactoryLegacy* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.Release(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class UrlNormalizerHandle
{
  /// <summary>
  /// Releases the held normalizer unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::network_services.IUrlNormalizer* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.Release(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}

public partial class PlainUrlAnalyzerFactoryHandle
{
  /// <summary>
  /// Releases the held factory unless it is ptr (a null one releases nothing), then holds ptr.
  /// </summary>
  public unsafe void Reset(global::cf.anti_malware.IPlainUrlAnalyzerFactoryLegacy* ptr)
  {
    if (this.m_ptr != ptr)
    {
      NativeMethods.Release(this.m_ptr);
    }
    this.m_ptr = ptr;
  }
}
