/*
 * Holds the two fixed French texts sent to an AI model to split the OCR text of a PDF into
 * separate documents. DecoupageFactureOcr is the instruction. It asks for every document, even an
 * incomplete one, and allows a document's pages to be scattered or out of order. It requires a
 * single JSON object with root key documents, whose items each list pages and a nom, with nothing
 * outside the braces. MessageDecoupageFacture is the short request that goes with it. Both are
 * const, so their text is built into every caller.
 */
namespace BRIDATO.DiaClient.Gestion.IA
{
    public static class BRIDATOPrompts
    {
        /// <summary>
        /// This is a verbatim string, so the newlines and the leading spaces of each continuation
        /// line are part of the text sent. A parser of the reply must expect the keys documents,
        /// pages (an array of page numbers, possibly non-consecutive as in [2, 5]) and nom.
        /// </summary>
        public const string DecoupageFactureOcr = @"Tu es une intelligence artificielle spécialisée dans l’analyse de documents comptables issus d’OCR.
                                                    Tu reçois en entrée le texte OCR d’un PDF contenant différents documents (factures, tickets de caisse, justificatifs de paiement, etc.).
                                                    ATTENTION : les pages ne sont pas forcément dans l’ordre et certains documents peuvent être dispersés sur plusieurs pages.

                                                    Même s'il n'est pas possible d'identifier un nom d'entreprise, un montant de TVA ou un total, tu dois prendre en compte le document.

                                                    OBJECTIF :
                                                    Identifier TOUS les documents distincts présents dans le texte OCR (peu importe qu’il s’agisse de facture, ticket ou autre justificatif).

                                                    Chaque document doit être extrait, même si ses informations semblent incomplètes ou ambiguës.

                                                    Les tickets de carte bancaire sont considérés comme des documents.

                                                    Aucun document ne doit être ignoré.

                                                    FORMAT DE SORTIE (IMPORTANT) :
                                                    Tu dois répondre UNIQUEMENT avec un objet JSON valide, sans texte explicatif ni commentaire.
                                                    Le JSON doit contenir la clé racine documents, qui est un tableau d’objets ayant la structure suivante :
                                                    {
                                                      'documents': [
                                                        {
                                                          'pages': [2, 5],
                                                          'nom': 'Facture [NOM_Fournisseur] N°[NUMERO FACTURE]'
                                                        },
                                                        {
                                                          'pages': [3],
                                                          'nom': 'Facture [NOM_Fournisseur] N°[NUMERO FACTURE]'
                                                        }
                                                      ]
                                                    }

                                                    RÈGLES A RESPECTER :
                                                    - Toujours lister TOUS les documents identifiés dans le texte.
                                                    - Reconstituer un document même si ses pages sont éparpillées ou en désordre.
                                                    - Inclure toutes les pages, même si elles semblent incomplètes.
                                                    - Ne pas ajouter de texte en dehors du JSON (pas d’introduction, pas de conclusion, pas de remarque).

                                                    Ta réponse doit donc être un JSON unique et valide, commençant par { et se terminant par }.";

        /// <summary>
        /// The message refers to "les règles établies", so it only makes sense when
        /// DecoupageFactureOcr is sent in the same exchange.
        /// </summary>
        public const string MessageDecoupageFacture = "Voici le contenu des résultats OCR. Reconstitue les documents uniques selon les règles établies et fournis le résultat en JSON.";
    }
}
