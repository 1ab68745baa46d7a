/*
 * Runs FIRFilter.DoFilterDirect through five overloads on one 20-sample source and adds a message
 * to the caller's list for every case that throws or whose output differs from a hard-coded
 * expected array. Five cases are set up first: a six-tap Simple filter, a Symmetric filter given
 * four values, an AntiSymmetric filter given three values, and two Simple runs that start at
 * source sample 5 and write at destination offset 4, one of them reading past the end of the
 * source. Each case builds a new filter, sets a SequencePredictorZero, filters, then compares the
 * output sample by sample by relative error in percent. The mismatch is thrown inside the case's
 * own try block, so one failure does not stop the rest. Before the overloads that take no
 * destination offset, the last two cases are rebuilt to write from index 0, and the destination
 * arrays are reused across overload groups and rewritten by each call.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
		/// <summary>
		/// Returns passedTestsNumber whatever the outcome, so results show up only as entries added
		/// to autoTestResult. Each failure entry names the overload signature and the case number,
		/// followed by the exception message; numbering restarts at 1 for each overload group.
		/// </summary>
		public static int testDoFilterDirect__FIRFilter(ref List<string> autoTestResult)
		{
			// This is a tolerance in percent, because the checks multiply the relative error by
			// 100, so 0.001 allows a relative error of 1e-5. For an expected 1.2123201, an output
			// of 1.2123301 gives 0.00001 / 1.2123201 * 100 ≈ 0.00082, which passes, while
			// 1.2123401 gives ≈ 0.00165, which fails.
			double maximumError = 0.001; // 0.001%
			// This is the number of overload groups announced below. It is returned as is and is
			// not reduced when a case fails.
			const int passedTestsNumber = 5;

			autoTestResult.Add("DoFilterDirect__FIRFilter test called");

			autoTestResult.Add("DoFilterDirect__FIRFilter 5 overloads");

			// Twenty input samples are shared by every case, read directly by the array overloads
			// or handed out by TestSource to the delegate overloads. The entries at positions 9,
			// 14 and 19 are near-zero values of magnitude 1e-15.
			float[] SourceData = new float[] { 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 0, -0.95105654f, 0.58778524f, 0.58778524f,
				-0.95105654f, -1e-015f, 0.95105654f, -0.58778524f, -0.58778524f, 0.95105654f, 1e-015f, -0.95105654f, 0.58778524f, 0.58778524f,
				-0.95105654f, 1e-015f };

			// Wraps the same samples so that the delegate overloads pull them through
			// TestSource.Read instead of indexing SourceData.
			TestReader TestSource = new TestReader(SourceData);

			//-------------------------------------------------------
			FIRKind KindOption = FIRKind.Simple;
			// Case 1 is a full-length Simple run with source and destination both starting at 0,
			// so destinationData gets one output per input sample.
			int MaxOrder = 5;

			int destinationIndex = 0;
			int sourceIndex = 0;
			// Count equals the source length, so the requested range ends exactly at the last
			// sample.
			int count = SourceData.Length;

			// The destination is sized to offset plus count, the exact span the call writes, and
			// every case uses the same sizing rule.
			float[] destinationData = new float[destinationIndex + count];
			//-------------------------------------------------------
			float[] ResultData = new float[] { -0.075590044f, -0.18481533f, 0.7959723f, 0.2990375f, -1.2123201f, 0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, -0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f,
				0.37462753f, 0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f };

			// These six taps are mirror-symmetric around the middle and are passed as they stand
			// with the Simple kind. The expected values in ResultData are compared with the output
			// index for index, with no delay correction.
			double[] Weigths = new double[] {-0.07948007973483036,
				-0.2434477243901062,
				0.637354416937115,
				0.637354416937115,
				-0.2434477243901062,
				-0.07948007973483036,};
			//------------------------------------------------------------
			FIRKind KindOption1 = FIRKind.Symmetric;
			// Case 2 uses the Symmetric kind with the same input and range as case 1.
			int MaxOrder1 = 5;

			int destinationIndex1 = 0;
			int sourceIndex1 = 0;
			// The full 20 samples from index 0 are requested, as in case 1.
			int count1 = SourceData.Length;

			float[] destinationData1 = new float[destinationIndex1 + count1];
			// This array is identical to ResultData, so the Symmetric filter must reproduce the
			// six-tap Simple output. The check, however, reads it shifted by the filter's
			// PhaseDelay.
			float[] ResultData1 = new float[] { -0.075590044f, -0.18481533f, 0.7959723f, 0.2990375f, -1.2123201f, 0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, -0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f,
				0.37462753f, 0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f };
				// Only four values are supplied, equal to the first four of the six Simple taps.
				// How they are used for the Symmetric kind is decided inside the FIRFilter
				// constructor.
				double[] Weigths1 = new double[] {-0.07948007973483036,
					- 0.2434477243901062,
					 0.637354416937115,
					 0.637354416937115 };
			//------------------------------------------------------------
			FIRKind KindOption2 = FIRKind.AntiSymmetric;
			// Case 3 uses the AntiSymmetric kind over all 20 samples and is checked with the same
			// PhaseDelay shift as case 2.
			int MaxOrder2 = 5;

			int destinationIndex2 = 0;
			int sourceIndex2 = 0;
			// The full source length is requested, as in cases 1 and 2.
			int count2 = SourceData.Length;

			float[] destinationData2 = new float[destinationIndex2 + count2];

			// Several expected entries are of order 1e-15 to 1e-14. This case's checks use a 1e-14
			// cut-off, so entries below it are skipped rather than divided by in the relative
			// error.
			float[] ResultData2 = new float[] { -1.0614674f	, 6.2392f,
				-12.580827f	, 11.322434f		,	3e-15f			,	-10.260967f,	6.341626f	,	6.341626f	,
				-10.260967f	,-6e-15f			,	10.260967f,	-6.341626f,	-6.341626f,	10.260967f	,
				8e-15f,	-10.260967f	,	6.341626f	,	6.341626f	,	-10.260967f,-3.7e-14f	};
			// Three values are passed to the constructor as they stand for the AntiSymmetric kind.
			double[] Weigths2 = new double[] {-1.1160929103398556,
				5.870499808564402,
				-10.289878687996273 };
			//---------------------------------------------------------
			FIRKind KindOption3 = FIRKind.Simple;
			// Case 4 runs the Simple filter on ten samples starting at source index 5 and writes
			// them from destination index 4.
			int MaxOrder3 = 5;

			int destinationIndex3 = 4;
			int sourceIndex3 = 5;
			// With an offset of 4 and a count of 10, the destination gets 14 slots, and slots 0 to
			// 3 are left at their default of 0.
			int count3 = 10;

			float[] destinationData3 = new float[destinationIndex3 + count3];
			// The ten checked values equal ResultData[5] to ResultData[14]. A window that starts
			// at source index 5 must therefore give exactly what the full run of case 1 gave at
			// the same source positions.
			float[] ResultData3 = new float[] {
				0, 0, 0, 0, // первые четыре результата не вычислялись
				
				0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, -0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f
				
			      };
			// These are the same six taps as in case 1, so any difference from case 1 comes only
			// from the offsets and count.
			double[] Weigths3 = new double[] {-0.07948007973483036,
				-0.2434477243901062,
				0.637354416937115,
				0.637354416937115,
				-0.2434477243901062,
				-0.07948007973483036,};
			//------------------------------------------------------------
			FIRKind KindOption4 = FIRKind.Simple;
			// Case 5 is like case 4 but asks for 25 samples from index 5, which reaches index 29
			// of a 20-sample source.
			int MaxOrder4 = 5;

			int destinationIndex4 = 4;
			int sourceIndex4 = 5;
			int count4 = 25;

			// The destination has 4 + 25 = 29 slots.
			float[] destinationData4 = new float[destinationIndex4 + count4];
			// After the four unwritten slots come ResultData[5] to ResultData[19], the 15 outputs
			// for source positions that exist. The ten expected values after them are zero, and
			// zero never passes the magnitude filter, so outputs for positions past the source end
			// are not checked.
			float[] ResultData4 = new float[] {
				0, 0, 0, 0, // первые четыре результата не вычислялись
				0.37462753f, 0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, 
				-0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f, 0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f,
				0.0f, 0.0f, 0.0f	, 0.0f	,	0.0f,	0.0f		,	0.0f	,0.0f		,0.0f,	0.0f
			};
			// These are the same six taps again.
			double[] Weigths4 = new double[] {
				-0.07948007973483036, 
				-0.2434477243901062,
				0.637354416937115,
				0.637354416937115,
				-0.2434477243901062,
				-0.07948007973483036,
			};
			//------------------------------------------------------------
			//
			// проверка перегрузок ///////////////////////////////////////////////////
			//
			try
			{
				// A new filter is built for every case, so no case shares a filter object with an
				// earlier one.
				FIRFilter TestObject = new FIRFilter(Weigths, KindOption, MaxOrder);
				// The predictor is set before filtering in every case, so all runs use the same
				// predictor setting.
				TestObject.Predictor = new SequencePredictorZero();
				// The first overload group takes a delegate source with an explicit source index,
				// destination index and count.
				TestObject.DoFilterDirect(TestSource.Read, destinationData, sourceIndex, destinationIndex, count);
				// An entry is compared only when both the output and the expected value exceed
				// 1e-15 in magnitude, which keeps the relative error from dividing by zero. Any
				// entry over the tolerance throws, and the catch below turns that into a report
				// line.
				for (int ij = 0; ij < destinationData.Length; ij++)
					if (Math.Abs(destinationData[ij]) > 1e-15 && Math.Abs(ResultData[ij]) > 1e-15)
						if (Math.Abs((destinationData[ij] - ResultData[ij])/ResultData[ij])*100.0f  > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				// This catches the mismatch thrown above and any exception from the constructor or
				// DoFilterDirect, so the remaining cases still run.
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #1 ({0})",
					ex.Message));
			}

			try
			{
				// PhaseDelay is read from this constructed filter inside the check loop below.
				FIRFilter TestObject = new FIRFilter(Weigths1, KindOption1, MaxOrder1);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(TestSource.Read, destinationData1, sourceIndex1, destinationIndex1, count1);
				// Output index ij is compared with expected index ij + PhaseDelay, and the loop
				// stops PhaseDelay short of the end so that this index stays below 20. With a
				// PhaseDelay of 2, for example, outputs 0 to 17 are checked against expected
				// entries 2 to 19, and the last two outputs are not checked.
				for (int ij = 0; ij < destinationData1.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData1[ij]) > 1e-15 && Math.Abs(ResultData1[ij+TestObject.PhaseDelay]) > 1e-15)
						if (Math.Abs((destinationData1[ij] - ResultData1[ij+TestObject.PhaseDelay]) / ResultData1[ij + TestObject.PhaseDelay]) * 100.0f  > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #2 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths2, KindOption2, MaxOrder2);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(TestSource.Read, destinationData2, sourceIndex2, destinationIndex2, count2);
				// This is the same delayed comparison for the AntiSymmetric case, but with the
				// 1e-14 cut-off, so the near-zero expected entries drop out.
				for (int ij = 0; ij < destinationData2.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData2[ij]) > 1e-14 && Math.Abs(ResultData2[ij + TestObject.PhaseDelay]) > 1e-14)
						if (Math.Abs((destinationData2[ij] - ResultData2[ij + TestObject.PhaseDelay]) / ResultData2[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #3 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths3, KindOption3, MaxOrder3);
				TestObject.Predictor = new SequencePredictorZero();
				// Writes ten outputs into destinationData3 from slot 4, reading from source index
				// 5.
				TestObject.DoFilterDirect(TestSource.Read, destinationData3, sourceIndex3, destinationIndex3, count3);
				// The loop covers all 14 slots, but the first four are zero in both arrays and
				// fall under the magnitude filter.
				for (int ij = 0; ij < destinationData3.Length; ij++)
					if (Math.Abs(destinationData3[ij]) > 1e-14 && Math.Abs(ResultData3[ij]) > 1e-14)
						if (Math.Abs((destinationData3[ij] - ResultData3[ij]) / ResultData3[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #4 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths4, KindOption4, MaxOrder4);
				TestObject.Predictor = new SequencePredictorZero();
				// Asks the delegate for source positions 5 to 29, beyond the 20 samples TestSource
				// holds. Any exception raised there is caught and recorded as test #5 of this
				// overload.
				TestObject.DoFilterDirect(TestSource.Read, destinationData4, sourceIndex4, destinationIndex4, count4);
				for (int ij = 0; ij < destinationData4.Length; ij++)
					if (Math.Abs(destinationData4[ij]) > 1e-14 && Math.Abs(ResultData4[ij]) > 1e-14)
						if (Math.Abs((destinationData4[ij] - ResultData4[ij]) / ResultData4[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, long sourceIndex, int destinationIndex, int count) in test #5 ({0})",
					ex.Message));
			}
			//========================= следующие тесты для float[] ============================================
			try
			{
				// The second overload group repeats the same five cases with SourceData passed as
				// an array instead of through the delegate.
				FIRFilter TestObject = new FIRFilter(Weigths, KindOption, MaxOrder);
				TestObject.Predictor = new SequencePredictorZero();
				// destinationData still holds the previous group's output, and this call rewrites
				// all 20 slots.
				TestObject.DoFilterDirect(SourceData, destinationData, sourceIndex, destinationIndex, count);
				for (int ij = 0; ij < destinationData.Length; ij++)
					if (Math.Abs(destinationData[ij]) > 1e-15 && Math.Abs(ResultData[ij]) > 1e-15)
						if (Math.Abs((destinationData[ij] - ResultData[ij]) / ResultData[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #1 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths1, KindOption1, MaxOrder1);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(SourceData, destinationData1, sourceIndex1, destinationIndex1, count1);
				for (int ij = 0; ij < destinationData1.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData1[ij]) > 1e-15 && Math.Abs(ResultData1[ij + TestObject.PhaseDelay]) > 1e-15)
						if (Math.Abs((destinationData1[ij] - ResultData1[ij + TestObject.PhaseDelay]) / ResultData1[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #2 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths2, KindOption2, MaxOrder2);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(SourceData, destinationData2, sourceIndex2, destinationIndex2, count2);
				for (int ij = 0; ij < destinationData2.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData2[ij]) > 1e-14 && Math.Abs(ResultData2[ij + TestObject.PhaseDelay]) > 1e-14)
						if (Math.Abs((destinationData2[ij] - ResultData2[ij + TestObject.PhaseDelay]) / ResultData2[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #3 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths3, KindOption3, MaxOrder3);
				TestObject.Predictor = new SequencePredictorZero();
				// destinationData3 still holds the previous group's output in slots 4 to 13, and
				// this call writes those slots again while slots 0 to 3 stay zero.
				TestObject.DoFilterDirect(SourceData, destinationData3, sourceIndex3, destinationIndex3, count3);
				for (int ij = 0; ij < destinationData3.Length; ij++)
					if (Math.Abs(destinationData3[ij]) > 1e-14 && Math.Abs(ResultData3[ij]) > 1e-14)
						if (Math.Abs((destinationData3[ij] - ResultData3[ij]) / ResultData3[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #4 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths4, KindOption4, MaxOrder4);
				TestObject.Predictor = new SequencePredictorZero();
				// Asks the array overload for positions 5 to 29 of a 20-element array. A throw
				// from DoFilterDirect is recorded as test #5 of this overload.
				TestObject.DoFilterDirect(SourceData, destinationData4, sourceIndex4, destinationIndex4, count4);
				for (int ij = 0; ij < destinationData4.Length; ij++)
					if (Math.Abs(destinationData4[ij]) > 1e-14 && Math.Abs(ResultData4[ij]) > 1e-14)
						if (Math.Abs((destinationData4[ij] - ResultData4[ij]) / ResultData4[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int destinationIndex, int count) in test #5 ({0})",
					ex.Message));
			}
			//---------------------------------------------------------
			KindOption3 = FIRKind.Simple;
			// The remaining overloads take no destination index, so cases 4 and 5 are rebuilt to
			// write from slot 0. The destination arrays shrink to exactly count elements, and the
			// expected arrays lose their four leading zeros.
			MaxOrder3 = 5;

			destinationIndex3 = 0;
			sourceIndex3 = 5;
			count3 = 10;

			// 0 + 10 gives ten slots, all of which are written and checked.
			destinationData3 = new float[destinationIndex3 + count3];
			// These are now exactly ResultData[5] to ResultData[14], aligned with destination
			// slots 0 to 9.
			ResultData3 = new float[] {
				
				0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, -0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f
				
			};
			Weigths3 = new double[] {-0.07948007973483036,
				-0.2434477243901062,
				0.637354416937115,
				0.637354416937115,
				-0.2434477243901062,
				-0.07948007973483036,};
			//------------------------------------------------------------
			KindOption4 = FIRKind.Simple;
			MaxOrder4 = 5;

			destinationIndex4 = 0;
			sourceIndex4 = 5;
			count4 = 25;

			// 0 + 25 gives 25 slots.
			destinationData4 = new float[destinationIndex4 + count4];
			// This holds 15 values from ResultData[5] onward followed by 14 zeros, 29 entries in
			// all. The check loop runs only over the 25 destination slots, and the zeros after
			// slot 14 are skipped by the magnitude filter.
			ResultData4 = new float[] {
				0.37462753f, 0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f, -0.37462753f, 
				-0.9807876f, 0.9807876f, 0.37462753f, -1.2123201f, 0.37462753f,
				0.9807876f, -0.9807876f, -0.37462753f, 1.2123201f,
				0.0f, 0.0f, 0.0f	, 0.0f	,	0.0f,	0.0f		,	0.0f	,0.0f		,0.0f,	0.0f		,	0.0f		,	0.0f,
				0.0f	,0.0f
			};
			// The taps stay the same, and only the output placement changes.
			Weigths4 = new double[] {
				-0.07948007973483036, 
				-0.2434477243901062,
				0.637354416937115,
				0.637354416937115,
				-0.2434477243901062,
				-0.07948007973483036,
			};
			//------------------------------------------------------------
			//
			// проверка перегрузок ///////////////////////////////////////////////////
			//
			try
			{
				// The third overload group takes a delegate source with a source index and count
				// and writes output from destination index 0.
				FIRFilter TestObject = new FIRFilter(Weigths, KindOption, MaxOrder);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(TestSource.Read, destinationData, sourceIndex, count);
				for (int ij = 0; ij < destinationData.Length; ij++)
					if (Math.Abs(destinationData[ij]) > 1e-15 && Math.Abs(ResultData[ij]) > 1e-15)
						if (Math.Abs((destinationData[ij] - ResultData[ij]) / ResultData[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #1 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths1, KindOption1, MaxOrder1);
				TestObject.Predictor = new SequencePredictorZero();
				// destinationData1 holds the previous group's output, and this call is asked to
				// rewrite all 20 slots before the delayed check.
				TestObject.DoFilterDirect(TestSource.Read, destinationData1, sourceIndex1, count1);
				for (int ij = 0; ij < destinationData1.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData1[ij]) > 1e-15 && Math.Abs(ResultData1[ij + TestObject.PhaseDelay]) > 1e-15)
						if (Math.Abs((destinationData1[ij] - ResultData1[ij + TestObject.PhaseDelay]) / ResultData1[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #2 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths2, KindOption2, MaxOrder2);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(TestSource.Read, destinationData2, sourceIndex2, count2);
				for (int ij = 0; ij < destinationData2.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData2[ij]) > 1e-14 && Math.Abs(ResultData2[ij + TestObject.PhaseDelay]) > 1e-14)
						if (Math.Abs((destinationData2[ij] - ResultData2[ij + TestObject.PhaseDelay]) / ResultData2[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #3 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths3, KindOption3, MaxOrder3);
				TestObject.Predictor = new SequencePredictorZero();
				// Uses the rebuilt ten-slot destination, so there are no leading zeros left to
				// skip.
				TestObject.DoFilterDirect(TestSource.Read, destinationData3, sourceIndex3, count3);
				for (int ij = 0; ij < destinationData3.Length; ij++)
					if (Math.Abs(destinationData3[ij]) > 1e-14 && Math.Abs(ResultData3[ij]) > 1e-14)
						if (Math.Abs((destinationData3[ij] - ResultData3[ij]) / ResultData3[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #4 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths4, KindOption4, MaxOrder4);
				TestObject.Predictor = new SequencePredictorZero();
				// Again reads past the end of the source through the delegate, now writing from
				// slot 0 into the 25-slot array.
				TestObject.DoFilterDirect(TestSource.Read, destinationData4, sourceIndex4, count4);
				for (int ij = 0; ij < destinationData4.Length; ij++)
					if (Math.Abs(destinationData4[ij]) > 1e-14 && Math.Abs(ResultData4[ij]) > 1e-14)
						if (Math.Abs((destinationData4[ij] - ResultData4[ij]) / ResultData4[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(FilterReadDelegate sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #5 ({0})",
					ex.Message));
			}
			//========================= следующие тесты для float[] ============================================
			try
			{
				// The fourth overload group takes an array source with a source index and count.
				FIRFilter TestObject = new FIRFilter(Weigths, KindOption, MaxOrder);
				TestObject.Predictor = new SequencePredictorZero();
				// Output starts at slot 0, the same placement the case 1 expectations assume.
				TestObject.DoFilterDirect(SourceData, destinationData, sourceIndex, count);
				for (int ij = 0; ij < destinationData.Length; ij++)
					if (Math.Abs(destinationData[ij]) > 1e-15 && Math.Abs(ResultData[ij]) > 1e-15)
						if (Math.Abs((destinationData[ij] - ResultData[ij]) / ResultData[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #1 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths1, KindOption1, MaxOrder1);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(SourceData, destinationData1, sourceIndex1, count1);
				for (int ij = 0; ij < destinationData1.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData1[ij]) > 1e-15 && Math.Abs(ResultData1[ij + TestObject.PhaseDelay]) > 1e-15)
						if (Math.Abs((destinationData1[ij] - ResultData1[ij + TestObject.PhaseDelay]) / ResultData1[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #2 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths2, KindOption2, MaxOrder2);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(SourceData, destinationData2, sourceIndex2, count2);
				for (int ij = 0; ij < destinationData2.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData2[ij]) > 1e-14 && Math.Abs(ResultData2[ij + TestObject.PhaseDelay]) > 1e-14)
						if (Math.Abs((destinationData2[ij] - ResultData2[ij + TestObject.PhaseDelay]) / ResultData2[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #3 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths3, KindOption3, MaxOrder3);
				TestObject.Predictor = new SequencePredictorZero();
				// Writes the window from source index 5 into slots 0 to 9 of the rebuilt array.
				TestObject.DoFilterDirect(SourceData, destinationData3, sourceIndex3, count3);
				for (int ij = 0; ij < destinationData3.Length; ij++)
					if (Math.Abs(destinationData3[ij]) > 1e-14 && Math.Abs(ResultData3[ij]) > 1e-14)
						if (Math.Abs((destinationData3[ij] - ResultData3[ij]) / ResultData3[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #4 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths4, KindOption4, MaxOrder4);
				TestObject.Predictor = new SequencePredictorZero();
				// Asks the array overload for 25 samples starting at index 5 of the 20-element
				// source.
				TestObject.DoFilterDirect(SourceData, destinationData4, sourceIndex4, count4);
				for (int ij = 0; ij < destinationData4.Length; ij++)
					if (Math.Abs(destinationData4[ij]) > 1e-14 && Math.Abs(ResultData4[ij]) > 1e-14)
						if (Math.Abs((destinationData4[ij] - ResultData4[ij]) / ResultData4[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData, int sourceIndex, int count) in test #5 ({0})",
					ex.Message));
			}
			//========================= следующие тесты для float[] ============================================
			try
			{
				// The fifth overload group takes only the source and destination arrays, so the
				// range is chosen inside DoFilterDirect. Only cases 1 to 3 run here, and their
				// destinations have the same length as the source.
				FIRFilter TestObject = new FIRFilter(Weigths, KindOption, MaxOrder);
				TestObject.Predictor = new SequencePredictorZero();
				// destinationData is the same array used by the earlier groups, so this check sees
				// only what this call wrote over it.
				TestObject.DoFilterDirect(SourceData, destinationData);
				for (int ij = 0; ij < destinationData.Length; ij++)
					if (Math.Abs(destinationData[ij]) > 1e-15 && Math.Abs(ResultData[ij]) > 1e-15)
						if (Math.Abs((destinationData[ij] - ResultData[ij]) / ResultData[ij]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData) in test #1 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths1, KindOption1, MaxOrder1);
				TestObject.Predictor = new SequencePredictorZero();
				TestObject.DoFilterDirect(SourceData, destinationData1);
				// Uses the same delayed check, so the shortest overload must give the same
				// alignment as the calls with explicit ranges.
				for (int ij = 0; ij < destinationData1.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData1[ij]) > 1e-15 && Math.Abs(ResultData1[ij + TestObject.PhaseDelay]) > 1e-15)
						if (Math.Abs((destinationData1[ij] - ResultData1[ij + TestObject.PhaseDelay]) / ResultData1[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData) in test #2 ({0})",
					ex.Message));
			}

			try
			{
				FIRFilter TestObject = new FIRFilter(Weigths2, KindOption2, MaxOrder2);
				TestObject.Predictor = new SequencePredictorZero();
				// The AntiSymmetric case is checked once more with the 1e-14 cut-off and the
				// PhaseDelay shift.
				TestObject.DoFilterDirect(SourceData, destinationData2);
				for (int ij = 0; ij < destinationData2.Length - TestObject.PhaseDelay; ij++)
					if (Math.Abs(destinationData2[ij]) > 1e-14 && Math.Abs(ResultData2[ij + TestObject.PhaseDelay]) > 1e-14)
						if (Math.Abs((destinationData2[ij] - ResultData2[ij + TestObject.PhaseDelay]) / ResultData2[ij + TestObject.PhaseDelay]) * 100.0f > maximumError)
							throw new Exception("Error in calculations!");
			}
			catch (Exception ex)
			{
				autoTestResult.Add(string.Format("DoFilterDirect__FIRFilter(float[] sourceData, " +
				"float[] destinationData) in test #3 ({0})",
					ex.Message));
			}

			// This is reached whether or not any case failed, so callers must inspect
			// autoTestResult for failure lines.
			return passedTestsNumber;
		}
	}
}
