/*
 * Stores the settings of one measurement channel behind the IChannel interface. The index and the
 * capability collections are fixed in the constructor. The range index, the pass-band limit
 * indices and IsNull are changeable state. Each IChannel setter calls ThrowIfReadOnly before it
 * writes, so a read-only instance rejects changes made through the interface.
 */
using System;
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Реализация интерфейса IChannel
	/// </summary>
	internal class ChannelState : IChannel
	{
		/// <summary>
		/// Set once in the constructor. All four IChannel setters check it.
		/// </summary>
		protected readonly bool isReadOnly;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="isReadOnly">Только для чтения</param>
		/// <param name="index">Индекс канала</param>
		/// <param name="capNull">Возможно отключение канала</param>
		/// <param name="capRanges">Возвожные значения предела измерения</param>
		/// <param name="capPassBandLoFreqs">Возжые значения нижней границы полосы пропускаения</param>
		/// <param name="capPassBandHiFreqs">Возжые значения верхней границы полосы пропускаения</param>
		public ChannelState(
			bool isReadOnly,
			int index,
			bool capNull,
			ReadOnlyCollection<float> capRanges,
			ReadOnlyCollection<float> capPassBandLoFreqs,
			ReadOnlyCollection<float> capPassBandHiFreqs
			)
		{
			this.isReadOnly = isReadOnly;
			this.index = index;
			this.capNull = capNull;
			this.capRanges = capRanges;
			this.capPassBandLoFreqs = capPassBandLoFreqs;
			this.capPassBandHiFreqs = capPassBandHiFreqs;
		}

		/// <summary>
		/// Throws NotSupportedException before any assignment. A read-only channel therefore keeps
		/// its values when a setter fails.
		/// </summary>
		private void ThrowIfReadOnly()
		{
			if (isReadOnly)
				throw new NotSupportedException("Нельзя изменять значение объекта предназначенного только для чтения.");
		}

		protected readonly int index;
		protected readonly bool capNull;
		protected readonly ReadOnlyCollection<float> capRanges;
		protected readonly ReadOnlyCollection<float> capPassBandLoFreqs;
		protected readonly ReadOnlyCollection<float> capPassBandHiFreqs;

		int IChannel.Index { get { return index; } }

		/// <summary>
		/// This public field is also the storage behind IChannel.RangeIndex. Code that holds a
		/// ChannelState directly can assign it without the read-only check. The same applies to
		/// LoFreqIndex, HiFreqIndex and IsNull.
		/// </summary>
		public int RangeIndex;
		int IChannel.RangeIndex {
			get { return RangeIndex; }
			set
			{
				ThrowIfReadOnly();
				RangeIndex = value;
			}
		}

		public int LoFreqIndex;
		int IChannel.PassBandLoFreqIndex
		{
			get { return LoFreqIndex; }
			set
			{
				ThrowIfReadOnly();
				LoFreqIndex = value;
			}
		}

		public int HiFreqIndex;
		int IChannel.PassBandHiFreqIndex
		{
			get { return HiFreqIndex; }
			set
			{
				ThrowIfReadOnly();
				HiFreqIndex = value;
			}
		}

		public bool IsNull;
		bool IChannel.IsNull
		{
			get { return IsNull; }
			set
			{
				ThrowIfReadOnly();
				IsNull = value;
			}
		}

		/// <summary>
		/// These getters return the collection instances passed to the constructor, without copying
		/// them.
		/// </summary>
		bool IChannel.CapNull { get { return capNull; } }
		ReadOnlyCollection<float> IChannel.CapRanges { get { return capRanges; } }
		ReadOnlyCollection<float> IChannel.CapPassBandLoFreqs { get { return capPassBandLoFreqs; } }
		ReadOnlyCollection<float> IChannel.CapPassBandHiFreqs { get { return capPassBandHiFreqs; } }
	}
}
