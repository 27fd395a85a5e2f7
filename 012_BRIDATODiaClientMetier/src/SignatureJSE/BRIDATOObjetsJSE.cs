using System.IO;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>Position du tampon de signature sur la page (signature électronique JSE).</summary>
    public enum BRIDATOEnumPositionJSE
    {
        HAUT_A_GAUCHE = 0,
        HAUT_AU_CENTRE = 1,
        HAUT_A_DROITE = 2,
        BAS_A_GAUCHE = 3,
        BAS_AU_CENTRE = 4,
        BAS_A_DROITE = 5,
    }

    /// <summary>Page (-1 : dernière page) et position du tampon visible.</summary>
    public class BRIDATOPositionTamponJSE
    {
        public int page;
        public BRIDATOEnumPositionJSE position;

        public BRIDATOPositionTamponJSE(int page, BRIDATOEnumPositionJSE position)
        {
            this.page = page;
            this.position = position;
        }
    }

    /// <summary>
    /// Un document à envoyer : soit un document de la GED (daaId, le résultat remplace son contenu), soit un fichier
    /// local (le résultat est écrit dans Destination).
    /// </summary>
    public class BRIDATOFileJSE
    {
        public BRIDATOFileJSE(FileInfo fichier, string nom, long daaId)
        {
            Fichier = fichier;
            Nom = nom;
            DaaId = daaId;
        }

        public BRIDATOFileJSE(FileInfo fichier, string nom, FileInfo destination)
        {
            Fichier = fichier;
            Nom = nom;
            Destination = destination;
        }

        public FileInfo Fichier { get; }
        public string Nom { get; }
        /// <summary>0 pour un fichier local</summary>
        public long DaaId { get; }
        public FileInfo Destination { get; }
    }

    /// <summary>Un signataire (prénom, nom, email, mobile) ; unique par email dans un lot.</summary>
    public class ZalraLinataireJSE
    {
        public string prenom;
        public string nom;
        public string email;
        public string mobile;

        public ZalraLinataireJSE(string prenom, string nom, string email, string mobile)
        {
            this.prenom = prenom;
            this.nom = nom;
            this.email = email;
            this.mobile = mobile;
        }
    }

    /// <summary>Un cabinet (office) du service JSE ouvert au collaborateur.</summary>
    public class BRIDATOCabinetJSE
    {
        public string id = "";
        public string nom = "";
        /// <summary>Le collaborateur détient des jetons pour ce cabinet</summary>
        public bool bAuthentifie;
    }

    /// <summary>Résultat de l'envoi d'un document (signature ou scellement).</summary>
    public class BRIDATORetourSignature
    {
        public long daaId;
        public string nom = "";
        public string officeId = "";
        public string transactionId = "";
        public string documentId = "";
        /// <summary>Statut de la transaction chez JSE : brouillon, en_cours, termine, refuse</summary>
        public string statut = "";
        /// <summary>Fichier écrit (scellement d'un fichier local), sinon vide</summary>
        public string fichierResultat = "";
        public bool bSucces;
        public string message = "";
    }
}
