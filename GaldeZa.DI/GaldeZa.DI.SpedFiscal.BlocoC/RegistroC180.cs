using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Writes C180 lines from the entry-side ICMS-ST reimbursement and restitution records of each
    /// movement.
    /// </summary>
    public class RegistroC180 : Registro, IRegistroMovimentoFilho
    {
        private IFiscalStore _fiscalStore;

        //        COD_RESP_RET        N 2   –   O   –   Tabela 5.15.2                           Código de responsabilidade pela retenção do ICMS-ST    
        private readonly Alpha COD_RESP_RET = new Alpha("COD_RESP_RET", 2);
        //        QUANT_CONV          N -   18, 6   O   –                                       Quantidade do item convencional                   
        private readonly Numerico QUANT_CONV = new Numerico("QUANT_CONV", 18, scale: 6);
        //        UNID                C -   6   O   –                                           Unidade do item convencional                      
        private readonly Alpha UNID = new Alpha("UNID", 6);
        //        VL_UNIT_CONV        N -   18, 6   O   –                                       Valor unitário do item convencional
        private readonly Numerico VL_UNIT_CONV = new Numerico("VL_UNIT_CONV", 18, scale: 6);
        //        VL_UNIT_ICMS_OP_CONV N -   18, 6   O   –                                      ICMS da operação própria do item convencional     
        private readonly Numerico VL_UNIT_ICMS_OP_CONV = new Numerico("VL_UNIT_ICMS_OP_CONV", 18, scale: 6);
        //        VL_UNIT_BC_ICMS_ST_CONV N -   18, 6   O   –                                   Base de cálculo do ICMS-ST do itemconvencional    
        private readonly Numerico VL_UNIT_BC_ICMS_ST_CONV = new Numerico("VL_UNIT_BC_ICMS_ST_CONV", 18, scale: 6);
        //        VL_UNIT_ICMS_ST_CONV N -   18, 6   O   –                                      Valor do ICMS-ST do item convencional             
        private readonly Numerico VL_UNIT_ICMS_ST_CONV = new Numerico("VL_UNIT_ICMS_ST_CONV", 18, scale: 6);
        //        VL_UNIT_FCP_ST_CONV N -   18, 6   O   –                                       Valor do FCP-ST do item convencional              
        private readonly Numerico VL_UNIT_FCP_ST_CONV = new Numerico("VL_UNIT_FCP_ST_CONV", 18, scale: 6);
        //        COD_DA              C -   1   OC   –                                          Código de documento de arrecadação               
        private readonly Alpha COD_DA = new Alpha("COD_DA", 1);
        //        NUM_DA              C -   100   OC                                            Número do documento de arrecadação
        private readonly Alpha NUM_DA = new Alpha("NUM_DA", 100);

        public RegistroC180(IFiscalStore fiscalStore) : base("C180")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(COD_RESP_RET);
            AddField(QUANT_CONV);
            AddField(UNID);
            AddField(VL_UNIT_CONV);
            AddField(VL_UNIT_ICMS_OP_CONV);
            AddField(VL_UNIT_BC_ICMS_ST_CONV);
            AddField(VL_UNIT_ICMS_ST_CONV);
            AddField(VL_UNIT_FCP_ST_CONV);
            AddField(COD_DA);
            AddField(NUM_DA);
        }

        /// <summary>
        /// This overload writes nothing; all output comes from the list overload.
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

                    // The return ends the whole method, not just this movement. Entries that come
                    // after the first Saida in the list write nothing.
                    if (mov.IndicadorOperacao == IndicadorOperacaoEnum.Saida) return;

                    // Matched on object type, DocEntry and item line; unlike C176, the item code
                    // is not compared.
                    foreach (var c in _fiscalStore.RessarcimentosRestituicaoICMSSTEntradas.Where(c => c.ObjectType == mov.ObjType && c.DocEntry == mov.DocEntry && c.SequencialItem == mov.LineNum).ToList())
                    {
                        setRessarcimento(c);
                        AppendLine(stringBuilder);
                    }
                }
        }

        private void setRessarcimento(Sped.Models.RessarcimentoEntradas ressarcimentoentradas)
        {
            COD_RESP_RET.Value = ressarcimentoentradas.CodRestituicao;
            QUANT_CONV.Value = ressarcimentoentradas.QuantidadeItem;
            UNID.Value = ressarcimentoentradas.Unidade;
            VL_UNIT_CONV.Value = ressarcimentoentradas.Unitario;
            VL_UNIT_ICMS_OP_CONV.Value = ressarcimentoentradas.ValorUnitarioICMSPropria;
            VL_UNIT_BC_ICMS_ST_CONV.Value = ressarcimentoentradas.ValorUnitarioBaseIcmsSt;
            VL_UNIT_ICMS_ST_CONV.Value = ressarcimentoentradas.ValorUnitarioValorIcmsSt;
            // FCP-ST is always zero and both collection-document fields are always empty, whatever
            // the source record holds.
            VL_UNIT_FCP_ST_CONV.Value = System.Decimal.Zero;
            COD_DA.Value = string.Empty;
            NUM_DA.Value = string.Empty;
        }
    }
}
