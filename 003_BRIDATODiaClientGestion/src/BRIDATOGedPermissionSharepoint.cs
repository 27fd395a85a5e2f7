using BRIDATO.DiaClient.Gestion.GED.Enum;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// One sharing permission of a SharePoint (GED participative) item, as read from Microsoft Graph:
    /// its id, roles, the users (names and mails) it is granted to, and its sharing link.
    /// </summary>
    public class BRIDATOGedPermissionSharepoint
    {
        public string Identifiant { get; set; }
        public BRIDATOEnumSharepointRole[] Roles { get; set; }
        public string[] Utilisateur { get; set; }
        public string[] Mail { get; set; }
        public string LienPartage { get; set; }
        public BRIDATOEnumSharepointScope Scope { get; set; }
    }
}
