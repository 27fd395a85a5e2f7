/*
 * Four adapter classes let ProxyWdl callbacks reach script-side handlers through the WLangage
 * runtime. Each GetDelegate wraps its private fWLDelegate in the delegate type the proxy expects.
 * When the proxy fires that delegate, fWLDelegate calls Enter, declares the argument count with
 * PrepareAppel, adds each argument in signature order, runs ExecuteDelegate and then Exit.
 */
using WL;
using System;
using ProxyWdl;
using WLangage.Runtime;
using System.Xml.XPath;

namespace WL
{
	/// <summary>
	/// Forwards each eveTrace callback from ProxyBRIDATOLog to the script-side handler, passing
	/// the trace string as the single parameter.
	/// </summary>
	public class CWLDelegate_void_ProxyBRIDATOLog_eveTrace_string : WLangage.Runtime.CWDDelegateWL
	{
		private void fWLDelegate(System.String p0) 
		{ 
			this.Enter();
			// The count given to PrepareAppel equals the number of AddParam calls that follow, so
			// both must change together if the signature changes.
			this.PrepareAppel(1);
			this.AddParam(p0);
			this.ExecuteDelegate(null);
			this.Exit();
		} 
		
		public override dynamic GetDelegate()
		{
			// Each call builds a new delegate bound to this instance, so every handler it returns
			// forwards into the same runtime object.
			ProxyWdl.ProxyBRIDATOLog.eveTrace VDelegate = new ProxyWdl.ProxyBRIDATOLog.eveTrace(fWLDelegate);
			return VDelegate;
		}
	} // class
	public class CWLDelegate_void_ProxyDescriptionModele_IncrementerProgressionHandler_int_string : WLangage.Runtime.CWDDelegateWL
	{
		private void fWLDelegate(System.Int32 p0, System.String p1) 
		{ 
			this.Enter();
			this.PrepareAppel(2);
			// Arguments are added in declaration order, so the int reaches the handler first and
			// the string second.
			this.AddParam(p0);
			this.AddParam(p1);
			this.ExecuteDelegate(null);
			this.Exit();
		} 
		
		public override dynamic GetDelegate()
		{
			ProxyWdl.ProxyDescriptionModele.IncrementerProgressionHandler VDelegate = new ProxyWdl.ProxyDescriptionModele.IncrementerProgressionHandler(fWLDelegate);
			return VDelegate;
		}
	} // class
	public class CWLDelegate_void_ProxyDescriptionModele_InitialisationProgressionHandler_int : WLangage.Runtime.CWDDelegateWL
	{
		private void fWLDelegate(System.Int32 p0) 
		{ 
			this.Enter();
			this.PrepareAppel(1);
			this.AddParam(p0);
			this.ExecuteDelegate(null);
			this.Exit();
		} 
		
		public override dynamic GetDelegate()
		{
			ProxyWdl.ProxyDescriptionModele.InitialisationProgressionHandler VDelegate = new ProxyWdl.ProxyDescriptionModele.InitialisationProgressionHandler(fWLDelegate);
			return VDelegate;
		}
	} // class
	public class CWLDelegate_void_ProxyMail_EnvoiEnLotHandler_int_string_long_long : WLangage.Runtime.CWDDelegateWL
	{
		private void fWLDelegate(int p0, string p1, long p2, long p3) 
		{ 
			this.Enter();
			this.PrepareAppel(4);
			// All four values are forwarded positionally, with the int first, then the string,
			// then the two longs.
			this.AddParam(p0);
			this.AddParam(p1);
			this.AddParam(p2);
			this.AddParam(p3);
			this.ExecuteDelegate(null);
			this.Exit();
		} 
		
		public override dynamic GetDelegate()
		{
			ProxyWdl.ProxyMail.EnvoiEnLotHandler VDelegate = new ProxyWdl.ProxyMail.EnvoiEnLotHandler(fWLDelegate);
			return VDelegate;
		}
	} // class
}
