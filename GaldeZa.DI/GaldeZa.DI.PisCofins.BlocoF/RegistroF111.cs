/*
 * Defines the F111 record with a process-number field and a process-origin field, registered under
 * F100. Both Append overloads are empty, so it writes no lines.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    /// <summary>
    /// Processo Referenciado
    /// </summary>
    public class RegistroF111 : Registro,IRegistroMovimentoFilho
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroF111() : base("F111")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        /// <summary>
        /// The movement list is ignored, and calling this method leaves the builder unchanged.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// Also empty, so the generic path writes nothing either.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }
    }
}
