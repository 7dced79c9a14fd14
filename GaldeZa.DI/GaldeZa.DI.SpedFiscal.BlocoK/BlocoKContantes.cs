/*
 * Holds the Bloco K register identifiers as string constants whose names equal their values, so
 * code can compare or emit register codes without repeating literals.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    /// <summary>
    /// Being const, each value is compiled into the calling code and can serve as a switch case
    /// label.
    /// </summary>
    public static class BlocoKContantes
    {
        public const string K200 = "K200";
        public const string K210 = "K210";
        public const string K215 = "K215";
        public const string K220 = "K220";
        public const string K230 = "K230";
        public const string K235 = "K235";
        public const string K250 = "K250";
        public const string K255 = "K255";
        public const string K260 = "K260";
        public const string K265 = "K265";
        public const string K270 = "K270";
        public const string K275 = "K275";
        public const string K280 = "K280";
        public const string K290 = "K290";
        public const string K291 = "K291";
        public const string K292 = "K292";
        public const string K300 = "K300";
        public const string K301 = "K301";
        public const string K302 = "K302";
    }
}
