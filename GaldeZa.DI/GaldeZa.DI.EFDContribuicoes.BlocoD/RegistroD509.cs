/*
 * Declares a D509 record with two alphanumeric fields, NUM_PROC (width 20) and IND_PROC (width 1).
 * The constructor registers them in that order.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD509 : Registro
    {
        public RegistroD509() : base("D509")
        {
            AddiFields();
        }

        readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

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
