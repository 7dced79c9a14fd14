/*
 * Writes the C001 line through AppendLineIndicadorMovimento with indicator 0, then appends each
 * record in Registros in order.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC001 : RegistroAbertura
    {
        public RegistroC001() : base("C001")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 0);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}
