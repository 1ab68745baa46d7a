using System;
using System.Collections.Generic;



namespace MelraVex.MathLib
{
	/// <summary>
	/// Набор методов расширения для выполнения статистических вычислений над числовыми типами.
	/// </summary>

	public static class StatisticExtensions
	{



        // DISPERSION

		
		
		#region Простые перегрузки (простые)

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion(this IEnumerable<double> source)
		{
			// Population variance in one pass with a running mean, e.g. {1, 2, 3}: 2/3.
			// sum holds the running mean and sum2 the sum of squared deviations from it.
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (double num in source)
			{
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			// An empty sequence throws, like the built-in aggregates.
			if (n == 0) throw new InvalidOperationException();

			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static float Dispersion(this IEnumerable<float> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (float item in source)
			{
				// Sums are kept in double so float inputs do not lose precision before the
				// subtraction.
				double num = item;
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();

			return (float)(sum2 / n);
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static decimal Dispersion(this IEnumerable<decimal> source)
		{
			int n = 0;
			// Squares that exceed the decimal range throw OverflowException.
			decimal sum = 0, sum2 = 0;
			foreach (decimal num in source)
			{
				n++;
				sum += num;
				sum2 += num * num;
			}

			if (n == 0) throw new InvalidOperationException();

			sum /= n;
			sum2 /= n;
			return sum2 - sum * sum;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion(this IEnumerable<int> source)
		{
			int n = 0;
			// Running mean in sum and sum of squared deviations in sum2, kept in double.
			double sum = 0.0d, sum2 = 0.0d;
			foreach (int num in source)
			{
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion(this IEnumerable<long> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (long num in source)
			{
				n++;
				// Running mean in sum and sum of squared deviations in sum2, kept in double.
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();
			return sum2 / n;
		}

		#endregion


		#region Обобщенные перегрузки (сложные)


		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion<T>(this IEnumerable<T> source,
			Func<T, double> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				double num = selector(item);
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();

			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static float Dispersion<T>(this IEnumerable<T> source,
			Func<T, float> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				double num = selector(item);
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();

			return (float)(sum2 / n);
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static decimal Dispersion<T>(this IEnumerable<T> source,
			Func<T, decimal> selector)
		{
			int n = 0;
			decimal sum = 0, sum2 = 0;

			foreach (T item in source)
			{
				decimal num = selector(item);
				n++;
				sum += num;
				sum2 += num * num;
			}

			if (n == 0) throw new InvalidOperationException();

			sum /= n;
			sum2 /= n;
			return sum2 - sum * sum;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion<T>(this IEnumerable<T> source,
			Func<T, int> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				int num = selector(item);
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности
		/// </summary>
		public static double Dispersion<T>(this IEnumerable<T> source,
			Func<T, long> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				long num = selector(item);
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) throw new InvalidOperationException();
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion(this IEnumerable<double?> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (double? nullable in source)
			{
				// Null entries are skipped and do not count toward n.
				if (!nullable.HasValue) continue;
				double num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			// Only nulls or no items give null instead of throwing.
			if (n == 0) return null;

			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static float? Dispersion(this IEnumerable<float?> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (float? nullable in source)
			{
				if (!nullable.HasValue) continue;
				double num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;

			return (float)(sum2 / n);
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static decimal? Dispersion(this IEnumerable<decimal?> source)
		{
			int n = 0;
			decimal sum = 0, sum2 = 0;
			foreach (decimal? nullable in source)
			{
				if (!nullable.HasValue) continue;
				decimal num = nullable.GetValueOrDefault();
				n++;
				sum += num;
				sum2 += num * num;
			}

			if (n == 0) return null;

			sum /= n;
			sum2 /= n;
			return sum2 - sum * sum;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion(this IEnumerable<int?> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (int? nullable in source)
			{
				if (!nullable.HasValue) continue;
				int num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion(this IEnumerable<long?> source)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (long? nullable in source)
			{
				if (!nullable.HasValue) continue;
				long num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion<T>(this IEnumerable<T> source,
			Func<T, double?> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				double? nullable = selector(item);
				if (!nullable.HasValue) continue;
				double num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;

			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static float? Dispersion<T>(this IEnumerable<T> source,
			Func<T, float?> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				float? nullable = selector(item);
				if (!nullable.HasValue) continue;
				double num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;

			return (float)(sum2 / n);
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static decimal? Dispersion<T>(this IEnumerable<T> source,
			Func<T, decimal?> selector)
		{
			int n = 0;
			decimal sum = 0, sum2 = 0;

			foreach (T item in source)
			{
				decimal? nullable = selector(item);
				if (!nullable.HasValue) continue;
				decimal num = nullable.GetValueOrDefault();
				n++;
				sum += num;
				sum2 += num * num;
			}

			if (n == 0) return null;

			sum /= n;
			sum2 /= n;
			return sum2 - sum * sum;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion<T>(this IEnumerable<T> source,
			Func<T, int?> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				int? nullable = selector(item);
				if (!nullable.HasValue) continue;
				int num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;
			return sum2 / n;
		}

		/// <summary>
		/// Возвращает дисперсию последовательности значений nullable-типа
		/// </summary>
		public static double? Dispersion<T>(this IEnumerable<T> source,
			Func<T, long?> selector)
		{
			int n = 0;
			double sum = 0.0d, sum2 = 0.0d;
			foreach (T item in source)
			{
				long? nullable = selector(item);
				if (!nullable.HasValue) continue;
				long num = nullable.GetValueOrDefault();
				n++;
				double delta = num - sum;
				sum += delta / n;
				sum2 += delta * (num - sum);
			}

			if (n == 0) return null;
			return sum2 / n;
		}


		#endregion




		// STANDARD DEVIATION (под корнем иногда отрицательные значения, например, для шума может быть -5, скорее всего, из-за округлений)

		


		#region Простые перегрузки (простые)

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation(this IEnumerable<double> source)
		{
            return Math.Sqrt(Dispersion(source));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static float StandardDeviation(this IEnumerable<float> source)
		{
            return (float)Math.Sqrt(Dispersion(source));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static decimal StandardDeviation(this IEnumerable<decimal> source)
		{
            // Computed in double, so precision beyond double is lost, and a negative variance
            // throws when NaN is converted to decimal.
            return (decimal)Math.Sqrt((double)Dispersion(source));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation(this IEnumerable<int> source)
		{
            return Math.Sqrt(Dispersion(source));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation(this IEnumerable<long> source)
		{
            return Math.Sqrt(Dispersion(source));
		}

		#endregion


		#region Обобщенные перегрузки (сложные)


		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, double> selector)
		{
            return Math.Sqrt(Dispersion<T>(source, selector));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static float StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, float> selector)
		{
            return (float)Math.Sqrt(Dispersion<T>(source, selector));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static decimal StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, decimal> selector)
		{
            return (decimal)Math.Sqrt((double)Dispersion<T>(source, selector));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, int> selector)
		{
			return Math.Sqrt(Dispersion<T>(source, selector));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности
		/// </summary>
		public static double StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, long> selector)
		{
			return Math.Sqrt(Dispersion<T>(source, selector));
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation(this IEnumerable<double?> source)
		{
			double? v = Dispersion(source);
			// A null variance, meaning there were no non-null values, passes through as null.
			if (!(v.HasValue)) return null;
            return Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static float? StandardDeviation(this IEnumerable<float?> source)
		{
            float? v = Dispersion(source);
            if (!(v.HasValue)) return null;
            return (float)Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static decimal? StandardDeviation(this IEnumerable<decimal?> source)
		{
            decimal? v = Dispersion(source);
            if (!(v.HasValue)) return null;
            return (decimal)Math.Sqrt((double)v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation(this IEnumerable<int?> source)
		{
			double? v = Dispersion(source);
			if (!(v.HasValue)) return null;
            return Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation(this IEnumerable<long?> source)
		{
			double? v = Dispersion(source);
			if (!(v.HasValue)) return null;
			return Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, double?> selector)
		{
            double? v = Dispersion<T>(source, selector);
            if (!(v.HasValue)) return null;
            return Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static float? StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, float?> selector)
		{
            float? v = Dispersion<T>(source, selector);
            if (!(v.HasValue)) return null;
            return (float)Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static decimal? StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, decimal?> selector)
		{
            decimal? v = Dispersion<T>(source, selector);
            if (!(v.HasValue)) return null;
            return (decimal)Math.Sqrt((double)v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, int?> selector)
		{
			double? v = Dispersion<T>(source, selector);
			if (!(v.HasValue)) return null;
			return Math.Sqrt(v.Value);
		}

		/// <summary>
		/// Возвращает стандартное отклонение последовательности значений nullable-типа
		/// </summary>
		public static double? StandardDeviation<T>(this IEnumerable<T> source,
			Func<T, long?> selector)
		{
			double? v = Dispersion<T>(source, selector);
			if (!(v.HasValue)) return null;
			return Math.Sqrt(v.Value);
		}


		#endregion




	}
}
