namespace IT.Logger
{
    /// <summary>
    /// Marks a class whose log lines go through the LogExtentions methods to LocalLogger.
    /// </summary>
    internal interface ILogger
    {
    }
}
