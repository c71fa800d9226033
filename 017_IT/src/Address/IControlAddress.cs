/*
 * Declares the COM-visible contract of an address control. A dual interface exposes its properties
 * and methods by fixed DispId, and a dispatch-only interface declares the AddressChanged callback
 * carrying a long value.
 */
using System;
using System.Runtime.InteropServices;

namespace IT.Address
{
	/// <summary>
	/// InterfaceIsDual lets COM clients call members either through the vtable or late-bound by
	/// DispId.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("9A8A8A60-F644-4ACE-8C96-E22C467D72E6")]
	[ComVisible(true)]	
	public interface IControlAddress
	{
		[DispId(1)]
		long IdAddress { [DispId(1)]get; [DispId(1)]set; }
		[DispId(2)]
		long IdArea { [DispId(2)]get; [DispId(2)]set; }
		/// <summary>
		/// IdStreet has only a getter, so COM clients can read it but not assign it.
		/// </summary>
		[DispId(3)]
		long IdStreet { [DispId(3)]get; }
		[DispId(4)]
		string FullHouse { [DispId(4)]get; [DispId(4)]set; }

		/// <summary>
		/// Has its own DispId, so a late-bound caller of that id reaches Init.
		/// </summary>
		[DispId(5)]
		bool Init(string dbLogin, string dbPassword, Int32 idAreaRoot, Int64 startIdAddress = 0);
		[DispId(6)]
		Int64 CreateStreet(long idArea, long idStreetType, string name);
		[DispId(7)]
		Int64 CreateAddress(string postalIndex, Int64 idStreet, string address);
		[DispId(8)]
		Int64 SetAddress();

		/// <summary>
		/// Location and size are read and set per controlId.
		/// </summary>
		[DispId(9)]
		Int32 Get_LocationX(Int32 controlId);
		[DispId(10)]
		Int32 Get_LocationY(Int32 controlId);
		[DispId(11)]
		void Set_Location(Int32 controlId, Int32 x, Int32 y);

		[DispId(12)]
		Int32 Get_SizeW(Int32 controlId);
		[DispId(13)]
		Int32 Get_SizeH(Int32 controlId);
		[DispId(14)]
		void Set_Size(Int32 controlId, Int32 w, Int32 h);
	}

	/// <summary>
	/// InterfaceIsIDispatch makes this interface reachable only by late binding through DispId.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("DA6F6B51-C3E0-42C2-9853-1760BF717982")]
	[ComVisible(true)]
	public interface IControlAddress_Events
	{
		[DispId(1)]
		void AddressChanged(long value);
	}	
}
