/*
 * Declares the two D309 fields, the process number and the process origin indicator. The
 * constructor registers them with the base Registro under code D309, and the order of the AddField
 * calls is the order in which the base class receives them.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    /// <summary>
    /// 2.7.29 - Registro D309: Processos Referenciados
    /// </summary>

    public class RegistroD309 : Registro
    {
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);


        public RegistroD309() : base("D309")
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
