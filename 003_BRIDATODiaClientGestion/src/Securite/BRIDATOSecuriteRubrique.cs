/*
 * Describes a security setting for one field of one table, with a subclass whose constructors fill
 * it in.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
   public class BRIDATOSecuriteRubrique
   {
      public string Table;
      public string Rubrique;
      public BRIDATOEnumSecuriteRubrique Securite;
   }

   public class RubriqueSecurite : BRIDATOSecuriteRubrique
   {
      //---------------------------------------------------------------------
      // Constructor.
      //----
      public RubriqueSecurite(string table, string rubrique)
      {
         // Securite stays at the enum's default value here.
         Table    = table;
         Rubrique = rubrique;
      }

      //---------------------------------------------------------------------
      // Constructor.
      //----
      public RubriqueSecurite(string table, string rubrique, BRIDATOEnumSecuriteRubrique Securite)
      {
         Table          = table;
         Rubrique       = rubrique;
         // The parameter has the field's name, so this. is needed to assign the field.
         this.Securite  = Securite;
      }
   }
}
