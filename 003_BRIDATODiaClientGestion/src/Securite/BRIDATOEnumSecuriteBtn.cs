/*
 * Security buttons, each controlling access to one module, with Description labels that may
 * contain angle-bracket tokens such as <GED>, kept as written. Only BTN_ADRESSE has an explicit
 * value (0). The rest follow in declared order, so BTN_CORRESP is 1 and BTN_ECRITURE is 34, and
 * inserting a member anywhere in that run renumbers every member after it. AUCUN stands apart from
 * the run with its own explicit value.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Securite
{
    public enum BRIDATOEnumSecuriteBtn
    {
        [Description("Accès au module <ADRESSE>")]
        BTN_ADRESSE = 0,
        [Description("Accès au module <CORRESP>")]
        BTN_CORRESP,
        [Description("Accès au module de compta auxiliaire")]
        BTN_COMPTA_AUX,
        [Description("Accès au module des événements")]
        BTN_EVENEMENT,
        /// <summary>
        /// Its label says it is not used, yet it still holds value 4; removing it would shift the
        /// values of all later buttons.
        /// </summary>
        [Description("Non utilisé")]
        BTN_MESSAGE_ADR,
        [Description("Accès au module <GED>")]
        BTN_GED,
        [Description("Accès au module <MESEMAIL>")]
        BTN_EMAIL,
        [Description("Accès au module <PLANNING>")]
        BTN_PLANNING,
        [Description("Accès au module <MESPANIERE>")]
        BTN_PANIERE,
        [Description("Accès au module de gestion des <TEMPS> <COLLAB>s")]
        BTN_TEMPS_COLLAB,
        [Description("Accès au module <ANNUAIRE>")]
        BTN_ANNUAIRE,
        [Description("Accès au module <MISSION>")]
        BTN_MISSION,
        [Description("Accès au module <HONORAIRE>")]
        BTN_HONORAIRE,
        [Description("Accès au module <FACTURE>")]
        BTN_FACTURE,
        [Description("Accès au module de synthèse")]
        BTN_SYNTHESE,
        [Description("Accès au module d'édition aux <ETAT>s")]
        BTN_ETAT,
        [Description("Accès au module des <TEMPS> <ADRESSE>s")]
        BTN_TEMPS_ADR,
        /// <summary>
        /// The label of this member names &lt;RACCOURCIS&gt; rather than its own name, so search by
        /// member name, not by label text.
        /// </summary>
        [Description("Accès au module <RACCOURCIS>")]
        BTN_PRODUCTION,
        [Description("Accès au module <TRSF_COMPTA>")]
        BTN_JV,
        [Description("Accès au module de préfacturation")]
        BTN_PREFACTURATION,
        [Description("Accès au module de synthèse <SOCIETE>")]
        BTN_SYNTHESE_SOCIETE,
        [Description("Accès au module d'assistants multi-dossiers")]
        BTN_ASSMULTIDOSS,
        [Description("Accès au module <BUDGET>")]
        BTN_BUDGET,
        [Description("Accès au module <CHARGE>")]
        BTN_CHARGE,
        [Description("Accès au module de mes <OBLIGATION>s")]
        BTN_MESOBLIGATIONS,
        [Description("Accès au module de mes <CHARGE>s")]
        BTN_MESCHARGES,
        [Description("Accès au module <OBLIGATION>")]
        BTN_OBLIGATION,
        [Description("Accès au module mes <ALARME>s")]
        BTN_MESALARMES,
        [Description("Accès au module événement")]
        BTN_MESEVENEMENTS,
        [Description("Accès au modules <MESDOCUMENTS>")]
        BTN_MESDOCUMENTS,
        [Description("Accès au modules <MESCONTACTS>s")]
        BTN_MESCONTACTS,
        [Description("Suite Expert")]
        BTN_SUITE_EXPERT,
        [Description("Accès au module des chiffres clés")]
        BTN_CHIFFRESCLES,
        [Description("Accès au module relation")]
        BTN_RELATION,
        /// <summary>
        /// New buttons belong after this one and before AUCUN, so the existing values 0 to 34 stay
        /// unchanged.
        /// </summary>
        [Description("Accès au module saisie d'écriture")]
        BTN_ECRITURE,
        /// <summary>
        /// No button (a tile without one, BRIDATOAttributTuile); -1 so no stored value moves.
        /// </summary>
        AUCUN = -1
    }
}
