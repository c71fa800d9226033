using System.Data.Common;

namespace IT.Data
{
    /// <summary>
    /// Implementers fill themselves from the current row; advancing the reader is the caller's job.
    /// </summary>
    public interface IDto_Reader
    {
        /// <summary> Чтение из DbDataReader </summary>
        void Init( DbDataReader dr );
    }
}
