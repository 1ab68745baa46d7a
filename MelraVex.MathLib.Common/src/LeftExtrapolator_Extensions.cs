/*
 * Lets a left extrapolator be primed directly from an IDTSignal or an IDTFunction. Each overload
 * reads only the leading min(count, CountOfSignificantItems) items of the range into a temporary
 * array, then passes that array to the array SetSequence overload.
 */
using MelraVex.Common;
using System;

namespace MelraVex.MathLib.Common
{
    public static class LeftExtrapolator_Extensions
    {
        public static void SetSequence<TVal>(this ILeftExtrapolator<TVal> source, IDTSignal<TVal> srcSignal, long index, long count)
        {
            // A zero count returns before the null and range checks, which matches the array
            // overload.
            if (count == 0)
                return;
            if ((object)srcSignal == null)
                throw new ArgumentNullException();
            if (index < 0 || count < 0 || index + count > srcSignal.Length)
                throw new ArgumentException();
            int itemCount = source.CountOfSignificantItems;
            // The int cast cannot overflow here, since count is then below an int value; for
            // example, count 2 with 5 significant items reads 2 items.
            if (count < itemCount)
                itemCount = (int)count;
            TVal[] buffer = new TVal[itemCount];
            srcSignal.Read(index, buffer, 0, itemCount);
            source.SetSequence(buffer, 0, itemCount);
        }

        public static void SetSequence<TVal>(this ILeftExtrapolator<TVal> source, IDTFunction<TVal> srcFunction, long index, long count)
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
            srcFunction.Read(index, buffer, 0, itemCount);
            source.SetSequence(buffer, 0, itemCount);
        }
    }
}
