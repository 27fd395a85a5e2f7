using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.OAuth.Modeles;
using Microsoft.Graph.Models;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Réunions Teams en ligne (Microsoft Graph POST /users/{organisateur}/onlineMeetings), avec le jeton de
    /// l'application (identifiants OAUTH/MICROSOFT_CLIENT_ID, _CLIENT_SECRET, _TENANT_ID).
    /// </summary>
    internal class BRIDATOMicrosoftGraphTeams : BRIDATOMicrosoftGraph
    {
        public BRIDATOMicrosoftGraphTeams(BRIDATOBddDiaClientCnx cnx)
            : base(cnx, Identifiants(cnx))
        {
        }

        /// <summary>Identifiants de l'application : OAUTH/MICROSOFT_CLIENT_ID, _CLIENT_SECRET, _TENANT_ID</summary>
        internal static BRIDATOIdentifiantsMicrosoft Identifiants(BRIDATOBddDiaClientCnx cnx)
        {
            return new BRIDATOIdentifiantsMicrosoft(cnx.parametresWeb.getParam("OAUTH", "MICROSOFT_CLIENT_ID"),
                cnx.parametresWeb.getParam("OAUTH", "MICROSOFT_CLIENT_SECRET"), cnx.parametresWeb.getParam("OAUTH", "MICROSOFT_TENANT_ID"));
        }

        /// <summary>Crée la réunion au nom de l'organisateur (email) et rend son lien de participation</summary>
        public string CreerReunion(string organisateur, string objet, DateTimeOffset debut, DateTimeOffset fin, IEnumerable<string> participants)
        {
            var reunion = new OnlineMeeting
            {
                Subject = objet,
                StartDateTime = debut,
                EndDateTime = fin,
                Participants = new MeetingParticipants
                {
                    Attendees = participants.Select(m => new MeetingParticipantInfo { Upn = m }).ToList()
                }
            };
            OnlineMeeting cree = GraphClient.Users[organisateur].OnlineMeetings.PostAsync(reunion).Result;
            return cree?.JoinWebUrl ?? "";
        }
    }
}
