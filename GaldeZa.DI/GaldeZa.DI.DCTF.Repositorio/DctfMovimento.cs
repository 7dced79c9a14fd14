/*
 * Describes a record as a set of TableAdapterField columns, each wrapped by a typed property, and
 * adds a static table of validity date ranges keyed by code strings. Each field is built from a
 * column name in FieldsName, a label and either a length or a DbType. Its property reads through
 * the matching typed getter and writes by assigning Value. The name "DctfMovimento" and a false
 * flag go to the TaxOneTabelaTemporaria base when an object is built.
 * PeriodoVigenciaPorCodigoReceita is filled once by the type initializer through Add, so a
 * repeated key there would throw and leave the whole class unusable.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace GaldeZa.DI.DCTF.Repositorio
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Column values live in the TableAdapterField instances below. Each is created by its own
    /// instance field initializer, so every DctfMovimento object gets its own set and two objects
    /// never share a value. The class adds no methods of its own beyond property accessors, so any
    /// loading, saving or querying comes from the base class.
    /// </summary>
    public class DctfMovimento : TaxOneTabelaTemporaria
    {
        #region Fields
        /// <summary>
        /// Each field takes three arguments: a name from FieldsName, a label, and either an integer
        /// or a DbType. Every field given an integer is read back by its property through
        /// GetString. Every field given DbType.Int32, DbType.Decimal or DbType.DateTime is read
        /// through GetInt32, GetDecimal or GetDateTime. Changing the third argument therefore means
        /// changing the matching property type and getter as well. Computador gets 100 here.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        /// <summary>
        /// Usuario is the first of the Int32 columns. Each of them pairs with an int property whose
        /// getter calls GetInt32 on the field.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// DocEntry, ObjType and Entidade are three separate Int32 columns. Nothing in this class
        /// links them or checks them against each other.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// The field is spelled m_Cardcode with a lower-case c, while its column name and its
        /// property are both CardCode. A search for m_CardCode will not find it.
        /// </summary>
        private TableAdapterField m_Cardcode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 100);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        /// <summary>
        /// Cnpj and Cpf are two independent 20-length text columns. The class does not require one
        /// to be empty when the other is set.
        /// </summary>
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        /// <summary>
        /// CodigoReceita is a 12-length text column. Keys in PeriodoVigenciaPorCodigoReceita are
        /// seven characters such as "0026/01", so they fit. A Dictionary with the default string
        /// comparer matches exactly and case-sensitively, so a value must keep its slash and
        /// leading zeros to find its entry.
        /// </summary>
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 12);
        /// <summary>
        /// PeriodoApuracao is one of only two DateTime columns, the other being DtVencimento. Both
        /// are read through GetDateTime.
        /// </summary>
        private TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.DateTime);
        private TableAdapterField m_OrdemEstabelecimento = new TableAdapterField(FieldsName.OrdemEstabelecimento, FieldsDescription.OrdemEstabelecimento, 12);
        /// <summary>
        /// ValorDebitoApuracao opens the money columns, which also include CredidoVinculado,
        /// VlSaldoPagar, VlPrincipal, VlMulta, VlJuros and VlPago. All are DbType.Decimal and read
        /// through GetDecimal. Nothing in this class derives one from another, so any sum or
        /// balance has to be computed and assigned by the caller.
        /// </summary>
        private TableAdapterField m_ValorDebitoApuracao = new TableAdapterField(FieldsName.ValorDebitoApuracao, FieldsDescription.ValorDebitoApuracao, DbType.Decimal);
        private TableAdapterField m_CredidoVinculado = new TableAdapterField(FieldsName.CredidoVinculado, FieldsDescription.CredidoVinculado, DbType.Decimal);
        private TableAdapterField m_VlSaldoPagar = new TableAdapterField(FieldsName.VlSaldoPagar, FieldsDescription.VlSaldoPagar, DbType.Decimal);
        /// <summary>
        /// DtVencimento is a DateTime column exposed by the DtVencimento property in the first
        /// property region.
        /// </summary>
        private TableAdapterField m_DtVencimento = new TableAdapterField(FieldsName.DtVencimento, FieldsDescription.DtVencimento, DbType.DateTime);
        /// <summary>
        /// NReferencia holds up to 40 characters as text.
        /// </summary>
        private TableAdapterField m_NReferencia = new TableAdapterField(FieldsName.NReferencia, FieldsDescription.NReferencia, 40);
        private TableAdapterField m_CEIObra = new TableAdapterField(FieldsName.CEIObra, FieldsDescription.CEIObra, 20);
        private TableAdapterField m_VlPrincipal = new TableAdapterField(FieldsName.VlPrincipal, FieldsDescription.VlPrincipal, DbType.Decimal);
        private TableAdapterField m_VlMulta = new TableAdapterField(FieldsName.VlMulta, FieldsDescription.VlMulta, DbType.Decimal);
        private TableAdapterField m_VlJuros = new TableAdapterField(FieldsName.VlJuros, FieldsDescription.VlJuros, DbType.Decimal);
        private TableAdapterField m_VlPago = new TableAdapterField(FieldsName.VlPago, FieldsDescription.VlPago, DbType.Decimal);
        /// <summary>
        /// PrjCode is a 60-length text column, exposed as a string like the other integer-sized
        /// fields.
        /// </summary>
        private TableAdapterField m_PrjCode = new TableAdapterField(FieldsName.PrjCode, FieldsDescription.PrjCode, 60);
        private TableAdapterField m_TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsName.TipoRegistro, 30);
        /// <summary>
        /// CardCodBeneficiario has the same length, 100, as the CardCode column. It is a separate
        /// column, and nothing here copies one into the other.
        /// </summary>
        private TableAdapterField m_CardCodBeneficiario = new TableAdapterField(FieldsName.CardCodBeneficiario, FieldsDescription.CardCodBeneficiario, 100);
        /// <summary>
        /// OrigemProcesso and DebitosQuotas are Int32 columns, read as int through GetInt32.
        /// </summary>
        private TableAdapterField m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, DbType.Int32);
        /// <summary>
        /// TipoPedido and DebitoSCPINC are short 10-length text columns.
        /// </summary>
        private TableAdapterField m_TipoPedido = new TableAdapterField(FieldsName.TipoPedido, FieldsDescription.TipoPedido, 10);
        /// <summary>
        /// NumeroDcomp holds up to 24 characters of text.
        /// </summary>
        private TableAdapterField m_NumeroDcomp = new TableAdapterField(FieldsName.NumeroDcomp, FieldsDescription.NumeroDcomp, 24);
        /// <summary>
        /// Observacoes has the largest declared length in the class, 254.
        /// </summary>
        private TableAdapterField m_Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 254);
        private TableAdapterField m_DebitoSCPINC = new TableAdapterField(FieldsName.DebitoSCPINC, FieldsDescription.DebitoSCPINC, 10);
        private TableAdapterField m_DebitosQuotas = new TableAdapterField(FieldsName.DebitosQuotas, FieldsDescription.DebitosQuotas, DbType.Int32);
        /// <summary>
        /// DataMIT is declared DbType.Int32 and exposed as int. Unlike PeriodoApuracao and
        /// DtVencimento, it is not a DateTime column.
        /// </summary>
        private TableAdapterField m_DataMIT = new TableAdapterField(FieldsName.DataMIT, FieldsDescription.DataMIT, DbType.Int32);
        /// <summary>
        /// OrigemIbge is the shortest text column, at 7 characters.
        /// </summary>
        private TableAdapterField m_OrigemIbge = new TableAdapterField(FieldsName.OrigemIbge, FieldsDescription.OrigemIbge, 7);
		#endregion

		#region Construtor
		/// <summary>
		/// The constructor passes the name "DctfMovimento" and false to the base constructor. In C#
		/// the instance field initializers above run before that base constructor call, so every
		/// TableAdapterField already exists when the base code executes.
		/// </summary>
		public DctfMovimento() : base("DctfMovimento", false)
		{
		}
        #endregion

        #region Propriedades
        /// <summary>
        /// The properties are thin wrappers. The getter converts through the field's typed getter,
        /// and the setter stores the value in Value. This class itself performs no validation,
        /// trimming or length check against the size given to the field.
        /// </summary>
        public int DocEntry { get { return this.m_DocEntry.GetInt32(); } set { this.m_DocEntry.Value = value; } }
        public int Entidade { get { return this.m_Entidade.GetInt32(); } set { this.m_Entidade.Value = value; } }
        public int ObjType { get { return this.m_ObjType.GetInt32(); } set { this.m_ObjType.Value = value; } }
        /// <summary>
        /// OrigemProcesso is exposed as a plain int. Any meaning of its values is not defined in
        /// this class.
        /// </summary>
        public int OrigemProcesso { get { return this.m_OrigemProcesso.GetInt32(); } set { this.m_OrigemProcesso.Value = value; } }
        /// <summary>
        /// The getter returns the stored text through GetString, and the setter writes it into the
        /// 12-length column.
        /// </summary>
        public string CodigoReceita { get { return this.m_CodigoReceita.GetString(); } set { this.m_CodigoReceita.Value = value; }}
        /// <summary>
        /// The decimal is stored in Value as given. No rounding or scale is applied here.
        /// </summary>
        public decimal ValorDebitoApuracao { get { return this.m_ValorDebitoApuracao.GetDecimal(); } set { this.m_ValorDebitoApuracao.Value = value; } }
        public DateTime DtVencimento { get { return this.m_DtVencimento.GetDateTime(); } set { this.m_DtVencimento.Value = value; } }
        /// <summary>
        /// NReferencia, CardCodBeneficiario, TipoPedido and NumeroDcomp are string properties over
        /// text fields, so their getters all go through GetString.
        /// </summary>
        public string NReferencia { get { return this.m_NReferencia.GetString(); } set { this.m_NReferencia.Value = value; } }
        public string CardCodBeneficiario { get { return this.m_CardCodBeneficiario.GetString(); } set { this.m_CardCodBeneficiario.Value = value; } }
        public string TipoPedido { get { return this.m_TipoPedido.GetString(); } set { this.m_TipoPedido.Value = value; } }
        public string NumeroDcomp { get { return this.m_NumeroDcomp.GetString(); } set { this.m_NumeroDcomp.Value = value; } }
        #endregion

        #region FieldsName
        /// <summary>
        /// Supplies the column names passed as the first argument of every field above. Each value
        /// matches its member name, and each member name matches a property name, so a rename
        /// should change the member, the string and the property together. The members are static
        /// readonly, not const, so the struct is never instantiated and acts only as a holder of
        /// names.
        /// </summary>
        public struct FieldsName
		{
			/// <summary>
			/// Computador opens the list in the same order as the field declarations, which makes
			/// it easy to compare the two.
			/// </summary>
			public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string OrdemEstabelecimento = "OrdemEstabelecimento";
            public static readonly string ValorDebitoApuracao = "ValorDebitoApuracao";
            public static readonly string CredidoVinculado = "CredidoVinculado";
            public static readonly string VlSaldoPagar = "VlSaldoPagar";
            public static readonly string DtVencimento = "DtVencimento";
            public static readonly string NReferencia = "NReferencia";
            public static readonly string CEIObra = "CEIObra";
            public static readonly string VlPrincipal = "VlPrincipal";
            public static readonly string VlMulta = "VlMulta";
            public static readonly string VlJuros = "VlJuros";
            public static readonly string VlPago = "VlPago";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string CardCodBeneficiario = "CardCodBeneficiario";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string TipoPedido = "TipoPedido";
            public static readonly string NumeroDcomp = "NumeroDcomp";
            public static readonly string Observacoes = "Observacoes";
            public static readonly string DebitoSCPINC = "DebitoSCPINC";
            public static readonly string DebitosQuotas = "DebitosQuotas";
            public static readonly string DataMIT = "DataMIT";
            public static readonly string OrigemIbge = "OrigemIbge";
        }
        #endregion

        #region FieldsDescription
        /// <summary>
        /// Holds display labels, one per member of FieldsName and with the same member names. Most
        /// are spaced or accented forms of the name: ObjType maps to "Tipo de Objeto" and DocEntry
        /// to "Nº". Others, such as Cnpj, PrjCode and CEIObra, simply repeat the column name.
        /// </summary>
        public struct FieldsDescription
		{
			public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "Tipo de Objeto";
            /// <summary>
            /// This label is the only one made of a symbol rather than a word, so anything that
            /// shows or matches labels must handle non-ASCII text.
            /// </summary>
            public static readonly string DocEntry = "Nº";
            public static readonly string Serial = "Serial";
            public static readonly string CardCode = "Cod. Parceiro de Negócio";
            public static readonly string CardName = "Nome Parceiro de Negócio";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string CodigoReceita = "Codigo Receita";
            public static readonly string PeriodoApuracao = "Periodo Apuracao";
            public static readonly string OrdemEstabelecimento = "Ordem Estabelecimento";
            public static readonly string ValorDebitoApuracao = "Valor DebitoApuracao";
            public static readonly string CredidoVinculado = "Credido Vinculado";
            public static readonly string VlSaldoPagar = "Vl. Saldo Pagar";
            public static readonly string DtVencimento = "Dt. Vencimento";
            public static readonly string NReferencia = "N. Referencia";
            public static readonly string CEIObra = "CEIObra";
            public static readonly string VlPrincipal = "Vl. Principal";
            public static readonly string VlMulta = "Vl. Multa";
            public static readonly string VlJuros = "Vl. Juros";
            public static readonly string VlPago = "Vl. Pago";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string CardCodBeneficiario = "Cod. Beneficiario";
            public static readonly string OrigemProcesso = "Origem Processo";
            public static readonly string TipoPedido = "Tipo Pedido";
            public static readonly string NumeroDcomp = "Numero Dcomp";
            /// <summary>
            /// Observacoes, DebitoSCPINC and DebitosQuotas carry accented labels, whereas their
            /// FieldsName entries are plain ASCII.
            /// </summary>
            public static readonly string Observacoes = "Observações";
            public static readonly string DebitoSCPINC = "Débito SCP/INC";
            public static readonly string DebitosQuotas = "Débito em Quotas";
            public static readonly string DataMIT = "Data MIT";
            public static readonly string OrigemIbge = "OrigemIbge";
        }
        #endregion
        /// <summary>
        /// A second group of wrappers, declared after the nested structs, works exactly like the
        /// first property region. Together the two groups cover every TableAdapterField in the
        /// class, each by exactly one property.
        /// </summary>
        public string Computador { get { return this.m_Computador.GetString(); } set { this.m_Computador.Value = value; } }
        public int Usuario { get { return this.m_Usuario.GetInt32(); } set { this.m_Usuario.Value = value; } }
        public int Serial { get { return this.m_Serial.GetInt32(); } set { this.m_Serial.Value = value; } }
        /// <summary>
        /// Reads and writes m_Cardcode, the field whose name uses a lower-case c.
        /// </summary>
        public string CardCode { get { return this.m_Cardcode.GetString(); } set { this.m_Cardcode.Value = value; } }
        public string CardName { get { return this.m_CardName.GetString(); } set { this.m_CardName.Value = value; } }
        /// <summary>
        /// Unlike its neighbours, this getter omits this. before the field name. The field accessed
        /// is the same either way.
        /// </summary>
        public string Cnpj { get { return m_CNPJ.GetString(); } set { this.m_CNPJ.Value = value; } }
        public string Cpf { get { return this.m_CPF.GetString(); } set { this.m_CPF.Value = value; } }
        /// <summary>
        /// PeriodoApuracao is held as a full DateTime, including any time part a caller assigns.
        /// </summary>
        public DateTime PeriodoApuracao { get { return this.m_PeriodoApuracao.GetDateTime(); } set { this.m_PeriodoApuracao.Value = value; } }
        public string OrdemEstabelecimento { get { return this.m_OrdemEstabelecimento.GetString(); } set { this.m_OrdemEstabelecimento.Value = value; } }
        /// <summary>
        /// CredidoVinculado through VlPago below are independent decimal properties. Setting one
        /// never changes another.
        /// </summary>
        public decimal CredidoVinculado { get { return this.m_CredidoVinculado.GetDecimal(); } set { this.m_CredidoVinculado.Value = value; } }
        public decimal VlSaldoPagar { get { return this.m_VlSaldoPagar.GetDecimal(); } set { this.m_VlSaldoPagar.Value = value; } }
        public string CEIObra { get { return this.m_CEIObra.GetString(); } set { this.m_CEIObra.Value = value; } }
        public decimal VlPrincipal { get { return this.m_VlPrincipal.GetDecimal(); } set { this.m_VlPrincipal.Value = value; } }
        public decimal VlMulta { get { return this.m_VlMulta.GetDecimal(); } set { this.m_VlMulta.Value = value; } }
        public decimal VlJuros { get { return this.m_VlJuros.GetDecimal(); } set { this.m_VlJuros.Value = value; } }
        public decimal VlPago { get { return this.m_VlPago.GetDecimal(); } set { this.m_VlPago.Value = value; } }
        public string PrjCode { get { return this.m_PrjCode.GetString(); } set { this.m_PrjCode.Value = value; } }
		/// <summary>
		/// TipoRegistro reads and writes a 30-length text field like the other string properties.
		/// </summary>
		public string TipoRegistro { get { return this.m_TipoRegistro.GetString();} set { this.m_TipoRegistro.Value = value;} }
        public string Observacoes { get { return this.m_Observacoes.GetString(); } set { this.m_Observacoes.Value = value; } }
        public string DebitoSCPINC { get { return this.m_DebitoSCPINC.GetString(); } set { this.m_DebitoSCPINC.Value = value; } }
        /// <summary>
        /// DebitosQuotas is read through GetInt32, so it holds a whole number.
        /// </summary>
        public int DebitosQuotas { get { return this.m_DebitosQuotas.GetInt32(); } set { this.m_DebitosQuotas.Value = value; } }
        public string OrigemIbge { get { return this.m_OrigemIbge.GetString(); } set { this.m_OrigemIbge.Value = value; } }
        /// <summary>
        /// DataMIT returns an int from GetInt32 rather than a DateTime.
        /// </summary>
        public int DataMIT { get { return this.m_DataMIT.GetInt32(); } set { this.m_DataMIT.Value = value; } }

        //CAMPOS TEMPORARIOS
        public string RazaoSocialEntidade { get; set; }
        /// <summary>
        /// RazaoSocialEntidade above and CnpjCpfEntidade are automatic properties with no
        /// TableAdapterField behind them. Unlike every other property, they are not backed by any
        /// column. They hold only what a caller sets on this object and start as null.
        /// </summary>
        public string CnpjCpfEntidade {get; set;}

        #region Outros
        /// <summary>
        /// Maps each code string to a named tuple (inicio, fim) of first and last valid date. When
        /// fim is DateTime.MaxValue the range has no end, as with "0026/01". Each date is built
        /// without a time part, so fim is midnight at the start of its last day, and a value later
        /// that day compares greater than fim. "0473/01" ends the day before "0473/04" begins, and
        /// "0561/07" and "0561/14" follow the same pattern. Entries are not in key order, which a
        /// Dictionary lookup does not need. Because the field is readonly, it cannot be reassigned.
        /// Its entries can still be changed, and all instances share it.
        /// </summary>
        public static readonly Dictionary<string, (DateTime inicio, DateTime fim)> PeriodoVigenciaPorCodigoReceita 
            = new Dictionary<string, (DateTime inicio, DateTime fim)>
        {
            {"0026/01", (new DateTime(2007, 3, 2), DateTime.MaxValue)},
            {"0039/03", (new DateTime(2008, 1, 1), DateTime.MaxValue)},
            {"0422/01", (new DateTime(1993, 1, 1), new DateTime(2023, 12, 31))},
            {"0473/01", (new DateTime(1993, 1, 1), new DateTime(2023, 4, 30))},
            {"0473/03", (new DateTime(2016, 1, 1), new DateTime(2023, 12, 31))},
            {"0473/04", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"0481/01", (new DateTime(1993, 1, 1), new DateTime(2023, 12, 31))},
            {"0490/05", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"0561/07", (new DateTime(2008, 1, 1), new DateTime(2023, 4, 30))},
            {"0561/14", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"0588/06", (new DateTime(2008, 1, 1), new DateTime(2023, 4, 30))},
            {"0588/07", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"0610/01", (new DateTime(2008, 10, 1), new DateTime(2023, 4, 30))},
            {"0916/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"0924/03", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"1708/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"1889/01", (new DateTime(2011, 1, 1), new DateTime(2023, 4, 30))},
            {"1889/02", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"1895/01", (new DateTime(2011, 1, 1), new DateTime(2023, 12, 31))},
            {"2063/01", (new DateTime(1995, 1, 1), new DateTime(2023, 12, 31))},
            {"3208/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"3223/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"3277/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"3280/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"3426/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"3533/01", (new DateTime(2013, 2, 1), new DateTime(2023, 4, 30))},
            {"3533/02", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"3540/01", (new DateTime(2013, 2, 1), new DateTime(2023, 12, 31))},
            {"3556/01", (new DateTime(2013, 2, 1), new DateTime(2023, 12, 31))},
            {"3562/01", (new DateTime(2013, 1, 1), new DateTime(2023, 4, 30))},
            {"3562/02", (new DateTime(2023, 5, 1), new DateTime(2023, 12, 31))},
            {"3579/01", (new DateTime(2013, 2, 1), new DateTime(2023, 12, 31))},
            {"3699/01", (new DateTime(2013, 6, 1), new DateTime(2023, 12, 31))},
            {"5029/01", (new DateTime(2015, 1, 1), new DateTime(2023, 12, 31))},
            {"5035/01", (new DateTime(2015, 1, 1), new DateTime(2023, 12, 31))},
            {"5192/01", (new DateTime(1995, 1, 1), new DateTime(2023, 12, 31))},
            {"5200/01", (new DateTime(2017, 1, 1), new DateTime(2023, 12, 31))},
            {"5204/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"5217/01", (new DateTime(1995, 1, 1), new DateTime(2023, 12, 31))},
            {"5232/02", (new DateTime(1999, 1, 1), new DateTime(2023, 12, 31))},
            {"5232/04", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"5273/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"5286/03", (new DateTime(2002, 10, 1), DateTime.MaxValue)},
            {"5286/04", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"5299/04", (new DateTime(2007, 1, 1), new DateTime(2023, 12, 31))},
            {"5557/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"5565/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"5706/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"5928/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"5936/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"5944/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"6216/01", (new DateTime(2023, 11, 1), new DateTime(2023, 11, 30))},
            {"6216/02", (new DateTime(2023, 11, 1), new DateTime(2023, 11, 30))},
            {"6216/03", (new DateTime(2023, 11, 1), new DateTime(2023, 11, 30))},
            {"6216/04", (new DateTime(2023, 11, 1), new DateTime(2023, 11, 30))},
            {"6222/01", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/01", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/02", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/03", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/04", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/05", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/06", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/07", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/08", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/09", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/10", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/11", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/12", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/13", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/14", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/15", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/16", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/17", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/18", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/19", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/20", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/21", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/22", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/23", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6239/24", (new DateTime(2023, 12, 1), new DateTime(2023, 12, 31))},
            {"6336/01", (new DateTime(2023, 12, 1), new DateTime(2026, 4, 30))},
            {"6800/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"6813/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"6891/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"6904/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"7769/01", (new DateTime(2015, 1, 1), DateTime.MaxValue)},
            {"7769/02", (new DateTime(2015, 1, 1), DateTime.MaxValue)},
            {"7769/03", (new DateTime(2015, 1, 1), DateTime.MaxValue)},
            {"8045/06", (new DateTime(2008, 1, 1), new DateTime(2023, 12, 31))},
            {"8053/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"8468/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"8673/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"9385/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"9412/01", (new DateTime(2002, 1, 17), new DateTime(2023, 12, 31))},
            {"9427/01", (new DateTime(2002, 1, 17), new DateTime(2023, 12, 31))},
            {"9453/02", (new DateTime(2006, 1, 1), new DateTime(2023, 12, 31))},
            {"9466/01", (new DateTime(2002, 1, 17), new DateTime(2023, 12, 31))},
            {"9478/01", (new DateTime(2002, 1, 17), new DateTime(2023, 12, 31))},
            {"0220/01", (new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"0220/04",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"0220/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"0220/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"0220/11",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"0231/01",(new DateTime(2007, 8, 1), DateTime.MaxValue)},
            {"0507/01",(new DateTime(2007, 7, 1), DateTime.MaxValue)},
            {"1599/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"1599/04",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"1599/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"2089/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"2089/02",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"2089/04",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"2089/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2089/09",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2089/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"2089/11",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"2319/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"2362/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"2362/02",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"2362/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2362/09",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2390/01",(new DateTime(1998, 1, 1), DateTime.MaxValue)},
            {"2390/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"2430/01",(new DateTime(1998, 1, 1), DateTime.MaxValue)},
            {"2430/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2430/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"2456/01",(new DateTime(1998, 1, 1), DateTime.MaxValue)},
            {"2456/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"2456/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"3225/01",(new DateTime(2007, 7, 1), DateTime.MaxValue)},
            {"3317/01",(new DateTime(1993, 1, 1), DateTime.MaxValue)},
            {"3373/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"3373/04",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"3373/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"3373/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"3373/11",(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31))},
            {"5625/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"5625/02",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"5625/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"5625/09",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"5625/10",(new DateTime(2006, 1, 1), DateTime.MaxValue)},
            {"5993/01",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"5993/02",(new DateTime(1997, 1, 1), DateTime.MaxValue)},
            {"5993/08",(new DateTime(2001, 1, 1), DateTime.MaxValue)},
            {"5993/09",(new DateTime(2001, 1, 1), DateTime.MaxValue)}
            };
        }
        #endregion
}
