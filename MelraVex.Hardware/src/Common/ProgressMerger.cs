using System;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Выводит на экран суммарный прогресс заданного числа задач.
	/// </summary>
	public class ProgressMerger
	{
		private readonly float[] values;
		private readonly Action<float> reportCallback;
		/// <summary>
		/// Each task's weight; with 4 tasks k is 0.25, and all tasks at 1 sum to a total of 1.
		/// </summary>
		private readonly float k;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ProgressMerger"/>.
		/// </summary>
		/// <param name="count">Число сливаемых задач.</param>
		/// <param name="reportCallback">Функция, вызываемая при изменении суммарного прогресса задач.</param>
		public ProgressMerger( int count, Action<float> reportCallback )
		{
			// At least two tasks are required, since merging a single task would only pass its
			// value through.
			if( count < 2 )
				throw new ArgumentException();
			if( reportCallback == null )
				throw new ArgumentNullException();
			values = new float[count];
			k = 1f / count;
			this.reportCallback = reportCallback;
		}

		/// <summary>
		/// Отображает прогресс слитых задач.
		/// </summary>
		/// <param name="number">Задача.</param>
		/// <param name="value">Прогресс задачи.</param>
		public void Report( int number, float value )
		{
			if( value < 0 || value > 1 ) throw new ArgumentOutOfRangeException();
			// An out-of-range number throws IndexOutOfRangeException; there is no locking, so
			// concurrent reporters can race on the array.
			values[number] = value;
			float r = 0;
			foreach( var v in values )
				r += v;
			reportCallback( r * k );
		}

		/// <summary>
		/// Создает обработчик, который обновляет прогресс, используя данный, с перезаписью соответствующей части общего прогресса.
		/// </summary>
		/// <param name="number">Задача, номер которой заполняет обработчик.</param>
		public Action<float> CreateReportHandler( int number )
		{
			// The handler keeps the task number captured, so a caller can report without knowing
			// which slot it owns.
			return value =>
			{
				if( value < 0 || value > 1 ) throw new ArgumentOutOfRangeException();
				values[number] = value;
				float r = 0;
				foreach( var v in values ) r += v;
				reportCallback( r * k );
			};
		}
	}
}
