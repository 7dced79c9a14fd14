/*
 * Writes one 0145 line of gross revenue figures for the social security contribution on revenue,
 * computed from the store's contribution movements. The total covers every such movement, and the
 * subject-activity amount comes from CalculoReceita over the subject subset. The other-activity
 * amount is filled only under the paid-remuneration incidence.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0145 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;

        private Estabelecimento _estabelecimento;
        private readonly NumericoCodigoIdentificacao _indicadorIncidenciaBruta = new NumericoCodigoIdentificacao("COD_INC_TRIB", 1);
        private readonly Numerico _valorTotalReceitaBruta = new Numerico("VL_REC_TOT", 1, scale: 2);
        private readonly Numerico _valorAtividadeSujeitaContribuicaoSobreReceira = new Numerico("VL_REC_ATIV", 1, scale: 2);
        private readonly Numerico _valorAtividadeSujeitaContribuicaoSobreRemuneracao = new Numerico("VL_REC_DEMAIS_ATIV", 1, scale: 2);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        public Registro0145(IContribStore storeContrib) : base("0145")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_indicadorIncidenciaBruta);
            this.AddField(_valorTotalReceitaBruta);
            this.AddField(_valorAtividadeSujeitaContribuicaoSobreReceira);
            this.AddField(_valorAtividadeSujeitaContribuicaoSobreRemuneracao);
            this.AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList runs the store query once, so the three amounts below read the same snapshot
            // of movements.
            var movimentos = _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria().ToList();
            var movimentosDevolucao = _storeContrib.SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(somenteDevolucoesPermitidas: true).ToList();

            _indicadorIncidenciaBruta.Value = _storeContrib.IndicadorIncidenciaPeriodoReceitaBruta;
            // VL_REC_TOT is the plain sum of ValorContabil, with no IPI or ICMS ST deduction.
            _valorTotalReceitaBruta.Value = movimentos.Sum(c=> c.ValorContabil);
            _valorAtividadeSujeitaContribuicaoSobreReceira.Value = movimentos.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();

            // Defaults to 0 rather than null, so the column gets 0 whenever the indicator is
            // anything other than ReceitaRemuneracoesPagas.
            _valorAtividadeSujeitaContribuicaoSobreRemuneracao.Value = 0;
            if (_storeContrib.IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.ReceitaRemuneracoesPagas)
            {
                _valorAtividadeSujeitaContribuicaoSobreRemuneracao.Value = movimentos.SomenteAtividadesNaoSujeitas(_storeContrib).CalculoReceita();
            }

            // INFO_COMPL is always written empty.
            _informacaoComplementar.Value = string.Empty;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Establishment overload: stores the given establishment, then writes the line through the
        /// general Append with no parent key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
