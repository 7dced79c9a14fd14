using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.BlocoD;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    /// <summary>
    /// APURAÇÃO DO PIS E DA COFINS REFERENTE AOS DOCUMENTOS FISCAIS EMITIDOS EM VIRTUDE DE VENDA DE MERCADORIAS/PRODUTOS E PRESTAÇÃO DE SERVIÇOS.
    /// </summary>
    public class Registro1011 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Campo 01 - REG_REF | C | 004 | Registro de referência
        /// </summary>
        private readonly Alpha _REG_REF = new Alpha("REG_REF", 4, false, true, null);
        /// <summary>
        /// Campo 02 - CHAVE_DOC | C | 90 | Chave do documento digital
        /// </summary>
        private readonly Alpha _CHAVE_DOC = new Alpha("CHAVE_DOC", 90, false, true, null);
        /// <summary>
        /// Campo 03 - COD_PART | C | 60 | Código do participante (campo 02 do Registro 0150)
        /// </summary>
        private readonly Alpha _COD_PART = new Alpha("COD_PART", 60, false, true, null);
        /// <summary>
        /// Campo 04 - COD_ITEM | C | 60 | Código do item (campo 02 do Registro 0200)
        /// </summary>
        private readonly Alpha _COD_ITEM = new Alpha("COD_ITEM", 60, false, true, null);
        /// <summary>
        /// Campo 05 - DT_OPER | N | 008 | Data das operações no formato DDMMAAAA
        /// </summary>
        private readonly NumericoData _DT_OPER = new NumericoData("DT_OPER", true);
        /// <summary>
        /// Campo 06 - VL_OPER | N | 019|002 | Valor total das operações
        /// </summary>
        private readonly Numerico _VL_OPER = new Numerico("VL_OPER");

        /// <summary>
        /// Campo 07 - CST_PIS | N | 002 | Código da Situação Tributária referente ao PIS.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _CST_PIS = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        /// <summary>
        /// Campo 08 - BC_PIS | N | 019|002 | Base de cálculo do PIS
        /// </summary>
        private readonly Numerico _VL_BC_PIS = new Numerico("VL_BC_PIS");
        /// <summary>
        /// Campo 09 - ALIQ_PIS | N | 008|004 | Alíquota do PIS (em percentual) 
        /// </summary>
        private readonly Numerico _ALIQ_PIS = new Numerico("ALIQ_PIS", 8, false, false, 4);
        /// <summary>
        /// Campo 10 - VL_PIS | N | 019|002 | Valor do PIS
        /// </summary>
        private readonly Numerico _VL_PIS = new Numerico("VL_PIS");

        /// <summary>
        /// Campo 11 - CST_COFINS | N | 002 | Código da Situação Tributária referente à Cofins.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _CST_COFINS = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        /// <summary>
        /// Campo 12 - BC_COFINS | N | 019|002 | Base de cálculo da Cofins
        /// </summary>
        private readonly Numerico _VL_BC_COFINS = new Numerico("VL_BC_COFINS");
        /// <summary>
        /// Campo 13 - ALIQ_COFINS | N | 008|004 | Alíquota da Cofins (em percentual)
        /// </summary>
        private readonly Numerico _ALIQ_COFINS = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        /// <summary>
        /// Campo 14 - VL_COFINS | N | 019|002 | Valor da Cofins
        /// </summary>
        private readonly Numerico _VL_COFINS = new Numerico("VL_COFINS");

        /// <summary>
        /// Campo 15 - CST_PIS_SUSP | C | 002 | Código da Tributação do PIS em que há suspensão do pagamento apurado
        /// </summary>
        private readonly NumericoCodigoIdentificacao _CST_PIS_SUSP = new NumericoCodigoIdentificacao("CST_PIS_SUSP", 2, true);

        /// <summary>
        /// Campo 16 - VL_BC_PIS_SUSP | N | 019|002 | Valor da Base de cálculo do PIS com suspensão, nos casos em que não tenha ocorrido retenção na fonte e/ou houve revenda com suspensão.
        /// </summary>
        private readonly Numerico _VL_BC_PIS_SUSP = new Numerico("VL_BC_PIS_SUSP");

        /// <summary>
        /// Campo 17 - ALIQ_PIS_SUSP | N | 008|004 | Alíquota do PIS (em percentual) 
        /// </summary>
        private readonly Numerico _ALIQ_PIS_SUSP = new Numerico("ALIQ_PIS_SUSP", 8, false, false, 4);

        /// <summary>
        /// Campo 18 - VL_PIS_SUSP | N | 019|002 | Valor do PIS com situação de suspensão, nos casos em que não tenha ocorrido retenção na fonte e/ou houve revenda com suspensão.
        /// </summary>
        private readonly Numerico _VL_PIS_SUSP = new Numerico("VL_PIS_SUSP");

        /// <summary>
        /// Campo 19 - CST_COFINS_SUSP | C | 002 | Código da Tributação da COFINS em que há suspensão do pagamento apurado
        /// </summary>
        private readonly NumericoCodigoIdentificacao _CST_COFINS_SUSP = new NumericoCodigoIdentificacao("CST_COFINS_SUSP", 2, true);
        /// <summary>
        /// Campo 20 - VL_BC_COFINS_SUSP | N | 019|002 | Valor da Base de cálculo da Cofins com suspensão, nos casos em que não tenha ocorrido retenção na fonte e/ou houve revenda com suspensão.
        /// </summary>
        private readonly Numerico _VL_BC_COFINS_SUSP = new Numerico("VL_BC_COFINS_SUSP");
        /// <summary>
        /// Campo 21 - ALIQ_COFINS_SUSP | N | 008|004 | Alíquota da Cofins (em percentual)
        /// </summary>
        private readonly Numerico _ALIQ_COFINS_SUSP = new Numerico("ALIQ_COFINS_SUSP", 8, false, false, 4);
        /// <summary>
        /// Campo 22 - VL_COFINS_SUSP | N | 019|002 | Valor da Cofins com situação de suspensão, nos casos em que não tenha ocorrido retenção na fonte e/ou houve revenda com suspensão. 
        /// </summary>
        private readonly Numerico _VL_COFINS_SUSP = new Numerico("VL_COFINS_SUSP");

        /// <summary>
        /// Campo 23 - COD_CTA | C | 255 | Código da conta analítica contábil debitada/creditada
        /// </summary>
        private readonly Alpha _COD_CTA = new Alpha("COD_CTA", 255);
        /// <summary>
        /// Campo 24 - COD_CCUS | C | 255 | Código do centro de custos
        /// </summary>
        private readonly Alpha _COD_CCUS = new Alpha("COD_CCUS", 255);
        /// <summary>
        /// Campo 25 - DESC_DOC_OPER | C | 100 | Descrição do documento ou operação 
        /// </summary>
        private readonly Alpha _DESC_DOC_OPER = new Alpha("DESC_DOC_OPER", 100);


        /// <summary>
        /// Situações de Documentos Fiscais usadas no registro 1011
        /// </summary>
        private static readonly string[] situacoesRegistroD200 = new string[] { "00", "01", "06", "07", "08" };

        public Registro1011(IContribStore storeContrib) : base("1011")
        {
            this._storeContrib = storeContrib;
            AddFields();
        }


        /// <summary>
        /// Registration order is output order and follows the Campo 01 to 25 numbering in the field
        /// summaries.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_REG_REF);
            this.AddField(_CHAVE_DOC);
            this.AddField(_COD_PART);
            this.AddField(_COD_ITEM);
            this.AddField(_DT_OPER);
            this.AddField(_VL_OPER);

            this.AddField(_CST_PIS);
            this.AddField(_VL_BC_PIS);
            this.AddField(_ALIQ_PIS);
            this.AddField(_VL_PIS);

            this.AddField(_CST_COFINS);
            this.AddField(_VL_BC_COFINS);
            this.AddField(_ALIQ_COFINS);
            this.AddField(_VL_COFINS);

            this.AddField(_CST_PIS_SUSP);
            this.AddField(_VL_BC_PIS_SUSP);
            this.AddField(_ALIQ_PIS_SUSP);
            this.AddField(_VL_PIS_SUSP);

            this.AddField(_CST_COFINS_SUSP);
            this.AddField(_VL_BC_COFINS_SUSP);
            this.AddField(_ALIQ_COFINS_SUSP);
            this.AddField(_VL_COFINS_SUSP);

            this.AddField(_COD_CTA);
            this.AddField(_COD_CCUS);
            this.AddField(_DESC_DOC_OPER);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Lines come from outgoing store movements of the D200 models in situations 00, 01,
            // 06, 07 and 08. The anonymous-type key compares all four members by value, so
            // movements that differ only in rate form separate groups. With no matching movements,
            // nothing is written.
            var agrupamento = _storeContrib
                .Movimentos.SomenteModelos(RegistroD200.modelosRegistroD200)
                .SomenteSituacoes(situacoesRegistroD200)
                .SomenteSaidas()
                .GroupBy(c => new { c.CstPis, c.AliqPis, c.CstCofins, c.AliqCofins })
                .ToList();

            foreach (var agrupado in agrupamento)
            {

                // REG_REF is always D200. Document key, participant, item and date are cleared on
                // every line because the grouping keeps none of them.
                _REG_REF.Value = "D200";
                _CHAVE_DOC.Value = null;
                _COD_PART.Value = string.Empty;
                _COD_ITEM.Value = string.Empty;
                _DT_OPER.Value = null;

                // VL_OPER is the group's sum of ValorMercadoria. The same sum is used as the
                // calculation base below.
                var vlOper = agrupado.Sum(c => c.ValorMercadoria);

                _VL_OPER.Value = vlOper;

                var cstPisRegistroCSTPIS = agrupado.Key.CstPis;
                var cstCofinsRegistroCSTPIS = agrupado.Key.CstCofins;

                var vlBCPis = vlOper;
                var aliQPis = agrupado.Key.AliqPis;
                // Rates are percentages, so value = base × rate / 100, rounded to two decimals.
                // For example, 1000.00 at 1.65 gives 16.50. Math.Round on decimal rounds midpoints
                // to even, so 12.50 at 1 gives 0.125, which becomes 0.12.
                var vlBCPisCalc = Math.Round(vlOper * (aliQPis / 100), 2);

                var aliqCofins = agrupado.Key.AliqCofins;
                var vlBCCofinsCalc = Math.Round(vlOper * (aliqCofins / 100), 2);


                _CST_PIS.Value = cstPisRegistroCSTPIS;
                _VL_BC_PIS.Value = vlBCPis;
                _ALIQ_PIS.Value = aliQPis;
                _VL_PIS.Value = vlBCPisCalc;

                _CST_COFINS.Value = cstCofinsRegistroCSTPIS;
                _VL_BC_COFINS.Value = vlBCPis;
                _ALIQ_COFINS.Value = aliqCofins;
                _VL_COFINS.Value = vlBCCofinsCalc;

                // The suspension fields reuse the group's CST and rates, but they take base and
                // value from the movements' own BasePis and ValorPis sums. They can therefore
                // differ from the computed values above.
                _CST_PIS_SUSP.Value = cstPisRegistroCSTPIS;
                _VL_BC_PIS_SUSP.Value = agrupado.Sum(c => c.BasePis);
                _ALIQ_PIS_SUSP.Value = agrupado.Key.AliqPis;
                _VL_PIS_SUSP.Value = agrupado.Sum(c => c.ValorPis);

                _CST_COFINS_SUSP.Value = cstCofinsRegistroCSTPIS;
                _VL_BC_COFINS_SUSP.Value = agrupado.Sum(c => c.BaseCofins);
                _ALIQ_COFINS_SUSP.Value = agrupado.Key.AliqCofins;
                _VL_COFINS_SUSP.Value = agrupado.Sum(c => c.ValorCofins);

                // Account, cost center and description are always written empty.
                _COD_CTA.Value = string.Empty;
                _COD_CCUS.Value = string.Empty;
                _DESC_DOC_OPER.Value = string.Empty;

                AppendLine(stringBuilder);




            }

        }

    }
}
