using System.IO;
using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    public partial class BRIDATOMetierGed
    {
        /// <summary>
        /// Copie locale (fichier temporaire de la session) du document de la GED, décryptée si demandé
        /// </summary>
        public FileInfo recupereDocument(BRIDATOEnrDoc_arbo_adr document, bool bVersion, bool bArchive, bool bDecrypte)
        {
            return new BRIDATOTableDoc_arbo_adr(cnx).getDocument(document, bDecrypte);
        }
    }
}
