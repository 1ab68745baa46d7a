using MelraVex.Common;
using MelraVex.Devices;
using Xunit;

public class ReceiveDataArgsTests
{
    [Fact]
    public void AddMovesThePointsOverAndLeavesTheOtherArgsEmpty()
    {
        // CurvePoints.Add appends (ContainerDevice removes the point itself), so the loop
        // must take each point out of e.Points or it never ends.
        CurvePoint p1 = new CurvePoint(CurvePointType.Unknown, 0.1), p2 = new CurvePoint(CurvePointType.Unknown, 0.2);
        var merged = new ReceiveDataArgs(null, new CurvePoints(), 0);
        var next = new ReceiveDataArgs(null, new CurvePoints { p1, p2 }, 0);
        merged.Add(next);
        Assert.Equal(new[] { p1, p2 }, merged.Points);
        Assert.Equal(0, next.Points.Count);
    }
}
