// Stand-in for the WinDev host (WDFastReport.CWDDelegateWL and the delegates it hands out):
// WinDev is not on these machines. A delegate object is bound to a WLanguage procedure by its
// name; each call it makes (PrepareAppel, AddParam..., ExecuteDelegate) is recorded as the call
// that procedure receives.
using System.Collections.Generic;

namespace WDFastReport
{
	public delegate void MenuSelected(string menu);

	public delegate void SendReport(string report, string recipient);

	/// <summary>One call of a WLanguage procedure: its name, the argument count announced
	/// by PrepareAppel and the arguments in the order they were added.</summary>
	public class WLCall
	{
		public string Procedure;
		public int Count;
		public object[] Arguments;

		public override string ToString()
		{
			List<string> values = new List<string>();
			foreach (object value in Arguments)
				values.Add(value == null ? "null" : "\"" + value + "\"");
			return Procedure + " (" + Count + " argument(s)): " + string.Join(", ", values);
		}
	}

	public abstract class CWDDelegateWL
	{
		/// <summary>Name of the WLanguage procedure the host bound to this delegate.</summary>
		public string Procedure;

		/// <summary>The calls the bound procedure has received, oldest first.</summary>
		public readonly List<WLCall> Calls = new List<WLCall>();

		private WLCall pending;
		private List<object> arguments;

		protected void PrepareAppel(int count)
		{
			pending = new WLCall { Procedure = Procedure, Count = count };
			arguments = new List<object>(count);
		}

		protected void AddParam(object value)
		{
			arguments.Add(value);
		}

		protected void ExecuteDelegate(object result)
		{
			pending.Arguments = arguments.ToArray();
			Calls.Add(pending);
			pending = null;
			arguments = null;
		}

		public abstract object GetDelegate();
	}
}
