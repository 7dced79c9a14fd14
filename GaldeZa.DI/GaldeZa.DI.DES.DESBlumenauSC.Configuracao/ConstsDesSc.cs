/*
 * Fixed codes for the Blumenau DES records: record identifiers, the service-type letters used as
 * header TipoRegistro, the Blumenau IBGE code, and numeric codes for situation, payer, document
 * kind, person type, exigibility and taxation.
 */
namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public class ConstsDesSc
    {
        public const string IDENTIFICADOR_CABECALHO = "1";
        public const string IDENTIFICADOR_CORPO = "2";
        public const string TIPO_PRESTACAO_SERVICO = "P";
        /// <summary>
        /// BlocoDesSc writes this letter into the header's TipoRegistro for taken services, and P
        /// for provided ones.
        /// </summary>
        public const string TIPO_TOMADOR_SERVICO = "A";
        public const string MOVIMENTO_SUJEITO_IRF = "Y";
        public const string COD_IBGE_BLUMENAU = "4202404";
        public const int SITUCAO_ATIVA = 1;
        public const int SITUACAO_CANCELADA = 2;

        public const int PAGAMENTO_TOMADOR = 1;
        public const int PAGAMENTO_PRESTADOR = 2;

        public const int NOTA_FISCAL = 1;
        public const int CUPOM_FISCAL = 3;

        public const int TIPO_CPF = 1;
        public const int TIPO_CNPJ = 2;
        public const int TIPO_ESTRANGEIRO = 3;

        public const int EXIGIBILIDADE_SUSPENCA = 6;

        /// <summary>
        /// Shares the value 6 with EXIGIBILIDADE_SUSPENCA, so compare each constant only against
        /// its own field.
        /// </summary>
        public const int TRIBUTACAO_MUNICIPIO = 6;
        public const int TRIBUTACAO_FORA_MUNICIPIO = 7;
    }
}
