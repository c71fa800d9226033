// Stand-in for the address service that 017 (IT.Address) calls over WCF net.tcp: one instance a
// client session, answering IAddrService from the AddressStore. Logins are checked against the
// users of the data file; password and client version are not checked. Paged reads go through
// the project's DataByPart; changes of existing areas and streets are for the SYSDBA login only.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using IT;
using IT.Address.Common;
using IT.Address.Common.DTO;
using IT.Server;
using DataState = IT.Data.DataState;

namespace AddressServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, UseSynchronizationContext = false,
        IncludeExceptionDetailInFaults = true)]
    internal class AddrServer : IAddrService
    {
        public static AddressStore Store;

        private readonly DataByPart<RF_AREAS> areaParts = new DataByPart<RF_AREAS>();
        private readonly DataByPart<RF_STREET> streetParts = new DataByPart<RF_STREET>();

        // WCF makes the instance, so nobody is there to hear its creation.
        public event EventHandler<EventArgs<string>> ServiceCreate { add { } remove { } }
        public event EventHandler<EventArgs<string>> ServiceDispose;
        public event EventHandler<EventArgs<string>> UserLogin;

        public string UserName { get; private set; }
        public string ClientIP { get; private set; }

        private bool IsSysdba { get { return UserName == "SYSDBA"; } }

        private void CheckLogin()
        {
            if (UserName == null)
                throw new FaultException("Нет входа на сервер: сначала Login");
        }

        public LoginResult Login(string login, string password, Version clientVersion)
        {
            if (!Store.HasUser(login))
                return LoginResult.NotUserGrant;
            UserName = login;
            object p;
            if (OperationContext.Current != null
                && OperationContext.Current.IncomingMessageProperties.TryGetValue(RemoteEndpointMessageProperty.Name, out p))
                ClientIP = ((RemoteEndpointMessageProperty)p).Address;
            if (UserLogin != null)
                UserLogin(this, new EventArgs<string>(login));
            return LoginResult.Ok;
        }

        public void TestConnection() { }

        public void Logout() { UserName = null; }

        public void Unload() { }

        public void Dispose()
        {
            if (ServiceDispose != null)
                ServiceDispose(this, new EventArgs<string>(UserName));
        }

        public RF_AREA_TYPE[] Get_AreaType()
        {
            CheckLogin();
            return Store.AreaTypes();
        }

        public RF_AREAS[] Get_Areas(long idParent)
        {
            CheckLogin();
            return Store.Areas(idParent);
        }

        public RF_AREAS[] Get_AreaTree(DataByPartInfo info, string name, int idRoot)
        {
            CheckLogin();
            return areaParts.Get_ByParts(() => Store.AreaTree(name, idRoot), info);
        }

        public RF_AREAS Get_AreaById(long id)
        {
            CheckLogin();
            return Store.Area(id);
        }

        public bool Set_Area(ref RF_AREAS item)
        {
            CheckLogin();
            if (!IsSysdba && item.State == DataState.Modified)
                return false;
            Store.Save("RF_AREAS", item);
            return true;
        }

        public RF_STREET_TYPE[] Get_StreetType()
        {
            CheckLogin();
            return Store.StreetTypes();
        }

        public RF_STREET[] Get_Street(DataByPartInfo info, long areaId, long streetTypeId, string name)
        {
            CheckLogin();
            return streetParts.Get_ByParts(() => Store.Streets(areaId, streetTypeId, name), info);
        }

        public RF_STREET Get_StreetById(long id)
        {
            CheckLogin();
            return Store.Street(id);
        }

        public bool Set_Street(ref RF_STREET item)
        {
            CheckLogin();
            if (!IsSysdba && item.State == DataState.Modified)
                return false;
            Store.Save("RF_STREET", item);
            return true;
        }

        public LT_ADDRESS Get_Address(long addressId)
        {
            CheckLogin();
            return Store.Address(addressId);
        }

        public string Get_AddressStr(long addressId)
        {
            CheckLogin();
            return Store.AddressStr(addressId);
        }

        public bool Set_Address(ref LT_ADDRESS item)
        {
            CheckLogin();
            if (item.NAME == null)
                item.NAME = item.FullHouse;
            Store.Save("LT_ADDRESS", item);
            return true;
        }
    }
}
