/*
 * Holds the fixed strings for the DES Vitória code: situation labels, document kinds, bookkeeping
 * section names, service invoice model codes, declarer type codes and single-digit situation
 * codes.
 */
namespace GaldeZa.DI.DES.DESVitoria.Dominio
{
    public class ConstantesDESVitoria
    {
        /// <summary>
        /// These twelve labels are static fields, not const. Any code can reassign them at run
        /// time, and switch cases cannot use them the way they can use the const values below.
        /// </summary>
        public static string CANCELADO = "Cancelado";
        public static string DEPOSITO_JUDICIAL = "Depósito Judicial";
        public static string IMUNE = "Imune";
        public static string ISENTO = "Isento";
        public static string JA_TRIBUTADA = "Já Tributada";
        public static string LIMINAR_JUDICIAL = "Liminar Judicial";
        public static string NAO_INCIDENTE = "Não Incidente";
        public static string NORMAL = "Normal";

        public static string NOTA_FISCAL = "Nota Fiscal";
        public static string RECIBO = "Recibo";
        public static string RPA = "RPA";
        public static string RELATORIO = "Relatório";

        public const string ESCRITURACAO = "Escrituração";
        public const string SERVICO = "Serviço";
        public const string TOMADOS = "Tomados";
        public const string PRESTADOS = "Prestados";

        /// <summary>
        /// The model codes are strings because some are alphanumeric, such as "3A" and "3B", and
        /// because "03" must keep its leading zero.
        /// </summary>
        public const string NF_SERVICO_MODELO_3 = "03";
        public const string NF_SERVICO_MODELO_3A = "3A";
        public const string NF_SERVICO_AVULSA = "3B";
        public const string NF_SERVICO_ELETRONICA = "99";
        public const string NF_SERVICO_MODELO_55 = "55";
        public const string NF_SERVICO_MODELO_17 = "17";

        public const string TIPO_PRESTADOR = "DSP";
        public const string TIPO_TOMADOR = "DST";

        /// <summary>
        /// By name, each of these codes matches one situation label above. Cancelado, Isento and
        /// Normal have no code here.
        /// </summary>
        public const string VALOR_DEPOSITO_JUDICIAL = "1";
        public const string VALOR_IMUNE = "2";
        public const string VALOR_JATRIBUTADA = "3";
        public const string VALOR_LIMINAR_JUDICIAL = "4";
        public const string VALOR_NAO_INCIDENTE = "5";
    }
}
