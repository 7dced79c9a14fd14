/*
 * Opening register of block 9. It writes its own line with the movement indicator fixed at 1, then
 * delegates to the wrapped register. That register is also registered as a child through
 * AddRecord.
 */
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco9
{
    public class Registro9001 : RegistroAbertura
    {
        private readonly IRegistro _registroLocal;

        public Registro9001(IRegistro registroLocal) : base("9001")
        {
            _registroLocal = registroLocal;
            this.NewLineCharacter = "\r\n";
            this.AddRecord(registroLocal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 1);
            _registroLocal.Append(stringBuilder);
        }
    }
}
