/*
 * Writes F700 lines for one establishment, one per item returned by
 * IContribStore.MovimentoRegistroF700 for its code, with no grouping or totalling. The
 * establishment overload stores the establishment and then calls the override. The seven field
 * objects are overwritten for each item and written with AppendLine, so an empty result writes
 * nothing.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF700 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Assigned only in the establishment overload and read by the override, which needs it set
        /// beforehand.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _indicadorOrigemDeducoes = new NumericoCodigoIdentificacao("IND_ORI_DED", 2, true);
        private readonly NumericoCodigoIdentificacao _indicadorNaturezaDeducao = new NumericoCodigoIdentificacao("IND_NAT_DED", 1, true);
        private readonly Numerico _valorDeduzirPis = new Numerico("VL_DED_PIS", 19, true, false, 2);
        private readonly Numerico _valorDeduzirCofins = new Numerico("VL_DED_COFINS", 19, true, false, 2);
        private readonly Numerico _valorBcOperacao = new Numerico("VL_BC_OPER", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _informacoesComplementares = new Alpha("INF_COMP", 90);

        public RegistroF700(IContribStore storeContrib) : base("F700")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorOrigemDeducoes);
            AddField(_indicadorNaturezaDeducao);
            AddField(_valorDeduzirPis);
            AddField(_valorDeduzirCofins);
            AddField(_valorBcOperacao);
            AddField(_cnpj);
            AddField(_informacoesComplementares);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each returned item becomes exactly one line, unlike F600, which merges matching
            // rows. Despite its name, movimentoAgrupado holds the store result as it comes back.
            var movimentoAgrupado = _storeContrib.MovimentoRegistroF700(_estabelecimento.Codigo);

            foreach (var movimentoBloco in movimentoAgrupado)
            {
                // Indicator ids go into code fields declared with fixed widths of 2 and 1 digits.
                // The CNPJ field uses width 14.
                _indicadorOrigemDeducoes.Value = movimentoBloco.IndicadorOrigemId;
                _indicadorNaturezaDeducao.Value = movimentoBloco.IndicadorNaturezaId;
                _valorDeduzirPis.Value = movimentoBloco.ValorPisPasep;
                _valorDeduzirCofins.Value = movimentoBloco.ValorCofins;
                _valorBcOperacao.Value = movimentoBloco.ValorBaseCalculo;
                _cnpj.Value = movimentoBloco.Cnpj;
                _informacoesComplementares.Value = movimentoBloco.InfComp;

                AppendLine(stringBuilder);
            }
        }
    }
}
