/*
 * Writes the opening record "0001": it emits its own line with a movement indicator of 0, then
 * appends every child record in Registros in list order.
 */
using GaldeZa.DI.Sef.Validacao;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0001 : RegistroAbertura
    {
        public Registro0001() : base("0001")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 0);
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        } 
    }
}
