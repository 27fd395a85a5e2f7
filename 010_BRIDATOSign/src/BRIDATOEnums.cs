namespace BRIDATO.Sign.Enum
{
    /// <summary>
    /// Type de signature : signature simple ou signature et certification (DocMDP, remplissage et signature permis)
    /// </summary>
    public enum BRIDATOEnumSignature
    {
        SIGNATURE = 0,
        CERTIFICATION = 1
    }

    /// <summary>
    /// Pages qui reçoivent le tampon : première, dernière, toutes, ou la liste donnée (PERSO)
    /// </summary>
    public enum BRIDATOEnumPagination
    {
        FIRST,
        LAST,
        ALL,
        PERSO
    }

    /// <summary>
    /// Position du tampon dans la page
    /// </summary>
    public enum BRIDATOEnumRelativePosition
    {
        HAUT_GAUCHE,
        HAUT_DROITE,
        HAUT_CENTRE,
        BAS_GAUCHE,
        BAS_DROITE,
        BAS_CENTRE,
        MILLIEU_GAUCHE,
        MILLIEU_DROITE,
        MILLIEU_CENTRE
    }

    /// <summary>
    /// Magasin de certificats de l'utilisateur : personnel (MY), autorités intermédiaires (CA), autorités racines (ROOT)
    /// </summary>
    public enum BRIDATOEnumCertificateStore
    {
        PERSONNEL,
        AUTORITE_CERTIFICATION,
        AUTORITE_CONFIANCE
    }
}
