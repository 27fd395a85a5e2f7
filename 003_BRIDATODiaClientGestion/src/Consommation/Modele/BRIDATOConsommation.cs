using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Consommation.Enum;
using System;

namespace BRIDATO.DiaClient.Gestion.Consommation.Modele
{
    /// <summary>
    /// Représente une consommation de module Dia Client.
    /// </summary>
    public class BRIDATOConsommation
    {
        /// <summary>
        /// Instancie une nouvelle instance de <see cref="BRIDATOConsommation"/>.
        /// </summary>
        public BRIDATOConsommation() { }

        /// <summary>
        /// Instancie une nouvelle instance de <see cref="BRIDATOConsommation"/>.
        /// </summary>
        public BRIDATOConsommation(BRIDATOEnrConsommation enrConsommation, decimal jetonsDecrypte)
        {
            // Builds the model from a database record; the token count is passed in already
            // decrypted rather than read from the record.
            Id = enrConsommation.idId;
            Jetons = jetonsDecrypte;
            // The stored integer is cast straight to the enum, so an unknown value becomes an
            // undefined enum member instead of throwing.
            TypeConsommation = (BRIDATOEnumTypeConsommation)enrConsommation.iType;
            CodeCollaborateur = enrConsommation.sCol;
            DateDerniereConsommation = enrConsommation.timestpTimestp;
        }


        /// <summary>
        /// Identifiant de la consommation.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Nombre de jetons consommés.
        /// </summary>
        public decimal Jetons { get; set; }

        /// <summary>
        /// Type de consommation des jetons.
        /// </summary>
        public BRIDATOEnumTypeConsommation TypeConsommation { get; set; }

        /// <summary>
        /// Code collaborateur de consommateur de jetons.
        /// </summary>
        public string CodeCollaborateur { get; set; }

        /// <summary>
        /// Date de consommation des jetons.
        /// </summary>
        public DateTime DateDerniereConsommation { get; set; }
    }
}
