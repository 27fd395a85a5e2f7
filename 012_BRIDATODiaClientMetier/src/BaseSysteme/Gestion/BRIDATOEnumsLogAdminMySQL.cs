namespace BRIDATO.BaseSysteme.Gestion.Log.Enum
{
    // Types du journal d'administration MySQL de la base système (LOG_ADMIN_MYSQL). Les valeurs sont stockées
    // (et passées en entier par WinDev) : ne pas les renuméroter.

    /// <summary>Action d'administration journalisée (LOGADM_I_ACTION)</summary>
    public enum BRIDATOEnumTypeActionAdminMySQL
    {
        CREATION = 1,
        MODIFICATION = 2,
        SUPPRESSION = 3,
        SAUVEGARDE = 4,
        RESTAURATION = 5,
        MISE_A_JOUR_STRUCTURE = 6,
        DROITS = 7
    }

    /// <summary>Niveau de l'entrée du journal (LOGADM_I_TYPELOG)</summary>
    public enum BRIDATOEnumTypeLogAdminMySQL
    {
        INFORMATION = 1,
        AVERTISSEMENT = 2,
        ERREUR = 3
    }

    /// <summary>Objet sur lequel porte l'action (LOGADM_I_INFO)</summary>
    public enum BRIDATOEnumTypeInfoAdminMySQL
    {
        BASE = 1,
        TABLE = 2,
        RUBRIQUE = 3,
        INDEX = 4,
        DONNEES = 5,
        COMPTE = 6
    }

    /// <summary>Type de base de la famille BRIDATO (LOGADM_I_TYPEBASE), valeur entière côté WinDev</summary>
    public enum BRIDATOEnumTypeBase
    {
        /// <summary>Base de gestion DiaClient</summary>
        GESTION = 1,
        /// <summary>Base système bridato_systeme</summary>
        SYSTEME = 2,
        /// <summary>Base des documents GED (DBLOB_base)</summary>
        DBLOB = 3,
        /// <summary>Base des paniers (PBLOB_base)</summary>
        PBLOB = 4,
        /// <summary>Base de paie d'un dossier (paie_code)</summary>
        PAIE = 5,
        /// <summary>Base DSN d'un dossier (dsn_code)</summary>
        DSN = 6
    }
}
