using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet Genre dans la base DiaClient 
    /// </summary>
    [BRIDATOAttributTableBdd("GENRE")]
    public class BRIDATOEnrGenre : BRIDATOEnr
    {


        /// <summary>
        /// Code de l'espèce(n'est plus utilisé. Il sert actuellement au « copier » pour l'optimisation de la recherche)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_CODE",
                                true,              //suit le store
                                lineaire:94,
                                colonne:10)]
        private string private_sCode = "";
        /// <summary>
        /// Le libelle de l'espèce
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_LIBELLE",
                                lineaire: 94,
                                colonne:50)]
        private string private_sLibelle = "";
        /// <summary>
        /// indique si l'expéce des clients (à mettre à true) 
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_B_CLIENT",
                                false,
                                "true",
                                lineaire: 1)]
        private bool private_bClient = false;
        /// <summary>
        /// indique si l'expèce est celui des sous-traitant (à mettre à true) 
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_B_SOUSTRAITANT",
                                false,
                                "false",
                                lineaire: 1)]
        private bool private_bSoustraitant = false;
        /// <summary>
        /// Indique si l'expèce est celui des fourniseeurs (à mettre à true) 
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_B_FOURNISSEUR",
                                false,
                                "false",
                                lineaire: 1)]
        private bool private_bFournisseur = false;
        [BRIDATOAttributRubriqueBdd("GENRE_B_CONSEIL",
                                lineaire: 16)]
        private bool private_bConseil = false;
        [BRIDATOAttributRubriqueBdd("GENRE_B_OGA",
                                lineaire: 16)]
        private bool private_bOga = false;
        [BRIDATOAttributRubriqueBdd("GENRE_B_SIE",
                                lineaire: 16)]
        private bool private_bSie = false;
        /// <summary>
        /// indique si l'espèce est celui des banques (à mettre à true)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_B_BANQUE",
                                lineaire: 350)]
        private bool private_bBanque = false;
        [BRIDATOAttributRubriqueBdd("VUEIGED_ID",
                                lineaire: 550)]
        private long private_idVueiged = 0;

        /// <summary>
        /// Enregistrement de la table GENRE dans la base DiaClient
        /// </summary>
        public BRIDATOEnrGenre() : base() { }
        /// <summary>
        /// Links the record back to its table class, BRIDATOTableGenre, which is not declared in
        /// this file.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableGenre); }
        public override string ToString()
        {
            // The code is the display text; it is never null because every setter stores "" in
            // place of null.
            return private_sCode.ToString();
        }
        /// <summary>
        /// Code de l'espèce(n'est plus utilisé. Il sert actuellement au « copier » pour l'optimisation de la recherche)
        /// </summary>
        public string sCode
        {
            set
            {
                // Null is stored as "", so a null and an empty value never differ and no change is
                // logged.
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sCode)
                {
                    // Cut to the 10-character column; a 14-character code keeps its first 10. The
                    // compare runs before the cut, so a long value equal in its first 10
                    // characters still logs a change.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sCode = value;
                    AjouteHistoriqueModification(nameof(private_sCode));
                }
            }
            get
            {
                return private_sCode;
            }
        }

        /// <summary>
        /// Le libelle de l'espèce
        /// </summary>
        public string sLibelle
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sLibelle)
                {
                    // Cut to the 50-character column; a 60-character label keeps its first 50.
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification(nameof(private_sLibelle));
                }
            }
            get
            {
                return private_sLibelle;
            }
        }

        /// <summary>
        /// indique si l'expéce des clients (à mettre à true) 
        /// </summary>
        public bool bClient
        {
            set
            {
                // The flags are separate fields with no check between them, so one row can have
                // several flags set at once or none.
                if (value != private_bClient)
                {
                    private_bClient = value;
                    // A change is logged only when the value really changes, so setting the same
                    // value again leaves the record unmodified.
                    AjouteHistoriqueModification(nameof(private_bClient));
                }
            }
            get
            {
                return private_bClient;
            }
        }

        /// <summary>
        /// indique si l'expèce est celui des sous-traitant (à mettre à true) 
        /// </summary>
        public bool bSoustraitant
        {
            set
            {
                if (value != private_bSoustraitant)
                {
                    private_bSoustraitant = value;
                    AjouteHistoriqueModification(nameof(private_bSoustraitant));
                }
            }
            get
            {
                return private_bSoustraitant;
            }
        }

        /// <summary>
        /// Indique si l'expèce est celui des fourniseeurs (à mettre à true) 
        /// </summary>
        public bool bFournisseur
        {
            set
            {
                if (value != private_bFournisseur)
                {
                    private_bFournisseur = value;
                    AjouteHistoriqueModification(nameof(private_bFournisseur));
                }
            }
            get
            {
                return private_bFournisseur;
            }
        }

        public bool bConseil
        {
            set
            {
                // Same pattern as the other flags: a change is logged only on a real change, and
                // nothing ties this flag to the others.
                if (value != private_bConseil)
                {
                    private_bConseil = value;
                    AjouteHistoriqueModification(nameof(private_bConseil));
                }
            }
            get
            {
                return private_bConseil;
            }
        }

        public bool bOga
        {
            set
            {
                // Same pattern as the other flags: a change is logged only on a real change, and
                // nothing ties this flag to the others.
                if (value != private_bOga)
                {
                    private_bOga = value;
                    AjouteHistoriqueModification(nameof(private_bOga));
                }
            }
            get
            {
                return private_bOga;
            }
        }

        public bool bSie
        {
            set
            {
                // Same pattern as the other flags: a change is logged only on a real change, and
                // nothing ties this flag to the others.
                if (value != private_bSie)
                {
                    private_bSie = value;
                    AjouteHistoriqueModification(nameof(private_bSie));
                }
            }
            get
            {
                return private_bSie;
            }
        }

        /// <summary>
        /// indique si l'espèce est celui des banques (à mettre à true)
        /// </summary>
        public bool bBanque
        {
            set
            {
                // Same pattern as the other flags: a change is logged only on a real change, and
                // nothing ties this flag to the others.
                if (value != private_bBanque)
                {
                    private_bBanque = value;
                    AjouteHistoriqueModification(nameof(private_bBanque));
                }
            }
            get
            {
                return private_bBanque;
            }
        }

        public long idVueiged
        {
            set
            {
                // Any long is stored with no check; 0 is the starting value of a new record.
                if (value != private_idVueiged)
                {
                    private_idVueiged = value;
                    AjouteHistoriqueModification(nameof(private_idVueiged));
                }
            }
            get
            {
                return private_idVueiged;
            }
        }

    }
}
