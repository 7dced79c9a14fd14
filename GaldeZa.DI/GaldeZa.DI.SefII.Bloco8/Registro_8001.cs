/*
 * Opens block 8: writes the opening line with movement indicator 0, then appends every register in
 * Registros in list order, passing no parent key.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8001 : RegistroAbertura
    {
        public Registro8001() : base("8001")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 0);
            foreach (IRegistro registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
