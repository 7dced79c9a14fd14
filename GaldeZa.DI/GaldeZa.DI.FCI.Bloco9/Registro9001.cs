/*
 * Opening record 9001 that wraps the one child passed to its constructor: Append writes the 9001
 * line and then the child's lines, so the child always follows it.
 */
using GaldeZa.DI.Sped;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco9
{
    public class Registro9001 : Registro
    {
        public Registro9001(IRegistro registroFilho) : base("9001")
        {
            AddRecord(registroFilho);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);

            foreach (IRegistro registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
