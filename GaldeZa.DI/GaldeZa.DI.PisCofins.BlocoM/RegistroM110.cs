/*
 * Declares the layout of an M110 record: six field objects, including a date field, registered
 * with the base Registro in the constructor in the order of the AddField calls. Like M105 it is an
 * IRegistroMovimentoFilho with an Append overload that takes a list of Movimento.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM110 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1, false, true);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ", 19, true, false, 2);
        private readonly Alpha _codigoAjuste = new Alpha("COD_AJ", 2);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF");

        /// <summary>
        /// Needs no store; data can only come in through the Append arguments.
        /// </summary>
        public RegistroM110() : base("M110")
        {
            AddiFields();
        }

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
