/*
 * Writes C176 lines from the reimbursement entries held by IFiscalStore. For each movement passed
 * to the list overload, it selects the Ressarcimentos that match the movement's object type,
 * document entry, line number and item code. For each match it copies the values into the shared
 * field objects and appends one line. The params overload writes nothing. The constructor must run
 * AddFields so that all 26 fields are registered before any AppendLine call.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC176 : Registro, IRegistroMovimentoFilho
    {
        private IFiscalStore _fiscalStore;

        public RegistroC176(IFiscalStore fiscalStore)
            : base("C176")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// These field objects are reused across lines, so each line holds whatever values were
        /// assigned to them last.
        /// </summary>
        private readonly Alpha COD_MOD_ULT_E = new Alpha("COD_MOD_ULT_E", 2);
        private readonly Alpha NUM_DOC_ULT_E = new Alpha("NUM_DOC_ULT_E", 9);
        private readonly Alpha SER_ULT_E = new Alpha("SER_ULT_E", 3);
        private readonly NumericoData DT_ULT_E = new NumericoData("DT_ULT_E", true);
        private readonly Alpha COD_PART_ULT_E = new Alpha("COD_PART_ULT_E", 60);
        private readonly Numerico QUANT_ULT_E = new Numerico("QUANT_ULT_E ", 18, true, false, 3);
        private readonly Numerico VL_UNIT_ULT_E = new Numerico("VL_UNIT_ULT_E", 18, false, false, 3);
        private readonly Numerico VL_UNIT_BC_ST = new Numerico("VL_UNIT_BC_ST", 18, false, false, 3);
        private readonly Alpha CHAVE_NFE_ULT_E = new Alpha("CHAVE_NFE_ULT_E", 44);
        private readonly Numerico NUM_ITEM_ULT_E = new Numerico("NUM_ITEM_ULT_E", 3, true);
        private readonly Numerico VL_UNIT_BC_ICMS_ULT_E = new Numerico("VL_UNIT_BC_ICMS_ULT_E", 18, true, false, 2);
        private readonly Numerico ALIQ_ICMS_ULT_E = new Numerico("ALIQ_ICMS_ULT_E", 18, true, false, 2);
        private readonly Numerico VL_UNIT_LIMITE_BC_ICMS_ULT_E = new Numerico("VL_UNIT_LIMITE_BC_ICMS_ULT_E", 18, true, false, 2);
        private readonly Numerico VL_UNIT_ICMS_ULT_E = new Numerico("VL_UNIT_ICMS_ULT_E", 18, true, false, 3);
        private readonly Numerico ALIQ_ST_ULT_E = new Numerico("ALIQ_ST_ULT_E", 18, true, false, 2);
        private readonly Numerico VL_UNIT_RES = new Numerico("VL_UNIT_RES", 18, true, false, 3);
        private readonly Numerico COD_RESP_RET = new Numerico("COD_RESP_RET", 1, true);
        private readonly Numerico COD_MOT_RES = new Numerico("COD_MOT_RES", 1, true);
        /// <summary>
        /// The five retention fields here and the two COD_DA/NUM_DA fields below are never assigned
        /// in this class, so every line carries their initial values.
        /// </summary>
        private readonly Alpha CHAVE_NFE_RET = new Alpha("CHAVE_NFE_RET", 44);
        private readonly Alpha COD_PART_NFE_RET = new Alpha("COD_PART_NFE_RET", 60);
        private readonly Alpha SER_NFE_RET = new Alpha("SER_NFE_RET", 3);
        private readonly Numerico NUM_NFE_RET = new Numerico("NUM_NFE_RET", 9, true);
        private readonly Numerico ITEM_NFE_RET = new Numerico("ITEM_NFE_RET", 3, true);
        private readonly Alpha COD_DA = new Alpha("COD_DA", 3);
        private readonly Alpha NUM_DA = new Alpha("NUM_DA", 255);
        private readonly Numerico VL_UNIT_RES_FCP_ST = new Numerico("VL_UNIT_RES_FCP_ST", 18, true, false, 3);

        /// <summary>
        /// The fields are registered in the same sequence as the declarations above, and that order
        /// is kept for output.
        /// </summary>
        private void AddFields()
        {
            AddField(COD_MOD_ULT_E);
            AddField(NUM_DOC_ULT_E);
            AddField(SER_ULT_E);
            AddField(DT_ULT_E);
            AddField(COD_PART_ULT_E);
            AddField(QUANT_ULT_E);
            AddField(VL_UNIT_ULT_E);
            AddField(VL_UNIT_BC_ST);
            AddField(CHAVE_NFE_ULT_E);
            AddField(NUM_ITEM_ULT_E);
            AddField(VL_UNIT_BC_ICMS_ULT_E);
            AddField(ALIQ_ICMS_ULT_E);
            AddField(VL_UNIT_LIMITE_BC_ICMS_ULT_E);
            AddField(VL_UNIT_ICMS_ULT_E);
            AddField(ALIQ_ST_ULT_E);
            AddField(VL_UNIT_RES);
            AddField(COD_RESP_RET);
            AddField(COD_MOT_RES);
            AddField(CHAVE_NFE_RET);
            AddField(COD_PART_NFE_RET);
            AddField(SER_NFE_RET);
            AddField(NUM_NFE_RET);
            AddField(ITEM_NFE_RET);
            AddField(COD_DA);
            AddField(NUM_DA);
            AddField(VL_UNIT_RES_FCP_ST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            // An empty list writes nothing. A movement with no matching reimbursement adds no
            // line, and a movement with three matches adds three lines.
            foreach (var mov in movimentos)
            {
                // All four keys must match. ToList takes a snapshot of the matches before any line
                // is written.
                var ressarcimentos = _fiscalStore.Ressarcimentos
                    .Where(c => c.ObjectType == mov.ObjType && c.DocEntry == mov.DocEntry && c.SequencialItem == mov.LineNum && c.ItemCode == mov.Item)
                    .ToList();

                foreach (var ressarcimento in ressarcimentos)
                {
                    setRessarcimento(ressarcimento);
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Every field that varies per entry is assigned here, so values from the previous
        /// reimbursement cannot leak into the next line.
        /// </summary>
        private void setRessarcimento(Ressarcimento item)
        {
            COD_MOD_ULT_E.Value = item.ModeloED;
            // Left-pads the serial to nine characters, for example 1234 becomes "000001234". A
            // longer value is kept whole, because PadLeft never truncates.
            NUM_DOC_ULT_E.Value = item.SerialED.ToString().PadLeft(9, '0');
            SER_ULT_E.Value = item.SerieED;
            DT_ULT_E.Value = item.DataMovED;
            COD_PART_ULT_E.Value = item.ParticipanteED;
            QUANT_ULT_E.Value = item.QuantidadeED;
            VL_UNIT_ULT_E.Value = item.ValorUnitarioED;
            VL_UNIT_BC_ST.Value = item.BaseIcmsStUnitarioED;
            CHAVE_NFE_ULT_E.Value = item.ChaveAcessoED;
            NUM_ITEM_ULT_E.Value = item.SequencialItemED;
            VL_UNIT_BC_ICMS_ULT_E.Value = item.BaseIcmsUnitarioED;
            ALIQ_ICMS_ULT_E.Value = item.AliqIcmsED;
            VL_UNIT_LIMITE_BC_ICMS_ULT_E.Value = item.BaseUnitariaLimiteED;
            VL_UNIT_ICMS_ULT_E.Value = item.ValorIcmsUnitarioED;
            ALIQ_ST_ULT_E.Value = item.AliqIcmsStED;
            VL_UNIT_RES.Value = item.ValorUnitarioRessarcimento;
            // Both codes come from Consts, so every line carries the same responsible-party and
            // reason values whatever the reimbursement.
            COD_RESP_RET.Value = Consts.CodigoResposavelRetencaoRematenteDireto;
            COD_MOT_RES.Value = Consts.CodigoMovimentoDoRessarcimentoOutraUF;
            VL_UNIT_RES_FCP_ST.Value = item.ValorFcpIcmsST;
        }
    }
}
