/*
 * Declares the D609 record with two alphanumeric fields, a process number up to 20 characters and
 * a one-character process origin indicator. Both are added to the record, in that order, when it
 * is constructed.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD609 : Registro
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);

        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public RegistroD609() : base("D609")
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
    }
}
