using System;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Определяет поведение свойства при null значении свойства.
	/// </summary>
	[Flags]
	public enum SerialNumberFilter
	{
		/// <summary>
		/// Указывает на то, что значение null заменяется на "".
		/// </summary>
		Normal = 0x01,

		/// <summary>
		/// Указывает на то, что значение null не предполагается и является ошибочной строкой.
		/// </summary>
		Empty = 0x02,

		/// <summary>
		/// Указывает на то, что в свойстве может быть значение null.
		/// </summary>
		Null = 0x04,

		/// <summary>
		/// Указывает на то, что значение null заменяется на "", полученное значение с заменой обрабатывается. Полученное значения с заменой null так же должно быть уникально.
		/// </summary>
		NormalAndEmpty = Normal | Empty,

		/// <summary>
		/// Является комбинацией всех флагов.
		/// </summary>
		All = Normal | Empty | Null,

		// Names used by UsbHelper.
		Strings = Normal,
		Empties = Empty,
		Nulls = Null,
		General = Strings
	}
}
