/*
 * Writes the record with code "52", made of a numeric code field, a numeric value field and a text
 * field, registered in that order. Append sets all three to null before emitting the line, so
 * nothing from the input data reaches it.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoICMSDeducoes:RegistroGiaMs
    {
        public ApuracaoICMSDeducoes() : base("52")
        {
            AddFields();
        }

        #region Campos
        private readonly NumericoGiaMs _codigoEspecificacaoDeducao = new NumericoGiaMs("Gia_CodigoEspecificacaoDeducao", 2, true, true, 0);
        private readonly NumericoGiaMs _valorDeducaoEspecificada = new NumericoGiaMs("Gia_ValorDeducaoEspecificada", 15, true, true, 2);
        /// <summary>
        /// Unlike the two numeric fields, this text field passes false for both flags and null as
        /// its last argument.
        /// </summary>
        private readonly AlphaGiaMs _numeroCertificado = new AlphaGiaMs("Gia_NumeroCertificado", 40, false, false, null);

        private void AddFields()
        {
            AddField(_codigoEspecificacaoDeducao);
            AddField(_valorDeducaoEspecificada);
            AddField(_numeroCertificado);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _codigoEspecificacaoDeducao.Value = null;
            _valorDeducaoEspecificada.Value = null;
            _numeroCertificado.Value = null;
            AppendLine(stringBuilder);
        }
    }
}
