/*
 * Shared DDS layout constants: S/N flags, the yyyyMM competence format, fixed prefeitura and
 * species codes, and one-letter document kinds.
 */
namespace GaldeZa.DI.DDS.Layout
{
    public class Const
    {
        public const string Sim = "S";
        public const string Nao = "N";
        public const string CompetenciaDateFormat = "yyyyMM";
        public const string CodigoDaPrefeitura = "NATA";
        public const string EspecieDeDDS = "EM";
        public const string NotaFiscal = "N";
        public const string Processo = "P";
        public const string Recibo = "R";
    }
}
