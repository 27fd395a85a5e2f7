using BRIDATO.DiaClient.Gestion.Cache.Enum;
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion.Parametres;

/// <summary>
/// Cache des paramètres web : mêmes règles que les paramètres applicatifs, sur les tables WEB_PARAMETRE et
/// WEB_PARAM_MODEL, dans son propre compartiment ; les notifications à l'API portent le drapeau web.
/// </summary>
public class BRIDATOCacheParametresWeb : BRIDATOCacheParametres
{
    public BRIDATOCacheParametresWeb(BRIDATOBddCnx cnx) : base(cnx, new BRIDATOTableWeb_parametre(cnx), new BRIDATOTableWeb_param_model(cnx), BRIDATOEnumCompartiment.ParametresWeb)
    {
    }

    protected override void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression)
    {
        NotifierAPIEvenementParametre(parametre, suppression, true);
    }

    public override IACDEnrParametre ConvertirEnIACDEnrParametre(string section, string cle, string codeCollaborateur, string codeSociete, string valeur, string memo)
    {
        return new BRIDATOEnrWeb_parametre
        {
            sSection = section,
            sEntree = cle,
            sColCode = codeCollaborateur,
            sSocCode = codeSociete,
            sValeur = valeur,
            sMemo = memo
        };
    }
}
