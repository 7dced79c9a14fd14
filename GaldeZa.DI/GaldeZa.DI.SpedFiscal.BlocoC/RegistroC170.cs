/*
 * Writes one C170 item line for each movement that passes SomenteReferenteC170, in LineNum order
 * and numbered from 1. After each line, the child records append their own lines for that same
 * movement. The field list is fixed at construction: layout 13 or later ends with VL_ABAT_NT, and
 * earlier layouts stop at COD_CTA. SetMovimento loads one movement into the shared field instances
 * before each AppendLine, so lines are built strictly one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Utils;
using GaldeZa.DI.SpedFiscal.Utils.Logger;
using GaldeZa.DI.Utils;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC170 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Filled from Append's loop counter, not from the movement, so numbering restarts at 1 on
        /// each Append call.
        /// </summary>
        private readonly NumericoCodigoIdentificacao NUM_ITEM = new NumericoCodigoIdentificacao("NUM_ITEM", 3, false);

        private readonly Alpha COD_ITEM = new Alpha("COD_ITEM", 60, false, true);
        private readonly Alpha DESCR_COMPL = new Alpha("DESCR_COMPL", 255, false, true);
        private readonly Numerico QTD = new Numerico("QTD", 18, false, false, 4);
        private readonly Alpha UNID = new Alpha("UNID", 6, false);
        private readonly Numerico VL_ITEM = new Numerico("VL_ITEM", 18, false, false, 2);
        private readonly Numerico VL_DESC = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Alpha IND_MOV = new Alpha("IND_MOV", 1, false);
        private readonly NumericoCodigoIdentificacao CST_ICMS = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao CFOP = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Alpha COD_NAT = new Alpha("COD_NAT", 10, false);
        private readonly Numerico VL_BC_ICMS = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico ALIQ_ICMS = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico VL_ICMS = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico VL_BC_ICMS_ST = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);
        private readonly Numerico ALIQ_ST = new Numerico("ALIQ_ST", 6, false, false, 2);
        private readonly Numerico VL_ICMS_ST = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Alpha IND_APUR = new Alpha("IND_APUR ", 1, false);
        private readonly Alpha CST_IPI = new Alpha(" CST_IPI", 2, false);
        private readonly Alpha COD_ENQ = new Alpha("COD_ENQ", 3, false);
        private readonly Numerico VL_BC_IPI = new Numerico("VL_BC_IPI", 18, false, false, 2);
        private readonly Numerico ALIQ_IPI = new Numerico("ALIQ_IPI", 6, false, false, 2);
        private readonly Numerico VL_IPI = new Numerico("VL_IPI", 18, false, false, 2);
        private readonly Alpha CST_PIS = new Alpha("CST_PIS", 2, false);
        private readonly Numerico VL_BC_PIS = new Numerico("VL_BC_PIS", 18, false, false, 2);
        private readonly Numerico ALIQ_PIS = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico QUANT_BC_PIS = new Numerico("QUANT_BC_PIS", 18, false, false, 2);
        private readonly Numerico ALIQ_PIS_Reais = new Numerico("ALIQ_PIS", 18, false, false, 2);
        private readonly Numerico VL_PIS = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Alpha CST_COFINS = new Alpha("CST_COFINS", 2, false);
        private readonly Numerico VL_BC_COFINS = new Numerico("VL_BC_COFINS", 18, false, false, 2);
        private readonly Numerico ALIQ_COFINS = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico QUANT_BC_COFINS = new Numerico("QUANT_BC_COFINS", 18, false, false, 2);
        private readonly Numerico ALIQ_COFINS_Reais = new Numerico("ALIQ_COFINS", 18, false, false, 2);
        private readonly Numerico VL_COFINS = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha COD_CTA = new Alpha("COD_CTA", 30, false);
        private readonly Numerico VL_ABAT_NT = new Numerico("VL_ABAT_NT", 18, false, false, 2);

        /// <summary>
        /// Used at construction to pick the layout, and on every line for entity and establishment
        /// settings, the C170 filter and the item lists that DefinirDescricao searches.
        /// </summary>
        private IFiscalStore storeFiscal;

        /// <summary>
        /// CFOP codes whose item value is written as 0 when the entity's
        /// ZerarValorTransferenciaICMS setting is on; movimento.Cfop is matched against them by
        /// exact string equality.
        /// </summary>
        private static readonly string[] CfopTransferenciaDeSaldoDevedorCredorICMS =
        {
            "1604",
            "5929",
            "6929",
            "1601",
            "1602",
            "5601",
            "5602"
        };
        
        public RegistroC170(IFiscalStore storeFiscal) : base("C170")
        {
            this.storeFiscal = storeFiscal;

            AddFields();
        }

        private void AddFields()
        {
            // The enum is compared by its integer value, so any version from 13 up takes the
            // longer list. Both lists add the same fields in the same order up to COD_CTA.
            if ((int)storeFiscal.VersaoLayoutEnum >= 13)
                AddFieldLayout13();
            else
                AddFieldLayout12();
        }

        private void AddFieldLayout12()
        {
            AddField(NUM_ITEM);
            AddField(COD_ITEM);
            AddField(DESCR_COMPL);
            AddField(QTD);
            AddField(UNID);
            AddField(VL_ITEM);
            AddField(VL_DESC);
            AddField(IND_MOV);
            AddField(CST_ICMS);
            AddField(CFOP);
            AddField(COD_NAT);
            AddField(VL_BC_ICMS);
            AddField(ALIQ_ICMS);
            AddField(VL_ICMS);
            AddField(VL_BC_ICMS_ST);
            AddField(ALIQ_ST);
            AddField(VL_ICMS_ST);
            AddField(IND_APUR);
            AddField(CST_IPI);
            AddField(COD_ENQ);
            AddField(VL_BC_IPI);
            AddField(ALIQ_IPI);
            AddField(VL_IPI);
            AddField(CST_PIS);
            AddField(VL_BC_PIS);
            AddField(ALIQ_PIS);
            AddField(QUANT_BC_PIS);
            AddField(ALIQ_PIS_Reais);
            AddField(VL_PIS);
            AddField(CST_COFINS);
            AddField(VL_BC_COFINS);
            AddField(ALIQ_COFINS);
            AddField(QUANT_BC_COFINS);
            AddField(ALIQ_COFINS_Reais);
            AddField(VL_COFINS);
            AddField(COD_CTA);
        }

        private void AddFieldLayout13()
        {
            AddField(NUM_ITEM);
            AddField(COD_ITEM);
            AddField(DESCR_COMPL);
            AddField(QTD);
            AddField(UNID);
            AddField(VL_ITEM);
            AddField(VL_DESC);
            AddField(IND_MOV);
            AddField(CST_ICMS);
            AddField(CFOP);
            AddField(COD_NAT);
            AddField(VL_BC_ICMS);
            AddField(ALIQ_ICMS);
            AddField(VL_ICMS);
            AddField(VL_BC_ICMS_ST);
            AddField(ALIQ_ST);
            AddField(VL_ICMS_ST);
            AddField(IND_APUR);
            AddField(CST_IPI);
            AddField(COD_ENQ);
            AddField(VL_BC_IPI);
            AddField(ALIQ_IPI);
            AddField(VL_IPI);
            AddField(CST_PIS);
            AddField(VL_BC_PIS);
            AddField(ALIQ_PIS);
            AddField(QUANT_BC_PIS);
            AddField(ALIQ_PIS_Reais);
            AddField(VL_PIS);
            AddField(CST_COFINS);
            AddField(VL_BC_COFINS);
            AddField(ALIQ_COFINS);
            AddField(QUANT_BC_COFINS);
            AddField(ALIQ_COFINS_Reais);
            AddField(VL_COFINS);
            AddField(COD_CTA);
            // Only here is the abatement value added; under the older layout, SetMovimento still
            // assigns VL_ABAT_NT, but it is not part of the line.
            AddField(VL_ABAT_NT);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            int numeroItem = 1;
            // Filtering happens before sorting, and numeroItem follows the sorted order. For
            // example, passing movements with LineNum 2, 0, 1 are written as items 1, 2, 3 for
            // LineNum 0, 1, 2.
            foreach (Movimento movimento in movimentos.SomenteReferenteC170(storeFiscal).OrderBy(c => c.LineNum))
            {
                // Cleans the caller's Movimento object itself, so anything reading Descricao later
                // sees the text without accents or the listed symbols.
                movimento.Descricao = movimento.Descricao.NoAccents().SemSimbolos(Consts.SIMBOLOS_CONSIDERADOS_ITEM);
                SetMovimento(movimento, numeroItem);
                AppendLine(stringBuilder);

                if (RegistroFilhos != null)
                {
                    // Matches the exact runtime type, so a subclass of RegistroC173 is not picked.
                    // When no C173 is registered, the result is null and the ?. call is skipped;
                    // otherwise it writes directly after this C170 line.
                    IRegistroMovimentoFilho registroC173 = RegistroFilhos
                        .Where(c => c.GetType() == typeof(RegistroC173))
                        .FirstOrDefault();

                    ((IRegistro)registroC173)?.Append(stringBuilder, movimento);
                }

                // Each child gets a one-element list, so it sees only the movement just written,
                // and its lines follow this item's line.
                RegistroFilhos.Append(stringBuilder, new List<Movimento>() { movimento });

                ++numeroItem;
            }
        }

        /// <summary>
        /// Assigns every field from the movement or from fixed values, except IND_APUR and CST_IPI,
        /// which are assigned only for IPI contributors.
        /// </summary>
        private void SetMovimento(Movimento movimento, int sequence)
        {
            NUM_ITEM.Value = sequence;
            COD_ITEM.Value = movimento.Item;
            // With the setting on, the description comes from DefinirDescricao by item code and
            // may be empty. Otherwise, the cleaned Descricao from Append is used.
            DESCR_COMPL.Value = storeFiscal.Entidade.ConsiderarNomeEstrangeiroParaDescricaoDoItem ? DefinirDescricao(movimento.Item) : movimento.Descricao;
            QTD.Value = movimento.Qtd;
            UNID.Value = movimento.UnitMsr;

            // Example: with the setting on and Cfop "5929", VL_ITEM is 0; with Cfop "5102", or
            // with the setting off, it is ValorMercadoriaCustoEstoque.
            if (storeFiscal.Entidade.ZerarValorTransferenciaICMS && CfopTransferenciaDeSaldoDevedorCredorICMS.Contains(movimento.Cfop))
                VL_ITEM.Value = 0;
            else
                VL_ITEM.Value = movimento.ValorMercadoriaCustoEstoque;

            VL_DESC.Value = movimento.DescontoTotalLinha;
            IND_MOV.Value = movimento.IndicadorMovimento;
            CST_ICMS.Value = movimento.CstIcms;
            CFOP.Value = movimento.Cfop;
            COD_NAT.Value = movimento.Utilizacao;
            VL_BC_ICMS.Value = movimento.BaseIcms;
            ALIQ_ICMS.Value = movimento.AliqIcms;
            VL_ICMS.Value = movimento.ValorIcms;
            VL_BC_ICMS_ST.Value = movimento.BaseIcmsSt;
            ALIQ_ST.Value = movimento.AliqIcmsSt;
            VL_ICMS_ST.Value = movimento.ValorIcmsSt;

            if (storeFiscal.Estabelecimento.ContribuinteIPI)
            {
                IND_APUR.Value = "0"; // 0=mensal q 1=Decenal
                CST_IPI.Value = movimento.CstIpi;
            }

            // The IPI base, rate and value are copied whether or not the establishment contributes
            // IPI; only the indicator and the CST depend on it.
            VL_BC_IPI.Value = movimento.BaseIpi;
            ALIQ_IPI.Value = movimento.AliqIpi;
            VL_IPI.Value = movimento.ValorIpi;
            CST_PIS.Value = movimento.CstPis;
            VL_BC_PIS.Value = movimento.BasePis;
            ALIQ_PIS.Value = movimento.AliqPis;
            // The quantity-based bases and the per-unit rates for PIS and COFINS are always
            // written as zero; the percentage rates come from the movement.
            QUANT_BC_PIS.Value = 0.00m;
            ALIQ_PIS_Reais.Value = 0.00m;
            VL_PIS.Value = movimento.ValorPis;
            CST_COFINS.Value = movimento.CstCofins;
            VL_BC_COFINS.Value = movimento.BaseCofins;
            ALIQ_COFINS.Value = movimento.AliqCofins;
            QUANT_BC_COFINS.Value = 0.00m;
            ALIQ_COFINS_Reais.Value = 0.00m;
            VL_COFINS.Value = movimento.ValorCofins;
            COD_CTA.Value = movimento.AccountCode;
            VL_ABAT_NT.Value = movimento.ValorAbatimento;
        }

        /// <summary>
        /// Searches the block K items first, then ItensComercializadosEstrutura, taking the first
        /// exact code match. A block K match with a null Descricao also falls through to the second
        /// list, and when both give null the result is an empty string.
        /// </summary>
        public string DefinirDescricao(string codigoItem)
        {
            var descricao = storeFiscal.ItemsDoBlocoK.FirstOrDefault(i => i.Codigo == codigoItem)?.Descricao
                ?? storeFiscal.ItensComercializadosEstrutura.FirstOrDefault(i => i.Codigo == codigoItem)?.Descricao;

            return descricao ?? string.Empty;
        }

        /// <summary>
        /// Not assigned in this class. Append uses it both for the C173 lookup and to pass each
        /// movement to every child.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
