using System;
using System.Reflection;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Clé externe portée par un champ typé par l'enregistrement lié :
    /// nom de la relation, "TABLE.RUBRIQUE" locale, "TABLE.RUBRIQUE" distante, type de jointure, identifiant logique.
    /// Les tables liées sont rejointes en LEFT JOIN.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributCleExterneBdd : Attribute
    {
        public enum BRIDATOTypeCleExterneSQL
        {
            PK_UNIQUE_ENREG = 2,
            PARENT_POINTEUR = 3
        }

        public enum BRIDATO_TYPE_JOINTURE
        {
            NONINITIALISE = -1
        }

        public string sNomRelation;
        public string sRubriqueLocale;
        public string sRubriqueDistante;
        public object typeJointure;
        internal FieldInfo champ;

        public BRIDATOAttributCleExterneBdd(string sNomTableLiee, string sRubriqueLocale, string sRubriqueDistante, object typeJointure = null, int logicalBDD = 0)
        {
            this.sNomRelation = sNomTableLiee;
            this.sRubriqueLocale = sRubriqueLocale;
            this.sRubriqueDistante = sRubriqueDistante;
            this.typeJointure = typeJointure;
        }

        /// <summary>Colonne de la table locale, sans le nom de table</summary>
        internal string colonneLocale
        {
            get { return sRubriqueLocale.Substring(sRubriqueLocale.LastIndexOf('.') + 1); }
        }

        /// <summary>Colonne de la table liée, sans le nom de table</summary>
        internal string colonneDistante
        {
            get { return sRubriqueDistante.Substring(sRubriqueDistante.LastIndexOf('.') + 1); }
        }
    }
}
