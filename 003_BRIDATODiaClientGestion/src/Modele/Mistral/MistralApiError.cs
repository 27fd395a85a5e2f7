/*
 * Shape of a Mistral API error body for System.Text.Json; JsonPropertyName maps each property to
 * its lowercase JSON key, such as "object" to Object.
 */
using System.Text.Json.Serialization;

namespace BRIDATO.DiaClient.Gestion.Modele.Mistral
{
    public class MistralApiError
    {
        [JsonPropertyName("object")]
        public string Object { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("param")]
        public string Param { get; set; }

        [JsonPropertyName("code")]
        public string Code { get; set; }
    }
}
