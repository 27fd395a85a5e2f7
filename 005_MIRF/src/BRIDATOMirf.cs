/*
 * Finds amounts and dates in the OCR characters of an invoice page, and records amounts that are
 * chosen by hand. Amount search starts from the keyword positions returned by RechMotCle. It then
 * reads either the rest of the line or the text below, following the learned directions of
 * tiersencours when a tiers is set. ChangeTTC, changeHT and changeTVA force a chosen amount and
 * store its position as a learned zone on tiersencours, creating a placeholder tiers if there is
 * none. They then either promote a matching entry of montantsFacture or rerun RecoMontantFacture.
 * RecoDate reads numeric dates and month-name dates, drops those touching telephone numbers,
 * filters them by nearby keywords or the learned date, and relies on isDateValide for the accepted
 * range.
 */
using BRIDATO.Util;
using BRIDATO.Util.ACDOCR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BRIDATODate = BRIDATO.Util.BRIDATODate;

namespace MIRF
{
    public partial class BRIDATOMirf
    {
        /// <summary>
        /// Collects the amounts found next to each occurrence of the given keywords. When a tiers
        /// is known and a specific type is asked for, a learned direction other than Aucunes limits
        /// the search to that one direction: Droite, or else Bas. Otherwise both the right-hand
        /// line and the text below are searched. Amounts are deduplicated by value across all
        /// keywords, so the first occurrence wins. Any exception ends the search, and the amounts
        /// gathered so far are returned.
        /// </summary>
        private List<Montant> RecoMontant(IEnumerable<string> mots, typeMontantRecherche typeRecherche = typeMontantRecherche.Unknow)
        {
            var listeMontants = new List<Montant>();
            try
            {
                foreach (var m in mots)
                {
                    if (!string.IsNullOrEmpty(m))
                    {
                        // caract holds the positions where RechMotCle finds this keyword in the
                        // page text; each one is a separate starting point.
                        var caract = RechMotCle(m);
                        if (tiersencours != null && typeRecherche != typeMontantRecherche.Unknow)
                        {
                            
                            // Only a learned direction for the requested type switches to the
                            // single-direction search; Aucunes falls through to the default
                            // two-direction search below.
                            if ((typeRecherche == typeMontantRecherche.TTC && tiersencours.intelligence.directionTTC != directionRecherche.Aucunes) || (typeRecherche == typeMontantRecherche.HT && tiersencours.intelligence.directionHT != directionRecherche.Aucunes) || (typeRecherche == typeMontantRecherche.TVA && tiersencours.intelligence.directionTVA != directionRecherche.Aucunes))
                            {
                                foreach (var p in caract)
                                {
                                    if (typeRecherche == typeMontantRecherche.TTC)
                                    {
                                        // Any learned direction other than Droite is treated as
                                        // Bas here, and the same holds for HT and TVA.
                                        if (tiersencours.intelligence.directionTTC == directionRecherche.Droite)
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Droite, p);
                                        }
                                        else
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Bas, p);
                                        }
                                    }
                                    else if (typeRecherche == typeMontantRecherche.HT)
                                    {
                                        if (tiersencours.intelligence.directionHT == directionRecherche.Droite)
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Droite, p);
                                        }
                                        else
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Bas, p);
                                        }
                                    }
                                    else if (typeRecherche == typeMontantRecherche.TVA)
                                    {
                                        if (tiersencours.intelligence.directionTVA == directionRecherche.Droite)
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Droite, p);
                                        }
                                        else
                                        {
                                            RecoMontantParLigne(listeMontants, directionRecherche.Bas, p);
                                        }
                                    }
                                }
                                // Skips the default two-direction search for this keyword, since
                                // the learned direction already handled it.
                                continue;
                            }
                        }
                        // Default search tries the rest of the line first and then the text below.
                        // Amounts on the same line are therefore added first and win when values
                        // are equal.
                        foreach (var p in caract)
                        {
                            RecoMontantParLigne(listeMontants, directionRecherche.Droite, p);
                            RecoMontantParLigne(listeMontants, directionRecherche.Bas, p);
                        }

                    }
                }


            }
            catch
            {

            }
            return listeMontants;
        }


        /// <summary>
        /// Reads the text in one direction from a keyword position and appends the amounts found
        /// there to montants. Zero amounts and values already in the list are skipped. Each added
        /// amount is tied to the keyword through a positionMotClef that records the direction used.
        /// </summary>
        private void RecoMontantParLigne(List<Montant> montants, directionRecherche direction, positionMot mot)
        {

            positionMot ligne = null;
            // Only Droite and Bas select a text; any other direction leaves ligne null, and the
            // method returns without adding anything.
            switch (direction)
            {
                case directionRecherche.Droite:
                    ligne = this.ChaineLigne(mot);
                    break;
                case directionRecherche.Bas:
                    ligne = this.ChaineDessous(mot);
                    break;
            }

            // The pattern is unanchored and case-sensitive, so FRANC, FRANCS, FF or FRF appearing
            // anywhere in the text discards the whole line.
            if (ligne == null || Regex.IsMatch(ligne.text, "FRANCS?|FR?F"))
            {
                return;
            }

            // Amounts are parsed from the characters of the chosen line or text block.
            var montantTemp = RecoMontant(ligne.caracteres);

            if(montantTemp == null)
            {
                return;
            }

            foreach (var mt in montantTemp)
            {
                if (mt.value != 0)
                {
                    // Deduplication is by value only. An amount of 12.50 found both to the right
                    // and below is kept once, with the keyword and direction of its first finding.
                    if (!montants.Any(T => T.value == mt.value))
                    {
                        var motclef = new positionMotClef(direction, mot.nbocrdebut, mot.nbocrfin, mot.left, mot.right, mot.bottom, mot.top, mot.text,mot.idPage,mot.caracteres);
                        mt.motClef = motclef;
                        // The amount takes the keyword's page id, so its position refers to the
                        // page the keyword was found on.
                        mt.position.idPage = motclef.idPage;
                        montants.Add(mt);
                    }
                }
            }
        }


        /// <summary>
        /// Forces the given amount as the total including tax and records its position as the
        /// learned TTC zone. If an already computed invoice candidate has the same TTC value, that
        /// candidate gets top weight and is moved first. Otherwise the TTC set is reduced to this
        /// amount alone and the invoice amounts are recomputed.
        /// </summary>
        private void ChangeTTC(Montant TTCTrouve)
        {
            TTCTrouve.bForce = true;
            // ToArray forces the lazy Select to run, so every entry of Chiffres at the same
            // position is also marked forced.
            Chiffres.Where(T => T.position == TTCTrouve.position).Select(T => T.bForce = true).ToArray();
            // Without a current tiers, a placeholder account flagged bfake is created so the
            // learned position has somewhere to be stored.
            if (tiersencours == null)
            {
                tiersencours = new Tiers();
                tiersencours.compte = "ACDFAKETIERS";
                tiersencours.bfake = true;
            }
            // The position is stored together with the page width and height, iLargeur and
            // iHauteur.
            tiersencours.TTC = new Tiers.positionApprentissage(TTCTrouve.position, iLargeur, iHauteur);
            tiersencours.TTC.bforce = true;
            MontantFacture montantdejavu = null;
            if (montantsFacture != null && montantsFacture.Count > 0)
            {
                montantdejavu = montantsFacture.Where(T => T.TTC.value == TTCTrouve.value).FirstOrDefault();
                if (montantdejavu != null)
                {
                    // 9999999 puts this candidate above any normal weighting, so it comes first
                    // after the descending sort.
                    montantdejavu.ponderation = 9999999;
                    montantsFacture = montantsFacture.OrderByDescending(T => T.ponderation).ToList();
                }
            }
            // Also reached when montantsFacture is null or empty.
            if (montantdejavu == null)
            {
                if (TTC == null)
                {
                    TTC = new SortedSet<Montant>();
                }
                else
                {
                    // TTC keeps only the forced amount, so RecoMontantFacture builds its
                    // candidates from that amount alone.
                    TTC.Clear();
                }
                TTC.Add(TTCTrouve);
                this.RecoMontantFacture();
            }
        }
        /// <summary>
        /// Forces an amount as the pre-tax base for the VAT rate taux and learns its zone. The
        /// learned HT zone for that rate is replaced, the rate is registered on the tiers, and the
        /// amount is added to HT without clearing the other entries. A candidate whose HT line
        /// matches both the value and the rate is promoted to first place; when none does,
        /// RecoMontantFacture is rerun.
        /// </summary>
        private void changeHT(int taux, Montant HTTrouve)
        {
            HTTrouve.bForce = true;
            Chiffres.Where(T => T.position == HTTrouve.position).Select(T => T.bForce = true).ToArray();
            if (tiersencours == null)
            {
                tiersencours = new Tiers();
                tiersencours.compte = "ACDFAKETIERS";
                tiersencours.bfake = true;
            }
            if (tiersencours.HT == null)
            {
                tiersencours.HT = new List<Tiers.positionApprentissageHTTVA>();
            }
            // At most one learned HT zone is kept per rate, so an existing one for the same taux
            // is removed before the new one is added.
            var deja = tiersencours.HT.Where(T => T.taux == taux).FirstOrDefault();
            if (deja != null)
            {
                tiersencours.HT.Remove(deja);
            }
            deja = new Tiers.positionApprentissageHTTVA(new Tiers.positionApprentissage(HTTrouve.position,iLargeur,iHauteur), taux);
            deja.Zone.bforce = true;
            tiersencours.HT.Add(deja);
            // Registers taux as valid on the tiers from DateTime.MinValue up to one hour after
            // now.
            tiersencours.AjouteTauxTVA(DateTime.MinValue, DateTime.Now.AddHours(1), taux);
            MontantHT montantdejavu = null;
            // The search over montantsFacture runs only when HT already holds amounts.
            if (HT != null && HT.Count > 0)
            {
                foreach (var mf in montantsFacture)
                {
                    // Each candidate's HT lines are checked for the same base and the same rate;
                    // the first match ends the loop.
                    montantdejavu = mf.HT.Where(T => T.HT.value == HTTrouve.value && T.taux == taux).FirstOrDefault();
                    if(montantdejavu != null)
                    {
                        mf.ponderation = 9999999;
                        // Reassigning montantsFacture does not disturb the foreach, which keeps
                        // enumerating the original list, and the break follows at once.
                        montantsFacture = montantsFacture.OrderByDescending(T => T.ponderation).ToList();
                        break;
                    }
                }
            }
            if(HT == null)
            {
                HT = new SortedSet<Montant>();
            }
            // Unlike ChangeTTC, the forced amount is added alongside the HT amounts already
            // present.
            HT.Add(HTTrouve);
            if (montantdejavu == null)
            {
                this.RecoMontantFacture();
            }
        }
        /// <summary>
        /// Follows the same flow as changeHT, but for a VAT amount at rate taux. It replaces the
        /// learned TVA zone for that rate and promotes a candidate whose HT line carries the same
        /// VAT value and rate. Otherwise it reruns RecoMontantFacture. No rate is registered with
        /// AjouteTauxTVA here.
        /// </summary>
        private void changeTVA(int taux, Montant TVATrouve)
        {
            TVATrouve.bForce = true;
            Chiffres.Where(T => T.position == TVATrouve.position).Select(T => T.bForce = true).ToArray();
            if (tiersencours == null)
            {
                tiersencours = new Tiers();
                tiersencours.compte = "ACDFAKETIERS";
                tiersencours.bfake = true;
            }
            if (tiersencours.TVA == null)
            {
                tiersencours.TVA = new List<Tiers.positionApprentissageHTTVA>();
            }
            var deja = tiersencours.TVA.Where(T => T.taux == taux).FirstOrDefault();
            if (deja != null)
            {
                tiersencours.TVA.Remove(deja);
            }
            deja = new Tiers.positionApprentissageHTTVA(new Tiers.positionApprentissage(TVATrouve.position, iLargeur, iHauteur), taux);
            deja.Zone.bforce = true;
            tiersencours.TVA.Add(deja);
            MontantHT montantdejavu = null;
            if (TVA != null && TVA.Count > 0)
            {
                foreach (var mf in montantsFacture)
                {
                    // VAT values are looked up inside the HT lines, which carry both the base and
                    // its VAT for each rate.
                    montantdejavu = mf.HT.Where(T => T.TVA.value == TVATrouve.value && T.taux == taux).FirstOrDefault();
                    if (montantdejavu != null)
                    {
                        mf.ponderation = 9999999;
                        montantsFacture = montantsFacture.OrderByDescending(T => T.ponderation).ToList();
                        break;
                    }
                }
            }
            if(TVA == null)
            {
                TVA = new SortedSet<Montant>();
            }
            TVA.Add(TVATrouve);
            if(montantdejavu == null)
            {
                this.RecoMontantFacture();
            }
        }
        
        /// <summary>
        /// Builds dates and fulldates from the characters of the current page. With isMultiPage
        /// set, the lists from earlier pages are kept and extended. fulldates receives every
        /// well-placed date found, while dates receives only those passing isDateValide. dates is
        /// then filtered by surrounding keywords and by the tiers' learned date.
        /// </summary>
        private void RecoDate(bool isMultiPage = false)
        {
            if (!isMultiPage)
            {
                this.dates = new List<positionMotDate>();
                this.fulldates = new List<positionMotDate>();
            }
            var texteaveccaractere = new StringBuilder();

            foreach (var caractdepart in this.caracts)
            {
                // Separators at positions up to 10 are skipped, which keeps the backward offsets
                // of 2 and 4 used below inside the list.
                if (caractdepart.nbocr <= 10)
                {
                    continue;
                }

                // Only '/', '-' or '.' can start a numeric date candidate.
                if (caractdepart.text != '/' && caractdepart.text != '-' && caractdepart.text != '.')
                {
                    continue;
                }

                texteaveccaractere.Clear();
                // lastr is the window size: 10 characters, plus one for each space met, so spaces
                // inside a date do not shorten it. lasten counts the separators.
                var lastr = 10;
                var lasten = 0;
                // Day-first pass: the window starts two characters before the separator, where a
                // DD/MM/YYYY date begins. For 12/03/2024 with the first '/' at index 50, r runs
                // from 48 to 57, giving the digits 12032024 and lasten 2.
                for (var r = caractdepart.nbocr - 2; r < caractdepart.nbocr - 2 + lastr; r++)
                {
                    // Stops at the end of the text, or at the first character that is neither a
                    // digit, the same separator, nor a space.
                    if (r >= caracts.Count || !isDecimal(caracts[r].text) && caracts[r].text != caractdepart.text && caracts[r].text != ' ')
                    {
                        break;
                    }

                    if (caracts[r].text == ' ')
                    {
                        lastr++;
                    }
                    else  if (caracts[r].text == caractdepart.text)
                    {
                        lasten++;
                    }
                    else
                    {
                        texteaveccaractere.Append(caracts[r].text);
                    }
                }

                // Only zero or two separators are accepted. Triggered from the second '/' of
                // 12/03/2024, the window holds 03/2024 with lasten 1, so that partial read is
                // dropped.
                if (lasten > 2 || lasten == 1)
                {
                    texteaveccaractere.Clear();
                }

                var datetest = texteaveccaractere.ToString().Replace(caractdepart.text.ToString(), "");
                
                positionMotDate toSave = null;
                positionMotDate datetopdown = null;
                positionMotDate datetobottom = null;
                DateTime? date1 = null;
                try
                {
                    // Eight digits are read as DD_MM_YYYY and give a direct result; six digits are
                    // read as DD_MM_YY and only give a candidate for the choice made below.
                    if (datetest.Length == 8)
                    {
                        date1 = BRIDATODate.DateChaineVersDateTime(datetest, BRIDATODate.Format.DD_MM_YYYY);
                        toSave = new positionMotDate(date1.Value);
                        toSave.idPage = this.IdPageEnCour;
                        toSave.nbocrdebut = caractdepart.nbocr - 2;
                        // The end index is start + digits + separators - 1. For 12/03/2024
                        // starting at 48, that is 48+8+2-1 = 57, the last digit. Spaces are not
                        // counted.
                        toSave.nbocrfin = toSave.nbocrdebut + datetest.Length + lasten - 1;
                        completePosition(toSave, pageEnCours.caracteres);
                        toSave.text = datetest;
                    }
                    else if (datetest.Length == 6)
                    {
                        date1 = BRIDATODate.DateChaineVersDateTime(datetest, BRIDATODate.Format.DD_MM_YY);
                    }

                    // Any parsed day-first date, whether from 8 or 6 digits, is kept as
                    // datetopdown.
                    if (date1.HasValue)
                    {
                        datetopdown = new positionMotDate(date1.Value);
                        datetopdown.idPage = IdPageEnCour;
                        datetopdown.nbocrdebut = caractdepart.nbocr - 2;
                        datetopdown.nbocrfin = datetopdown.nbocrdebut + datetest.Length + lasten - 1;
                        completePosition(datetopdown, pageEnCours.caracteres);
                        datetopdown.text = datetest;
                    }
                }
                catch (Exception)
                {
                }
                // Year-first pass, tried only when no 8-digit day-first date was found. The window
                // starts four characters before the separator, as in 2024/03/12, where the '/'
                // follows four year digits.
                if (toSave == null)
                {
                    texteaveccaractere.Clear();
                    lasten = 0;
                    lastr = 10;
                    for (var r = caractdepart.nbocr - 4; r < caractdepart.nbocr - 4 + lastr; r++)
                    {
                        if (r >= caracts.Count || !isDecimal(caracts[r].text) && caracts[r].text != caractdepart.text && caracts[r].text != ' ')
                        {
                            break;
                        }
                        if (caracts[r].text == ' ')
                        {
                            lastr++;
                        }
                        else if (caracts[r].text == caractdepart.text)
                        {
                            lasten++;
                        }
                        else
                        {
                            texteaveccaractere.Append(caracts[r].text);
                        }
                    }

                    if (lasten > 2 || lasten == 1)
                    {
                        texteaveccaractere.Clear();
                    }

                    datetest = texteaveccaractere.ToString().Replace(caractdepart.text.ToString(), "");
                    date1 = null;
                    try
                    {
                        if (datetest.Length == 8)
                        {
                            // Eight digits are read as YYYYMMDD and six as YYMMDD.
                            date1 = BRIDATODate.DateChaineVersDateTime(datetest, BRIDATODate.Format.YYYYMMDD);
                            toSave = new positionMotDate(date1.Value);
                            toSave.idPage = IdPageEnCour;
                            toSave.nbocrdebut = caractdepart.nbocr - 4;
                            toSave.nbocrfin = toSave.nbocrdebut + datetest.Length + lasten - 1;
                            completePosition(toSave, pageEnCours.caracteres);
                            toSave.text = datetest;
                        }
                        else if (datetest.Length == 6)
                        {
                            date1 = BRIDATODate.DateChaineVersDateTime(datetest, BRIDATODate.Format.YYMMDD);
                        }

                        if (date1.HasValue)
                        {
                            datetobottom = new positionMotDate(date1.Value);
                            datetobottom.idPage = IdPageEnCour;
                            datetobottom.nbocrdebut = caractdepart.nbocr - 2;
                            datetobottom.nbocrfin = datetobottom.nbocrdebut + datetest.Length + lasten - 1;
                            completePosition(datetobottom, pageEnCours.caracteres);
                            datetobottom.text = datetest;
                        }
                    }
                    catch
                    {

                    }
                }
                // Neither pass gave an 8-digit date, so a valid day-first candidate is preferred.
                // The year-first one is taken only when the day-first one is invalid or missing.
                if (toSave == null)
                {
                    if (!isDateValide(datetopdown) && isDateValide(datetobottom))
                    {
                        toSave = datetobottom;
                    }
                    else if (isDateValide(datetopdown))
                    {
                        toSave = datetopdown;
                    }
                }
                if (toSave != null)
                {
                    // The date must stand alone, with the start of the text or a space right
                    // before it.
                    if (toSave.nbocrdebut == 0 || isEspace(caracts[toSave.nbocrdebut - 1]))
                    {
                        // The date must also have the end of the text or a space right after it.
                        if (toSave.nbocrfin + 1 >= caracts.Count || isEspace(caracts[toSave.nbocrfin + 1]))
                        {
                            // The date is rejected when a known telephone number contains it, lies
                            // inside it, or has the same text. This keeps digit groups of phone
                            // numbers from being taken as dates.
                            if (!this.telephones.Any(T => T.nbocrdebut <= toSave.nbocrdebut && !(T.nbocrfin < toSave.nbocrfin) || T.text == toSave.text || T.nbocrdebut >= toSave.nbocrdebut && !(T.nbocrfin > toSave.nbocrfin)))
                            {
                                // fulldates keeps every isolated date, valid or not. dates keeps
                                // only those in the accepted range, with their text rewritten in
                                // the current culture's short date format.
                                fulldates.Add(toSave);
                                if (isDateValide(toSave.value))
                                { 
                                    toSave.text = toSave.value.ToShortDateString();
                                    dates.Add(toSave);
                                }
                            }
                        }
                    }
                }

            }

            // Month names come in three groups of twelve, each in calendar order: short, full, and
            // short with a dot. MAI and JUIN appear in both the short and the full group.
            var mois = new[] {"JAN","FEV","MAR","AVR","MAI","JUIN","JUIL","AOU","SEP","OCT","NOV","DEC","JANVIER","FEVRIER","MARS","AVRIL","MAI","JUIN","JUILLET","AOUT","SEPTEMBRE","OCTOBRE","NOVEMBRE","DECEMBRE"
                            ,"JAN.","FEV.","MAR.","AVR.","MAI.","JUIN.","JUIL.","AOU.","SEP.","OCT.","NOV.","DEC."};
            // Month-name dates are read from the filtered character list, so the indexes below
            // refer to caractdepart1, not caracts.
            var caractdepart1 = caractfiltre.ToList();
            var indidexm = 0;
            foreach (var s in mois)
            {
                // Cycles through 1 to 12 over each group of twelve names, so JANVIER, the 13th
                // entry, gets 1 again and DECEMBRE gets 12.
                indidexm = indidexm % 12;
                indidexm++;
                var caractm = this.RechMotCle(s);
                foreach (var m in caractm)
                {

                    // Keyword positions are indexes into caracts. Their characters are looked up
                    // in the filtered list, and a keyword whose ends are not found there is
                    // skipped.
                    var indexdebut = caractdepart1.IndexOf(caracts[m.nbocrdebut]);
                    var indexfin = caractdepart1.IndexOf(caracts[m.nbocrfin]);
                    if (indexdebut < 0 || indexfin < 0)
                    {
                        continue;
                    }
                    texteaveccaractere.Clear();
                    // Keywords starting within the first four characters, or ending within six of
                    // the filtered list's length, are skipped.
                    if (m.nbocrdebut <= 3 || m.nbocrfin >= caractdepart1.Count - 6)
                    {
                        continue;
                    }

                    // Day: two digits right before the month name are taken as they are, and a
                    // single digit is padded with 0.
                    if (isDecimal(caractdepart1[indexdebut - 1].text))
                    {
                        if (isDecimal(caractdepart1[indexdebut - 2].text))
                        {
                            texteaveccaractere.AppendFormat("{0}{1}", caractdepart1[indexdebut - 2].text, caractdepart1[indexdebut - 1].text);
                            indexdebut = indexdebut - 2;
                        }
                        else
                        {
                            texteaveccaractere.AppendFormat("0{0}", caractdepart1[indexdebut - 1].text);
                            indexdebut = indexdebut - 1;
                        }
                    }
                    // The month number is written as two digits, so MARS gives 03.
                    texteaveccaractere.Append(indidexm.ToString().PadLeft(2,'0'));
                    // Year: four digits after the name are taken as they are, and two digits are
                    // prefixed with 20. For 5MARS2024 the string becomes 05032024.
                    if (isDecimal(caractdepart1[indexfin + 1].text) && isDecimal(caractdepart1[indexfin + 2].text))
                    {
                        if (isDecimal(caractdepart1[indexfin + 3].text) && isDecimal(caractdepart1[indexfin + 4].text))
                        {
                            texteaveccaractere.AppendFormat("{0}{1}{2}{3}", caractdepart1[indexfin + 1].text, caractdepart1[indexfin + 2].text,
                                caractdepart1[indexfin + 3].text, caractdepart1[indexfin + 4].text);
                            indexfin = indexfin + 4;
                        }
                        else
                        {
                            texteaveccaractere.AppendFormat("20{0}{1}", caractdepart1[indexfin + 1].text, caractdepart1[indexfin + 2].text);
                            indexfin = indexfin + 2;
                        }
                    }

                    DateTime? datenm = null;
                    var datetest1 = texteaveccaractere.ToString();
                    try
                    {
                        // 8 characters parse as DD_MM_YYYY and 6 as DD_MM_YY. Parse failures are
                        // swallowed and leave datenm null.
                        if (datetest1.Length == 8)
                        {
                            datenm = BRIDATODate.DateChaineVersDateTime(datetest1, BRIDATODate.Format.DD_MM_YYYY);
                        }

                        if (datetest1.Length == 6)
                        {
                            datenm = BRIDATODate.DateChaineVersDateTime(datetest1, BRIDATODate.Format.DD_MM_YY);
                        }
                    }
                    catch
                    {

                    }
                    if (datenm.HasValue)
                    {
                        var pmd = new positionMotDate(datenm.Value);
                        pmd.idPage = IdPageEnCour;
                        // Start and end are mapped back to caracts positions through the nbocr of
                        // the filtered characters.
                        pmd.nbocrdebut = caractdepart1[indexdebut].nbocr;
                        pmd.nbocrfin = caractdepart1[indexfin].nbocr;
                        completePosition(pmd, pageEnCours.caracteres);
                        pmd.text = datetest1;
                        // Month-name dates follow the same isolation rule as numeric dates but are
                        // not checked against telephone numbers.
                        if (pmd.nbocrdebut == 0 || isEspace(caracts[pmd.nbocrdebut - 1]))
                        {
                            if (pmd.nbocrfin == caractdepart1.Count || isEspace(caracts[pmd.nbocrfin + 1]))
                            {
                                fulldates.Add(pmd);
                                if (isDateValide(pmd.value))
                                {
                                    pmd.text = pmd.value.ToShortDateString();
                                    dates.Add(pmd);
                                }
                            }
                        }
                    }                            
                }
            }

            // Holds the text read at the tiers' learned date zone, cleaned by epureDate. It stays
            // null when there is no tiers, no learned date, or no text at that zone.
            positionMotDate dateAppriseepurée = null;

            if (this.tiersencours != null && this.tiersencours.Date != null)
            {
                var dateAppriseeCaractere = getTexte(this.tiersencours.Date);
                if (dateAppriseeCaractere != null)
                {
                    dateAppriseepurée = epureDate(dateAppriseeCaractere);
                }
            }

            if (dates.Count > 0)
            {
                // An exception during filtering leaves dates as found, unfiltered.
                try
                {
                    
                    // Filtering runs only when date keywords exist; otherwise dates is left as
                    // found.
                    var motsdate = MotsDate.ToArray();
                    if (motsdate.Length > 0)
                    {
                        var datetemp = new List<positionMotDate>();
                        foreach (var date in dates)
                        {
                            var bsupp = true;
                            // Index 0 holds the text before the date on its line, and index 1 the
                            // text above it.
                            var datavant = chaineAvantchaineDessus(date);
                            var avant = datavant[0];
                            if (!string.IsNullOrEmpty(avant))
                            {
                                avant = BRIDATO.Util.BRIDATOChaine.SansAccent(avant.ToUpper());
                            }
                            var dessus = datavant[1];
                            if (!string.IsNullOrEmpty(dessus.ToUpper()))
                            {
                                dessus = BRIDATO.Util.BRIDATOChaine.SansAccent(dessus);
                            }

                            // bsupp becomes false as soon as any date keyword occurs in the text
                            // before or above the date.
                            foreach (var motdeDate in motsdate)
                            {
                                if (!string.IsNullOrEmpty(avant) && avant.IndexOf(motdeDate.ToUpper()) > -1)
                                {
                                    bsupp = false;
                                    break;
                                }
                                if (!string.IsNullOrEmpty(dessus) && dessus.ToUpper().IndexOf(motdeDate.ToUpper()) > -1)
                                {
                                    bsupp = false;
                                    break;
                                }
                            }

                            // A date lying inside a telephone span also clears bsupp.
                            if (this.telephones.Any(T => T.nbocrdebut <= date.nbocrdebut && !(T.nbocrfin < date.nbocrfin)))
                            {
                                bsupp = false;
                            }
                            // A date is kept when bsupp stayed true, or when its text equals the
                            // learned date's text. Duplicates by text are dropped, keeping the
                            // first.
                            if (bsupp || (dateAppriseepurée != null && date.text == dateAppriseepurée.text))
                            {
                                if (!datetemp.Any(T => T.text == date.text))
                                {
                                    datetemp.Add(date);
                                }
                            }
                        }

                        this.dates = this.dates.OrderBy(T => T.top).ToList();
                        // With a learned date, only dates with its exact text remain; without one,
                        // the kept dates are sorted from the top of the page down.
                        if (dateAppriseepurée != null)
                        {
                            this.dates = datetemp.Where(T => T.text == dateAppriseepurée.text).ToList();
                        }
                        if (dateAppriseepurée == null)
                        {
                            this.dates = datetemp.OrderBy(T => T.top).ToList();
                        }
                    }

                }
                catch
                {
                }

            }

       
            // When nothing remains, the cleaned learned date becomes the only date.
            if (this.dates == null || this.dates.Count == 0)
            {
                if (dateAppriseepurée != null)
                {
                    this.dates.Add(dateAppriseepurée);
                }
            }
        }
        /// <summary>
        /// Accepts a date only in the years 1980 to 2030. Unless bdebug is set, the date must also
        /// be strictly in the past and less than 730 days before now. A date from yesterday passes,
        /// while one from three years ago or from tomorrow fails.
        /// </summary>
        private bool isDateValide(DateTime? date)
        {
            if(date == null)
            {
                return false;
            }
            if(date.Value.Year < 1980 || date.Value.Year > 2030)
            {
                return false;
            }
            if(bdebug == true || ((DateTime.Now - date.Value).TotalDays < 730 && (DateTime.Now - date.Value).TotalDays > 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false for a null position; otherwise checks its value with the DateTime
        /// overload.
        /// </summary>
        private bool isDateValide(positionMotDate date)
        {
            if (date == null)
            {
                return false;
            }
            return isDateValide(date.value);
        }
    }
}
