using System;

namespace MelraVex.Hardware.Devices
{
	///<summary>
	///Энергонезависимая память с запоминанием массива данных
	///</summary>
	public interface IMemory
	{
        /// <summary>
        /// Сохранить массив данных в памяти
        /// </summary>
        /// <param name="address">Адрес массива</param>
        /// <param name="buffer">Массив данных</param>
        void Save(int address, ArraySegment<byte> buffer);

        /// <summary>
        /// Прочитать массив данных из памяти
        /// </summary>
        /// <param name="address">Адрес массива</param>
        /// <param name="buffer"> Массив данных</param>
        void Load(int address, ArraySegment<byte> buffer);

        /// <summary>
        /// Размер памяти
        /// </summary>
        int CapSize { get; }
	}
}
