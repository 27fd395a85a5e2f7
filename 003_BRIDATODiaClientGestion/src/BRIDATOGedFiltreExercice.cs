/*
 * Builds a SQL condition on DOC_ARBO_ADR.EXO_CODE that restricts documents to chosen exercises of
 * one address, plus a matching label. The constructor fixes either a single current exercise code
 * or an explicit list of codes. The boolean properties then choose which exercises relative to the
 * current one are accepted, and whether documents without an exercise are too. getConditionSQL
 * loads the address's exercise list from BRIDATOTableExercice and resolves N+1, N-1 and N-2 by
 * following the sCodePrecedent links between records.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOGedFiltreExercice
    {
        /// <summary>
        /// The address whose exercises getConditionSQL loads.
        /// </summary>
        private long iAdrId
        {
            get;
            set;
        }

        /// <summary>
        /// Code of exercise N; it is used only when CodesExercices is null or empty.
        /// </summary>
        private string sExoCode
        {
            get;
            set;
        }

        /// <summary>
        /// Explicit codes; when non-empty they take precedence over sExoCode and over the four
        /// N-relative flags.
        /// </summary>
        private string[] CodesExercices
        {
            get;
            set;
        }

        /// <summary>
        /// When true, getConditionSQL returns an empty string and calculLibelle an empty label,
        /// whatever the other flags say.
        /// </summary>
        public bool bExerciceTous
        {
            get;
            set;
        }

        public bool bExerciceN_Plus1
        {
            get;
            set;
        }

        public bool bExerciceN
        {
            get;
            set;
        }

        public bool bExerciceN_Moins1
        {
            get;
            set;
        }

        public bool bExerciceN_Moins2
        {
            get;
            set;
        }

        public bool bSansExercice
        {
            get;
            set;
        }

        /// <summary>
        /// Each constructor sets only one of sExoCode and CodesExercices, and the other stays null.
        /// </summary>
        public BRIDATOGedFiltreExercice(long adresseId, string codeExercice)
        {
            iAdrId = adresseId;
            sExoCode = codeExercice;
        }

        public BRIDATOGedFiltreExercice(long adresseId, string[] exercices)
        {
            iAdrId = adresseId;
            CodesExercices = exercices;
        }

        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL chaineSql = new BRIDATOChaineSQL(cnx);
            string condition = "";
            if (!bExerciceTous)
            {
                BRIDATOTableExercice tableExercice = new BRIDATOTableExercice(cnx);
                BRIDATOEnrExercice[] listeExercices = tableExercice.getListeExercices(iAdrId, false);
                // The group opens with 0 so that every accepted exercise can be added as " OR
                // ..."; if nothing is added, the group holds only 0.
                condition = " AND (0 ";
                if (CodesExercices != null && CodesExercices.Length > 0)
                {
                    // Only requested codes that exist among the address's exercises are kept. An
                    // unknown code is dropped silently, and if none remain no OR term is added.
                    string[] codes = listeExercices?.Where((BRIDATOEnrExercice T) => CodesExercices.Contains(T.sCode))?.Select((BRIDATOEnrExercice T) => T.sCode)?.ToArray();
                    if (codes != null && codes.Length > 0)
                    {
                        condition = condition + "OR " + chaineSql.construitConditionIn(codes, "DOC_ARBO_ADR.EXO_CODE");
                    }
                }
                else
                {
                    BRIDATOEnrExercice exerciceN = null;
                    try
                    {
                        // First throws when no record matches, and the empty catch leaves the
                        // variable null; the same pattern is used for each neighbour.
                        exerciceN = listeExercices.Where((BRIDATOEnrExercice T) => T.sCode == sExoCode).First();
                    }
                    catch (Exception)
                    {
                    }
                    // An sExoCode that is absent from the list adds no relative exercise at all.
                    if (exerciceN != null)
                    {
                        BRIDATOEnrExercice exerciceN_Plus1 = null;
                        try
                        {
                            // N+1 is the exercise whose predecessor is N, N-1 is N's predecessor,
                            // and N-2 is N-1's predecessor. Example: with records X (no
                            // predecessor listed), Y (predecessor X) and Z (predecessor Y), and
                            // sExoCode Y, N+1 is Z, N-1 is X, and no N-2 is found.
                            exerciceN_Plus1 = listeExercices.Where((BRIDATOEnrExercice T) => T.sCodePrecedent == exerciceN.sCode).First();
                        }
                        catch (Exception)
                        {
                        }
                        BRIDATOEnrExercice exerciceN_Moins1 = null;
                        try
                        {
                            exerciceN_Moins1 = listeExercices.Where((BRIDATOEnrExercice T) => T.sCode == exerciceN.sCodePrecedent).First();
                        }
                        catch (Exception)
                        {
                        }
                        BRIDATOEnrExercice exerciceN_Moins2 = null;
                        try
                        {
                            // If N-1 was not found, reading its sCodePrecedent throws inside the
                            // try, so N-2 stays null as well.
                            exerciceN_Moins2 = listeExercices.Where((BRIDATOEnrExercice T) => T.sCode == exerciceN_Moins1.sCodePrecedent).First();
                        }
                        catch (Exception)
                        {
                        }
                        // Each flag adds its exercise only when that exercise was resolved;
                        // bExerciceN needs no null check because N is non-null here.
                        if (bExerciceN_Plus1 && exerciceN_Plus1 != null)
                        {
                            condition = condition + " OR DOC_ARBO_ADR.EXO_CODE = " + chaineSql.Quote(exerciceN_Plus1.sCode);
                        }
                        if (bExerciceN)
                        {
                            condition = condition + " OR DOC_ARBO_ADR.EXO_CODE = " + chaineSql.Quote(exerciceN.sCode);
                        }
                        if (bExerciceN_Moins1 && exerciceN_Moins1 != null)
                        {
                            condition = condition + " OR DOC_ARBO_ADR.EXO_CODE = " + chaineSql.Quote(exerciceN_Moins1.sCode);
                        }
                        if (bExerciceN_Moins2 && exerciceN_Moins2 != null)
                        {
                            condition = condition + " OR DOC_ARBO_ADR.EXO_CODE = " + chaineSql.Quote(exerciceN_Moins2.sCode);
                        }
                    }
                }
                // bSansExercice applies in both the list mode and the relative mode, and adds a
                // test of EXO_CODE against Quote("").
                if (bSansExercice)
                {
                    condition = condition + " OR DOC_ARBO_ADR.EXO_CODE = " + chaineSql.Quote("");
                }
                condition += ")";
            }
            return condition;
        }

        /// <summary>
        /// Lists the checked flags in a fixed order, each with a leading space and a trailing
        /// comma; the label does not reflect CodesExercices.
        /// </summary>
        internal string calculLibelle()
        {
            string libelle = "";
            if (!bExerciceTous)
            {
                if (bExerciceN_Plus1)
                {
                    libelle += " Exercice N+1,";
                }
                if (bExerciceN)
                {
                    libelle += " Exercice N,";
                }
                if (bExerciceN_Moins1)
                {
                    libelle += " Exercice N-1,";
                }
                if (bExerciceN_Moins2)
                {
                    libelle += " Exercice N-2,";
                }
                if (bSansExercice)
                {
                    libelle += " Sans Exercice,";
                }
            }
            return libelle;
        }
    }
}
