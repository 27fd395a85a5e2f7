/*
 * Turns links between correspondents and folders (BRIDATOEnrAdr_cor) into one model per pair of
 * correspondent and folder. Links without a correspondent or without a folder are dropped. Each
 * group then yields the list of roles visible to one collaborator and a single function, given as
 * a code and a label.
 */
using BRIDATO.SQL;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOModeleCorrespondant
    {
        public string CodeDossier { get; set; }
        public string NomDossier { get; set; }
        public long IdDossier { get; set; }
        public BRIDATOEnrCorresp Correspondant { get; set; }
        public BRIDATOEnumTypeCorrespondant[] Roles { get; set; }
        public (string Code, string Libelle) Fonction { get; set; }
        /// <summary>
        /// Returns an empty array when no link has both a correspondent and a folder. The models
        /// come in the order in which each pair first appears in the input.
        /// </summary>
        public static BRIDATOModeleCorrespondant[] RecupererCorrespondants(BRIDATOEnrAdr_cor[] enrAdrCor, string codeCollaborateur)
        {

            List<BRIDATOModeleCorrespondant> adrCorCollab = new List<BRIDATOModeleCorrespondant>();
            // Links are grouped by the pair (correspondent id, folder id), so each correspondent
            // gives one model per folder.
            IEnumerable<IGrouping<(long CorID, long AdrID), BRIDATOEnrAdr_cor>> adrcorGroup = enrAdrCor.Where(T => T.oCorresp != null
                && T.oAdresse != null).GroupBy(T => (T.oCorresp.idId, T.oAdresse.idId));

            foreach (IGrouping<(long CorID, long AdrID), BRIDATOEnrAdr_cor> info in adrcorGroup)
            {
                // A free-text label on any link in the group takes priority. Only when no link has
                // one does the label come from the first link that has a function record.
                string libelleFonction = info.FirstOrDefault(T => !string.IsNullOrEmpty(T.sAdrCorFoncLibelle))?.sAdrCorFoncLibelle;
                if (string.IsNullOrEmpty(libelleFonction))
                {
                    libelleFonction = info.FirstOrDefault(T => T.oFonction != null)?.oFonction?.sLibelle;
                }

                // Types above zero are always kept. Type 0 is kept only on links whose sCol equals
                // codeCollaborateur. For example, links of types 0 (another collaborator), 2 and 3
                // give the roles [2, 3].
                BRIDATOEnumTypeCorrespondant[] roles = info.Where(T => T.iType > 0 ||
                    (T.iType == 0 && T.sCol == codeCollaborateur))
                .Select(T => (BRIDATOEnumTypeCorrespondant)T.iType)
                .ToArray();

                // The first link supplies the correspondent, the folder data and the function
                // code. The function code can therefore come from a different link than the label.
                BRIDATOEnrAdr_cor premiereLiaison = info.First();

                adrCorCollab.Add(new BRIDATOModeleCorrespondant()
                {
                    Roles = roles,
                    Correspondant = premiereLiaison.oCorresp,
                    CodeDossier = premiereLiaison.oAdresse.sCode,
                    NomDossier = premiereLiaison.oAdresse.sNom,
                    IdDossier = premiereLiaison.oAdresse.idId,
                    Fonction = (premiereLiaison.oFonction?.sCode, libelleFonction)
                });
            }

            return adrCorCollab.ToArray();
        }
    }
}
