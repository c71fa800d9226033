/*
 * Declares a disposable contract for reading area and street types, the area hierarchy, streets
 * and addresses, and for saving areas, streets and addresses, alongside the login details the
 * adapter exposes.
 */
using System;
using System.Collections.Generic;
using IT.Address.Common.DTO;

namespace IT.Address
{
    public interface IAddressDataAdapter : IDisposable
    {
        string Login { get; }
        string Password { get; }
        bool IsSysdba { get; }

        IEnumerable<RF_AREA_TYPE> Get_AreaTypes();
        IEnumerable<RF_AREAS> Get_AreaTree(string name, int idRoot);
        RF_AREAS Get_Area(long id);
        IEnumerable<RF_AREAS> Get_Areas(long idParent);
        /// <summary>
        /// Taking the item by ref lets an implementation replace the caller's instance, while the
        /// bool result separately reports the outcome.
        /// </summary>
        bool Set_Area(ref RF_AREAS item);
        IEnumerable<RF_STREET_TYPE> Get_StreetTypes();
        IList<RF_STREET> Get_Streets(long areaId, long streetTypeId, string name);
        RF_STREET Get_Street(long id);
        bool Set_Street(ref RF_STREET item);
        RF_STREET Street_GetOrCreateEmpty(long areaId);
        LT_ADDRESS Get_Address(long id);
        String Get_AddressStr(long id);
        bool Set_Address(ref LT_ADDRESS item);
    }
}
