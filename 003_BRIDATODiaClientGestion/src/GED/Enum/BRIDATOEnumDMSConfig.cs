/*
 * Groups the enums used to configure SharePoint: the ordered setup steps, and the roles, sharing
 * scopes and URL actions. Each member of the last three carries a Description with the lowercase
 * text it stands for, which reflection can read.
 */
using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    /// <summary>
    /// Steps have implicit values from 0 in declared order, so moving a step changes its number.
    /// </summary>
    public enum BRIDATOEnumSharepointEtapeConfiguration
    {
        GenerationToken,
        RecuperationClient,
        VerificationTemplateSite,
        CreationDossier,
        UploadFichier,
        SuppressionFichier
    }

    public enum BRIDATOEnumSharepointRole
    {
        [Description("read")]
        Lecture = 1,
        [Description("write")]
        Ecriture = 2,
        [Description("owner")]
        Proprietaire = 3,
        /// <summary>
        /// This Description holds a space and a dot, so any exact string comparison must match it
        /// as written.
        /// </summary>
        [Description("sp.full control")]
        MaximumUtilisateur = 4
    }

    public enum BRIDATOEnumSharepointScope
    {
        [Description("anonymous")]
        Anonyme = 1,
        [Description("organization")]
        Organisation = 2,
        [Description("users")]
        Utilisateurs = 3
    }

    public enum BRIDATOEnumSharepointUrlAction
    {
        [Description("view")]
        LectureSeule = 1,
        [Description("edit")]
        Edition = 2,
        [Description("embed")]
        VueIntegree = 3
    }
}
