/*
 * Like IDTFunction, but with optional Begin and End bounds, and its Read returns an int.
 */
using System;

namespace MelraVex.MathLib.Common
{
    public interface IDTFunctionFragment<in T>
    {
        System.Nullable<long> Begin { get; }
        System.Nullable<long> End { get; }
        int Read(long index, T[] buffer, int bufferIndex, int count);
    }
}
