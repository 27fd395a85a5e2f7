/*
 * Output format of a Mistral request: type holds an enum member name as text, by default "text",
 * and json_schema holds a named schema with a strict flag.
 */
namespace BRIDATO.DiaClient.Gestion.Modele.Mistral;

public class JsonSchema
{
    public string description { get; set; }
    public string name { get; set; }
    public object schema { get; set; }
    public bool strict { get; set; }
}

public class ResponseFormat
{
    public enum eResponseFormatType
    {
        text,
        json_object,
        json_schema
    }
    
    public JsonSchema json_schema { get; set; }
    public string type { get; set; } = eResponseFormatType.text.ToString();
}
