/*
 * Holds the fixed values the DES Jundiai code compares against: section titles, note model codes,
 * country and document markers, payment wording, column names and labels, yes/no letters, place
 * codes and municipality codes. Every member is const, so C# copies each value into the calling
 * code at compile time. A change here only reaches other assemblies once they are rebuilt.
 */
namespace GaldeZa.DI.DES.DesJundiai.Dominio
{
    public class ConstantesDesJundiai
    {
        public const string Escrituracao = "Escrituração";
        public const string Layout = "Layout Interface";
        public const string Prestador = "Serviços Prestados";
        public const string Tomadores = "Serviços Tomados";
        public const string PretadoParaPessoaFisica = "Prestados para pessoa Fisica";
        public const string PrestadoParaPessoaJuridica = "Prestados para pessoa Juridica";
        public const string PrestadoParaTomadorForaDoPais = "Prestados para tomadores fora do pais";
        public const string TomadorDePrestadorResidentePaisComNota = "Tomados de prestadores nacionais";
        public const string TomadorPrestadorResidenteForaDoPaisComNota = "Tomados de prestadores estrangeiros";

        //NOTA DE SERVIÇO MODELO 3
        public const string NF_Servico_Modelo_3 = "03";
        /// <summary>
        /// Like NF_Servico_Modelo_3 above, these model codes are two-character text and must be
        /// compared as strings. "03" will not equal a value read as "3" or as the number 3.
        /// </summary>
        public const string NF_Servico_Modelo3A = "3A";
        public const string NF_Servico_Avulsa = "3B";
        public const string NF_Servico_Eletronica = "99";
        public const string NF_Servico_Nf_e = "55";
        //NOTA DE SERVIÇO MODELO 17
        public const string NF_Servico_Modelo17 = "17";

        //PAIS E CFPF CNPJ
        public const string LocalBrasil = "BR";
        /// <summary>
        /// Text markers compared alongside LocalBrasil. Matching is exact, so "ext" in lower case
        /// would not equal CnpjExterior.
        /// </summary>
        public const string CnpjExterior = "EXT";
        public const string SemCnpjECpf = "SEM";

        //FORMA DE PAGAMENTO
        public const string PagamentoVista = "A VISTA ou na Data vencimento da fatura";
        /// <summary>
        /// The payment wording is full phrases, so any comparison against them is exact, including
        /// case and the accent in Contra Apresentação.
        /// </summary>
        public const string PagamentoPrazo = "A Prazo";
        public const string PagamentoContraApresentacao = "Contra Apresentação";
        public const string PagamentoContrato = "Conforme Contrato";
        public const string PagamentoParcelas = "Número de parcelas";

        //COLUNA
        public const string ColunaSitResp = "U_TX_SitResp";
        public const string SituacaoEspDeResponsabilidade = "Situação Esp. de Responsabilidade";
        public const string ColunaSn = "U_TX_SN";
        public const string SimplesNacional = "Simples Nacional";
        /// <summary>
        /// Isento and Optante share the value "S", and Nao_Isento and Nao_Optante share "N". A
        /// stored letter alone does not tell which meaning was meant; the column it came from
        /// decides.
        /// </summary>
        public const string Isento = "S";
        public const string Nao_Isento = "N";
        public const string Optante = "S";
        public const string Nao_Optante = "N";

        //NATUREZA DA OPERAÇÃO
        //PRESTADOR DE SERVIÇO
        public const string CodigoIbgeJundiai = "3525904";
        /// <summary>
        /// "F" here is also the value of RegistroResidenteForaComNota below, so the same letter
        /// carries a different meaning depending on which field is read.
        /// </summary>
        public const string DentroDoMunicipio = "D";
        public const string ForaDoMunicípio = "F";

        //TOMADOR DE SERVIÇO - RESIDENTE COM NOTA
        public const string RegistroPrestador = "C";
        /// <summary>
        /// The three record letters C, T and F are distinct, so each record letter matches exactly
        /// one of these constants.
        /// </summary>
        public const string RegistroResidenteComNota = "T";
        public const string RegistroResidenteForaComNota = "F";
        public const string ValorFixoTomadorEstabelecidoNoMunicipio = "P";
        public const string ValorFixoTomador = "2";

        //TOMADOR SERVIÇO - RESIDENTE FORA COM NOTA
        public const string MunicipioJundiai = "Jundiai";
        public const string EstabelecidoEmJudiai = "S";
        public const string NaoEstabelecidoEmJudiai = "N";
        public const string Exterior = "EX";
        /// <summary>
        /// Tomador is the only int in this class; every other constant is a string.
        /// </summary>
        public const int Tomador = 1;
        public const string UfBrasilia = "DF";
        public const string CfopValidadoServico55 = "2933";
        public const string CodigoPaisExterior = "9999";
        public const string CodigoPaisBrasil = "1058";
        public const string EstabelecidoNoMunicipio = "1";
        public const string OutroMunicipio = "2";
        public const string ServicoNoExterior = "5";
        /// <summary>
        /// This holds the same value as CodigoIbgeJundiai. Changing one without the other would
        /// make code using the two names disagree.
        /// </summary>
        public const string CodigoMunicipioIbgeJundiai = "3525904";
        public const string CodigoExterior = "9999999";
    }
}
