/*
 * Holds one PLANNING_PERIODICITE row: a grouping identifier, three integer settings, two date
 * strings of at most 8 characters and a text field of at most 65536 characters. Every setter
 * compares the new value with the stored one and calls AjouteHistoriqueModification with the
 * private field's name only on a change. String setters first turn null into "" and cut the text
 * to the length given as the attribute's last argument, so the comparison sees the normalized
 * text.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Périodicité d'une série de tâches du planning (table PLANNING_PERIODICITE), lue et écrite par BRIDATOModelePeriodicite.
    /// </summary>
    [BRIDATOAttributTableBdd("PLANNING_PERIODICITE", false, false)]
    public class BRIDATOEnrPlanning_periodicite : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("PLAPERIO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("PLA_ID_REGROUPEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idPlaRegroupement;
        [BRIDATOAttributRubriqueBdd("PLAPERIO_I_NBOCCURRENCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iNboccurrence;
        [BRIDATOAttributRubriqueBdd("PLAPERIO_I_TYPEFIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iTypefin;
        [BRIDATOAttributRubriqueBdd("PLAPERIO_I_PERIODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iPeriode;
        /// <summary>
        /// Both dates are plain strings cut to 8 characters. Nothing in this class checks that they
        /// form a real calendar date or that the start comes before the end.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLAPERIO_DATE_DEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDateDeb = "";
        [BRIDATOAttributRubriqueBdd("PLAPERIO_DATE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDateFin = "";
        [BRIDATOAttributRubriqueBdd("PLAPERIO_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 65536)]
        private string private_s = "";

        public BRIDATOEnrPlanning_periodicite()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePlanning_periodicite);
        }

        /// <summary>
        /// Prints the numeric identifier, so a periodicity not yet given one shows "0".
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant de la périodicité</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Identifiant de regroupement des tâches de la série</summary>
        public long idPlaRegroupement
        {
            get { return private_idPlaRegroupement; }
            set
            {
                if (value != private_idPlaRegroupement)
                {
                    private_idPlaRegroupement = value;
                    AjouteHistoriqueModification("private_idPlaRegroupement");
                }
            }
        }
        /// <summary>Nombre d'occurrences</summary>
        public int iNboccurrence
        {
            get { return private_iNboccurrence; }
            set
            {
                // There is no lower bound, so zero or negative occurrence counts are stored as
                // given.
                if (value != private_iNboccurrence)
                {
                    private_iNboccurrence = value;
                    AjouteHistoriqueModification("private_iNboccurrence");
                }
            }
        }
        /// <summary>Type de fin (BRIDATOEnumPeriodiciteTypeFin)</summary>
        public int iTypefin
        {
            get { return private_iTypefin; }
            set
            {
                // The value is kept as a raw int with no check against any enumeration range. Any
                // integer is accepted and recorded as a change if it differs; the same holds for
                // iPeriode.
                if (value != private_iTypefin)
                {
                    private_iTypefin = value;
                    AjouteHistoriqueModification("private_iTypefin");
                }
            }
        }
        /// <summary>Période (BRIDATOEnumPeriodicitePeriode)</summary>
        public int iPeriode
        {
            get { return private_iPeriode; }
            set
            {
                if (value != private_iPeriode)
                {
                    private_iPeriode = value;
                    AjouteHistoriqueModification("private_iPeriode");
                }
            }
        }
        /// <summary>Date de début (AAAAMMJJ)</summary>
        public string dDateDeb
        {
            get { return private_dDateDeb; }
            set
            {
                if (value == null) value = "";
                // A longer value keeps only its first 8 characters; for example, a 12-character
                // timestamp becomes its 8 leading characters. The truncated form is what gets
                // compared and stored.
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDateDeb)
                {
                    private_dDateDeb = value;
                    AjouteHistoriqueModification("private_dDateDeb");
                }
            }
        }
        /// <summary>Date de fin (AAAAMMJJ)</summary>
        public string dDateFin
        {
            get { return private_dDateFin; }
            set
            {
                if (value == null) value = "";
                // Applies the same normalization as dDateDeb, independently. Setting the end date
                // never reads or checks the start date.
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDateFin)
                {
                    private_dDateFin = value;
                    AjouteHistoriqueModification("private_dDateFin");
                }
            }
        }
        /// <summary>Configuration de la période (texte exporté par le modèle d'options)</summary>
        public string s
        {
            get { return private_s; }
            set
            {
                if (value == null) value = "";
                // Text longer than 65536 characters is cut to exactly 65536 before the comparison,
                // matching the last argument of the PLAPERIO_MEMO attribute. The column name and
                // the property name s differ, so search by column name when tracing this field.
                if (value.Length > 65536) value = value.Substring(0, 65536);
                if (value != private_s)
                {
                    private_s = value;
                    AjouteHistoriqueModification("private_s");
                }
            }
        }
    }
}
