/*
 * Writes the record with code "51", holding a numeric code and a numeric value. Both are
 * registered in the constructor and reset to null in Append before the line is emitted, so no
 * movement data reaches this record.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoICMSOutrosCreditos:RegistroGiaMs
    {
        public ApuracaoICMSOutrosCreditos() : base("51")
        {
            AddFields();
        }

        #region Campos
        private readonly NumericoGiaMs _codigoEspecificacaoCredito = new NumericoGiaMs("Gia_CodigoEspecificacaoCredito", 2, true, true, 0);
        private readonly NumericoGiaMs _valorCreditoEspecificado = new NumericoGiaMs("Gia_ValorCreditoEspecificado", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_codigoEspecificacaoCredito);
            AddField(_valorCreditoEspecificado);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Clearing both values on each call keeps a reused instance from repeating an earlier
            // line's values.
            _codigoEspecificacaoCredito.Value = null;
            _valorCreditoEspecificado.Value = null;
            AppendLine(stringBuilder);
        }
    }
}
