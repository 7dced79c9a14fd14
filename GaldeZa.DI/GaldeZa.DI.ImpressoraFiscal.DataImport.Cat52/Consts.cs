/*
 * Shared string constants for the Cat52 import. They cover the date format and blank-date default
 * used by the record classes' converters, and the three-character record codes that start each
 * line, E00 through E21. They also hold fixed code values for item situations, CST, CFOP,
 * sub-codes, ECF defaults, model and layout. All are C# consts, so their values are compiled into
 * any code that uses them.
 */
namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    internal class Consts
    {
        /// <summary>
        /// Eight digits, year, month, day; the record classes pass it to FileHelpers' date
        /// converter.
        /// </summary>
        public const string DateFormat = "yyyyMMdd";
        public const string TimeFormat = "hhmmss";
        public const string SituacaoItemCancelado = "02";
        public const string SituacaoItemInutilizado = "05";
        public const string SituacaoItemNormal = "00";
        public const string StatCancelado = "135";
        public const string StatInutilizado = "102";
        public const string CancelamentoHomologado = "101";
        public const string UnidadePadrao = "UN";
        /// <summary>
        /// These CST values have three characters, while Cat52Setting's save check accepts at most
        /// two, so a setting can hold only the last two.
        /// </summary>
        public const string CstIcmsSt = "060";
        public const string CstIcmsIsento = "040";
        public const string CstIcmsIntegral = "000";
        public const string CstIcmsReducaoBaseCalculo = "020";
        public const string CstItemServico = "041";
        public const string CstPisCofinsIsento = "07";
        public const string CfopComSt = "5405";
        public const string CfopSemSt = "5102";
        public const string CfopItemServico = "5933";
        public const string EcfAgenciaPadrao = "123";
        public const string EcfModeloPadrao = "2D";
        public const string SubCodigoTributadoIcms = "T";
        public const string SubCodigoTributadoIss = "S";
        public const string SubCodigoIcmsSt = "F";
        public const string SubCodigoIcmsIsento = "I";
        public const string SubCodigoIcmsNaoIncidencia = "N";
        /// <summary>
        /// Parsed as the value of a blank date field in the E12 and E16 records.
        /// </summary>
        public const string DateTimeDefaultString = "2000-1-1";
        public const string E00_IdentificacaoSoftwareHouse = "E00";
        public const string E01_IdentificacaoEcf = "E01";
        public const string E02_IndenticicaoAtualContribuinteUsuario = "E02";
        public const string E12_RelacaoReducaoZ = "E12";
        public const string E13_DetalheReducaoZ = "E13";
        public const string E14_CupomFiscal = "E14";
        public const string E15_DetalheCupomFiscal = "E15";
        public const string E16_DemaisDocumentos = "E16";
        public const string E21_MeioPagamento = "E21";
        public const string ModeloNfce = "65";
        public const string Layout02 = "02.00.00";
    }
}
