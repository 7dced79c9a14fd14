/*
 * Builds record 21, a single line that identifies the declaring entity and the period, read from
 * the store when Append runs. The constructor registers sixteen fields in column order. Append
 * copies values from the store's Entidade and flag properties into those fields, fixes quadro at
 * "00" and four flags at 1, then calls AppendLine once. The instance holds no movement list, so
 * its line does not depend on movement data.
 */
using GaldeZa.DI.GIA.Campos;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro21 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _inscricaoEstadual = new NumericoCodigoIdentificacaoGiaSp("Numero Inscricao", 9, true);
        private readonly AlphaGiaSp _razaoSocial = new AlphaGiaSp("Razao Social", 50, false, true);
        /// <summary>
        /// Given the MMyyyy pattern, the period renders as a two-digit month followed by a
        /// four-digit year. It is taken from DataInicio alone.
        /// </summary>
        private readonly NumericoPeriodoGiaSp _dataPeriodo = new NumericoPeriodoGiaSp("Data Perido", true, "MMyyyy");
        private readonly NumericoGiaSp _tipoDeclaracao = new NumericoGiaSp("tipo declaracao", 1, true, true);
        private readonly NumericoGiaSp _regimeApuracao = new NumericoGiaSp("regime Apuracao", 1, true, true);

        private readonly NumericoGiaSp _porteEmpresa = new NumericoGiaSp("porte empresa", 1, true, true);

        private readonly NumericoGiaSp _apuracaoConsolidada = new NumericoGiaSp("consolidada", 1, true, true);
        private readonly NumericoGiaSp _apuracaoCentralizada = new NumericoGiaSp("apuracao Centralizada", 1, true, true);

        private readonly NumericoGiaSp _transferenciaCredito = new NumericoGiaSp("transferencia", 1, true, true);

        private readonly NumericoGiaSp _creditoPresumido = new NumericoGiaSp("presumido", 1, true, true);
        private readonly NumericoGiaSp _creditoIncentivo = new NumericoGiaSp("Incentivo", 1, true, true);

        private readonly NumericoGiaSp _movimentoDime = new NumericoGiaSp("movimento", 1, true, true);

        private readonly NumericoGiaSp _subistitutoTributario = new NumericoGiaSp("substituto", 1, true, true);

        private readonly NumericoGiaSp _escritaContabil = new NumericoGiaSp("escrita", 1, true, true);

        private readonly NumericoGiaSp _qtdeFuncionarios = new NumericoGiaSp("funcionarios", 5, true, true);


        public Registro21(IDimeStore dimeStore) : base("21")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            // Columns follow this registration order, not the assignment order in Append.
            // Consolidada comes before centralizada here even though Append sets centralizada
            // first, so reorder only with the record layout in mind.
            AddField(_quadro);
            AddField(_inscricaoEstadual);
            AddField(_razaoSocial);
            AddField(_dataPeriodo);
            AddField(_tipoDeclaracao);
            AddField(_regimeApuracao);
            AddField(_porteEmpresa);
            AddField(_apuracaoConsolidada);
            AddField(_apuracaoCentralizada);
            AddField(_transferenciaCredito);
            AddField(_creditoPresumido);
            AddField(_creditoIncentivo);
            AddField(_movimentoDime);
            AddField(_subistitutoTributario);
            AddField(_escritaContabil);
            AddField(_qtdeFuncionarios);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dimeStore.Entidade;
            _quadro.Value = "00";
            // The state registration passes through NoSimbols before going into a nine-position
            // field. A null Entidade throws here, before AppendLine writes anything.
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _razaoSocial.Value = entidade.RazaoSocial;

            _dataPeriodo.Value = _dimeStore.DataInicio;

            _tipoDeclaracao.Value = _dimeStore.TipoDeclaracaoEnum;
            _regimeApuracao.Value = _dimeStore.RegimeApuracaoEnum;

            // Company size, centralized apuration, presumed credit and incentive credit are
            // written as the constant 1, whatever the store holds.
            _porteEmpresa.Value = 1;

            _apuracaoCentralizada.Value = 1;
            _apuracaoConsolidada.Value = _dimeStore.ApuracaoConsolidadaEnum;

            _transferenciaCredito.Value = _dimeStore.TransferenciaCreditoPeriodoEnum;

            _creditoPresumido.Value = 1;
            _creditoIncentivo.Value = 1;

            _movimentoDime.Value = _dimeStore.PossuiMovimentoEnum;

            _subistitutoTributario.Value = _dimeStore.SubstitutoTributarioEnum;

            _escritaContabil.Value = _dimeStore.EscritaContabilEnum;

            // Every field is reassigned before AppendLine, so a repeated Append reflects the
            // store's current values and not those of an earlier call.
            _qtdeFuncionarios.Value = _dimeStore.QuantidadeFuncionarios;
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
