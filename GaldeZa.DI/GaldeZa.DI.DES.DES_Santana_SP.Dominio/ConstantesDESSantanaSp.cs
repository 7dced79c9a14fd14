/*
 * Codes and labels for the Santana DES layout: record type identifiers, section captions for taken
 * and provided services, invoice model codes, location and country markers, payment condition
 * texts, user column names paired with their captions, municipality markers, and IBGE codes. Text
 * labels and codes sit side by side, so each constant should be compared only in the context it
 * belongs to.
 */
namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio
{
    public class ConstantesDESSantanaSp
    {
        /// <summary>
        /// The four record type codes are static fields, not const, so they cannot be used as case
        /// labels or attribute arguments.
        /// </summary>
        public static string Tipo_Cabecalho ="1";
        public static string Registro_Nota_Fiscal = "2";
        public static string Registro_Item_Servico_NF = "3";
        public static string Registro_Tomador_Servico =  "4";

        public const string Tomador = "Tomados";
        public const string Escrituracao = "Escrituração";
        public const string Servico = "Serviço";
        public const string Tomadores = "Serviços Tomados";
        public const string TomadorNf = "Registro de Nota Fiscal";
        public const string TomadorItemNf = "Registro de Item da Nota Fiscal";

        public const string Prestador = "Prestados";
        public const string Prestadores = "Serviços Prestados";
        public const string PrestadorNf = "Prestador de Nota Fiscal";
        public const string registroItemNF = "Prestador de Nota Fiscal";

        /// <summary>
        /// Model codes are strings so that leading zeros such as in 03 are kept.
        /// </summary>
        public const string NF_Servico_Modelo_3 = "03";
        public const string NF_Servico_Modelo3A = "3A";
        public const string NF_Servico_Avulsa = "3B";
        public const string NF_Servico_Eletronica = "99";
        public const string NF_Servico_Nf_e = "55";
        public const string NF_Servico_Modelo17 = "17";

        public const int LocalPrestacaoEstado = 1;
        public const int LocalPrestacao = 0;

        public const string CodigoPaisBrasil = "1058";
        public const string LocalBrasil = "BR";
        public const string CnpjExterior = "EXT";
        public const string SemCnpjECpf = "SEM";

        public const string PagamentoVista = "A VISTA ou na Data vencimento da fatura";
        public const string PagamentoPrazo = "A Prazo";
        public const string PagamentoContraApresentacao = "Contra Apresentação";
        public const string PagamentoContrato = "Conforme Contrato";
        public const string PagamentoParcelas = "Número de parcelas";

        /// <summary>
        /// Each user column name is followed by the caption shown for it.
        /// </summary>
        public const string ColunaSitResp = "U_TX_SitResp";
        public const string SituacaoEspDeResponsabilidade = "Situação Esp. de Responsabilidade";

        public const string ColunaSn = "U_TX_SN";
        public const string SimplesNacional = "Simples Nacional";

        public const string MunicipioSantana = "Santana";
        /// <summary>
        /// Location markers are kept as strings, not ints.
        /// </summary>
        public const string EstabelecidoNoMunicipio = "1";
        public const string OutroMunicipio = "2";
        public const string ServicoNoExterior = "5";
        public const string UfBrasilia = "DF";

        public const string CfopValidadoServico55 = "2933";
        public const string CodigoMunicipioIbgeSantanaParnaiba = "3547304";

        /// <summary>
        /// Seven characters, the same length as the IBGE code above.
        /// </summary>
        public const string Exterior = "9999999";
    }
}
