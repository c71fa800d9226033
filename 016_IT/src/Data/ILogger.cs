namespace IT.Data
{
    /// <summary>
    /// Marks a class that writes to the log; IServerBase implementers carry it.
    /// </summary>
    public interface ILogger
    {
    }
}
