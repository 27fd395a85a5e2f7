/*
 * Table access for OAuth tokens that keeps the access and refresh values encrypted in storage and
 * readable in memory. Every lookup here, including the overridden SelectUnEnregistrement, passes
 * loaded records through DecrypterJeton. The save overrides encrypt the given records in place,
 * call the base save, then decrypt what it returns. SupprimerJetons deletes by provider without
 * loading rows, so it needs no decryption.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableOauth_jeton : BRIDATOTable<BRIDATOEnrOauth_jeton>
    {
        #region Public Methods 

        /// <summary>
        /// Récupérer le jeton associé au profil, ou celui du collaborateur pour ce profil s'il est fourni.
        /// </summary>
        /// <param name="profil"></param>
        /// <param name="collaborateur"></param>
        /// <returns></returns>
        public BRIDATOEnrOauth_jeton RecupererJeton(BRIDATOEnrOauth_profil profil, BRIDATOEnrCollab collaborateur = null)
        {
            // On recupere le jeton du profil
            if (collaborateur == null)
            {
                // Without a collaborator, every token of the profile matches, including tokens
                // tied to a collaborator, and the first loaded one is returned.
                this.SQLSelectEnregistrements($"OAUTH_JETON.OAUTHP_ID={profil.idId}");
            }
            else// On recupere le jeton du collaborateur
            {
                // Both the profile id and the quoted collaborator code must match.
                this.SQLSelectEnregistrements($"OAUTH_JETON.OAUTHP_ID={profil.idId} AND OAUTH_JETON.COL_CODE={outilSQL.Quote(collaborateur.sCode)}");
            }
            // PremierEnregistrementOuNull may give null, which DecrypterJeton passes straight
            // through.
            return this.DecrypterJeton(this.PremierEnregistrementOuNull());
        }

        public BRIDATOEnrOauth_jeton[] RecupererJetonsAdresse(long adrId, BRIDATO.DiaClient.Gestion.OAuth.Enums.BRIDATOEnumOrigineOauthJeton fournisseur)
        {
            // Returns every token of the address for this provider; the enum is compared as its
            // int value in OAUTHJ_I_ORIGINE.
            this.SQLSelectEnregistrements($"OAUTH_JETON.ADR_ID={adrId} AND OAUTHJ_I_ORIGINE={(int)fournisseur}");
            return this.DecrypterJetons(this.enregistrements);
        }

        public BRIDATOEnrOauth_jeton RecupererJetonWebUserAdresse(long adrId, long webUserId, BRIDATO.DiaClient.Gestion.OAuth.Enums.BRIDATOEnumOrigineOauthJeton fournisseur)
        {
            // Address, web user and provider must all match; the first matching token is returned
            // decrypted, or null if none matches.
            this.SQLSelectEnregistrements($"OAUTH_JETON.ADR_ID={adrId} AND OAUTH_JETON.WUSER_ID={webUserId} AND OAUTHJ_I_ORIGINE={(int)fournisseur}");
            return this.DecrypterJeton(this.PremierEnregistrementOuNull());
        }

        public BRIDATOEnrOauth_jeton[] RecupererJetonsFournisseur(BRIDATO.DiaClient.Gestion.OAuth.Enums.BRIDATOEnumOrigineOauthJeton fournisseur)
        {
            // Every token of the provider, across all addresses and collaborators, decrypted.
            this.SQLSelectEnregistrements($"OAUTHJ_I_ORIGINE={(int)fournisseur}");
            return this.DecrypterJetons(this.enregistrements);
        }

        public BRIDATOEnrOauth_jeton RecupererJetonCollaborateur(string codeCollaborateur, BRIDATO.DiaClient.Gestion.OAuth.Enums.BRIDATOEnumOrigineOauthJeton fournisseur)
        {
            // Code is quoted; the first token of that collaborator and provider is returned, or
            // null if none matches.
            this.SQLSelectEnregistrements($"OAUTH_JETON.COL_CODE={this.outilSQL.Quote(codeCollaborateur)} AND OAUTHJ_I_ORIGINE={(int)fournisseur}");
            return this.DecrypterJeton(this.PremierEnregistrementOuNull());
        }

        public void SupprimerJetons(BRIDATO.DiaClient.Gestion.OAuth.Enums.BRIDATOEnumOrigineOauthJeton fournisseur)
        {
            // Deletes every token row of this provider in one call.
            this.DeleteEnregistrements($"OAUTHJ_I_ORIGINE = {(int)fournisseur}");
        }
        #endregion

        #region Overrides 

        public override BRIDATOEnrOauth_jeton SelectUnEnregistrement(object clePrimaire, bool? bavecsecurite = null)
        {
            // A lookup by key goes through the base table and is decrypted here, so callers get
            // readable values.
            var jeton = base.SelectUnEnregistrement(clePrimaire, bavecsecurite);
            return this.DecrypterJeton(jeton);
        }

        public override BRIDATOEnrOauth_jeton SauvegardeEnregistrement(BRIDATOEnrOauth_jeton enregistrement)
        {
            // Encryption happens in place on the caller's object before the base save; if the base
            // save throws, that object keeps the encrypted values.
            this.CrypterJeton(enregistrement);

            var jeton = base.SauvegardeEnregistrement(enregistrement);

            // The returned record is decrypted; if the base returns the same instance, the
            // caller's object becomes readable again.
            return this.DecrypterJeton(jeton);
        }

        public override BRIDATOEnrOauth_jeton[] SauvegardeEnregistrements(BRIDATOEnrOauth_jeton[] enregistrements)
        {
            // Array form of the same encrypt, save, then decrypt sequence, applied to each record.
            this.CrypterJetons(enregistrements);

            var jetons = base.SauvegardeEnregistrements(enregistrements);

            return this.DecrypterJetons(jetons);
        }

        #endregion

        #region Private Methods

        private BRIDATOEnrOauth_jeton[] DecrypterJetons(BRIDATOEnrOauth_jeton[] jetons)
        {
            // Each token is decrypted in place, and the same array is returned.
            foreach (var jeton in jetons)
            {
                this.DecrypterJeton(jeton);
            }
            return jetons;
        }

        private BRIDATOEnrOauth_jeton DecrypterJeton(BRIDATOEnrOauth_jeton jeton)
        {
            if (jeton == null)
            {
                return null;
            }
            // Both secrets are decrypted with the same false argument that CrypterJeton uses for
            // encryption, so a saved then reloaded token gives back the same text.
            jeton.sAcces = BRIDATOCryptographie.BRIDATODecrypte(jeton.sAcces, false);
            jeton.sRenouvellement = BRIDATOCryptographie.BRIDATODecrypte(jeton.sRenouvellement, false);
            return jeton;
        }

        private BRIDATOEnrOauth_jeton[] CrypterJetons(BRIDATOEnrOauth_jeton[] jetons)
        {
            // Each token is encrypted in place, and the same array is returned.
            foreach (var jeton in jetons)
            {
                this.CrypterJeton(jeton);
            }
            return jetons;
        }

        private BRIDATOEnrOauth_jeton CrypterJeton(BRIDATOEnrOauth_jeton jeton)
        {
            if (jeton == null)
            {
                return null;
            }
            // Counterpart of DecrypterJeton: a null token gives null, and both secrets are
            // replaced by their encrypted form.
            jeton.sAcces = BRIDATOCryptographie.BRIDATOCrypte(jeton.sAcces, false);
            jeton.sRenouvellement = BRIDATOCryptographie.BRIDATOCrypte(jeton.sRenouvellement, false);
            return jeton;
        }
        #endregion

        #region Constructeurs/Destructeurs
        public BRIDATOTableOauth_jeton(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableOauth_jeton(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrOauth_jeton);
        }
        #endregion
    }
}
