using System;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Функция, запускающая некоторое действие.
	/// </summary>
	/// <param name="args">Аргументы текущего вызова асинхронного действия</param>
	public delegate void AsyncAction(AsyncActionArgs args);

	/// <summary>
	/// Функция, запускающая некоторое действие.
	/// </summary>
	/// <param name="args">Аргументы текущего вызова асинхронного действия</param>
	public delegate void AsyncAction<TData>(AsyncActionArgs<TData> args);

	/// <summary>
	/// Функция, оповещающая о результате выполнения асинхронного действия
	/// </summary>
	/// <param name="args">Аргументы асинхронного действия</param>
	[Obsolete]
	public delegate void AsyncCallback<T>(T args)
		where T : AsyncCallbackArgs;


}
