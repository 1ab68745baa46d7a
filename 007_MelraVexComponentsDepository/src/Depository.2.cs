namespace MelraVex.Components.Depository
{
    /// <summary>
    /// Receives an option's name, its new value and the current path.
    /// </summary>
    public delegate void CnangeOptionDelegate(string optionName, object newValue, string CurrentPath);

    public enum StoragePlace{DbOnly, LocalOnly}
}
