/*
 * Writes one line of record 8165. Its five numeric fields are filled from the ICMS summary held by
 * the shared IStoreSef, except the last, which is a fixed zero. The constructor registers the
 * fields with the base Registro once. Only the list-based Append writes output; the params
 * overload throws NotSupportedException, so the record is reached as an IRegistroMovimentoFilho
 * child.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Créditos acumulados provenientes de período(s) anterior(es)
    /// </summary>
    public class Registro8165 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _valorCreditoPeriodoAnterior = new Numerico("VL_REM", 1);

        private readonly Numerico _valorCreditoPeriodoAtual = new Numerico("VL_ACUM", 1);

        private readonly Numerico _valorCreditoDisponivel = new Numerico("VL_PU", 1);

        private readonly Numerico _valorCreditoAcumulado = new Numerico("VL_TUT", 1);

        private readonly Numerico _valorCreditoAcumuladoRestante = new Numerico("VL_SLD", 1);

        public Registro8165(IStoreSef storeSef) : base("8165")
        {
            _storeSef = storeSef;
            // The fields are registered once here; each later Append only overwrites their Value
            // before calling AppendLine.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorCreditoPeriodoAnterior);
            AddField(_valorCreditoPeriodoAtual);
            AddField(_valorCreditoDisponivel);
            AddField(_valorCreditoAcumulado);
            AddField(_valorCreditoAcumuladoRestante);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // All values come from _storeSef.ResumoApuracaoIcms. The movimentos argument is not
            // read.
            _valorCreditoPeriodoAnterior.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            _valorCreditoPeriodoAtual.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoCredorTransp;
            _valorCreditoDisponivel.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            _valorCreditoAcumulado.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoApuracao;
            // VL_SLD is set to zero on every call, whatever the summary holds.
            _valorCreditoAcumuladoRestante.Value = decimal.Zero;

            AppendLine(stringBuilder);
        }
    }
}
