using System;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    public partial class BRIDATOMetierGed
    {
        /// <summary>
        /// Publie les documents sur le portail (un lien DOC_WEB par document, mis à jour s'il existe).
        /// Un lien public limité demande une date de fin ; une date de fin déjà passée est refusée.
        /// </summary>
        public BRIDATOEnrDoc_web[] ajouteLiensPublication(BRIDATOEnrDoc_arbo_adr[] documents, BRIDATOEnumTypePublication type, DateTime? limite)
        {
            if (!Enum.IsDefined(typeof(BRIDATOEnumTypePublication), type))
                throw new BRIDATOException($"Type de publication inconnu : {(int)type}");
            if (type == BRIDATOEnumTypePublication.LIEN_PUBLIC_LIMITE && !limite.HasValue)
                throw new BRIDATOException("Un lien public limité demande une date de validité");
            if (limite.HasValue && limite.Value < DateTime.Now)
                throw new BRIDATOException($"La date de validité {limite.Value:dd/MM/yyyy HH:mm} est déjà passée");
            if (documents == null || documents.Length == 0)
                return new BRIDATOEnrDoc_web[0];
            return new BRIDATOTableDoc_web(cnx).AjouterLiensPublication(documents, type, limite);
        }

        /// <summary>
        /// Liens de publication existants des documents (les documents sans lien sont absents)
        /// </summary>
        public BRIDATOEnrDoc_web[] recupereLiensPublication(BRIDATOEnrDoc_arbo_adr[] documents)
        {
            if (documents == null || documents.Length == 0)
                return new BRIDATOEnrDoc_web[0];
            return new BRIDATOTableDoc_web(cnx).RecupererLiensPublication(documents);
        }

        /// <summary>
        /// Retire les liens de publication des documents ; vrai aussi quand aucun n'existait
        /// </summary>
        public bool supprimeLiensPublication(BRIDATOEnrDoc_arbo_adr[] documents)
        {
            if (documents == null || documents.Length == 0)
                return true;
            BRIDATOTableDoc_web table = new BRIDATOTableDoc_web(cnx);
            if (table.RecupererLiensPublication(documents).Length == 0)
                return true;
            return table.SupprimerLiensPublication(documents);
        }
    }
}
