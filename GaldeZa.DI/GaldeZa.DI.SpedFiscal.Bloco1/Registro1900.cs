/*
 * Writes record 1900 lines from the store's ResumoApuracaoSubApuracao rows, one per distinct pair
 * of UF and IndApuracaoICMSId that has activity, each followed by its child records' lines. The
 * first row of each pair supplies the indicator and the description. The rows of that pair with at
 * least one positive amount are passed to every child in list order. A pair whose rows are all
 * zero or negative produces neither the parent line nor any child line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1900 : Registro
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// Drives the children from Append; the same objects are also added to the base Registros
        /// after the fields.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _indicadorApuracaoIcms = new Alpha("IND_APUR_ICMS", 1, false, false);

        private readonly Alpha _descricaoComplementar = new Alpha("DESCR_COMPL_OUT_APUR", 255, false, false);

        #endregion

        public Registro1900(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1900")
        {
            _fiscalStore = fiscalStore;

            _registrosFilhos = registrosFilhos;

            AddFields();

            registrosFilhos.ForEach(c => { Registros.Add(c); });
        }

        private void AddFields()
        {
            AddField(_indicadorApuracaoIcms);
            AddField(_descricaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Because UF is part of the key, two UFs that share an indicator give two lines with
            // the same IND_APUR_ICMS. The description comes from the group's first row only.
            foreach (var periodoResumo in _fiscalStore.ResumoApuracaoSubApuracao.GroupBy(c => new { c.UF, c.IndApuracaoICMSId }).Select(g => g.First()))
            {
                _indicadorApuracaoIcms.Value = periodoResumo.IndApuracaoICMSId;
                _descricaoComplementar.Value = periodoResumo.ApuracaoDescricao;

                // Re-scans the whole store for the current pair and keeps rows with any of the
                // twelve amounts above zero. Example: a pair with one all-zero row and one row
                // whose ValorImpostoRecolher is 10 passes only the second row to the children.
                var RegistroSubApuracao = _fiscalStore.ResumoApuracaoSubApuracao
                                        .Where(c => c.UF == periodoResumo.UF && c.IndApuracaoICMSId == periodoResumo.IndApuracaoICMSId).ToList()
                                        .Where(c => c.ValorDebitoMovFiscal > 0
                                                   || c.ValorAjusteDebito > 0
                                                   || c.ValorEstornoCredito > 0
                                                   || c.ValorCreditoMovFiscal > 0
                                                   || c.ValorAjusteCredito > 0
                                                   || c.ValorEstornoDebito > 0
                                                   || c.ValorSaldoCredorAnterior > 0
                                                   || c.ValorSaldoApuracao > 0
                                                   || c.ValorDeducoesApuracao > 0
                                                   || c.ValorImpostoRecolher > 0
                                                   || c.ValorSaldoCredorTransp > 0
                                                   || c.ValorDebitoEspecial > 0).ToList()
                                       ?? new List<ApuracaoPeriodoResumo>();

                // The parent line is appended before the children run so that their lines follow
                // it.
                if (RegistroSubApuracao.Any())
                {
                    AppendLine(stringBuilder);

                    foreach (var filho in _registrosFilhos)
                    {
                        filho.Append(stringBuilder, RegistroSubApuracao);
                    }
                }
            }
        }
    }
}
