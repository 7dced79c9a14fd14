/*
 * Declares register C499 with a process number field of 20 characters and a process origin
 * indicator of 1 character, both registered in the constructor. Its Append override writes nothing
 * to the builder.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC499 : Registro
    {
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC499() : base("C499")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
