/*
 * Declares a public class with no members, so its instances carry no data.
 */
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;

namespace ProxyWdl.ArbreWindev
{
    public class AfficheArbreTotalEventArg
    {
        
    }
}
