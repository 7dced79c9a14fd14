/*
 * Writes a single 0145 line of gross revenue totals computed from the movements that
 * SomenteMovimentosContribuicaoPrevidenciaria returns from the store. Registro0140 adds this
 * record only when ContribuicaoPrevidenciariaReceitaBruta is set, and calls it once per
 * establishment. Append does not read the key it receives, so every call takes its values from the
 * whole store.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0145 : Registro
    {
        private IContribStore _storeContrib;

        private NumericoCodigoIdentificacao _indicadorIncidenciaBruta = new NumericoCodigoIdentificacao("COD_INC_TRIB", 1, true);

        private Numerico _valorTotalReceitaBruta = new Numerico("VL_REC_TOT", 1, true, false, 2);

        private Numerico _valorAtividadeSujeitaContribuicaoSobreReceira = new Numerico("VL_REC_ATIV", 1, true, false, 2);

        private Numerico _valorAtividadeSujeitaContribuicaoSobreRemuneracao = new Numerico("VL_REC_DEMAIS_ATIV", 1, true, false, 2);

        private Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255, false, false);

        public Registro0145(IContribStore storeContrib)
        : base("0145")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoCodigoIdentificacao>(_indicadorIncidenciaBruta);
            AddField<Numerico>(_valorTotalReceitaBruta);
            AddField<Numerico>(_valorAtividadeSujeitaContribuicaoSobreReceira);
            AddField<Numerico>(_valorAtividadeSujeitaContribuicaoSobreRemuneracao);
            AddField<Alpha>(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimento = _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria();

            _indicadorIncidenciaBruta.Value = _storeContrib.IndicadorIncidenciaPeriodoReceitaBruta;
            // VL_REC_TOT is the plain sum of ValorContabil; for example, movements of 100 and 250
            // give 350.
            _valorTotalReceitaBruta.Value = movimento.Sum(p => p.ValorContabil);
            _valorAtividadeSujeitaContribuicaoSobreReceira.Value = movimento.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();
            // VL_REC_DEMAIS_ATIV defaults to 0. It is computed from the activities that are not
            // subject only when the period indicator is ReceitaRemuneracoesPagas.
            _valorAtividadeSujeitaContribuicaoSobreRemuneracao.Value = 0;

            if (_storeContrib.IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.ReceitaRemuneracoesPagas)
            {
                _valorAtividadeSujeitaContribuicaoSobreRemuneracao.Value = movimento.SomenteAtividadesNaoSujeitas(_storeContrib).CalculoReceita();
            }

            // INFO_COMPL is set to empty on every call, and no store value feeds it.
            _informacaoComplementar.Value = string.Empty;

            AppendLine(stringBuilder);
        }
    }
}
