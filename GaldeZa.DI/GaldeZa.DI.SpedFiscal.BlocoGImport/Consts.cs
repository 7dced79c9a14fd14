/*
 * Holds the shared parsing constants: the date layout, the delimiter used by the record
 * attributes, and the G125 movement types.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    public class Consts
    {
        public const string DateFormat = "ddMMyyyy";
        public const string Delimiter = "|";

        public static string[] TipoMovimentoG125ComRegistroFilho = new string[] { "IM", "IA", "MC" };
    }
}
