/*
 * Defines record F569 on a base coded F569, with the same two process fields as D609: NUM_PROC at
 * width 20 and IND_PROC at width 1. Unlike D609 it takes no store, and its movement overload of
 * Append does not keep the list it receives.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF569 : Registro, IRegistroMovimentoFilho
    {
        private readonly Campos.Alpha _identificacaoProcesso = new Campos.Alpha("NUM_PROC", 20, false, true);
        private readonly Campos.Alpha _indicadorOrigemProcesso = new Campos.Alpha("IND_PROC", 1, false, true);

        public RegistroF569() : base("F569")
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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
