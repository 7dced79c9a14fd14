/*
 * Format and delimiter constants that the FileHelpers record attributes use; every record layout
 * is split on Delimiter.
 */
namespace GaldeZa.DI.FCI.DataImport
{
    public class Consts
    {
        public const string DateFormat = "ddMMyyyy";
        public const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";
        public const string Delimiter = "|";

    }
}
