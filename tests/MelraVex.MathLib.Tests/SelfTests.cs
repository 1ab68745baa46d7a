using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The libraries' own self-test suites, run on stubs/ipp. Each test adds "<Name> test called" and
// "<Name> <N> overloads"; every other line is a failure.
public class SelfTests
{
    static void AssertClean(List<string> log, int sections)
    {
        var failures = log.Where(s => !Regex.IsMatch(s, @"^\S+ test called$") && !Regex.IsMatch(s, @"^\S+ \d+ overloads$")).ToList();
        Assert.True(failures.Count == 0, string.Join("\n", failures));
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
        AssertClean(log, 117);
    }

    [Fact]
    public void MatrixAlgebraSuiteRunsClean()
    {
        var log = new List<string>();
        MelraVex.MathLib.MatrixAlgebra.AutoTest.ExecuteAutoTest(ref log);
        AssertClean(log, 12);
    }
}
