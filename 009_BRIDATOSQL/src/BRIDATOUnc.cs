using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Accès à un partage réseau UNC (\\serveur\partage) avec un compte, le temps d'un bloc using :
    /// using (BRIDATOUnc.Access(partage, utilisateur, motDePasse)) { ... }.
    /// Sous Windows, la connexion est ouverte avec le compte (WNetAddConnection2 de mpr.dll) puis fermée à la fin du bloc.
    /// Ailleurs (Mono sous Linux), un partage est un dossier local : il n'y a rien à ouvrir et l'accès ne fait rien.
    /// Rien n'est ouvert non plus pour un chemin qui n'est pas UNC ou sans utilisateur (droits du processus).
    /// </summary>
    public sealed class BRIDATOUnc : IDisposable
    {
        private const int RESOURCETYPE_DISK = 1;
        private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE ressource, string motDePasse, string utilisateur, int options);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string nom, int options, bool forcer);

        /// <summary>Racine \\serveur\partage connectée par cet accès ; null si rien n'a été ouvert</summary>
        private string racineConnectee;

        private BRIDATOUnc()
        {
        }

        /// <summary>
        /// Ouvre le partage avec le compte (Windows seulement) ; à fermer par Dispose (bloc using).
        /// BRIDATOException si Windows refuse la connexion (une connexion déjà ouverte avec un autre compte est gardée telle quelle)
        /// </summary>
        public static BRIDATOUnc Access(string partage, string utilisateur, string motDePasse)
        {
            BRIDATOUnc acces = new BRIDATOUnc();
            string racine = RacinePartage(partage);
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || racine == null || string.IsNullOrEmpty(utilisateur))
                return acces;

            NETRESOURCE ressource = new NETRESOURCE { dwType = RESOURCETYPE_DISK, lpRemoteName = racine };
            int code = WNetAddConnection2(ressource, motDePasse, utilisateur, 0);
            if (code == 0)
                acces.racineConnectee = racine;
            else if (code != ERROR_SESSION_CREDENTIAL_CONFLICT)
                throw new BRIDATOException("Connexion au partage " + racine + " impossible : " + new Win32Exception(code).Message);
            return acces;
        }

        /// <summary>
        /// Ferme la connexion ouverte par Access (s'il y en a une)
        /// </summary>
        public void Dispose()
        {
            if (racineConnectee != null)
            {
                WNetCancelConnection2(racineConnectee, 0, true);
                racineConnectee = null;
            }
        }

        /// <summary>
        /// "\\serveur\partage" d'un chemin UNC (sans sous-dossiers) ; null si le chemin n'est pas UNC
        /// </summary>
        private static string RacinePartage(string chemin)
        {
            if (string.IsNullOrEmpty(chemin) || !chemin.StartsWith(@"\\", StringComparison.Ordinal))
                return null;
            string[] parties = chemin.Substring(2).Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return parties.Length < 2 ? null : @"\\" + parties[0] + @"\" + parties[1];
        }
    }
}
