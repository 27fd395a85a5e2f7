/*
 * Eight classes share one pattern, differing only in the delegate type and its parameter list.
 * GetDelegate wraps the private fWLDelegate method in an instance of a specific ProxyWdl delegate
 * type. When that delegate is invoked, fWLDelegate calls Enter, then PrepareAppel with the
 * argument count, then one AddParam per argument in signature order. It then calls ExecuteDelegate
 * with null as the return type, since every target returns void, and finally Exit.
 */
namespace WL {
    public class CWLDelegate_void_BRIDATOArbreWindev_AfficheArbre : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate() {
            this.Enter();
            // There are zero arguments, so PrepareAppel(0) is followed directly by ExecuteDelegate
            // with no AddParam calls.
            this.PrepareAppel(0);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            // Each call creates a new delegate instance bound to this object; it is returned as
            // object, so callers must cast it back to AfficheArbre.
            ProxyWdl.ArbreWindev.BRIDATOArbreWindev.AfficheArbre LocalProc = new ProxyWdl.ArbreWindev.BRIDATOArbreWindev.AfficheArbre(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_BRIDATOArbreWindev_ArbreAjouteBranche_ProxyWdl_ArbreWindev_BRIDATOArbreWindev_BRIDATOBrancheArbre : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(ProxyWdl.ArbreWindev.BRIDATOArbreWindev.BRIDATOBrancheArbre p0) {
            this.Enter();
            // The count passed to PrepareAppel matches the single AddParam call that follows; a
            // change to the delegate's parameters has to keep both in step.
            this.PrepareAppel(1);
            this.AddParam(p0);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreAjouteBranche LocalProc = new ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreAjouteBranche(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_BRIDATOArbreWindev_ArbreModifieBranche_string_string : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(string p0, string p1) {
            this.Enter();
            this.PrepareAppel(2);
            // Parameters are added in signature order, p0 then p1.
            this.AddParam(p0);
            this.AddParam(p1);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            // The delegate type's signature must match fWLDelegate(string, string) for this
            // constructor call to compile.
            ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreModifieBranche LocalProc = new ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreModifieBranche(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_BRIDATOArbreWindev_ArbreSelectBranche_string : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(string p0) {
            this.Enter();
            this.PrepareAppel(1);
            this.AddParam(p0);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreSelectBranche LocalProc = new ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreSelectBranche(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_BRIDATOArbreWindev_ArbreSupprimeBranche_string : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(string p0) {
            this.Enter();
            this.PrepareAppel(1);
            this.AddParam(p0);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreSupprimeBranche LocalProc = new ProxyWdl.ArbreWindev.BRIDATOArbreWindev.ArbreSupprimeBranche(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_ProxyBase_eveTrace_string : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(string p0) {
            this.Enter();
            this.PrepareAppel(1);
            this.AddParam(p0);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            // eveTrace sits directly under ProxyWdl.ProxyBase, unlike the tree delegates nested in
            // BRIDATOArbreWindev.
            ProxyWdl.ProxyBase.eveTrace LocalProc = new ProxyWdl.ProxyBase.eveTrace(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_ProxyHttp_FinTransfertHandler_bool_string : WLangage.Runtime.CWDDelegateWL {
        
        private void fWLDelegate(bool p0, string p1) {
            this.Enter();
            this.PrepareAppel(2);
            // p0 is a bool and p1 a string, and both go through AddParam in the order declared.
            this.AddParam(p0);
            this.AddParam(p1);
            this.ExecuteDelegate(null);
            this.Exit();
        }
        
        public override object GetDelegate() {
            ProxyWdl.ProxyHttp.FinTransfertHandler LocalProc = new ProxyWdl.ProxyHttp.FinTransfertHandler(this.fWLDelegate);
            return LocalProc;
        }
    }
    
    public class CWLDelegate_void_ProxyHttp_ProgressionChangeHandler_long_long : WLangage.Runtime.CWDDelegateWL {
        
        /// <summary>
        /// Both long values are passed on unchanged, p0 before p1.
        /// </summary>
        private void fWLDelegate(long p0, long p1) {
            this.Enter();
            this.PrepareAppel(2);
            this.AddParam(p0);
            this.AddParam(p1);
            this.ExecuteDelegate(null);
            // Any value ExecuteDelegate returns is discarded, because the target delegate returns
            // void.
            this.Exit();
        }
        
        public override object GetDelegate() {
            ProxyWdl.ProxyHttp.ProgressionChangeHandler LocalProc = new ProxyWdl.ProxyHttp.ProgressionChangeHandler(this.fWLDelegate);
            return LocalProc;
        }
    }
}
