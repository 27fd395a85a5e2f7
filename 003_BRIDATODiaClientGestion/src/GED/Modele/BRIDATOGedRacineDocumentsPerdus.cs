namespace BRIDATO.DiaClient.Gestion.GED.Modele
{
    /// <summary>
    /// Noeud "documents non classés" ajouté sous la racine du plan de classement d'un dossier : il reçoit les
    /// documents dont le plan de classement est perdu ou hors du genre du dossier. Son id (-1) ne correspond à
    /// aucun plan ARBOGED ni à la racine (0).
    /// </summary>
    public class BRIDATOGedRacineDocumentsPerdus : BRIDATOEnrArboged
    {
        public BRIDATOGedRacineDocumentsPerdus()
        {
            idId = -1;
            bLectureSeul = true;
        }
    }
}
