/*
 * Validates the product licence stored in the connection's "LICENCE" parameter section and answers
 * which options are enabled. The constructor runs an evaluation countdown from an encrypted
 * install date, then decodes the 18-character main key in CalculeCle and adds the extra
 * "LICENCE_*" packs in CalculPaqkSql, both of which fill the shared options dictionary.
 * CalculOptionWeb must be called afterwards, and again whenever the current dossier or user
 * changes, to build OptionsWeb from the dossier's licence affectations. The web checks read
 * OptionsWeb, and the label methods turn option numbers into display text, looking up custom tiles
 * in a table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.Connexion.Exception;
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion
{
    [System.Reflection.Obfuscation(Exclude = false, ApplyToMembers = true, StripAfterObfuscation = true)]
    public sealed class BRIDATOLicenceDia
    {
        /// <summary>
        /// Days granted when no install date is stored yet; the remaining days count down from this
        /// value.
        /// </summary>
        const Int32 NB_JOUR_EVALUATION = 45;
        const Int32 NB_JOUR_VERSION_TEMP = 90;

        /// <summary>
        /// A pack whose decoded option id equals this value replaces the connection count from the
        /// main key instead of adding an option.
        /// </summary>
        const Int32 optionMax = 1000013;

        /// <summary>
        /// Custom tile codes lie below this value, and their name suffix is the distance from it,
        /// e.g. -2003 gives "_OPTION_TUILEPERSO_3".
        /// </summary>
        public const Int32 nbNumOptionMaxTuilesPerso = -2000;

        public const Int32 nbNumOptionMinTuilesPerso = -2010;

        /// <summary>
        /// Set by CalculeCle from the first decoded key byte, together with application.
        /// </summary>
        private BRIDATOEnumDistributeur distributeur;
        private BRIDATOEnumApplication application;

        /// <summary>
        /// Maps each enabled option to its unit count: options from the main key's bit field get 0,
        /// and pack options get the pack's unit count. It stays null when no key was entered, which
        /// is why the availability checks test for null.
        /// </summary>
        private Dictionary<BRIDATOEnumOption, Int32> options;
        /// <summary>
        /// Integer codes of the web options open to the current dossier and user; null until
        /// CalculOptionWeb runs, so the web overloads of isOptionDisponible return false before
        /// that.
        /// </summary>
        public HashSet<Int32> OptionsWeb { get; private set; }

        /// <summary>
        /// Unit count of the "LICENCE_WEB" pack, set in CalculPaqkSql.
        /// </summary>
        public Int32 NombreJetonsWeb { get; set; }

        /// <summary>
        /// Third decoded key byte (0–255), which a pack with id optionMax can overwrite.
        /// </summary>
        private Int32 inbconnectionmax;

        /// <summary>
        /// Evaluation days left, clamped at 0; it is also 0 when the stored install date can't be
        /// read.
        /// </summary>
        private Int32 inbjourrestant;

        /// <summary>
        /// First digit of the key's parameter string, read as a decimal digit.
        /// </summary>
        private Int32 iGamme;

        /// <summary>
        /// Read from two hex digits of the parameter string; 254 or more is turned into 500.
        /// </summary>
        private Int32 inbNomade;

        /// <summary>
        /// Same encoding and same 254-to-500 rule as inbNomade.
        /// </summary>
        private Int32 inbDistant;

        /// <summary>
        /// Kept so that the later methods can build their table readers and cast it back to
        /// IACDConnexionDia.
        /// </summary>
        private BRIDATOBddCnx _cnx;

        /// <summary>
        /// Only the presence of the key counts here; its unit count is ignored.
        /// </summary>
        public Boolean GedIllimite => options.TryGetValue(BRIDATOEnumOption._OPTION_IGED_ILLIMITE, out _);

        /// <summary>
        /// Display rank used by CalculOptionWeb: the position in this array is the sort key. Codes
        /// not defined in the enum sort last at 999, while defined codes missing from the array get
        /// -1 from Array.IndexOf and sort first.
        /// </summary>
        readonly BRIDATOEnumOptionWeb[] OrdreAffichage = new[]
{
            BRIDATOEnumOptionWeb._OPTION_IADMIN,
            BRIDATOEnumOptionWeb._OPTION_IDOSSIER,
            BRIDATOEnumOptionWeb._OPTION_IGED,
            BRIDATOEnumOptionWeb._OPTION_IDEPOT,
            BRIDATOEnumOptionWeb._OPTION_IACQUISITION,
            BRIDATOEnumOptionWeb._OPTION_DEMATCOLLECT,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_01,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_02,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_03,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_04,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_05,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_06,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_07,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_08,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_09,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_10,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_11,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_12,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_13,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_14,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_15,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_16,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_17,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_18,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_19,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_20,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_21,
            BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_22,
            BRIDATOEnumOptionWeb._OPTION_ICOMPTE,
            BRIDATOEnumOptionWeb._OPTION_IBANQUE,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_MINI,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSIC,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSICPLUS,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTION,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTIONPLUS,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCE,
            BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS,
            BRIDATOEnumOptionWeb._OPTION_IBANQ_CE,
            BRIDATOEnumOptionWeb._OPTION_IIMMO_CE,
            BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_10,
            BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_50,
            BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50,
            BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC,
            BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE,
            BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT,
            BRIDATOEnumOptionWeb._OPTION_ISALARIE,
            BRIDATOEnumOptionWeb._OPTION_ISTATS,
            BRIDATOEnumOptionWeb._OPTION_WAIBI_DASHBOARD,
            BRIDATOEnumOptionWeb._OPTION_WAIBI_ESSENTIEL,
            BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_VENTE,
            BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_PREMIUM,
            BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_ISUITE,
            BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_RCA,
            BRIDATOEnumOptionWeb._OPTION_MANERTY,
            BRIDATOEnumOptionWeb._OPTION_QONTO,
            BRIDATOEnumOptionWeb._OPTION_CHIFT
        };
        /// <summary>
        /// The connection must implement IACDConnexionDia, or the cast throws. The constructor may
        /// write the install date parameter, and it throws BRIDATOExceptionLicence when the
        /// evaluation is over and no key is set, or when the key or packs fail to decode.
        /// </summary>
        public BRIDATOLicenceDia(BRIDATOBddCnx cnx)
        {
            _cnx = cnx;
            IACDConnexionDia connexion = (IACDConnexionDia)cnx;
            string nom = connexion.parametres.getParam("LICENCE", "NOM_LICENCE");
            string ville = connexion.parametres.getParam("LICENCE", "VILLE_LICENCE");
            string cle = connexion.parametres.getParam("LICENCE", "LICENCE");

            string dateInstall = connexion.parametres.getParam("LICENCE", "DATEINSTALL_CRYPTE");

            // Holds the current time for the first-run write and is then reused to hold the
            // decoded install date.
            DateTime dtToday = DateTime.Now;

            // On the first run, today's date is stored encrypted in DATE_8 format and the full
            // evaluation period is granted.
            if (string.IsNullOrEmpty(dateInstall))
            {
                inbjourrestant = NB_JOUR_EVALUATION;
                connexion.parametres.setParam("LICENCE", "DATEINSTALL_CRYPTE", BRIDATOCryptographie.BRIDATOCrypte(BRIDATODate.DateTimeVersDateChaine(dtToday, BRIDATODate.Format.DATE_8)));
            }
            else
            {
                // A stored value that doesn't decrypt to a valid DATE_8 date gives 0 days, which
                // throws below if there is no key.
                dateInstall = BRIDATOCryptographie.BRIDATODecrypte(dateInstall);
                if (!BRIDATODate.DateValide(dateInstall, BRIDATODate.Format.DATE_8))
                {
                    inbjourrestant = 0;
                }
                else
                {
                    dtToday = BRIDATODate.DateChaineVersDateTime(dateInstall, BRIDATODate.Format.DATE_8);
                    // TotalDays is truncated by the cast. For example, an install 10.9 days ago
                    // gives 45 - 10 = 35 days, and an install 50 days ago gives -5, which is
                    // clamped to 0.
                    inbjourrestant = NB_JOUR_EVALUATION - (Int32)(DateTime.Now - dtToday).TotalDays;
                    if (inbjourrestant < 0)
                    {
                        inbjourrestant = 0;
                    }
                }
            }

            // A non-empty key lets the program run after the evaluation period; whether the key is
            // valid is checked only by CalculeCle.
            if (inbjourrestant == 0 && string.IsNullOrEmpty(cle))
            {
                throw new BRIDATOExceptionLicence("Version d'évaluation terminée");
            }

            // The main key is decoded first because it creates the options dictionary that the
            // packs then add to.
            if (!string.IsNullOrEmpty(cle))
            {
                try
                {
                    CalculeCle(nom, ville, cle);
                    // Picks every LICENCE entry whose name starts with "LICENCE_" and upper-cases
                    // the name so that the "LICENCE_WEB" comparison matches. The main "LICENCE"
                    // entry has no underscore and is not picked.
                    var packSql = connexion.parametres.RecupererParametresSelonCondition(T => T.sSection == "LICENCE" && T.sEntree.StartsWith("LICENCE_"))
                        .Select(T => new PackSql(T.sEntree.ToUpper(), T.sValeur)).ToArray();
                    CalculPaqkSql(nom, ville, packSql);
                }
                catch (Exception e)
                {
                    // Library exceptions, including the invalid-key ones, pass through unchanged;
                    // anything else, such as a FormatException from a bad hex digit, is wrapped
                    // with its message.
                    if (e is BRIDATOException) { throw e; }
                    throw new BRIDATOExceptionLicence("Erreur lors du calcul de la licence.\r\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Pairs a parameter entry name with its value, the pack key.
        /// </summary>
        class PackSql
        {
            public string nom;
            public string cle;
            public PackSql(string nom, string cle)
            {
                this.nom = nom;
                this.cle = cle;
            }
        }

        /// <summary>
        /// Decodes a key without reading parameters or checking the evaluation period; _cnx stays
        /// null, so only the fields set from the key are filled.
        /// </summary>
        internal BRIDATOLicenceDia(string nom, string ville, string cle)
        {
            CalculeCle(nom, ville, cle);
        }

        /// <summary>
        /// Key layout: 16 hex characters giving 8 bytes, then a control digit and a checksum digit.
        /// The method throws BRIDATOExceptionLicence on a wrong length, a failed checksum or a
        /// failed name/city check, and Int32.Parse throws FormatException on non-hex characters.
        /// </summary>
        private void CalculeCle(string nom, string ville, string cle)
        {
            if (cle.Length != 18)
            {
                throw new BRIDATOExceptionLicence("La clé saisie est invalide");
            }

            cle = cle.ToUpper();
            // A typed letter O is read as a zero, so both spellings give the same key.
            cle = cle.Replace("O", "0");
            // Character 16 is the control value subtracted in every step below, and character 17
            // is the expected checksum.
            string sNumReference = cle.Substring(16, 2);
            Int32 iSommeIterationNumeroReference = Int32.Parse(sNumReference.Substring(1, 1), System.Globalization.NumberStyles.HexNumber);
            Int32 iSommeControle = Int32.Parse(sNumReference.Substring(0, 1), System.Globalization.NumberStyles.HexNumber);

            cle = cle.Substring(0, 16);

            if ((iSommeIterationNumeroReference > 15) || (iSommeControle > 15) || (iSommeControle < 0) || (iSommeIterationNumeroReference < 0))
            {
                throw new BRIDATOExceptionLicence("La clé saisie est invalide");
            }

            // IP is the 1-based position of the byte being decoded.
            Int32 IP = 1;

            // Each hex pair minus its position and the control value, wrapped into 0–255, gives
            // one byte. For example, "4A" (74) at position 1 with control 3 gives 70, and "02" at
            // position 2 with control 5 gives -5 + 256 = 251.
            List<Byte> tByte = new List<Byte>();
            for (Int32 i = 0; i < cle.Length; i = i + 2)
            {
                Int32 iByte = Int32.Parse(cle.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                iByte = iByte - IP - iSommeControle;
                if (iByte < 0)
                {
                    iByte = iByte + 256;
                }
                tByte.Add((byte)iByte);
                IP++;
            }

            // The checksum adds each byte plus its 1-based position minus the control value, then
            // reduces the sum modulo 15. It must equal the last key digit, so a final digit of F
            // (15) never matches.
            Int32 iSomme = 0;
            for (Int32 i = 0; i < tByte.Count; i++)
            {
                iSomme += tByte[i] + i + 1 - iSommeControle;
            }

            iSomme = iSomme % 15;

            if (iSommeIterationNumeroReference != iSomme)
            {
                throw new BRIDATOExceptionLicence("La clé saisie est invalide");
            }

            // The remainder modulo 5 of the first byte selects the variant; remainders 2 to 4 bind
            // the key to the licence name and city.
            Int32 iNumeroReference = tByte[0] % 5;

            if (iNumeroReference > 1)
            {
                // The name and the city are each padded to 30 characters, so the sum always covers
                // 60 characters, spaces included.
                string sToDo = nom.PadRight(30) + ville.PadRight(30);

                Int32 Ip = 0;
                IP = 1;
                foreach (Char c in sToDo)
                {
                    // Each character code plus its 1-based position minus the control value is
                    // added to the sum.
                    Ip += c + IP - iSommeControle;
                    IP++;
                }
                // The modulus is the control value times 9 (control 2 gives 18), or 95 when the
                // control value is 0, which also avoids a division by zero.
                if (iSommeControle > 0)
                {
                    Ip = Ip % (iSommeControle * 9);
                }
                else
                {
                    Ip = Ip % 95;
                }

                // The reduced sum must equal the second decoded byte.
                if (Ip != tByte[1])
                {
                    throw new BRIDATOExceptionLicence("La clé saisie est invalide");
                }
            }

            // Removing the remainder leaves a multiple of 5. Two values map to fixed application
            // and distributor values, and any other value is cast directly to the application enum
            // with the other distributor. For example, a first byte of 77 has remainder 2, gives
            // 75, and also needs the name/city check.
            switch ((Int32)tByte[0] - iNumeroReference)
            {
                case 70:
                    application = BRIDATOEnumApplication.Gedexpert;
                    distributeur = BRIDATOEnumDistributeur.CADOR;
                    break;
                case 75:
                    application = BRIDATOEnumApplication.DiaclientSQL;
                    distributeur = BRIDATOEnumDistributeur.CADOR;
                    break;
                default:
                    application = (BRIDATOEnumApplication)(tByte[0] - iNumeroReference);
                    distributeur = BRIDATOEnumDistributeur.AZUR;
                    break;
            }


            inbconnectionmax = tByte[2];
            // Bytes 3 to 7 are turned back into 10 hex digits. Digit 0 is the range, digits 1–2
            // the nomade count, digits 3–4 the distant count, and the option field starts at digit
            // 5.
            string sParametres = "";
            for (Int32 i = 3; i < tByte.Count; i++)
            {
                sParametres = sParametres + tByte[i].ToString("X2");
            }
            // Convert.ToInt16 parses the digit as decimal, so a digit from A to F throws
            // FormatException.
            iGamme = System.Convert.ToInt16(sParametres.Substring(0, 1));
            inbNomade = Int32.Parse(sParametres.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            inbDistant = Int32.Parse(sParametres.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            if (inbNomade >= 254)
            {
                inbNomade = 500;
            }
            if (inbDistant >= 254)
            {
                inbDistant = 500;
            }

            // The option field runs from digit 5 up to the first F, or to the end. For example,
            // "1020312F00" gives range 1, nomade 2, distant 3 and option text "12".
            Int32 ifin = sParametres.IndexOf("F", 5);
            if (ifin == -1)
            {
                ifin = sParametres.Length;
            }
            string sOption = sParametres.Substring(5, ifin - 5);

            // An empty field, when an F sits right at digit 5, means no options.
            if (string.IsNullOrEmpty(sOption))
            {
                sOption = "0";
            }
            // The option text is parsed as a decimal number, not hex: "12" gives 12, which is the
            // bits 4 and 8.
            Int32 iOption = System.Convert.ToInt16(sOption);

            options = new Dictionary<BRIDATOEnumOption, Int32>();
            // Only bits 0 to 14 are tested, and each set bit becomes an option key whose enum
            // value is that power of two, with 0 units.
            for (Int32 i = 0; i < 15; i++)
            {
                Int32 iPui2 = (Int32)Math.Pow(2, i);
                if (System.Convert.ToInt16(iOption & iPui2) != 0)
                {
                    options.Add((BRIDATOEnumOption)iPui2, 0);
                }
            }
        }

        /// <summary>
        /// Each pack is analysed with the same name and city. Any exception is swallowed, including
        /// an ArgumentException from adding an option that already exists, so a failing pack is
        /// skipped and the rest are still processed.
        /// </summary>
        private void CalculPaqkSql(string nom, string ville, PackSql[] packSqls)
        {
            foreach (PackSql packSql in packSqls)
            {
                // The exact name "LICENCE_WEB" marks the web pack, which adds the suite option and
                // sets the web token count instead of a regular option.
                Boolean licenceWeb = packSql.nom == "LICENCE_WEB";
                try
                {
                    BRIDATOLicence l = new BRIDATOLicence();
                    l.analyseLicence(nom, ville, packSql.cle, licenceWeb);
                    if (licenceWeb == false)
                    {
                        // A pack whose option id equals optionMax overrides the connection count
                        // taken from the main key.
                        if (l.getidOption() == optionMax)
                        {
                            inbconnectionmax = l.getnbUnit();
                        }
                        else
                        {
                            options.Add((BRIDATOEnumOption)l.getidOption(), l.getnbUnit());
                        }
                    }
                    else
                    {
                        options.Add(BRIDATOEnumOption._OPTION_SUITEEXPERT, 0);
                        NombreJetonsWeb = l.getnbUnit();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// OptionsWeb is rebuilt on each call, and it stays empty when the suite option is missing.
        /// The method reads the current dossier's affectations in display order and, for a user
        /// connection, sets the user's option set and may initialise employee or employee-record
        /// data. It then adds each option this user or mode may see, applying the base-option and
        /// payroll filters.
        /// </summary>
        public void CalculOptionWeb()
        {
            IACDConnexionDia connexion = (IACDConnexionDia)_cnx;
            OptionsWeb = new HashSet<int>();
            if (!isOptionDisponible(BRIDATOEnumOption._OPTION_SUITEEXPERT))
            {
                return;
            }

            BRIDATOLog.Log("CALCUL OPTION WEB : Récupération des options web affectées au dossier " + connexion.adresseEnCours.sCode);
            // The rows are sorted by their rank in OrdreAffichage, so OptionsWeb is filled in
            // display order.
            List<BRIDATOEnrLicence_affectation> lstLicences = new BRIDATOTableLicence_affectation(_cnx).RecupererLicencesDossier(connexion.adresseEnCours.idId).OrderBy(T => !Enum.IsDefined(typeof(BRIDATOEnumOptionWeb), T.iOption) ? 999 : Array.IndexOf(OrdreAffichage, (BRIDATOEnumOptionWeb)T.iOption)).ToList();
            if (connexion.estUnUtilisateur)
            {
                // An administrator gets every option assigned to the dossier; any other user gets
                // only the options stored for them on this dossier.
                connexion.webuserEnCours.Options = connexion.estUnUtilisateurAdministrateur ? lstLicences.Select(T => T.iOption).ToHashSet() : new BRIDATOTableWebuser_isuite(_cnx).RecupererOptions(connexion.webuserEnCours, connexion.adresseEnCours);
                // The initialisations below run only when code 9 is both assigned to the dossier
                // and granted to the user.
                if (lstLicences.Any(L => L.iOption == 9))
                {
                    if (connexion.webuserEnCours.Options.Contains(9))
                    {
                        List<BRIDATOEnumOptionWeb> lstOptions = lstLicences.Select(L => (BRIDATOEnumOptionWeb)L.iOption).ToList();
                        List<BRIDATOEnumOptionWeb> lstOptionsTemp = new List<BRIDATOEnumOptionWeb> { BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_10, BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_50, BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50 };
                        // Any of the three per-employee-count payroll tiers triggers
                        // InitialiserEmploye, and any of the three payroll tiers below it triggers
                        // InitialiserSalarie; both can run.
                        if (lstOptions.Intersect(lstOptionsTemp).Any())
                        {
                            connexion.InitialiserEmploye();
                        }
                        lstOptionsTemp = new List<BRIDATOEnumOptionWeb> { BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC, BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE, BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT };
                        if (lstOptions.Intersect(lstOptionsTemp).Any())
                        {
                            connexion.InitialiserSalarie();
                        }
                    }
                }
            }
            foreach (var lstLicence in lstLicences)
            {
                // Outside user mode every assigned option is considered; in user mode only the
                // options in the user's set are.
                if (connexion.Mode != BRIDATOEnumTypeConnexion.Utilisateur || connexion.webuserEnCours.Options.Contains(lstLicence.iOption))
                {
                    switch ((BRIDATOEnumOptionWeb)lstLicence.iOption)
                    {
                        // The web GED option needs the base GED option; continue skips this row
                        // without adding it.
                        case BRIDATOEnumOptionWeb._OPTION_IGED:
                            if (!isOptionDisponible(BRIDATOEnumOption._Option_GED))
                            {
                                continue;
                            }
                            OptionsWeb.Add(lstLicence.iOption);
                            break;
                        // The deposit web option needs the base PANIERE option.
                        case BRIDATOEnumOptionWeb._OPTION_IDEPOT:
                            if (!isOptionDisponible(BRIDATOEnumOption._Option_PANIERE))
                            {
                                continue;
                            }
                            OptionsWeb.Add(lstLicence.iOption);
                            break;
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSIC:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTION:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCE:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSICPLUS:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTIONPLUS:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_MINI:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS:
                            // In user mode any accounting tier also adds codes 21 and 20; the
                            // HashSet keeps one copy when several tiers are present.
                            if (connexion.Mode == BRIDATOEnumTypeConnexion.Utilisateur)
                            {
                                OptionsWeb.Add(21);
                                OptionsWeb.Add(20);
                            }
                            OptionsWeb.Add(lstLicence.iOption);
                            break;
                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC:
                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE:
                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT:
                            // A payroll tier is left out only when the dossier also has code 5, 6
                            // or 7 and a payroll connection exists for the current dossier.
                            if (!(lstLicences.Any(T => T.iOption == 5 || T.iOption == 6 || T.iOption == 7) && connexion.RecupererConnexioniPaie(connexion.adresseEnCours) != null))
                            {
                                OptionsWeb.Add(lstLicence.iOption);
                            }
                            break;
                        default:
                            OptionsWeb.Add(lstLicence.iOption);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds code-to-name pairs for any dossier, independent of the current user. It returns
        /// empty without the suite option, and Dictionary.Add throws ArgumentException if the same
        /// code appears in two rows.
        /// </summary>
        public Dictionary<int, string> RecupererOptionsWebDossier(BRIDATOEnrAdresse adresse)
        {
            var dico = new Dictionary<int, string>();
            if (!isOptionDisponible(BRIDATOEnumOption._OPTION_SUITEEXPERT))
            {
                return dico;
            }

            foreach (BRIDATOEnrLicence_affectation a in new BRIDATOTableLicence_affectation(_cnx).RecupererLicencesDossier(adresse.idId))
            {
                // Undefined codes are kept only as custom tiles below -2000; other undefined
                // codes, including -2000 itself, are dropped.
                if (!Enum.IsDefined(typeof(BRIDATOEnumOptionWeb), a.iOption))
                {
                    if (a.iOption < nbNumOptionMaxTuilesPerso)
                    {
                        // For example, -2005 gives "_OPTION_TUILEPERSO_5", the same form
                        // getLibelleOptionWeb produces.
                        dico.Add(a.iOption, "_OPTION_TUILEPERSO_" + Math.Abs(a.iOption - nbNumOptionMaxTuilesPerso).ToString());
                    }
                }
                else
                {
                    switch ((BRIDATOEnumOptionWeb)a.iOption)
                    {
                        // The same base-option filters as CalculOptionWeb apply to the deposit and
                        // GED codes.
                        case BRIDATOEnumOptionWeb._OPTION_IDEPOT:
                            if (!isOptionDisponible(BRIDATOEnumOption._Option_PANIERE))
                            {
                                continue;
                            }
                            dico.Add(a.iOption, ((BRIDATOEnumOptionWeb)a.iOption).ToString());
                            break;
                        case BRIDATOEnumOptionWeb._OPTION_IGED:
                            if (!isOptionDisponible(BRIDATOEnumOption._Option_GED))
                            {
                                continue;
                            }
                            dico.Add(a.iOption, ((BRIDATOEnumOptionWeb)a.iOption).ToString());
                            break;
                        default:
                            dico.Add(a.iOption, ((BRIDATOEnumOptionWeb)a.iOption).ToString());
                            break;
                    }
                }
            }
            return dico;
        }

        /// <summary>
        /// Delegates directly to the affectation table; no suite-option check is made here.
        /// </summary>
        public Dictionary<long, BRIDATOEnumOptionWeb[]> RecupererOptionsWebParDossiers(long[] tabAdrId)
        {
            return new BRIDATOTableLicence_affectation(_cnx).RecupererOptionsAffecteesParDossiers(tabAdrId);
        }

        /// <summary>
        /// Returns the ids of the given dossiers that have this option assigned.
        /// </summary>
        public Int64[] RecupererDossiersAvecOption(Int64[] tabAdrId, BRIDATOEnumOptionWeb option)
        {
            IEnumerable<long> tab = new BRIDATOTableLicence_affectation(_cnx).RecupererLicencesPourDossiers(tabAdrId, new[] { option }).Select(a => a.idAdr);
            if (tab == null)
            {
                return null;
            }
            return tab.ToArray();
        }

        /// <summary>
        /// Checks a base option from the key or the packs; it returns false when no key was
        /// decoded.
        /// </summary>
        public Boolean isOptionDisponible(BRIDATOEnumOption option)
        {
            if (options == null)
            {
                return false;
            }
            return options.ContainsKey(option);
        }

        /// <summary>
        /// Returns false until CalculOptionWeb has run for the current dossier.
        /// </summary>
        public Boolean isOptionDisponible(BRIDATOEnumOptionWeb optionWeb)
        {
            if (OptionsWeb == null)
            {
                return false;
            }
            return OptionsWeb.Contains((Int32)optionWeb);
        }
        /// <summary>
        /// Same check as the enum overload, for raw codes such as custom tiles.
        /// </summary>
        public Boolean isOptionDisponible(int optionWeb)
        {
            if (OptionsWeb == null)
            {
                return false;
            }
            return OptionsWeb.Contains(optionWeb);
        }

        /// <summary>
        /// Returns 0 both for a missing option and for an option from the main key's bit field, so
        /// 0 doesn't tell these cases apart.
        /// </summary>
        public Int32 RecupererOptionNbUnit(BRIDATOEnumOption option)
        {
            if (options == null || !options.ContainsKey(option))
            {
                return 0;
            }
            return options[option];
        }

        public Int32 getNbConnection()
        {
            return inbconnectionmax;
        }

        public Int32 getNbNomade()
        {
            return inbNomade;
        }

        public Int32 getNbGedExpertNomade()
        {
            return inbDistant;
        }

        /// <summary>
        /// Adds up the enum values of all keys. For options from the main key's bit field this
        /// rebuilds the bitmask, but pack option ids are added to the total as well.
        /// </summary>
        public Int32 getOptions()
        {
            Int32 iRetour = 0;
            foreach (KeyValuePair<BRIDATOEnumOption, Int32> kp in options)
            {
                iRetour += (Int32)kp.Key;
            }
            return iRetour;
        }

        /// <summary>
        /// Short label in which tiers of one family share a name. A custom tile code returns its
        /// table name, or "Tuile perso" when the row is missing, and an unmatched code returns its
        /// number as text.
        /// </summary>
        public String getLibelle(int option)
        {
            if (!Enum.IsDefined(typeof(BRIDATOEnumOptionWeb), option) && option < nbNumOptionMaxTuilesPerso)
            {
                BRIDATOEnrWeb_tuiles tuile = new BRIDATOTableWeb_tuiles(_cnx).RecupererTuile(option);
                if (tuile != null)
                {
                    return tuile.sNom;
                }

                return "Tuile perso";
            }
            switch ((BRIDATOEnumOptionWeb)option)
            {
                case BRIDATOEnumOptionWeb._OPTION_IADMIN:
                    return "i-Admin";
                case BRIDATOEnumOptionWeb._OPTION_IDOSSIER:
                    return "i-Dossier";
                case BRIDATOEnumOptionWeb._OPTION_IACQUISITION:
                    return "i-Acquisition";
                case BRIDATOEnumOptionWeb._OPTION_IDEPOT:
                    return "i-Dépôt";
                case BRIDATOEnumOptionWeb._OPTION_IGED:
                    return "i-Ged";
                case BRIDATOEnumOptionWeb._OPTION_ICOMPTE:
                    return "i-Comptes";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_MINI:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSIC:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSICPLUS:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTION:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTIONPLUS:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCE:
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS:
                    return "i-Comptabilité";
                case BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_ISUITE:
                    return "MEG";
                case BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_RCA:
                    return "MEG Portail RCA";
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC:
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE:
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT:
                    return "i-Paie";
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_10:
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_50:
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50:
                    return "i-Paie";
                case BRIDATOEnumOptionWeb._OPTION_IBANQUE:
                    return "i-Banque";
                case BRIDATOEnumOptionWeb._OPTION_IBANQ_CE:
                    return "BRIDATO Banque";
                case BRIDATOEnumOptionWeb._OPTION_IIMMO_CE:
                    return "Immo";
                case BRIDATOEnumOptionWeb._OPTION_ISALARIE:
                    return "i-Salarié";
                case BRIDATOEnumOptionWeb._OPTION_ISTATS:
                    return "i-Stats";
                case BRIDATOEnumOptionWeb._OPTION_DEMATCOLLECT:
                    return "i-Collecte";
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_01:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_02:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_03:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_04:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_05:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_06:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_07:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_08:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_09:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_10:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_11:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_12:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_13:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_14:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_15:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_16:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_17:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_18:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_19:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_20:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_21:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_22:
                    return "i-Facture";
                case BRIDATOEnumOptionWeb._OPTION_WAIBI_ESSENTIEL:
                    return "Waibi Essentiel";
                case BRIDATOEnumOptionWeb._OPTION_WAIBI_DASHBOARD:
                    return "Waibi Dashboard";
                case BRIDATOEnumOptionWeb._OPTION_MANERTY:
                    return "Manerty";
                case BRIDATOEnumOptionWeb._OPTION_QONTO:
                    return "QONTO";
                case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_VENTE:
                case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_PREMIUM:
                    return "TS Facture";
                case BRIDATOEnumOptionWeb._OPTION_CHIFT:
                    return "Chift";
                default:
                    return option.ToString();
            }
        }
        /// <summary>
        /// Same as getLibelle, but the accounting, payroll and invoicing tiers get their own
        /// labels; an undefined code returns its number through Enum.ToString.
        /// </summary>
        public String getLibelleComplet(int option)
        {
            if (!Enum.IsDefined(typeof(BRIDATOEnumOptionWeb), option) && option < nbNumOptionMaxTuilesPerso)
            {
                BRIDATOEnrWeb_tuiles tuile = new BRIDATOTableWeb_tuiles(_cnx).RecupererTuile(option);
                if (tuile != null)
                {
                    return tuile.sNom;
                }

                return "Tuile perso";
            }
            switch ((BRIDATOEnumOptionWeb)option)
            {
                case BRIDATOEnumOptionWeb._OPTION_IADMIN:
                    return "i-Admin";
                case BRIDATOEnumOptionWeb._OPTION_IDOSSIER:
                    return "i-Dossier";
                case BRIDATOEnumOptionWeb._OPTION_IACQUISITION:
                    return "i-Acquisition";
                case BRIDATOEnumOptionWeb._OPTION_IDEPOT:
                    return "i-Dépôt";
                case BRIDATOEnumOptionWeb._OPTION_IGED:
                    return "i-Ged";
                case BRIDATOEnumOptionWeb._OPTION_ICOMPTE:
                    return "i-Comptes";
                case BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_ISUITE:
                    return "MEG";
                case BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_RCA:
                    return "MEG Portail RCA";
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC:
                    return "i-Paie Basique";
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE:
                    return "i-Paie Performance";
                case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT:
                    return "i-Paie Expert";
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_10:
                    return "i-Paie <10 salariés";
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_50:
                    return "i-Paie <50 salariés";
                case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50:
                    return "i-Paie Salariés illimités";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_MINI:
                    return "i-Comptabilité Mini";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSIC:
                    return "i-Comptabilité Classic";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSICPLUS:
                    return "i-Comptabilité Classic+";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTION:
                    return "i-Comptabilité Evolution";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTIONPLUS:
                    return "i-Comptabilité Evolution+";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCE:
                    return "i-Comptabilité Performance";
                case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS:
                    return "i-Comptabilité Performance+";
                case BRIDATOEnumOptionWeb._OPTION_IBANQUE:
                    return "i-Banque";
                case BRIDATOEnumOptionWeb._OPTION_IBANQ_CE:
                    return "BRIDATO Banque";
                case BRIDATOEnumOptionWeb._OPTION_IIMMO_CE:
                    return "Immo";
                case BRIDATOEnumOptionWeb._OPTION_ISALARIE:
                    return "i-Salarié";
                case BRIDATOEnumOptionWeb._OPTION_ISTATS:
                    return "i-Stats";
                case BRIDATOEnumOptionWeb._OPTION_DEMATCOLLECT:
                    return "i-Collecte";
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_01:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_02:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_03:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_04:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_05:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_06:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_07:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_08:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_09:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_10:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_11:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_12:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_13:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_14:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_15:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_16:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_17:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_18:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_19:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_20:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_21:
                case BRIDATOEnumOptionWeb._OPTION_IFACTURE_PALIER_22:
                    return "i-Facture";
                case BRIDATOEnumOptionWeb._OPTION_WAIBI_ESSENTIEL:
                    return "Waibi Essentiel";
                case BRIDATOEnumOptionWeb._OPTION_WAIBI_DASHBOARD:
                    return "Waibi Dashboard";
                case BRIDATOEnumOptionWeb._OPTION_MANERTY:
                    return "Manerty";
                case BRIDATOEnumOptionWeb._OPTION_QONTO:
                    return "QONTO";
                case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_VENTE:
                    return "TS Facture Vente";
                case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_PREMIUM:
                    return "TS Facture Premium";
                case BRIDATOEnumOptionWeb._OPTION_CHIFT:
                    return "Chift";
                default:
                    return ((BRIDATOEnumOptionWeb)option).ToString();
            }
        }
        /// <summary>
        /// Static name used as a code key: "_OPTION_TUILEPERSO_n" for custom tiles, otherwise the
        /// enum name, or the number when the code is not defined.
        /// </summary>
        public static string getLibelleOptionWeb(int option)
        {
            if (!Enum.IsDefined(typeof(BRIDATOEnumOptionWeb), option) && option < nbNumOptionMaxTuilesPerso)
            {
                return "_OPTION_TUILEPERSO_" + Math.Abs(option - nbNumOptionMaxTuilesPerso).ToString();
            }
            return ((BRIDATOEnumOptionWeb)option).ToString();
        }
    }
}
