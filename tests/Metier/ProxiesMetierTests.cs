/*
 * Runs the business proxies against real client databases and temporary files, checking their
 * results and the error text they leave behind. Each database test goes through Connecter, which
 * prepares its own named database with an ADMIN collaborator and the test's rows, then opens a
 * ProxyCnx and hands it to the proxy under test. The production tests share the DonneesAvc rows.
 * The ERP tests need no database and only round-trip strings through ProxyErp. The Excel tests
 * write zip or compound-file bytes, built by Zip and Compose, to the temp folder under a
 * bridato_excel_ prefix, and pass those paths to ProxyExcel.PossedeMacro.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Metier
{
    /// <summary>
    /// Proxies métier : alarmes, avancement de production, temps, chaînes ERP, classeurs Excel
    /// </summary>
    public class ProxiesMetierTests
    {
        /// <summary>
        /// Prepares the named client base, inserts the ADMIN collaborator ahead of the given rows,
        /// and connects to that base. Each test passes a different name, so its data stays separate
        /// from other tests. If the connection fails, the assert message is the proxy's last error
        /// text. The caller must call Quit on the returned connection.
        /// </summary>
        private static ProxyCnx Connecter(string nom, params string[] requetes)
        {
            Serveur.NouvelleBaseClient(nom);
            Serveur.Executer(nom, new[] { "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')" }.Concat(requetes).ToArray());
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>
        /// Four alarms are set up, and only the first is counted. Each of the other three differs
        /// from it in one way: the second is dated 2099, the third has state 3, and the fourth
        /// belongs to collaborator AUTRE.
        /// </summary>
        [Fact]
        public void AL1_nombre_d_alarmes_echues_du_collaborateur()
        {
            ProxyCnx p = Connecter("bridato_test_alarme",
                "INSERT INTO ALARME (ALARME_DATE, ALARME_HEURE, COL_CODE, ALARME_I_ETAT) VALUES "
                + "('20200101', '0900', 'ADMIN', 0), ('20991231', '0900', 'ADMIN', 0), ('20200101', '0900', 'ADMIN', 3), ('20200101', '0900', 'AUTRE', 0)");
            ProxyAlarme alarme = new ProxyAlarme(p);
            // échue et non caduque, du collaborateur connecté : une seule
            Assert.Equal(1, alarme.getNbAlarme());
            Assert.Equal("", alarme.errDernierMessageErreur);
            // Closing the connection before the second call checks the failure path: the count
            // falls back to 0 and the error text is set.
            p.Quit();
            // connexion fermée : 0 et la cause
            Assert.Equal(0, alarme.getNbAlarme());
            Assert.NotEqual("", alarme.errDernierMessageErreur);
        }

        /// <summary>
        /// There are three families: TENUE and BILAN have type 10, and SOCIAL has type 20. The
        /// values for dossier 7 in 202401 are SAISIE = 10, plus BANQUE split into journals BQ1 = 5
        /// and BQ2 = 7. BANQUE is the only code with AVCPROD_B_REGROUP_2 = 1. Dossier 8 holds only
        /// SAISIE = 99.
        /// </summary>
        private static readonly string[] DonneesAvc =
        {
            "INSERT INTO AVCPRODUCTIONFAMILLE (AVCPRODFAM_CODE, AVCPRODFAM_I_ORDRE, AVCPRODFAM_I_TYPE, AVCPRODFAM_I_STYPE) VALUES "
            + "('TENUE', 1, 10, 1), ('BILAN', 2, 10, 1), ('SOCIAL', 3, 20, 1)",
            "INSERT INTO AVCPRODUCTION (AVCPROD_ID, AVCPRODFAM_CODE, AVCPROD_CODE, AVCPROD_LIBELLE, AVCPROD_I_ORDRE, AVCPROD_B_VISIBLE, AVCPROD_B_REGROUP_2) VALUES "
            + "(1, 'TENUE', 'SAISIE', 'Saisie', 1, 1, 0), (2, 'BILAN', 'REVISION', 'Révision', 1, 1, 0), (3, 'TENUE', 'BANQUE', 'Banque', 2, 1, 1), (4, 'SOCIAL', 'BULLETIN', 'Bulletins', 1, 1, 0)",
            "INSERT INTO AVCPRODUCTIONADR (ADR_ID, AVCPROD_ID, AVCPRODADR_AAAAMM, AVCPRODADR_REGROUP2, AVCPRODADR_M_REAL) VALUES "
            + "(7, 1, '202401', '', 10), (7, 3, '202401', 'BQ1', 5), (7, 3, '202401', 'BQ2', 7), (8, 1, '202401', '', 99)"
        };

        /// <summary>
        /// The period 20240101–20240229 covers the months 202401 and 202402. Only dossier 7 is
        /// requested, so the 99 of dossier 8 never appears.
        /// </summary>
        [Fact]
        public void V1_valeurs_d_une_periode_par_dossier_code_et_journal()
        {
            ProxyCnx p = Connecter("bridato_test_avc1", DonneesAvc);
            ProxyAVC avc = new ProxyAVC(p);
            ProxyAVC.AvcRetour r = avc.recupValeursPeriodeCompta("20240101", "20240229", new long[] { 7 });

            var dossier = Assert.Single(r.Regroupement);
            Assert.Equal(7, dossier.idAdr);
            var nic = Assert.Single(dossier.tabnic);
            // ordre des familles puis des codes ; les codes de paie n'y sont pas
            Assert.Equal(new[] { "SAISIE", "BANQUE", "REVISION" }, nic.tabcode.Select(c => c.Code.sCode));
            var saisie = Assert.Single(nic.tabcode[0].tabjournal);
            // février, sans valeur, est complété d'une ligne vide
            Assert.Equal(new[] { "202401", "202402" }, saisie.tabvaleur.Select(v => v.sAaaamm));
            Assert.Equal(new[] { 10m, 0m }, saisie.tabvaleur.Select(v => v.rReal));
            Assert.Equal(new[] { "BQ1", "BQ2" }, nic.tabcode[1].tabjournal.Select(j => j.sRegroup2));
            Assert.All(nic.tabcode[1].tabjournal, j => Assert.Equal(2, j.tabvaleur.Length));
            // The BANQUE total sums the two journals for the month: 5 + 7 = 12.
            Assert.Equal(12m, dossier.totaux.Single(t => t.Code.sCode == "BANQUE" && t.sAaaamm == "202401").rReal);
            // index des familles et de leurs codes, triés
            Assert.Equal(new[] { "BILAN", "TENUE" }, r.tabfamilles.Select(f => f.famille.sCode));
            Assert.Equal(new[] { "BANQUE", "SAISIE" }, r.tabfamilles[1].codes.Select(c => c.sCode));

            // paie : les lignes annuelles (mois 00) de l'année commencée
            var paie = avc.recupValeursPeriodePaie1Dossier("202401", "202401", 7);
            Assert.Equal(new[] { "202400", "202401" }, paie.Regroupement[0].tabnic[0].tabcode.Single().tabjournal[0].tabvaleur.Select(v => v.sAaaamm));
            p.Quit();
        }

        /// <summary>
        /// No tabadrid is given, so the dossiers returned are those holding values, 7 and 8.
        /// codeFamille TENUE leaves out REVISION. Dossier 8 has no BANQUE row, and it gets only
        /// SAISIE.
        /// </summary>
        [Fact]
        public void V1_filtre_par_famille_et_dossiers_absents()
        {
            ProxyCnx p = Connecter("bridato_test_avc2", DonneesAvc);
            ProxyAVC avc = new ProxyAVC(p);
            var r = avc.recupValeursPeriode(new BRIDATOAvcFiltre
            {
                debut = new DateTime(2024, 1, 1), fin = new DateTime(2024, 1, 31), type = BRIDATOEnumAvcTypeProduction.COMPTA,
                codeFamille = "TENUE"
            });
            // sans dossiers donnés : ceux qui ont des valeurs ; la famille restreint aussi les lignes à remplir
            Assert.Equal(new long[] { 7, 8 }, r.Regroupement.Select(d => d.idAdr));
            Assert.Equal(new[] { "SAISIE", "BANQUE" }, r.Regroupement[0].tabnic[0].tabcode.Select(c => c.Code.sCode));
            Assert.Equal(new[] { "SAISIE" }, r.Regroupement[1].tabnic[0].tabcode.Select(c => c.Code.sCode));
            Assert.Equal(new[] { "TENUE" }, r.tabfamilles.Select(f => f.famille.sCode));
            p.Quit();
        }

        /// <summary>
        /// Both codes set AVCPROD_B_REGROUP, so values are grouped by AVCPRODADR_REGROUP, one group
        /// per establishment. NIC1 holds only SAISIE and NIC2 holds only BANQUE. With
        /// masqueLignesVides set, each establishment keeps just its own code.
        /// </summary>
        [Fact]
        public void V1_lignes_vides_masquees_par_etablissement()
        {
            ProxyCnx p = Connecter("bridato_test_avc5",
                "INSERT INTO AVCPRODUCTIONFAMILLE (AVCPRODFAM_CODE, AVCPRODFAM_I_ORDRE, AVCPRODFAM_I_TYPE, AVCPRODFAM_I_STYPE) VALUES ('TENUE', 1, 10, 1)",
                "INSERT INTO AVCPRODUCTION (AVCPROD_ID, AVCPRODFAM_CODE, AVCPROD_CODE, AVCPROD_LIBELLE, AVCPROD_I_ORDRE, AVCPROD_B_VISIBLE, AVCPROD_B_REGROUP) VALUES "
                + "(1, 'TENUE', 'SAISIE', 'Saisie', 1, 1, 1), (3, 'TENUE', 'BANQUE', 'Banque', 2, 1, 1)",
                "INSERT INTO AVCPRODUCTIONADR (ADR_ID, AVCPROD_ID, AVCPRODADR_AAAAMM, AVCPRODADR_REGROUP, AVCPRODADR_M_REAL) VALUES (7, 1, '202401', 'NIC1', 10), (7, 3, '202401', 'NIC2', 5)");
            var r = new ProxyAVC(p).recupValeursPeriode(new BRIDATOAvcFiltre
            {
                debut = new DateTime(2024, 1, 1), fin = new DateTime(2024, 1, 31), type = BRIDATOEnumAvcTypeProduction.COMPTA,
                tabadrid = new long[] { 7 }, masqueLignesVides = true
            });
            // seules les lignes vides d'un établissement sans valeur enregistrée pour le code sont masquées
            var nics = r.Regroupement.Single().tabnic.ToDictionary(n => n.sRegroup);
            Assert.Equal(10m, nics["NIC1"].tabcode.Single().tabjournal.Single().tabvaleur.Single().rReal);
            Assert.Equal("SAISIE", nics["NIC1"].tabcode.Single().Code.sCode);
            Assert.Equal("BANQUE", nics["NIC2"].tabcode.Single().Code.sCode);
            p.Quit();
        }

        /// <summary>
        /// The full list ignores the production type, so the payroll code BULLETIN is included. The
        /// codes are ordered by family order and then by code order: TENUE (1, 2), BILAN, SOCIAL.
        /// </summary>
        [Fact]
        public void V2_tous_les_codes_de_production()
        {
            ProxyCnx p = Connecter("bridato_test_avc3", DonneesAvc);
            BRIDATOEnrAvcproduction[] codes = new ProxyAVC(p).recupCodesComplet();
            Assert.Equal(new[] { "SAISIE", "BANQUE", "REVISION", "BULLETIN" }, codes.Select(c => c.sCode));
            Assert.Equal("SOCIAL", codes[3].oAvcproductionfamille.sCode);
            p.Quit();
        }

        [Fact]
        public void V3_enregistrement_des_valeurs_cree_puis_met_a_jour()
        {
            ProxyCnx p = Connecter("bridato_test_avc4", DonneesAvc);
            ProxyAVC avc = new ProxyAVC(p);
            // The values built here differ only in amount. They share the key of dossier 7, code
            // SAISIE and month 202403, so the second save hits the same row.
            Func<decimal, BRIDATOEnrAvcproductionadr> valeur = m => new BRIDATOEnrAvcproductionadr
            {
                idAdr = 7, sAaaamm = "202403", rReal = m, dDateReal = "20240405",
                oAvcproduction = new BRIDATOEnrAvcproduction { sCode = "SAISIE" }
            };
            Assert.True(avc.SauvegardeEnregistrements(new[] { valeur(4) }));
            // la même ligne (dossier, code, mois) est mise à jour, pas doublée
            Assert.True(avc.SauvegardeEnregistrements(new[] { valeur(6) }));
            // Reading back the single month 202403 gives one value, 6, and it keeps the dDateReal
            // that was saved.
            var lues = avc.recupValeursPeriodeCompta("202403", "202403", new long[] { 7 }).Regroupement[0].tabnic[0]
                .tabcode.Single(c => c.Code.sCode == "SAISIE").tabjournal[0].tabvaleur;
            Assert.Equal(6m, Assert.Single(lues).rReal);
            Assert.Equal("20240405", lues[0].dDateReal);

            // The code is resolved by its sCode. An unknown one makes the save throw
            // BRIDATOException, whose message names the code, instead of returning false.
            var inconnue = valeur(1);
            inconnue.oAvcproduction = new BRIDATOEnrAvcproduction { sCode = "INCONNU" };
            Assert.Equal("Code de production inconnu : INCONNU", Assert.Throws<BRIDATOException>(() => avc.SauvegardeEnregistrements(new[] { inconnue })).Message);
            p.Quit();
        }

        [Fact]
        public void V1_V3_paie_la_ligne_annuelle_est_lue_d_une_periode_commencee_en_janvier()
        {
            // Adds payroll rows for BULLETIN to dossier 7: the annual row 202400 = 1, and 202403 =
            // 9.
            ProxyCnx p = Connecter("bridato_test_b_avc_paie", DonneesAvc.Concat(new[]
            {
                "INSERT INTO AVCPRODUCTIONADR (ADR_ID, AVCPROD_ID, AVCPRODADR_AAAAMM, AVCPRODADR_REGROUP2, AVCPRODADR_M_REAL) VALUES (7, 4, '202400', '', 1), (7, 4, '202403', '', 9)"
            }).ToArray());
            ProxyAVC avc = new ProxyAVC(p);
            // The period 202401–202403 yields 202400 first, then every month up to 202403. The
            // missing 202402 is filled in, so there are four values.
            var bulletins = avc.recupValeursPeriodePaie("202401", "202403", new long[] { 7 }).Regroupement[0].tabnic[0].tabcode.Single().tabjournal[0].tabvaleur;
            Assert.Equal(new[] { "202400", "202401", "202402", "202403" }, bulletins.Select(v => v.sAaaamm));
            Assert.Equal(1m, bulletins[0].rReal);
            // donnée au jour, jour de début après celui de fin : le dernier mois reste
            bulletins = avc.recupValeursPeriodePaie("20240115", "20240310", new long[] { 7 }).Regroupement[0].tabnic[0].tabcode.Single().tabjournal[0].tabvaleur;
            Assert.Equal(9m, bulletins.Single(v => v.sAaaamm == "202403").rReal);

            // enregistrée par le proxy, la ligne annuelle 2025 se relit
            Assert.True(avc.SauvegardeEnregistrements(new[] { new BRIDATOEnrAvcproductionadr
            {
                idAdr = 7, sAaaamm = "202500", rReal = 12, oAvcproduction = new BRIDATOEnrAvcproduction { sCode = "BULLETIN" }
            } }));
            bulletins = avc.recupValeursPeriodePaie1Dossier("202501", "202502", 7).Regroupement[0].tabnic[0].tabcode.Single().tabjournal[0].tabvaleur;
            Assert.Equal(12m, bulletins.Single(v => v.sAaaamm == "202500").rReal);
            p.Quit();
        }

        [Fact]
        public void V1_Temps_valorisation_aux_tarifs_en_vigueur()
        {
            // Tariff setup: the cost prices for ADMIN are 40, 50 and 60, taking effect in 2023,
            // 2024 and 2025. The sale tariffs are level 1 at 90 for CONS, and level 2 at 120 for
            // the client's tariff T1. Level 3, at 200, is for collaborator AUTRE, and level 9, at
            // 300, starts in 2025, so neither applies to ADMIN on 20240615. Time 3 carries
            // LFACT_ID 9.
            ProxyCnx p = Connecter("bridato_test_temps",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, TARIF_CODE) VALUES (7, 'DUPONT', 'Dupont SARL', 'T1')",
                "INSERT INTO PRESTATION (PREST_CODE, PREST_LIBELLE, PREST_I_UNITE) VALUES ('CONS', 'Conseil', 4), ('FORF', 'Forfait', 1)",
                "INSERT INTO TARIF_PRC (COL_CODE, TPRC_DATE, TPRC_M_PRC) VALUES ('ADMIN', '20230101', 40), ('ADMIN', '20240101', 50), ('ADMIN', '20250101', 60)",
                "INSERT INTO TARIF_PVTC (TPVTC_INIVEAU, TPVTC_DATE, TPVTC_M, PREST_CODE, TARIF_CODE, COL_CODE) VALUES "
                + "(1, '20240101', 90, 'CONS', '', ''), (2, '20240101', 120, '', 'T1', ''), (3, '20240101', 200, '', '', 'AUTRE'), (9, '20250101', 300, '', '', '')",
                "INSERT INTO TEMPS (TEMPS_ID, TEMPS_DATE, COL_CODE, ADR_ID, PREST_CODE, TEMPS_DUREE, TEMPS_M_QTE, LFACT_ID) VALUES "
                + "(1, '20240615', 'ADMIN', 7, 'CONS', 1.5, 3, 0), (2, '20240615', 'ADMIN', 7, 'FORF', 0, 2, 0), (3, '20240615', 'ADMIN', 7, 'CONS', 2, 0, 9)");
            ProxyTemps temps = new ProxyTemps(p);

            // unité de temps : la durée ; prix de revient 2024 du collaborateur ; tarif de vente du plus haut niveau applicable
            BRIDATOEnrTemps t = temps.Valoriser(1);
            Assert.Equal(new[] { 50m, 75m, 120m, 180m }, new[] { t.rPuPrc, t.rPrc, t.rPuPrv, t.rPrv });
            // enregistré en base
            BRIDATOEnrTemps relu = temps.Valoriser(1);
            Assert.Equal(180m, relu.rPrv);
            // unité quantité : la quantité
            Assert.Equal(240m, temps.Valoriser(2).rPrv);
            // temps facturé : la valeur ne change plus
            Assert.Equal(0m, temps.Valoriser(3).rPrv);

            // An unknown id returns null instead of throwing, and errmsg starts with the id.
            Assert.Null(temps.Valoriser(99));
            Assert.StartsWith("Le temps n° 99 n'existe pas", temps.errmsg);
            p.Quit();
        }

        [Fact]
        public void E1_chaine_de_connexion_avec_la_cle_de_l_appelant()
        {
            // The JSON key Cle supplies the encryption key. After encryption, the server name no
            // longer appears in clear text.
            ProxyErp erp = new ProxyErp();
            string cryptee = erp.CrypterChaineDeConnexion("{\"TypeBase\":\"MYSQL\",\"Serveur\":\"srv-erp\",\"Port\":3306,\"Base\":\"compta\",\"Utilisateur\":\"erp\",\"MotDePasse\":\"s3cret\",\"Cle\":\"phrase client\"}");
            Assert.NotEqual("", cryptee);
            Assert.DoesNotContain("srv-erp", cryptee);

            var cnx = erp.DecrypteChaineDeConnexion(cryptee, "phrase client");
            // Decrypting with the same phrase returns every field, and Port comes back as the
            // number 3306.
            Assert.Equal(new object[] { "MYSQL", "srv-erp", 3306, "compta", "erp", "s3cret" }, new object[] { cnx.TypeBase, cnx.Serveur, cnx.Port, cnx.Base, cnx.Utilisateur, cnx.MotDePasse });
            // la clé elle-même chiffrée par la clé intégrée
            Assert.Contains("\"Serveur\":\"srv-erp\"", erp.DecrypterChaineDeConnexionAvecCleCryptee(cryptee, erp.CrypteChaineDeConnexionSansCle("phrase client")));

            // A wrong phrase returns null and sets errmsg. It does not throw.
            Assert.Null(erp.DecrypteChaineDeConnexion(cryptee, "autre phrase"));
            Assert.Equal("Erreur lors de la récupèreration de la chaine de connexion", erp.errmsg);
            // sans clé, pas de chiffrement
            Assert.Equal("", erp.CrypterChaineDeConnexion("{\"Serveur\":\"srv-erp\"}"));
            Assert.Equal("Clé de chiffrement absente", erp.errmsgComplet);
        }

        [Fact]
        public void E2_chaine_avec_la_cle_integree()
        {
            ProxyErp erp = new ProxyErp();
            string cryptee = erp.CrypteChaineDeConnexionSansCle("Server=srv;Database=erp");
            Assert.NotEqual("Server=srv;Database=erp", cryptee);
            Assert.Equal("Server=srv;Database=erp", erp.DecrypteChaineDeConnexionSansCle(cryptee));
            // The text is encrypted with the phrase "autre" rather than the built-in key, so
            // decrypting without a key fails: it returns null and leaves error text.
            Assert.Null(erp.DecrypteChaineDeConnexionSansCle(BRIDATOCryptographie.CryptageAES128ChaineAvecCle("x", "autre")));
            Assert.NotEqual("", erp.errmsgComplet);
        }

        /// <summary>
        /// Writes the bytes under a fixed name in the temp folder, so reruns overwrite the same
        /// file. The name given by the caller keeps its extension, and ProxyExcel looks at that
        /// extension.
        /// </summary>
        private static string Fichier(string nom, byte[] contenu)
        {
            string chemin = Path.Combine(Path.GetTempPath(), "bridato_excel_" + nom);
            File.WriteAllBytes(chemin, contenu);
            return chemin;
        }

        /// <summary>
        /// Each named entry gets three placeholder bytes. Only the entry names matter to the macro
        /// check.
        /// </summary>
        private static byte[] Zip(params string[] parties)
        {
            using (MemoryStream m = new MemoryStream())
            {
                // leaveOpen is true so that disposing the archive, which writes the zip's central
                // directory, leaves the MemoryStream usable. That is why ToArray is called only
                // after this using block ends.
                using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
                    foreach (string partie in parties)
                        using (Stream s = zip.CreateEntry(partie).Open())
                            s.Write(new byte[] { 1, 2, 3 }, 0, 3);
                return m.ToArray();
            }
        }

        /// <summary>
        /// Fichier composé OLE (MS-CFB version 3, secteurs de 512 octets, répertoire sur deux secteurs) : la racine puis les entrées données
        /// (nom, type 1 stockage ou 2 flux vide), chaînées en frères
        /// </summary>
        private static byte[] Compose(params (string nom, byte type)[] entrees)
        {
            // The array holds the 512-byte header plus three sectors: sector 0 for the FAT and
            // sectors 1–2 for the directory. With 128-byte entries, at most eight entries fit, the
            // root included. Passing more than seven would write past the end of the array.
            byte[] o = new byte[512 * 4];
            new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }.CopyTo(o, 0);
            Action<int, ushort> u16 = (p, v) => BitConverter.GetBytes(v).CopyTo(o, p);
            Action<int, uint> u32 = (p, v) => BitConverter.GetBytes(v).CopyTo(o, p);
            // MS-CFB header fields: version 3 with 512-byte sectors. There is one FAT sector, and
            // the directory starts at sector 1. The mini FAT and the DIFAT chain are set to
            // end-of-chain, since no mini stream is used.
            u16(0x18, 0x3E); u16(0x1A, 3); u16(0x1C, 0xFFFE); u16(0x1E, 9); u16(0x20, 6);
            u32(0x2C, 1); u32(0x30, 1); u32(0x38, 4096); u32(0x3C, 0xFFFFFFFE); u32(0x44, 0xFFFFFFFE);
            // The first header DIFAT slot points to sector 0 as the only FAT sector. The next line
            // marks the other 108 slots as free.
            u32(0x4C, 0);
            for (int i = 1; i < 109; i++) u32(0x4C + 4 * i, 0xFFFFFFFF);
            // FAT (secteur 0) : lui-même, puis le répertoire (secteurs 1 et 2 chaînés)
            for (int i = 0; i < 128; i++) u32(512 + 4 * i, 0xFFFFFFFF);
            // Sector 0 is marked as a FAT sector, sector 1 links to 2, and sector 2 ends the
            // directory chain.
            u32(512, 0xFFFFFFFD); u32(516, 2); u32(520, 0xFFFFFFFE);
            var toutes = new[] { ("Root Entry", (byte)5) }.Concat(entrees).ToArray();
            for (int n = 0; n < toutes.Length; n++)
            {
                // The directory starts at byte 1024, because sector n begins at 512 × (n + 1).
                int e = 1024 + 128 * n;
                byte[] nom = Encoding.Unicode.GetBytes(toutes[n].Item1);
                nom.CopyTo(o, e);
                // The stored name length counts the two bytes of the UTF-16 terminator, which the
                // zeroed array already holds.
                u16(e + 0x40, (ushort)(nom.Length + 2));
                o[e + 0x42] = toutes[n].Item2;
                o[e + 0x43] = 1;
                u32(e + 0x44, 0xFFFFFFFF);
                // Entries 1 onward form a chain of right siblings, and the last one ends it. Only
                // the root has a child, and it points to entry 1, so a reader walking the tree
                // reaches every entry.
                u32(e + 0x48, n > 0 && n + 1 < toutes.Length ? (uint)(n + 1) : 0xFFFFFFFF);
                u32(e + 0x4C, n == 0 && toutes.Length > 1 ? 1u : 0xFFFFFFFF);
                // Each stream starts at end-of-chain and its size is left at zero, so every flux
                // is empty. Only the names and types are read.
                u32(e + 0x74, 0xFFFFFFFE);
            }
            return o;
        }

        [Fact]
        public void X1_classeur_avec_ou_sans_macros()
        {
            ProxyExcel excel = new ProxyExcel();
            // For zip workbooks, the presence of xl/vbaProject.bin decides the result. A .xlsm
            // without that entry is reported as having no macros.
            Assert.True(excel.PossedeMacro(Fichier("macro.xlsm", Zip("[Content_Types].xml", "xl/workbook.xml", "xl/vbaProject.bin"))));
            Assert.False(excel.PossedeMacro(Fichier("sans.xlsm", Zip("[Content_Types].xml", "xl/workbook.xml"))));
            Assert.False(excel.PossedeMacro(Fichier("sans.xlsx", Zip("[Content_Types].xml", "xl/workbook.xml"))));
            // For .xls files, the macro verdict depends on the directory names. This workbook
            // holds the _VBA_PROJECT_CUR storage, and the one without macros lacks it.
            Assert.True(excel.PossedeMacro(Fichier("macro.xls", Compose(("Workbook", 2), ("_VBA_PROJECT_CUR", 1), ("VBA", 1), ("_VBA_PROJECT", 2)))));
            Assert.False(excel.PossedeMacro(Fichier("sans.xls", Compose(("Workbook", 2), ("\u0005SummaryInformation", 2)))));
            // Every successful call leaves the error text empty.
            Assert.Equal("", excel.errDernierMessageErreur);
            Assert.True(excel.QuitExcel());
        }

        [Fact]
        public void X1_fichier_absent_ou_qui_n_est_pas_un_classeur()
        {
            ProxyExcel excel = new ProxyExcel();
            // A missing file returns false and explains why. It does not throw.
            Assert.False(excel.PossedeMacro(Path.Combine(Path.GetTempPath(), "bridato_excel_absent.xlsm")));
            Assert.Equal("Le fichier spécifié n'existe pas.", excel.errDernierMessageErreur);
            // A .txt file is rejected by its extension with one message. A .xls whose content is
            // not a compound file gets another message that names the file.
            Assert.False(excel.PossedeMacro(Fichier("texte.txt", Encoding.ASCII.GetBytes("texte"))));
            Assert.Equal("Le fichier spécifié n'est pas un document Excel prenant en charge les macros.", excel.errDernierMessageErreur);
            Assert.False(excel.PossedeMacro(Fichier("faux.xls", Encoding.ASCII.GetBytes("pas un classeur"))));
            Assert.Equal("Le fichier bridato_excel_faux.xls n'est pas un classeur Excel.", excel.errDernierMessageErreur);
            // Cutting the zip to its first 40 bytes leaves no readable archive, and this case is
            // reported as a damaged workbook.
            Assert.False(excel.PossedeMacro(Fichier("coupe.xlsm", Zip("xl/vbaProject.bin").Take(40).ToArray())));
            Assert.Equal("Le classeur Excel est endommagé ou illisible.", excel.errDernierMessageErreur);
        }
    }
}
