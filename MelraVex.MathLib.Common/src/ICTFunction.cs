/*
 * Samples a function in two ways: at times stepped by dt from t, or at the times in a given array,
 * writing results into a buffer slice.
 */
using System;

namespace MelraVex.MathLib.Common
{
    public interface ICTFunction<TTime, TTimeSpan, TValue>
    {
        void GetValues(TTime t, TimeSpan dt, TValue[] buffer, int bufferIndex, int count);
        void GetValues(TTime[] tBuffer, int tBufferIndex, TValue[] vBuffer, int vBufferIndex, int count);
    }
}
