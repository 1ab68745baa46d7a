/*
 * Exercises the in-place add-constant and subtract-constant overloads of Basic and its NOD and NOK
 * integer routines, appending a line to the caller's list for every check that fails. Each vector
 * test fills random float and double vectors, then runs a series of independent regions. Each
 * region resets a pass flag, calls one Basic overload inside a try block, compares the output with
 * values computed here to an absolute tolerance of 1E-5, and logs the overload signature and test
 * number when the comparison fails or the call throws. The vector regions work on clones or fresh
 * destination arrays, so the random source stays a fixed reference across regions. Every method
 * returns a fixed count of overloads covered, not a count of passes, so callers must read the list
 * to learn what failed.
 */
using System;
using System.Collections.Generic;

namespace MelraVex.MathLib
{
  public static partial class AutoTest
  {
    #region AddConst

    /// <summary>
    /// тест функции AddConst_IPP, возвращает количество протестированных перегрузок
    /// </summary>
    /// <param name="len">длина массива для тестирования</param>
    /// <param name="autoTestResult">ссылка на список с результатами тестирования</param>
    public static int testAddConst_IPP(ref List<string> autoTestResult, int len)
    {
      // The flag is reset to true at the start of every region, so a failure in one region never
      // carries into the next; only a region that ends with it false writes a line.
      bool isPass = true;
      // NextDouble gives a value in [0, 1), so both constants and all vector elements are small,
      // the sums stay below 2, and the absolute 1E-5 tolerance is meaningful against them.
      float val = (float)(new Random()).NextDouble();
      float[] srcf = new float[len];
      float[] nsrcf = new float[len];
      double dval = (new Random()).NextDouble();
      double[] srcd = new double[len];
      double[] nsrcd = new double[len];
      // The element values come from a third generator; the same srcf and srcd serve as the
      // unchanged reference for every region below.
      Random r = new Random();
      for (int i = 0; i < len; i++)
      {
        // The float element is a separate draw, not a rounding of srcd[i], so the float and double
        // vectors hold unrelated values.
        srcf[i] = (float)r.NextDouble();
        srcd[i] = r.NextDouble();
      }
      // These two header lines are added whether or not any check fails, so the list records that
      // the test ran even when it holds no failures.
      autoTestResult.Add(@"AddConst_IPP test called");
      // 8 перегрузок
      autoTestResult.Add(@"AddConst_IPP 8 overloads");
      // "Добавляет к каждому элементу в векторе типа double константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 1
      isPass = true;
      try
      {
        // The clone is modified in place while srcd keeps the original values, which the loop
        // needs as the expected input; without the clone, later regions would start from already
        // shifted data.
        double[] tsrc = srcd.Clone() as double[];
        Basic.AddConst_IPP(dval, tsrc);
        // Each element must equal its original plus dval within 1E-5; the loop stops at the first
        // mismatch because one is enough to fail the region.
        for (int i = 0; i < len; i++ )
        if (Math.Abs(tsrc[i] - (srcd[i] + dval)) > 1E-5)
        {
          isPass = false;
          break;
        }
      }
      catch
      {
        // Any exception from the call or from the checks, including an index error, marks the
        // region as failed instead of ending the whole test run.
        isPass = false;
      }
      // Only a failure writes a line; it names the overload, the test number within that overload
      // and the vector length, so a report can be traced back to its region.
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 2
      isPass = true;
      try
      {
        // An empty vector with a zero constant passes only if the call returns without throwing;
        // nothing is checked afterwards because there are no elements.
        Basic.AddConst_IPP(0d, new double[0]);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst); test #2 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к каждому элементу в векторе типа float константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 3
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        // The float overload is chosen because val is float; the expected sum srcf[i] + val is
        // also computed in float, so both sides round the same way before the 1E-5 comparison.
        Basic.AddConst_IPP(val, tsrc);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcf[i] + val)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 4
      isPass = true;
      try
      {
        Basic.AddConst_IPP(0f, new float[0]);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst); test #2 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к первым count элементов в векторе типа double константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 5
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even one: for
        // len = 100 count is 80, for len = 5 it is 4, and for len = 0 it is 0, so the call and the
        // loop do nothing.
        int count = Convert.ToInt32(0.8 * len);
        Basic.AddConst_IPP(dval, tsrc, count);
        // Elements before count must carry the constant, and every element from count on must
        // still equal the original, so this also catches a call that writes past count.
        for (int i = 0; i < len; i++)
          if (i < count)
          {
            if (Math.Abs(tsrc[i] - (srcd[i] + dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - (srcd[i])) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 6
      isPass = true;
      try
      {
        // The requested count of 10 exceeds the empty array's length; the region passes only if
        // the call returns without throwing.
        Basic.AddConst_IPP(dval, new double[0],10);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // нулевая константа
      #region 7
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // With a zero constant over the full length every element must come back unchanged; the
        // literal 0 is an int that converts to double here, and to float in the matching float
        // region.
        Basic.AddConst_IPP(0, tsrc, srcd.Length);
        for (int i = 0; i < srcd.Length; i++)
        {
          if (Math.Abs(tsrc[i] - (srcd[i])) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к первым count элементов в векторе типа float константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 8
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        // Same split as the double case: len = 100 gives 80 changed and 20 untouched elements, all
        // compared within 1E-5.
        int count = Convert.ToInt32(0.8 * len);
        Basic.AddConst_IPP(val, tsrc, count);
        for (int i = 0; i < len; i++)
          if (i < count)
          {
            if (Math.Abs(tsrc[i] - (srcf[i] + val)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - (srcf[i])) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 9
      isPass = true;
      try
      {
        // The float count overload gets the same empty-array check, with count 10 and val as the
        // constant.
        Basic.AddConst_IPP(val, new float[0], 10);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // нулевая константа
      #region 10
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        Basic.AddConst_IPP(0, tsrc, srcf.Length);
        for (int i = 0; i < srcf.Length; i++)
        {
          if (Math.Abs(tsrc[i] - (srcf[i])) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к count элементов в векторе типа double, начиная с позиции index константу. Результат записывается в один и тот же преобразованный вектор."
      #region 11
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // For len = 100, index is 20 and count is 75, so elements 20 through 94 must carry dval
        // while 0 through 19 and 95 through 99 must keep their original values.
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        Basic.AddConst_IPP(dval, tsrc, index, count);
        for (int i = 0; i < len; i++)
        {
          // The half-open range [index, index + count) decides which expectation applies; any
          // change outside it fails the region.
          if ((i >= index) && (i < (index + count)))
          {
            if (Math.Abs(tsrc[i] - (srcd[i] + dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - srcd[i]) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // проверка на выход за пределы массива
      #region 12
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // Index equal to the length with count zero addresses an empty range right at the end of
        // the array; the region passes only if the call accepts it without throwing.
        Basic.AddConst_IPP(dval, tsrc, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 13
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // Index 0 and count equal to the length cover the whole vector, so every element must
        // carry the constant, matching the result of the two-argument overload.
        Basic.AddConst_IPP(dval, tsrc, 0, tsrc.Length);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcd[i] + dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к count элементов в векторе типа float, начиная с позиции index константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 14
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        // Same range as the double case; for len = 10, 0.2 * 10 gives index 2 and 0.75 * 10 = 7.5
        // rounds to the even 8, so the range 2 through 9 reaches the last element.
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        Basic.AddConst_IPP(val, tsrc, index, count);
        for (int i = 0; i < len; i++)
        {
          if ((i >= index) && (i < (index + count)))
          {
            if (Math.Abs(tsrc[i] - (srcf[i] + val)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - srcf[i]) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 15
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        Basic.AddConst_IPP(val, tsrc, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 16
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        // The full float range must give srcf[i] + val for every element.
        Basic.AddConst_IPP(val, tsrc, 0, tsrc.Length);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcf[i] + val)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к count элементов в векторе типа double, начиная с позиции index1, константу, результат записывается в вектор типа double, начиная с позиции index2.";
      #region 17
      isPass = true;
      try
      {
        // The destination starts as all zeros and is separate from srcd, so the source is read
        // here but not checked for changes.
        double[] dest = new double[len];
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Reads count elements of srcd starting at index1 and writes each one, plus dval, into
        // dest from position 0.
        Basic.AddConst_IPP(dval, srcd, index1, dest, 0, count);
        for (int i = 0; i < len; i++)
        {
          if (i < count)
          {
            // For len = 100 this expects dest[0] = srcd[20] + dval through dest[74] = srcd[94] +
            // dval; dest from 75 on is left out of the check.
            if (Math.Abs(dest[i] - (srcd[i + index1] + dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      #region 18
      isPass = true;
      try
      {
        double[] dest = new double[len];
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Source and destination offsets are equal, so each dest[i] in the range must match
        // srcd[i] plus the constant at the same position.
        Basic.AddConst_IPP(dval, srcd, index, dest, index, count);
        // Only the written range is checked; whatever dest holds outside it is not compared.
        for (int i = index; i < index + count; i++)
        {
          if (Math.Abs(dest[i] - (srcd[i] + dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 19
      isPass = true;
      try
      {
        double[] dest = new double[len];
        // Both offsets at the array end with count zero form an empty copy; the region passes only
        // if no exception is raised.
        Basic.AddConst_IPP(dval, srcd, len, dest, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 20
      isPass = true;
      try
      {
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // For len = 100, index1 is 20 and count is 75, and integer division makes count / 2 equal
        // 37, so dest has 57 slots, only 37 of them after index1, while count asks for 75.
        double[] dest = new double[index1 + count / 2];
        // The region passes only if this call returns without throwing even though count exceeds
        // the room left in dest after index1.
        Basic.AddConst_IPP(dval, srcd, 0, dest, index1, count);
        // Checks every slot from index1 to the end of dest: dest[i] must equal srcd[i - index1]
        // plus the constant, so for len = 100, dest[20] through dest[56] come from srcd[0] through
        // srcd[36].
        for (int i = index1; i < dest.Length; i++)
        {
          if (Math.Abs(dest[i] - (srcd[i - index1] + dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #4 (len = " + len.ToString() + ")");
      #endregion
      // "Добавляет к count элементов в векторе типа float, начиная с позиции index1, константу, результат записывается в вектор типа float, начиная с позиции index2.";
      #region 21
      isPass = true;
      try
      {
        float[] dest = new float[len];
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Float version of the offset copy: for len = 100 it reads srcf[20] through srcf[94] and
        // writes dest[0] through dest[74].
        Basic.AddConst_IPP(val, srcf, index1, dest, 0, count);
        // Here the loop runs only over the count written slots, each compared with srcf[i +
        // index1] + val.
        for (int i = 0; i < count; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i + index1] + val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      #region 22
      isPass = true;
      try
      {
        float[] dest = new float[len];
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        Basic.AddConst_IPP(val, srcf, index, dest, index, count);
        for (int i = index; i < index + count; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i] + val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 23
      isPass = true;
      try
      {
        float[] dest = new float[len];
        // An empty float copy at the end of both arrays must not throw.
        Basic.AddConst_IPP(val, srcf, len, dest, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 24
      isPass = true;
      try
      {
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Same sizing as the double case: 20 + 75 / 2 = 57 slots for len = 100.
        float[] dest = new float[index1 + count / 2];
        Basic.AddConst_IPP(val, srcf, 0, dest, index1, count);
        for (int i = index1; i < dest.Length; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i - index1] + val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"AddConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #4 (len = " + len.ToString() + ")");
      #endregion

      // The value is the number of overloads this method covers and stays 8 however many regions
      // failed; the failures are recorded in the list.
      return 8;
    }

    #endregion

    #region SubConst

    /// <summary>
    /// тест функции SubConst, возвращает количество протестированных перегрузок
    /// </summary>
    /// <param name="len">длина массива для тестирования</param>
    /// <param name="autoTestResult">ссылка на список с результатами тестирования</param>
    public static int testSubConst_IPP(ref List<string> autoTestResult, int len)
    {
      // Setup mirrors the add test: one random float and one random double constant, and random
      // vectors that remain the untouched reference for every region.
      bool isPass = true;
      float val = (float)(new Random()).NextDouble();
      float[] srcf = new float[len];
      float[] nsrcf = new float[len];
      double dval = (new Random()).NextDouble();
      double[] srcd = new double[len];
      double[] nsrcd = new double[len];
      Random r = new Random();
      for (int i = 0; i < len; i++)
      {
        srcf[i] = (float)r.NextDouble();
        srcd[i] = r.NextDouble();
      }
      // Two header lines are added first, as in the add test, so the list shows the run even
      // without failures.
      autoTestResult.Add(@"SubConst_IPP test called");
      // 8 перегрузок
      autoTestResult.Add(@"SubConst_IPP 8 overloads");
      // "Вычитает из каждого элемента в векторе типа double константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 1
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // The expected value is the original minus dval; the clone, the check and the tolerance
        // are otherwise the same as in the add regions.
        Basic.SubConst_IPP(dval, tsrc);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcd[i] - dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 2
      isPass = true;
      try
      {
        // Like its add counterpart, this only requires that an empty vector with a zero constant
        // does not throw.
        Basic.SubConst_IPP(0d, new double[0]);
      }
      catch
      {
        isPass = false;
      }
      // This failure line, and the one for the float empty-vector region, carries no length
      // suffix, unlike the other regions in both vector tests.
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst); test #2");
      #endregion
      // "Вычитает из каждого элемента в векторе типа float константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 3
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        // Float subtraction; the expected srcf[i] - val is computed in float before the
        // comparison.
        Basic.SubConst_IPP(val, tsrc);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcf[i] - val)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 4
      isPass = true;
      try
      {
        Basic.SubConst_IPP(0f, new float[0]);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst); test #2");
      #endregion
      // "Вычитает из первых count элементов в векторе типа double константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 5
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // For len = 100 count is 80, so elements 0 through 79 must be reduced by dval and 80
        // through 99 must stay as they were.
        int count = Convert.ToInt32(0.8 * len);
        Basic.SubConst_IPP(dval, tsrc, count);
        for (int i = 0; i < len; i++)
          if (i < count)
          {
            if (Math.Abs(tsrc[i] - (srcd[i] - dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - (srcd[i])) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 6
      isPass = true;
      try
      {
        // Count 10 on an empty array must not throw for the region to pass.
        Basic.SubConst_IPP(dval, new double[0], 10);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // нулевая константа
      #region 7
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // Subtracting a zero constant over the full length must leave every element unchanged.
        Basic.SubConst_IPP(0, tsrc, srcd.Length);
        for (int i = 0; i < srcd.Length; i++)
        {
          if (Math.Abs(tsrc[i] - (srcd[i])) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Вычитает из первых count элементов в векторе типа float константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 8
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        int count = Convert.ToInt32(0.8 * len);
        // For len = 100 the first 80 float elements must drop by val and the last 20 must not
        // change.
        Basic.SubConst_IPP(val, tsrc, count);
        for (int i = 0; i < len; i++)
          if (i < count)
          {
            if (Math.Abs(tsrc[i] - (srcf[i] - val)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - (srcf[i])) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // о граничном случае, когда длина переменной srcDst равна 0, ничего сказано не было
      #region 9
      isPass = true;
      try
      {
        Basic.SubConst_IPP(val, new float[0], 10);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // нулевая константа
      #region 10
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        Basic.SubConst_IPP(0, tsrc, srcf.Length);
        for (int i = 0; i < srcf.Length; i++)
        {
          if (Math.Abs(tsrc[i] - (srcf[i])) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Вычитает из count элементов в векторе типа double, начиная с позиции index константу. Результат записывается в один и тот же преобразованный вектор."
      #region 11
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        int index = Convert.ToInt32(0.2 * len);
        // With len = 100 the range [20, 95) must be reduced by dval, and elements outside it must
        // still match srcd.
        int count = Convert.ToInt32(0.75 * len);
        Basic.SubConst_IPP(dval, tsrc, index, count);
        for (int i = 0; i < len; i++)
        {
          if ((i >= index) && (i < (index + count)))
          {
            if (Math.Abs(tsrc[i] - (srcd[i] - dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - srcd[i]) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // проверка на выход за пределы массива
      #region 12
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // Index at the array end with count zero is an empty range and must be accepted without an
        // exception.
        Basic.SubConst_IPP(dval, tsrc, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 13
      isPass = true;
      try
      {
        double[] tsrc = srcd.Clone() as double[];
        // The full range must give the same result as the two-argument overload, with every
        // element reduced by dval.
        Basic.SubConst_IPP(dval, tsrc, 0, tsrc.Length);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcd[i] - dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Вычитает из count элементов в векторе типа float, начиная с позиции index константу. Результат записывается в один и тот же преобразованный вектор.";
      #region 14
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Float version of the indexed range, [20, 95) for len = 100; everything outside must
        // match srcf.
        Basic.SubConst_IPP(val, tsrc, index, count);
        for (int i = 0; i < len; i++)
        {
          if ((i >= index) && (i < (index + count)))
          {
            if (Math.Abs(tsrc[i] - (srcf[i] - val)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
          else
          {
            if (Math.Abs(tsrc[i] - srcf[i]) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int index, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 15
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        Basic.SubConst_IPP(val, tsrc, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int index, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 16
      isPass = true;
      try
      {
        float[] tsrc = srcf.Clone() as float[];
        Basic.SubConst_IPP(val, tsrc, 0, tsrc.Length);
        for (int i = 0; i < len; i++)
          if (Math.Abs(tsrc[i] - (srcf[i] - val)) > 1E-5)
          {
            isPass = false;
            break;
          }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] srcDst, int index, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // "Вычитает из count элементов в векторе типа double, начиная с позиции index1, константу, результат записывается в вектор типа double, начиная с позиции index2.";
      #region 17
      isPass = true;
      try
      {
        double[] dest = new double[len];
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Source offset index1 and destination offset 0: dest[i] must equal srcd[i + index1] -
        // dval for every i below count.
        Basic.SubConst_IPP(dval, srcd, index1, dest, 0, count);
        for (int i = 0; i < len; i++)
        {
          if (i < count)
          {
            if (Math.Abs(dest[i] - (srcd[i + index1] - dval)) > 1E-5)
            {
              isPass = false;
              break;
            }
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      #region 18
      isPass = true;
      try
      {
        double[] dest = new double[len];
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Equal offsets on both sides, so dest[i] is compared with srcd[i] - dval only inside
        // [index, index + count).
        Basic.SubConst_IPP(dval, srcd, index, dest, index, count);
        for (int i = index; i < index + count; i++)
        {
          if (Math.Abs(dest[i] - (srcd[i] - dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 19
      isPass = true;
      try
      {
        double[] dest = new double[len];
        // An empty copy at the end of both arrays must not throw.
        Basic.SubConst_IPP(dval, srcd, len, dest, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 20
      isPass = true;
      try
      {
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // dest again holds index1 + count / 2 slots, 57 for len = 100, fewer than index1 + count,
        // so the call must not throw while writing into it.
        double[] dest = new double[index1 + count / 2];
        Basic.SubConst_IPP(dval, srcd, 0, dest, index1, count);
        // For len = 100, dest[20] through dest[56] must equal srcd[0] through srcd[36] minus dval.
        for (int i = index1; i < dest.Length; i++)
        {
          if (Math.Abs(dest[i] - (srcd[i - index1] - dval)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(double val, double[] source, int index1, double[] dest, int index2, int count); test #4 (len = " + len.ToString() + ")");
      #endregion
      // "Вычитает из count элементов в векторе типа float, начиная с позиции index1, константу, результат записывается в вектор типа float, начиная с позиции index2.";
      #region 21
      isPass = true;
      try
      {
        float[] dest = new float[len];
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        Basic.SubConst_IPP(val, srcf, index1, dest, 0, count);
        // Only the count written slots of dest are checked, each against srcf[i + index1] - val.
        for (int i = 0; i < count; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i + index1] - val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #1 (len = " + len.ToString() + ")");
      #endregion
      #region 22
      isPass = true;
      try
      {
        float[] dest = new float[len];
        int index = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Float copy with equal offsets; only dest inside [index, index + count) is compared.
        Basic.SubConst_IPP(val, srcf, index, dest, index, count);
        for (int i = index; i < index + count; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i] - val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #2 (len = " + len.ToString() + ")");
      #endregion
      // проверка выхода за пределы
      #region 23
      isPass = true;
      try
      {
        float[] dest = new float[len];
        // An empty float copy at both array ends must not throw.
        Basic.SubConst_IPP(val, srcf, len, dest, len, 0);
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #3 (len = " + len.ToString() + ")");
      #endregion
      // полный сдвиг
      #region 24
      isPass = true;
      try
      {
        int index1 = Convert.ToInt32(0.2 * len);
        int count = Convert.ToInt32(0.75 * len);
        // Same undersized float destination as in the double region: 57 slots for len = 100.
        float[] dest = new float[index1 + count / 2];
        Basic.SubConst_IPP(val, srcf, 0, dest, index1, count);
        for (int i = index1; i < dest.Length; i++)
        {
          if (Math.Abs(dest[i] - (srcf[i - index1] - val)) > 1E-5)
          {
            isPass = false;
            break;
          }
        }
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"SubConst_IPP(float val, float[] source, int index1, float[] dest, int index2, int count); test #4 (len = " + len.ToString() + ")");
      #endregion

      // Returns the fixed overload count 8, regardless of failures.
      return 8;
    }

    #endregion

    #region AutoTests for Math
    /// <summary>
    /// Checks the two Basic.NOD overloads, one taking an array and one taking two integers, against
    /// hand-worked greatest common divisors, and returns the overload count 2.
    /// </summary>
    public static int testNOD(ref List<string> autoTestResult)
    {
      bool isPass = true;
      // Four fixed integer sets; each nods entry holds the greatest common divisor the array
      // overload must return for the set at the same position, for example 35 for 70, 105, 350 and
      // 280.
      int[][] src = new int[][] { new int[] { 9, 117, 120, 69, 15, 27, 81, 243, 54, 30 },
                                  new int[] { 18, 12, 24, 5, 46, 23, 15, 9, 14, 16},
                                  new int[] { 70, 105, 350, 280},
                                  new int[] { 23, 28,  4, 28, 12, 28, 21, 21, 14, 26}};
      int[] nods = new int[] { 3, 1, 35, 1};
      int[] noks = new int[] { 2906280, 15920, 4200, 25116};
      autoTestResult.Add(@"NOD test called");
      // 2 перегрузки
      autoTestResult.Add(@"NOD 2 overloads");
      #region 1
      isPass = true;
      try
      {
        int tr = Basic.NOD(src[0]);
        // The operands are integers, so a difference above 1E-5 means any difference at all; in
        // effect the check is exact equality.
        if (Math.Abs(tr - nods[0]) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #1");
      #endregion
      #region 2
      isPass = true;
      try
      {
        int tr = Basic.NOD(src[1]);
        if (Math.Abs(tr - nods[1]) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #2");
      #endregion
      #region 3
      isPass = true;
      try
      {
        int tr = Basic.NOD(src[2]);
        if (Math.Abs(tr - nods[2]) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #3");
      #endregion
      #region 4
      isPass = true;
      try
      {
        int tr = Basic.NOD(src[3]);
        if (Math.Abs(tr - nods[3]) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #4");
      #endregion
      #region 5
      isPass = true;
      try
      {
        // 53 and 107 are both prime, so their greatest common divisor is 1.
        int tr = Basic.NOD(new int[]{53, 107});
        if (Math.Abs(tr - 1) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #5");
      #endregion
      #region 6
      isPass = true;
      try
      {
        // A single-element array must yield that element itself.
        int tr = Basic.NOD(new int[] { 51 });
        if (Math.Abs(tr - 51) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int[] source); test #6");
      #endregion
      #region 7
      isPass = true;
      try
      {
        // The two-argument overload with the primes 37 and 31 must return 1.
        int tr = Basic.NOD(37, 31);
        if (Math.Abs(tr - 1) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int a, int b); test #1");
      #endregion
      #region 8
      isPass = true;
      try
      {
        // 117 = 3 × 39 and 120 = 3 × 40 share only the factor 3.
        int tr = Basic.NOD(117, 120);
        if (Math.Abs(tr - 3) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int a, int b); test #2");
      #endregion
      #region 9
      isPass = true;
      try
      {
        // 183 = 3 × 61 and 144 = 2^4 × 3^2 share only the factor 3.
        int tr = Basic.NOD(183, 144);
        if (Math.Abs(tr - 3) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int a, int b); test #3");
      #endregion
      #region 10
      isPass = true;
      try
      {
        // Equal arguments must return the value itself.
        int tr = Basic.NOD(5655, 5655);
        if (Math.Abs(tr - 5655) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int a, int b); test #4");
      #endregion

      // 2 is the number of NOD overloads covered here, not a pass count.
      return 2;
    }

    /// <summary>
    /// Checks Basic.NOK with two integer arguments against least common multiples worked by hand,
    /// logs failures in the shared list, and returns the overload count 1.
    /// </summary>
    public static int testNOK(ref List<string> autoTestResult)
    {
      bool isPass = true;
      int[][] src = new int[][] { new int[] { 9, 117, 120, 69, 15, 27, 81, 243, 54, 30 },
                                  new int[] { 18, 12, 24, 5, 46, 23, 15, 9, 14, 16},
                                  new int[] { 70, 105, 350, 280},
                                  new int[] { 23, 28,  4, 28, 12, 28, 21, 21, 14, 26}};
      int[] nods = new int[] { 3, 1, 35, 1};
      int[] noks = new int[] { 2906280, 15920, 4200, 25116};
      autoTestResult.Add(@"NOK test called");
      // 1 перегрузка
      autoTestResult.Add(@"NOK 1 overloads");
      #region 1
      isPass = true;
      try
      {
        // 12 and 17 share no factor, so the least common multiple is their product, 204.
        int tr = Basic.NOK(12, 17);
        if (Math.Abs(tr - 204) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOK(int a, int b); test #1");
      #endregion
      #region 2
      isPass = true;
      try
      {
        // 117 × 120 = 14040, divided by their common divisor 3, gives 4680.
        int tr = Basic.NOK(117, 120);
        if (Math.Abs(tr - 4680) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOK(int a, int b); test #2");
      #endregion
      #region 3
      isPass = true;
      try
      {
        // 183 × 144 = 26352, divided by their common divisor 3, gives 8784.
        int tr = Basic.NOK(183, 144);
        if (Math.Abs(tr - 8784) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOK(int a, int b); test #3");
      #endregion
      #region 4
      isPass = true;
      try
      {
        // This region calls NOD with equal arguments and logs any failure under the NOD label.
        int tr = Basic.NOD(5655, 5655);
        if (Math.Abs(tr - 5655) > 1E-5)
          isPass = false;
      }
      catch
      {
        isPass = false;
      }
      if (!isPass)
        autoTestResult.Add(@"NOD(int a, int b); test #4");
      #endregion

      // Returns 1 as the number of NOK overloads covered.
      return 1;
    }
    #endregion
  }
}
