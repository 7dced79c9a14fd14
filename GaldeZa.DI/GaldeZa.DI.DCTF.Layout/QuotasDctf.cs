/*
 * Holds one quota row of a DCTF debit as plain settable properties with no validation: identifying
 * integers, period and due date, revenue code, amounts, record kind, DCOMP details and the quota
 * number. The only logic is ValorCreditoVinculado, computed on each read from the payment,
 * principal, DCOMP number and assessed debit. Two nested structs give, under the same keys, a
 * string name and a readable label for each property, plus TipoPagamento, which has no property
 * here.
 */
using System;

namespace GaldeZa.DI.DCTF.Layout
{
    /// <summary>
    /// Shares its amount fields and the ValorCreditoVinculado rule with MovimentoDctfTrim, but of
    /// that class's quarter fields it carries only NumeroQuota, and it has no partner or CNPJ/CPF
    /// fields.
    /// </summary>
    public class QuotasDctf
    {
        public int Entidade { get; set; }
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public int Serial { get; set; }
        /// <summary>
        /// An unset PeriodoApuracao keeps DateTime's default in January of year 1, which
        /// DctfHelper.GetQuarter maps to "01", as does a monthly GetMesPeridiocidade call.
        /// </summary>
        public DateTime PeriodoApuracao { get; set; }
        public string CodigoReceita { get; set; }
        public DateTime DataVencimento { get; set; }
        public string NumReferencia { get; set; }
        public string CEIObra { get; set; }
        public string OrdemEstabelecimento { get; set; }

        /// <summary>
        ///     valor IR retido na Fonte
        /// </summary>
        public decimal ValorDebitoApurado { get; set; }

        /// <summary>
        /// ValorPrincipal is the value ValorCreditoVinculado returns whenever ValorPagoDebito is
        /// above zero.
        /// </summary>
        public decimal ValorPrincipal { get; set; }
        public decimal ValorMulta { get; set; }
        public decimal ValorJuros { get; set; }
        /// <summary>
        /// Only a strictly positive payment counts; zero or a negative value sends
        /// ValorCreditoVinculado on to the DCOMP check.
        /// </summary>
        public decimal ValorPagoDebito { get; set; }

        /// <summary>
        ///     Identifica o tipo do registro R01-Apuração, R02-RRA;R03-DCOMP
        /// </summary>
        public string TipoRegistro { get; set; }

        /// <summary>
        ///     Identifica o tipo de origem do processo
        ///     Usado para Registro R02 - RRA
        ///     1-Administrativo
        ///     2-Refis
        ///     3-Judicial
        ///     4-SIPADE
        ///     5-Outros
        /// </summary>
        public int OrigemProcesso { get; set; }

        /// <summary>
        ///     Identifica o Tipo do Pedido da DCOMP.
        ///     Usado para Registro R03 - DCOMP
        ///     PER - PerDcomp
        ///     REST - Restituição
        /// </summary>
        public string TipoPedido { get; set; }

        /// <summary>
        ///     Identifica o Número da DCOMP.
        ///     Usado para Registro R03 - DCOMP
        /// </summary>
        public string NumeroDcomp { get; set; }

        /// <summary>
        /// ValorSaldoPagar is stored as given and is not derived from ValorCreditoVinculado or any
        /// other amount.
        /// </summary>
        public decimal ValorSaldoPagar { get; set; }

        /// <summary>
        ///     Controle de Débito SCP
        /// </summary>
        public string DebitoSCPINC { get; set; }

        /// <summary>
        /// Get-only and recomputed on every read, so later changes to the inputs show up at once.
        /// The checks run in order. ValorPagoDebito 50, ValorPrincipal 80, NumeroDcomp set and
        /// ValorDebitoApurado 100 give 80. With ValorPagoDebito 0 the same row gives 100. With no
        /// payment and a null or empty NumeroDcomp it gives 0.
        /// </summary>
        public decimal ValorCreditoVinculado
        {
            get
            {
                if (ValorPagoDebito > 0)
                {
                    return ValorPrincipal;
                }

                // A whitespace-only NumeroDcomp counts as present and returns ValorDebitoApurado.
                if (!string.IsNullOrEmpty(NumeroDcomp))
                {
                    return ValorDebitoApurado;
                }

                return 0;
            }
        }

        //campo para identificar o Trimestre
        public int NumeroQuota { get; set; }

        /// <summary>
        /// These are static readonly strings, so they are not instance data, and each value equals
        /// its field name. In this layout such names serve as column keys in DBGaldeZa.GetAll
        /// filters.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string ValorDebitoApurado = "ValorDebitoApurado";
            /// <summary>
            /// Listed even though the property is computed and has no setter.
            /// </summary>
            public static readonly string ValorCreditoVinculado = "ValorCreditoVinculado";
            public static readonly string ValorSaldoPagar = "ValorSaldoPagar";
            public static readonly string DataVencimento = "DataVencimento";
            public static readonly string NumReferencia = "NumReferencia";
            public static readonly string CEIObra = "CEIObra";
            public static readonly string ValorPrincipal = "ValorPrincipal";
            public static readonly string ValorMulta = "ValorMulta";
            public static readonly string ValorJuros = "ValorJuros";
            public static readonly string ValorPagoDebito = "ValorPagoDebito";
            public static readonly string OrdemEstabelecimento = "OrdemEstabelecimento";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string TipoPagamento = "TipoPagamento";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string TipoPedido = "TipoPedido";
            public static readonly string NumeroDcomp = "NumeroDcomp";
            public static readonly string DebitoSCPINC = "DebitoSCPINC";
            public static readonly string NumeroQuota = "NumeroQuota";
        }

        /// <summary>
        /// Uses the same keys as FieldsName, in the same order. They map to readable labels that
        /// often differ from the names, for example ObjType to "Objeto".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "Objeto";
            public static readonly string DocEntry = "Documento";
            public static readonly string Serial = "Serial";
            public static readonly string PeriodoApuracao = "Período de Apuração";
            public static readonly string CodigoReceita = "Código da Receita";
            public static readonly string ValorDebitoApurado = "Débitos Apurados";
            public static readonly string ValorCreditoVinculado = "Crédito Vinculados";
            public static readonly string ValorSaldoPagar = "Saldo a Pagar";
            public static readonly string DataVencimento = "Data de Vencimento";
            public static readonly string NumReferencia = "Nº de Referência";
            public static readonly string CEIObra = "CEIObra";
            public static readonly string ValorPrincipal = "Valor Principal";
            public static readonly string ValorMulta = "Valor da Multa";
            public static readonly string ValorJuros = "Valor dos Juros";
            public static readonly string ValorPagoDebito = "Valor pago do Débito";
            public static readonly string OrdemEstabelecimento = "Ordem do Estabelecimento";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string TipoPagamento = "TipoPagamento";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string TipoPedido = "Tipo Pedido Dcomp";
            public static readonly string NumeroDcomp = "Numero Dcomp";
            public static readonly string DebitoSCPINC = "Débito SCP/INC";
            /// <summary>
            /// Spelled "Número" with an accent here, while MovimentoDctfTrim uses "Numero da
            /// Quota".
            /// </summary>
            public static readonly string NumeroQuota = "Número da Quota";
        }
    }
}
