/*
 * Writes C185 lines for exit movements that have ICMS-ST refund rows in the fiscal store. For each
 * exit movement, the refund rows with the same object type, document entry and item sequence are
 * grouped. Each group fills the shared field instances before AppendLine emits one line, so every
 * assignment overwrites the previous line's values. Only the list overload produces output; the
 * params override writes nothing.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC185 : Registro, IRegistroMovimentoFilho
    {
        private IFiscalStore _fiscalStore;

        private readonly Alpha NUM_ITEM = new Alpha("NUM_ITEM", 3);
        private readonly Alpha COD_ITEM = new Alpha("COD_ITEM", 60);
        private readonly NumericoCodigoIdentificacao CST_ICMS = new NumericoCodigoIdentificacao("CST_ICMS", 3);
        private readonly Alpha CFOP = new Alpha("CFOP", 4);
        private readonly Alpha COD_MOT_REST_COMPL = new Alpha("COD_MOT_REST_COMPL", 10);
        private readonly Numerico QUANT_CONV = new Numerico("QUANT_CONV", 18, scale: 6);
        private readonly Alpha UNID = new Alpha("UNID", 6);
        private readonly Numerico VL_UNIT_CONV = new Numerico("VL_UNIT_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_NA_OPERACAO_CONV = new Numerico("VL_UNIT_ICMS_NA_OPERACAO_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_OP_CONV = new Numerico("VL_UNIT_ICMS_OP_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_OP_ESTOQUE_CONV = new Numerico("VL_UNIT_ICMS_OP_ESTOQUE_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_ST_ESTOQUE_CONV = new Numerico("VL_UNIT_ICMS_ST_ESTOQUE_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_ST_CONV_REST = new Numerico("VL_UNIT_ICMS_ST_CONV_REST", 18, scale: 6);
        private readonly Numerico VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = new Numerico("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", 18, scale: 6);
        private readonly Numerico VL_UNIT_FCP_ST_CONV_REST = new Numerico("VL_UNIT_FCP_ST_CONV_REST", 18, scale: 6);
        private readonly Numerico VL_UNIT_ICMS_ST_CONV_COMPL = new Numerico("VL_UNIT_ICMS_ST_CONV_COMPL", 18, scale: 6);
        private readonly Numerico VL_UNIT_FCP_ST_CONV_COMPL = new Numerico("VL_UNIT_FCP_ST_CONV_COMPL", 18, scale: 6);
        private readonly Numerico VL_UNIT_FCP_ST_CONV = new Numerico("VL_UNIT_FCP_ST_CONV", 18, scale: 6);

        public RegistroC185(IFiscalStore fiscalStore) : base("C185")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(NUM_ITEM);
            AddField(COD_ITEM);
            AddField(CST_ICMS);
            AddField(CFOP);
            AddField(COD_MOT_REST_COMPL);
            AddField(QUANT_CONV);
            AddField(UNID);
            AddField(VL_UNIT_CONV);
            AddField(VL_UNIT_ICMS_NA_OPERACAO_CONV);
            AddField(VL_UNIT_ICMS_OP_CONV);
            AddField(VL_UNIT_ICMS_OP_ESTOQUE_CONV);
            AddField(VL_UNIT_ICMS_ST_ESTOQUE_CONV);
            AddField(VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV);
            AddField(VL_UNIT_ICMS_ST_CONV_REST);
            AddField(VL_UNIT_FCP_ST_CONV_REST);
            AddField(VL_UNIT_ICMS_ST_CONV_COMPL);
            AddField(VL_UNIT_FCP_ST_CONV_COMPL);
        }

        /// <summary>
        /// Empty, so calling Append through this signature emits no C185 lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            using (var e = movimentos.GetEnumerator())
                while (e.MoveNext())
                {
                    var mov = e.Current;
                    // Movements that are not exits are skipped, and the loop moves on to the next
                    // movement.
                    if (mov.IndicadorOperacao != IndicadorOperacaoEnum.Saida) continue;

                    // Every row that passes the filter already has SequencialItem equal to
                    // mov.LineNum, so GroupBy yields at most one group per movement, and none when
                    // the store has no matching rows.
                    foreach (var group in _fiscalStore.RessarcimentosRestituicaoICMSSTSaidas.Where(c => c.ObjectType == mov.ObjType && c.DocEntry == mov.DocEntry && c.SequencialItem == mov.LineNum).ToList().GroupBy(c => c.SequencialItem))
                    {
                        NUM_ITEM.Value = group.Key;
                        // Max picks a single value from the group's rows using the default
                        // comparer for the property type.
                        COD_ITEM.Value = group.Max(c => c.ItemCode);
                        CST_ICMS.Value = group.Max(c => c.CstIcms);
                        CFOP.Value = group.Max(c => c.CFOP);
                        // The motive code is the establishment UF followed by "200"; a UF of "SP"
                        // gives "SP200".
                        string CodMotResCom = _fiscalStore.Estabelecimento.UF + "200";
                        COD_MOT_REST_COMPL.Value = CodMotResCom;
                        QUANT_CONV.Value = group.Sum(c => c.QuantidadeAtribuida);
                        UNID.Value = group.Max(c => c.Unidade);
                        VL_UNIT_CONV.Value = group.Max(c => c.ValorUnitario);
                        VL_UNIT_ICMS_NA_OPERACAO_CONV.Value = null;
                        VL_UNIT_ICMS_OP_CONV.Value = System.Decimal.Zero;
                        // A total quantity of zero or below is replaced by 1 to avoid dividing by
                        // zero; in that case the unit value equals the summed refund value.
                        var quantidadeTotal = group.Sum(c => c.QuantidadeAtribuida) <= System.Decimal.Zero ? System.Decimal.One : group.Sum(c => c.QuantidadeAtribuida);
                        // The unit refund value is rounded to six places, midpoint to even,
                        // matching the field scale; refunds summing to 10.00 over a quantity of 3
                        // give 3.333333.
                        var val_icms_op_est = System.Math.Round((group.Sum(c => c.ValorRessarcir) / quantidadeTotal), 6);
                        VL_UNIT_ICMS_OP_ESTOQUE_CONV.Value = System.Decimal.Zero;
                        // The same computed unit value fills both the ST stock field and the ST
                        // refund field, while the own-operation and FCP counterparts are fixed at
                        // zero.
                        VL_UNIT_ICMS_ST_ESTOQUE_CONV.Value = val_icms_op_est;
                        VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV.Value = System.Decimal.Zero;
                        VL_UNIT_ICMS_ST_CONV_REST.Value = val_icms_op_est;
                        VL_UNIT_FCP_ST_CONV_REST.Value = System.Decimal.Zero;
                        VL_UNIT_ICMS_ST_CONV_COMPL.Value = null;
                        VL_UNIT_FCP_ST_CONV_COMPL.Value = null;
                        // Emitted once per group after all fields are set; fields assigned null
                        // above are cleared rather than carried over from a previous line.
                        AppendLine(stringBuilder);
                    }
                }
        }
    }
}
