/*
 * Holds a list of integer points, built either from a sequence or by parsing text lines of two
 * space-separated integers. It derives three plotting series from them: a copy of the points,
 * pairs of consecutive X values, and each X against its index. ToString writes the points back in
 * the same line format that the string constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cardio.UI_Components;

namespace Cardio.Model
{
    public class RrData
    {
        private readonly List<Point> _rrPoints;
        public RrData(IEnumerable<Point> rrd)
        {
            // ToList copies the sequence, so later changes to the source do not affect this
            // object.
            _rrPoints = rrd.ToList();
        }

        /// <summary>
        ///string in format xxx xxx\n
        /// </summary>
        public RrData(string rrd)
        {
            var points = new List<Point>();

            if (!string.IsNullOrWhiteSpace(rrd))
            {
                // Each line must hold exactly two tokens split by one space, or it is dropped
                // silently: "812 790" gives Point(812, 790), but "812  790" splits into three
                // tokens and is skipped.
                var arr = rrd.Trim().Split("\n".ToCharArray());
                foreach (var str in arr)
                {
                    var p = str.Trim().Split(" ".ToCharArray());
                    if (p.Length == 2)
                    {
                        if (int.TryParse(p[0].Trim(), out var number) &&
                            int.TryParse(p[1].Trim(), out var value))
                        {
                            points.Add(new Point(number, value));
                        }
                    }
                }
            }

            _rrPoints = points;
        }

        public List<Point> RrChaosPoints()
        {
            // Returns a copy so callers cannot change the stored points.
            return _rrPoints.ToList();
        }

        public List<Point> RrScatterPoints()
        {
            var points = new List<Point>();

            // Pairs each X with the next point's X, so n points give n-1 pairs: X values 800, 820,
            // 790 give (800,820) and (820,790). Zero or one point gives an empty list.
            for (var pos = 0; pos < _rrPoints?.Count - 1; pos++)
            {
                var curX = _rrPoints[pos].X;
                var nextX = _rrPoints[pos + 1].X;
                points.Add(new Point(curX, nextX));
            }

            return points;
        }

        /// <summary>
        /// Points for the result graph
        /// </summary>
        public List<Point> RrBeatPoints()
        {
            var points = new List<Point>();

            for (var pos = 0; pos < _rrPoints?.Count; pos++)
            {
                // The point's position is the horizontal value and its X is the vertical one.
                points.Add(new Point(pos, _rrPoints[pos].X));
            }

            return points;
        }

        /// <summary>
        /// False when the string held no parsable line.
        /// </summary>
        public bool IsValid => _rrPoints.Any();

        /// <summary>
        /// "123 1234\n232 245\n"
        /// </summary>
        public override string ToString()
        {
            // The final Trim drops the last newline, so an empty list gives an empty string.
            return _rrPoints.
                Aggregate(string.Empty,
                    (current, rrPoint) => current + $"{rrPoint.X} {rrPoint.Y}" +"\n").Trim();
        }
    }
}
