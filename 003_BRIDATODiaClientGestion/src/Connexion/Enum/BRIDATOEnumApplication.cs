using System;

namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// Associe une application à une valeur entière.
    /// Les valeurs sont déterminées par la propriété Ident_Soft de l'enregistrement
    /// correspondant à OType.
    public enum BRIDATOEnumApplication
    {
        /// Application initiale back-office - administration & saisie
        /// Correspond à l'application bridato.exe version SQL.
        DiaclientSQL = 5,

        /// Application 2 e back-office - administration & saisie
        /// Correspond à l'application visionair version SQL.
        VisionnairSQL = 10,

        /// Application i-Suite - Utilisateur partenaire
        /// Correspond à l'application acdopenid
        Gedexpert = 60
    }
}
