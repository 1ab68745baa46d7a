/*
 * Wraps a value type with a separate assigned flag. Assigning a T through the implicit conversion
 * sets the flag, and a default instance has no value. The explicit cast and Value throw
 * InvalidOperationException when no value is present, while GetValueOrDefault falls back instead.
 */
using System;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Предоставляет тип значений, который может представлять неприсвоенное значение.
	/// </summary>
	/// <typeparam name="T">Должен быть типом значений.</typeparam>
	public struct CanBeNotAssigned<T> where T : struct
	{
		/// <summary>
		/// Equal to default, so HasValue is false for it.
		/// </summary>
		public static readonly CanBeNotAssigned<T> Nothing = default( CanBeNotAssigned<T> );

		private T _value;
		private bool _hasValue;

		public static implicit operator CanBeNotAssigned<T>( T value )
		{
			CanBeNotAssigned<T> r;
			r._value = value;
			r._hasValue = true;
			return r;
		}

		public static explicit operator T( CanBeNotAssigned<T> value )
		{
			if( !value._hasValue )
				throw new InvalidOperationException( "Значение отсутствует!" );
			return value._value;
		}

		public bool HasValue
		{
			get
			{
				return _hasValue;
			}
		}

		public T Value
		{
			get
			{
				if( !_hasValue )
					throw new InvalidOperationException( "Значение отсутствует!" );
				return _value;
			}
		}

		public T GetValueOrDefault()
		{
			return _hasValue ? _value : default( T );
		}

		public T GetValueOrDefault( T defaultValue )
		{
			return _hasValue ? _value : defaultValue;
		}

		public override string ToString()
		{
			// An unassigned instance prints as an empty string rather than the text of default(T).
			return _hasValue ? _value.ToString() : string.Empty;
		}
	}
}
