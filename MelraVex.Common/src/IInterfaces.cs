using System;

namespace MelraVex.Common
{
	/// <summary>
	/// Интерфейс для панелей настроек
	/// </summary>
	/// <remarks>
	/// Панели реализующие данный интерфейс должны проверять на корректность
	/// заполнения своих комбобоксов и прочего при попытке сохранить настройки.
	/// Данный интерфейс вызывается в момент попытки нажатия кнопки OK
	/// </remarks>
	public interface ISettingsPanel
	{
		/// <summary>
		/// Returns whether the panel's settings can be accepted. False should keep the settings
		/// from being accepted.
		/// </summary>
		bool Accept();
	}

    /// <summary>
    /// Generic sequence of data.
    /// Allows indexed access to specific element.
    /// </summary>
    /// <typeparam name="T">Type of the data element.</typeparam>
    public interface IDTSignal<in T>
    {   
        /// <summary>
        /// Number of elements in the sequence, as a long. A single Read transfers at most
        /// int.MaxValue elements.
        /// </summary>
        long Length { get; }

        /// <summary>
        /// Copies up to count elements from position index into buffer starting at bufferIndex.
        /// Returns the number actually read, which can be less than count.
        /// </summary>
        int Read(long index, T[] buffer, int bufferIndex, int count);
    }


    /// <summary>
    /// Generic writable sequence of data items.
    /// </summary>
    /// <typeparam name="T">Type of the data element.</typeparam>
    public interface IWritableDTSignal<in T> : IDTSignal<T>
    {
        /// <summary>
        /// Length of the signal.
        /// </summary>
        new long Length {get; set;}

        /// <summary>
        /// Writes data into the sequence starting at index.
        /// </summary>
        void Write(T[] buffer, int bufferIndex, long index, int count);
    }
}
