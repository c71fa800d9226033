namespace FastReport.FastQueryBuilder
{
    /// <summary>
    /// Represents supported aggregate functions.
    /// </summary>
    internal enum SqlFunc
    {
        /// <summary>
        /// Aggregate functions offered by the query builder.
        /// </summary>
        Avg,
        Count,
        Min,
        Max,
        Sum
    }
}
