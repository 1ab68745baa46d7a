using System;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Тип используемого аккустического датчика
	/// </summary>
	public enum AudioOutTypeEnum
	{
		/// <summary>
		/// наушники
		/// </summary>
		Headphones,
		/// <summary>
		/// вибратор
		/// </summary>
		BoneVibrator,
        /// <summary>
        /// аккустический датчик для регистрации КВ сов
        /// </summary>
        [Obsolete("Необходимо использовать OAE_B")]
		OAEprobe,
		/// <summary>
		/// аккустический зонд для регистрации КВ сов старой почивки
		/// </summary>
        [Obsolete("Необходимо использовать OAE_A")]
		OAEprobeFirm,


        /// <summary>
        /// аккустический датчик для регистрации КВ сов
        /// </summary>
        OAE_B = OAEprobe,
        /// <summary>
        /// аккустический зонд для регистрации КВ сов старой почивки
        /// </summary>
        OAE_A = OAEprobeFirm

	}
}
