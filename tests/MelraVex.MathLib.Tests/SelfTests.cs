using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The libraries' own self-test suites, run on stubs/ipp. Each test adds "<Name> test called" and
// "<Name> <N> overloads"; every other line is a failure.
public class SelfTests
{
    static void AssertClean(List<string> log, int sections, params string[] knownFailures)
    {
        var failures = log.Where(s => !Regex.IsMatch(s, @"^\S+ test called$") && !Regex.IsMatch(s, @"^\S+ \d+ overloads$")).ToList();
        Assert.True(failures.SequenceEqual(knownFailures), string.Join("\n", failures));
        Assert.Equal(sections, log.Count(s => Regex.IsMatch(s, @"^\S+ test called$")));
    }

    [Fact]
    public void MathLibSuiteRunsClean()
    {
        var log = new List<string>();
        MelraVex.MathLib.AutoTest.ExecuteAutoTest(ref log);
        AssertClean(log, 109);
    }

    [Fact]
    public void FiltersSuiteRunsClean()
    {
        var log = new List<string>();
        MelraVex.MathLib.Filters.AutoTest.ExecuteAutoTest(ref log);
        // Two cases fail at the suite's own bounds (1e-5 percent, a relative 1e-7), for reasons
        // outside stubs/ipp:
        // - GetTaps test #1: the tap design is C# double arithmetic with no IPP call, and it gives
        //   the exact Butterworth a1 = 0.5772405248..., while the reference 0.577240479047299,
        //   stored as float, is 1.00019e-7 (relative) away.
        // - Smooth3_IPP tests #1 and #3 (data in (0, 1)): ippsFIR64f_Direct_32f sums in double and
        //   rounds once, as IPP's 64f-taps functions do; the reference Smooth3 adds and divides in
        //   float, which Mono (like the x64 .NET JIT) does in single precision, so it is one float
        //   step off in places (test #1, output 25: 0.5384727 against 0.5384728), which exceeds
        //   1e-7 for values low in their power-of-two range. Run with float arithmetic done in
        //   double (mono -O=-float32, as the 32-bit .NET JIT's x87 code does), these pass.
        string smooth = "Smooth3_IPP({0}) in test #{1} (Error in calculations!)";
        var known = new List<string> { "GetTaps() in test #1 (Error in calculations!)" };
        foreach (var form in new[] { "float[] source, int index1, float[] dest, int index2, int count, float[] temp",
                                     "float[] source, float[] dest, float[] temp", "ref float[] SourceDest, float[] temp" })
            foreach (int test in new[] { 1, 3 })
                known.Add(string.Format(smooth, form, test));
        AssertClean(log, 117, known.ToArray());
    }

    [Fact]
    public void MatrixAlgebraSuiteRunsClean()
    {
        var log = new List<string>();
        MelraVex.MathLib.MatrixAlgebra.AutoTest.ExecuteAutoTest(ref log);
        AssertClean(log, 12);
    }
}
