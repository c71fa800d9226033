/*
 * Wraps the MenuSelected and SendReport delegate types around private handlers that forward their
 * string arguments through inherited methods, each preparing the argument count, adding arguments
 * in order, then executing with null.
 */
namespace WL
{
	using WDFastReport;
	
	public class CWLDelegate_void_MenuSelected_string : CWDDelegateWL
	{
		private void fWLDelegate ( string vP1 )
		{
			// The count passed here matches the single AddParam call that follows.
			PrepareAppel ( 1 ) ;
			AddParam ( vP1 ) ;
			ExecuteDelegate ( null ) ;
		}
	
		public override object GetDelegate()
		{
			MenuSelected vrDelegate ;
			vrDelegate = new MenuSelected ( this.fWLDelegate ) ;
			return vrDelegate ;
		} /* GetDelegate */
	}
	
	public class CWLDelegate_void_SendReport_string_string : CWDDelegateWL
	{
		private void fWLDelegate ( string vP1 , string vP2 )
		{
			// Two parameters, added in signature order, vP1 then vP2.
			PrepareAppel ( 2 ) ;
			AddParam ( vP1 ) ;
			AddParam ( vP2 ) ;
			ExecuteDelegate ( null ) ;
		}
	
		public override object GetDelegate()
		{
			// The returned delegate is bound to this instance's handler.
			SendReport vrDelegate ;
			vrDelegate = new SendReport ( this.fWLDelegate ) ;
			return vrDelegate ;
		} /* GetDelegate */
	}
}
