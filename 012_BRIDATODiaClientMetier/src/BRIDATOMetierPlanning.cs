/*
 * Reads appointments through BRIDATOTablePlanning and turns them into output:
 * RecupererPlanningiCal builds iCalendar text for a set of appointments, and RecupererLienTeams
 * creates an online meeting for one appointment. Both rely on DateHeure to combine the stored
 * yyyyMMdd date and HHmm time strings into a local DateTime, so an appointment without a readable
 * start date cannot be exported. The calendar is first built as a list of unfolded property lines,
 * each value escaped by Texte or Parametre as the line is assembled. Plier then folds every line
 * at the end. Stored times are treated as server local time and converted to UTC only when
 * written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Rendez-vous du planning (tables PLANNING, PLANNING_COLLAB) : lecture et export iCalendar (RFC 5545).
    /// </summary>
    public class BRIDATOMetierPlanning
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierPlanning(BRIDATOBddDiaClientCnx cnx)
        {
            // The constructor refuses a null connection, so every method can use cnx without
            // checking it again.
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        /// <summary>
        /// Rendez-vous d'identifiant donné avec ses collaborateurs, null s'il n'existe pas ; un rendez-vous privé d'un
        /// autre collaborateur lève une exception
        /// </summary>
        public BRIDATOEnrPlanning RecupererPlanning(long idPlanning)
        {
            return new BRIDATOTablePlanning(cnx).RecupererPlanning(idPlanning);
        }

        /// <summary>
        /// Texte iCalendar (RFC 5545) des rendez-vous, un VEVENT chacun : heures converties en UTC depuis l'heure locale,
        /// journée entière en dates seules, créateur en ORGANIZER et collaborateurs en ATTENDEE (ceux qui ont un
        /// email), privé en CLASS:PRIVATE. nomCalendrier, s'il est donné, nomme le calendrier (X-WR-CALNAME).
        /// </summary>
        public string RecupererPlanningiCal(BRIDATOEnrPlanning[] plannings, string nomCalendrier)
        {
            // The calendar header is fixed; METHOD:PUBLISH marks the output as a published
            // calendar, not a request that expects replies.
            List<string> lignes = new List<string>
            {
                "BEGIN:VCALENDAR",
                "VERSION:2.0",
                "PRODID:-//BRIDATO//DiaClient Planning//FR",
                "CALSCALE:GREGORIAN",
                "METHOD:PUBLISH"
            };
            if (!string.IsNullOrWhiteSpace(nomCalendrier))
                lignes.Add("X-WR-CALNAME:" + Texte(nomCalendrier));
            // One DTSTAMP, the export instant in UTC, is shared by every VEVENT of the same call.
            string stamp = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            // A null array gives an empty calendar and null entries are skipped, but one
            // appointment without a parseable start date stops the whole export with an exception.
            foreach (BRIDATOEnrPlanning rdv in (plannings ?? new BRIDATOEnrPlanning[0]).Where(p => p != null))
            {
                DateTime debut = DateHeure(rdv.dDateDeb, rdv.hHeureDeb) ?? throw new BRIDATOException("Le rendez-vous " + rdv.idId + " n'a pas de date de début");
                // With no end, or an unreadable one, the event ends at its start.
                DateTime fin = DateHeure(rdv.dDateFin, rdv.hHeureFin) ?? debut;
                lignes.Add("BEGIN:VEVENT");
                // The UID is built only from the appointment id and the database identifier, so
                // the same appointment gets the same UID on every export.
                lignes.Add("UID:PLA-" + rdv.idId + "@" + cnx.IdentifiantBase);
                lignes.Add("DTSTAMP:" + stamp);
                // Example: an all-day appointment starting and ending on the same day D gives
                // DTSTART D and DTEND D+1; any time part is dropped.
                if (rdv.bAllDay)
                {
                    lignes.Add("DTSTART;VALUE=DATE:" + debut.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    // la date de fin d'une journée entière est exclue
                    lignes.Add("DTEND;VALUE=DATE:" + fin.Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                }
                else
                {
                    lignes.Add("DTSTART:" + Utc(debut));
                    // An end earlier than the start is clamped to the start, so an exported event
                    // never has a negative duration.
                    lignes.Add("DTEND:" + Utc(fin < debut ? debut : fin));
                }
                lignes.Add("SUMMARY:" + Texte(rdv.sObjet));
                if (!string.IsNullOrWhiteSpace(rdv.sLieu))
                    lignes.Add("LOCATION:" + Texte(rdv.sLieu));
                if (!string.IsNullOrWhiteSpace(rdv.s))
                    lignes.Add("DESCRIPTION:" + Texte(rdv.s));
                // An unconfirmed appointment is exported as TENTATIVE.
                lignes.Add("STATUS:" + (rdv.bConfirme ? "CONFIRMED" : "TENTATIVE"));
                lignes.Add("CLASS:" + (rdv.bPrive ? "PRIVATE" : "PUBLIC"));
                DateTime? creation = DateHeure(rdv.dDateCreation, rdv.hHeureCreation);
                if (creation.HasValue)
                    lignes.Add("CREATED:" + Utc(creation.Value));
                // dhDateheureModif holds date and time in one yyyyMMddHHmmss string; an
                // unparseable value only omits LAST-MODIFIED.
                if (!string.IsNullOrEmpty(rdv.dhDateheureModif) && DateTime.TryParseExact(rdv.dhDateheureModif, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime modif))
                    lignes.Add("LAST-MODIFIED:" + Utc(modif));
                // The creator becomes ORGANIZER only with an email, since the property value is a
                // mailto address; the display name goes through Parametre because it sits in a
                // parameter, not in the value.
                if (!string.IsNullOrWhiteSpace(rdv.oCollabCREATEUR?.sEmail))
                    lignes.Add("ORGANIZER;CN=" + Parametre(NomPrenom(rdv.oCollabCREATEUR)) + ":mailto:" + rdv.oCollabCREATEUR.sEmail.Trim());
                // Each collaborator with an email becomes an ATTENDEE, ACCEPTED when confirmed and
                // NEEDS-ACTION otherwise; collaborators without an email are left out.
                foreach (BRIDATOEnrPlanning_collab participant in rdv.planning_collabs ?? new BRIDATOEnrPlanning_collab[0])
                {
                    if (string.IsNullOrWhiteSpace(participant.oCollab?.sEmail))
                        continue;
                    lignes.Add("ATTENDEE;CN=" + Parametre(NomPrenom(participant.oCollab)) + ";ROLE=REQ-PARTICIPANT;PARTSTAT="
                        + (participant.bConfirme ? "ACCEPTED" : "NEEDS-ACTION") + ":mailto:" + participant.oCollab.sEmail.Trim());
                }
                lignes.Add("END:VEVENT");
            }
            lignes.Add("END:VCALENDAR");
            // Folding is done last, on complete property lines, so the length count covers the
            // escaped text.
            StringBuilder ics = new StringBuilder();
            foreach (string ligne in lignes)
                Plier(ics, ligne);
            return ics.ToString();
        }


        /// <summary>
        /// Lien de réunion Teams du rendez-vous : crée la réunion en ligne (Microsoft Graph) au nom du créateur du rendez-vous
        /// (à défaut du collaborateur connecté), collaborateurs ayant un email en participants ; err reçoit la raison d'un échec
        /// </summary>
        public string RecupererLienTeams(long idPlanning, ref string err)
        {
            // Failures are reported through err with an empty string result rather than by
            // exception, starting with an unknown appointment.
            BRIDATOEnrPlanning rdv = RecupererPlanning(idPlanning);
            if (rdv == null)
            {
                err = "Le rendez-vous " + idPlanning + " n'existe pas";
                return string.Empty;
            }
            // The meeting is created for the creator's email, or failing that the connected
            // collaborator's; without either there is no account to create it for.
            string organisateur = (rdv.oCollabCREATEUR?.sEmail ?? "").Trim();
            if (organisateur == "")
                organisateur = (cnx.collabEnCours?.sEmail ?? "").Trim();
            if (organisateur == "")
            {
                err = "L'organisateur du rendez-vous n'a pas d'adresse email";
                return string.Empty;
            }
            DateTime? debut = DateHeure(rdv.dDateDeb, rdv.hHeureDeb);
            if (debut == null)
            {
                err = "Le rendez-vous " + idPlanning + " n'a pas de date de début";
                return string.Empty;
            }
            // The end falls back to the start. An all-day appointment runs to midnight after its
            // end day, and a timed one with no positive duration gets one hour: start and end both
            // at 10:00 give a meeting from 10:00 to 11:00.
            DateTime fin = DateHeure(rdv.dDateFin, rdv.hHeureFin) ?? debut.Value;
            if (rdv.bAllDay) fin = fin.Date.AddDays(1);
            else if (fin <= debut.Value) fin = debut.Value.AddHours(1);
            // Participants are distinct, non-empty emails compared without case, minus the
            // organizer's own address.
            string[] participants = (rdv.planning_collabs ?? new BRIDATOEnrPlanning_collab[0])
                .Select(p => (p.oCollab?.sEmail ?? "").Trim()).Where(m => m != "" && !string.Equals(m, organisateur, StringComparison.OrdinalIgnoreCase))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            try
            {
                // Both times are tagged Local, so each DateTimeOffset takes the server's UTC
                // offset for that instant.
                string lien = new BRIDATOMicrosoftGraphTeams(cnx).CreerReunion(organisateur, rdv.sObjet,
                    new DateTimeOffset(DateTime.SpecifyKind(debut.Value, DateTimeKind.Local)), new DateTimeOffset(DateTime.SpecifyKind(fin, DateTimeKind.Local)), participants);
                // An empty link is still returned, but err says why.
                if (lien == "") err = "Microsoft Graph n'a pas rendu de lien de réunion";
                return lien;
            }
            catch (Exception e)
            {
                // An AggregateException is unwrapped for its message; when Graph error codes are
                // found in the exception, they are reported instead of the message.
                Exception interne = e is AggregateException ag && ag.InnerException != null ? ag.InnerException : e;
                string[] codes = new BRIDATOMoteurStockageSharepoint().RecupererCodesErreurGraph(e);
                err = "La création de la réunion Teams a échoué : " + (codes.Length > 0 ? string.Join(", ", codes) : interne.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null for a blank or non-yyyyMMdd date. The time needs at least four characters,
        /// read as HHmm: "0930" adds 9 h 30 min, while "2460", "9:30" or "" keep midnight of that
        /// day. Characters after the fourth are ignored.
        /// </summary>
        private static DateTime? DateHeure(string date, string heure)
        {
            if (string.IsNullOrWhiteSpace(date) || !DateTime.TryParseExact(date.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime jour))
                return null;
            string h = (heure ?? "").Trim();
            if (h.Length >= 4 && int.TryParse(h.Substring(0, 2), out int heures) && int.TryParse(h.Substring(2, 2), out int minutes) && heures < 24 && minutes < 60)
                return jour.AddHours(heures).AddMinutes(minutes);
            return jour;
        }

        private static string Utc(DateTime local)
        {
            // Setting the Kind to Unspecified lets ConvertTimeToUtc read a value of any Kind as
            // server local time; the trailing Z marks the result as UTC.
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), TimeZoneInfo.Local)
                .ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private static string NomPrenom(BRIDATOEnrCollab collab)
        {
            string nom = ((collab.sPrenom ?? "").Trim() + " " + (collab.sNom ?? "").Trim()).Trim();
            // Falls back to the collaborator code when the first and last names are both blank.
            return nom == "" ? collab.sCode : nom;
        }

        /// <summary>Valeur TEXT (RFC 5545 3.3.11) : \ ; , échappés, fins de ligne en \n</summary>
        private static string Texte(string valeur)
        {
            // The backslash is escaped first, otherwise the backslashes added for ; and , would be
            // doubled. CRLF is replaced before lone LF and CR, so one line break gives one \n, not
            // two.
            return (valeur ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        /// <summary>Valeur de paramètre (RFC 5545 3.2) : entre guillemets, sans guillemet ni caractère de contrôle</summary>
        private static string Parametre(string valeur)
        {
            // A quote cannot be escaped inside a quoted parameter value, so quotes and control
            // characters are removed instead.
            return "\"" + new string((valeur ?? "").Where(c => c != '"' && !char.IsControl(c)).ToArray()) + "\"";
        }

        /// <summary>Ligne terminée par CRLF et pliée à 75 octets UTF-8 (suite précédée d'une espace, RFC 5545 3.1)</summary>
        private static void Plier(StringBuilder ics, string ligne)
        {
            int octets = 0;
            foreach (char c in ligne)
            {
                // Counts UTF-8 bytes per char ('é' counts 2). A high surrogate counts all 4 bytes
                // of its pair and the low surrogate counts 0, so the fold test happens before the
                // pair and never splits it.
                int taille = char.IsHighSurrogate(c) ? 4 : char.IsLowSurrogate(c) ? 0 : Encoding.UTF8.GetByteCount(new[] { c });
                if (octets + taille > 75)
                {
                    ics.Append("\r\n ");
                    // The continuation line starts with the added space, counted as one octet.
                    // Example: an 80-character ASCII line gives 75 characters, then a line of the
                    // space plus the last 5.
                    octets = 1;
                }
                ics.Append(c);
                octets += taille;
            }
            ics.Append("\r\n");
        }
    }
}
