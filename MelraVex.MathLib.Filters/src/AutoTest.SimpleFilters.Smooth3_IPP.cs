/*
 * Checks the three Smooth3_IPP overloads of SimpleFilters against a local three-point
 * moving-average reference, and appends a line to autoTestResult for each case that throws or
 * mismatches. For every case the reference Smooth3 first fills a separate copy array. The overload
 * under test then runs inside its own try block, and every compared element must match within a
 * small relative error. A failure records the overload signature, the test number and the message,
 * and the remaining cases still run. The reference calls sit outside the try blocks, so an
 * exception there leaves the method. The third overload smooths in place, so its references must
 * be computed before it runs.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.Filters
{
    public static partial class AutoTest
    {
        #region Smooth3_IPP
        /// <summary>
        /// Entries are only appended; the list reference is never reassigned. The outcome reaches
        /// the caller only through these entries, because the return value does not depend on it.
        /// </summary>
        public static int testSmooth3_IPP__SimpleFilters(ref List<string> autoTestResult)
        {
            autoTestResult.Add("Smooth3_IPP__SimpleFilters test called");
            autoTestResult.Add("Smooth3_IPP__SimpleFilters 3 overloads");

            //ввод данных для теста
            double MinError = 0.00001;
            // Thirty fixed samples, all positive, so every smoothed reference value is positive.
            // The relative-error checks divide by the reference, so they never divide by zero
            // inside the range that was filled.
            float[] TestSourceArray = { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                        0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                        0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            int TestRangeIndex = 0;
            int TestRangeCount = TestSourceArray.Length;
            float[] TestDest = new float[TestRangeCount];
            int TestOffsetIndex = 0;
            // A null temp is passed to every overload call in this method.
            float[] TestTemps = null;

            #region Перевычислим эталонные данные внешним алгоритмом
            //сохранение первого результата для сравнения с мусором
            float[] TestDestCopy = new float[TestRangeCount];
            // The reference goes into its own array, which the tested call never writes, so the
            // two results can be compared element by element.
            Smooth3(TestSourceArray, TestDestCopy, TestRangeIndex, TestOffsetIndex, TestRangeCount);

            //перевычисление эталонных данных внешним алгоритмом для теста №2
            float[] TestSourceArray2 = new float[300];
            // Seed 0 makes the values repeatable. The same generator then also feeds arrays 4, 5
            // and 6, each taking the next 500 draws in turn.
            Random TestRandNumGen2 = new Random(0);
            for (int i = 0; i < TestSourceArray2.Length; i++)
            {
                // NextDouble lies in [0, 1), so samples lie in [5, 8), well away from zero.
                TestSourceArray2[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            int TestRangeIndex2 = 0;
            int TestRangeCount2 = TestSourceArray2.Length;
            float[] TestDest2 = new float[TestRangeCount2];
            int TestOffsetIndex2 = 0;
            float[] TestTemps2 = null;
            float[] TestDestCopy2 = new float[TestRangeCount2];
            Smooth3(TestSourceArray2, TestDestCopy2, TestRangeIndex2, TestOffsetIndex2, TestRangeCount2);

            //перевычисление эталонных данных внешним алгоритмом для теста №3
            float[] TestSourceArray3 = { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                         0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                         0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            // Test 3 starts at source index 10 and smooths 17 samples into a 17-element dest at
            // index 0. Since 10 + 17 = 27 fits the 30 samples, no clamping happens.
            int TestRangeIndex3 = 10;
            int TestRangeCount3 = 17;
            float[] TestDest3 = new float[TestRangeCount3];
            int TestOffsetIndex3 = 0;
            float[] TestTemps3 = null;
            float[] TestDestCopy3 = new float[TestRangeCount3];
            Smooth3(TestSourceArray3, TestDestCopy3, TestRangeIndex3, TestOffsetIndex3, TestRangeCount3);

            //перевычисление эталонных данных внешним алгоритмом для теста №4
            float[] TestSourceArray4 = new float[500];
            for (int i = 0; i < TestSourceArray4.Length; i++)
            {
                TestSourceArray4[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            // Test 4 shows the clamping. On the source side, 105 + 323 = 428 fits in 500, but on
            // the dest side 230 + 323 = 553 exceeds 323 elements. Smooth3 therefore cuts count to
            // 323 - 230 = 93 and fills dest[230..322], which is exactly the span the later check
            // loop compares.
            int TestRangeIndex4 = 105;
            int TestRangeCount4 = 323;
            int TestOffsetIndex4 = 230;
            float[] TestDest4 = new float[TestRangeCount4];
            float[] TestTemps4 = null;
            float[] TestDestCopy4 = new float[TestRangeCount4];
            Smooth3(TestSourceArray4, TestDestCopy4, TestRangeIndex4, TestOffsetIndex4, TestRangeCount4);

            //перевычисление эталонных данных внешним алгоритмом для теста №5
            float[] TestSourceArray5 = new float[500];
            for (int i = 0; i < TestSourceArray5.Length; i++)
            {
                TestSourceArray5[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            // Test 5 clamps both sides. The source allows 500 - 125 = 375 and the dest allows 300
            // - 215 = 85, so count becomes 85 and dest[215..299] is filled.
            int TestRangeIndex5 = 125;
            int TestRangeCount5 = 400;
            int TestOffsetIndex5 = 215;
            float[] TestDest5 = new float[300];
            float[] TestTemps5 = null;
            float[] TestDestCopy5 = new float[300];
            Smooth3(TestSourceArray5, TestDestCopy5, TestRangeIndex5, TestOffsetIndex5, TestRangeCount5);

            //перевычисление эталонных данных внешним алгоритмом для теста №6
            float[] TestSourceArray6 = new float[500];
            for (int i = 0; i < TestSourceArray6.Length; i++)
            {
                TestSourceArray6[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            // Test 6: 215 + 400 fits the 800-element dest, but the source allows only 375, so
            // dest[215..589] is filled and dest[590..799] stays zero in the copy. In the check,
            // positions where both arrays hold 0 give 0/0 = NaN, which never compares greater, so
            // they pass. A non-zero value there would give infinity and fail.
            int TestRangeIndex6 = 125;
            int TestRangeCount6 = 400;
            int TestOffsetIndex6 = 215;
            float[] TestDest6 = new float[800];
            float[] TestTemps6 = null;
            float[] TestDestCopy6 = new float[800];
            Smooth3(TestSourceArray6, TestDestCopy6, TestRangeIndex6, TestOffsetIndex6, TestRangeCount6);
            #endregion

            //тест №1
            try
            {
                // Arguments run source, source start, dest, dest start, count, temp. The reference
                // Smooth3 takes both arrays first and then both indices, so the orders differ.
                SimpleFilters.Smooth3_IPP(TestSourceArray, TestRangeIndex, TestDest, TestOffsetIndex, TestRangeCount, TestTemps);
                // The comparison runs from the dest offset to the end of dest, not just over count
                // elements.
                for (int i = TestOffsetIndex; i < TestDest.Length; i++)
                {
                    // The relative error is multiplied by 100, so MinError is a percentage:
                    // 0.00001 percent allows a relative difference of at most 1e-7. For example,
                    // with a reference of 5.0 the result may differ by about 5e-7.
                    if (Math.Abs((TestDest[i] - TestDestCopy[i]) / TestDestCopy[i]) * 100 > MinError)
                    {
                        // A mismatch is thrown so that it reaches the same catch as a crash in the
                        // call. The first bad element ends the case.
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                // The recorded line names the overload signature and test number, followed by the
                // exception message in parentheses.
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #1 (" + ex.Message + ")");
            }

            //тест №2
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray2, TestRangeIndex2, TestDest2, TestOffsetIndex2, TestRangeCount2, TestTemps2);
                for (int i = TestOffsetIndex2; i < TestDest2.Length; i++)
                {
                    if (Math.Abs((TestDest2[i] - TestDestCopy2[i]) / TestDestCopy2[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #2 (" + ex.Message + ")");
            }

            //тест №3
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray3, TestRangeIndex3, TestDest3, TestOffsetIndex3, TestRangeCount3, TestTemps3);
                for (int i = TestOffsetIndex3; i < TestDest3.Length; i++)
                {
                    if (Math.Abs((TestDest3[i] - TestDestCopy3[i]) / TestDestCopy3[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #3 (" + ex.Message + ")");
            }

            //тест №4
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray4, TestRangeIndex4, TestDest4, TestOffsetIndex4, TestRangeCount4, TestTemps4);
                for (int i = TestOffsetIndex4; i < TestDest4.Length; i++)
                {
                    if (Math.Abs((TestDest4[i] - TestDestCopy4[i]) / TestDestCopy4[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #4 (" + ex.Message + ")");
            }

            //тест №5
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray5, TestRangeIndex5, TestDest5, TestOffsetIndex5, TestRangeCount5, TestTemps5);
                for (int i = TestOffsetIndex5; i < TestDest5.Length; i++)
                {
                    if (Math.Abs((TestDest5[i] - TestDestCopy5[i]) / TestDestCopy5[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #5 (" + ex.Message + ")");
            }

            //тест №6
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray6, TestRangeIndex6, TestDest6, TestOffsetIndex6, TestRangeCount6, TestTemps6);
                for (int i = TestOffsetIndex6; i < TestDest6.Length; i++)
                {
                    if (Math.Abs((TestDest6[i] - TestDestCopy6[i]) / TestDestCopy6[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, int index1, float[] dest, int index2, int count, float[] temp) in test #6 (" + ex.Message + ")");
            }

            //ввод данных для теста дуль перегрузки 2
            TestSourceArray = new float[] { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                            0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                            0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            // The second group tests the whole-array overload. It uses fresh dest and reference
            // arrays so that nothing from the first group carries over.
            TestDest = new float[TestRangeCount];
            TestTemps = null;
            TestDestCopy = new float[TestRangeCount];
            // Both indices are 0 and count is the full length, matching a call that smooths the
            // whole array.
            Smooth3(TestSourceArray, TestDestCopy, 0, 0, TestSourceArray.Length);

            TestSourceArray2 = new float[300];
            // Re-seeding with 0 regenerates the first group's 300 values for array 2. The next 500
            // draws for array 4 also equal the first group's array 4, since both sequences begin
            // with the same 300 draws for array 2.
            TestRandNumGen2 = new Random(0);
            for (int i = 0; i < TestSourceArray2.Length; i++)
            {
                TestSourceArray2[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            TestDest2 = new float[TestSourceArray2.Length];
            TestTemps2 = null;
            TestDestCopy2 = new float[TestSourceArray2.Length];
            Smooth3(TestSourceArray2, TestDestCopy2, 0, 0, TestSourceArray2.Length);

            TestSourceArray3 = new float[] { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                             0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                             0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            TestDest3 = new float[TestSourceArray3.Length];
            TestTemps3 = null;
            TestDestCopy3 = new float[TestSourceArray3.Length];
            Smooth3(TestSourceArray3, TestDestCopy3, 0, 0, TestSourceArray3.Length);

            TestSourceArray4 = new float[500];
            for (int i = 0; i < TestSourceArray4.Length; i++)
            {
                TestSourceArray4[i] = (float)(5 + TestRandNumGen2.NextDouble() * 3);
            }
            TestDest4 = new float[TestSourceArray4.Length];
            TestTemps4 = null;
            TestDestCopy4 = new float[TestSourceArray4.Length];
            Smooth3(TestSourceArray4, TestDestCopy4, 0, 0, TestSourceArray4.Length);

            //тест №1 перегрузки 2
            try
            {
                // Dest lengths equal the source lengths here, so every element from 0 to the end
                // is compared.
                SimpleFilters.Smooth3_IPP(TestSourceArray, TestDest, TestTemps);
                for (int i = 0; i < TestDest.Length; i++)
                {
                    if (Math.Abs((TestDest[i] - TestDestCopy[i]) / TestDestCopy[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, float[] dest, float[] temp) in test #1 (" + ex.Message + ")");
            }

            //тест №2 перегрузки 2
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray2, TestDest2, TestTemps2);
                for (int i = 0; i < TestDest2.Length; i++)
                {
                    if (Math.Abs((TestDest2[i] - TestDestCopy2[i]) / TestDestCopy2[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, float[] dest, float[] temp) in test #2 (" + ex.Message + ")");
            }

            //тест №3 перегрузки 2
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray3, TestDest3, TestTemps3);
                for (int i = 0; i < TestDest3.Length; i++)
                {
                    if (Math.Abs((TestDest3[i] - TestDestCopy3[i]) / TestDestCopy3[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, float[] dest, float[] temp) in test #3 (" + ex.Message + ")");
            }

            //тест №4 перегрузки 2
            try
            {
                SimpleFilters.Smooth3_IPP(TestSourceArray4, TestDest4, TestTemps4);
                for (int i = 0; i < TestDest4.Length; i++)
                {
                    if (Math.Abs((TestDest4[i] - TestDestCopy4[i]) / TestDestCopy4[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(float[] source, float[] dest, float[] temp) in test #4 (" + ex.Message + ")");
            }

            //ввод данных для теста дуль перегрузки 3
            TestSourceArray = new float[] { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                            0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                            0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            // The third group's overload rewrites its argument, so arrays 1 and 3 are rebuilt from
            // the literals. Every reference is computed before any in-place call.
            TestDestCopy = new float[TestRangeCount];
            Smooth3(TestSourceArray, TestDestCopy, 0, 0, TestSourceArray.Length);

            // Arrays 2 and 4 are reused as they stand after the second group. Their references are
            // recomputed from those current contents, so the comparison stays consistent either
            // way.
            TestDestCopy2 = new float[TestSourceArray2.Length];
            Smooth3(TestSourceArray2, TestDestCopy2, 0, 0, TestSourceArray2.Length);

            TestSourceArray3 = new float[] { 0.15761308f, 0.9705928f, 0.95716697f, 0.48537564f, 0.80028045f, 0.14188634f, 0.42176127f, 0.91573554f, 0.7922073f,
                                             0.95949244f, 0.6557407f, 0.03571168f, 0.8491293f, 0.9339932f, 0.67873514f, 0.75774014f, 0.7431325f, 0.39222702f, 0.6554779f,
                                             0.17118669f, 0.7060461f, 0.031832848f, 0.27692297f, 0.04617139f, 0.09713178f, 0.82345784f, 0.6948286f, 0.31709948f, 0.9502221f, 0.03444608f };
            TestDestCopy3 = new float[TestSourceArray3.Length];
            Smooth3(TestSourceArray3, TestDestCopy3, 0, 0, TestSourceArray3.Length);

            TestDestCopy4 = new float[TestSourceArray4.Length];
            Smooth3(TestSourceArray4, TestDestCopy4, 0, 0, TestSourceArray4.Length);

            //тест №1 перегрузки 3
            try
            {
                // The array is passed by ref, so the check reads TestSourceArray after the call.
                // This works whether the overload filled the same array or assigned a new one.
                SimpleFilters.Smooth3_IPP(ref TestSourceArray, TestTemps);
                for (int i = 0; i < TestSourceArray.Length; i++)
                {
                    if (Math.Abs((TestSourceArray[i] - TestDestCopy[i]) / TestDestCopy[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(ref float[] SourceDest, float[] temp) in test #1 (" + ex.Message + ")");
            }

            //тест №2 перегрузки 3
            try
            {
                SimpleFilters.Smooth3_IPP(ref TestSourceArray2, TestTemps2);
                for (int i = 0; i < TestSourceArray2.Length; i++)
                {
                    if (Math.Abs((TestSourceArray2[i] - TestDestCopy2[i]) / TestDestCopy2[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(ref float[] SourceDest, float[] temp) in test #2 (" + ex.Message + ")");
            }

            //тест №3 перегрузки 3
            try
            {
                SimpleFilters.Smooth3_IPP(ref TestSourceArray3, TestTemps3);
                for (int i = 0; i < TestSourceArray3.Length; i++)
                {
                    if (Math.Abs((TestSourceArray3[i] - TestDestCopy3[i]) / TestDestCopy3[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(ref float[] SourceDest, float[] temp) in test #3 (" + ex.Message + ")");
            }

            //тест №4 перегрузки 3
            try
            {
                SimpleFilters.Smooth3_IPP(ref TestSourceArray4, TestTemps4);
                for (int i = 0; i < TestSourceArray4.Length; i++)
                {
                    if (Math.Abs((TestSourceArray4[i] - TestDestCopy4[i]) / TestDestCopy4[i]) * 100 > MinError)
                    {
                        throw new Exception("Error in calculations!");
                    }
                }
            }
            catch (Exception ex)
            {
                autoTestResult.Add("Smooth3_IPP(ref float[] SourceDest, float[] temp) in test #4 (" + ex.Message + ")");
            }

            // The value 3 is a constant and is returned whether or not any case failed.
            return 3;
        }

        /// <summary>
        /// Serves bounded block reads from a wrapped float array at a long position. Each read
        /// clamps count to the elements left and returns how many it delivered.
        /// </summary>
        private class TestReader
        {
            /// <summary>
            /// Holds the array passed to the constructor as given; the reads copy out of it.
            /// </summary>
            public float[] sourceData;
            /// <summary>
            /// Copies a block and writes it into buffer in reverse. For example, with source {1, 2,
            /// 3, 4, 5}, sourceIndex 1 and count 3, the block is {2, 3, 4} and buffer receives 4,
            /// 3, 2.
            /// </summary>
            public int ReadAndReverse(long sourceIndex, float[] buffer, int bufferIndex, int count)
            {
                // Clamp: with a 10-element source, sourceIndex 7 and count 5, Temp is 3, so only 3
                // elements are read. With sourceIndex equal to the length, count becomes 0.
                long Temp = sourceData.Length - sourceIndex;
                if (count > Temp)
                {
                    count = (int)Temp;
                }
                // The block is copied out first, so reversing it cannot overwrite values not yet
                // read, even if buffer is the source array itself.
                float[] revbuffer = new float[count];
                Array.Copy(sourceData, sourceIndex, revbuffer, 0, count);
                for (int i = 0; i < count; i++)
                {
                    buffer[bufferIndex + i] = revbuffer[count - 1 - i];
                }
                return count;
            }
            /// <summary>
            /// Same clamping as ReadAndReverse, but copies the block in its original order.
            /// </summary>
            public int Read(long sourceIndex, float[] buffer, int bufferIndex, int count)
            {
                long Temp = sourceData.Length - sourceIndex;
                if (count > Temp)
                {
                    count = (int)Temp;
                }
                Array.Copy(sourceData, sourceIndex, buffer, bufferIndex, count);
                return count;
            }

            public TestReader(float[] sourceData)
            {
                this.sourceData = sourceData;
            }
        }

        /// <summary>
        /// Reference three-point mean. Each output is the average of a source sample and its two
        /// neighbours, and an end sample stands in for its missing neighbour. For example, source
        /// {3, 6, 9, 12} gives dest {4, 6, 9, 11}.
        /// </summary>
        private static void Smooth3(float[] source, float[] dest, int index1, int index2, int count)
        {
            // Each side is clamped separately to what fits from its start index, and the smaller
            // count wins.
            int sourceCount = count;
            int destCount = count;
            if (index1 + sourceCount > source.Length)
            {
                sourceCount = source.Length - index1;
            }
            if (index2 + destCount > dest.Length)
            {
                destCount = dest.Length - index2;
            }
            count = Math.Min(sourceCount, destCount);
            // Output position j = i + 1 - index1 runs from 2 to count - 2 and averages source
            // positions j - 1 to j + 1. For the example, i = 1 gives dest[2] = (6 + 9 + 12) / 3 =
            // 9.
            for (int i = index1 + 1; i <= index1 + count - 3; i++)
            {
                dest[index2 + i + 1 - index1] = (source[i] + source[i + 1] + source[i + 2]) / 3;
            }
            // Position 0 counts the first sample twice in place of a left neighbour: (3 + 3 + 6) /
            // 3 = 4. These edge lines read up to source[index1 + 2], so count must be at least 3.
            dest[index2] = (source[index1] + source[index1] + source[index1 + 1]) / 3;
            // Position 1 uses the same centred formula as the loop, which starts at position 2.
            dest[index2 + 1] = (source[index1] + source[index1 + 1] + source[index1 + 2]) / 3;
            // The last position counts the last sample twice: (12 + 12 + 9) / 3 = 11.
            dest[index2 + count - 1] = (source[index1 + count - 1] + source[index1 + count - 1] + source[index1 + count - 2]) / 3;
        }

        #endregion
    }
}
