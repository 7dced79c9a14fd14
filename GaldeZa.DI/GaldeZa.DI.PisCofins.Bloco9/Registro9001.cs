/*
 * Opening record 9001 of block 9. It keeps one child record, registered in the constructor, and
 * its Append writes its own indicator line with the value 0 before delegating to that child.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Bloco9
{
    public class Registro9001 : RegistroAbertura
    {
        private readonly IRegistro _registroFilho;

        public Registro9001(IRegistro registroFilho) : base("9001")
        {
            _registroFilho = registroFilho;
            AddRecord(registroFilho);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 0);
            _registroFilho.Append(stringBuilder);
        }
    }
}
