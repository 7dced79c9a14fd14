/*
 * Declares the C609 record with two fields, NUM_PROC of 20 characters and IND_PROC of 1, but its
 * Append has an empty body, so it writes no line for any key.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC609 : Registro
    {
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroC609() : base("C609")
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
