/*
 * Contract for extending a sequence to its right: SetSequence primes it from data, then
 * ReadExtension writes extrapolated values into a destination slice.
 */
using System;

namespace MelraVex.MathLib.Common
{
    public interface IRightExtrapolator<TVal>
    {
        int CountOfSignificantItems { get; }
        void SetSequence(TVal[] data, int index, int count);
        void SetSequence(params ArraySegment<TVal>[] segments);
        void ReadExtension(long srcIndex, TVal[] dstData, int dstIndex, int count);
    }
}
