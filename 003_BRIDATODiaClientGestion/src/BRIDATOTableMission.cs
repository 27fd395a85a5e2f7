using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Data.SqlTypes;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    #region SQL

    /// <summary>
    /// Selections go through the client-file security rule on ADR_ID, so only missions of files
    /// this connection may see are returned.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableMission : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrMission>
    {
        #region Constructeurs
        /// <summary>
        /// The public constructor always opens the live table; only code inside the assembly can
        /// choose the archive variant.
        /// </summary>
        public BRIDATOTableMission(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        internal BRIDATOTableMission(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }
        #endregion
        #region implementations methodes et 
        protected override Type getTypeEnregistrement()
        {
            return (typeof(BRIDATOEnrMission));
        }
        #endregion
        #region proprietes

        /// <summary>
        /// retourne toutes les adresses liées à cette mission.
        /// </summary>
        public BRIDATOEnrAdresse[] adresses
        {
            get
            {
                // Reads the "adresses" link declared on BRIDATOEnrMission.oAdresse and casts each
                // element, so the link must yield address records.
                return (getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray());
            }
        }
        #endregion
        #region methodes

        /// <summary>
        /// Récupère une mission avec sont identifiant.
        /// </summary>
        /// <param name="missId">identifiant de la mission.</param>
        /// <returns>La mission ou null.</returns>
        public BRIDATOEnrMission getMission(long missId)
        {
            // Returns the first matching row, or null when the identifier is unknown or the
            // security rule hides it.
            SQLSelectEnregistrementsAvecSecurite("MISSION.MISS_ID = " + missId, "", "");
            return (PremierEnregistrementOuNull());
        }

        /// <summary>
        /// Retourne toutes les missions d'une adresse (éventuellement filtrée par exercice et/ou par code mission)
        /// </summary>
        /// <param name="adrid">identifiant obligatoire de l'adresse.</param>
        /// <param name="exocode">code exercice optionnel.</param>
        /// <param name="misscode">code de la mission optionnel.</param>
        /// <returns>Array de missions.</returns>
        public BRIDATOEnrMission[] getMissions(long adrid, string exocode = null, string misscode = null)
        {
            // The file is always part of the filter. Fiscal year and code are added only when
            // non-empty, so null and "" both mean any value.
            string condition = "MISSION.ADR_ID=" + adrid;
            if (!string.IsNullOrEmpty(exocode))
            {
                condition += " AND MISSION.EXO_CODE=" + outilSQL.Quote(exocode);
            }
            if (!string.IsNullOrEmpty(misscode))
            {
                condition += " AND MISSION.MISS_CODE=" + outilSQL.Quote(misscode);
            }
            // The selection replaces the table's current record set, and that set is what is
            // returned.
            SQLSelectEnregistrementsAvecSecurite(condition, "", "");
            return (this.enregistrements);
        }

        /// <summary>
        /// Sauvegarde d'un enregistrement dans la table. 
        /// </summary>
        /// <param name="enregistrement">l'enregistrement</param>
        /// <returns>l'enregistrement (ou une erreur sauvegardeEnregistrementException)</returns>
        public override BRIDATOEnrMission SauvegardeEnregistrement(BRIDATOEnrMission enregistrement)
        {
            //valider que l'adresse existe.


            if (enregistrement.oAdresse == null)
            {
                // Every later step looks up data by the file identifier, so a mission without a
                // file is rejected before anything else.
                throw new BRIDATO.Util.BRIDATOException("Le dossier est obligatoire.");
            }
            BRIDATOTableExercice tableExercice = new BRIDATOTableExercice(cnx);
            BRIDATOEnrExercice exercice = null;
            // With no year code, the file's current year is used and its code is written into the
            // mission before the other checks.
            if (string.IsNullOrEmpty(enregistrement.sExoCode))
            {
                //recupérer exercice courant.
                exercice = tableExercice.getExercicecourant(enregistrement.oAdresse.idId);
                if (exercice == null) 
                { 
                    throw new BRIDATO.Util.BRIDATOException("Un exercice est obligatoire."); 
                }
                enregistrement.sExoCode = exercice.sCode;
                // Missing dates are taken from the year, so a mission saved without dates covers
                // the whole year, for example 01012023 to 31122023.
                if (string.IsNullOrEmpty(enregistrement.dDateDeb))
                {
                    enregistrement.dDateDeb = exercice.dDateDeb;
                }
                if (string.IsNullOrEmpty(enregistrement.dDateFin))
                {
                    enregistrement.dDateFin = exercice.dDateFin;
                }
            }
            else
            {
                //valider que l'exercice existe.
                exercice = tableExercice.getExcercice(enregistrement.oAdresse.idId, enregistrement.sExoCode);
                if (exercice == null)
                {
                    throw new BRIDATO.Util.BRIDATOException("L'exercice " + enregistrement.sExoCode + " n'existe pas.");
                }
                if (string.IsNullOrEmpty(enregistrement.dDateDeb))
                {
                    enregistrement.dDateDeb = exercice.dDateDeb;
                }
                if (string.IsNullOrEmpty(enregistrement.dDateFin))
                {
                    enregistrement.dDateFin = exercice.dDateFin;
                }
            }

            //il est impératif d'avoir un exercice non clôturé pour une mission.
            if (exercice.bCloture || !string.IsNullOrWhiteSpace(exercice.dDateCloture))
            {
                // A year counts as closed either by its flag or by a non-blank closing date, and
                // either one blocks the save.
                throw new BRIDATO.Util.BRIDATOException("l'exercice " + enregistrement.sExoCode + " ne doit pas être clôturé.");
            }


            // Both dates are parsed as JJMMAAAA before comparing. Equal start and end dates are
            // accepted.
            if (BRIDATODate.DateChaineVersDateTime(enregistrement.dDateDeb, BRIDATODate.Format.JJMMAAAA) > BRIDATODate.DateChaineVersDateTime(enregistrement.dDateFin, BRIDATODate.Format.JJMMAAAA))
            {
                throw new BRIDATO.Util.BRIDATOException("La date de début est postérieure à la date de fin.");
            }


            // The code is never filled from the year, so it is checked only after the defaults
            // have been applied.
            if (string.IsNullOrEmpty(enregistrement.sCode))
            {
                throw new BRIDATO.Util.BRIDATOException("Le code mission est obligatoire");
            }

            // Uniqueness is checked only when this record's code was changed and the
            // DIVERS/MISS_CODE_UNIQUE parameter is on, which is off by default. The scope is file,
            // year and code together.
            if (enregistrement.isPropertyModifiee(nameof(BRIDATOEnrMission.sCode)) && ((IACDConnexionDia)cnx).parametres.getParamBool("DIVERS", "MISS_CODE_UNIQUE", false))
            {
                // This call reloads the table's record set, so records selected earlier through
                // this table are replaced.
                BRIDATOEnrMission[] misssions = getMissions(enregistrement.oAdresse.idId, enregistrement.sExoCode, enregistrement.sCode);
                // A single match is allowed when it is the record being saved; any other match, or
                // more than one, is a duplicate.
                if (misssions.Length > 1 || (misssions.Length == 1 && misssions[0].idId != enregistrement.idId))
                {
                    throw new BRIDATO.Util.BRIDATOException("Le code de la mission : " + enregistrement.sCode + " existe déjà.");
                }
            }

            // An unknown state value is reset to normal instead of being rejected.
            if (!Enum.IsDefined(typeof(BRIDATOEnumMissionEtat), enregistrement.iEtat))
            {
                enregistrement.iEtat = (int)BRIDATOEnumMissionEtat._ENCOURS;
            }

            // A finished mission must carry its completion date.
            if ((BRIDATOEnumMissionEtat)enregistrement.iEtat == BRIDATOEnumMissionEtat._TERMINE && string.IsNullOrEmpty(enregistrement.dDateTermine))
            {
                throw new BRIDATO.Util.BRIDATOException("Pas de date de clôture pour une mission termminée.");
            }
            // For every other state the completion date is cleared, so a stale value is not
            // stored.
            if ((BRIDATOEnumMissionEtat)enregistrement.iEtat != BRIDATOEnumMissionEtat._TERMINE)
            {
                enregistrement.dDateTermine = "";
            }
            
            // An unknown type value falls back to normal, in the same way as the state.
            if (!Enum.IsDefined(typeof(BRIDATOEnumMissionType), enregistrement.iType))
            {
                enregistrement.iType = (int)BRIDATOEnumMissionType._RECONDUCTIBLE;
            }

            // The staff member and the billing service are optional; each is checked only when a
            // code is given.
            if (!string.IsNullOrEmpty(enregistrement.sColCode)) 
            {
                //valider que le collaborateur existe
                BRIDATOTableCollab tableCollab = new BRIDATOTableCollab(cnx);
                if (tableCollab.SelectUnEnregistrement(enregistrement.sColCode) == null)
                {
                    throw new BRIDATO.Util.BRIDATOException("Le collaborateur " + enregistrement.sColCode + " n'existe pas.");
                }
            }

            if (!string.IsNullOrEmpty(enregistrement.sPrestCodeFacture))
            {//valider que la prestation de facturation existe
                BRIDATOTablePrestation tablePrest = new BRIDATOTablePrestation(cnx);
                if (tablePrest.SelectUnEnregistrement(enregistrement.sPrestCodeFacture) == null)
                {
                    throw new BRIDATO.Util.BRIDATOException("La prestation de facturation " + enregistrement.sPrestCodeFacture + " est inexistante!");
                }
            }

            // The base save runs only after every check has passed, because each failed check
            // throws first.
            return (base.SauvegardeEnregistrement(enregistrement));
        }

        /// <summary>
        /// Sauvegarde d'un enregistrement dans la table. 
        /// </summary>
        /// <param name="enregistrements">les enregistrements</param>
        /// <returns>le missions mise à jour (ou une erreur sauvegardeEnregistrementException)</returns>
        public override BRIDATOEnrMission[] SauvegardeEnregistrements(BRIDATOEnrMission[] enregistrements)
        {
            // Each mission is validated, given its defaults and saved by the single-record save;
            // the first failure stops the loop.
            for (int i = 0; i < enregistrements.Length; i++)
            {
                enregistrements[i] = SauvegardeEnregistrement(enregistrements[i]);
            }
            return (enregistrements);
        }

        /// <summary>
        /// recupère l'ordre le plus élevé pour les missions de l'adresse et l'exercice.
        /// Utiliser pour incrémenter le suivant.
        /// </summary>
        /// <param name="adresse">L'adresse source.</param>
        /// <param name="exocode">L'exercice source.</param>
        /// <returns>L'entier le plus élevé ou 0</returns>
        public int recupMaxOrdre(BRIDATOEnrAdresse adresse, string exocode)
        {
            // Returns the highest order for the file and year, or 0 per the summary; the next
            // mission takes that value plus one. The result goes through Convert.ToInt16.
            return (Convert.ToInt16(SQLMaximum("MISS_I_ORDRE",
                                               "MISSION.ADR_ID=" + adresse.idId + " AND " +
                                               "MISSION.EXO_CODE = " + outilSQL.Quote(exocode))));
        }

        #endregion
    }
    #endregion
}
