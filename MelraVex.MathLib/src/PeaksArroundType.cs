namespace MelraVex.MathLib
{
    /// <summary>
    /// Defines what type of peak were to be searched around the given index in the given data array.
    /// </summary>
    public enum PeaksArroundType
    {
        /// <summary>
        /// Undefined peak type.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Peak should be internal maximum.
        /// </summary>
        MaxInternal = 1,

        /// <summary>
        /// Peak should be internal minimum.
        /// </summary>
        MinInternal = 2
    }
}
