/*
 * Writes M225 detail lines from a list of PisCofinsM225 items passed in as the first element of
 * registros. Each item overwrites the eight field objects in turn and is emitted with AppendLine.
 * A minimum DateTime operation date is written as no date.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM225 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _detalhamentoValor = new Numerico("DET_VALOR_AJ", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis  = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _detalhamentoBaseCredito = new Numerico("DET_BC_CRED", 19, true, false, 3);
        private readonly Numerico _aliquota = new Numerico("DET_ALIQ", 8, true, false, 4);
        private readonly NumericoData _dataOperacao = new NumericoData("DT_OPER_AJ", false);
        private readonly Alpha _descricaoAjuste = new Alpha("DESC_AJ", 255);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 255);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        public RegistroM225(IContribStore storeContrib) : base("M225")
        {
            _storeContrib = storeContrib;
            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField(_detalhamentoValor);
            AddField(_cstPis);
            AddField(_detalhamentoBaseCredito);
            AddField(_aliquota);
            AddField(_dataOperacao);
            AddField(_descricaoAjuste);
            AddField(_codigoContaContabil);
            AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only the first element is inspected; it must be a List<PisCofinsM225>, otherwise
            // nothing is written. An empty registros makes First throw InvalidOperationException.
            // A null first element fails the type test and returns quietly.
            if (!(registros.First() is List<PisCofinsM225> movimentos))
                return;

            // Each iteration replaces all eight field values, so no value carries over from the
            // previous item.
            foreach (var movimentoBloco in movimentos)
            {
                _detalhamentoValor.Value = movimentoBloco.DetalhamentoValorContribuicao;
                _cstPis.Value = movimentoBloco.CSTPIS;
                _detalhamentoBaseCredito.Value = movimentoBloco.DetalhamentoBaseCalculo;
                _aliquota.Value = movimentoBloco.DetalhamentoAliquota;

                // DateTime.MinValue, the default for an unset DateTime, is taken as no operation
                // date. It is stored as null rather than passed on as a real date.
                if (movimentoBloco.DataOperacao == System.DateTime.MinValue)
                {
                    _dataOperacao.Value = null;
                }
                else
                {
                    _dataOperacao.Value = movimentoBloco.DataOperacao;
                }

                _descricaoAjuste.Value = movimentoBloco.Descricao;
                _codigoContaContabil.Value = movimentoBloco.ContaContabil;
                _informacaoComplementar.Value = movimentoBloco.InformacaoComplementar;

                AppendLine(stringBuilder);
            }
        }
    }
}
