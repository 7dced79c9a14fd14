/*
 * Declares the F559 record with its NUM_PROC and IND_PROC fields, which are registered in that
 * order when it is built. Neither Append overload writes anything.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF559 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true, null);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true, null);

        public RegistroF559() : base("F559")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Accepts the parent record's movement list but leaves both fields as they are.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
