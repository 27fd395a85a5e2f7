using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Vues iGed : plans de classement personnalisés (ARBOIGED) d'une vue (VUEIGED, sa racine), reliés aux plans de
    /// la GED (ARBOIGED_ARBOGED) et attribués aux genres de dossiers (GENRE.VUEIGED_ID).
    /// </summary>
    public class BRIDATOMetierGedVue
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierGedVue(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Vue iGed du genre du dossier, avec les documents du dossier rangés sur ses rubriques ; racine vide (sans
        /// fils) si le genre n'a pas de vue
        /// </summary>
        public ACDiGedRacine recuperePlanDeClassementDossieriGed(long adrId, BRIDATOGedParamPlanDeClassement param)
        {
            BRIDATOEnrAdresse adresse = new BRIDATOTableAdresse(cnx).getDossier(adrId, true);
            if (adresse == null)
                throw new BRIDATOException($"Dossier {adrId} introuvable ou inaccessible pour l'utilisateur courant");
            long idVue = adresse.oGenre?.idVueiged ?? 0;
            BRIDATOTableArboiged table = new BRIDATOTableArboiged(cnx);
            long idRacine = new BRIDATOTableVueiged(cnx).getIdRootVue(idVue);
            table.SQLSelectEnregistrements();
            BRIDATOArboiGed racine = idRacine > 0 && table.enregistrements.Any(T => T.idId == idRacine) ? table.recupPlanDeClassementArborescent(idRacine) : null;
            if (racine == null)
                return new ACDiGedRacine(null) { sLibelle = $"{adresse.sNom} {adresse.sPrenom}".Trim() };
            racine = table.affecteDocumentsiGed(adrId, racine, param ?? new BRIDATOGedParamPlanDeClassement());
            return enRacine(racine);
        }

        /// <summary>
        /// Plan d'une vue iGed, sans documents ; null si la vue n'existe pas
        /// </summary>
        public ACDiGedRacine recuperePlanDeClassementiGed(long idVue)
        {
            BRIDATOTableArboiged table = new BRIDATOTableArboiged(cnx);
            table.SQLSelectEnregistrements();
            long idRacine = new BRIDATOTableVueiged(cnx).getIdRootVue(idVue);
            if (idRacine <= 0 || !table.enregistrements.Any(T => T.idId == idRacine))
                return null;
            return enRacine(table.recuperePlanDeClassementiGedFromVue(idVue));
        }

        private static ACDiGedRacine enRacine(BRIDATOArboiGed arboiged)
        {
            if (arboiged == null)
                return null;
            return new ACDiGedRacine(arboiged)
            {
                idId = arboiged.idId,
                idParent = arboiged.idParent,
                sLibelle = arboiged.sLibelle,
                fils = arboiged.fils,
                documents = arboiged.documents,
                iNbDoc = arboiged.iNbDoc,
                bLectureSeul = true
            };
        }

        /// <summary>
        /// Crée une vue et sa rubrique racine (du même nom) ; rend l'identifiant de la vue
        /// </summary>
        public long creeVue(string nom)
        {
            BRIDATOTableArboiged tableArboiged = new BRIDATOTableArboiged(cnx);
            BRIDATOEnrArboiged racine = tableArboiged.SauvegardeEnregistrement(new BRIDATOEnrArboiged { idParent = 0, sLibelle = nom });
            BRIDATOTableVueiged tableVue = new BRIDATOTableVueiged(cnx);
            BRIDATOEnrVueiged vue = tableVue.SauvegardeEnregistrement(new BRIDATOEnrVueiged { sNom = nom, idArboigedRoot = racine.idId });
            return vue.idId;
        }

        /// <summary>
        /// Crée une vue qui reprend le premier niveau du plan de classement du genre (une rubrique par plan, reliée à
        /// lui et à ses sous-plans) et l'attribue à ce genre
        /// </summary>
        public long creeVueAutomatique(string nom, string codeGenre)
        {
            long idVue = creeVue(nom);
            long idRacine = new BRIDATOTableVueiged(cnx).getIdRootVue(idVue);
            BRIDATOEnrArboged plan = new BRIDATOTableArboged(cnx).recupPlanDeClassementCompletSansNbDoc(new[] { codeGenre });
            foreach (BRIDATOEnrArboged fils in plan.fils ?? new BRIDATOEnrArboged[0])
            {
                long idRubrique = creePlanDeClassementiGed(fils.sLibelle, idVue, idRacine);
                affectePlanDeClassementiGed(idVue, idRubrique, fils.idId, true);
            }
            affecteGenresVue(idVue, new[] { codeGenre });
            return idVue;
        }

        /// <summary>
        /// Les genres donnés affichent cette vue ; false si la vue n'existe pas
        /// </summary>
        public bool affecteGenresVue(long idVue, string[] codesGenre)
        {
            if (new BRIDATOTableVueiged(cnx).SelectUnEnregistrement(idVue) == null)
                return false;
            if (codesGenre == null || codesGenre.Length == 0)
                return true;
            BRIDATOTableGenre table = new BRIDATOTableGenre(cnx);
            table.SQLSelectEnregistrements(new BRIDATOChaineSQL(cnx).construitConditionIn(codesGenre, "GENRE.GENRE_CODE"));
            foreach (BRIDATOEnrGenre genre in table.enregistrements)
            {
                genre.idVueiged = idVue;
                table.SauvegardeEnregistrement(genre);
            }
            return true;
        }

        /// <summary>
        /// Crée une rubrique sous idParent (0 : sous la racine de la vue) ; rend son identifiant, 0 si la vue n'existe pas
        /// </summary>
        public long creePlanDeClassementiGed(string nom, long idVue, long idParent)
        {
            if (idParent == 0)
            {
                idParent = new BRIDATOTableVueiged(cnx).getIdRootVue(idVue);
                if (idParent == 0)
                    return 0;
            }
            return new BRIDATOTableArboiged(cnx).SauvegardeEnregistrement(new BRIDATOEnrArboiged { idParent = idParent, sLibelle = nom }).idId;
        }

        public bool renommePlanDeClassementiGed(long arboigedId, string nom)
        {
            BRIDATOTableArboiged table = new BRIDATOTableArboiged(cnx);
            BRIDATOEnrArboiged enr = table.SelectUnEnregistrement(arboigedId);
            if (enr == null)
                return false;
            enr.sLibelle = nom;
            table.SauvegardeEnregistrement(enr);
            return true;
        }

        /// <summary>
        /// Supprime une rubrique, ses sous-rubriques et leurs liens aux plans ; false si elle n'existe pas
        /// </summary>
        public bool supprimePlanDeClassementiGed(long arboigedId)
        {
            BRIDATOTableArboiged table = new BRIDATOTableArboiged(cnx);
            if (table.SelectUnEnregistrement(arboigedId) == null)
                return false;
            List<long> ids = new List<long> { arboigedId };
            long[] niveau = { arboigedId };
            BRIDATOChaineSQL sql = new BRIDATOChaineSQL(cnx);
            while (niveau.Length > 0)
            {
                table.SQLSelectEnregistrements(sql.construitConditionIn(niveau, "ARBOIGED.ARBOIGED_IDPARENT"));
                niveau = table.enregistrements.Select(T => T.idId).Where(id => !ids.Contains(id)).ToArray();
                ids.AddRange(niveau);
            }
            new BRIDATOTableArboiged_arboged(cnx).DeleteEnregistrements(sql.construitConditionIn(ids.ToArray(), "ARBOIGED_ID"));
            table.DeleteEnregistrements(sql.construitConditionIn(ids.ToArray(), "ARBOIGED_ID"));
            return true;
        }

        /// <summary>
        /// Supprime la vue, son plan, et la retire des genres qui l'affichaient ; false si elle n'existe pas
        /// </summary>
        public bool supprimeVue(long idVue)
        {
            BRIDATOTableVueiged tableVue = new BRIDATOTableVueiged(cnx);
            BRIDATOEnrVueiged vue = tableVue.SelectUnEnregistrement(idVue);
            if (vue == null)
                return false;
            if (vue.idArboigedRoot > 0)
                supprimePlanDeClassementiGed(vue.idArboigedRoot);
            BRIDATOTableGenre tableGenre = new BRIDATOTableGenre(cnx);
            tableGenre.SQLSelectEnregistrements("GENRE.VUEIGED_ID = " + idVue);
            foreach (BRIDATOEnrGenre genre in tableGenre.enregistrements)
            {
                genre.idVueiged = 0;
                tableGenre.SauvegardeEnregistrement(genre);
            }
            return tableVue.DeleteEnregistrement(vue);
        }

        /// <summary>
        /// Relie une rubrique à un plan de la GED (avec ou sans ses sous-plans) ; un lien existant est mis à jour
        /// </summary>
        public bool affectePlanDeClassementiGed(long idVue, long arboigedId, long arbogedId, bool avecFils)
        {
            BRIDATOTableArboiged_arboged table = new BRIDATOTableArboiged_arboged(cnx);
            BRIDATOEnrArboiged_arboged lien = table.recupAia(arbogedId, arboigedId) ?? new BRIDATOEnrArboiged_arboged { idArboiged = arboigedId, idArboged = arbogedId };
            lien.bFils = avecFils;
            table.SauvegardeEnregistrement(lien);
            return true;
        }

        /// <summary>
        /// Retire le lien d'une rubrique à un plan ; false s'il n'existait pas
        /// </summary>
        public bool supprimerAffectationPlanDeClassementiGed(long arboigedId, long arbogedId)
        {
            BRIDATOTableArboiged_arboged table = new BRIDATOTableArboiged_arboged(cnx);
            BRIDATOEnrArboiged_arboged lien = table.recupAia(arbogedId, arboigedId);
            if (lien == null)
                return false;
            return table.DeleteEnregistrement(lien);
        }
    }
}
