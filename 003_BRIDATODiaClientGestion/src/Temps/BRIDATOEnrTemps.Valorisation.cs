using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Rubriques de valorisation d'un temps (table TEMPS) : prestation, quantité ou durée saisies, prix unitaires
    /// et valeurs au prix de revient (tarif du collaborateur) et au prix de vente (grille des tarifs)
    /// </summary>
    public partial class BRIDATOEnrTemps
    {
        [BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sPrestCode = "";
        [BRIDATOAttributRubriqueBdd("TEMPS_M_QTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rQte;
        [BRIDATOAttributRubriqueBdd("TEMPS_DUREE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private double private_rDuree;
        [BRIDATOAttributRubriqueBdd("TEMPS_M_PU_PRC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rPuPrc;
        [BRIDATOAttributRubriqueBdd("TEMPS_M_PRC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rPrc;
        [BRIDATOAttributRubriqueBdd("TEMPS_M_PU_PRV", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rPuPrv;
        [BRIDATOAttributRubriqueBdd("TEMPS_M_PRV", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rPrv;

        /// <summary>Code de la prestation</summary>
        public string sPrestCode
        {
            get { return private_sPrestCode; }
            set { value = value ?? ""; if (value != private_sPrestCode) { private_sPrestCode = value; AjouteHistoriqueModification("private_sPrestCode"); } }
        }

        /// <summary>Quantité saisie</summary>
        public decimal rQte
        {
            get { return private_rQte; }
            set { if (value != private_rQte) { private_rQte = value; AjouteHistoriqueModification("private_rQte"); } }
        }

        /// <summary>Durée saisie, en heures</summary>
        public double rDuree
        {
            get { return private_rDuree; }
            set { if (value != private_rDuree) { private_rDuree = value; AjouteHistoriqueModification("private_rDuree"); } }
        }

        /// <summary>Prix de revient unitaire retenu</summary>
        public decimal rPuPrc
        {
            get { return private_rPuPrc; }
            set { if (value != private_rPuPrc) { private_rPuPrc = value; AjouteHistoriqueModification("private_rPuPrc"); } }
        }

        /// <summary>Valeur au prix de revient</summary>
        public decimal rPrc
        {
            get { return private_rPrc; }
            set { if (value != private_rPrc) { private_rPrc = value; AjouteHistoriqueModification("private_rPrc"); } }
        }

        /// <summary>Prix de vente unitaire retenu</summary>
        public decimal rPuPrv
        {
            get { return private_rPuPrv; }
            set { if (value != private_rPuPrv) { private_rPuPrv = value; AjouteHistoriqueModification("private_rPuPrv"); } }
        }

        /// <summary>Valeur au prix de vente</summary>
        public decimal rPrv
        {
            get { return private_rPrv; }
            set { if (value != private_rPrv) { private_rPrv = value; AjouteHistoriqueModification("private_rPrv"); } }
        }
    }
}
