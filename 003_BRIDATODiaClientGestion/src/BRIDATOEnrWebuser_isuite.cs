/*
 * Holds one WEBUSER_ISUITE row plus in-memory data that has no column: a Roles bit mask, an
 * Options set and five Limitation values. Column properties follow the usual pattern of turning
 * null into "", cutting text to its taille and calling AjouteHistoriqueModification with the
 * backing field's name only on a real change; Roles, Options and the Limitation properties never
 * call it. Initiales and GetLibelle build display text from sPrenom and sNom, falling back to
 * sNomprenom when both are empty. The nested Comparer treats records with the same sEmail as
 * equal, and Clone makes a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEBUSER_ISUITE", false, false)]
    public class BRIDATOEnrWebuser_isuite : BRIDATOEnr, ICloneable
    {
        #region Nested type : Comparer

        // Comparaison pour ne tenir compte que de l'email
        public class Comparer : IEqualityComparer<BRIDATOEnrWebuser_isuite>
        {
            /// <summary>
            /// Records match on sEmail alone, using ordinal, case-sensitive string equality, so
            /// "Ab" and "ab" differ; neither argument may be null, since x.sEmail would then throw.
            /// </summary>
            public bool Equals(BRIDATOEnrWebuser_isuite x, BRIDATOEnrWebuser_isuite y)
            {
                return x.sEmail == y.sEmail;
            }
            public int GetHashCode(BRIDATOEnrWebuser_isuite obj)
            {
                // sEmail is never null because its setter and initialiser give "", so only a null
                // record throws here; equal emails give equal hashes as Equals requires.
                return obj.sEmail.GetHashCode();
            }
        }

        #endregion

        public enum Limitation
        {
            /// <summary>
            /// Inconnu is 0, so each Limitation property reads Inconnu until code in this assembly
            /// sets it; the other members follow as 1 to 4.
            /// </summary>
            Inconnu = 0,
            Aucune,
            Total,
            Partiel,
            Indisponible,
        }

        [BRIDATOAttributRubriqueBdd("WUSER_ID", true,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 220, taille: 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 220, taille: 0)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("WUSER_NOMPRENOM", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 100)]
        private string private_sNomprenom = "";
        /// <summary>
        /// The only field the nested Comparer uses.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WUSER_EMAIL", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 100)]
        private string private_sEmail = "";
        [BRIDATOAttributRubriqueBdd("WUSER_PASSWORD", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 20)]
        private string private_sPassword = "";
        [BRIDATOAttributRubriqueBdd("WUSER_B_IDEPOT", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 0)]
        private bool private_bIdepot;
        [BRIDATOAttributRubriqueBdd("WUSER_B_IGED", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 0)]
        private bool private_bIged;
        /// <summary>
        /// Holds up to 200 characters, separate from the 20-character WUSER_PASSWORD column.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WUSER_PASSWORD_CRYPTE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 454, taille: 200)]
        private string private_sPasswordCrypte = "";
        [BRIDATOAttributRubriqueBdd("WUSER_B_IPAIE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 0)]
        private bool private_bIpaie;
        [BRIDATOAttributRubriqueBdd("WUSER_B_ICOMPTA", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 221, taille: 0)]
        private bool private_bIcompta;
        [BRIDATOAttributRubriqueBdd("WUSER_NOM", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 700, taille: 100)]
        private string private_sNom = "";
        [BRIDATOAttributRubriqueBdd("WUSER_PRENOM", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 700, taille: 100)]
        private string private_sPrenom = "";
        /// <summary>
        /// taille 128, enforced by a 128-character cut in sHash.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WUSER_HASH", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 900, taille: 128)]
        private string private_sHash = "";

        public string Initiales
        {
            get
            {
                // Falls back to sNomprenom only when both sNom and sPrenom are empty and it has at
                // least two characters, e.g. "xy z" gives "XY"; a one-character sNomprenom skips
                // this branch and yields "".
                if (string.IsNullOrEmpty(sNom) && string.IsNullOrEmpty(sPrenom) && !string.IsNullOrEmpty(sNomprenom) && sNomprenom.Length > 1)
                {
                    return sNomprenom.Substring(0, 2).ToUpper();
                }

                var result = new StringBuilder();
                // Otherwise first letter of sPrenom then of sNom, each upper-cased with the
                // current culture, e.g. "abc" and "def" give "AD"; a missing part is left out, so
                // only sNom "def" gives "D".
                if (!string.IsNullOrEmpty(sPrenom))
                {
                    result.Append(sPrenom.Substring(0, 1).ToUpper());
                }

                if (!string.IsNullOrEmpty(sNom))
                {
                    result.Append(sNom.Substring(0, 1).ToUpper());
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Role bits stored as an int; HasRole, AddRole and DelRole cast it to EnumWuserType. It
        /// has no column attribute, so changes are not passed to AjouteHistoriqueModification.
        /// </summary>
        public int Roles { get; set; }

        /// <summary>
        /// Only code in this assembly can assign it, and it starts null, so readers must expect
        /// null before it is filled.
        /// </summary>
        public HashSet<int> Options { get; internal set; }

        public Limitation LimitationIDepot { get; internal set; }
        public Limitation LimitationIGed { get; internal set; }
        public Limitation LimitationIPaie { get; internal set; }
        public Limitation LimitationPaie { get; internal set; }
        public Limitation LimitationICompta { get; internal set; }

        public BRIDATOEnrWebuser_isuite()
            : base()
        { }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableWebuser_isuite);
        }

        public string GetLibelle()
        {
            // Utilisateur créé sans données nom/prénom
            if (string.IsNullOrEmpty(sNom) && string.IsNullOrEmpty(sPrenom))
            {
                // May return "" when sNomprenom is also empty.
                return sNomprenom;
            }

            // Built with a space in between even when one part is empty, e.g. only sNom "def"
            // gives " def".
            return $"{sPrenom} {sNom}";
        }

        public bool HasRole(BRIDATOEnrWebuser_adresse.EnumWuserType role)
        {
            // Reads Roles as the enum, so roles stored with a plain int assignment are seen here
            // too.
            return BRIDATOBitMask.IsSet((BRIDATOEnrWebuser_adresse.EnumWuserType)Roles, role);
        }

        public void AddRole(BRIDATOEnrWebuser_adresse.EnumWuserType role)
        {
            // The bit-mask helper takes the mask by ref, so it is copied into a local enum,
            // changed there, and written back to Roles.
            var rolesBitMask = (BRIDATOEnrWebuser_adresse.EnumWuserType)Roles;
            BRIDATOBitMask.Set(ref rolesBitMask, role);
            Roles = (int)rolesBitMask;
        }

        public void DelRole(BRIDATOEnrWebuser_adresse.EnumWuserType myenum)
        {
            var rolesBitMask = (BRIDATOEnrWebuser_adresse.EnumWuserType)Roles;
            // Same copy, change and write-back steps as AddRole, using Unset.
            BRIDATOBitMask.Unset(ref rolesBitMask, myenum);
            Roles = (int)rolesBitMask;
        }

        public override string ToString()
        {
            // Prints only idId, e.g. 12 gives "12".
            return this.private_idId.ToString();
        }

        public long idId
        {
            get { return private_idId; }
            set
            {
                // Only a different id is stored and recorded.
                if (value != private_idId)
                {
                    private_idId = value;
                    this.AjouteHistoriqueModification(nameof(private_idId));
                }
            }
        }
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    this.AjouteHistoriqueModification(nameof(private_idAdr));
                }
            }
        }
        public string sNomprenom
        {
            get { return private_sNomprenom; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sNomprenom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sNomprenom = value;
                    this.AjouteHistoriqueModification(nameof(private_sNomprenom));
                }
            }
        }

        public string sEmail
        {
            get { return private_sEmail; }
            set
            {
                // Null becomes "", which keeps GetHashCode in Comparer from meeting a null sEmail.
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // Compared before truncation: an over-long email whose first 100 characters match
                // the stored one still calls AjouteHistoriqueModification.
                if (value != private_sEmail)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sEmail = value;
                    this.AjouteHistoriqueModification(nameof(private_sEmail));
                }
            }
        }
        public string sPassword
        {
            get { return private_sPassword; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sPassword)
                {
                    // Keeps the first 20 characters of longer input.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sPassword = value;
                    this.AjouteHistoriqueModification(nameof(private_sPassword));
                }
            }
        }
        public bool bIdepot
        {
            get { return private_bIdepot; }
            set
            {
                // Each bool flag records a change only when it flips.
                if (value != private_bIdepot)
                {
                    private_bIdepot = value;
                    this.AjouteHistoriqueModification(nameof(private_bIdepot));
                }
            }
        }
        public bool bIged
        {
            get { return private_bIged; }
            set
            {
                if (value != private_bIged)
                {
                    private_bIged = value;
                    this.AjouteHistoriqueModification(nameof(private_bIged));
                }
            }
        }
        public bool bIpaie
        {
            get { return private_bIpaie; }
            set
            {
                if (value != private_bIpaie)
                {
                    private_bIpaie = value;
                    this.AjouteHistoriqueModification(nameof(private_bIpaie));
                }
            }
        }
        public bool bIcompta
        {
            get { return private_bIcompta; }
            set
            {
                if (value != private_bIcompta)
                {
                    private_bIcompta = value;
                    this.AjouteHistoriqueModification(nameof(private_bIcompta));
                }
            }
        }
        public string sPasswordCrypte
        {
            get { return private_sPasswordCrypte; }
            set
            {
                // Null becomes "", and values over 200 characters keep their first 200.
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sPasswordCrypte)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 200)
                            value = value.Substring(0, 200);

                    private_sPasswordCrypte = value;
                    this.AjouteHistoriqueModification(nameof(private_sPasswordCrypte));
                }
            }
        }

        public string sNom
        {
            get { return private_sNom; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sNom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sNom = value;
                    this.AjouteHistoriqueModification(nameof(private_sNom));
                }
            }
        }

        /// <summary>
        /// Feeds Initiales and GetLibelle; setting it to "" together with sNom makes both fall back
        /// to sNomprenom.
        /// </summary>
        public string sPrenom
        {
            get { return private_sPrenom; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sPrenom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sPrenom = value;
                    this.AjouteHistoriqueModification(nameof(private_sPrenom));
                }
            }
        }

        public string sHash
        {
            get { return private_sHash; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sHash)
                {
                    // Keeps the first 128 characters, matching the taille of WUSER_HASH.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 128)
                            value = value.Substring(0, 128);

                    private_sHash = value;
                    this.AjouteHistoriqueModification(nameof(private_sHash));
                }
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same Options HashSet as the original,
        /// so adding an option to one shows in both, while Roles, strings and Limitation values are
        /// copied.
        /// </summary>
        public object Clone()
        {
            // Copie seulement les données de l'enregistrement
            return MemberwiseClone();
        }
    }
}
