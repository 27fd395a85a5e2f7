using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier.Entite
{
    /// <summary>
    /// Comptes de télédéclaration d'un dossier ou d'un cabinet ; un compte absent est null.
    /// </summary>
    public class BRIDATOEntiteCompteTeledeclaration
    {
        public BRIDATOEntiteCompteJeDeclare JeDeclare { get; set; }
        public BRIDATOEntiteCompteNetEntreprise NetEntreprise { get; set; }
    }

    /// <summary>Compte du portail jedeclare.com.</summary>
    public class BRIDATOEntiteCompteJeDeclare
    {
        public string Login { get; set; } = "";
        public string MotDePasse { get; set; } = "";
    }

    /// <summary>
    /// Compte déclarant net-entreprises.fr d'un dossier (SIRET du dossier) ou d'un cabinet.
    /// </summary>
    public class BRIDATOEntiteCompteNetEntreprise
    {
        public BRIDATOEntiteCompteNetEntreprise()
        {
        }

        public BRIDATOEntiteCompteNetEntreprise(BRIDATOEnrAdresse dossier)
        {
            Siret = dossier?.sSiret ?? "";
        }

        public BRIDATOEntiteCompteNetEntreprise(BRIDATOEnrSociete cabinet)
        {
        }

        public string Siret { get; set; } = "";
        public string Nom { get; set; } = "";
        public string Prenom { get; set; } = "";
        public string MotDePasse { get; set; } = "";
        public BRIDATOEnumRegimeNetEntreprise Regime { get; set; } = BRIDATOEnumRegimeNetEntreprise.General;
        /// <summary>Vrai : serveur de test de net-entreprises, faux : serveur réel.</summary>
        public bool ServeurDeTest { get; set; }
    }
}
