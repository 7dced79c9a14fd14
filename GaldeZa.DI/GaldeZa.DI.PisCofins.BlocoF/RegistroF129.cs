/*
 * Declares register F129 with two Alpha fields, NUM_PROC and IND_PROC, which the constructor
 * registers with the base Registro in that order. It implements IRegistroMovimentoFilho, so it can
 * be passed to RegistroF200's constructor, which adds it to that register's child list.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF129 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true, null);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true, null);

        public RegistroF129() : base("F129")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
