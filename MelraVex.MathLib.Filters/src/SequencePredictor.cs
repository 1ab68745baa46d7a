using System.Collections.Generic;

namespace MelraVex.MathLib.Filters {
	/// <summary>
	/// Base for extrapolators: SetSequence fixes the context, and Extrapolate must only be called
	/// afterwards.
	/// </summary>
	public abstract class SequencePredictor {
		protected int countOfPoints;
		protected IList<float> sourceData;
		protected int index;
		protected int count;

		/// <summary>
		/// Метод задает контекст экстраполируемой последовательности.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Весь контекст обработки должен быть сформирован перед вызовом <see cref="Extrapolate(int, IList{float}, int, int)"/>.
		/// </para>
		/// </remarks>
		/// <param name="sourceData">Источник данных</param>
		/// <param name="index">Начало последовательности</param>
		/// <param name="count">Длина последовательности</param>
		public abstract void SetSequence(IList<float> sourceData, int index, int count);
		/// <summary>
		/// Метод вычисляет часть экстраполяции на основании эквивалентной длины крайних данных в контексте и из данных, осуществляя вывод в последовательность destinationData.
		/// </summary>
		/// <param name="sourceIndex">Неотрицательное смещение на оси аргументов</param>
		/// <param name="count">Суммарная длина крайних данных в контексте и данных, необходимых для вычисления суммарной экстраполяции на основании всей обработки</param>
		public abstract void Extrapolate(int sourceIndex, IList<float> destinationData, int destinationIndex, int count);
		/// <summary>
		/// Метод вычисляет часть экстраполяции на основании эквивалентной длины крайних данных в контексте и из данных, осуществляя вывод в последовательность destinationData.
		/// </summary>
		/// <param name="sourceIndex">Неотрицательное смещение на оси аргументов</param>
		/// <param name="count">Суммарная длина крайних данных в контексте и данных, необходимых для вычисления суммарной экстраполяции на основании всей обработки</param>
		public abstract void Extrapolate(int sourceIndex, IList<double> destinationData, int destinationIndex, int count);

		/// <summary>
		/// <para>Количество значимых отсчетов при покадровом вычислении экстраполяции</para>
		/// </summary>
		public int CountOfPoints {
			// Count of significant samples per frame; it is zero unless a derived class sets it.
			get { return countOfPoints; }
		}

		public SequencePredictor() {
			countOfPoints = 0;
		}
	}
}
