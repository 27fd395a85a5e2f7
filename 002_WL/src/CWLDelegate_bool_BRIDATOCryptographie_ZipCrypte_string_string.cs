/*
 * Adapts the base class's call sequence to the ZipCrypte delegate type. GetDelegate binds
 * fWLDelegate, which passes two string arguments through ExecuteDelegate and returns its result as
 * a bool.
 */
namespace WL {
    public class CWLDelegate_bool_BRIDATOCryptographie_ZipCrypte_string_string : WLangage.Runtime.CWDDelegateWL {
        
        private bool fWLDelegate(string p0, string p1) {
            bool eWLRetour;
            this.Enter();
            this.PrepareAppel(2);
            this.AddParam(p0);
            this.AddParam(p1);
            object obj = this.ExecuteDelegate(typeof(bool));
            this.Exit();
            // Unboxing throws if ExecuteDelegate returned null or a non-bool object, and this cast
            // only runs after Exit.
            eWLRetour = ((bool)(obj));
            return eWLRetour;
        }
        
        public override object GetDelegate() {
            BRIDATO.Util.BRIDATOCryptographie.ZipCrypte LocalProc = new BRIDATO.Util.BRIDATOCryptographie.ZipCrypte(this.fWLDelegate);
            return LocalProc;
        }
    }
}
