/*
 * Builds a delegate for each of two named procedures, calls it once with values from the command
 * line or the defaults, then prints what each wrapper's Calls list holds.
 */
using System;
using WDFastReport;
using WL;

namespace WLExample
{
	// Usage: WLExample.exe [menu] [report] [recipient]
	internal static class Program
	{
		private static void Main(string[] args)
		{
			string menu = args.Length > 0 ? args[0] : "File|Open";
			string report = args.Length > 1 ? args[1] : "Sales.frx";
			string recipient = args.Length > 2 ? args[2] : "office@example.com";

			CWLDelegate_void_MenuSelected_string onMenu = new CWLDelegate_void_MenuSelected_string { Procedure = "PROC_MenuSelected" };
			// The cast must match the type of the delegate GetDelegate returns, or it throws
			// InvalidCastException.
			MenuSelected menuSelected = (MenuSelected)onMenu.GetDelegate();
			menuSelected(menu);
			Show(onMenu);

			CWLDelegate_void_SendReport_string_string onSend = new CWLDelegate_void_SendReport_string_string { Procedure = "PROC_SendReport" };
			SendReport sendReport = (SendReport)onSend.GetDelegate();
			sendReport(report, recipient);
			Show(onSend);
		}

		/// <summary>
		/// Takes the common base type, so both wrappers share one printer.
		/// </summary>
		private static void Show(CWDDelegateWL wlDelegate)
		{
			foreach (WLCall call in wlDelegate.Calls)
				Console.WriteLine(call);
		}
	}
}
