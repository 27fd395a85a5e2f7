/*
 * Maps a stored periodicity record to a model with typed fields, writes the model back to a
 * record, compares two models, and generates the repeated tasks. The constructor copies the
 * record's fields and uses the Periode value to build one sub-model (daily, weekly, monthly or
 * yearly) from the record's s string. ActualiserEnr goes the other way and sets s from the
 * sub-model that matches Periode. Comparer and GenererTachesSelonPeriodicite also pick the
 * sub-model through RecupererConfigurationActive, so the four sub-model properties matter only
 * while Periode points to them.
 */
using BRIDATO.Util;
using System;
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    /// <summary>
    /// Modèle périodicité
    /// </summary>
    public class BRIDATOModelePeriodicite
    {
        /// <summary>
        /// Read from idId by ConstruireObjet, but ActualiserEnr never writes it back, so the target
        /// record keeps its own identifier.
        /// </summary>
        public long Identifiant { get; set; }
        public long IdentifiantRegroupement { get; set; }

        public DateTime? DateDebut { get; set; }
        public DateTime? DateFin { get; set; }

        /// <summary>
        /// Keeps Occurence when the stored end type is not a defined enum value.
        /// </summary>
        public BRIDATOEnumPeriodiciteTypeFin TypeFin { get; set; } = BRIDATOEnumPeriodiciteTypeFin.Occurence;
        public int Occurences { get; set; }
        public BRIDATOEnumPeriodicitePeriode Periode { get; set; }

        /// <summary>
        /// ConstruireObjet builds at most one of these four, the one that matches Periode, and
        /// leaves the others null.
        /// </summary>
        public BRIDATOModelePeriodiciteQuotidienne Quotidienne { get; set; } = null;
        public BRIDATOModelePeriodiciteHebdomadaire Hebdomadaire { get; set; } = null;
        public BRIDATOModelePeriodiciteMensuelle Mensuelle { get; set; } = null;
        public BRIDATOModelePeriodiciteAnnuelle Annuelle { get; set; } = null;

        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public BRIDATOModelePeriodicite() { }


        /// <summary>
        /// Constructeur à partir d'un enregistrement
        /// </summary>
        /// <param name="enrPlanningPeriodicite">Enregistrement d'une périodicité</param>
        public BRIDATOModelePeriodicite(BRIDATOEnrPlanning_periodicite enrPlanningPeriodicite)
        {
            // A null record leaves every property at its default: no dates, end type Occurence and
            // no sub-model.
            if (enrPlanningPeriodicite is null)
            {
                return;
            }

            ConstruireObjet(enrPlanningPeriodicite);
        }

        /// <summary>
        /// Construire l'objet à partir d'un enregistrement
        /// </summary>
        /// <param name="enrPlanningPeriodicite">Enregistrement d'une périodicité</param>
        private void ConstruireObjet(BRIDATOEnrPlanning_periodicite enrPlanningPeriodicite)
        {
            Identifiant = enrPlanningPeriodicite.idId;
            IdentifiantRegroupement = enrPlanningPeriodicite.idPlaRegroupement;
            Occurences = enrPlanningPeriodicite.iNboccurrence;

            // An undefined integer code is ignored, so TypeFin and Periode keep their current
            // values instead of holding an out-of-range enum.
            if (Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteTypeFin), enrPlanningPeriodicite.iTypefin))
            {
                TypeFin = (BRIDATOEnumPeriodiciteTypeFin)enrPlanningPeriodicite.iTypefin;
            }

            if (Enum.IsDefined(typeof(BRIDATOEnumPeriodicitePeriode), enrPlanningPeriodicite.iPeriode))
            {
                Periode = (BRIDATOEnumPeriodicitePeriode)enrPlanningPeriodicite.iPeriode;
            }

            // A date that fails validation in the YYYYMMJJ format leaves the property null.
            if (BRIDATODate.DateValide(enrPlanningPeriodicite.dDateDeb, out DateTime? dateDebut, BRIDATODate.Format.YYYYMMJJ))
            {
                DateDebut = dateDebut.Value;
            }

            if (BRIDATODate.DateValide(enrPlanningPeriodicite.dDateFin, out DateTime? dateFin, BRIDATODate.Format.YYYYMMJJ))
            {
                DateFin = dateFin.Value;
            }

            // This relies on Periode being set above. A Periode outside these four cases builds no
            // sub-model, so s is not parsed at all.
            switch (Periode)
            {
                case BRIDATOEnumPeriodicitePeriode.Quotidienne:
                    Quotidienne = new BRIDATOModelePeriodiciteQuotidienne(enrPlanningPeriodicite.s);
                    break;
                case BRIDATOEnumPeriodicitePeriode.Hebdomadaire:
                    Hebdomadaire = new BRIDATOModelePeriodiciteHebdomadaire(enrPlanningPeriodicite.s);
                    break;
                case BRIDATOEnumPeriodicitePeriode.Mensuelle:
                    Mensuelle = new BRIDATOModelePeriodiciteMensuelle(enrPlanningPeriodicite.s);
                    break;
                case BRIDATOEnumPeriodicitePeriode.Annuelle:
                    Annuelle = new BRIDATOModelePeriodiciteAnnuelle(enrPlanningPeriodicite.s);
                    break;
            }
        }
        #endregion Constructeur

        #region Export/Import Base (enregistrement)
        /// <summary>
        /// Actualiser un enregistrement avec la périodicité
        /// </summary>
        /// <param name="enrPlanningPeriodicite"></param>
        public void ActualiserEnr(BRIDATOEnrPlanning_periodicite enrPlanningPeriodicite)
        {
            if (enrPlanningPeriodicite is null)
            {
                return;
            }

            // The record's identifier (idId) is not touched; only the data fields are overwritten.
            enrPlanningPeriodicite.idPlaRegroupement = IdentifiantRegroupement;
            enrPlanningPeriodicite.iTypefin = (int)TypeFin;
            // A periodicity with no start or end date writes an empty field.
            enrPlanningPeriodicite.dDateDeb = DateDebut.HasValue ? BRIDATODate.DateTimeVersDateChaine(DateDebut.Value, BRIDATODate.Format.YYYYMMJJ) : string.Empty;
            enrPlanningPeriodicite.dDateFin = DateFin.HasValue ? BRIDATODate.DateTimeVersDateChaine(DateFin.Value, BRIDATODate.Format.YYYYMMJJ) : string.Empty;
            enrPlanningPeriodicite.iNboccurrence = Occurences;
            enrPlanningPeriodicite.iPeriode = (int)Periode;

            // Récupérer la configuration active
            var modelePeriodiciteOptionBase = RecupererConfigurationActive();
            // With no matching sub-model, the record's existing s value is kept rather than
            // cleared.
            if (modelePeriodiciteOptionBase != null)
            {
                enrPlanningPeriodicite.s = modelePeriodiciteOptionBase.ExporterConfiguration();
            }
        }


        /// <summary>
        /// Récupérer la configuration active
        /// </summary>
        /// <returns>Modèle options</returns>
        private BRIDATOModelePeriodiciteOptionBase RecupererConfigurationActive()
        {
            // Selects by Periode alone, so a sub-model set for another period is ignored. This
            // returns null if the matching property was never built.
            switch (Periode)
            {
                case BRIDATOEnumPeriodicitePeriode.Quotidienne:
                    return Quotidienne;

                case BRIDATOEnumPeriodicitePeriode.Hebdomadaire:
                    return Hebdomadaire;

                case BRIDATOEnumPeriodicitePeriode.Mensuelle:
                    return Mensuelle;

                case BRIDATOEnumPeriodicitePeriode.Annuelle:
                    return Annuelle;

                default:
                    return null;
            }
        }
        #endregion Export/Import Base (enregistrement)

        #region Comparer

        /// <summary>
        /// Comparer la périodicité actuelle avec une autre
        /// </summary>
        /// <param name="modelePeriodicite">Modèle de périodicité</param>
        /// <returns>True si la comparaison est différente, sinon false</returns>
        public bool Comparer(BRIDATOModelePeriodicite modelePeriodicite)
        {
            // The sense is reversed: true means "different". A null argument counts as different.
            // The identifiers are not compared.
            if(modelePeriodicite is null)
            {
                return true;
            }

            if(TypeFin != modelePeriodicite.TypeFin)
            {
                return true;
            }

            if(Occurences != modelePeriodicite.Occurences)
            {
                return true;
            }

            // These are lifted nullable comparisons: two nulls are equal, and null against a date
            // is a difference.
            if(DateDebut != modelePeriodicite.DateDebut)
            {
                return true;
            }

            if(DateFin != modelePeriodicite.DateFin)
            {
                return true;
            }

            if(Periode != modelePeriodicite.Periode)
            {
                return true;
            }

            var modelePeriodiciteActive = RecupererConfigurationActive();
            var modelePeriodiciteActiveExterne = modelePeriodicite.RecupererConfigurationActive();

            // Comparing exported strings means two sub-models are equal when they serialise the
            // same way. When both sides have no active sub-model, both strings are null and count
            // as equal.
            var configurationActive = modelePeriodiciteActive?.ExporterConfiguration();
            var configurationActiveExterne = modelePeriodiciteActiveExterne?.ExporterConfiguration();

            if(configurationActive != configurationActiveExterne)
            {
                return true;
            }

            return false;
        }
        #endregion Comparer

        #region Générer les tâches

        /// <summary>
        /// Générer les tâches selon la périodicité
        /// </summary>
        /// <param name="enrPlanning">L'enregistrement référence</param>
        /// <returns>Tâches générées ou null</returns>
        public List<BRIDATOEnrPlanning> GenererTachesSelonPeriodicite(BRIDATOEnrPlanning enrPlanning)
        {
            if (enrPlanning is null)
            {
                return null;
            }

            var modeleConfigurationActive = RecupererConfigurationActive();
            // This stays null when no sub-model matches Periode or when the sub-model does not
            // handle its option (for example a monthly option that GenererTaches does not cover).
            // In that case the alarm pass is skipped.
            var tachesGenerees = modeleConfigurationActive?.GenererTaches(this, enrPlanning);

            if(tachesGenerees != null)
            {
                // Date début
                var dateDebut = BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATODate.Format.YYYYMMJJ);

                foreach (var tacheGeneree in tachesGenerees)
                {
                    tacheGeneree.AjusterDatesAlarmes(dateDebut);
                }
            }

            return tachesGenerees;
        }
        #endregion Générer les tâches
    }
}
