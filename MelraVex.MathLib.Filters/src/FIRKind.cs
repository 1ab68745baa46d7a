namespace MelraVex.MathLib.Filters
{
    /// <summary>
    /// Перечисление, определяющее варианты реализации КИХ-фильтров.
    /// </summary>
    public enum FIRKind { Simple, Symmetric, AntiSymmetric };
}
