/*
 * Writes the record with code "14", laid out as a start month, a year, an end month and four
 * numeric amounts. The month and year fields use NumericoMesGiaMs and NumericoAnoGiaMs, while the
 * amounts use NumericoGiaMs like the other records. Append sets all seven values to null and then
 * emits the line, so no period or amount is filled in from the input data.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoSaldoEstimativa:RegistroGiaMs
    {
        public ApuracaoSaldoEstimativa() : base("14")
        {
            AddFields();
        }

        #region Campos
        /// <summary>
        /// The reference period is held as three fields in the order start month, year, end month,
        /// and AddFields registers them in that same order.
        /// </summary>
        private readonly NumericoMesGiaMs _mesInicioReferenciaEstimativa = new NumericoMesGiaMs("Gia_MesInicioReferenciaEstimativa", true);
        private readonly NumericoAnoGiaMs _anoReferenciaEstimativa = new NumericoAnoGiaMs("Gia_AnoReferenciaEstimativa", true);
        private readonly NumericoMesGiaMs _mesFinalReferenciaEstimativa = new NumericoMesGiaMs("Gia_MesFinalReferenciaEstimativa", true);
        private readonly NumericoGiaMs _somaImpostoRecolher = new NumericoGiaMs("Gia_SomaImpostoRecolher", 15, true, true, 2);
        private readonly NumericoGiaMs _somaEstimativaLancada = new NumericoGiaMs("Gia_SomaEstimativaLancada", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoEstimativaRecolher = new NumericoGiaMs("Gia_SaldoEstimativaRecolher", 15, true, true, 2);
        private readonly NumericoGiaMs _saldoEstimativaTransportar = new NumericoGiaMs("Gia_SaldoEstimativaTransportar", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_mesInicioReferenciaEstimativa);
            AddField(_anoReferenciaEstimativa);
            AddField(_mesFinalReferenciaEstimativa);
            AddField(_somaImpostoRecolher);
            AddField(_somaEstimativaLancada);
            AddField(_saldoEstimativaRecolher);
            AddField(_saldoEstimativaTransportar);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each call resets every field to null before AppendLine, so values set on a reused
            // instance are not carried into a later line.
            _mesInicioReferenciaEstimativa.Value = null;
            _anoReferenciaEstimativa.Value = null;
            _mesFinalReferenciaEstimativa.Value = null;
            _somaImpostoRecolher.Value = null;
            _somaEstimativaLancada.Value = null;
            _saldoEstimativaRecolher.Value = null;
            _saldoEstimativaTransportar.Value = null;
            AppendLine(stringBuilder);
        }
    }
}
