/*
 * Exposes connection-string encryption and decryption helpers that forward to BRIDATOObjetERP or
 * BRIDATOCryptographie. Each method catches any exception, stores a fixed message in errmsg and
 * the exception message in errmsgComplet, and returns null or an empty string instead of throwing.
 * The two fields are never reset on success, so a caller should test the return value before
 * reading them.
 */
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Metier.Objet;
using BRIDATO.Util;
using System;
using ProxyWdl.Outil;

namespace ProxyWdl
{
    public class ProxyErp : ProxyBRIDATOLog
    {
        public string errmsg = "";
        public string errmsgComplet = "";

        public ProxyErp()
        {

        }

        public ChaineCnxAES128 DecrypteChaineDeConnexion(string chaine, string cle)
        {
            try
            {
                // Returns the parsed connection description as a ChaineCnxAES128 object, or null
                // on failure.
                return BRIDATOObjetERP.DecrypterChaineConnexion(chaine, cle);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupèreration de la chaine de connexion";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        public string DecrypterChaineDeConnexionAvecCleCryptee(string chaine, string cleCryptee)
        {
            try
            {
                // The key arrives encrypted: it is first decrypted with the keyless AES-128
                // routine, then used as the key for the string itself.
                string cle = BRIDATOCryptographie.DecryptageAES128(cleCryptee);
                return BRIDATOCryptographie.DecryptageAES128ChaineAvecCle(chaine, cle);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupèreration de la chaine de connexion";
                errmsgComplet = ex.Message;
                return "";
            }
        }

        public string CrypterChaineDeConnexion(string chaine)
        {
            try
            {
                // The input is JSON produced by WinDev, deserialised into a ChaineCnxAES128 before
                // being encrypted.
                return BRIDATOObjetERP.CrypterChaineConnexion(WindevJson.DeserialiseJsonDeWindev<ChaineCnxAES128>(chaine));
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la génération de la chaine de connexion";
                errmsgComplet = ex.Message;
                return "";
            }
        }

        public string CrypteChaineDeConnexionSansCle(string chaine)
        {
            try
            {
                // Failure returns null here, whereas the keyed variants above return an empty
                // string.
                return BRIDATOCryptographie.CryptageAES128(chaine);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la génération de la chaine de connexion";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        public string DecrypteChaineDeConnexionSansCle(string chaine)
        {
            try
            {
                // Inverse of CrypteChaineDeConnexionSansCle; failure likewise returns null.
                return BRIDATOCryptographie.DecryptageAES128(chaine);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupèreration de la chaine de connexion";
                errmsgComplet = ex.Message;
                return null;
            }
        }
    }
}
