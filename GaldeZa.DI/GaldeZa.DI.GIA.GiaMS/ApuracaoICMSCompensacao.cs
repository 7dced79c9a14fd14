/*
 * Writes the record with code "13" as one line of nine numeric fields. The constructor registers
 * the fields with the RegistroGiaMs base through AddField. Append then sets their values and asks
 * the base to emit the line. Append sets every field to null before AppendLine, so no field gets a
 * value from the movements or the apuração data. The record only keeps its position and field
 * layout.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoICMSCompensacao:RegistroGiaMs
    {
        /// <summary>
        /// AddFields can run here because field initializers have already created the nine
        /// instances by the time the constructor body hands them to AddField.
        /// </summary>
        public ApuracaoICMSCompensacao() : base("13")
        {
            AddFields();
        }

        #region Campos
        /// <summary>
        /// All nine fields share the same NumericoGiaMs arguments and differ only by name. They are
        /// readonly, so every Append call on this instance reuses the same objects.
        /// </summary>
        private readonly NumericoGiaMs _valorCredito = new NumericoGiaMs("Gia_ValorCredito", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoCredorPeriodoAnterior = new NumericoGiaMs("Gia_SaldoCredorPeriodoAnterior", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoCredorProprio = new NumericoGiaMs("Gia_SaldoCredorProprio", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoCredorRecebidoTransferencia = new NumericoGiaMs("Gia_SaldoCredorRecebidoTransferencia", 15, true, true, 2);
        private readonly NumericoGiaMs _valorDebito = new NumericoGiaMs("Gia_ValorDebito", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoRecolherProprio = new NumericoGiaMs("Gia_ValorImpostoRecolherProprio", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoRecolherRecebidoTransferencia = new NumericoGiaMs("Gia_ValorImpostoRecolherRecebidoTransferencia", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoCredorTransportar = new NumericoGiaMs("Gia_SaldoCredorTransportar", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoRecolherCompensacao = new NumericoGiaMs("Gia_ValorImpostoRecolherCompensaca", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_valorCredito);
            AddField(_saldoCredorPeriodoAnterior);
            AddField(_saldoCredorProprio);
            AddField(_saldoCredorRecebidoTransferencia);
            AddField(_valorDebito);
            AddField(_valorImpostoRecolherProprio);
            AddField(_valorImpostoRecolherRecebidoTransferencia);
            AddField(_saldoCredorTransportar);
            AddField(_valorImpostoRecolherCompensacao);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each call overwrites all nine values with null. Whatever a field held from an
            // earlier call on this instance is therefore not written again.
            _valorCredito.Value = null;
            _saldoCredorPeriodoAnterior.Value = null;
            _saldoCredorProprio.Value = null;
            _saldoCredorRecebidoTransferencia.Value = null;
            _valorDebito.Value = null;
            _valorImpostoRecolherProprio.Value = null;
            _valorImpostoRecolherRecebidoTransferencia.Value = null;
            _saldoCredorTransportar.Value = null;
            _valorImpostoRecolherCompensacao.Value = null;

            // AppendLine is called only after every value is set, so the line it builds sees this
            // call's values.
            AppendLine(stringBuilder);
        }
    }
}
