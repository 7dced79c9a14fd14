/*
 * Defines the F211 record as two optional fixed-width text fields, a 20-character process number
 * and a 1-character process indicator, registered under code "F211" when the object is built.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF211: Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly Sped.Campos.Alpha _identificacaoProcesso = new Sped.Campos.Alpha(name: "NUM_PROC", length: 20, isMandatory: false, isFixed: true);
        private readonly Sped.Campos.Alpha _indicadorOrigemProcesso = new Sped.Campos.Alpha(name: "IND_PROC", length: 1, isMandatory: false, isFixed: true);

        public RegistroF211()
            : base("F211")
        {
            AddiFields();
        }

        /// <summary>
        /// The process number is registered before the indicator, which fixes their relative order
        /// in the base's field list.
        /// </summary>
        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {

        }

    }
}
