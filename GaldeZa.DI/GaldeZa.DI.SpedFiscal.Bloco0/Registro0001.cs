/*
 * Writes the opening record of block 0 and then its children in this order: 0002, 0005, 0015,
 * 0100, and finally 0600, which is included only when the store's BlocoG flag is set.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Descrição: Abertura do Bloco 0.
    /// </summary>
    public class Registro0001 : RegistroAbertura
    {
        public Registro0001(IFiscalStore storeFiscal) : base("0001")
        {
            AddRecord(new Registro0002(storeFiscal));
            AddRecord(new Registro0005(storeFiscal));
            AddRecord(new Registro0015(storeFiscal));
            AddRecord(new Registro0100(storeFiscal));

            if (storeFiscal.BlocoG)
            {
                AddRecord(new Registro0600(storeFiscal));
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The opening line is written first, with 0 as the movement indicator argument, before
            // any child record.
            AppendLineIndicadorMovimento(stringBuilder, 0);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
