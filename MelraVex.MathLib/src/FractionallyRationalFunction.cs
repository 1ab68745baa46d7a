/*
 * Rational function held as a numerator polynomial over a denominator polynomial; the Denominator
 * setter rejects a polynomial with no terms. The constructor assigns through both properties, so
 * that check runs on every result the operators build. The operators cross-multiply and never
 * cancel common factors, so degrees grow with each operation. Substitute composes this function
 * with another while staying in numerator/denominator form.
 */
using System;
using System.Linq;

namespace MelraVex.MathLib
{
	public class FractionallyRationalFunction
	{
		private EntireRationalFunction numerator;
		private EntireRationalFunction denominator;

		public EntireRationalFunction Numerator
		{
			get { return numerator; }
			set { numerator = value; }
		}

		public EntireRationalFunction Denominator
		{
			get { return denominator; }
			set
			{
				// Count 0 is the zero polynomial.
				if (value.Count == 0) throw new Exception("Знаменатель равен нулю!");
				denominator = value;
			}
		}

		public FractionallyRationalFunction(EntireRationalFunction numerator, EntireRationalFunction denominator)
		{
			Numerator = numerator;
			Denominator = denominator;
		}


		/// <summary>
		/// For this = N/D and function = P/Q, both N and D are multiplied by Q^m, where m = max(deg
		/// N, deg D). Each term c·x^k then becomes c·P^k·Q^(m-k). Example: this = 1/x and function
		/// = P/Q give Q/P.
		/// </summary>
		public FractionallyRationalFunction Substitute(FractionallyRationalFunction function)
		{
			int n = function.Denominator.Degree;
			int m = Math.Max(numerator.Degree, denominator.Degree);


			// a[i] holds P^i and b[i] holds Q^i for i from 0 to m, built by repeated
			// multiplication.
			EntireRationalFunction[] a = new EntireRationalFunction[m + 1];
			EntireRationalFunction[] b = new EntireRationalFunction[m + 1];

			a[0] = (EntireRationalFunction)1.0d;
			b[0] = (EntireRationalFunction)1.0d;

			for (int i = 1; i <= m; i++)
			{
				a[i] = a[i - 1] * function.Numerator;
				b[i] = b[i - 1] * function.Denominator;
			}

			EntireRationalFunction num = (EntireRationalFunction)0.0d;
			int[] exp1 = numerator.GetExponentsOfTerms();

			for (int i = 0; i < exp1.Length; i++)
			{
				int pow1 = exp1[i];
				num += (EntireRationalFunction)numerator[pow1] * a[pow1] * b[m - pow1];
			}

			EntireRationalFunction den = (EntireRationalFunction)0.0d;
			exp1 = denominator.GetExponentsOfTerms();

			for (int i = 0; i < exp1.Length; i++)
			{
				int pow1 = exp1[i];
				den += (EntireRationalFunction)denominator[pow1] * a[pow1] * b[m - pow1];
			}

			return new FractionallyRationalFunction(num, den);

		}



		#region Операторы

		public static implicit operator FractionallyRationalFunction(double value)
		{
			// Wraps the constant over the polynomial 1.
			return new FractionallyRationalFunction((EntireRationalFunction)value, (EntireRationalFunction)1.0d);
		}

		public static implicit operator FractionallyRationalFunction(EntireRationalFunction polynom)
		{
			return new FractionallyRationalFunction(polynom, (EntireRationalFunction)1.0d);
		}


		/// <summary>
		/// a/b + c/d = (ad + cb)/(bd); e.g. 1/x + 1/x becomes 2x/x^2.
		/// </summary>
		public static FractionallyRationalFunction operator +(FractionallyRationalFunction function1, FractionallyRationalFunction function2)
		{
			return new FractionallyRationalFunction(function1.numerator * function2.denominator + function2.numerator * function1.denominator,
				function1.denominator * function2.denominator);
		}


		public static FractionallyRationalFunction operator -(FractionallyRationalFunction function1, FractionallyRationalFunction function2)
		{

			return new FractionallyRationalFunction(function1.numerator * function2.denominator - function2.numerator * function1.denominator,
				function1.denominator * function2.denominator);

		}



		public static FractionallyRationalFunction operator -(FractionallyRationalFunction function)
		{
			return new FractionallyRationalFunction(-function.numerator, function.denominator);
		}



		public static FractionallyRationalFunction operator *(FractionallyRationalFunction function1, FractionallyRationalFunction function2)
		{
			return new FractionallyRationalFunction(function1.numerator * function2.numerator, function1.denominator * function2.denominator);
		}


		public static FractionallyRationalFunction operator /(FractionallyRationalFunction function1, FractionallyRationalFunction function2)
		{
			// function2's numerator becomes a factor of the denominator, so dividing by a zero
			// function throws through the Denominator setter.
			return new FractionallyRationalFunction(function1.numerator * function2.denominator, function1.denominator * function2.numerator);
		}


		#endregion
	}
}
