/*
 * Checks the Basic array routines SetValue_IPP, AbsArray_IPP, SumArray_IPP and SumAbsArray, and
 * appends text lines to a list the caller passes in. Each method builds random or fixed input and
 * works out expected values with plain loops. It then runs a series of cases. Most cases reset a
 * flag, run inside try/catch so that any exception counts as a failure, and add a message naming
 * the overload and case number only when the case fails. Each method first adds a "called" line
 * and an overload-count line and returns that count, so a clean run adds just those two lines.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
	public static partial class AutoTest
	{
		/// <summary>
		/// Checks six SetValue_IPP overloads: whole-array fills for byte, float and double, then
		/// fills over an index and count range for the same three types. The generator is unseeded,
		/// so the data differs from run to run. Each case fills a clone of the random data, so
		/// every case starts from the same contents.
		/// </summary>
		public static int testSetValue_IPP(ref List<string> autoTestResult, int len)
		{
			bool test = true;
			byte[] arrayByte = new byte[len];
			float[] arrayFloat = new float[len];
			double[] arrayDouble = new double[len];
			Random rnd = new Random();
			// NextBytes fills all len bytes; the float and double arrays get values in [0, 1), so
			// they cannot already hold the negative fill values.
			rnd.NextBytes(arrayByte);
			for (int i = 0; i < len; ++i)
			{
				arrayFloat[i] = (float)rnd.NextDouble();
				arrayDouble[i] = rnd.NextDouble();
			}

			autoTestResult.Add("SetValue_IPP test called");

			autoTestResult.Add("SetValue_IPP 6 overloads");

			// тест на (byte[], byte)
			test = true;

			try
			{
				// Array Clone copies the elements, so filling temp leaves arrayByte unchanged for
				// the ranged byte case later on.
				byte[] temp = arrayByte.Clone() as byte[];
				Basic.SetValue_IPP(temp, 3);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != 3)
					{
						test = false;
						break;
					}
				// Filling with 7 over an array already set to 3 checks that every element is
				// overwritten. The flag is not reset between the two loops, so a failure in the
				// first loop still fails the case.
				Basic.SetValue_IPP(temp, 7);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != 7)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// A new one-element array starts at 0, so reading 6 back shows that the smallest
				// non-empty array is written.
				byte[] temp = new byte[1];
				Basic.SetValue_IPP(temp, 6);
				if (temp[0] != 6)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// This empty-array case passes as long as the call returns without throwing;
				// nothing is read back.
				byte[] temp = new byte[0];
				Basic.SetValue_IPP(temp, 89);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value); test #3 (len = " + len.ToString() + ")");

			// (float[], float)
			test = true;

			try
			{
				float[] temp = arrayFloat.Clone() as float[];
				Basic.SetValue_IPP(temp, -3);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != -3)
					{
						test = false;
						break;
					}
				Basic.SetValue_IPP(temp, 7);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != 7)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp = new float[1];
				Basic.SetValue_IPP(temp, 2.546f);
				// Exact equality is reliable here because the stored float is compared with the
				// same float literal.
				if (temp[0] != 2.546f)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp = new float[0];
				Basic.SetValue_IPP(temp, -2.546f);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value); test #3 (len = " + len.ToString() + ")");

			///(double, double)
			test = true;

			try
			{
				double[] temp = arrayDouble.Clone() as double[];
				Basic.SetValue_IPP(temp, -0.64);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != -0.64)
					{
						test = false;
						break;
					}
				Basic.SetValue_IPP(temp, 18.4);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != 18.4)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double[] temp = new double[1];
				Basic.SetValue_IPP(temp, 2.78);
				if (temp[0] != 2.78)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double[] temp = new double[0];
				// The float literal widens to double on its own; the case checks only that no
				// exception escapes.
				Basic.SetValue_IPP(temp, -2.546f);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value); test #3 (len = " + len.ToString() + ")");

			test = true;

			try
			{
				byte[] temp = arrayByte.Clone() as byte[];
				// With len = 10, index is 3 and count is 8, so the range runs one element past the
				// end. The check loop stops at temp.Length and verifies indexes 3 to 9. Whether
				// the call accepts the overhang decides the result through the catch.
				// Convert.ToInt32 rounds to the nearest integer, with ties going to even.
				int index = Convert.ToInt32(0.3 * len);
				int count = Convert.ToInt32(0.8 * len);
				Basic.SetValue_IPP(temp, 3, index, count);
				for (int i = index; i < temp.Length && i < index + count; ++i)
					if (temp[i] != 3)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }


			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				byte[] temp = new byte[3];
				// Only element 0 of a three-element array is filled and checked; elements 1 and 2
				// are not inspected.
				Basic.SetValue_IPP(temp, 6, 0, 1);
				if (temp[0] != 6)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				byte[] temp = new byte[0];
				Basic.SetValue_IPP(temp, 4, 0, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(byte[] source, byte value, int index, int count); test #3 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp = arrayFloat.Clone() as float[];
				int index = Convert.ToInt32(0.1 * len);
				// With len = 10, index is 1 and count is 8 (8.3 rounds down), so the check runs
				// over indexes 1 to 8. This loop has no temp.Length bound.
				int count = Convert.ToInt32(0.83 * len);
				Basic.SetValue_IPP(temp, 2.646f, index, count);
				for (int i = index; i < index + count; ++i)
					if (temp[i] != 2.646f)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp = new float[3];
				Basic.SetValue_IPP(temp, -0.004f, 0, 1);
				if (temp[0] != -0.004f)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp = new float[0];
				Basic.SetValue_IPP(temp, 0.01f, 0, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(float[] source, float value, int index, int count); test #3 (len = " + len.ToString() + ")");
			
			test = true;
			try
			{
				double[] temp = arrayDouble.Clone() as double[];
				int index = Convert.ToInt32(0.26 * len);
				// Count equals len, so with len = 10 (index 2.6 rounds to 3) the range reaches
				// three past the end. The check is bounded by temp.Length and covers 3 to 9.
				int count = Convert.ToInt32(1 * len);
				Basic.SetValue_IPP(temp, 2.35, index, count);
				for (int i = index; i < temp.Length && i < index + count; ++i)
					if (temp[i] != 2.35)
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double[] temp = new double[1];
				Basic.SetValue_IPP(temp, -556.48, 0, 1);
				if (temp[0] != -556.48)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double[] temp = new double[0];
				// The float literal is widened to double before the call; only the absence of an
				// exception matters.
				Basic.SetValue_IPP(temp, (double)(0.00999999975819258f), 0, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SetValue_IPP(double[] source, double value, int index, int count); test #3 (len = " + len.ToString() + ")");
			// The returned count matches the "6 overloads" line added above.
			return 6; // number of overloads
		}



		/// <summary>
		/// Checks four AbsArray_IPP overloads: in place on the whole array, source into
		/// destination, in place over a range, and a source range copied to the start of a
		/// destination. marrayFloat holds Math.Abs of each input as the expected result, and every
		/// comparison is exact.
		/// </summary>
		public static int testAbsArray_IPP(ref List<string> autoTestResult, int len)
		{
			bool test = true;
			float[] arrayFloat = new float[len];
			float[] marrayFloat = new float[len];
			float[] temp = new float[len];
			Random rnd = new Random();
			for (int i = 0; i < len; ++i)
			{
				// 10 * [0, 1) - 5 gives values in [-5, 5), so about half are negative and the sign
				// removal is exercised.
				arrayFloat[i] = 10f * (float)rnd.NextDouble() - 5f;
			}
			for (int i = 0; i < len; ++i)
			{
				marrayFloat[i] = Math.Abs(arrayFloat[i]);
			}

			autoTestResult.Add("AbsArray_IPP test called");

			autoTestResult.Add("AbsArray_IPP 4 overloads");

			// тест на (float[])
			test = true;

			try
			{
				// temp is shared by several cases; each fresh clone restarts it from the raw
				// signed input.
				temp = arrayFloat.Clone() as float[];
				Basic.AbsArray_IPP(temp);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != marrayFloat[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] temp_ = new float[0];
				Basic.AbsArray_IPP(temp_);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst); test #2 (len = " + len.ToString() + ")");

			// тест на (float[], float[])
			test = true;

			try
			{

				// Writes the absolute values of arrayFloat into temp, which still has length len,
				// and compares all len elements.
				Basic.AbsArray_IPP(arrayFloat, temp);
				for (int i = 0; i < temp.Length; ++i)
					if (temp[i] != marrayFloat[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, float[] dest); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				Basic.AbsArray_IPP(new float[0], new float[0]);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, float[] dest); test #2 (len = " + len.ToString() + ")");

			// тест на (float[], int , int)
			test = true;

			try
			{
				temp = arrayFloat.Clone() as float[];
				// Index 0 with count equal to the full length should match the whole-array
				// overload element for element.
				Basic.AbsArray_IPP(temp, 0, arrayFloat.Length);
				for (int i = 0; i < temp.Length; ++i)
					if ( temp[i] != marrayFloat[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				temp = arrayFloat.Clone() as float[];
				// A zero count at index 4 on arrayFloat only has to return without throwing;
				// nothing is checked.
				Basic.AbsArray_IPP(arrayFloat, 4, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				temp = arrayFloat.Clone() as float[];
				// With len = 100, index is 12 and count is 70, and the call receives index + count
				// = 82 as its third argument. The loop then checks elements 12 to 81.
				int index = Convert.ToInt32(0.12 * len);
				int count = Convert.ToInt32(0.7 * len);
				Basic.AbsArray_IPP(temp, index, index + count);
				for (int i = index; i < (index + count); ++i)
					if (temp[i] != marrayFloat[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float[] tempp = new float[0];
				Basic.AbsArray_IPP(tempp, 0, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] srcDst, int index, int count); test #4 (len = " + len.ToString() + ")");

			// тест на (float[], int, float[], int)
			test = true;

			try
			{
				// Converts the whole of arrayFloat from index 0 into temp and checks all len
				// elements.
				Basic.AbsArray_IPP(arrayFloat, 0, temp, arrayFloat.Length);
				for (int i = 0; i < temp.Length; ++i)
					if (marrayFloat[i] != temp[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, int index, float[] dest, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				Basic.AbsArray_IPP(arrayFloat, 4, temp, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, int index, float[] dest, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// With len = 100, index is 20 and count is 70, and temp[0..69] is compared with
				// marrayFloat[20..89]. So the destination is expected to be filled from its start,
				// not from index.
				int index = Convert.ToInt32(0.2 * len);
				int count = Convert.ToInt32(0.7 * len);
				Basic.AbsArray_IPP(arrayFloat, index, temp, count);
				for (int i = index; i < (index + count); ++i)
					if (temp[i - index] != marrayFloat[i])
					{
						test = false;
						break;
					}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, int index, float[] dest, int count); test #3 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// temp is replaced with an empty array, so both source and destination are empty
				// and only the absence of an exception is required.
				temp = new float[0];
				Basic.AbsArray_IPP(new float[0], 0, temp, 0);
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("AbsArray_IPP(float[] source, int index, float[] dest, int count); test #4 (len = " + len.ToString() + ")");

			return 4; // number of overloads
		}
		/// <summary>
		/// Checks five SumArray_IPP overloads: whole-array float and double sums, ranged float and
		/// double sums, and a ranged int sum. Expected float and double sums come from tables built
		/// up front. The int part uses a seeded generator and reports failures through exceptions.
		/// </summary>
		public static int testSumArray_IPP(ref List<string> autoTestResult, int len)
		{
			float[] temp = new float[len];
			Random rnd = new Random();
			for (int i = 0; i < len; ++i)
				temp[i] = (float)rnd.NextDouble();
			// sumArray[i, j] is the sum of up to j elements starting at i, cut off at the end of
			// the array. j runs from 0 to len, so sumArray[0, len] is the whole-array total.
			// Example with len = 3: for [1, 5], end = 6 is clamped to 3, giving temp[1] + temp[2];
			// [2, 0] is 0. The sum is built in double and then cast to float.
			float[,] sumArray = new float[len, len + 1];
			for (int i = 0; i < len; ++i)
			{
				for (int j = 0; j < len + 1; ++j)
				{
					int end = i + j;
					if (end > len)
						end = len;
					double s = 0;
					for (int k = i; k < end; ++k)
					{
						s += temp[k];
					}
					sumArray[i, j] = (float)s;
				}
			}
			// Each float widens to double exactly, so the double table describes the same numbers
			// as the float one.
			double[] tempd = new double[len];
			for (int i = 0; i < len; ++i)
				tempd[i] = (double)temp[i];
			double[,] sumArrayd = new double[len, len + 1];
			for (int i = 0; i < len; ++i)
			{
				for (int j = 0; j < len + 1; ++j)
				{
					int end = i + j;
					if (end > len)
						end = len;
					for (int k = i; k < end; ++k)
					{
						// Sums go straight into the table slot, which starts at zero in a new
						// double array.
						sumArrayd[i, j] += tempd[k];
					}
				}
			}

			autoTestResult.Add("SumArray_IPP test called");

			autoTestResult.Add("SumArray_IPP 5 overloads");
			// тест на (float[]) 
			bool test = true;

			try
			{
				float rez = Basic.SumArray_IPP(temp);
				// The tolerance is an absolute 1e-5. The float difference is promoted to double
				// only for the comparison.
				if (Math.Abs(rez - sumArray[0, temp.Length]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float rez = Basic.SumArray_IPP(new float[] { 56.1f});

				// 56.1f widened to double is 56.099998474121094, about 1.5e-6 below 56.1, which is
				// inside the tolerance.
				if (Math.Abs(rez - 56.1) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				float rez = Basic.SumArray_IPP(new float[0]);

				if (Math.Abs(rez) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source); test #3 (len = " + len.ToString() + ")");

			//------------------------------------double[]
			test = true;

			try
			{
				double rez = Basic.SumArray_IPP(tempd);
				if (Math.Abs(rez - sumArrayd[0, temp.Length]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// This is the widened value of 56.1f, so the double case tests the same 1.5e-6 gap
				// against 56.1.
				double rez = Basic.SumArray_IPP(new double[] { 56.099998474121094 });
				if (Math.Abs(rez - 56.1) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double rez = Basic.SumArray_IPP(new double[0]);
				if (Math.Abs(rez) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source); test #3 (len = " + len.ToString() + ")");

			//----------------------float[];int;int
			test = true;

			try
			{
				float rez = Basic.SumArray_IPP(temp, 0, temp.Length);
				if (Math.Abs(rez - sumArray[0, temp.Length]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// Tries every start i and every count j below len; j never reaches len. Counts
				// that run past the end are compared with the cut-off table values, so the outcome
				// depends on how the call treats the overhang. The inner break leaves only the j
				// loop, and the check after it exits the i loop.
				for (int i = 0; i < len; ++i)
				{
					for (int j = 0; j < len; ++j)
					{
						float rez = Basic.SumArray_IPP(temp, i, j);
						if (Math.Abs(rez - sumArray[i, j]) > 1e-5)
						{
							test = false;
							break;
						}
					}
					if (!test)
						break;
				}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				// Reading temp[9] needs len of at least 10. A shorter array makes the indexing
				// throw, and the catch reports that as a failure.
				float rez = Basic.SumArray_IPP(temp, 9, 1);
				if (Math.Abs(rez - temp[9]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(float[] source, int index, int count); test #4 (len = " + len.ToString() + ")");


			//---------------------double[];int;int
			test = true;

			try
			{
				double rez = Basic.SumArray_IPP(tempd, 0, tempd.Length);
				if (Math.Abs(rez - sumArrayd[0, tempd.Length]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source, int index, int count); test #1 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				for (int i = 0; i < len; ++i)
				{
					for (int j = 0; j < len; ++j)
					{
						double rez = Basic.SumArray_IPP(tempd, i, j);
						if (Math.Abs(rez - sumArrayd[i, j]) > 1e-5)
						{
							test = false;
							break;
						}
					}
					if (!test)
						break;
				}
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source, int index, int count); test #2 (len = " + len.ToString() + ")");

			test = true;
			try
			{
				double rez = Basic.SumArray_IPP(tempd, 9, 1);
				if (Math.Abs(rez - tempd[9]) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumArray_IPP(double[] source, int index, int count); test #3 (len = " + len.ToString() + ")");


			//5. int[int] ----------
			double discr = 0.00001;
			// Seed 0 makes the int data repeat across runs for the same len. Next(1000) gives
			// values from 0 to 999.
			rnd = new Random(0);

			int[] tempi = new int[len];
			int start = 0;
			int end1 = tempi.Length;
			int[] tempi2 = new int[len];
			// end2 is used as a count, not an end index. With len = 10, start2 is 2 and end2 is 5,
			// so elements 2 to 6 are summed; start2 + end2 is about three quarters of len.
			int start2 = len / 4;
			int end2 = len / 2;
			for (int i = 0; i < len; ++i)
			{
				tempi[i] = rnd.Next(1000);
				tempi2[i] = rnd.Next(1000);
			}

			// Int sums wrap without error past int.MaxValue in the default unchecked context. With
			// values below 1000, that takes more than about 2.1 million elements.
			int sum1 = 0;
			for (int i = 0; i < len; ++i)
				sum1 += tempi[i];

			int sum2 = 0;
			for (int i = start2; i < start2 + end2; ++i)
				sum2 += tempi2[i];
				
			// A mismatch is raised as an exception, so it shares the catch with errors thrown by
			// the call. The message carries ex.Message instead of len, and neither int case uses
			// the test flag.
			try
			{
				int resultc = Basic.SumArray_IPP(tempi, start, end1);
				// This is the relative difference in percent against 1e-5 percent. With len = 10
				// and sum1 near 5000, a gap of 1 gives 0.02 percent, so the check is in effect
				// exact. If sum1 is 0, equal results give NaN, which compares false and passes;
				// unequal results give infinity and throw.
				if (Math.Abs(((double)(sum1 - resultc)) / sum1 * 100) > discr)
					throw new System.Exception("Error in calculations!");
			}
			catch (Exception ex) { autoTestResult.Add(string.Format("SumArray_IPP(int[] source, int index, int count) in test #1 ({0})", ex.Message)); }
			try
			{
				int resultc2 = Basic.SumArray_IPP(tempi2, start2, end2);
				if (Math.Abs(((double)(sum2 - resultc2)) / sum2 * 100) > discr)
					throw new System.Exception("Error in calculations!");
			}
			catch (Exception ex) { autoTestResult.Add(string.Format("SumArray_IPP(int[] source, int index, int count) in test #2 ({0})", ex.Message)); }
			// The returned count matches the "5 overloads" line; the int overload is the fifth.
			return 5; // number of overloads
		}
		
		/// <summary>
		/// Checks five SumAbsArray overloads: whole float, whole double, ranged float, ranged
		/// double and whole int. It uses fixed ten-element arrays plus random ones. It takes no
		/// len, and one unseeded generator fills the float, double and int random arrays in turn.
		/// </summary>
		public static int testSumAbsArray(ref List<string> autoTestResult)
		{
			bool test = true;

			// The absolute values add up to 1 + 1.2 + 2 + 3.7 + 3 + 2.2 + 4 + 6 + 1 + 5.3 = 29.4.
			float[] arrayFloat = new float[]{-1f, -1.2f, 2f, 3.7f, -3f, -2.2f, 4f, 6f, -1f, -5.3f};
			float[] arrayFloat2 = new float[10];
			Random rnd = new Random();
			for(int i = 0; i < 10; ++i)
				arrayFloat2[i] = (float)rnd.NextDouble();

			// Expected totals are summed in float, in index order.
			float sumFloat = 0;
			float sumFloat2 = 0;
			float sumAbsFloat = 0;
			float sumAbsFloat2 = 0;
			for (int i = 0; i < 10; ++i)
			{
				sumFloat += arrayFloat[i];
				sumFloat2 += arrayFloat2[i];
				sumAbsFloat += Math.Abs(arrayFloat[i]);
				sumAbsFloat2 += Math.Abs(arrayFloat2[i]);
			}

			double[] arrayDouble = new double[] { -1, -1.2, 2, 3.7, -3, -2.2, 4, 6, -1, -5.3 };
			double[] arrayDouble2 = new double[10];
			for (int i = 0; i < 10; ++i)
				arrayDouble2[i] = rnd.NextDouble();

			double sumDouble = 0;
			double sumDouble2 = 0;
			double sumAbsDouble = 0;
			double sumAbsDouble2 = 0;
			for (int i = 0; i < 10; ++i)
			{
				sumDouble += arrayDouble[i];
				sumDouble2 += arrayDouble2[i];
				sumAbsDouble += Math.Abs(arrayDouble[i]);
				sumAbsDouble2 += Math.Abs(arrayDouble2[i]);
			}

			// The absolute values add up to 28.
			int[] arrayInt = new int[] { -1, -1, 2, 3, -3, -2, 4, 6, -1, -5 };
			// Random.Next() is never negative, so % 100000 gives values from 0 to 99999.
			int[] arrayInt2 = new int[10];
			for (int i = 0; i < 10; ++i)
				arrayInt2[i] = rnd.Next() % 100000;
			
			// Ten values below 100000 add up to less than 1,000,000, which is under 2^24, so the
			// float totals hold them exactly.
			float sumAbsInt = 0;
			float sumAbsInt2 = 0;
			for (int i = 0; i < 10; ++i)
			{
				sumAbsInt += Math.Abs(arrayInt[i]);
				sumAbsInt2 += Math.Abs(arrayInt2[i]);
			}
			
			
			
			autoTestResult.Add("SumAbsArray test called");

			autoTestResult.Add("SumAbsArray 5 overloads");
			//1  (float[])
			test = true;

			try
			{
				float res = Basic.SumAbsArray(arrayFloat);
				if (Math.Abs(res - sumAbsFloat) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source); test #1");

			test = true;
			try
			{
				float res = Basic.SumAbsArray(arrayFloat2);
				if (Math.Abs(res - sumAbsFloat2) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source); test #2");

			test = true;
			try
			{
				// The absolute value of -56.1f, once widened, differs from 56.1 by about 1.5e-6,
				// which is within 1e-5.
				float res = Basic.SumAbsArray(new float[] { -56.1f});
				if (Math.Abs(res - 56.1) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source); test #3");

			test = true;
			try
			{
				float res = Basic.SumAbsArray(new float[0]);
				if (Math.Abs(res) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source); test #4");

			//2  (double[])
			test = true;

			try
			{
				double res = Basic.SumAbsArray(arrayDouble);
				if (Math.Abs(res - sumAbsDouble) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source); test #1");

			test = true;
			try
			{
				double res = Basic.SumAbsArray(arrayDouble2);
				if (Math.Abs(res - sumAbsDouble2) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source); test #2");

			test = true;
			try
			{
				double res = Basic.SumAbsArray(new double[] { -56.1});
				if (Math.Abs(res - 56.1) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source); test #3");

			test = true;
			try
			{
				double res = Basic.SumAbsArray(new double[0]);
				if (Math.Abs(res) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source); test #4");

			//3  (float[], int, int)
			test = true;

			try
			{
				float res = Basic.SumAbsArray(arrayFloat, 0, arrayFloat.Length);
				if (Math.Abs(res - sumAbsFloat) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source, int index, int count); test #1");

			test = true;
			try
			{
				float res = Basic.SumAbsArray(arrayFloat2, 0, arrayFloat2.Length);
				if (Math.Abs(res - sumAbsFloat2) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source, int index, int count); test #2");

			test = true;
			try
			{
				// Start 2 with count 3 covers elements 2, 3 and 4: 2 + 3.7 + 3 = 8.7.
				float res = Basic.SumAbsArray(arrayFloat, 2, 3);
				if (Math.Abs(res - Math.Abs(arrayFloat[2]) - Math.Abs(arrayFloat[3]) - Math.Abs(arrayFloat[4]) ) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source, int index, int count); test #3");

			test = true;
			try
			{
				// Count 1 at index 9 takes only the last element of the ten.
				float res = Basic.SumAbsArray(arrayFloat2, 9, 1);
				if (Math.Abs(res - Math.Abs(arrayFloat2[9])) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(float[] source, int index, int count); test #4");

			//4 (double[], int, int)
			test = true;

			try
			{
				double res = Basic.SumAbsArray(arrayDouble, 0, arrayDouble.Length);
				if (Math.Abs(res - sumAbsDouble) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source, int index, int count); test #1");

			test = true;
			try
			{
				double res = Basic.SumAbsArray(arrayDouble2, 0, arrayDouble2.Length);
				if (Math.Abs(res - sumAbsDouble2) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source, int index, int count); test #2");

			test = true;
			try
			{
				// The same range as the float case, giving 8.7 in double.
				double res = Basic.SumAbsArray(arrayDouble, 2, 3);
				if (Math.Abs(res - Math.Abs(arrayDouble[2]) - Math.Abs(arrayDouble[3]) - Math.Abs(arrayDouble[4])) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source, int index, int count); test #3");

			test = true;
			try
			{
				double res = Basic.SumAbsArray(arrayDouble2, 9, 1);
				if (Math.Abs(res - Math.Abs(arrayDouble2[9])) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(double[] source, int index, int count); test #4");

			//int[]

			test = true;
			try
			{
				int res = Basic.SumAbsArray(arrayInt);
				// The int result minus the float total is computed in float; the exact totals make
				// the tolerance matter little here.
				if (Math.Abs(res - sumAbsInt) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(int[] source); test #1");

			test = true;
			try
			{
				int res = Basic.SumAbsArray(arrayInt2);
				if (Math.Abs(res - sumAbsInt2) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(int[] source); test #2");

			test = true;
			try
			{
				// The single element -56 should give 56.
				int res = Basic.SumAbsArray(new int[] { -56 });
				if (Math.Abs(res - 56) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(int[] source); test #3");

			test = true;
			try
			{
				int res = Basic.SumAbsArray(new int[0]);
				if (Math.Abs(res) > 1e-5)
					test = false;
			}
			catch { test = false; }
			if (!test)
				autoTestResult.Add("SumAbsArray(int[] source); test #4");

			// The returned count matches the "5 overloads" line added at the start.
			return 5; // number of overloads
		}
	}
}
