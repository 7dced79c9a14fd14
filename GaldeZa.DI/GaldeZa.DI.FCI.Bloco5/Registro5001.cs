/*
 * Writes the 5001 record line first, then has each child record in Registros append its own lines,
 * so the children always come after the 5001 line.
 */
using GaldeZa.DI.Sped;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco5
{
    public class Registro5001 : Registro
    {
        public Registro5001() : base("5001")
        {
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
