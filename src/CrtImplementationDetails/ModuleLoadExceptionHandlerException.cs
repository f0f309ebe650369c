namespace CrtImplementationDetails
{
  using System;
  using System.Security;
  using System.Runtime.Serialization;

  /// <summary>
  /// Модульное исключение исключения обработчика потерли загрузки.
  /// </summary>
  [Serializable]
  internal class ModuleLoadExceptionHandlerException : ModuleLoadException
  {
    /// <summary>
    /// Строка форматирования.
    /// </summary>
    /// <remarks>
    /// <para>
    /// «{0}: {1}»/«{2}»/«{3}» — «назавние исключения»/«Сообщение»/«Внутреннее исключение»/«Исключение обработчика».
    /// </para>
    /// </remarks>
    private const string formatString = 
"\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

    /// <summary>
    /// Исключение обработчика.
    /// </summary>
    private Exception m_NestedException;

    /// <summary>
    /// Конструктор с сериализацией.
    /// </summary>
    /// <param name="info">Информация сериализации.</param>
    /// <param name="context">Контекст потока сериализации.</param>
    protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
      System.Type localType = typeof(System.Exception);
      string cutieName = "NestedException";
      // The key must match the one written in GetObjectData. If the entry is absent, GetValue
      // throws SerializationException.
      this.NestedException = (System.Exception)info.GetValue(cutieName, localType);
    }

    /// <summary>
    /// Конструктор модульного исключения загрузки с заданными параметрами.
    /// </summary>
    /// <param name="message">Сообщение.</param>
    /// <param name="innerException">Внутренее исключение.</param>
    /// <param name="nestedException">Исключение обработчика загрузки.</param>
    public ModuleLoadExceptionHandlerException(
      string message,
      Exception innerException,
      Exception nestedException) :
      base(message, innerException)
    {
      // A null nested exception is accepted. ToString then prints an empty nested section.
      this.NestedException = nestedException;
    }

    /// <summary>
    /// Доступ к исключению обработчика загрузки.
    /// </summary>
    public Exception NestedException
    {
      get
      {
        return this.m_NestedException;
      }

      set
      {
        this.m_NestedException = value;
      }
    }

    /// <summary>
    /// Перевод в строку.
    /// </summary>
    /// <returns>Результирующая строка.</returns>
    public override string ToString()
    {
      // A null inner or nested exception becomes an empty string, so ToString never dereferences
      // null.
      string innerEx = this.InnerException != null ? this.InnerException.ToString() : string.Empty;
      string nestedEx = this.NestedException != null ? this.NestedException.ToString() : string.Empty;

      // Slots 0 to 3 must match the placeholders {0} to {3} in formatString: type, message,
      // primary exception, nested exception.
      object[] stringDescription = new object[4];
      stringDescription[0] = this.GetType();
      stringDescription[1] = this.Message != null ? this.Message : string.Empty;
      stringDescription[2] = innerEx != null ? innerEx : string.Empty;
      stringDescription[3] = nestedEx != null ? nestedEx : string.Empty;

      // For example, the output is a newline, then "Type: message", then the primary text between
      // the start and end markers, then the nested text between its own markers.
      return string.Format(formatString, stringDescription);
    }

    /// <summary>
    /// Получение данных об объекте.
    /// </summary>
    /// <param name="info">Информация для сериализации.</param>
    /// <param name="context">Контекст потока сериализации.</param>
    [SecurityCriticalAttribute]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The base writes the standard exception fields first. The nested exception is then added
      // under the key read by the serialization constructor.
      base.GetObjectData(info, context);

      System.Type localType = typeof(System.Exception);
      System.Exception nested = this.NestedException;
      string cutieName = "NestedException";
      // The nested exception is stored with declared type Exception, so it must itself be
      // serializable for this call to succeed.
      info.AddValue(cutieName, nested, localType);
    }
  }
}
