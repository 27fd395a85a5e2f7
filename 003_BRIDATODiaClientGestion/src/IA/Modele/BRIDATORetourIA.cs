/*
 * Result of an IA call (engine, return code, message), with a generic subclass adding a typed
 * payload that may be null.
 */
using BRIDATO.DiaClient.Gestion.IA.Enum;

namespace BRIDATO.DiaClient.Gestion.IA.Modele
{
    public class BRIDATORetourIA
    {
        public BRIDATOEnumMoteurIA MoteurIA { get; set; }
        public BRIDATOEnumCodeRetourIA CodeRetour { get; set; }
        public string Message { get; set; } = "";
    }

    public class BRIDATORetourIA<T> : BRIDATORetourIA
    {
        public T? Retour { get; set; }
    }
}
