/*
 * Calls MelraVex.MathLib routines directly, each test pinning one edge case with its own inputs.
 * The cases are pivots off the diagonal, an unbounded count, array offsets, a one-sample range,
 * large operands, a sliding extremum window and reuse of an online search after Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.MathLib;
using MelraVex.MathLib.MatrixAlgebra;
using Xunit;

// MelraVex.MathLib and MelraVex.MathLib.MatrixAlgebra, outside their own self-test suites.
public class MathLibTests
{
    [Fact]
    public void RankFindsPivotInItsOwnRowOrColumn()
    {
        Assert.Equal(2, Matrix.Rank(new double[,] { { 0, 1 }, { 1, 0 } }));
        Assert.Equal(2, Matrix.Rank(new float[,] { { 0, 1 }, { 1, 0 } }));
    }

    [Fact]
    public void DotProductTakesAllRemainingForMaxCount()
    {
        var x = Enumerable.Range(1, 10).Select(i => (float)i).ToArray();
        // Values 2 to 10 squared sum to 384, so int.MaxValue must clip to the nine remaining
        // elements.
        Assert.Equal(x.Skip(1).Sum(v => v * v), Basic.DotProduct_IPP(x, 1, x, 1, int.MaxValue));
    }

    [Fact]
    public void ExpWithOffsetWritesFromDestStart()
    {
        var degrees = new float[10];
        degrees[8] = 1; degrees[9] = 2;
        var dest = new float[5];
        // e and e² from source index 8 must land at dest[0] and dest[1].
        Basic.ExpOnArray_IPP(degrees, 8, dest, 2);
        Assert.Equal((float)Math.E, dest[0], 5);
        Assert.Equal((float)Math.Exp(2), dest[1], 5);
    }

    [Fact]
    public void StdDevOfOneSampleRangeIsZero()
    {
        Assert.Equal(0.0, Basic.StdDev_IPP(new double[] { 1, 2, 3 }, 1, 1));
    }

    [Fact]
    public void NokOfLargeValues()
    {
        // The product 2.4e9 exceeds int range, yet the result must be 120000.
        Assert.Equal(120000, Basic.NOK(40000, 60000));
    }

    [Fact]
    public void WindowDropsExtremeThatLeavesIt()
    {
        var source = new float[] { 5, 1, 2, 3, 4 };
        int tmin, tmax;
        // The first window is indices 0 to 2, so the maximum 5 is at 0. After one step the window
        // is 1 to 3, with the minimum at 1 and the maximum at 3.
        var window = new Basic.CalcMinMax_Accum(source, 3, 1, out tmin, out tmax);
        Assert.Equal(0, tmax);
        window.StepRightOnOneTick(out tmin, out tmax);
        Assert.Equal(1, tmin);
        Assert.Equal(3, tmax);
    }

    [Fact]
    public void DispersionOfLargeValuesWithSmallSpread()
    {
        // Deviations of -1, 0 and 1 give 2/3 despite large offsets.
        Assert.Equal(2.0 / 3, new double[] { 1e9 + 1, 1e9 + 2, 1e9 + 3 }.Dispersion(), 6);
        Assert.Equal(2.0 / 3, new long[] { 4000000000L, 4000000001L, 4000000002L }.Dispersion(), 6);
    }

    [Fact]
    public void OnlineSearchAfterResetKeepsNoOldMinimum()
    {
        var search = new Basic.FindAllMaxMinWithThr_Online(1, ExtremumSearchType.NonStrict, false);
        List<Basic.ExtremumPoint> min, max;
        search.DoSearch(new float[] { 0, -10, 0 }, out min, out max);
        search.Reset();
        var second = new float[] { 1, 3, 2, 5, 4, 6 };
        search.DoSearch(second, out min, out max);
        // Every minimum must come from the second input, so -10 from before Reset must not appear.
        Assert.All(min, p => Assert.Contains(p.Value, second));
    }
}
