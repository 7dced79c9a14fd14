using System;

namespace GaldeZa.DI.DCTF.Layout
{
    /// <summary>
    /// Holds one debt line for a trimester. It is a plain data holder, and no property validates
    /// what is set.
    /// </summary>
    public class MovimentoDctfTrim
    {
        public int Entidade { get; set; }
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public int Serial { get; set; }
        /// <summary>
        /// Código parceiro de negócio
        /// </summary>
        public string CardCode { get; set; }
        /// <summary>
        /// Nome do Parceiro
        /// </summary>
        public string CardName { get; set; }
        /// <summary>
        /// Cnpj do parceiro de negócio.
        /// </summary>
        public string Cnpj { get; set; }
        /// <summary>
        /// Cpf do parceiro de negócio.
        /// </summary>
        public string Cpf { get; set; }
        /// <summary>
        /// Data de Apuração.
        /// </summary>
        public DateTime PeriodoApuracao { get; set; }
        /// <summary>
        /// Código da Receita.
        /// </summary>
        public string CodigoReceita { get; set; }
        /// <summary>
        /// Data de vencimento.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Número da Referencia.
        /// </summary>
        public string NumReferencia { get; set; }
        /// <summary>
        /// parâmetro do relatório CEI da Obra.
        /// </summary>
        public string CEIObra { get; set; }
        /// <summary>
        /// campo do relatório Ordem do Estabelecimento
        /// Para a receita 1522, 1627, 1685, 1691, 1729.
        /// </summary>
        public string OrdemEstabelecimento { get; set; }

        /// <summary>
        /// parâmetro Valor Principal na PFDADCT
        /// </summary>
        /// <remarks>valor IR retido na Fonte</remarks>
        public decimal ValorDebitoApurado { get; set; }

        /// <summary>
        /// Valor de DCOMP Apurado.
        /// </summary>
        public decimal ValorPrincipal { get; set; }
        /// <summary>
        /// Multa do Débito Confessado 
        /// </summary>
        public decimal ValorMulta { get; set; }
        /// <summary>
        /// Juros do Débito Confessado 
        /// </summary>
        public decimal ValorJuros { get; set; }
        /// <summary>
        /// Valor Total Pago do Débito 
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
        ///     Valor do Saldo a Pagar, se DebitoQuota true esse parâmetro terá o valor do ValorDebitoApurado,
        ///     caso DebitoQuota false esse parâmetro terá o valor do ValorDebitoApurado quando o parâmetro ValorCreditoVinculado não
        ///     for nulo ou for igual a zero, caso o ValorSaldoPagar não for nulo ou maior que zero esse parâmetro receberá o valor do
        ///     saldo a pagar.
        /// </summary>
        public decimal ValorSaldoPagar { get; set; }

        /// <summary>
        ///     Controle de Débito SCP
        /// </summary>
        public string DebitoSCPINC { get; set; }

        /// <summary>
        /// Derived on each read and has no setter. A positive paid amount wins. ValorPagoDebito 10,
        /// ValorPrincipal 100, NumeroDcomp "X" and ValorDebitoApurado 120 give 100.
        /// </summary>
        public decimal ValorCreditoVinculado
        {
            get
            {
                if (ValorPagoDebito > 0)
                {
                    return ValorPrincipal;
                }

                // Reached only when ValorPagoDebito is zero or negative. Any non-empty NumeroDcomp
                // then makes the whole apurado amount count as credit.
                if (!string.IsNullOrEmpty(NumeroDcomp))
                {
                    return ValorDebitoApurado;
                }

                // A null or empty NumeroDcomp with no positive payment gives zero. A fresh
                // instance also gives zero, since decimals start at zero and the string starts
                // null.
                return 0;
            }
        }

        #region campos para identificar o Trimestre

        /// <summary>
        /// These place the line in its trimester. Unlike QuotasDctf, this class carries the year,
        /// the trimester and the quota flag as well as the quota number. Unset, all four read as
        /// zero.
        /// </summary>
        public int DebitosQuotas { get; set; }
        public int AnoApuracao { get; set; }
        public int TrimApuracao { get; set; }
        public int NumeroQuota { get; set; }

        #endregion

        /// <summary>
        /// Each member holds the exact name of the same-named property here. Renaming a property
        /// leaves this string unchanged unless it is edited too. The struct has only static
        /// members, so an instance carries nothing.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string ValorDebitoApurado = "ValorDebitoApurado";
            /// <summary>
            /// This names a computed, read-only property, not a stored one.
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
            public static readonly string DebitosQuotas = "DebitosQuotas";
            public static readonly string AnoApuracao = "AnoApuracao";
            public static readonly string TrimApuracao = "TrimApuracao";
            public static readonly string NumeroQuota = "NumeroQuota";
        }

        /// <summary>
        /// Readable labels per field, in Portuguese and with accents. Unlike FieldsName, these need
        /// not match property names; for example, ObjType is labelled "Objeto".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "Objeto";
            public static readonly string DocEntry = "Documento";
            public static readonly string Serial = "Serial";
            public static readonly string CardCode = "Cod.PN";
            public static readonly string CardName = "Nome.PN";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string Cpf = "Cpf";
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
            public static readonly string DebitosQuotas = "Débito em Quotas";
            public static readonly string AnoApuracao = "Ano Apuração";
            public static readonly string TrimApuracao = "Trimestre Apuração";
            public static readonly string NumeroQuota = "Numero da Quota";
        }
    }
}
