/*
 * Describes the DctfMovimentoTrim record on top of the Obberel.DI TableAdapter base. Each value
 * lives in a private TableAdapterField built from a name in FieldsName, a label in
 * FieldsDescription, and either a DbType or a number. A public property reads that field through
 * the matching typed getter and writes it through Value. The two nested structs hold the names and
 * labels as static strings, which the field initializers read whenever an instance is built. Two
 * properties have plain auto-property storage and sit outside that scheme.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Repositorio
{
    public class DctfMovimentoTrim : TableAdapter
    {
        /// <summary>
        /// Text fields are built with a number as third argument (100 here) and are read back with
        /// GetString. The others take a DbType and use the getter that matches it: Int32, DateTime
        /// or Decimal.
        /// </summary>
        TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        TableAdapterField m_Cardcode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 100);
        TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        /// <summary>
        /// Cnpj and Cpf are two separate text fields, each built with 20; the entity-level
        /// CnpjCpfEntidade further down has no field at all.
        /// </summary>
        TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        TableAdapterField m_CPF = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        /// <summary>
        /// CodigoReceita is text built with 12, so a code keeps any leading zeros as characters
        /// instead of passing through a numeric conversion in this class; OrdemEstabelecimento just
        /// below is handled the same way.
        /// </summary>
        TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 12);
        /// <summary>
        /// PeriodoApuracao is a DateTime, while AnoApuracao and TrimApuracao further down are
        /// separate Int32 fields; nothing here keeps the three in step, so a caller setting one
        /// must set the others itself.
        /// </summary>
        TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.DateTime);
        TableAdapterField m_OrdemEstabelecimento = new TableAdapterField(FieldsName.OrdemEstabelecimento, FieldsDescription.OrdemEstabelecimento, 12);
        /// <summary>
        /// The decimal fields are ValorDebitoApuracao, CredidoVinculado, VlSaldoPagar and the four
        /// Vl fields below. None of them is computed from another in this class, so VlSaldoPagar
        /// holds whatever the caller sets.
        /// </summary>
        TableAdapterField m_ValorDebitoApuracao = new TableAdapterField(FieldsName.ValorDebitoApuracao, FieldsDescription.ValorDebitoApuracao, DbType.Decimal);
        TableAdapterField m_CredidoVinculado = new TableAdapterField(FieldsName.CredidoVinculado, FieldsDescription.CredidoVinculado, DbType.Decimal);
        TableAdapterField m_VlSaldoPagar = new TableAdapterField(FieldsName.VlSaldoPagar, FieldsDescription.VlSaldoPagar, DbType.Decimal);
        TableAdapterField m_DtVencimento = new TableAdapterField(FieldsName.DtVencimento, FieldsDescription.DtVencimento, DbType.DateTime);
        TableAdapterField m_NReferencia = new TableAdapterField(FieldsName.NReferencia, FieldsDescription.NReferencia, 40);
        TableAdapterField m_CEIObra = new TableAdapterField(FieldsName.CEIObra, FieldsDescription.CEIObra, 20);
        /// <summary>
        /// VlPrincipal, VlMulta, VlJuros and VlPago are independent values; this class never sums
        /// or compares them.
        /// </summary>
        TableAdapterField m_VlPrincipal = new TableAdapterField(FieldsName.VlPrincipal, FieldsDescription.VlPrincipal, DbType.Decimal);
        TableAdapterField m_VlMulta = new TableAdapterField(FieldsName.VlMulta, FieldsDescription.VlMulta, DbType.Decimal);
        TableAdapterField m_VlJuros = new TableAdapterField(FieldsName.VlJuros, FieldsDescription.VlJuros, DbType.Decimal);
        TableAdapterField m_VlPago = new TableAdapterField(FieldsName.VlPago, FieldsDescription.VlPago, DbType.Decimal);
        TableAdapterField m_PrjCode = new TableAdapterField(FieldsName.PrjCode, FieldsDescription.PrjCode, 60);
        TableAdapterField m_TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsName.TipoRegistro, 30);
        TableAdapterField m_CardCodBeneficiario = new TableAdapterField(FieldsName.CardCodBeneficiario, FieldsDescription.CardCodBeneficiario, 100);
        TableAdapterField m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, DbType.Int32);
        TableAdapterField m_TipoPedido = new TableAdapterField(FieldsName.TipoPedido, FieldsDescription.TipoPedido, 10);
        TableAdapterField m_NumeroDcomp = new TableAdapterField(FieldsName.NumeroDcomp, FieldsDescription.NumeroDcomp, 24);
        TableAdapterField m_Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 254);
        /// <summary>
        /// DebitoSCPINC is text built with 10, whereas DebitosQuotas next to it is an Int32, so the
        /// properties expose one as a string and the other as an int.
        /// </summary>
        TableAdapterField m_DebitoSCPINC = new TableAdapterField(FieldsName.DebitoSCPINC, FieldsDescription.DebitoSCPINC, 10);
        TableAdapterField m_DebitosQuotas = new TableAdapterField(FieldsName.DebitosQuotas, FieldsDescription.DebitosQuotas, DbType.Int32);
        TableAdapterField m_AnoApuracao = new TableAdapterField(FieldsName.AnoApuracao, FieldsDescription.AnoApuracao, DbType.Int32);
        TableAdapterField m_TrimApuracao = new TableAdapterField(FieldsName.TrimApuracao, FieldsDescription.TrimApuracao, DbType.Int32);

        /// <summary>
        /// Declared apart from the others, but built the same way as an Int32 field with its
        /// FieldsName and FieldsDescription entries.
        /// </summary>
        TableAdapterField m_NumeroQuota = new TableAdapterField(FieldsName.NumeroQuota, FieldsDescription.NumeroQuota, DbType.Int32);

        /// <summary>
        /// The table name string matches the class name; the meaning of the false argument belongs
        /// to the TableAdapter base, not to this class.
        /// </summary>
        public DctfMovimentoTrim() : base("DctfMovimentoTrim", false)
        {
        }

        /// <summary>
        /// Each property below is a thin pair over one field. The getter converts through the typed
        /// accessor matching how the field was declared, and the setter hands the value to Value
        /// with no conversion here.
        /// </summary>
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }

        public int OrigemProcesso
        {
            get { return m_OrigemProcesso.GetInt32(); }
            set { m_OrigemProcesso.Value = value; }
        }

        /// <summary>
        /// A string property over a text field, so codes are passed through exactly as set,
        /// including any leading zeros.
        /// </summary>
        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }

        /// <summary>
        /// The getter is chosen by hand, not derived from the field's DbType, so a change to a
        /// field's type must update both the declaration above and the accessor used here.
        /// </summary>
        public decimal ValorDebitoApuracao
        {
            get { return m_ValorDebitoApuracao.GetDecimal(); }
            set { m_ValorDebitoApuracao.Value = value; }
        }

        /// <summary>
        /// DtVencimento and PeriodoApuracao are the only DateTime-backed properties, and both read
        /// with GetDateTime.
        /// </summary>
        public DateTime DtVencimento
        {
            get { return m_DtVencimento.GetDateTime(); }
            set { m_DtVencimento.Value = value; }
        }

        public string NReferencia
        {
            get { return m_NReferencia.GetString(); }
            set { m_NReferencia.Value = value; }
        }

        public string CardCodBeneficiario
        {
            get { return m_CardCodBeneficiario.GetString(); }
            set { m_CardCodBeneficiario.Value = value; }
        }

        public string TipoPedido
        {
            get { return m_TipoPedido.GetString(); }
            set { m_TipoPedido.Value = value; }
        }

        public string NumeroDcomp
        {
            get { return m_NumeroDcomp.GetString(); }
            set { m_NumeroDcomp.Value = value; }
        }

        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        /// <summary>
        /// Serial is its own Int32 field, distinct from DocEntry; this class assigns neither and
        /// leaves both to the caller.
        /// </summary>
        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        /// <summary>
        /// The backing field is spelled m_Cardcode, unlike the property and its FieldsName entry
        /// CardCode, which matters when searching for usages.
        /// </summary>
        public string CardCode
        {
            get { return m_Cardcode.GetString(); }
            set { m_Cardcode.Value = value; }
        }

        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }


        public string Cnpj
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }

        public string Cpf
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }

        /// <summary>
        /// RazaoSocialEntidade and CnpjCpfEntidade are ordinary auto-properties with no
        /// TableAdapterField behind them. They are not among the fields built above and carry only
        /// what a caller sets on this instance.
        /// </summary>
        public string RazaoSocialEntidade { get; set; }
        public string CnpjCpfEntidade { get; set; }
        public DateTime PeriodoApuracao
        {
            get
            {
                return m_PeriodoApuracao.GetDateTime();
            }
            set
            {
                m_PeriodoApuracao.Value = value;
            }
        }

        public string OrdemEstabelecimento
        {
            get
            {
                return m_OrdemEstabelecimento.GetString();
            }
            set
            {
                m_OrdemEstabelecimento.Value = value;
            }
        }

      
        public decimal CredidoVinculado
        {
            get
            {
                return m_CredidoVinculado.GetDecimal();
            }
            set
            {
                m_CredidoVinculado.Value = value;
            }
        }

        public decimal VlSaldoPagar
        {
            get
            {
                return m_VlSaldoPagar.GetDecimal();
            }
            set
            {
                m_VlSaldoPagar.Value = value;
            }
        }

      

        public string CEIObra
        {
            get
            {
                return m_CEIObra.GetString();
            }
            set
            {
                m_CEIObra.Value = value;
            }
        }

        public decimal VlPrincipal
        {
            get
            {
                return m_VlPrincipal.GetDecimal();
            }
            set
            {
                m_VlPrincipal.Value = value;
            }
        }

        public decimal VlMulta
        {
            get
            {
                return m_VlMulta.GetDecimal();
            }
            set
            {
                m_VlMulta.Value = value;
            }
        }

        public decimal VlJuros
        {
            get
            {
                return m_VlJuros.GetDecimal();
            }
            set
            {
                m_VlJuros.Value = value;
            }
        }

        public decimal VlPago
        {
            get
            {
                return m_VlPago.GetDecimal();
            }
            set
            {
                m_VlPago.Value = value;
            }
        }

        public string PrjCode
        {
            get
            {
                return m_PrjCode.GetString();
            }
            set
            {
                m_PrjCode.Value = value;
            }
        }


        public string TipoRegistro
        {
            get
            {
                return m_TipoRegistro.GetString();
            }
            set
            {
                m_TipoRegistro.Value = value;
            }
        }

        public string Observacoes
        {
            get
            {
                return m_Observacoes.GetString();
            }
            set
            {
                m_Observacoes.Value = value;
            }
        }

        public string DebitoSCPINC
        {
            get
            {
                return m_DebitoSCPINC.GetString();
            }
            set
            {
                m_DebitoSCPINC.Value = value;
            }
        }

        /// <summary>
        /// DebitosQuotas and NumeroQuota further down are separate ints, and this class draws no
        /// relation between them.
        /// </summary>
        public int DebitosQuotas
        {
            get { return m_DebitosQuotas.GetInt32(); }
            set
            {
                m_DebitosQuotas.Value = value;
            }
        }

        /// <summary>
        /// AnoApuracao and TrimApuracao have no range check here, so any int, including zero or a
        /// negative number, is handed to the field as given.
        /// </summary>
        public int AnoApuracao
        {
            get
            {
                return m_AnoApuracao.GetInt32();
            }
            set
            {
                m_AnoApuracao.Value = value;
            }


        }

        public int TrimApuracao
        {
            get
            {
                return m_TrimApuracao.GetInt32();
            }
            set
            {
                m_TrimApuracao.Value = value;
            }


        }

        public int NumeroQuota
        {
            get
            {
                return m_NumeroQuota.GetInt32();
            }
            set
            {
                m_NumeroQuota.Value = value;
            }


        }

        #region Descritores
        /// <summary>
        /// FieldsName supplies the name string given to each field as its first argument, and every
        /// value equals its member identifier. Renaming a member without its string, or the string
        /// without the member, makes the two diverge. They are static readonly fields, not
        /// constants, so they are read at run time by the instance field initializers above.
        /// </summary>
        public struct FieldsName
        {

            public readonly static string Computador = "Computador";
            public readonly static string Usuario = "Usuario";
            public readonly static string Entidade = "Entidade";
            public readonly static string ObjType = "ObjType";
            public readonly static string DocEntry = "DocEntry";
            public readonly static string Serial = "Serial";
            public readonly static string CardCode = "CardCode";
            public readonly static string CardName = "CardName";
            public readonly static string Cnpj = "Cnpj";
            public readonly static string Cpf = "Cpf";
            public readonly static string CodigoReceita = "CodigoReceita";
            public readonly static string PeriodoApuracao = "PeriodoApuracao";
            public readonly static string OrdemEstabelecimento = "OrdemEstabelecimento";
            public readonly static string ValorDebitoApuracao = "ValorDebitoApuracao";
            public readonly static string CredidoVinculado = "CredidoVinculado";
            public readonly static string VlSaldoPagar = "VlSaldoPagar";
            public readonly static string DtVencimento = "DtVencimento";
            public readonly static string NReferencia = "NReferencia";
            public readonly static string CEIObra = "CEIObra";
            public readonly static string VlPrincipal = "VlPrincipal";
            public readonly static string VlMulta = "VlMulta";
            public readonly static string VlJuros = "VlJuros";
            public readonly static string VlPago = "VlPago";
            public readonly static string PrjCode = "PrjCode";
            public readonly static string TipoRegistro = "TipoRegistro";
            public readonly static string CardCodBeneficiario = "CardCodBeneficiario";
            public readonly static string OrigemProcesso = "OrigemProcesso";
            public readonly static string TipoPedido = "TipoPedido";
            public readonly static string NumeroDcomp = "NumeroDcomp";
            public readonly static string Observacoes = "Observacoes";
            public readonly static string DebitoSCPINC = "DebitoSCPINC";
            public readonly static string DebitosQuotas = "DebitosQuotas";
            public readonly static string AnoApuracao = "AnoApuracao";
            public readonly static string TrimApuracao = "TrimApuracao";
            public readonly static string NumeroQuota = "NumeroQuota";
        }

        /// <summary>
        /// FieldsDescription supplies the label given as most fields' second argument; unlike
        /// FieldsName, these labels contain spaces, accents and abbreviations such as "Vl." and
        /// "Dt.". DadosDoProcessoRepository reads imported columns by the FieldsDescription labels
        /// of its own types, so editing a label used that way changes which column header it
        /// matches.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string Computador = "Computador";
            public readonly static string Usuario = "Usuario";
            public readonly static string Entidade = "Entidade";
            public readonly static string ObjType = "Tipo de Objeto";
            /// <summary>
            /// Short, non-ASCII label; this one and the accented labels below compare character for
            /// character, so any lookup by label must use the same characters.
            /// </summary>
            public readonly static string DocEntry = "Nº";
            public readonly static string Serial = "Serial";
            public readonly static string CardCode = "Cod. Parceiro de Negócio";
            public readonly static string CardName = "Nome Parceiro de Negócio";
            public readonly static string Cnpj = "Cnpj";
            public readonly static string Cpf = "Cpf";
            public readonly static string CodigoReceita = "Codigo Receita";
            public readonly static string PeriodoApuracao = "Periodo Apuracao";
            public readonly static string OrdemEstabelecimento = "Ordem Estabelecimento";
            public readonly static string ValorDebitoApuracao = "Valor DebitoApuracao";
            public readonly static string CredidoVinculado = "Credido Vinculado";
            public readonly static string VlSaldoPagar = "Vl. Saldo Pagar";
            public readonly static string DtVencimento = "Dt. Vencimento";
            public readonly static string NReferencia = "N. Referencia";
            public readonly static string CEIObra = "CEIObra";
            public readonly static string VlPrincipal = "Vl. Principal";
            public readonly static string VlMulta = "Vl. Multa";
            public readonly static string VlJuros = "Vl. Juros";
            public readonly static string VlPago = "Vl. Pago";
            public readonly static string PrjCode = "PrjCode";
            public readonly static string TipoRegistro = "Tipo Registro";
            public readonly static string CardCodBeneficiario = "Cod. Beneficiario";
            public readonly static string OrigemProcesso = "Origem Processo";
            public readonly static string TipoPedido = "Tipo Pedido";
            public readonly static string NumeroDcomp = "Numero Dcomp";
            public readonly static string Observacoes = "Observações";
            public readonly static string DebitoSCPINC = "Débito SCP/INC";
            public readonly static string DebitosQuotas = "Débito em Quotas";
            public readonly static string AnoApuracao = "Ano Apuração";
            public readonly static string TrimApuracao = "Trimestre Apuração";
            public readonly static string NumeroQuota = "Numero da Quota";
        }
        #endregion
    }
}
