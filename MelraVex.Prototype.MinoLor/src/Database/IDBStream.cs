namespace MelraVex.Prototype.Database
{
    /// <summary>
    /// A data stream stored in the database under a key; Changed is raised when its saved content
    /// changes.
    /// </summary>
    public interface IDBStream
    {
        string Key { get; }

        event DBStreamChanged Changed;
    }

    public delegate void DBStreamChanged(IDBStream stream);
}
