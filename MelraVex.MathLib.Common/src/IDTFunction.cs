/*
 * Reads count consecutive values, starting at a long index, into a caller's buffer slice.
 */
namespace MelraVex.MathLib.Common
{
    public interface IDTFunction<in T>
    {
        void Read(long index, T[] buffer, int bufferIndex, int count);
    }
}
