/*
 * One chat message for Mistral, pairing a role with its text content, both set by the constructor.
 */
namespace BRIDATO.DiaClient.Gestion.Modele.Mistral
{
    public class MessageMistral
    {
        public string role { get; set; }
        public string content { get; set; }

        public MessageMistral(string role, string content)
        {
            this.role = role;
            this.content = content;
        }
    }
}
