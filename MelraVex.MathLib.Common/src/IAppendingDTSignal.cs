/*
 * Extends IDTSignal with an Append method that takes count items from buffer, starting at
 * bufferIndex.
 */
using MelraVex.Common;

namespace MelraVex.MathLib.Common
{
    public interface IAppendingDTSignal<in T> : IDTSignal<T>
    {
        void Append(T[] buffer, int bufferIndex, int count);
    }
}
