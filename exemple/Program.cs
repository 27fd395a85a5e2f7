using System;
using System.IO;
using System.Linq;
using ProxyWdl;
using WL;

/// <summary>
/// Fait la part de l'hôte WinDev : met la base à jour depuis les modèles livrés, ouvre une connexion ProxyCnx,
/// la confie à un proxy métier, s'abonne à sa trace par un adaptateur WL, appelle un job, affiche le résultat et quitte.
/// Arguments : utilisateur, mot de passe, serveur, base (root bridato 127.0.0.1 bridato_demo par défaut).
/// </summary>
static class Hote
{
    static int Main(string[] args)
    {
        string user = args.Length > 0 ? args[0] : "root", pass = args.Length > 1 ? args[1] : "bridato";
        string serveur = args.Length > 2 ? args[2] : "127.0.0.1", sBase = args.Length > 3 ? args[3] : "bridato_demo";
        string modeles = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modele");

        // La procédure WLangage de trace de l'hôte, branchée par l'adaptateur WL
        Action<string> procedureTrace = trace => Console.WriteLine("[trace] " + trace);

        ProxyDescriptionModele modele;
        try
        {
            modele = new ProxyDescriptionModele(user, pass, serveur, sBase);
        }
        catch (Exception e)
        {
            // le message du proxy porte aussi la pile de l'erreur : elle n'est pas affichée
            Console.WriteLine(string.Join(Environment.NewLine, e.Message.Split('\n').Where(l => !l.TrimStart().StartsWith("at "))));
            return 1;
        }
        using (modele)
        {
            modele.progressionInitialisationEvent += (ProxyDescriptionModele.InitialisationProgressionHandler)new CWLDelegate_void_ProxyDescriptionModele_InitialisationProgressionHandler_int { Procedure = (Action<int>)(n => Console.WriteLine("Mise à jour de la base : " + n + " étapes")) }.GetDelegate();
            foreach (string ini in new[] { "BRIDATOSQL", "BRIDATODiaClient" })
            {
                string sql = Path.Combine(modeles, ini + ".sql");
                if (!modele.mettreAJourBDD(Path.Combine(modeles, ini + ".ini"), File.Exists(sql) ? sql : null))
                {
                    Console.WriteLine(modele.errmsg + Environment.NewLine + modele.Errmsgcomplet);
                    return 1;
                }
            }
        }

        ProxyCnx cnx = new ProxyCnx();
        if (!cnx.Connect(user, pass, serveur, sBase))
        {
            Console.WriteLine("Connexion impossible : " + cnx.errDernierMessageErreur);
            return 1;
        }
        using (ProxyAdresse adresse = new ProxyAdresse(cnx))
        {
            adresse.evetrace += (ProxyBRIDATOLog.eveTrace)new CWLDelegate_void_ProxyBRIDATOLog_eveTrace_string { Procedure = procedureTrace }.GetDelegate();
            adresse.Log(true);
            var formes = adresse.RecupererFormesJuridiques();
            if (formes == null)
            {
                Console.WriteLine("Erreur : " + adresse.errmsg);
                return 1;
            }
            Console.WriteLine("Formes juridiques :");
            foreach (var forme in formes)
                Console.WriteLine("  " + forme.sCode + " - " + forme.sLibelle);
        }
        cnx.Quit();
        return 0;
    }
}
