/*
 * Writes the block F opening line with movement indicator 0, then lets each child record in
 * Registros append itself in order.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF001 : RegistroAbertura
    {
        public RegistroF001() : base("F001")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            base.AppendLineIndicadorMovimento(stringBuilder, 0);
            foreach (var item in Registros)
            {
                item.Append(stringBuilder);
            }
        }
    }
}
