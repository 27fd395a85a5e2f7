/*
 * Keeps the API keys of a dossier (ADR_ID), stored only as an uppercase hexadecimal SHA-256 hash,
 * and lets callers list, find, delete, validate and renew them. Each query goes through the
 * inherited SQLSelectEnregistrements, which fills the shared enregistrements array that the
 * methods then return, so a later query on the same instance replaces the earlier result. A
 * presented key is hashed before lookup, so it matches only keys hashed the same way when they
 * were created. ValiderClefApi relies on RecupererClefApi. RafraichirClefApi replaces a key record
 * with a new one and returns the new keys in plain text.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Dossier.Filtre;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Secu;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableAdresse_cle_api : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrAdresse_cle_api>
    {

        #region public methods
        public BRIDATOEnrAdresse_cle_api[] RecupererClefsApi(long idDossier)
        {
            // The id is written straight into the condition. An id with no keys gives an empty
            // array.
            SQLSelectEnregistrements($"ADRESSE_CLE_API.ADR_ID = {idDossier}");
            return enregistrements;
        }

        public BRIDATOEnrAdresse_cle_api[] RecupererClefsApi(BRIDATOFiltreAdrCleApi filtre)
        {
            SQLSelectEnregistrements(filtre.ToSqlQuery(cnx));
            return enregistrements;
        }

        public BRIDATOEnrAdresse_cle_api RecupererClefApi(string clefApi)
        {
            // The lookup compares hashes, never plain keys, because RafraichirClefApi stores only
            // the hash in sCle. When no row matches, FirstOrDefault returns null.
            string clefApiHashed = BRIDATOCryptographie.GenererHash(clefApi, VersionHash.OpenSSL_SHA256_HexaMajuscule);
            SQLSelectEnregistrements("ADRCLEAPI_CLE = " + outilSQL.Quote(clefApiHashed));
            return enregistrements.FirstOrDefault();
        }

        public void SupprimerClefApi(long idClefApi)
        {
            DeleteEnregistrement(idClefApi);
        }

        public void SupprimerClefApi(BRIDATOEnrAdresse_cle_api enrCleApi)
        {
            DeleteEnregistrement(enrCleApi);
        }

        public BRIDATOEnrAdresse_cle_api ValiderClefApi(string clefApi)
        {
            // An unknown key and a null lookup result both end here with "Clef API invalide."
            var enrClefApi = RecupererClefApi(clefApi) ?? throw new BRIDATOException("Clef API invalide.");

            // The expiry is stored as a string and parsed to a nullable date. An empty or
            // unparsable value gives null.
            DateTime? dateExpiration = BRIDATODate.DateChaineVersDateTimeNullable(enrClefApi.dhDateheureExpiration);

            // Only keys whose editor is not Manuel get a default expiry, one month after their
            // timestamp. For example, a key stamped on the 15th expires on the 15th of the next
            // month.
            if (enrClefApi.iEditeur != (int) BRIDATOEnumEditeurCleApi.Manuel)
            {
                dateExpiration = dateExpiration ?? enrClefApi.timestpTimestp.AddMonths(1);
            }

            // Comparing a null DateTime? with DateTime.Now gives false, so a Manuel key with no
            // expiry date never expires here.
            if (dateExpiration < DateTime.Now)
            {
                throw new BRIDATOException ("Clef API périmée.");
            }

            // Even a valid, unexpired key is rejected if no dossier is linked to it.
            if (enrClefApi.oAdresse == null)
            {
                throw new BRIDATOException("Aucun dossier associé a cette clef API.");
            }   

            return enrClefApi;
        }

        public BRIDATOEnrAdresse_cle_api RafraichirClefApi(BRIDATOEnrAdresse_cle_api enrAdrCleApi)
        {
            // The refresh key is accepted for six months after the record's timestamp. After that
            // the whole refresh is refused.
            if (enrAdrCleApi?.timestpTimestp.AddMonths(6) < DateTime.Now)
            {
                throw new BRIDATOException("Clef de rafraichissement périmée.");
            }

            // A new access key and a new refresh key are drawn, each 32 characters long. Only
            // their hashes are written to the database.
            string clefApi = BRIDATOChaine.genereChaineAlleatoire(32);
            string clefRaffraichissementApi = BRIDATOChaine.genereChaineAlleatoire(32);

            // The new record keeps the label, dossier and editor but gets a fresh timestamp. No
            // expiry is assigned, so for non-Manuel editors validation falls back to this
            // timestamp plus one month.
            var enrAdrCleApiRaffraichie = new BRIDATOEnrAdresse_cle_api()
            {
                sCle = BRIDATOCryptographie.GenererHash(clefApi, VersionHash.OpenSSL_SHA256_HexaMajuscule),
                sLibelle = enrAdrCleApi.sLibelle,
                oAdresse = enrAdrCleApi.oAdresse,
                timestpTimestp = DateTime.Now,
                sCleRafraichissement = BRIDATOCryptographie.GenererHash(clefRaffraichissementApi, VersionHash.OpenSSL_SHA256_HexaMajuscule),
                iEditeur = enrAdrCleApi.iEditeur,
            };

            // The old record is deleted before the new one is saved, so the previous key and
            // refresh key stop matching straight away.
            DeleteEnregistrement(enrAdrCleApi);
            SauvegardeEnregistrement(enrAdrCleApiRaffraichie);

            // on retourne des clefs non hashées
            enrAdrCleApiRaffraichie.sCle = clefApi;
            // These plain values are set only on the returned object after saving. They are the
            // caller's one chance to read the keys, because the table keeps only hashes.
            enrAdrCleApiRaffraichie.sCleRafraichissement = clefRaffraichissementApi;

            return enrAdrCleApiRaffraichie;
        }
        #endregion public methods

        #region constructeurs
        /// <remarks> 
        /// A l'issue de cette méthode :
        /// la table peut être créée.
        /// A l'issue d'une création, l'appellant aura l'obligation de détruire la table 
        /// si la base globale est différente de la base du dossier. 
        /// </remarks>
        /// <param name="bddcnx"> 
        /// Connexion à la BDD. 
        /// </param>
        public BRIDATOTableAdresse_cle_api(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// The extra flag is passed to the base table to select the archive variant. The public
        /// constructor always passes false.
        /// </summary>
        internal BRIDATOTableAdresse_cle_api(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


        #endregion

        #region Méthodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_cle_api);
        }



        #endregion


        #region BRIDATOEnrAdresse[] adresses
        /// <summary> 
        /// Renvoie le tableau de classes BRIDATOEnrAdresse détenues dans les champs de la classe BRIDATOEnrAdresse_cle_api.
        /// </summary>
        /// <returns> 
        /// Un tableau de classe BRIDATOEnrAdresse.
        /// </returns>
        public BRIDATOEnrAdresse[] adresses
        {
        	// Reads the linked table registered under the name "adresses" and casts each item to
        	// BRIDATOEnrAdresse.
        	get { return getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray(); }
        }
        #endregion
    }
}
