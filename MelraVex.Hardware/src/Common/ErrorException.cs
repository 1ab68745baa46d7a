using System;
using System.Collections.Concurrent;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Объект, определяющий код ошибки, ее текстовое описание, а так же, является ли эта ошибка критической
	/// </summary>
	public class DeviceErrorDescriptor
	{
		/// <summary>
		/// Код ошибки
		/// </summary>
		public readonly int ErrorCode;

		/// <summary>
		/// Сообщение об ошибке
		/// </summary>
		public readonly string Message;

		/// <summary>
		/// Является ли ошибка критической
		/// </summary>
		public readonly bool IsCritical;

		/// <summary>
		/// Возвращает строковое представление объекта
		/// </summary>
		/// <returns>Строковое представление объекта</returns>
		public override string ToString()
		{
			// The code is printed as eight uppercase hex digits of its two's-complement bits. For
			// example, the default -1 prints as 0xFFFFFFFF and 0x02000005 prints as 0x02000005.
			// This text also becomes the Message of any DeviceErrorException built from the
			// descriptor.
			return string.Format("Error code: 0x{0:X8}. IsCritical: {1}. Message: {2}.", ErrorCode, IsCritical, Message);
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="errorCode">Код ошибки</param>
		/// <param name="message">Сообщение об ошибке</param>
		/// <param name="isCritical">Является ли ошибка критической</param>
		public DeviceErrorDescriptor(int errorCode, string message, bool isCritical)
		{
			// The fields are readonly and are assigned only in this constructor, which the other
			// overloads chain to. When an overload leaves out a value, the code defaults to -1 and
			// IsCritical defaults to true.
			ErrorCode = errorCode;
			Message = message;
			IsCritical = isCritical;
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="message">Сообщение об ошибке</param>
		/// <param name="isCritical">Является ли ошибка критической</param>
		public DeviceErrorDescriptor(string message, bool isCritical)
			: this(-1, message, isCritical)
		{
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="errorCode">Код ошибки</param>
		/// <param name="message">Сообщение об ошибке</param>
		public DeviceErrorDescriptor(int errorCode, string message)
			: this(errorCode, message, true)
		{
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="message">Сообщение об ошибке</param>
		public DeviceErrorDescriptor(string message)
			: this(-1, message, true)
		{
		}
	}

	/// <summary>
	/// Объект, определяющий код ошибки, ее текстовое описание, а так же, является ли эта ошибка критической
	/// </summary>
	public class DeviceErrorInfo
	{
		/// <summary>
		/// Данные об ошибке
		/// </summary>
		public readonly DeviceErrorDescriptor Descriptor;

		/// <summary>
		/// Исключительное состояние <see cref="DeviceErrorException"/>, вызвавшее асинхронную операцию
		/// </summary>
		public readonly DeviceErrorException AsyncException;

		/// <summary>
		/// debug
		/// </summary>
		public readonly bool DbgDoNotBlockThread;

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="asyncException">Исключительное состояние <see cref="DeviceErrorException"/>, вызвавшее асинхронную операцию</param>
		public DeviceErrorInfo(DeviceErrorException asyncException, bool dbgDoNotBlockThread = false)
		{
			// The argument is checked before the descriptor is read from it. Without this check a
			// null argument would fail with NullReferenceException instead.
			if (asyncException == null) throw new ArgumentNullException();

			AsyncException = asyncException;
			// Descriptor is taken from the exception, so Descriptor and
			// AsyncException.ErrorDescriptor are the same object and cannot disagree.
			Descriptor = asyncException.ErrorDescriptor;
			// This defaults to false when the caller does not pass it, and both constructors store
			// it unchanged.
			DbgDoNotBlockThread = dbgDoNotBlockThread;
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public DeviceErrorInfo(DeviceErrorDescriptor descriptor, bool dbgDoNotBlockThread = false)
		{
			// This constructor leaves AsyncException null. Code that reads AsyncException has to
			// allow for null, because only the exception-based constructor sets it.
			if (descriptor == null) throw new ArgumentNullException();

			Descriptor = descriptor;
			DbgDoNotBlockThread = dbgDoNotBlockThread;
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки при работе с прибором
	/// </summary>
	public class DeviceErrorException : Exception
	{
		/// <summary>
		/// Данные об ошибке
		/// </summary>
		public readonly DeviceErrorDescriptor ErrorDescriptor;

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public DeviceErrorException(DeviceErrorDescriptor descriptor)
			: base(descriptor.ToString())
		{
			// The descriptor must not be null. The base constructor calls descriptor.ToString()
			// before this line runs, so a null descriptor fails with NullReferenceException and
			// never reaches this assignment. Exception.Message is that formatted text, fixed at
			// construction, while ErrorDescriptor keeps the structured code, flag and message for
			// callers that branch on them.
			ErrorDescriptor = descriptor;
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public DeviceErrorException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor.ToString(), innerException)
		{
			// The same null rule applies here: descriptor.ToString() runs in the base call before
			// this line. The inner exception is passed on unchanged and may be null.
			ErrorDescriptor = descriptor;
		}

		/// <summary>
		/// Создает новый экземпляр класса, определяющего ошибку
		/// </summary>
		/// <param name="errorCode">Код ошибки</param>
		/// <param name="message">Сообщение об ошибке</param>
		/// <param name="isCritical">Является ли ошибка критической</param>
		[Obsolete("Необходимо заменить DeviceErrorException(x) на DeviceErrorException(new DeviceErrorDescriptor(x)).")]
		public DeviceErrorException(int errorCode, string message, bool isCritical = true)
			: this(new DeviceErrorDescriptor(errorCode, message, isCritical))
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при программной ошибке модуля
	/// </summary>
	/// <remarks>
	/// 1. При вызове методов напрямую. Код вызова неверен (выход за границы массива, неинициализированный объект, неверный указатель).
	/// 2. Внутренняя ошибка самого прибора (напр., внутренняя ошибка драйвера, ядра и пр.), которая не зависит от пользователя.
	/// </remarks>
	public class SoftwareErrorNsException : DeviceErrorException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public SoftwareErrorNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public SoftwareErrorNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при попытке вызвать не поддерживаемую метода
	/// </summary>
	public class OperationNotSupportedNsException : SoftwareErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		public OperationNotSupportedNsException()
			: base(new DeviceErrorDescriptor(Resource1.DeviceOperationNotSupported))
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public OperationNotSupportedNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public OperationNotSupportedNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}

	}

	/// <summary>
	/// Генерируемое исключительное состояние при попытке отправить неверные параметры
	/// </summary>
	public class ParametersErrorNsException : SoftwareErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public ParametersErrorNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public ParametersErrorNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при вызове метод для неверного состояния.
	/// </summary>
	/// <remarks>
	/// 1. Устройство находится в состоянии, в котором выполнить затребованную операцию невозможно, например, работа с памятью в моменты, когда память недоступна
	/// 2. Внутренняя логическая ошибка в драйвере. Не зависит от пользователя.
	/// 3. Ресурс занят в данный момент
	/// 4. Прибывает в состоянии, где сделать еще что-то невозможно, но и проблема не аппаратная.
	/// </remarks>
	public class InvalidOperationNsException : SoftwareErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		public InvalidOperationNsException()
			: base(new DeviceErrorDescriptor("Выполнение запрошенной операции невозможно для текущего состояния"))
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public InvalidOperationNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public InvalidOperationNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние, которое возникает по результатам совершения операций
	/// </summary>
	public abstract class RuntimeErrorNsException : DeviceErrorException
	{
		/// <summary>
		/// Возвращает значение, определяющее, возникла ли данная ошибка по причине неисправности
		/// </summary>
		public bool IsMalfunction { get; }

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="isMalfunction">Возвращает значение, определяющее, возникла ли данная ошибка по причине неисправности</param>
		/// <param name="descriptor">Данные об ошибке</param>
		public RuntimeErrorNsException(bool isMalfunction, DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
			// IsMalfunction is set only here and has no setter, so it cannot change after
			// construction. In the shown subclasses NotMalfunctionNsException always passes false,
			// and MalfunctionNsException with every class derived from it always passes true. A
			// handler can catch RuntimeErrorNsException and test this flag instead of testing each
			// concrete type.
			IsMalfunction = isMalfunction;
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="isMalfunction">Возвращает значение, определяющее, возникла ли данная ошибка по причине неисправности</param>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public RuntimeErrorNsException(bool isMalfunction, DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
			// This sets the same single-assignment flag as the other constructor. The two
			// constructors differ only in whether an inner exception is passed to the base class.
			IsMalfunction = isMalfunction;
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки при работе с прибором, но не по причине неисправности
	/// </summary>
	/// <remarks>
	/// 1. Доступный ресурс закончился
	/// 2. Внешняя ситуация, не позволяющая продолжить операцию (например, гнездо заблокировано)
	/// </remarks>
	public class NotMalfunctionNsException : RuntimeErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public NotMalfunctionNsException(DeviceErrorDescriptor descriptor)
			: base(false, descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public NotMalfunctionNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(false, descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки при работе с прибором, причина которой может быть неисправность
	/// </summary>
	/// <remarks>
	/// При вызове метода возникла ошибка. 
	/// Возможно случайная, возможно по причине неисправности.
	/// По причине просто невозможно определить.
	/// </remarks>
	public class MalfunctionNsException : RuntimeErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public MalfunctionNsException(DeviceErrorDescriptor descriptor)
			: base(true, descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public MalfunctionNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(true, descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки при работе с прибором, в результате которой данные являются некорректными
	/// </summary>
	/// <remarks>
	/// 1. При достижении лимита переданных данных, вызвавшая нарушения целостности информации.
	/// 2. Нарушение контрольной суммы переданных данных (устройство обнаружило), вызвавшее нарушения целостности информации.
	/// 3. Ошибка четности, вызвавшее нарушения целостности информации.
	/// 4. Устройство перевыполнило операцию по передаче данных, но нарушения целостности информации сохраняется.
	/// 5. Невозможно запустить первый цикл выполнения операции. Может быть, что операция выполняется бесконечно, и конкретно сейчас 
	///		невозможно ничего сделать. Эта ошибка означает, что мы точно должны сделать что-либо прежде, чем запустить операцию занова.
	/// 6. При записи в память возвращает TimeoutException.
	/// </remarks>
	public class IncorrectNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public IncorrectNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public IncorrectNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Deriving from MalfunctionNsException makes IsMalfunction true for every timeout, and a catch
	/// block for MalfunctionNsException also catches this type. When both are handled differently,
	/// the catch for TimeoutNsException has to come first.
	/// </summary>
	public class TimeoutNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public TimeoutNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public TimeoutNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки в аппаратной части прибора
	/// </summary>
	public class DeviceMalfunctionNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		public DeviceMalfunctionNsException()
			: base(new DeviceErrorDescriptor(0x02000005, Resource1.DeviceMalfunction))
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public DeviceMalfunctionNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public DeviceMalfunctionNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки в интерфейсе связи с прибором
	/// </summary>
	public class DeviceInterfaceErrorNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		public DeviceInterfaceErrorNsException()
			: base(new DeviceErrorDescriptor(0x02000003, Resource1.DeviceInterfaceError))
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		public DeviceInterfaceErrorNsException(DeviceErrorDescriptor descriptor)
			: base(descriptor)
		{
		}

		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		/// <param name="descriptor">Данные об ошибке</param>
		/// <param name="innerException">Внутреннее исключительное состояние</param>
		public DeviceInterfaceErrorNsException(DeviceErrorDescriptor descriptor, Exception innerException)
			: base(descriptor, innerException)
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при возникновении ошибки в интерфейсе связи с прибором
	/// </summary>
	[Obsolete("Необходимо заменить на DeviceInterfaceErrorNsException.")]
	public class DeviceInterfaceErrorException : DeviceInterfaceErrorNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, определяющий ошибку
		/// </summary>
		public DeviceInterfaceErrorException()
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при созданий запроса на прерывание операции работающей вне основного потока
	/// </summary>
	public class AbortException : Exception
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, 
		/// указывающего на то что операция была прервана активным запросом на прерывание
		/// </summary>
		public AbortException()
		{
		}
	}

	/// <summary>
	/// Генерируемое исключительное состояние при попытке записи в энергонезависимую память, когда та уже заполнена
	/// </summary>
	public class MemoryFullNsException : NotMalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, указывающего на то что произошла попытка записи в энергонезависимую память, когда та уже заполнена.
		/// </summary>
		public MemoryFullNsException()
			: base(new DeviceErrorDescriptor(Resource1.MemoryFull))
		{
		}
	}

	/// <summary>
	/// The descriptor is built from the resource message alone, so ErrorCode is -1 and IsCritical
	/// is true. Unlike MemoryFullNsException, which is a NotMalfunctionNsException, this type
	/// reports IsMalfunction as true.
	/// </summary>
	public class MemoryMalfunctionNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, указывающего на неисправность в работе энергозависимой памяти
		/// </summary>
		public MemoryMalfunctionNsException()
			: base(new DeviceErrorDescriptor(Resource1.MemoryMalfunction))
		{
		}
	}

	/// <summary>
	/// As with the other parameterless resource-based errors, ErrorCode is -1 and IsCritical is
	/// true. Because the class derives from MalfunctionNsException, IsMalfunction is always true.
	/// </summary>
	public class RTC_MalfunctionNsException : MalfunctionNsException
	{
		/// <summary>
		/// Создает новый экземпляр исключительного состояния, указывающего на неисправность в работе часов реального времени
		/// </summary>
		public RTC_MalfunctionNsException()
			: base(new DeviceErrorDescriptor(Resource1.RTC_Malfunction))
		{
		}
	}
}
