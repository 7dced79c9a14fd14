/*
 * Builds the GIA-MS record with code "04" from six numeric fields, arranged as X and Y pairs of
 * rate, base and ICMS value. Append sets each field to zero rather than null and then writes the
 * line through the inherited AppendLine.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class DiferencialAliquotas : RegistroGiaMs
    {
        /// <summary>
        /// The two rate fields use 5 as their second argument, where the base and ICMS fields use
        /// 15; all six share (true, true, 2) otherwise.
        /// </summary>
        private readonly NumericoGiaMs _valorAliquotaX = new NumericoGiaMs("Gia_ValorAliquotaX", 5, true, true, 2);
        private readonly NumericoGiaMs _valorAliquotaY = new NumericoGiaMs("Gia_ValorAliquotaY", 5, true, true, 2);
        private readonly NumericoGiaMs _valorBaseCalculoX = new NumericoGiaMs("Gia_ValorBaseCalculoX", 15, true, true, 2);
        private readonly NumericoGiaMs _valorBaseCalculoY = new NumericoGiaMs("Gia_ValorBaseCalculoY", 15, true, true, 2);
        private readonly NumericoGiaMs _valorIcmsX = new NumericoGiaMs("Gia_ValorIcmsx", 15, true, true, 2);
        private readonly NumericoGiaMs _valorIcmsY = new NumericoGiaMs("Gia_ValorIcmsY", 15, true, true, 2);

        public DiferencialAliquotas() : base("04")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoGiaMs>(_valorAliquotaX);
            AddField<NumericoGiaMs>(_valorAliquotaY);
            AddField<NumericoGiaMs>(_valorBaseCalculoX);
            AddField<NumericoGiaMs>(_valorBaseCalculoY);
            AddField<NumericoGiaMs>(_valorIcmsX);
            AddField<NumericoGiaMs>(_valorIcmsY);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The fields receive 0d rather than null as in the other records, so the values
            // written are explicit zeros; this happens on every call.
            _valorAliquotaX.Value = 0d;
            _valorAliquotaY.Value = 0d;
            _valorBaseCalculoX.Value = 0d;
            _valorBaseCalculoY.Value = 0d;
            _valorIcmsX.Value = 0d;
            _valorIcmsY.Value = 0d;
            // Runs after all six fields are set to zero.
            AppendLine(stringBuilder);
        }
    }
}
