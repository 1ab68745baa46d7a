/*
 * Self-tests for the FIR and IIR filter classes. Each test method adds header lines to the shared
 * result list, builds filters from fixed coefficients or from the Butterworth designer, runs them
 * over fixed sample arrays, and compares the results with stored expected values by relative error
 * in percent. Each numbered case has its own try block, so a mismatch or any exception from the
 * filter code only adds a message naming that case, and the later cases still run. Every method
 * returns 1 whatever happens, so the outcome is carried by the list and not by the return value.
 */
using System;
using System.Collections.Generic; // for ref List<String> autoTestResult
using MelraVex.MathLib;

namespace MelraVex.MathLib.Filters
{
	public static partial class AutoTest
	{
		/// <summary>
		/// Runs five cases. Each builds a fresh FIRFilter, so the sample history kept by one case
		/// never carries into the next.
		/// </summary>
		public static int testDoFilterOne__FIRFilter(ref List<String> autoTestResult)
		{
			autoTestResult.Add("DoFilterOne__FIRFilter test called");
			autoTestResult.Add("DoFilterOne__FIRFilter 1 overloads");

			// The tolerance is in percent: 0.001 % means a relative error of 1e-5, so an expected
			// value of 1.2123 allows a difference of about 1.2e-5.
			Double eps = 0.001;
			// These twenty input samples are shared by all five cases and only read. Each case
			// writes its output into its own res array.
			float[] src = {
				(float)0.951056516295, (float)-0.587785252292, (float)-0.587785252292, (float)0.951056516295,
				(float)0.000000000000, (float)-0.951056516295, (float)0.587785252292, (float)0.587785252292, 
				(float)-0.951056516295, (float)-0.000000000000001, (float)0.951056516295, (float)-0.587785252292, 
				(float)-0.587785252292, (float)0.951056516295, (float)0.000000000000001, (float)-0.951056516295, 
				(float)0.587785252292, (float)0.587785252292, (float)-0.951056516295, (float)0.000000000000001
			};
			TestReader tr = new TestReader(src);

			try
			{
				FIRKind kind = FIRKind.Symmetric;
				float[] res = new float[src.Length];
				float[] xor = {
					(float)-0.075590043968861662, (float)-0.18481533250731674, (float)0.7959723021753486, (float)0.29903749422854184,
					(float)-1.2123200570849828, (float)0.37462752938293402, (float)0.98078761120455639, (float)-0.98078761120455639,
					(float)-0.37462752938293402, (float)1.2123200570849828, (float)-0.37462752938293402, (float)-0.98078761120455639,
					(float)0.98078761120455639, (float)0.37462752938293402, (float)-1.2123200570849828, (float)0.37462752938293402,
					(float)0.98078761120455639, (float)-0.98078761120455639, (float)-0.37462752938293402, (float)1.2123200570849828
				};

				Double[] coeff = { -0.079480079734830359, -0.24344772439010623,  0.63735441693711499,  0.63735441693711499 };

				// The predictor is assigned before any sample is fed, so it is in place from the
				// first DoFilterOne call.
				FIRFilter firsymm = new FIRFilter(coeff, kind, 5);
				firsymm.Predictor = new SequencePredictorZero();

				// Samples go in strictly in index order with one call per sample. The filter keeps
				// state between calls, so res[i] depends on src[0] through src[i].
				for (int i = 0; i < src.Length; i++)
					firsymm.DoFilterOne(src[i], ref res[i]);

				for (int i = 0; i < xor.Length; i++)
				{
					// This guard skips expected values too close to zero to divide by. Here no
					// entry of xor is that small, so every index is compared.
					if (Math.Abs(xor[i]) > 0.00000000000001)
					{
						// The difference, the division, Math.Abs (its float overload) and the
						// scaling by 100f are all done in float. Only the final comparison with
						// eps is done in double.
						if ((Math.Abs((res[i] - xor[i]) / xor[i]) * 100.0f) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				// Both a mismatch and any exception from constructing or running the filter end up
				// here. The message records which case failed.
				autoTestResult.Add(string.Format("DoFilterOne__FIRFilter(float sourceData, ref float destinationData) in test #1 ({0})", e.Message));
			}

			try
			{
				// Three coefficients are used with the AntiSymmetric kind, and the outputs reach
				// magnitudes of about 12.6, as in xor[2].
				Double[] coeff = { -1.1160929103398556,  5.8704998085644018, -10.289878687996273 };
				FIRKind kind = FIRKind.AntiSymmetric;

				FIRFilter firasymm = new FIRFilter(coeff, kind, 5);
				firasymm.Predictor = new SequencePredictorZero();
				
				float[] res = new float[src.Length];
				float[] xor = {
					(float)-1.0614674276579, (float)6.2391999423793, (float)-12.580826754621, (float)11.322434,
					(float)0.000000000000003, (float)-10.260967350847, (float)6.3416259447143, (float)6.3416259447143,
					(float)-10.260967350847, (float)-0.000000000000006, (float)10.260967350847, (float)-6.3416259447143,
					(float)-6.3416259447143, (float)10.260967350847, (float)0.000000000000008, (float)-10.260967350847,
					(float)6.3416259447143, (float)6.3416259447143, (float)-10.260967350847, (float)-0.000000000000037
				};

				for (int i = 0; i < src.Length; i++)
					firasymm.DoFilterOne(src[i], ref res[i]);

				for (int i = 0; i < xor.Length; i++)
				{
					// With a threshold of 1e-13, indices 4, 9, 14 and 19 are skipped (expected
					// 3e-15, -6e-15, 8e-15 and -3.7e-14), so those outputs are not checked.
					if (Math.Abs(xor[i]) > 0.0000000000001)
					{
                        if ((Math.Abs((res[i] - xor[i]) / xor[i]) * 100.0f) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("DoFilterOne__FIRFilter(float sourceData, ref float destinationData) in test #2 ({0})", e.Message));
			}

			try
			{
				// Uses the same coefficients, kind and expected values as case 1, on a new filter
				// instance.
				Double[] coeff = { -0.079480079734830359, -0.24344772439010623,  0.63735441693711499,  0.63735441693711499 };
				FIRKind kind = FIRKind.Symmetric;

				FIRFilter firsymm = new FIRFilter(coeff, kind, 5);
				firsymm.Predictor = new SequencePredictorZero();

				float[] res = new float[src.Length];
				float[] xor = {
					(float)-0.075590043968861662, (float)-0.18481533250731674, (float)0.7959723021753486, (float)0.29903749422854184,
					(float)-1.2123200570849828, (float)0.37462752938293402, (float)0.98078761120455639, (float)-0.98078761120455639,
					(float)-0.37462752938293402, (float)1.2123200570849828, (float)-0.37462752938293402, (float)-0.98078761120455639,
					(float)0.98078761120455639, (float)0.37462752938293402, (float)-1.2123200570849828, (float)0.37462752938293402,
					(float)0.98078761120455639, (float)-0.98078761120455639, (float)-0.37462752938293402, (float)1.2123200570849828
				};

				for (int i = 0; i < src.Length; i++)
					firsymm.DoFilterOne(src[i], ref res[i]);

				for (int i = 0; i < xor.Length; i++)
				{
					if (Math.Abs(xor[i]) > 0.0000000000001)
					{
						if ((Math.Abs((res[i] - xor[i]) / xor[i]) * 100.0f) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("DoFilterOne__FIRFilter(float sourceData, ref float destinationData) in test #3 ({0})", e.Message));
			}

			try
			{
				// Uses the same coefficients, kind and expected values as case 2, on a new filter
				// instance.
				Double[] coeff = { -1.1160929103398556,  5.8704998085644018, -10.289878687996273 };
				FIRKind kind = FIRKind.AntiSymmetric;

				FIRFilter firasymm = new FIRFilter(coeff, kind, 5);
				firasymm.Predictor = new SequencePredictorZero();
				
				float[] res = new float[src.Length];
				float[] xor = {
					(float)-1.0614674276579, (float)6.2391999423793, (float)-12.580826754621, (float)11.322434,
					(float)0.000000000000003, (float)-10.260967350847, (float)6.3416259447143, (float)6.3416259447143,
					(float)-10.260967350847, (float)-0.000000000000006, (float)10.260967350847, (float)-6.3416259447143,
					(float)-6.3416259447143, (float)10.260967350847, (float)0.000000000000008, (float)-10.260967350847,
					(float)6.3416259447143, (float)6.3416259447143, (float)-10.260967350847, (float)-0.000000000000037
				};

				for (int i = 0; i < src.Length; i++)
					firasymm.DoFilterOne(src[i], ref res[i]);

				for (int i = 0; i < xor.Length; i++)
				{
					if (Math.Abs(xor[i]) > 0.0000000000001)
					{
						if ((Math.Abs((res[i] - xor[i]) / xor[i]) * 100.0f) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("DoFilterOne__FIRFilter(float sourceData, ref float destinationData) in test #4 ({0})", e.Message));
			}

			try
			{
				// The six taps are the first three Symmetric coefficients followed by the same
				// three in reverse. The expected output is identical to case 1, so the Simple form
				// with the full tap list must agree with the Symmetric form.
				Double[] coeff = { -0.079480079734830359, -0.24344772439010623,  0.63735441693711499,  0.63735441693711499, -0.24344772439010623, -0.079480079734830359 };
				FIRKind kind = FIRKind.Simple;

				FIRFilter firsimpl = new FIRFilter(coeff, kind, 5);
				firsimpl.Predictor = new SequencePredictorZero();

				float[] res = new float[src.Length];
				float[] xor = {
					(float)-0.075590043968861662, (float)-0.18481533250731674, (float)0.7959723021753486, (float)0.29903749422854184,
					(float)-1.2123200570849828, (float)0.37462752938293402, (float)0.98078761120455639, (float)-0.98078761120455639,
					(float)-0.37462752938293402, (float)1.2123200570849828, (float)-0.37462752938293402, (float)-0.98078761120455639,
					(float)0.98078761120455639, (float)0.37462752938293402, (float)-1.2123200570849828, (float)0.37462752938293402,
					(float)0.98078761120455639, (float)-0.98078761120455639, (float)-0.37462752938293402, (float)1.2123200570849828
				};

				for (int i = 0; i < src.Length; i++)
					firsimpl.DoFilterOne(src[i], ref res[i]);

				for (int i = 0; i < xor.Length; i++)
				{
					if (Math.Abs(xor[i]) > 0.0000000000001)
					{
						if ((Math.Abs((res[i] - xor[i]) / xor[i]) * 100.0f) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("DoFilterOne__FIRFilter(float sourceData, ref float destinationData) in test #5 ({0})", e.Message));
			}
			// Returns 1 whether or not any case added a failure message.
			return 1;
		}

		/// <summary>
		/// Only records the header lines; no computation is checked.
		/// </summary>
		public static int testComplete__IIRFilter(ref List<String> autoTestResult)
		{
			autoTestResult.Add("Complete__IIRFilter test called");
			autoTestResult.Add("Complete__IIRFilter 1 overloads");


			return 1;
		}

		/// <summary>
		/// Only records the header lines; no computation is checked.
		/// </summary>
		public static int testReset__IIRFilter(ref List<String> autoTestResult)
		{
			autoTestResult.Add("Reset__IIRFilter test called");
			autoTestResult.Add("Reset__IIRFilter 1 overloads");


			return 1;
		}

		/// <summary>
		/// Builds a 3rd-order LF and a 2nd-order HF Butterworth IIR filter with the same design
		/// settings. It then checks SolveDelayLine on each, fed with that filter's own taps.
		/// </summary>
		public static int testSolveDelayLine__IIRFilter(ref List<String> autoTestResult)
		{
			autoTestResult.Add("SolveDelayLine__IIRFilter test called");
			autoTestResult.Add("SolveDelayLine__IIRFilter 1 overloads");

			Double eps = 0.00001;

			// Фильтры НЧ и ВЧ для проверки SolveDelayLine
			double sqrt2div2 = 1.0 / Math.Sqrt(2.0);

			FilterType lf_ftype = FilterType.LF;
			int lf_order = 3;
			int lf_ripple = 1;
			double lf_samp = 10000;
			double lf_fc = 3000;
			// The designer is given the order, ripple, sampling rate 10000, cutoff 3000 and
			// 1/sqrt(2). The same order is then passed to the IIRFilter constructor with the
			// jagged coefficient array.
			Double[][] lf_coeff = ButterworthIIRF_Designing.GetCoefficients_1(lf_ftype, lf_order, lf_ripple, lf_samp, lf_fc, sqrt2div2);

			IIRFilter iir_lf = new IIRFilter(lf_coeff, lf_order, 0);
			// CustomDelay is set to 2 on both filters before GetTaps or SolveDelayLine is called.
			iir_lf.CustomDelay = 2;

			float[] lf_x = { 				
				(float)(0.21361514925956726), (float)(1.513417784526022), 
				(float)(0.12563672644906493), (float)(1.4276160879720221), 
				(float)(0.16556161996924229), (float)(1.1278939699477426) 
			};
			
			// The last three expected values equal the first three inputs, shifted three places
			// (the LF order). The first three expected values are not copies of the input.
			float[] lf_xor = {
				(float)(-0.22052600396604983), (float)(1.2289147136281935), 
				(float)(0.78100444083088143), (float)(0.21361514925956726), 
				(float)(1.513417784526022), (float)(0.12563672644906493)
			};

			FilterType hf_ftype = FilterType.HF;
			int hf_order = 2;
			int hf_ripple = 1; 
			double hf_samp = 10000;
			double hf_fc = 3000;
			Double[][] hf_coeff = ButterworthIIRF_Designing.GetCoefficients_1(hf_ftype, hf_order, hf_ripple, hf_samp, hf_fc, sqrt2div2);

			IIRFilter iir_hf = new IIRFilter(hf_coeff, hf_order, 0);
			iir_hf.CustomDelay = 2;
			
			float[] hf_x = { 				
				(float)(0.21361514925956726), (float)(1.513417784526022), 
				(float)(0.12563672644906493), (float)(1.4276160879720221), 
				(float)(0.16556161996924229), (float)(1.1278939699477426) 
			};
			
			// The last two expected values equal the first two inputs, shifted two places (the HF
			// order). The comparison runs over curr_x.Length, so a result longer than four
			// elements makes hf_xor[i] throw, and that is reported as a test #2 failure.
			float[] hf_xor = { 
				(float)(0.0), (float)(-0.0), 
				(float)(0.21361514925956726), (float)(1.513417784526022),
			};
			
			try
			{
				// The taps come from the same filter and are handed straight back, so GetTaps must
				// run before SolveDelayLine.
				Double[] taps = iir_lf.GetTaps();
				float[] curr_x = iir_lf.SolveDelayLine(taps, lf_order, lf_x);

				for (int i = 0; i < curr_x.Length; i++)
				{
					if ((Math.Abs((curr_x[i] - lf_xor[i]) / lf_xor[i]) * 100.0f) > eps)
						throw new Exception("Error in calculations!");
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #1 ({0})", e.Message));
			}

			try
			{
				Double[] taps = iir_hf.GetTaps();
				float[] curr_x = iir_hf.SolveDelayLine(taps, hf_order, hf_x);

				for (int i = 0; i < curr_x.Length; i++)
				{
					// There is no near-zero guard here. For the two zero expected values the
					// quotient is NaN when the output is also exactly 0; NaN > eps is false, so
					// that index passes. Any other output gives infinity, which fails.
					if ((Math.Abs((curr_x[i] - hf_xor[i]) / hf_xor[i]) * 100.0f) > eps)
						throw new Exception("Error in calculations!");
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("SolveDelayLine(double[] taps, int order, float[] x) in test #2 ({0})", e.Message));
			}
			return 1;
		}

		/// <summary>
		/// Uses the same two filter designs as the SolveDelayLine test and compares their GetTaps
		/// output against stored arrays.
		/// </summary>
		public static int testGetTaps__IIRFilter(ref List<String> autoTestResult)
		{
			autoTestResult.Add("GetTaps__IIRFilter test called");
			autoTestResult.Add("GetTaps__IIRFilter 1 overloads");

			Double eps = 0.00001;

			// Фильтры НЧ и ВЧ для проверки GetTaps
			double sqrt2div2 = 1.0 / Math.Sqrt(2.0);
			
			FilterType lf_ftype = FilterType.LF;
			int lf_order = 3;
			int lf_ripple = 1;
			double lf_samp = 10000;
			double lf_fc = 3000;
			Double[][] lf_coeff = ButterworthIIRF_Designing.GetCoefficients_1(lf_ftype, lf_order, lf_ripple, lf_samp, lf_fc, sqrt2div2);

			IIRFilter iir_lf = new IIRFilter(lf_coeff, lf_order, 0);
			iir_lf.CustomDelay = 2;

			// The expected layout is two zeros, a group of order+1 values, a second group of
			// order+1 values beginning with 1.0, then two zeros: 2+4+4+2 = 12 entries for order 3.
			float[] lf_xor = { 
				(float)(0.0), (float)(0.0), (float)(0.2569156), (float)(0.7707468), 
				(float)(0.7707468), (float)(0.2569156), 
				(float)(1.0), (float)(0.577240479047299), (float)(0.42178704614781907), 
				(float)(0.056297234536263043), 
				(float)(0.0), (float)(0.0)
			};


			FilterType hf_ftype = FilterType.HF;
			int hf_order = 2;
			int hf_ripple = 1; 
			double hf_samp = 10000;
			double hf_fc = 3000;
			Double[][] hf_coeff = ButterworthIIRF_Designing.GetCoefficients_1(hf_ftype, hf_order, hf_ripple, hf_samp, hf_fc, sqrt2div2);

			IIRFilter iir_hf = new IIRFilter(hf_coeff, hf_order, 0);
			iir_hf.CustomDelay = 2;

			// For order 2 the layout gives 2+3+3+2 = 10 entries. The first group, 0.2066, -0.4131
			// and 0.2066, sums to about zero.
			float[] hf_xor = { 
				(float)(0.0), (float)(0.0), (float)(0.20657209695181530), (float)(-0.41314417778225141), 
				(float)(0.20657209695181530), (float)(1.0), (float)(0.36952737075079336), (float)(0.19581571265583317), 
				(float)(0.0), (float)(0.0)
			};


			try
			{
				// Проверяем
				double[] curr_taps = iir_lf.GetTaps();

				for (int i = 0; i < curr_taps.Length; i++)
				{
					// An index is compared only when both the computed and the expected value
					// exceed 1e-15, so the zero padding at both ends is never divided by.
					if (Math.Abs(curr_taps[i]) > 0.000000000000001 && Math.Abs(lf_xor[i]) > 0.000000000000001)
					{
						// Done in double with the float expected value widened. An eps of 0.00001
						// percent is a relative error of 1e-7, so 0.7707468 allows about 7.7e-8.
						if ((Math.Abs((curr_taps[i] - lf_xor[i]) / lf_xor[i]) * 100.0) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("GetTaps() in test #1 ({0})", e.Message));
			}

			try
			{
				// Проверяем
				double[] curr_taps = iir_hf.GetTaps();

				for (int i = 0; i < curr_taps.Length; i++)
				{
					if (Math.Abs(curr_taps[i]) > 0.000000000000001 && Math.Abs(hf_xor[i]) > 0.000000000000001)
					{
						if ((Math.Abs((curr_taps[i] - hf_xor[i]) / hf_xor[i]) * 100.0) > eps)
							throw new Exception("Error in calculations!");
					}
				}
			}
			catch (Exception e)
			{
				autoTestResult.Add(string.Format("GetTaps() in test #2 ({0})", e.Message));
			}

			// Returns 1 whether or not either case added a failure message.
			return 1;
		}
	}

}
