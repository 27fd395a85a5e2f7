using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Schema.Generation;

namespace BRIDATO.DiaClient.Gestion.IA;

internal static class BRIDATOJsonSchemaIAFactory
{
    public static JObject CreerSchemaJsonDepuisType(Type typeRetourAttendu)
    {
        // A null type yields no schema, so the caller must handle a null result.
        if (typeRetourAttendu == null) return null;
        var generator = new JSchemaGenerator
        {
            // Mistral exige que chaque clé de properties soit aussi dans required
            DefaultRequired = Required.Always
        };
        JSchema? jSchema = generator.Generate(typeRetourAttendu);
        // The schema is converted to a JObject so it can be edited before sending.
        JObject schemaJson = JObject.Parse(jSchema.ToString());

        // Mistral exige additionalProperties: false sur tous les objets du schéma
        ForcerAdditionalPropertiesFalse(schemaJson);

        return schemaJson;
    }
    
    /// <summary>
    /// Nettoie un nom pour satisfaire l’exigence pattern ^[a-zA-Z0-9_-]+$.
    /// </summary>
    public static string NettoyerNomSchema(string nom)
    {
        // Empty or blank names fall back to a fixed valid name.
        if (string.IsNullOrWhiteSpace(nom)) return "json_format";

        var sb = new System.Text.StringBuilder();
        foreach (char c in nom)
        {
            // Every other character becomes an underscore, so "Plan IA" gives "Plan_IA". Unicode
            // letters such as "é" are not ASCII, so they also become an underscore, as the pattern
            // requires.
            if ((c < 128 && char.IsLetterOrDigit(c)) || c == '_' || c == '-')
                sb.Append(c);
            else
                sb.Append('_');
        }

        return sb.ToString();
    }
    
    public static string RecupererDescriptionType(Type type)
    {
        var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute));
        // Without a Description attribute, a generic text naming the type is used.
        return attr?.Description ?? $"Réponse structurée de type {type.Name}";
    }
    
    private static void ForcerAdditionalPropertiesFalse(JToken token)
    {
        if (token is JObject obj)
        {
            JToken typeToken = obj["type"];
            // Nullable types are generated with an array of types, such as ["object","null"], so
            // both forms must be matched.
            if (typeToken != null && ((typeToken.Type == JTokenType.String && typeToken.ToString() == "object")
                || (typeToken.Type == JTokenType.Array && typeToken.Any(t => t.ToString() == "object"))))
            {
                obj["additionalProperties"] = false;
            }

            // The property list is copied before recursing because the loop sets
            // additionalProperties on the object.
            foreach (JProperty prop in obj.Properties().ToList())
            {
                ForcerAdditionalPropertiesFalse(prop.Value);
            }
        }
        else if (token is JArray arr)
        {
            foreach (JToken child in arr)
            {
                ForcerAdditionalPropertiesFalse(child);
            }
        }
    }
}
