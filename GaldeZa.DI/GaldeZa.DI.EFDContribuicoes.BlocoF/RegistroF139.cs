/*
 * Declares the F139 record with two mandatory text fields, NUM_PROC (length 20) and IND_PROC
 * (length 1), registered in that column order. As an IRegistroMovimentoFilho, it can be handed to
 * RegistroF200's constructor as a child record.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF139 : Registro, IRegistroMovimentoFilho
    {
        readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, isMandatory: true);
        readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, isMandatory: true);

        public RegistroF139() : base("F139")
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
