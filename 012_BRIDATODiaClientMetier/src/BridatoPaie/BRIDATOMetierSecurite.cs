using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier.BridatoPaie.Securite
{
    /// <summary>Profil d'accès aux dossiers (PROFILACC_ARBO) : code, libellé, profil parent ("" à la racine)</summary>
    public class BRIDATOObjetProfil
    {
        public string sCode = "";
        public string sLibelle = "";
        public string sCodeParent = "";
    }

    /// <summary>
    /// Sécurité des dossiers de paie : profils d'accès des dossiers (PROFILACC_ARBO, PROFILACC_ADRESSE). Les profils
    /// sont gardés en cache pour le processus : chargés de la base de gestion à la construction d'un
    /// BRIDATOMetierSecurite et à la création ou mise à jour d'un dossier de paie (BRIDATOMetierPaieExpert).
    /// </summary>
    public class BRIDATOMetierSecurite
    {
        private static readonly object verrou = new object();
        private static BRIDATOObjetProfil[] profils;

        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierSecurite(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new ArgumentNullException(nameof(cnx));
            ChargerProfils(cnx);
        }

        /// <summary>(Re)charge le cache des profils depuis la base de la session, triés par code</summary>
        public static void ChargerProfils(BRIDATOBddDiaClientCnx cnx)
        {
            BRIDATOObjetProfil[] lus = new BRIDATOTableProfilacc_arbo(cnx).SelectEnregistrements()
                .Select(Profil).OrderBy(p => p.sCode, StringComparer.Ordinal).ToArray();
            lock (verrou)
                profils = lus;
        }

        /// <summary>Tous les profils du cache ; erreur s'il n'a jamais été chargé</summary>
        public static IEnumerable<BRIDATOObjetProfil> RecupererProfils()
        {
            lock (verrou)
            {
                if (profils == null)
                    throw new InvalidOperationException("Les profils de sécurité ne sont pas chargés : aucune session n'a ouvert la sécurité des dossiers.");
                return profils.Select(p => new BRIDATOObjetProfil { sCode = p.sCode, sLibelle = p.sLibelle, sCodeParent = p.sCodeParent }).ToArray();
            }
        }

        /// <summary>
        /// Profil d'accès du dossier courant (PROFILACC_ADRESSE) ; le premier par code quand il en a plusieurs,
        /// null quand il n'en a aucun. Erreur sans dossier courant.
        /// </summary>
        public BRIDATOObjetProfil RecupererProfilDossierCourant()
        {
            if (cnx.adresseEnCours == null)
                throw new InvalidOperationException("Un dossier est obligatoire");
            string code = BRIDATO.SQL.ACDSQL.enChaine(cnx.litValeur(
                "SELECT MIN(PROFILACC_CODE) FROM PROFILACC_ADRESSE WHERE ADR_ID = @adr",
                new Dictionary<string, object> { { "@adr", cnx.adresseEnCours.idId } }));
            if (string.IsNullOrEmpty(code))
                return null;
            return RecupererProfils().FirstOrDefault(p => string.Equals(p.sCode, code, StringComparison.OrdinalIgnoreCase))
                ?? new BRIDATOObjetProfil { sCode = code };
        }

        private static BRIDATOObjetProfil Profil(BRIDATOEnrProfilacc_arbo p)
        {
            return new BRIDATOObjetProfil { sCode = p.sCode ?? "", sLibelle = p.sLibelle ?? "", sCodeParent = p.sCodeParent ?? "" };
        }
    }
}
