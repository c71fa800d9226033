/*
 * Checks that the delegate each wrapper hands out, when invoked, records one call naming the
 * wrapper's Procedure, with its argument count and the arguments in order.
 */
using WDFastReport;
using WL;
using Xunit;

namespace WL.Tests
{
	public class DelegateTests
	{
		[Fact]
		public void MenuSelectedReachesTheHostWithItsArgument()
		{
			CWLDelegate_void_MenuSelected_string wl = new CWLDelegate_void_MenuSelected_string { Procedure = "PROC_Menu" };

			((MenuSelected)wl.GetDelegate())("File|Open");

			// Assert.Single fails unless exactly one call was recorded.
			WLCall call = Assert.Single(wl.Calls);
			Assert.Equal("PROC_Menu", call.Procedure);
			Assert.Equal(1, call.Count);
			Assert.Equal(new object[] { "File|Open" }, call.Arguments);
		}

		[Fact]
		public void SendReportReachesTheHostWithReportThenRecipient()
		{
			CWLDelegate_void_SendReport_string_string wl = new CWLDelegate_void_SendReport_string_string { Procedure = "PROC_Send" };

			((SendReport)wl.GetDelegate())("Sales.frx", "office@example.com");

			WLCall call = Assert.Single(wl.Calls);
			Assert.Equal("PROC_Send", call.Procedure);
			Assert.Equal(2, call.Count);
			// Arguments keep the delegate's parameter order: report first, recipient second.
			Assert.Equal(new object[] { "Sales.frx", "office@example.com" }, call.Arguments);
		}
	}
}
