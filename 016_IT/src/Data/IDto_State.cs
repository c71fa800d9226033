/*
 * Exposes a settable DataState flag value on an implementing object.
 */
using System.Data.Common;

namespace IT.Data
{
    public interface IDto_State
    {
        DataState State { get; set; }
    }
}
