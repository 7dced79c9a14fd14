/*
 * Holds the string constants of the DCTF layout: record identifiers R01 to R31, other group keys,
 * zero-padded two-digit codes 01 through 13, and the periodicity names.
 */
namespace GaldeZa.DI.DCTF.Layout
{
    public class Constantes
    {
        public const string RG_R01 = "R01";
        public const string RG_R02 = "R02";
        public const string RG_R03 = "R03";
        public const string RG_R10 = "R10";
        public const string RG_R11 = "R11";
        public const string RG_R12 = "R12";
        public const string RG_R20 = "R20";
        public const string RG_R30 = "R30";
        public const string RG_R31 = "R31";
        public const string RG_CREDITO_DEBITO = "CRED_DEB";
        public const string RG_TRIMESTRE_ANTERIOR = "TrimAnter";
        /// <summary>
        /// These codes are fixed-width two-character strings, so "01" and "1" are different values.
        /// </summary>
        public const string Irpj = "01";
        public const string Irrf = "02";
        public const string Ipi = "03";
        public const string Iof = "04";
        public const string Csll = "05";
        public const string PisPasep = "06";
        public const string Cofins = "07";
        public const string Cpmf = "08";
        public const string Cide = "09";
        public const string Ret = "10";
        public const string Csrf = "11";
        public const string Cosif = "12";
        public const string Cpss = "13";
        public const string RG_DADOS_PROCESSO = "DadProc";

        #region Constantes Quotas

        /// <summary>
        /// DctfHelper.GetMesPeridiocidade compares periodicities to Mensal, Diaria and Decendial by
        /// exact, case-sensitive equality. Diaria's accented spelling must therefore match the
        /// table text, or the date is turned into a quarter. GetPeriodicidade also falls back to
        /// Mensal.
        /// </summary>
        public const string Trimestral = "Trimestral";
        public const string Mensal = "Mensal";
        public const string Diaria = "Diária";
        public const string Decendial = "Decendial";
        public const string Quinzenal = "Quinzenal";

        #endregion
    }
}
