namespace FastReport.Design
{
    /// <summary>
    /// Contains event data for the <b>Designer.CustomQueryBuilder</b> event.
    /// </summary>
    public class CustomQueryBuilderEventArgs
    {
        /// <summary>
        /// Gets the data connection.
        /// </summary>
        public FastReport.Data.DataConnectionBase Connection { get; }

        /// <summary>
        /// Gets or sets the SQL expression.
        /// </summary>
        public string SQL { get; set; }

        /// <summary>
        /// Gets or sets the SQL parameters.
        /// </summary>
        public FastReport.Data.CommandParameterCollection Parameters { get; set; }

        /// <summary>
        /// Parameters stays null when this overload is used, so handlers must allow for a null
        /// collection.
        /// </summary>
        internal CustomQueryBuilderEventArgs(FastReport.Data.DataConnectionBase connection, string sql)
        {
            Connection = connection;
            // Handlers may replace SQL; the caller reads the new value back after the event.
            SQL = sql;
        }

        internal CustomQueryBuilderEventArgs(FastReport.Data.DataConnectionBase connection, string sql, FastReport.Data.CommandParameterCollection parameters)
            : this(connection, sql)
        {
            Parameters = parameters;
        }
    }
}
