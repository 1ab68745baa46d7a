/*
 * Holds an exact fraction as a BigInteger numerator and denominator, all built through the private
 * constructor, so comparisons can cross-multiply without checking signs.
 */
using System.Numerics;

namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Exact rational number: numerator over a positive denominator, kept in lowest terms.
	/// </summary>
	public struct Rational
	{
		public BigInteger Numerator { get; }
		public BigInteger Denominator { get; }

		private Rational(BigInteger numerator, BigInteger denominator)
		{
			// Moving the sign onto the numerator keeps the denominator positive, which the
			// cross-multiplied comparison relies on.
			if (denominator.Sign < 0)
			{
				numerator = -numerator;
				denominator = -denominator;
			}
			// The divisor is non-negative, so the denominator stays positive. For example, 6/-4
			// becomes -6/4 and then -3/2, and 0/5 becomes 0/1.
			BigInteger gcd = BigInteger.GreatestCommonDivisor(numerator, denominator);
			Numerator = numerator / gcd;
			Denominator = denominator / gcd;
		}

		public static explicit operator Rational(int value) => new Rational(value, BigInteger.One);
		public static explicit operator Rational(BigInteger value) => new Rational(value, BigInteger.One);

		public static Rational operator *(Rational a, Rational b) =>
			new Rational(a.Numerator * b.Numerator, a.Denominator * b.Denominator);

		/// <summary>
		/// For example, 1/2 against 2/3 compares 1*3 = 3 with 2*2 = 4, so 1/2 is less.
		/// </summary>
		private static int Compare(Rational a, Rational b) =>
			(a.Numerator * b.Denominator).CompareTo(b.Numerator * a.Denominator);

		public static bool operator <(Rational a, Rational b) => Compare(a, b) < 0;
		public static bool operator >(Rational a, Rational b) => Compare(a, b) > 0;
		public static bool operator <=(Rational a, Rational b) => Compare(a, b) <= 0;
		public static bool operator >=(Rational a, Rational b) => Compare(a, b) >= 0;
	}
}
