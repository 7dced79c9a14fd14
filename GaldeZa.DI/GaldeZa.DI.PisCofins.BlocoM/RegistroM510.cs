/*
 * Defines the M510 record layout as six fields: four text, one numeric value and one NumericoData
 * date. The constructor registers them in declaration order, which fixes the column order. The
 * class implements IRegistroMovimentoFilho, with an Append overload taking a List of Movimento
 * next to the params-based override.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM510 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _indicadorAjuste = new("IND_AJ", 1, false, true);
        private readonly Numerico _valorAjuste = new("VL_AJ", 19, true, false);
        private readonly Alpha _codigoAjuste = new("COD_AJ", 2);
        private readonly Alpha _numeroDocumento = new("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new("DESCR_AJ", 255);
        /// <summary>
        /// DT_REF is the only date-typed field of this record.
        /// </summary>
        private readonly NumericoData _dataReferenciaAjuste = new("DT_REF", false);

        public RegistroM510() : base("M510")
        {
            AddiFields();
        }

        /// <summary>
        /// Registration order here is the column order; DT_REF comes last.
        /// </summary>
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
