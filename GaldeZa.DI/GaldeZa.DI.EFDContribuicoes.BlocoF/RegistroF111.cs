/*
 * Declares the F111 record with two fields, NUM_PROC and IND_PROC, registered in that order. It
 * implements IRegistroMovimentoFilho, so it can be passed in the child list that F100 and F120 add
 * to their Registros.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF111 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true, null);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true, null);

        /// <summary>
        /// Takes no dependencies, unlike the parent records, which receive the store.
        /// </summary>
        public RegistroF111() : base("F111")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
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
