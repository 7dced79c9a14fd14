/*
 * Writes the E block's opening line with its movement indicator, then has each record in Registros
 * append its own lines, passing an empty parent key.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE001 : RegistroAbertura
    {

        public RegistroE001() : base("E001") { }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder);
            foreach (var registros in Registros)
            {
                registros.Append(stringBuilder, new object[0]);
            }
        }
    }
}
