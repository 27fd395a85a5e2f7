using BRIDATO.DiaClient.Metier.AccueilCollaborateur.Enum.Seuil;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table des événements.
    /// </summary>
    internal class BRIDATOTableEvenement : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrEvenement>
    {
        /// <summary>
        /// Message d'erreur suite à la création ou modification d'un enregistrement. Non null si le retour de la création ou modification est null
        /// </summary>
        public string err_MsgErreur;

        /// <summary>
        /// Exception de création ou de modification de l'evenement
        /// </summary>
        public class BRIDATOExceptionCreaModif : BRIDATO.Util.BRIDATOException
        {
            public BRIDATOExceptionCreaModif(string psMessage)
                :
                base(psMessage)
            { }
        }

        /// <summary>
        /// Crée un événement.
        /// </summary>
        ///<param name="evenement">Enregistrement de l'événement</param>
        /// <exception cref="BRIDATOExceptionCreaModif">Si une qualification N1,une categorie ou un dossier n'est pas présent</exception>
        /// <returns>Retourne un événement</returns>
        public BRIDATOEnrEvenement CreeModifEnregistrement(BRIDATOEnrEvenement evenement)
        {
            //On vide le message avant de lancer une action en db
            err_MsgErreur = "";

            // The cast assumes the table's connection is an IACDConnexionDia; it is done before
            // validation so the current collaborator is at hand for the defaults below.
            IACDConnexionDia iCnxDia = (IACDConnexionDia)cnx;


            // The three checks run before any default is filled in, so a rejected event leaves the
            // record untouched.
            if (evenement.idQualifeveN1 == 0)
            {
                throw new BRIDATOExceptionCreaModif("Au moins une qualification est obligatoire.");
            }

            if (evenement.oAdresse == null)
            {
                throw new BRIDATOExceptionCreaModif("Un dossier est obligatoire.");
            }

            if (evenement.iCategorie == 0)
            {
                throw new BRIDATOExceptionCreaModif("Un catégorie est obligatoire.");
            }

            //On récupère l'Eveprio de l'adresse si il n'est pas dejà renseigné ou affecté
            if (string.IsNullOrEmpty(evenement.sEveprio) && !string.IsNullOrEmpty(evenement.oAdresse.sEveprio))
            {
                // An address priority only fills an empty value; a priority already set on the
                // event is kept.
                evenement.sEveprio = evenement.oAdresse.sEveprio;
            }

            if (string.IsNullOrEmpty(evenement.sExoCode))
            {
                BRIDATOTableExercice arbo = new BRIDATOTableExercice(cnx);
                // When there is no current fiscal year for the file, sExoCode stays empty and the
                // event is still saved.
                BRIDATOEnrExercice exerciceCourant = arbo.getExercicecourant(evenement.oAdresse.idId);
                if (exerciceCourant != null)
                {
                    evenement.sExoCode = exerciceCourant.sCode;
                }
            }


            //Si aucun telephone/gsm/mail spécifié, on recupere le premier correspondant régulier ou responsable
            if (string.IsNullOrEmpty(evenement.sTelReponse) || string.IsNullOrEmpty(evenement.sGsmReponse) || string.IsNullOrEmpty(evenement.sEmailReponse))
            {

                //Si les corresp ne sont pas préchargées on le fait
                if (evenement.oAdresse.adr_corresp == null)
                {
                    BRIDATOTableAdr_cor tableAdr_cor = new BRIDATOTableAdr_cor(cnx);
                    BRIDATODossierFiltre filtre = new BRIDATODossierFiltre()
                    {
                        AdrId = evenement.oAdresse.idId,
                        AvecCorresp = true

                    };
                    // The reload replaces oAdresse with a fresh instance that carries its
                    // contacts; First throws if the query returns no address for this id.
                    evenement.oAdresse = tableAdr_cor.RecupererAdressesAvecCorrespondants(filtre).First();
                }

                // A contact of type Responsable is preferred; a Regulier contact is used only when
                // there is none.
                BRIDATOModeleCorrespondant correspondantContact = evenement.oAdresse.getCorresps(BRIDATOEnumTypeCorrespondant.Responsable).FirstOrDefault();
                if (correspondantContact == null)
                {
                    //Si pas de responsable on en prend un regulier
                    correspondantContact = evenement.oAdresse.getCorresps(BRIDATOEnumTypeCorrespondant.Regulier).FirstOrDefault();
                }

                if (correspondantContact == null)
                {
                    //Si toujours pas de correspondant on affecte le tel de l'entitée
                    evenement.sTelReponse = string.IsNullOrEmpty(evenement.sTelReponse) ? evenement.oAdresse.sTel1 : evenement.sTelReponse;
                    // With no contact at all, the file's second phone number serves as the mobile
                    // number.
                    evenement.sGsmReponse = string.IsNullOrEmpty(evenement.sGsmReponse) ? evenement.oAdresse.sTel2 : evenement.sGsmReponse;
                    evenement.sEmailReponse = string.IsNullOrEmpty(evenement.sEmailReponse) ? evenement.oAdresse.sEmail : evenement.sEmailReponse;
                }
                else
                {
                    //Sinon on prend les coordonnées du correspondant
                    evenement.sTelReponse = string.IsNullOrEmpty(evenement.sTelReponse) ? correspondantContact.Correspondant.sTel1 : evenement.sTelReponse;
                    evenement.sGsmReponse = string.IsNullOrEmpty(evenement.sGsmReponse) ? correspondantContact.Correspondant.sGsm : evenement.sGsmReponse;
                    evenement.sEmailReponse = string.IsNullOrEmpty(evenement.sEmailReponse) ? correspondantContact.Correspondant.sEmail : evenement.sEmailReponse;
                }
            }

            //Si le code du collaborateur n'est pas renseigné on prend le collaborateur en cours
            if (string.IsNullOrEmpty(evenement.sColCreat))
            {
                evenement.sColCreat = iCnxDia.collabEnCours.sCode;
            }

            //Soit en Création soit on renseigne les champs manquant
            if (string.IsNullOrEmpty(evenement.dDate) || string.IsNullOrEmpty(evenement.hHeure) || string.IsNullOrEmpty(evenement.dhDateheureCreation))
            {
                // A single timestamp is read, so the date, time and creation stamp agree when all
                // three are filled in the same call.
                DateTime now = DateTime.Now;
                // Date and time are filled as a pair: if either one is missing, both are
                // overwritten with the current moment.
                if (string.IsNullOrEmpty(evenement.dDate) || string.IsNullOrEmpty(evenement.hHeure))
                {
                    evenement.dDate = BRIDATODate.DateTimeVersDateChaine(now, BRIDATODate.Format.Date);
                    evenement.hHeure = BRIDATODate.DateTimeVersDateChaine(now, BRIDATODate.Format.Heure);
                }

                if (string.IsNullOrEmpty(evenement.dhDateheureCreation))
                {
                    evenement.dhDateheureCreation = BRIDATODate.DateTimeVersDateChaine(now, BRIDATODate.Format.DateHeure);
                }
            }

            //Si le statut n'est pas renseigné on le met sur Critique afin d'éviter les oubliés
            if (evenement.iEtat == 0)
            {
                // Zero means no status was given; Critique is chosen so the event shows up among
                // the unresolved ones.
                evenement.iEtat = (int)BRIDATOEnumTypeEvenementEtat._NON_REGLE;
            }

            //Si le collaborateur de l'evenement n'est pas chargé ou n'a pas ete choisi on prend nous même
            if (evenement.oCollab == null || string.IsNullOrEmpty(evenement.oCollab.sCode))
            {
                evenement.oCollab = iCnxDia.collabEnCours;
            }

            //Si le sens n'est pas défini on le met entrant par défaut
            if (evenement.iSens == 0)
            {
                // Zero means no direction was given; 1 is the incoming direction.
                evenement.iSens = 1;
            }

            //On créé en DB l'évènement
            return SauvegardeEnregistrement(evenement);
        }

        public BRIDATOEnrEvenement getEvenement(long eveid)
        {
            return SelectUnEnregistrement(eveid);
        }

        public BRIDATOEnrEvenement[] getEvenements(BRIDATOFiltreEvenement filtre)
        {
            // The base class fills the enregistrements field, so the returned array is the last
            // result stored on this table instance.
            SQLSelectEnregistrements(filtre.ToSqlQuery(cnx));
            return enregistrements;
        }

        /// <summary>
        /// Retourne le nombre d'évenements correspondant au filtre
        /// </summary>
        /// <param name="filtre">Filtre des événements</param>
        /// <returns></returns>
        public int RecupererNombreEvenements(BRIDATOFiltreEvenement filtre)
        {
            return SQLCompte(filtre.ToSqlQuery(cnx));
        }

        /// <summary>
        /// Retourne le nombre d'événement par valeur de la rubrique de regroupement
        /// </summary>
        /// <param name="rubrique">Rubrique de regroupement</param>
        /// <param name="condition">Condition de la requête</param>
        /// <returns>Dictionnaire contenant l'identifiant et le nombre d'événements associés.</returns>
        public Dictionary<string, int> RecupererNombreEvenementParRegroupement(string rubrique, string condition = "")
        {
            // The grouping key is the first column of each group; counts are narrowed to int.
            return SQLCompte(new string[] { rubrique }, condition)
                .ToDictionary(T => T.Key[0], T => (int)T.Value);
        }
        /// <summary>
        /// Retourne le nombre d'événement par adresse
        /// </summary>
        /// <param name="condition">Condition de la requête</param>
        /// <returns>Dictionnaire contenant l'identifiant et le nombre d'événements associés.</returns>
        public Dictionary<string, int> RecupererNombreEvenementParDossier(string condition = "")
        {
            return RecupererNombreEvenementParRegroupement("EVENEMENT.ADR_ID", condition);
        }

        /// <summary>
        /// Retourne le nombre d'événement par qualification N1
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <param name="nbMois">Nombre de mois d'antériorité</param>
        /// <param name="etat">Etat des événements</param>
        /// <returns>Dictionnaire contenant le libellé de la qualification et le nombre d'événements associés.</returns>
        public Dictionary<string, int> RecupererNombreEvenementParQualificationN1(long[] adrIds, int nbMois = 12, BRIDATOEnumTypeEvenementEtat? etat = null)
        {
            //On récupère les événement des 12 derniers mois par défaut
            string dateLim = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-nbMois), BRIDATODate.Format.Date);

            StringBuilder requete = new StringBuilder();

            requete.AppendLine("SELECT QUALIFEVE_ID_N1, QUALIFEVE_LIBELLE, COUNT(*)");
            requete.AppendLine("FROM evenement");
            requete.AppendLine("LEFT JOIN qualifeve ON (QUALIFEVE_ID_N1=QUALIFEVE_ID)");
            requete.AppendLine("WHERE eve_date > '" + dateLim + "'");
            //Si adrIds n'est pas vide on met la condition
            if (adrIds.Length > 0)
            {
                BRIDATO.SQL.BRIDATOChaineSQL outilSQL = new BRIDATO.SQL.BRIDATOChaineSQL(cnx);
                requete.AppendLine(" AND " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            }

            if (etat != null)
            {
                requete.AppendLine(String.Format(" AND EVE_I_ETAT={0}", (int)etat));
            }

            // Rows are grouped by the level-one id while the label is read per row; groups with no
            // qualification return an empty label.
            requete.AppendLine("GROUP BY QUALIFEVE_ID_N1");
            var res = new Dictionary<string, int>();

            using (BRIDATO.SQL.ACDSQL cur = new BRIDATO.SQL.ACDSQL(cnx))
            {
                cur.Exec(requete.ToString());
                while (cur.Suivant())
                {
                    // All events without a qualification fall under one fixed label; two
                    // qualifications sharing the same label would make Add throw.
                    string nomQualif = string.IsNullOrEmpty(cur.Col(1)) ? "Aucune qualification" : cur.Col(1);
                    res.Add(nomQualif, cur.ColInt(2));
                }
            }

            return res;
        }

        /// <summary>
        /// Compte le total de evenement à traiter et vu des entités passées en paramètres dans un tuple de la forme : (avertissement, critique).
        /// </summary>
        /// <param name="adrIds">Les IDs des entités dont il faut compter les événements à traiter et vu.</param>
        /// <param name="dateSeuil">La date au delà de laquelle il faut considérer les événements comme non réglés ou non vu.</param>
        /// <param name="etatAvertissement">Le seuil d'avertissement.</param>
        /// <param name="etatCritique">Le seuil critique.</param>
        /// <returns>Total des évenements à traiter</returns>
        public (int, int) CompterEvenementATraiter(long[] adrIds,
                                                   DateTime dateSeuil,
                                                   int etatAvertissement,
                                                   int etatCritique)
        {
            if (adrIds == null || adrIds.Length == 0)
            {
                // With no file to filter on, the result is (0, 0) and no query is run.
                return default((int, int));
            }
            StringBuilder requete = new StringBuilder();

            string conditionEntite = "AND " + outilSQL.construitConditionIn(adrIds, "ADR_ID");
            string dateLim = BRIDATODate.DateTimeVersDateChaine(dateSeuil, BRIDATODate.Format.Date);

            requete.AppendLine("SELECT 'Avertissement',");
            requete.AppendLine("COUNT(*) AS Valeur");
            requete.AppendLine("FROM EVENEMENT");
            // Warning-state events are aged by the date they were seen, critical ones by their
            // event date.
            requete.AppendLine($"WHERE EVE_I_ETAT = {etatAvertissement} AND EVE_DATE_VU < '{dateLim}'");
            requete.AppendLine(conditionEntite);
            // UNION ALL keeps both count rows even when their values are the same.
            requete.AppendLine("UNION ALL");
            requete.AppendLine("SELECT 'Critique',");
            requete.AppendLine("COUNT(*) AS Valeur");
            requete.AppendLine("FROM EVENEMENT");
            requete.AppendLine($"WHERE EVE_I_ETAT = {etatCritique} AND EVE_DATE < '{dateLim}'");
            requete.AppendLine(conditionEntite);


            using (BRIDATO.SQL.ACDSQL cur = new BRIDATO.SQL.ACDSQL(cnx))
            {
                if (!cur.Exec(requete.ToString()))
                {
                    throw new BRIDATOException("Erreur lors du comptage du total de événements non réglés et vus.", requete.ToString());
                }

                (int avertissement, int critique) res = default((int, int));

                while (cur.Suivant())
                {
                    // Rows are matched by their label column, not by position, so the order of the
                    // union does not matter.
                    switch (cur.Col(0))
                    {
                        case "Critique":
                            res.critique = cur.ColInt(1);
                            break;
                        case "Avertissement":
                            res.avertissement = cur.ColInt(1);
                            break;
                    }
                }


                return res;
            }
        }

        /// <summary>
        /// Renvoie le compte d'événements non réglés et de leur état (critique, avertissement) par dossiers.
        /// </summary>
        /// <param name="adrIds">IDs des dossiers filtrés.</param>
        /// <param name="ecartEnJours">Ecart calculé par rapport à la date du jour.</param>
        /// <param name="seuilAvertissement">seuil à partir duquel on considère que l'evenement est en attente et n'a pas recu de réponse selon un certain délai.</param>
        /// <param name="seuilCritique">seuil à partir duquel on considère que l'evenement est urgent.</param>
        /// <returns>Dictionnaire contenant le compte, l'identifiant du dossier et l'état de l'événement.</returns>
        public Dictionary<long, Dictionary<BRIDATOEnumSeuilsEvenementEtat, int>> RecupererEvenementNonReglesVusParDossier(long[] adrIds, int ecartEnJours, BRIDATOEnumSeuilsEvenementEtat seuilAvertissement, BRIDATOEnumSeuilsEvenementEtat seuilCritique)
        {
            StringBuilder req = new StringBuilder();

            req.AppendLine("SELECT ADR_ID,");
            // Example: with seuilCritique = seuilAvertissement, both SUM columns hold the same
            // count; only one key is then added below.
            req.AppendLine($"SUM(IF(EVE_I_ETAT = {(int)seuilCritique}, 1, 0)) AS Critique,");
            req.AppendLine($"SUM(IF(EVE_I_ETAT = {(int)seuilAvertissement}, 1, 0)) AS Avertissement");
            req.AppendLine("FROM EVENEMENT");
            // An event qualifies when it is Critique and older than ecartEnJours by its event
            // date, or Attente and older by its seen date; the dates are compared as yyyyMMdd
            // text.
            req.AppendLine($"WHERE (EVE_I_ETAT = {(int)BRIDATOEnumTypeEvenementEtat._NON_REGLE} AND EVE_DATE < DATE_FORMAT(NOW() - INTERVAL '{ecartEnJours}' DAY, '%Y%m%d')");
            req.AppendLine($"OR (EVE_I_ETAT = {(int)BRIDATOEnumTypeEvenementEtat._VU} AND EVE_DATE_VU < DATE_FORMAT(NOW() - INTERVAL '{ecartEnJours}' DAY, '%Y%m%d')))");

            // An empty array drops the file filter, so every file with overdue events is returned.
            if (adrIds.Length != 0)
            {
                req.AppendLine("AND " + new BRIDATO.SQL.BRIDATOChaineSQL(cnx).construitConditionIn(adrIds, "EVENEMENT.ADR_ID"));
            }
            req.AppendLine("GROUP BY ADR_ID");

            var res = new Dictionary<long, Dictionary<BRIDATOEnumSeuilsEvenementEtat, int>>();

            using (BRIDATO.SQL.ACDSQL cur = new BRIDATO.SQL.ACDSQL(cnx))
            {
                cur.Exec(req.ToString());

                while (cur.Suivant())
                {
                    var critAvert = new Dictionary<BRIDATOEnumSeuilsEvenementEtat, int>();

                    critAvert.Add(seuilCritique, cur.ColInt(1));

                    // Adding the same key twice would throw, so the warning count is skipped when
                    // both thresholds are equal.
                    if (seuilCritique != seuilAvertissement)
                    {
                        critAvert.Add(seuilAvertissement, cur.ColInt(2));
                    }

                    res.Add(cur.ColInt(0), critAvert);
                }
            }

            return res;
        }
        /// <summary>
        /// Retourne le pourcentage d'événement au statut terminé des adresses selon les 12 derniers mois et sur une qualification
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <param name="nbMois">Nombre de mois d'antériorité</param>
        /// <param name="qualificationN1">Qualification des événements</param>
        /// <returns>Pourcentage d'avancement (En pourcent)</returns>
        public decimal RecupererPourcentageAvancementEvenements(long[] adrIds, int nbMois = 12, long qualificationN1 = 0)
        {
            //On récupère les événement des 12 derniers mois par défaut
            string dateLim = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-nbMois), BRIDATODate.Format.Date);

            StringBuilder requete = new StringBuilder();

            requete.AppendLine("SELECT COUNT(*),");
            // States below 3 are counted as the completed ones in the percentage.
            requete.AppendLine("SUM(if(eve_i_etat<3,1,0)),0");
            requete.AppendLine("FROM evenement");
            requete.AppendLine("WHERE eve_date > '" + dateLim + "'");
            //Si adrIds n'est pas vide on met la condition
            if (adrIds.Length > 0)
            {
                BRIDATO.SQL.BRIDATOChaineSQL outilSQL = new BRIDATO.SQL.BRIDATOChaineSQL(cnx);
                requete.AppendLine(" AND " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            }

            if (qualificationN1 != 0)
            {
                requete.AppendLine(String.Format(" AND QUALIFEVE_ID_N1={0}", qualificationN1));
            }

            using (BRIDATO.SQL.ACDSQL cur = new BRIDATO.SQL.ACDSQL(cnx))
            {
                cur.Exec(requete.ToString());
                if (cur.Suivant())
                {
                    int nbEve = cur.ColInt(0);
                    if (nbEve > 0)
                    {
                        // The decimal cast avoids integer division: 3 completed out of 8 gives
                        // 37.5.
                        return cur.ColInt(1) / (decimal)nbEve * 100;
                    }
                }
            }

            // No row or no events in the period gives 0 rather than a division by zero.
            return 0;
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        ///<param name="bddcnx">Connexion à la base de données. <b>null</b> interdit</param>
        public BRIDATOTableEvenement(BRIDATO.SQL.BRIDATOBddCnx bddcnx)
            : base(bddcnx)
        { }

        /// <summary>
        /// Constructeur pour paramètrage interne
        /// </summary>
        ///<param name="bddcnx">Connexion à la base de données. <b>null</b> interdit</param>
        ///<param name="barchive">Archive ou pas l'enregistrement</param>
        internal BRIDATOTableEvenement(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        { }



        /// <summary>
        /// Cette méthode renvoie le type de l'enregistrement associé à la table.
        /// </summary>
        /// <returns>Retourne Type.</returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrEvenement);
        }




        /// <summary>
        /// Liste des adresses associées aux événements de l'enregistrement
        /// </summary>
        ///<returns>Liste d'enregistrements de adresses liés (table adresse).</returns>
        /// <remarks> C'est une propriété sur enregistrement, sous forme de tableau</remarks>
        public BRIDATOEnrAdresse[] adresses
        {
            get
            {
                // The linked records are loaded under the name "adresses" and cast; an element of
                // another type makes Cast throw.
                return getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray();
            }
        }


        /// <summary>
        /// Liste des correspondants associés aux événements de l'enregistrement
        /// </summary>
        ///<returns>Liste d'enregistrements de correspondants liés (table correspondant).</returns>
        /// <remarks> C'est une propriété sur enregistrement, sous forme de tableau</remarks>
        public BRIDATOEnrCorresp[] corresps
        {
            get
            {
                return getArrayTableLie("corresps").Cast<BRIDATOEnrCorresp>().ToArray();
            }
        }


        /// <summary>
        /// Liste des collabs associés aux événements de l'enregistrement
        /// </summary>
        ///<returns>Liste d'enregistrements de collabs liés (table collab).</returns>
        /// <remarks> C'est une propriété sur enregistrement, sous forme de tableau</remarks>
        public BRIDATOEnrCollab[] collabs
        {
            get
            {
                return getArrayTableLie("collabs").Cast<BRIDATOEnrCollab>().ToArray();
            }
        }


        /// <summary>
        /// Liste des collabs ayant terminé les événements de l'enregistrement
        /// </summary>
        ///<returns>Liste d'enregistrements des collaborateurs ayant terminés les evenements (table collab).</returns>
        /// <remarks> C'est une propriété sur enregistrement, sous forme de tableau</remarks>
        public BRIDATOEnrCollab[] collabsTERMINE
        {
            get
            {
                return getArrayTableLie("collabsTERMINE").Cast<BRIDATOEnrCollab>().ToArray();
            }
        }
        /// <summary>
        /// Liste des collabs ayant vus les événements de l'enregistrement
        /// </summary>
        ///<returns>Liste d'enregistrements des collaborateurs ayant vu les événements (table collab).</returns>
        /// <remarks> C'est une propriété sur enregistrement, sous forme de tableau</remarks>
        public BRIDATOEnrCollab[] collabsVU
        {
            get
            {
                return getArrayTableLie("collabsVU").Cast<BRIDATOEnrCollab>().ToArray();
            }
        }
    }
}
