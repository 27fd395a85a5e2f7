/*
 * Request body for a Mistral chat completion; the constructor sets model and messages, and the
 * other fields keep their defaults or stay null.
 */
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Modele.Mistral
{
    public class RequeteMistral
    {
        public string model { get; set; }
        public List<MessageMistral> messages { get; set; }
        /// <summary>
        /// Starting values are temperature 0.7, top_p 1, no streaming and safe_prompt on;
        /// max_tokens, stop, random_seed and response_format start null.
        /// </summary>
        public float? temperature { get; set; } = 0.7f;
        public float? top_p { get; set; } = 1f;
        public int? max_tokens { get; set; }
        public bool? stream { get; set; } = false;
        public List<string> stop { get; set; }
        public int? random_seed { get; set; }
        public bool? safe_prompt { get; set; } = true;
        public ResponseFormat response_format { get; set; }

        public RequeteMistral(string model, List<MessageMistral> messages)
        {
            this.model = model;
            this.messages = messages;
        }
    }
}
