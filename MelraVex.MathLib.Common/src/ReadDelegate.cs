/*
 * Callback shapes for reading count items from a long index into a buffer slice, each returning an
 * int.
 */
namespace MelraVex.MathLib.Common
{
    public delegate int ReadDelegate(long sourceIndex, float[] buffer, int bufferIndex, int count);

    public delegate int ReadDelegate<T>(long index, T[] buffer, int bufferIndex, int count);
}
