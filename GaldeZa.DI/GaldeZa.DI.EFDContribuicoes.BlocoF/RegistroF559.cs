/*
 * Defines the F559 record with two alphanumeric fields, NUM_PROC and IND_PROC, registered in the
 * constructor. It implements IRegistroMovimentoFilho, the type RegistroF550's constructor accepts
 * as child records.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Collections.Generic;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF559 : Registro, IRegistroMovimentoFilho
    {

        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroF559()
            : base("F559")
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
