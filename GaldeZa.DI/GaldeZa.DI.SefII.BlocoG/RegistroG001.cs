/*
 * Writes the G001 opening record: the movement-indicator line comes first, then each record in
 * Registros appends itself to the same builder in list order. The chaveRegistroSuperior arguments
 * are not used.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoG
{
    // ReSharper disable once InconsistentNaming
    public class RegistroG001 : RegistroAbertura
    {
        public RegistroG001()
            : base("G001")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}
