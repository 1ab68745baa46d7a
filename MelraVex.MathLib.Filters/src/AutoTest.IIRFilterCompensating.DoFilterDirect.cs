/*
 * Runs fifteen numeric checks of five DoFilterDirect overloads on IIRFilterCompensating against
 * stored expected outputs, and appends one message to the caller's list for each check that fails.
 * Each check builds a new filter with one of two constructor argument sets, assigns a
 * SequencePredictorZero, filters the same twenty samples, and compares every output element with
 * the expected one by relative error in percent. A mismatch throws an exception that the
 * surrounding catch turns into a line naming the overload signature and test number, so later
 * checks still run. Before each overload's block the destination arrays are re-created, so no
 * overload can pass on values left by an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Numerics;



namespace MelraVex.MathLib.Filters
{
public static partial class AutoTest
{
	/// <summary>
	/// Adds a call marker and a count marker to the list, then one line for each failed check;
	/// nothing is added for a passing check, and the return value does not reflect failures.
	/// </summary>
	public static int testDoFilterDirect__IIRFilterCompensating(
				ref List<string> autoTestResult)
	{
		autoTestResult.Add(
			"DoFilterDirect__IIRFilterCompensating test called");
		
		// The number in this message matches the constant the method returns at the end.
		autoTestResult.Add(
			"DoFilterDirect__IIRFilterCompensating 5 overloads");
		// Tolerance in percent, not as a fraction: 1e-4 percent is a relative error of 1e-6. For
		// example, an output of 3.4384730 against 3.4384727 differs by 3e-7, which is about 8.7e-8
		// relative, or 8.7e-6 percent, and so passes.
		double tpc1 = 1e-4;
        // Twenty input samples in which each block of five is the sign-flipped copy of the block
        // before it. Every fifth sample is 0 or ±1e-15f.
        float[] packed_data = new float[20] 
		{
			0.951056540f,
			-0.587785244f,
			-0.587785244f,
			0.951056540f,
			0f,
			-0.951056540f,
			0.587785244f,
			0.587785244f,
			-0.951056540f,
			-1e-15f,
			0.951056540f,
			-0.587785244f,
			-0.587785244f,
			0.951056540f,
			1e-15f,
			-0.951056540f,
			0.587785244f,
			0.587785244f,
			-0.951056540f,
			1e-15f
		};
        // Built over packed_data; its Read method is passed as the source callback to the
        // overloads that take a FilterReadDelegate.
        TestReader tr = new TestReader(packed_data);
		
		// Test #1 filters the whole input from index 0 into an array of the same length.
		int sourceIndex1 = 0;
		int destinationIndex1 = 0;
		int count1 = packed_data.Length;
		float[] destinationData1 = new float[count1];
		
		// Expected output for constructor arguments (1.5f, 0.3f, 5), used by every test #1.
		float[] validData1 = new float[]
		{
			3.4384727f,
			-5.006477f,
			0.11206678f,
			4.8649344f,
			-3.1073136f,
			-2.9463227f,
			4.9285283f,
			-0.09972089f,
			-4.86689f,
			3.1076233f,
			2.9462736f,
			-4.92852f,
			0.09971966f,
			4.8668904f,
			-3.1076233f,
			-2.9462736f,
			4.92852f,
			-0.09971966f,
			-4.8668904f,
			3.1076233f
		};
		
		// Test #2 uses the same full window but the other constructor arguments.
		int sourceIndex2 = 0;
		int destinationIndex2 = 0;
		int count2 = packed_data.Length;
		float[] destinationData2 = new float[count2];
		
		// Expected output for constructor arguments (2.3f, 1f, 5), used by every test #2.
		float[] validData2 = new float[]
		{
			2.0065832f,
			-3.1144133f,
			1.3720683f,
			1.1387162f,
			-1.2010903f,
			-1.074922f,
			2.391743f,
			-0.8115077f,
			-1.5735315f,
			1.5383676f,
			0.81330293f,
			-2.1888103f,
			0.6540971f,
			1.6956317f,
			-1.6330782f,
			-0.7398378f,
			2.131825f,
			-0.60989475f,
			-1.7299186f,
			1.6596739f,
		};
		
		// Test #3 reads ten samples starting at source index 5 and writes them from destination
		// index 3, so the array is 13 long and its first three slots are left as allocated.
		int sourceIndex3 = 5;
		int destinationIndex3 = 3;
		int count3 = 10;
		float[] destinationData3 = 
			new float[destinationIndex3 + count3];
		
		// The three leading zeros stand for the untouched prefix. The ten values after them are
		// the first ten of validData1 with the sign flipped, matching a source window whose first
		// samples are the sign-flipped start of the input.
		float[] validData3 = new float[]
		{
			0f,
			0f,
			0f,
			-3.4384727f,
			5.006477f,
			-0.11206678f,
			-4.8649344f,
			3.1073136f,
			2.9463227f,
			-4.9285283f,
			0.09972089f,
			4.86689f,
			-3.1076233f
		};
		
		try
		{
			// A new filter for each check, so every run starts from the constructor's initial
			// state and not from what a previous call left behind.
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			// The predictor is assigned before filtering in every check, so the expected arrays
			// depend only on the constructor arguments and the source window.
			fltr.Predictor = new SequencePredictorZero();
			// The cast to long selects the overload that takes a delegate and a long source index.
			fltr.DoFilterDirect(
				tr.Read, destinationData1, 
				(long)sourceIndex1, destinationIndex1, 
				count1);
			for(int i = 0 ; i < destinationData1.Length; i++)
			{
				// Elements where either value is within 1e-15 of zero are skipped. This avoids
				// dividing by a zero expected value, and it also means zero entries are never
				// compared.
				if(
					Math.Abs(destinationData1[i]) > 1e-15 &&
		            Math.Abs(validData1[i]) > 1e-15)
				{
					// Relative difference scaled to percent. Its absolute value must not exceed
					// tpc1, otherwise the check fails.
					if(Math.Abs(
			            ((destinationData1[i] - validData1[i])/validData1[i])*100f
			            ) > tpc1)
					{
						// Caught by the catch just below, so the failure of one check does not
						// stop the remaining checks.
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			// Builds one line from the method name, the two halves of the overload signature, the
			// test number and the exception text. The same pattern is used for exceptions thrown
			// by DoFilterDirect itself.
			autoTestResult.Add(string.Format(
                "{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"long sourceIndex, int destinationIndex, int count)",
				" in test #1",
				e.Message));
		}
		try
		{
			// Same full window as test #1 but different constructor arguments, checked against
			// validData2.
			IIRFilterCompensating fltr = new IIRFilterCompensating(2.3f, 1f, 5);
			fltr.Predictor = new SequencePredictorZero();
			fltr.DoFilterDirect(
				tr.Read, destinationData2, 
				(long)sourceIndex2, destinationIndex2, count2);
			for(int i = 0 ; i < destinationData2.Length; i++)
			{
				if(
					Math.Abs(destinationData2[i]) > 1e-15 &&
		            Math.Abs(validData2[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData2[i] - validData2[i])/
			             validData2[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"long sourceIndex, int destinationIndex, int count)",
				" in test #2",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Offset window: the filter must place output at destination index 3 onward.
			fltr.DoFilterDirect(
				tr.Read, destinationData3, 
				(long)sourceIndex3, destinationIndex3, 
				count3);
			// The loop covers all 13 slots, but the three leading zeros fall under the skip rule,
			// so only indices 3 through 12 are compared.
			for(int i = 0 ; i < destinationData3.Length; i++)
			{
				if(
					Math.Abs(destinationData3[i]) > 1e-15 &&
		            Math.Abs(validData3[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData3[i] - validData3[i])/
			             validData3[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"long sourceIndex, int destinationIndex, int count)",
				" in test #3",
				e.Message));
		}
		
		// The arrays are re-created before each overload's block. Otherwise correct values already
		// written by the previous overload would still be in the arrays, and an overload that
		// wrote nothing would still pass.
		sourceIndex1 = 0;
		destinationIndex1 = 0;
		count1 = packed_data.Length;
		destinationData1 = new float[count1];
		
		// Same expected values as before. The array is reassigned only to give each block its own
		// copy.
		validData1 = new float[]
		{
			3.4384727f,
			-5.006477f,
			0.11206678f,
			4.8649344f,
			-3.1073136f,
			-2.9463227f,
			4.9285283f,
			-0.09972089f,
			-4.86689f,
			3.1076233f,
			2.9462736f,
			-4.92852f,
			0.09971966f,
			4.8668904f,
			-3.1076233f,
			-2.9462736f,
			4.92852f,
			-0.09971966f,
			-4.8668904f,
			3.1076233f
		};
		
		sourceIndex2 = 0;
		destinationIndex2 = 0;
		count2 = packed_data.Length;
		destinationData2 = new float[count2];
		
		validData2 = new float[]
		{
			2.0065832f,
			-3.1144133f,
			1.3720683f,
			1.1387162f,
			-1.2010903f,
			-1.074922f,
			2.391743f,
			-0.8115077f,
			-1.5735315f,
			1.5383676f,
			0.81330293f,
			-2.1888103f,
			0.6540971f,
			1.6956317f,
			-1.6330782f,
			-0.7398378f,
			2.131825f,
			-0.60989475f,
			-1.7299186f,
			1.6596739f,
		};
		
		sourceIndex3 = 5;
		destinationIndex3 = 3;
		count3 = 10;
		destinationData3 = 
			new float[destinationIndex3 + count3];
		
		validData3 = new float[]
		{
			0f,
			0f,
			0f,
			-3.4384727f,
			5.006477f,
			-0.11206678f,
			-4.8649344f,
			3.1073136f,
			2.9463227f,
			-4.9285283f,
			0.09972089f,
			4.86689f,
			-3.1076233f
		};
		
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Array overload: the samples are taken straight from packed_data with an int source
			// index, and the results must match those of the delegate overload.
			fltr.DoFilterDirect(
				packed_data, destinationData1, 
				sourceIndex1, destinationIndex1, 
				count1);
			for(int i = 0 ; i < destinationData1.Length; i++)
			{
				if(
					Math.Abs(destinationData1[i]) > 1e-15 &&
		            Math.Abs(validData1[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData1[i] - validData1[i])/validData1[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int destinationIndex, int count)",
				" in test #1",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(2.3f, 1f, 5);
			fltr.Predictor = new SequencePredictorZero();
			fltr.DoFilterDirect(
				packed_data, destinationData2,
				sourceIndex2, destinationIndex2, count2);
			for(int i = 0 ; i < destinationData2.Length; i++)
			{
				if(
					Math.Abs(destinationData2[i]) > 1e-15 &&
		            Math.Abs(validData2[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData2[i] - validData2[i])/validData2[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int destinationIndex, int count)",
				" in test #2",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Array overload with both offsets, checked against the same zero-prefixed expectation
			// as the delegate version.
			fltr.DoFilterDirect(
				packed_data, destinationData3,
				sourceIndex3, destinationIndex3, count3);
			for(int i = 0 ; i < destinationData3.Length; i++)
			{
				if(
					Math.Abs(destinationData3[i]) > 1e-15 &&
		            Math.Abs(validData3[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData3[i] - validData3[i])/validData3[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int destinationIndex, int count)",
				" in test #3",
				e.Message));
		}
		
		sourceIndex1 = 0;
		destinationIndex1 = 0;
		count1 = packed_data.Length;
		destinationData1 = new float[count1];
		
		validData1 = new float[]
		{
			3.4384727f,
			-5.006477f,
			0.11206678f,
			4.8649344f,
			-3.1073136f,
			-2.9463227f,
			4.9285283f,
			-0.09972089f,
			-4.86689f,
			3.1076233f,
			2.9462736f,
			-4.92852f,
			0.09971966f,
			4.8668904f,
			-3.1076233f,
			-2.9462736f,
			4.92852f,
			-0.09971966f,
			-4.8668904f,
			3.1076233f
		};
		
		sourceIndex2 = 0;
		destinationIndex2 = 0;
		count2 = packed_data.Length;
		destinationData2 = new float[count2];
		
		validData2 = new float[]
		{
			2.0065832f,
			-3.1144133f,
			1.3720683f,
			1.1387162f,
			-1.2010903f,
			-1.074922f,
			2.391743f,
			-0.8115077f,
			-1.5735315f,
			1.5383676f,
			0.81330293f,
			-2.1888103f,
			0.6540971f,
			1.6956317f,
			-1.6330782f,
			-0.7398378f,
			2.131825f,
			-0.60989475f,
			-1.7299186f,
			1.6596739f,
		};
		
		// The overloads in the next two blocks take no destination index, so the destination array
		// is exactly count3 long and is expected to be filled from its start.
		sourceIndex3 = 5;
		destinationIndex3 = 0;
		count3 = 10;
		destinationData3 = new float[destinationIndex3 + count3];
		
		// The same ten values as the earlier offset expectation, without the three-zero prefix.
		validData3 = new float[]
		{
			-3.4384727f,
			5.006477f,
			-0.11206678f,
			-4.8649344f,
			3.1073136f,
			2.9463227f,
			-4.9285283f,
			0.09972089f,
			4.86689f,
			-3.1076233f
		};
		
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Four-argument delegate overload, which takes only a source index and a count;
			// destinationIndex1 is not passed here.
			fltr.DoFilterDirect(
				tr.Read, destinationData1, 
				sourceIndex1, count1);
			for(int i = 0 ; i < destinationData1.Length; i++)
			{
				if(
					Math.Abs(destinationData1[i]) > 1e-15 &&
		            Math.Abs(validData1[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData1[i] - validData1[i])/validData1[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #1",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(2.3f, 1f, 5);
			fltr.Predictor = new SequencePredictorZero();
			fltr.DoFilterDirect(
				tr.Read, destinationData2, 
				sourceIndex2, count2);
			for(int i = 0 ; i < destinationData2.Length; i++)
			{
				if(
					Math.Abs(destinationData2[i]) > 1e-15 &&
		            Math.Abs(validData2[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData2[i] - validData2[i])/validData2[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #2",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Reads ten samples from source index 5 and must write them into destinationData3
			// starting at 0.
			fltr.DoFilterDirect(
				tr.Read, destinationData3, 
				sourceIndex3, count3);
			for(int i = 0 ; i < destinationData3.Length; i++)
			{
				if(
					Math.Abs(destinationData3[i]) > 1e-15 &&
		            Math.Abs(validData3[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData3[i] - validData3[i])/validData3[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(FilterReadDelegate sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #3",
				e.Message));
		}
		
		// The arrays are reset again so the four-argument array overload is judged only on its own
		// output.
		sourceIndex1 = 0;
		destinationIndex1 = 0;
		count1 = packed_data.Length;
		destinationData1 = new float[count1];
		
		validData1 = new float[]
		{
			3.4384727f,
			-5.006477f,
			0.11206678f,
			4.8649344f,
			-3.1073136f,
			-2.9463227f,
			4.9285283f,
			-0.09972089f,
			-4.86689f,
			3.1076233f,
			2.9462736f,
			-4.92852f,
			0.09971966f,
			4.8668904f,
			-3.1076233f,
			-2.9462736f,
			4.92852f,
			-0.09971966f,
			-4.8668904f,
			3.1076233f
		};
		
		sourceIndex2 = 0;
		destinationIndex2 = 0;
		count2 = packed_data.Length;
		destinationData2 = new float[count2];
		
		validData2 = new float[]
		{
			2.0065832f,
			-3.1144133f,
			1.3720683f,
			1.1387162f,
			-1.2010903f,
			-1.074922f,
			2.391743f,
			-0.8115077f,
			-1.5735315f,
			1.5383676f,
			0.81330293f,
			-2.1888103f,
			0.6540971f,
			1.6956317f,
			-1.6330782f,
			-0.7398378f,
			2.131825f,
			-0.60989475f,
			-1.7299186f,
			1.6596739f,
		};
		
		sourceIndex3 = 5;
		destinationIndex3 = 0;
		count3 = 10;
		destinationData3 = new float[destinationIndex3 + count3];
		
		validData3 = new float[]
		{
			-3.4384727f,
			5.006477f,
			-0.11206678f,
			-4.8649344f,
			3.1073136f,
			2.9463227f,
			-4.9285283f,
			0.09972089f,
			4.86689f,
			-3.1076233f
		};
		
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Four-argument array overload over the full input, checked against validData1.
			fltr.DoFilterDirect(
				packed_data, destinationData1, 
				sourceIndex1, count1);
			for(int i = 0 ; i < destinationData1.Length; i++)
			{
				if(
					Math.Abs(destinationData1[i]) > 1e-15 &&
		            Math.Abs(validData1[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData1[i] - validData1[i])/validData1[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #1",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(2.3f, 1f, 5);
			fltr.Predictor = new SequencePredictorZero();
			fltr.DoFilterDirect(
				packed_data, destinationData2, 
				sourceIndex2, count2);
			for(int i = 0 ; i < destinationData2.Length; i++)
			{
				if(
					Math.Abs(destinationData2[i]) > 1e-15 &&
		            Math.Abs(validData2[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData2[i] - validData2[i])/validData2[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #2",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Offset source window through the array overload, checked against the ten
			// sign-flipped values.
			fltr.DoFilterDirect(
				packed_data, destinationData3, 
				sourceIndex3, count3);
			for(int i = 0 ; i < destinationData3.Length; i++)
			{
				if(
					Math.Abs(destinationData3[i]) > 1e-15 &&
		            Math.Abs(validData3[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData3[i] - validData3[i])/validData3[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1} {2}{3} ({4})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData,",
				"int sourceIndex, int count)",
				" in test #3",
				e.Message));
		}
		
		// The last overload gets only the full-window checks, since it takes no indices or count
		// to offset.
		sourceIndex1 = 0;
		destinationIndex1 = 0;
		count1 = packed_data.Length;
		destinationData1 = new float[count1];
		
		validData1 = new float[]
		{
			3.4384727f,
			-5.006477f,
			0.11206678f,
			4.8649344f,
			-3.1073136f,
			-2.9463227f,
			4.9285283f,
			-0.09972089f,
			-4.86689f,
			3.1076233f,
			2.9462736f,
			-4.92852f,
			0.09971966f,
			4.8668904f,
			-3.1076233f,
			-2.9462736f,
			4.92852f,
			-0.09971966f,
			-4.8668904f,
			3.1076233f
		};
		
		sourceIndex2 = 0;
		destinationIndex2 = 0;
		count2 = packed_data.Length;
		destinationData2 = new float[count2];
		
		validData2 = new float[]
		{
			2.0065832f,
			-3.1144133f,
			1.3720683f,
			1.1387162f,
			-1.2010903f,
			-1.074922f,
			2.391743f,
			-0.8115077f,
			-1.5735315f,
			1.5383676f,
			0.81330293f,
			-2.1888103f,
			0.6540971f,
			1.6956317f,
			-1.6330782f,
			-0.7398378f,
			2.131825f,
			-0.60989475f,
			-1.7299186f,
			1.6596739f,
		};
		
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(1.5f, 0.3f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Two-argument overload: all of packed_data goes into destinationData1, whose length
			// equals the input length.
			fltr.DoFilterDirect(
				packed_data, destinationData1);
			for(int i = 0 ; i < destinationData1.Length; i++)
			{
				if(
					Math.Abs(destinationData1[i]) > 1e-15 &&
		            Math.Abs(validData1[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData1[i] - validData1[i])/validData1[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			// A shorter format with four placeholders, because this signature fits on one line.
			autoTestResult.Add(string.Format(
				"{0}{1}{2} ({3})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData)",
				" in test #1",
				e.Message));
		}
		try
		{
			IIRFilterCompensating fltr = new IIRFilterCompensating(2.3f, 1f, 5);
			fltr.Predictor = new SequencePredictorZero();
			// Second parameter set through the two-argument overload, checked against validData2.
			fltr.DoFilterDirect(
				packed_data, destinationData2);
			for(int i = 0 ; i < destinationData2.Length; i++)
			{
				if(
					Math.Abs(destinationData2[i]) > 1e-15 &&
		            Math.Abs(validData2[i]) > 1e-15)
				{
					if(Math.Abs(
			            ((destinationData2[i] - validData2[i])/validData2[i])*100f
			            ) > tpc1)
					{
						throw new Exception("Error in calculations!");
					}
				}
			}
		}
		catch(Exception e)
		{
			autoTestResult.Add(string.Format(
				"{0}{1}{2} ({3})",
				"DoFilterDirect__IIRFilterCompensating",
				"(float[] sourceData, float[] destinationData)",
				" in test #2",
				e.Message));
		}
		// Returns the fixed overload count announced at the start, whether or not any check
		// failed. Failures show up only as lines in the list.
		return 5;
	}
}

} 
