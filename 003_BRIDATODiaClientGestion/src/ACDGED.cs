/*
 * Builds the SQL filter fragment, sort order, row limit and readable label for a document search.
 * BRIDATOGedFiltre holds the top-level settings and hands the rest to BRIDATOGedFiltreAvance and
 * the specific and classification-plan filters. Each getConditionSQL returns a chain of " AND ..."
 * clauses, so the caller must append it after an existing condition. calculLibelle walks the same
 * filters in the same order to describe the search. Calling getConditionSQL on the advanced filter
 * can clear sDateDeb, so a label computed afterwards can differ from one computed before.
 */
using Newtonsoft.Json;
using BRIDATO.Util;
using BRIDATO.SQL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOGedFiltre
    {
        /// <summary>
        /// Not serialized with the filter; it is reassigned on every getConditionSQL call and holds
        /// the connection used last.
        /// </summary>
        [NonSerialized]
        private BRIDATOBddCnx _cnx;
        /// <summary>
        /// Zero means no limit and getLimit returns an empty string; 50 gives "LIMIT 50".
        /// </summary>
        public int nbDoc = 0;
        /// <summary>
        /// getOrderBy returns this string as is, so it must be a valid ORDER BY column list for the
        /// search query.
        /// </summary>
        public string orderBy = "DOCUMENT.DOC_DATE_CREAT DESC";
        public string sExoCode;
        public bool Criteres;
        public string sRechercheFullText;
        public BRIDATOGedFiltreAvance filtreAvance;
        public Gestion.GED.Filtre.BRIDATOGedFiltreSpecifique filtreSpecifique;
        public BRIDATOGedFiltreCriterePlanDeClassement filtrePlanDeClassement;
        public Gestion.GED.Filtre.BRIDATOGedFiltrePlanDeClassement filtrePDC;

        public BRIDATOGedFiltre()
        {
        }
        /// <summary>
        /// Adds the exercise, then full-text words, then the advanced, specific and plan filters.
        /// Each piece starts with " AND ", so the result is "" when nothing is set. For example,
        /// sExoCode "E1" alone gives " AND DOC_ARBO_ADR.EXO_CODE=" plus the quoted "E1".
        /// </summary>
        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            _cnx = cnx;
            BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(_cnx);
            string sql = "";

            if (!string.IsNullOrEmpty(sExoCode))
            {
                sql += " AND DOC_ARBO_ADR.EXO_CODE=" + chaineSQL.Quote(sExoCode);
            }

            if (!string.IsNullOrEmpty(sRechercheFullText))
            {
                // The group opens with the constant 1 so that each word can add its own AND. Every
                // word must then match at least one column. For "abc def" the result is " AND ( 1
                // AND (0 OR ...'%abc%'...) AND (0 OR ...'%def%'...))".
                sql += " AND ( 1 ";
                // Two spaces in a row yield an empty word. Its pattern '%%' matches any non-null
                // column value, so that word narrows nothing.
                foreach (string sMot in sRechercheFullText.Split(' '))
                {
                    sql += " AND (" + matchAgainst(sMot) + ")";
                }
                sql += ")";
            }

            if (filtreAvance != null)
            {
                sql += filtreAvance.getConditionSQL(cnx);
            }

            if (filtreSpecifique != null)
            {
                sql += filtreSpecifique.getConditionSQL(cnx);
            }

            if (filtrePDC != null)
            {
                sql += filtrePDC.getConditionSQL(cnx);
            }
            return sql;
        }

        /// <summary>
        /// True only when the advanced filter has a criterion array holding at least one element; a
        /// null filter, null array or empty array all give false.
        /// </summary>
        internal bool isFiltreAvecCritere()
        {
            if (filtreAvance == null) return false;
            if ((filtreAvance.filtreCritere != null) && (filtreAvance.filtreCritere.criteres != null)
                && (filtreAvance.filtreCritere.criteres.Count() > 0)) return true;
            return false;
        }
        /// <summary>
        /// Reads filtrePlanDeClassement, not filtrePDC, which is the one getConditionSQL uses.
        /// </summary>
        internal bool isFiltreAvecPlanDeClassement()
        {
            if (filtrePlanDeClassement == null) return false;
            if ((filtrePlanDeClassement.criteres != null) && (filtrePlanDeClassement.criteres.Count() > 0)) return true;
            return false;
        }
        internal bool isFiltreFullText()
        {
            return !string.IsNullOrEmpty(sRechercheFullText);
        }
        /// <summary>
        /// Each part ends with a comma, so a non-empty label keeps a trailing comma. For example,
        /// sExoCode "E1" alone gives "Exercice=E1,".
        /// </summary>
        internal string calculLibelle()
        {
            string libelle = "";
            if (!string.IsNullOrEmpty(sExoCode))
            {
                libelle += "Exercice=" + sExoCode + ",";
            }
            if (!string.IsNullOrEmpty(sRechercheFullText))
            {
                libelle += "Contient " + sRechercheFullText + ",";
            }
            if (filtreAvance != null)
            {
                libelle += filtreAvance.calculLibelle();
            }
            if (filtreSpecifique != null)
            {
                libelle += filtreSpecifique.calculLibelle();
            }
            if (filtrePDC != null)
            {
                libelle += filtrePDC.calculLibelle();
            }
            // Only when every part contributed nothing, including empty labels from the
            // sub-filters.
            if (libelle == "") libelle = "Aucun filtre";
            return libelle;
        }
        /// <summary>
        /// Non-zero values are written unchecked, so a negative nbDoc also produces a LIMIT clause.
        /// </summary>
        internal string getLimit()
        {
            if (nbDoc == 0) return "";
            return "LIMIT " + nbDoc.ToString();
        }
        internal string getOrderBy()
        {
            return orderBy;
        }
        /// <summary>
        /// The chain starts at "0" so every term can be joined with " OR ", and the group stays
        /// false until some column matches. The word goes through BRIDATOChaine.valideCharacteres
        /// before it is inlined between wildcards. One column belongs to DOC_MEMO, so the query
        /// using this fragment must expose that table.
        /// </summary>
        private string matchAgainst(string sMot)
        {
            string sMatchAgainst = "0";
            List<string> liste = new List<string>(new string[] {
                            "DOCUMENT.DOC_NOM", "DOCUMENT.COL_CODE", "DOCUMENT.DOC_TYPE", "DOCUMENT.DOC_DATE_CREAT"
                            , "DOCUMENT.DOC_MEMO_MOTSCLEF", "DOCUMENT.DOC_MEMO_SUJET","DOCUMENT.DOC_MEMO_COMMENT","DOCUMENT.DOC_CHRONO"
                            , "DOCUMENT.DOC_ORIGINE","DOC_MEMO.DOC_MEMO_TEXT"
                        }
            );
            foreach (var ii in liste)
            {
                sMatchAgainst += " OR " + ii + " like '%" + BRIDATOChaine.valideCharacteres(sMot) + "%'";
            }
            return sMatchAgainst;
        }
    }

    /// <summary>
    /// Classe contenant les filtres de recherche de documents dans la GED
    /// </summary>
    [Serializable]
    public class BRIDATOGedFiltreAvance
    {
        public BRIDATOGedFiltreExercice filtreExercice;
        public BRIDATOGedFiltreCritere filtreCritere;
        /// <summary>
        /// Compared with the first 8 characters of DOC_DATE_CREAT and parsed as AAAAMMJJ for the
        /// label, so it is expected in that format.
        /// </summary>
        public string sDateDeb;
        public string sDateFin;
        /// <summary>
        /// Unlike the creation dates, these are compared with the whole DOC_DATE_MODIF value, with
        /// no truncation.
        /// </summary>
        public string sDateModifDeb;
        public string sDateModifFin;
        public string sNomDocument;
        /// <summary>
        /// The chrono range applies only when both bounds are set; a single bound is ignored in
        /// both the SQL and the label.
        /// </summary>
        public string sNumChronoDeb;
        public string sNumChronoFin;

        /// <summary>
        /// -1 means no filter on the signature type. 0 is also accepted even when it is not defined
        /// in BRIDATOEnumTypeSignature.
        /// </summary>
        private int signature = -1;

        public int iSignature
        {
            get { return signature; }
            set
            {
                // Same accepted range as Signatures: -1, 0, or a defined BRIDATOEnumTypeSignature
                // value. Anything else throws.
                if ((value != -1) && (value != 0) && !Enum.IsDefined(typeof(BRIDATOEnumTypeSignature), value))
                    throw new BRIDATOException("BRIDATOGedFiltreAvance : La valeur de iSignature n'est pas valide : " + value);
                signature = value;
            }
        }
        public string sTypeDoc;
        /// <summary>
        /// Applied in addition to sTypeDoc. When both are set, a document must match the single
        /// type and also be in the list.
        /// </summary>
        public string[] sTypeDocs;
        public string sCodeCollabAuteur;
        public string sCodeServiceAuteur;
        /// <summary>
        /// 0 leaves diffusability unfiltered, 1 keeps diffusable documents, 2 keeps non-diffusable
        /// ones; any other value adds nothing. iPartage follows the same pattern, using presence in
        /// doc_web.
        /// </summary>
        public int iDiffusabilite = 0;
        public int iPartage = 0;
        /// <summary>
        /// Pas de vérification annexe de données, donc pas que les docs à valider, les non à valider ou les non validés
        /// </summary>
        public int iValidation = 0;

        /// <summary>
        /// Set only through Signatures, which checks every element before storing the array.
        /// </summary>
        private int[] _signatures;
        public int[] Signatures
        {
            get { return _signatures; }
            set
            {
                // All elements are validated before anything is assigned, so one bad value leaves
                // both the array and iSignature unchanged. A null value makes the foreach throw.
                foreach (var v in value)
                {
                    if ((v != -1) && (v != 0) && !Enum.IsDefined(typeof(BRIDATOEnumTypeSignature), v))
                        throw new BRIDATOException("BRIDATOGedFiltreAvance : Une des valeurs de tabSignature n'est pas valide : " + v);
                }
                
                // Réinitialisation pour éviter que la valeur de signature persiste lorsqu'on renseigne Signatures[]
                iSignature = -1;

                // Setting iSignature after this does not clear the array. With Signatures {2,3}
                // and then iSignature 1, the SQL gets "=1" and "IN (2,3)" together.
                _signatures = value;
            }
        }

        public BRIDATOGedFiltreAvance()
        {
        }
        /// <summary>
        /// Renvoie la condition where dse la requete SQL
        /// </summary>
        /// <returns></returns>
        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            // Clauses are appended in a fixed order, each starting with " AND ". Validation
            // values: 1 to validate, 2 validated (non-empty validator code), 3 neither.
            BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(cnx);
            string sql = "";
            if (filtreCritere != null && filtreCritere.criteres != null)
            {
                //Spécial DIFFUEMP
                if (filtreCritere.criteres.Length == 1 && filtreCritere.criteres[0].codeCritere == "DIFFUEMP")
                {
                    BRIDATOTableDoc_crit tDoc_Crit = new BRIDATOTableDoc_crit(cnx);
                    var d_daaids = tDoc_Crit.getDocumentsDIFFUEMPetACTPAIE(sDateDeb);
                    sql += " AND " + chaineSQL.construitConditionIn(d_daaids, "DOC_ARBO_ADR.DAA_ID");
                    sDateDeb = null;
                }
                else
                {
                    sql += filtreCritere.getConditionSQL(cnx);
                }
            }
            if (filtreExercice != null)
            {
                sql += filtreExercice.getConditionSQL(cnx);
            }
            switch (iDiffusabilite)
            {
                case 1:
                    sql += " AND DOCUMENT.DOC_B_DIFFUSABLE=1";
                    break;
                case 2:
                    sql += " AND DOCUMENT.DOC_B_DIFFUSABLE=0";
                    break;
            }
            switch (iPartage)
            {
                // daa_id is unqualified here, so it must resolve to a single column in the query
                // this fragment joins.
                case 1: sql += " AND daa_id IN (select daa_id FROM doc_web)"; break;
                case 2: sql += " AND daa_id NOT IN (select daa_id FROM doc_web)"; break;
            }
            switch (iValidation)
            {
                case 1:
                    sql += " AND DOCUMENT.DOC_B_AVALIDER=1";
                    break;
                case 2:
                    sql += " AND DOCUMENT.COL_CODE_VALID<>''";
                    break;
                case 3:
                    sql += " AND DOCUMENT.DOC_B_AVALIDER=0 AND DOCUMENT.COL_CODE_VALID=''";
                    break;
            }
            // -1 means no filter; 0 and the defined enum values pass through as an integer
            // comparison.
            if (iSignature != -1)
            {
                sql += " AND DOCUMENT.DOC_I_TYPE_SIGNATURE=" + iSignature;
            }
            if (Signatures != null && Signatures.Length != 0)
            {
                // The ints are widened to a long[] for construitConditionIn.
                sql += " AND " + chaineSQL.construitConditionIn(Signatures.Select(x => (long)x).ToList()
                    .ToArray(), "DOCUMENT.DOC_I_TYPE_SIGNATURE");
            }
            if (!string.IsNullOrEmpty(sCodeCollabAuteur))
            {
                sql += " AND DOCUMENT.COL_CODE=" + chaineSQL.Quote(sCodeCollabAuteur);
            }
            if (!string.IsNullOrEmpty(sCodeServiceAuteur))
            {
                // Passed as a sub-select, so construitConditionIn receives SQL text rather than a
                // list of values. Documents are kept whose author is any collaborator of the
                // service.
                string sqlAuteur = "SELECT COL_CODE FROM COLLAB WHERE SERV_CODE = " + chaineSQL.Quote(sCodeServiceAuteur);
                sql += " AND " + chaineSQL.construitConditionIn(sqlAuteur, "DOCUMENT.COL_CODE");
            }

            // The equal case can only be reached with both dates non-empty, since the guard needs
            // one set. Equal bounds give "=", two different bounds give BETWEEN, and a single
            // bound gives >= or <=.
            if (!string.IsNullOrEmpty(sDateDeb) || !string.IsNullOrEmpty(sDateFin))
            {
                if (sDateDeb == sDateFin)
                {
                    sql += " AND LEFT(DOCUMENT.DOC_DATE_CREAT,8) = " + chaineSQL.Quote(sDateDeb);
                }
                else if (!string.IsNullOrEmpty(sDateDeb) && !string.IsNullOrEmpty(sDateFin))
                {
                    sql += " AND LEFT(DOCUMENT.DOC_DATE_CREAT,8) between " + chaineSQL.Quote(sDateDeb) + " AND " + chaineSQL.Quote(sDateFin);
                }
                else if (!string.IsNullOrEmpty(sDateDeb))
                {
                    sql += " AND LEFT(DOCUMENT.DOC_DATE_CREAT,8) >= " + chaineSQL.Quote(sDateDeb);
                }
                else
                {
                    sql += " AND LEFT(DOCUMENT.DOC_DATE_CREAT,8) <= " + chaineSQL.Quote(sDateFin);
                }
            }

            if (!string.IsNullOrEmpty(sDateModifDeb) || !string.IsNullOrEmpty(sDateModifFin))
            {
                if (sDateModifDeb == sDateModifFin)
                {
                    sql += " AND DOCUMENT.DOC_DATE_MODIF = " + chaineSQL.Quote(sDateModifDeb);
                }
                else if (!string.IsNullOrEmpty(sDateModifDeb) && !string.IsNullOrEmpty(sDateModifFin))
                {
                    sql += " AND DOCUMENT.DOC_DATE_MODIF BETWEEN " + chaineSQL.Quote(sDateModifDeb) + " AND " + chaineSQL.Quote(sDateModifFin);
                }
                else if (!string.IsNullOrEmpty(sDateModifDeb))
                {
                    sql += " AND DOCUMENT.DOC_DATE_MODIF >= " + chaineSQL.Quote(sDateModifDeb);
                }
                else
                {
                    sql += " AND DOCUMENT.DOC_DATE_MODIF <= " + chaineSQL.Quote(sDateModifFin);
                }
            }

            if (!string.IsNullOrEmpty(sNomDocument))
            {
                // The wildcards are added before quoting, so the name is matched anywhere inside
                // DOC_NOM.
                sql += " AND DOCUMENT.DOC_NOM LIKE " + chaineSQL.Quote("%" + sNomDocument + "%");
            }
            if (!string.IsNullOrEmpty(sNumChronoDeb) && !string.IsNullOrEmpty(sNumChronoFin))
            {
                sql += " AND DOCUMENT.DOC_CHRONO between " + chaineSQL.Quote(sNumChronoDeb) + " AND " + chaineSQL.Quote(sNumChronoFin);
            }
            if (!string.IsNullOrEmpty(sTypeDoc))
            {
                sql += " AND DOCUMENT.DOC_TYPE=" + chaineSQL.Quote(sTypeDoc);
            }
            if (sTypeDocs != null && sTypeDocs.Length != 0)
            {
                sql += " AND " + chaineSQL.construitConditionIn(sTypeDocs, "DOCUMENT.DOC_TYPE");
            }
            return sql;
        }

        /// <summary>
        /// Pieces start with a space and end with a comma. The Signatures array, the DIFFUEMP
        /// special case and sTypeDocs' order are not reflected beyond what is appended here.
        /// </summary>
        internal string calculLibelle()
        {
            string libelle = "";
            if (filtreCritere != null)
            {
                libelle += filtreCritere.calculLibelle();
            }
            if (filtreExercice != null)
            {
                libelle += filtreExercice.calculLibelle();
            }
            switch (iDiffusabilite)
            {
                case 1:
                    libelle += " Diffusable,";
                    break;
                case 2:
                    libelle += " Non diffusable,";
                    break;
            }
            switch (iPartage)
            {
                case 1: libelle += " Partagé,"; break;
                case 2: libelle += " Non partagé,"; break;
            }
            switch (iValidation)
            {
                case 1:
                    libelle += " A valider,";
                    break;
                case 2:
                    libelle += " Validé,";
                    break;
                case 3:
                    libelle += " A ne pas valider,";
                    break;
            }
            if (iSignature != -1)
            {
                // Values without a case, such as 6 or 16, fall to default and add nothing to the
                // label, although the SQL still filters on them.
                switch (iSignature)
                {
                    case 0:
                        libelle += " Non signés,";
                        break;
                    case 1:
                        libelle += " Signés,";
                        break;
                    case 2:
                        libelle += " Scellés,";
                        break;
                    case 3:
                        libelle += " Contre signés,";
                        break;
                    case 4:
                        libelle += " A signer,";
                        break;
                    case 5:
                        libelle += " En cours de signature,";
                        break;
                    case 7:
                        libelle += " En erreur de signature,";
                        break;
                    case 8:
                        libelle += " En brouillon signature,";
                        break;
                    case 9:
                        libelle += " En préparation de signature,";
                        break;
                    case 10:
                        libelle += " En cours de scellement,";
                        break;
                    case 11:
                        libelle += " En erreur de scellement,";
                        break;
                    case 12:
                        libelle += " En brouillon scellement,";
                        break;
                    case 13:
                        libelle += " En préparation de scellement,";
                        break;
                    case 14:
                        libelle += " A sceller ultérieurement,";
                        break;
                    case 15:
                        libelle += " A signer ultérieurement,";
                        break;
                    default:
                        break;
                }
            }
            if (!string.IsNullOrEmpty(sCodeCollabAuteur))
            {
                libelle += " Auteur=" + sCodeCollabAuteur + ",";
            }
            if (!string.IsNullOrEmpty(sCodeServiceAuteur))
            {
                libelle += " Service=" + sCodeServiceAuteur + ",";
            }

            // Both dates are parsed as AAAAMMJJ. After a DIFFUEMP getConditionSQL call, sDateDeb
            // is null, so only the end-date wording can appear.
            if (!string.IsNullOrEmpty(sDateDeb) && !string.IsNullOrEmpty(sDateFin))
            {
                if (sDateDeb == sDateFin)
                {
                    libelle += " Créé le " + BRIDATODate.DateChaineVersDateTime(sDateDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
                }
                else
                {
                    libelle += " Créé entre le " + BRIDATODate.DateChaineVersDateTime(sDateDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + " et le " + BRIDATODate.DateChaineVersDateTime(sDateFin, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
                }
            }
            else if (!string.IsNullOrEmpty(sDateDeb))
            {
                libelle += " Créé depuis le " + BRIDATODate.DateChaineVersDateTime(sDateDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
            }
            else if (!string.IsNullOrEmpty(sDateFin))
            {
                libelle += " Créé jusqu'au " + BRIDATODate.DateChaineVersDateTime(sDateFin, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
            }

            // The same four cases as the creation dates, applied to the modification bounds.
            if (!string.IsNullOrEmpty(sDateModifDeb) && !string.IsNullOrEmpty(sDateModifFin))
            {
                if (sDateModifDeb == sDateModifFin)
                {
                    libelle += " Modifié le " + BRIDATODate.DateChaineVersDateTime(sDateModifDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
                }
                else
                {
                    libelle += " Modifié entre le " + BRIDATODate.DateChaineVersDateTime(sDateModifDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + " et le " + BRIDATODate.DateChaineVersDateTime(sDateModifFin, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
                }
            }
            else if (!string.IsNullOrEmpty(sDateModifDeb))
            {
                libelle += " Modifié depuis le " + BRIDATODate.DateChaineVersDateTime(sDateModifDeb, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
            }
            else if (!string.IsNullOrEmpty(sDateModifFin))
            {
                libelle += " Modifié jusqu'au " + BRIDATODate.DateChaineVersDateTime(sDateModifFin, BRIDATODate.Format.AAAAMMJJ).ToShortDateString() + ",";
            }

            if (!string.IsNullOrEmpty(sNomDocument))
            {
                libelle += " Nom contient " + sNomDocument + ",";
            }
            if (!string.IsNullOrEmpty(sNumChronoDeb) && !string.IsNullOrEmpty(sNumChronoFin))
            {
                libelle += " Chrono entre le " + sNumChronoDeb + " et le " + sNumChronoFin + ",";
            }
            if (!string.IsNullOrEmpty(sTypeDoc))
            {
                libelle += " Type=" + sTypeDoc + ",";
            }
            if (sTypeDocs != null && sTypeDocs.Length != 0)
            {
                // Lists every type separated by ", ", e.g. {"A","B"} gives " Type(s)=A, B,".
                libelle += " Type(s)=" + string.Join(", ", sTypeDocs) + ",";
            }
            return libelle;
        }
    }
}
