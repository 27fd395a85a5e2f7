/*
 * Static helpers look up company establishments. Each builds a Filtre from its criteria (a SIRET,
 * a list of SIRETs, a SIREN or a name with optional location) or takes a VAT number, calls the
 * lookup and maps every returned record to an InfoDossier. A failed lookup does not throw: it
 * returns null, or 0 for the count, and leaves the exception text in the static
 * errDernierMessageErreur, which each call first resets to "". InfoDossier copies the source
 * record, turning null strings into "", and builds the first address line by expanding the
 * street-type code through a static table built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Log;
using BRIDATO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProxyWdl
{
    public class ProxyRecupInfosDossier
    {
        /// <summary>
        /// Shared by all callers because it is static, so it holds the outcome of whichever call
        /// ran last; only this class or its subclasses can set it.
        /// </summary>
        public static string errDernierMessageErreur { get; protected set; }

        /// <summary>
        /// Only Siret is set in the filter and the API key is passed through; a null result from
        /// the lookup makes Select throw, and the catch turns that into null with the message kept.
        /// </summary>
        public static InfoDossier[] RecupFromSiret(string siret, string CleAPIOpenDataSoft)
        {
            try
            {
                errDernierMessageErreur = "";
                var rs = BRIDATO.Util.BRIDATORecupInfoDossier.RecupInfoFromFiltre(new BRIDATORecupInfoDossier.Filtre{Siret = siret}, CleAPIOpenDataSoft);
                return rs.Select(T => new InfoDossier(T)).ToArray();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return null;
            }
        }
        
        /// <summary>
        /// All SIRETs go into one filter, so a single lookup serves the whole list and its results
        /// come back as one flat array.
        /// </summary>
        public static InfoDossier[] RecupFromSirets(string[] sirets, string CleAPIOpenDataSoft)
        {
            try
            {
                errDernierMessageErreur = "";
                var rs = BRIDATO.Util.BRIDATORecupInfoDossier.RecupInfoFromFiltre(new BRIDATORecupInfoDossier.Filtre{Sirets= sirets}, CleAPIOpenDataSoft);
                return rs.Select(T => new InfoDossier(T)).ToArray();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Location criteria narrow the SIREN search; null arguments are passed as they are, unlike
        /// in RecupererNombreResultatRechercheEtablissement, which replaces them with "".
        /// </summary>
        public static InfoDossier[] RecupFromSiren(string siren, string ville, string codePostal,string Departement, string CleAPIOpenDataSoft)
        {
            try
            {
                errDernierMessageErreur = "";
                var rs = BRIDATO.Util.BRIDATORecupInfoDossier.RecupInfoFromFiltre(new BRIDATORecupInfoDossier.Filtre{Siren = siren, CdPos = codePostal, Ville = ville, Departement =Departement}, CleAPIOpenDataSoft);
                return rs.Select(T => new InfoDossier(T)).ToArray();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Searches by company name, placed in the RSO field of the filter, with the same optional
        /// location criteria.
        /// </summary>
        public static InfoDossier[] RecupFromNom(string Nom, string ville, string codePostal, string Departement, string CleAPIOpenDataSoft)
        {
            try
            {
                errDernierMessageErreur = "";
                var rs =BRIDATORecupInfoDossier.RecupInfoFromFiltre(new BRIDATORecupInfoDossier.Filtre{RSO = Nom, CdPos = codePostal, Ville= ville, Departement=Departement}, CleAPIOpenDataSoft);
                return rs.Select(T => new InfoDossier(T)).ToArray();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Uses a separate lookup keyed by the intra-community VAT number and takes no API key.
        /// </summary>
        public static InfoDossier[] RecupFromTVA(string Num_IntraComm)
        {
            try
            {
                errDernierMessageErreur = "";
                var rs = BRIDATORecupInfoDossier.RecupInfoFromTVA(Num_IntraComm);
                return rs.Select(T => new InfoDossier(T)).ToArray();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Counts matches without fetching them; each null criterion becomes "", so the filter
        /// never carries null. A failure also returns 0, so errDernierMessageErreur is what tells
        /// it apart from an empty search.
        /// </summary>
        public static int RecupererNombreResultatRechercheEtablissement(string siret, string siren, string nom, string ville, string codePostal, string Departement, string CleAPIOpenDataSoft)
        {
            try
            {
                errDernierMessageErreur = "";
                return BRIDATORecupInfoDossier.RecupererNombreResultatRechercheEtablissement(new BRIDATORecupInfoDossier.Filtre { Siret = siret ?? "", Siren = siren ?? "", RSO = nom ?? "", Ville = ville ?? "", CdPos = codePostal ?? "", Departement = Departement ?? "" }, CleAPIOpenDataSoft);
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return 0;
            }
        }
        //-------------------------------------------------
        public class InfoDossier : ProxyBRIDATOLog
        {
            // properties
            public String RaisonSociale { get; private set; }
            public String NIC { get; private set; }
            public String SIREN { get; private set; }
            public String Adr_1 { get; private set; }
            public String Adr_2 { get; private set; }
            public String Adr_3 { get; private set; }
            public String Ville { get; private set; }
            public String CodePostal { get; private set; }
            public String APE { get; private set; }
            public String Region_Code { get; private set; }
            public String Departement { get; private set; }
            public String Num_IntraCom { get; private set; }
            public String Nom { get; private set; }
            public String Prenom { get; private set; }
            public String Sexe { get; private set; }
            public String codeJuridiqueInsee { get; private set; }
            public String EtatAdministratif { get; private set; }
            public String Siege { get; private set; } 
            public String NatureJuridique { get; private set; }
            public String CodeCommune { get; private set; }
            /// <summary>
            /// DateTime is a value type, so both dates are copied as they come with no default
            /// substituted.
            /// </summary>
            public DateTime DateFermeture { get; private set; }
            public DateTime DateMiseAJour { get; private set; }

            // constructor
            public InfoDossier(BRIDATORecupInfoDossier.InfoDossier oSource)
            {
                // Builds one address line from number, repetition index, expanded street type and
                // street name, e.g. "12", "B", "AV", "FOCH" gives "12B AVENUE FOCH".
                var Adr_tmp = oSource.Adr_Type ?? "";
                // A missing number becomes a space and the repetition index is followed by one, so the
                // pieces stay separated; Trim then removes the leading padding.
                var temp = oSource.Adr_Numero ?? " ";
                temp += (oSource.Adr_Repetition ?? "") + " ";
                // The type code is never null here thanks to the "" default, which matters because
                // the dictionary lookup throws on a null key.
                temp += TrouveLibLongTypeVoie(Adr_tmp) + " ";
                // Adr_Libelle is appended without a default, and concatenating null adds nothing:
                // no number, no repetition, type "RUE" and name "X" build "  RUE X", which Trim
                // turns into "RUE X".
                temp += oSource.Adr_Libelle;
                
                // Each string property defaults to "", so consumers never meet null.
                SIREN = oSource.SIREN ?? "";
                NIC = oSource.NIC ?? "";
                Adr_1 = temp.Trim() ?? "";
                Adr_2 = oSource.Adr_Complement ?? "";
                Adr_3 = oSource.Adr_Hameau ?? "";
                CodePostal = oSource.CodePostal ?? "";
                Ville = oSource.Ville ?? "";
                APE = oSource.APE ?? "";
                Departement = oSource.Departement ?? "";
                Num_IntraCom = oSource.Num_IntraCom ?? "";
                RaisonSociale = oSource.RaisonSociale ?? "";
                Region_Code = oSource.Region_Code ?? "";
                Nom = oSource.Nom ?? "";
                Prenom = oSource.Prenom ?? "";
                Sexe = oSource.Sexe ?? "";
                codeJuridiqueInsee = oSource.codeJuridiqueInsee ?? "";
                EtatAdministratif = oSource.EtatAdministratif ?? "";
                NatureJuridique = oSource.NatureJuridique ?? "";
                CodeCommune = oSource.CodeCommune ?? "";
                DateFermeture = oSource.DateFermeture;
                DateMiseAJour = oSource.DateMiseAJour;
                Siege = oSource.Siege ?? "";
            }

            /// <summary>
            /// Maps short street-type codes to full labels; it is built on the first call to
            /// TrouveLibLongTypeVoie and then shared by all instances. Keys use the default
            /// ordinal, case-sensitive comparison, so "av" finds no entry.
            /// </summary>
            internal static Dictionary<string, string> DicoTypeVoie;

            internal static string TrouveLibLongTypeVoie(string TypeCourt)
            {
                // Built only once; later calls reuse the same dictionary.
                if (DicoTypeVoie == null)
                {
                    DicoTypeVoie = new Dictionary<string, string>
                    {
                        { "ALL", "ALLÉE" },
                        { "AV", "AVENUE" },
                        { "BD", "BOULEVARD" },
                        { "CAR", "CARREFOUR" },
                        { "CHE", "CHEMIN" },
                        { "CHS", "CHAUSSÉE" },
                        { "CITE", "CITÉ" },
                        { "COR", "CORNICHE" },
                        { "CRS", "COURS" },
                        { "DOM", "DOMAINE" },
                        { "DSC", "DESCENTE" },
                        { "ECA", "ECART" },
                        { "ESP", "ESPLANADE" },
                        { "FG", "FAUBOURG" },
                        { "GR", "GRANDE RUE" },
                        { "HAM", "HAMEAU" },
                        { "HLE", "HALLE" },
                        { "IMP", "IMPASSE" },
                        { "LD", "LIEU-DIT" },
                        { "LOT", "LOTISSEMENT" },
                        { "MAR", "MARCHÉ" },
                        { "MTE", "MONTÉE" },
                        { "PAS", "PASSAGE" },
                        { "PL", "PLACE" },
                        { "PLN", "PLAINE" },
                        { "PLT", "PLATEAU" },
                        { "PRO", "PROMENADE" },
                        { "PRV", "PARVIS" },
                        { "QUA", "QUARTIER" },
                        { "QUAI", "QUAI" },
                        { "RES", "RÉSIDENCE" },
                        { "RLE", "RUELLE" },
                        { "ROC", "ROCADE" },
                        { "RPT", "ROND-POINT" },
                        { "RTE", "ROUTE" },
                        { "RUE", "RUE" },
                        { "SEN", "SENTIER" },
                        { "SQ", "SQUARE" },
                        { "TPL", "TERRE-PLEIN" },
                        { "TRA", "TRAVERSE" },
                        { "VLA", "VILLA" },
                        { "VLGE", "VILLAGE" }
                    };
                }
                // Codes missing from the table, including "", come back unchanged, e.g. "XYZ"
                // returns "XYZ".
                if (!DicoTypeVoie.ContainsKey(TypeCourt)) return TypeCourt;
                return DicoTypeVoie[TypeCourt];
            }
        }
    }
}
