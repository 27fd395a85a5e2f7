using System;
using System.Reflection;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Rubrique (colonne) de la base portée par un champ d'enregistrement.
    /// Arguments : nom de la rubrique (ou expression SQL en lecture seule), clé primaire, indication de type
    /// (conservée), persistante (écrite en base), nullable, identifiant logique (conservé), longueur maximale.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributRubriqueBdd : Attribute
    {
        /// <summary>
        /// Indications de type et de valeur par défaut du modèle d'origine ; l'ORM les conserve sans les interpréter.
        /// </summary>
        public enum ACDSQLConst
        {
            None = 0, Aucun, ACDSQLConstEntierZero, VALEUR_DEFAUT_NULL, Null, NULL, BRIDATO_VIDE, AUCUNE_VALEUR, none,
            IgnoreValeurAleatoireFausse, aucune, NON_NULL, AUCUNE, zero, UTILISATEUR, RIEN, Default, BddUndef, NONE,
            notNull, entier, SQL_Autoincrement, _acdsqlconst_champ_null_non, Aucune, BRIDATO_SQL_CHAINE, BRIDATO_SQL_ENTIER,
            BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, DefaultIsNull, BRIDATO_SQL_BASEAUTOINCREMENT,
            BRIDATO_TIMESTP, BRIDATO_SQL_HEURE, TIMESTAMP, SQL_Datetime, NullDateTime, Date, BRIDATO_SQL_DECIMAL,
            BRIDATO_SQL_BINAIRE, dateheure, date, VALEUR_DEFAUT_CURRENT_TIMESTAMP, SysDate, Maintenant,
            IgnoreValeurAleatoireVrai, INDEX_COMPOSITE, DefaultIsDate, DateTimeSQL, DEF_MODIF_TIMESTP, CURRENT_TIMESTAMP,
            BRIDATO_SQL_TIMESTP, BRIDATO_SQL_DOUBLE, BRIDATO_SQL_DATEHEURE, BRIDATO_SQL_DATE, BRIDATO_FERMEUR,
            BRIDATO_AUTOSEQUENCE, AutoIncrement, ACDSQLConstDateTimeMin
        }

        public string sNomRubrique;
        public bool isKey;
        public object eTypeIndex;
        public bool bPersistant;
        public bool bNullable;
        public int iLongueurMax;
        internal FieldInfo champ;

        public BRIDATOAttributRubriqueBdd(string sNomRubriqueBase, bool isKey = false, object eTypeIndex = null, bool bPersistant = true, bool bNullable = false,
            int logicalBDD = 0, int maxLenght = 0, int lineaire = 0, int colonne = 0, int iLong = 0, int iLongMemo = 0, int iSize = 0, int iSizeMax = 0,
            int taille = 0, bool bCleprimaire = false)
        {
            this.sNomRubrique = sNomRubriqueBase;
            this.isKey = isKey || bCleprimaire;
            this.eTypeIndex = eTypeIndex;
            this.bPersistant = bPersistant;
            this.bNullable = bNullable;
            this.iLongueurMax = Math.Max(Math.Max(Math.Max(maxLenght, taille), Math.Max(colonne, iLongMemo)), iSizeMax);
        }

        /// <summary>
        /// Une rubrique qui n'est pas un simple nom de colonne (ex. CONCAT(...)) est une expression lue, jamais écrite
        /// </summary>
        internal bool isExpression
        {
            get { return sNomRubrique.IndexOfAny(new[] { '(', ' ', ',' }) >= 0; }
        }
    }
}
