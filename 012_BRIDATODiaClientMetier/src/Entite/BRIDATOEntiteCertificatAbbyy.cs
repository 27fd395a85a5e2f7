namespace BRIDATO.DiaClient.Metier.Entite
{
    /// <summary>
    /// Certificat OCR Abbyy de la base et son compteur de pages.
    /// </summary>
    public class BRIDATOEntiteCertificatAbbyy
    {
        /// <summary>Identifiant du certificat, créé une fois par l'initialisation.</summary>
        public string Identifiant { get; set; } = "";
        /// <summary>Date de l'initialisation (AAAAMMJJ).</summary>
        public string DateInitialisation { get; set; } = "";
        /// <summary>Pages OCR comptées sur ce certificat.</summary>
        public long Compteur { get; set; }
        /// <summary>Plafond de pages accordé par la licence au moment de la lecture.</summary>
        public long Limite { get; set; }
    }
}
