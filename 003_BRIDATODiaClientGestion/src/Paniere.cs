/*
 * Provides a filter that turns its fields into an SQL condition on TIDEPOT_ columns, and a node
 * class that groups BRIDATOEnrType_idepot children under a label and totals their document counts.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOFiltreType_idepot
    {
        public long Type;
        public bool TypeParDefaut;

        public List<BRIDATOEnumFamilleType> Familles;

        public bool Dossier;

        public string Limit;
        public BRIDATOFiltreType_idepot()
        {
        }
        /// <summary>
        /// Starts from "1" so that each active criterion can simply append " AND ...". Example:
        /// Type 3 with Dossier set gives "1 AND TIDEPOT_ID=3 AND TIDEPOT_B_COLLAB = 0", and an
        /// untouched filter gives just "1".
        /// </summary>
        public string getConditionSQL(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL cs = new BRIDATOChaineSQL(cnx);
            string retour = "1";
            if (this.Type > 0)
                retour += " AND TIDEPOT_ID=" + this.Type;

            if (this.TypeParDefaut)
                retour += " AND TIDEPOT_B_DEFAUT = 1";

            // Each family is cast to long and handed to construitConditionIn for TIDEPOT_I_TYPE; a
            // null list adds nothing.
            if (this.Familles != null)
                retour += " AND " + cs.construitConditionIn(Familles.Select(T => (long)T).ToArray(), "TIDEPOT_I_TYPE");

            if (this.Dossier)
                retour += " AND TIDEPOT_B_COLLAB = 0";

            return retour;
        }
    }//BRIDATOFiltreType_idepot

    public class BRIDATOModelePaniere
    {
        internal string _sLibelle;

        /// <summary>
        /// Fils du noeud
        /// </summary>
        public BRIDATOEnrType_idepot[] fils;
        public string sLibelle
        {
            get
            {
                return this._sLibelle;
            }
        }
        /// <summary>
        /// Returns 0 when fils is null or empty, otherwise the sum of each child's inbDoc.
        /// </summary>
        public int inbDoc
        {
            get
            {
                if (this.fils == null || this.fils.Length == 0)
                    return 0;

                return this.fils.Sum(T => T.inbDoc);
            }
        }
    }//BRIDATOModelePaniere
}//BRIDATO.DiaClient.Gestion
