using IT.Address.Common.DTO;
using System;
using System.Data.Common;
using System.ServiceModel;
using IT.Server;

namespace IT.Address.Common
{
	/// <summary>
	/// Flags with values 1 and 2 allow a combined value of 3 meaning both countries.
	/// </summary>
	[Flags()]
	public enum AreaTypeCountry : byte
	{
		UA = 1,
		RU = 2
	}

#if OWN_COPIES // 016's IT.Data.DataState and IT.Data.IDto_Reader are built instead
	/// <summary>
	/// Powers of two, so states can be combined and tested with bitwise masks.
	/// </summary>
	[Flags()]
	public enum DataState
	{
		Unchanged = 1,
		Added = 2,
		Modified = 4,
		Deleted = 8
	}
#endif

	/// <summary>
	/// Сервер адресов
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required)]
	internal interface IAddrService : IServerBase
	{
		#region ---- RF_AREA_TYPE ----
		[OperationContract]
		RF_AREA_TYPE[] Get_AreaType();
		#endregion

		#region ---- RF_AREAS ----
		[OperationContract]
		RF_AREAS[] Get_Areas(Int64 idParent);
		[OperationContract]
		RF_AREAS[] Get_AreaTree(DataByPartInfo info, string name, Int32 idRoot);
		[OperationContract]
		RF_AREAS Get_AreaById(Int64 id);
		/// <summary>
		/// The item is passed by ref so values set by the server come back to the caller in the
		/// same object.
		/// </summary>
		[OperationContract]
		bool Set_Area(ref RF_AREAS item);
		#endregion

		#region ---- RF_STREET_TYPE ----
		[OperationContract]
		RF_STREET_TYPE[] Get_StreetType();
		#endregion

		#region ---- RF_STREET ----
		[OperationContract]
		RF_STREET[] Get_Street(DataByPartInfo info, Int64 areaId, Int64 streetTypeId, string name);
		[OperationContract]
		RF_STREET Get_StreetById(Int64 id);
		[OperationContract]
		bool Set_Street(ref RF_STREET item);
		#endregion

		#region ---- LT_ADDRESS ----
		[OperationContract]
		LT_ADDRESS Get_Address(Int64 addressId);
		[OperationContract]
		string Get_AddressStr(Int64 addressId);
		/// <summary>
		/// On return the caller's item holds the saved record as the server sent it back.
		/// </summary>
		[OperationContract]
		bool Set_Address(ref LT_ADDRESS item);
		#endregion ---- LT_ADDRESS ----
	}

#if OWN_COPIES
	/// <summary>
	/// Lets a DTO fill its own fields from the current row of an open reader.
	/// </summary>
	public interface IDto_Reader
	{
		void Init(DbDataReader dr);
	}
#endif
}
