/*
 * Holds the fields of one detail line. Callers set them with SetFields and then call Append, which
 * writes a single line from the current values, so the same instance serves line after line.
 */
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using System;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroI250 : Registro
    {
        private readonly Alpha COD_CTA = new Alpha("COD_CTA", 255);
        private readonly Alpha COD_CCUS = new Alpha("COD_CCUS", 255);
        private readonly Numerico VL_DC = new Numerico("VL_DC", 19, true, false, 2);
        private readonly Alpha IND_DC = new Alpha("IND_DC", 1);
        private readonly Alpha NUM_ARQ = new Alpha("NUM_ARQ", 255);
        private readonly Alpha COD_HIST_PAD = new Alpha("COD_HIST_PAD", 255);
        private readonly Alpha HIST = new Alpha("HIST", 255);
        private readonly Alpha COD_PART = new Alpha("COD_PART", 255);

        public RegistroI250()
            : base("I250")
        {
            AddFields();
        }

        /// <summary>
        /// Every call replaces all eight stored values, so nothing from the previous line carries
        /// over.
        /// </summary>
        public void SetFields(string cOD_CTA, string cOD_CUS, decimal vL_DC, string iND_DC, string nUM_ARQ,
            string cOD_HIST_PAD, string hIST, string cOD_PART, DateTime rEFDATE, int tRANSID)
        {
            COD_CTA.Value = cOD_CTA;
            COD_CCUS.Value = cOD_CUS;
            VL_DC.Value = vL_DC;
            IND_DC.Value = iND_DC;
            NUM_ARQ.Value = nUM_ARQ;
            COD_HIST_PAD.Value = cOD_HIST_PAD;
            HIST.Value = hIST;
            COD_PART.Value = cOD_PART;
        }

        /// <summary>
        /// The parent key arguments are ignored; the fields must already be set through SetFields.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(COD_CCUS);
            AddField(VL_DC);
            AddField(IND_DC);
            AddField(NUM_ARQ);
            AddField(COD_HIST_PAD);
            AddField(HIST);
            AddField(COD_PART);
        }
    }
}
