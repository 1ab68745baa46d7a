/*
 * Declares a two-value enum that selects a storage place, DbOnly or LocalOnly.
 */
namespace MelraVex.Components.Depository
{
    public enum StoragePlace{DbOnly, LocalOnly}
}
