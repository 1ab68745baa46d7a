/*
 * Primes a right extrapolator from an IDTSignal or an IDTFunction. Each overload reads only the
 * trailing min(count, CountOfSignificantItems) items of [index, index+count) into a temporary
 * array, then hands that array to the array SetSequence overload.
 */
using MelraVex.Common;
using System;

namespace MelraVex.MathLib.Common
{
    public static class RightExtrapolator_Extensions
    {
        public static void SetSequence<TVal>(this IRightExtrapolator<TVal> source, IDTSignal<TVal> srcSignal, long index, long count)
        {
            // A zero count is a no-op and returns before validation.
            if (count == 0)
                return;
            if ((object)srcSignal == null)
                throw new ArgumentNullException();
            if (index < 0 || count < 0 || index + count > srcSignal.Length)
                throw new ArgumentException();
            int itemCount = source.CountOfSignificantItems;
            if (count < itemCount)
                itemCount = (int)count;
            TVal[] buffer = new TVal[itemCount];
            // Reads the tail of the range: index 10, count 8 and 3 significant items start the
            // read at 15, copying items 15, 16 and 17.
            srcSignal.Read(index + count - itemCount, buffer, 0, itemCount);
            source.SetSequence(buffer, 0, itemCount);
        }

        public static void SetSequence<TVal>(this IRightExtrapolator<TVal> source, IDTFunction<TVal> srcFunction, long index, long count)
        {
            if (srcFunction == null)
                throw new ArgumentNullException();
            // Unlike the signal overload, a zero count throws here, and index is not
            // range-checked.
            if (count <= 0)
                throw new ArgumentException();
            int itemCount = source.CountOfSignificantItems;
            if (count < itemCount)
                itemCount = (int)count;
            TVal[] buffer = new TVal[itemCount];
            srcFunction.Read(index + count - itemCount, buffer, 0, itemCount);
            source.SetSequence(buffer, 0, itemCount);
        }
    }
}
