/*
 * Checks the delegate adapters: each one holds a host procedure in Procedure, and GetDelegate
 * returns a delegate of the event's own type that forwards to it. The first test calls each
 * adapter once, records the arguments in a shared list, and compares the whole sequence. It also
 * checks that a bool-returning adapter gives back the procedure's result. The second test connects
 * to a server database, subscribes a trace adapter to a proxy event, and expects an SQL trace to
 * reach its list.
 */
using System;
using System.Collections.Generic;
using BRIDATO.Util;
using ProxyWdl;
using ProxyWdl.ArbreWindev;
using WL;
using Xunit;

namespace BRIDATO.Tests.WL
{
    public class AdaptateursTests
    {
        /// <summary>
        /// Chaque adaptateur rend le délégué que prend son événement ; appelé, il passe ses paramètres, dans l'ordre,
        /// à la procédure de l'hôte et rend son résultat
        /// </summary>
        [Fact]
        public void Chaque_adaptateur_appelle_la_procedure_de_l_hote_avec_ses_parametres()
        {
            // Each forwarded call appends its arguments as one array, so the final comparison
            // checks both the order of calls and the values.
            List<object[]> appels = new List<object[]>();
            // This single instance is passed to the adapter and also listed in the expected
            // result.
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = new BRIDATOArbreWindev.BRIDATOBrancheArbre();

            ((BRIDATOArbreWindev.AfficheArbre)new CWLDelegate_void_BRIDATOArbreWindev_AfficheArbre { Procedure = (Action)(() => appels.Add(new object[0])) }.GetDelegate())();
            ((BRIDATOArbreWindev.ArbreAjouteBranche)new CWLDelegate_void_BRIDATOArbreWindev_ArbreAjouteBranche_ProxyWdl_ArbreWindev_BRIDATOArbreWindev_BRIDATOBrancheArbre { Procedure = (Action<BRIDATOArbreWindev.BRIDATOBrancheArbre>)(b => appels.Add(new object[] { b })) }.GetDelegate())(branche);
            ((BRIDATOArbreWindev.ArbreModifieBranche)new CWLDelegate_void_BRIDATOArbreWindev_ArbreModifieBranche_string_string { Procedure = (Action<string, string>)((a, b) => appels.Add(new object[] { a, b })) }.GetDelegate())("1", "Documents");
            ((BRIDATOArbreWindev.ArbreSelectBranche)new CWLDelegate_void_BRIDATOArbreWindev_ArbreSelectBranche_string { Procedure = (Action<string>)(a => appels.Add(new object[] { a })) }.GetDelegate())("2");
            ((BRIDATOArbreWindev.ArbreSupprimeBranche)new CWLDelegate_void_BRIDATOArbreWindev_ArbreSupprimeBranche_string { Procedure = (Action<string>)(a => appels.Add(new object[] { a })) }.GetDelegate())("3");
            ((ProxyBase.eveTrace)new CWLDelegate_void_ProxyBase_eveTrace_string { Procedure = (Action<string>)(a => appels.Add(new object[] { a })) }.GetDelegate())("trace");
            ((ProxyHttp.FinTransfertHandler)new CWLDelegate_void_ProxyHttp_FinTransfertHandler_bool_string { Procedure = (Action<bool, string>)((a, b) => appels.Add(new object[] { a, b })) }.GetDelegate())(true, "");
            ((ProxyHttp.ProgressionChangeHandler)new CWLDelegate_void_ProxyHttp_ProgressionChangeHandler_long_long { Procedure = (Action<long, long>)((a, b) => appels.Add(new object[] { a, b })) }.GetDelegate())(100, 40);
            ((ProxyBRIDATOLog.eveTrace)new CWLDelegate_void_ProxyBRIDATOLog_eveTrace_string { Procedure = (Action<string>)(a => appels.Add(new object[] { a })) }.GetDelegate())("log");
            ((ProxyDescriptionModele.InitialisationProgressionHandler)new CWLDelegate_void_ProxyDescriptionModele_InitialisationProgressionHandler_int { Procedure = (Action<int>)(a => appels.Add(new object[] { a })) }.GetDelegate())(5);
            ((ProxyDescriptionModele.IncrementerProgressionHandler)new CWLDelegate_void_ProxyDescriptionModele_IncrementerProgressionHandler_int_string { Procedure = (Action<int, string>)((a, b) => appels.Add(new object[] { a, b })) }.GetDelegate())(1, "Table LOG");
            ((ProxyMail.EnvoiEnLotHandler)new CWLDelegate_void_ProxyMail_EnvoiEnLotHandler_int_string_long_long { Procedure = (Action<int, string, long, long>)((a, b, c, d) => appels.Add(new object[] { a, b, c, d })) }.GetDelegate())(2, "envoyé", 10, 20);
            // This adapter is called only in the assertions below. Its procedure compares the two
            // strings, so those calls show that the return value passes through.
            BRIDATOCryptographie.ZipCrypte zip = (BRIDATOCryptographie.ZipCrypte)new CWLDelegate_bool_BRIDATOCryptographie_ZipCrypte_string_string { Procedure = (Func<string, string, bool>)((a, b) => a == b) }.GetDelegate();

            // Expected values carry the handler's parameter types: 100L and 40L are long while 5
            // stays int. A boxed int 100 is not equal to a boxed long 100, so a type mismatch
            // would fail here.
            Assert.Equal(new object[][] {
                new object[0], new object[] { branche }, new object[] { "1", "Documents" }, new object[] { "2" }, new object[] { "3" },
                new object[] { "trace" }, new object[] { true, "" }, new object[] { 100L, 40L }, new object[] { "log" }, new object[] { 5 },
                new object[] { 1, "Table LOG" }, new object[] { 2, "envoyé", 10L, 20L } }, appels);
            Assert.True(zip("a", "a"));
            Assert.False(zip("a", "b"));
        }

        [Fact]
        public void La_trace_d_un_proxy_atteint_la_procedure_abonnee()
        {
            // The returned name is the database that Connect opens below.
            string nom = Serveur.NouvelleBaseClient("bridato_test_trace_wl");
            ProxyCnx cnx = new ProxyCnx();
            // The connection's last error text is the failure message, so a failed connect shows
            // its cause.
            Assert.True(cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), cnx.errDernierMessageErreur);
            List<string> traces = new List<string>();
            ProxyAdresse adresse = new ProxyAdresse(cnx);
            // Procedure is the traces.Add method group, and the delegate is cast to the event type
            // before it is added with +=.
            adresse.evetrace += (ProxyBRIDATOLog.eveTrace)new CWLDelegate_void_ProxyBRIDATOLog_eveTrace_string { Procedure = (Action<string>)traces.Add }.GetDelegate();
            adresse.Log(true);
            adresse.RecupererFormesJuridiques();
            // Passes if at least one trace starts with the SQL prefix and mentions
            // FORME_JURIDIQUE.
            Assert.Contains(traces, t => t.StartsWith("ProxyWDL - Metier : SQL") && t.Contains("FORME_JURIDIQUE"));
            cnx.Quit();
        }
    }
}
