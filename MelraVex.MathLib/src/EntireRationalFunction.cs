/*
 * Sparse polynomial in one variable: a Hashtable maps each exponent to a nonzero double
 * coefficient. The indexer keeps count (stored terms) and degree (highest stored exponent, 0 when
 * empty) in step with that table. Operators build new polynomials term by term through the
 * indexer, so a coefficient that cancels to zero is dropped. Divide does long division with those
 * operators; / and % return its quotient and remainder, and Substitute composes polynomials by
 * Horner's rule.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MelraVex.MathLib
{
	public class EntireRationalFunction
	{
		private int count = 0;
		private int degree = 0;

		public int Count
		{
			get { return count; }
		}

		public int Degree
		{
			get { return degree; }
		}

		private Hashtable terms;

		public EntireRationalFunction()
		{
			count = 0;
			degree = 0;

			terms = new Hashtable(10);
		}

		/// <summary>
		/// coeffitients[i] is the coefficient of x^i; e.g. {1, 0, 2} stores two terms, 1 and 2x^2,
		/// with degree 2.
		/// </summary>
		public EntireRationalFunction(double[] coeffitients)
		{
			count = 0;
			degree = 0;

			terms = new Hashtable(coeffitients.Length * 2);

			for (int i = 0; i < coeffitients.Length; i++)
				this[i] = coeffitients[i];
		}



		public double this[int index]
		{
			get
			{
				object obj = terms[index];
				// A missing exponent reads as 0, so the operators can query any power of either
				// operand.
				if (obj == null) return 0.0d;
				else return (double)obj;
			}
			set
			{
				object obj = terms[index];
				if (obj == null)
				{
					// Zeros are never stored, so count is the number of nonzero terms.
					if (value != 0.0d)
					{
						count++;
						if (index > degree) degree = index;

						terms.Add(index, value);
					}
				}
				else
				{
					if (value == 0.0d)
					{
						count--;
						terms.Remove(index);
						// Removing the top term rescans the keys. Starting at 0 gives degree 0
						// once no terms remain.
						if (index == degree)
						{
							int i = 0;
							foreach (int key in terms.Keys) if (key > i) i = key;
							degree = i;
						}
					}
					else terms[index] = value;
				}

			}
		}


		/// <summary>
		/// Exponents come out in Hashtable key order, not sorted.
		/// </summary>
		public int[] GetExponentsOfTerms()
		{
			int[] n = new int[count];
			if (count > 0)
				terms.Keys.CopyTo(n, 0);
			return n;
		}



		/// <summary>
		/// Dense array of length degree + 1 with zeros filled in; the empty polynomial gives {0}.
		/// </summary>
		public double[] GetCoeffs()
		{
			int[] ind = GetExponentsOfTerms();
			double[] coef = new double[degree + 1];

			for (int i = 0; i != ind.Length; i++)
				coef[ind[i]] = this[ind[i]];

			return coef;
		}


		public void Divide(EntireRationalFunction divisor, out EntireRationalFunction quotient, out EntireRationalFunction residual)
		{
			quotient = (EntireRationalFunction)0.0d;
			residual = this + (EntireRationalFunction)0.0d;

			EntireRationalFunction tmp;
			int divisorDegree = divisor.degree;
			double divisorLeadingCoeff = divisor[divisorDegree];

			// Each step cancels the residual's leading term by subtracting divisor times
			// c·x^(residual degree - divisor degree). Example: (x^2 - 1) / (x - 1) first takes x,
			// leaving x - 1, then takes 1, leaving an empty residual; the quotient is x + 1.
			while (residual.count > 0 && residual.degree >= divisorDegree)
			{
				tmp = (EntireRationalFunction)0.0d;
				tmp[residual.degree - divisorDegree] = residual[residual.degree] / divisorLeadingCoeff;

				quotient += tmp;
				residual -= divisor * tmp;
			}
		}

		public EntireRationalFunction Substitute(EntireRationalFunction function)
		{
			// Horner's rule from the top coefficient. For this = x^2 + 1 and function = x + 1 it
			// goes 1, then x + 1, then (x + 1)^2 + 1 = x^2 + 2x + 2.
			EntireRationalFunction result = (EntireRationalFunction)this[this.degree];

			for (int i = this.degree - 1; i >= 0; i--)
				result = result * function + (EntireRationalFunction)(this[i]);

			return result;
		}




		#region Operators

		public static implicit operator EntireRationalFunction(double value)
		{
			EntireRationalFunction function = new EntireRationalFunction();
			// A value of 0 leaves the function with no terms.
			function[0] = value;
			return function;
		}


		public static EntireRationalFunction operator +(EntireRationalFunction function1, EntireRationalFunction function2)
		{
			EntireRationalFunction res = new EntireRationalFunction();

			int[] exp1 = function1.GetExponentsOfTerms();
			int pow;

			// Exponents of function1 get the sum, which the setter drops if it is zero. The second
			// loop only fills exponents absent from function1.
			for (int i = 0; i < exp1.Length; i++)
			{
				pow = exp1[i];
				res[pow] = function1[pow] + function2[pow];
			}

			exp1 = function2.GetExponentsOfTerms();

			for (int i = 0; i < exp1.Length; i++)
			{
				pow = exp1[i];
				if (function1[pow] == 0.0d) res[pow] = function2[pow];
			}

			return res;
		}



		public static EntireRationalFunction operator -(EntireRationalFunction function1, EntireRationalFunction function2)
		{
			EntireRationalFunction res = new EntireRationalFunction();

			int[] exp1 = function1.GetExponentsOfTerms();
			int pow;

			for (int i = 0; i < exp1.Length; i++)
			{
				pow = exp1[i];
				res[pow] = function1[pow] - function2[pow];
			}

			exp1 = function2.GetExponentsOfTerms();

			for (int i = 0; i < exp1.Length; i++)
			{
				pow = exp1[i];
				if (function1[pow] == 0.0d) res[pow] = -function2[pow];
			}


			return res;
		}


		public static EntireRationalFunction operator -(EntireRationalFunction function)
		{
			EntireRationalFunction res = new EntireRationalFunction();

			int[] exp1 = function.GetExponentsOfTerms();
			int pow;

			for (int i = 0; i < exp1.Length; i++)
			{
				pow = exp1[i];
				res[pow] = -function[pow];
			}


			return res;
		}


		public static EntireRationalFunction operator *(EntireRationalFunction function1, EntireRationalFunction function2)
		{
			EntireRationalFunction res = new EntireRationalFunction();

			int[] exp1 = function1.GetExponentsOfTerms();
			int[] exp2 = function2.GetExponentsOfTerms();

			int pow1, pow2;

			for (int i = 0; i < exp1.Length; i++)
			{
				for (int k = 0; k < exp2.Length; k++)
				{
					pow1 = exp1[i]; pow2 = exp2[k];
					// += reads 0 for an unset exponent. A partial sum that reaches zero removes
					// the term until a later product brings it back.
					res[pow1 + pow2] += function1[pow1] * function2[pow2];
				}
			}

			return res;
		}


		public static EntireRationalFunction operator /(EntireRationalFunction function, double number)
		{
			if (number == 0.0d) throw (new Exception("Деление на ноль!"));

			EntireRationalFunction res = new EntireRationalFunction();

			int[] exp = function.GetExponentsOfTerms();
			int pow;

			for (int i = 0; i < exp.Length; i++)
			{
				pow = exp[i];
				res[pow] = function[pow] / number;
			}

			return res;
		}

		public static EntireRationalFunction operator /(EntireRationalFunction function1, EntireRationalFunction function2)
		{
			EntireRationalFunction q, r;
			function1.Divide(function2, out q, out r);
			return q;
		}

		public static EntireRationalFunction operator %(EntireRationalFunction function1, EntireRationalFunction function2)
		{
			EntireRationalFunction q, r;
			function1.Divide(function2, out q, out r);
			return r;
		}


		#endregion

	}
}
