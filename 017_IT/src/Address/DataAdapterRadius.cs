/*
 * Implements the address data adapter on top of a service client, and it owns that client and
 * disposes it. Every read or save is one call made through the client's UsingProxy. The area tree
 * and the street list are read part by part through DataByPart with the value 1000. The save
 * methods pass the item through a local variable, let the service set it by ref, and then copy the
 * returned properties back into the caller's object.
 */
using System.Collections.Generic;
using System.Collections;
using IT.Server;
using IT.Data;
using IT.Address.Common;
using IT.Address.Common.DTO;

namespace IT.Address
{
    class DataAdapterRadius : Disposable, IAddressDataAdapter
    {
        ItClientBase<IAddrService> da;

        public ItClientBase<IAddrService> Service
        {
            get
            {
                return this.da;
            }
        }

        /// <summary>
        /// Login, Password and IsSysdba are passed straight through from the client.
        /// </summary>
        public string Login
        {
            get
            {
                return this.Service.Login;
            }
        }

        public string Password
        {
            get
            {
                return this.Service.Password;
            }
        }

        public bool IsSysdba
        {
            get
            {
                return this.Service.IsSysdba;
            }
        }

        public DataAdapterRadius(ItClientBase<IAddrService> service)
        {
            // The client is required because every other member dereferences it.
            Requires.NotNull(service, "service");
            this.da = service;
        }

        protected override void Dispose(bool disposing)
        {
            // The client is cleared after it is disposed, so no other member may be called after
            // Dispose.
            if (disposing && da != null)
            {
                da.Dispose();
                da = null;
            }
            base.Dispose(disposing);
        }

        #region ------------ RF_AREA_TYPE
        public virtual IEnumerable<RF_AREA_TYPE> Get_AreaTypes()
        {
            return da.UsingProxy(p => p.Get_AreaType());
        }
        #endregion

        #region ------------ RF_AREAS
        public virtual IEnumerable<Common.DTO.RF_AREAS> Get_AreaTree(string name, int idRoot)
        {
            // The service query is wrapped as a callback that takes the part argument i, and
            // Read_ByPart is given that callback and 1000.
            return da.UsingProxy(p => DataByPart<RF_AREAS>.Read_ByPart(i => p.Get_AreaTree(i, name, idRoot), 1000));
        }

        public virtual Common.DTO.RF_AREAS Get_Area(long id)
        {
            return da.UsingProxy(p => p.Get_AreaById(id));
        }

        public virtual IEnumerable<Common.DTO.RF_AREAS> Get_Areas(long idParent)
        {
            return da.UsingProxy(p => p.Get_Areas(idParent));
        }

        public virtual bool Set_Area(ref Common.DTO.RF_AREAS item)
        {
            // редактирование только к sysdba
            if (!da.IsSysdba && item.State == DataState.Modified)
                return false;

            // Users who are not sysdba can still save items in other states, such as Added. A ref
            // parameter cannot be captured by a lambda, so the item travels through the local s,
            // which the service may replace with another instance.
            var s = item;
            var r = da.UsingProxy(p => p.Set_Area(ref s));
            // The returned properties are copied onto the caller's object instead of reassigning
            // item, so the caller's reference still points to its original object, which now holds
            // the service's values.
            s.ClonePropertyTo(item);
            return r;
        }
        #endregion

        #region ------------ RF_STREET_TYPE
        public virtual IEnumerable<Common.DTO.RF_STREET_TYPE> Get_StreetTypes()
        {
            return da.UsingProxy(p => p.Get_StreetType());
        }
        #endregion

        #region ------------ RF_STREET
        public virtual IList<Common.DTO.RF_STREET> Get_Streets(long areaId, long streetTypeId, string name)
        {
            // This is the same part-wise read as Get_AreaTree, and name may be null, as
            // Street_GetOrCreateEmpty passes it.
            return da.UsingProxy(p => DataByPart<RF_STREET>.Read_ByPart(i => p.Get_Street(i, areaId, streetTypeId, name), 1000));
        }

        public virtual Common.DTO.RF_STREET Get_Street(long id)
        {
            return da.UsingProxy(p => p.Get_StreetById(id));
        }

        public virtual bool Set_Street(ref Common.DTO.RF_STREET item)
        {
            // редактирование только к sysdba
            if (!da.IsSysdba && item.State == DataState.Modified)
                return false;

            // Uses the same pass-through-a-local step as Set_Area, for the same reason.
            var s = item;
            var r = da.UsingProxy(p => p.Set_Street(ref s));
            s.ClonePropertyTo(item);
            return r;
        }

        /// <summary>
        /// Returns the first street of type 2 in the area. If there is none, it creates and saves a
        /// placeholder street of that type named "-- Без улицы --".
        /// </summary>
        public Common.DTO.RF_STREET Street_GetOrCreateEmpty(long areaId)
        {
            var r = Get_Streets(areaId, 2, null);
            if (r == null || r.Count == 0)
            {
                var s = new RF_STREET { ID_RF_AREAS = areaId, ID_RF_STREET_TYPE = 2, State = DataState.Added, NAME = "-- Без улицы --" };
                Set_Street(ref s);
                // By this point s holds the properties that Set_Street copied back from the
                // service.
                return s;
            }
            return r[0];
        }
        #endregion

        #region ------------ LT_ADDRESS
        public Common.DTO.LT_ADDRESS Get_Address(long id)
        {
            return da.UsingProxy(p => p.Get_Address(id));
        }

        public string Get_AddressStr(long id)
        {
            return da.UsingProxy(p => p.Get_AddressStr(id));
        }

        /// <summary>
        /// Unlike Set_Area and Set_Street, there is no sysdba check here, so an address is sent to
        /// the service in any state. The ref handling is the same as in those methods.
        /// </summary>
        public bool Set_Address(ref Common.DTO.LT_ADDRESS item)
        {
            var s = item;
            var r = da.UsingProxy(p => p.Set_Address(ref s));
            s.ClonePropertyTo(item);
            return r;
        }
        #endregion
    }
}
