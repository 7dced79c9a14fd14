/*
 * Maps one row of the MovDctfRegistro table to a typed object. Column names live in FieldsName and
 * display labels in FieldsDescription. Each private TableAdapterField pairs one name with its
 * label and either a DbType or a number. Each public property reads its field through a typed
 * getter such as GetInt32 or GetDecimal, and writes by assigning Value. Every column shown here
 * has four matching entries: a name, a label, a field and a property.
 */
namespace GaldeZa.DI.DCTF.Settings
{
    using Obberel.DI;
    using System.Data;

    public class MovDctfRegistro : TableAdapter
    {

        #region Structs

        /// <summary>
        /// Carries the table name that the default constructor passes to the TableAdapter base.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MovDctfRegistro";
        }

        /// <summary>
        /// Column names, one per field. Each string is the first argument of the TableAdapterField
        /// of the same name, so changing a value here changes which column that field maps to,
        /// while the properties keep their names. Every value equals its member name; for example,
        /// FieldsName.VlPago is "VlPago".
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DctfId = "DctfId";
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
            public static readonly string DtVencimento = "DtVencimento";
            public static readonly string NReferencia = "NReferencia";
            public static readonly string CEIObra = "CEIObra";
            public static readonly string VlPrincipal = "VlPrincipal";
            public static readonly string VlMulta = "VlMulta";
            public static readonly string VlJuros = "VlJuros";
            public static readonly string VlPago = "VlPago";
            public static readonly string ValorDebitoApuracao = "ValorDebitoApuracao";
            public static readonly string CredidoVinculado = "CredidoVinculado";
            public static readonly string VlSaldoPagar = "VlSaldoPagar";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string DarfGerado = "DarfGerado";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string TipoPedido = "TipoPedido";
            public static readonly string NumeroDcomp = "NumeroDcomp";
            public static readonly string TipoRegistroDescricao = "TipoRegistroDescricao";
            public static readonly string DebitoSCPINC = "DebitoSCPINC";
            public static readonly string DebitosQuotas = "DebitosQuotas";
            public static readonly string VlSaldoPagarQuotas = "VlSaldoPagarQuotas";
            public static readonly string PaDebito = "PaDebito";
            public static readonly string CodigoMunicipioOuro = "CodigoMunicipioOuro";
            public static readonly string CnpjSCP = "CnpjSCP";
            public static readonly string AnoPostergado = "AnoPostergado";
            public static readonly string TrimPostergado = "TrimPostergado";
            public static readonly string CnpjIncorporacao = "CnpjIncorporacao";
            public static readonly string CnpjEstabelecimento = "CnpjEstabelecimento";
        }

        /// <summary>
        /// Human-readable labels for the same columns, passed as the second argument of each
        /// TableAdapterField. Most are Portuguese phrases, but DctfId, PrjCode and
        /// TipoRegistroDescricao reuse their column names unchanged. Editing a label changes only
        /// the description given to the field, not the column name it maps to.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DctfId = "DctfId";
            public static readonly string ObjType = "Tipo de Documento";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Serial = "Serial";
            public static readonly string CardCode = "Código Parceiro de Negócios";
            public static readonly string CardName = "Nome Parceiro de Negócios";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string CodigoReceita = "Código da Receita";
            public static readonly string PeriodoApuracao = "Período de Apuração";
            public static readonly string OrdemEstabelecimento = "Ordem do Estabelecimento";
            public static readonly string DtVencimento = "Data de Vencimento";
            public static readonly string NReferencia = "Nº de Referência";
            public static readonly string CEIObra = "CEI da Obra";
            public static readonly string VlPrincipal = "Valor Principal";
            public static readonly string VlMulta = "Valor Multa";
            public static readonly string VlJuros = "Valor Juros";
            public static readonly string VlPago = "Valor Pago";
            public static readonly string ValorDebitoApuracao = "Débitos Apurados";
            public static readonly string CredidoVinculado = "Créditos Vinculados";
            public static readonly string VlSaldoPagar = "Saldo a Pagar";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string TipoRegistro = "Tipo de Registro";
            public static readonly string DarfGerado = "DARF Gerado";
            public static readonly string OrigemProcesso = "Origem do Processo";
            public static readonly string TipoPedido = "Tipo Pedido";
            public static readonly string NumeroDcomp = "Numero Dcomp";
            public static readonly string TipoRegistroDescricao = "TipoRegistroDescricao";
            public static readonly string DebitoSCPINC = "Débito SCP/INC";
            public static readonly string DebitosQuotas = "Débitos em Quotas";
            public static readonly string VlSaldoPagarQuotas = "Saldo a Pagar em Quotas";
            public static readonly string PaDebito = "PA Débito";
            public static readonly string CodigoMunicipioOuro = "Código Município Ouro";
            public static readonly string CnpjSCP = "Cnpj SCP";
            public static readonly string AnoPostergado = "Ano Postergado";
            public static readonly string TrimPostergado = "Trim Postergado";
            public static readonly string CnpjIncorporacao = "Cnpj Incorporação";
            public static readonly string CnpjEstabelecimento = "Cnpj Estabelecimento";
        }

        #endregion Structs

        #region Fields

        /// <summary>
        /// Id is the one field built with the longer overload, which adds 11, 0, true and true
        /// after DbType.Int32. Every other field uses a three-argument form. Its property still
        /// reads through GetInt32, like the other integer fields.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(MovDctfRegistro.FieldsName.Id, MovDctfRegistro.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EntidadeId through Serial are declared DbType.Int32, and each has an int property that
        /// reads through GetInt32. If either the DbType or the getter changes, the other must
        /// change with it.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(MovDctfRegistro.FieldsName.EntidadeId, MovDctfRegistro.FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DctfId = new TableAdapterField(MovDctfRegistro.FieldsName.DctfId, MovDctfRegistro.FieldsDescription.DctfId, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(MovDctfRegistro.FieldsName.ObjType, MovDctfRegistro.FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(MovDctfRegistro.FieldsName.DocEntry, MovDctfRegistro.FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_Serial = new TableAdapterField(MovDctfRegistro.FieldsName.Serial, MovDctfRegistro.FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// Fields given a number instead of a DbType are the ones whose properties read through
        /// GetString, so that number goes with text columns. CardCode gets 60 and CardName 255,
        /// while Cnpj and Cpf share 20.
        /// </summary>
        private TableAdapterField m_CardCode = new TableAdapterField(MovDctfRegistro.FieldsName.CardCode, MovDctfRegistro.FieldsDescription.CardCode, 60);
        private TableAdapterField m_CardName = new TableAdapterField(MovDctfRegistro.FieldsName.CardName, MovDctfRegistro.FieldsDescription.CardName, 255);
        private TableAdapterField m_Cnpj = new TableAdapterField(MovDctfRegistro.FieldsName.Cnpj, MovDctfRegistro.FieldsDescription.Cnpj, 20);
        private TableAdapterField m_Cpf = new TableAdapterField(MovDctfRegistro.FieldsName.Cpf, MovDctfRegistro.FieldsDescription.Cpf, 20);
        private TableAdapterField m_CodigoReceita = new TableAdapterField(MovDctfRegistro.FieldsName.CodigoReceita, MovDctfRegistro.FieldsDescription.CodigoReceita, 12);
        /// <summary>
        /// PeriodoApuracao and DtVencimento are the two DbType.DateTime columns; their properties
        /// return System.DateTime through GetDateTime.
        /// </summary>
        private TableAdapterField m_PeriodoApuracao = new TableAdapterField(MovDctfRegistro.FieldsName.PeriodoApuracao, MovDctfRegistro.FieldsDescription.PeriodoApuracao, DbType.DateTime);
        private TableAdapterField m_OrdemEstabelecimento = new TableAdapterField(MovDctfRegistro.FieldsName.OrdemEstabelecimento, MovDctfRegistro.FieldsDescription.OrdemEstabelecimento, 12);
        private TableAdapterField m_DtVencimento = new TableAdapterField(MovDctfRegistro.FieldsName.DtVencimento, MovDctfRegistro.FieldsDescription.DtVencimento, DbType.DateTime);
        /// <summary>
        /// NReferencia (40) and CEIObra (20) are text columns like CardCode, each with its own
        /// number.
        /// </summary>
        private TableAdapterField m_NReferencia = new TableAdapterField(MovDctfRegistro.FieldsName.NReferencia, MovDctfRegistro.FieldsDescription.NReferencia, 40);
        private TableAdapterField m_CEIObra = new TableAdapterField(MovDctfRegistro.FieldsName.CEIObra, MovDctfRegistro.FieldsDescription.CEIObra, 20);
        /// <summary>
        /// Seven monetary columns, from VlPrincipal through VlSaldoPagar, are DbType.Decimal, and
        /// each is read back through GetDecimal into a decimal property. No property here derives
        /// one value from another, so any balance holds only what the caller stored.
        /// </summary>
        private TableAdapterField m_VlPrincipal = new TableAdapterField(MovDctfRegistro.FieldsName.VlPrincipal, MovDctfRegistro.FieldsDescription.VlPrincipal, DbType.Decimal);
        private TableAdapterField m_VlMulta = new TableAdapterField(MovDctfRegistro.FieldsName.VlMulta, MovDctfRegistro.FieldsDescription.VlMulta, DbType.Decimal);
        private TableAdapterField m_VlJuros = new TableAdapterField(MovDctfRegistro.FieldsName.VlJuros, MovDctfRegistro.FieldsDescription.VlJuros, DbType.Decimal);
        private TableAdapterField m_VlPago = new TableAdapterField(MovDctfRegistro.FieldsName.VlPago, MovDctfRegistro.FieldsDescription.VlPago, DbType.Decimal);
        private TableAdapterField m_ValorDebitoApuracao = new TableAdapterField(MovDctfRegistro.FieldsName.ValorDebitoApuracao, MovDctfRegistro.FieldsDescription.ValorDebitoApuracao, DbType.Decimal);
        private TableAdapterField m_CredidoVinculado = new TableAdapterField(MovDctfRegistro.FieldsName.CredidoVinculado, MovDctfRegistro.FieldsDescription.CredidoVinculado, DbType.Decimal);
        private TableAdapterField m_VlSaldoPagar = new TableAdapterField(MovDctfRegistro.FieldsName.VlSaldoPagar, MovDctfRegistro.FieldsDescription.VlSaldoPagar, DbType.Decimal);
        /// <summary>
        /// PrjCode (60) and TipoRegistro (30) are text columns. TipoRegistroDescricao, further
        /// down, is a separate text column with 100 and is not computed from TipoRegistro.
        /// </summary>
        private TableAdapterField m_PrjCode = new TableAdapterField(MovDctfRegistro.FieldsName.PrjCode, MovDctfRegistro.FieldsDescription.PrjCode, 60);
        private TableAdapterField m_TipoRegistro = new TableAdapterField(MovDctfRegistro.FieldsName.TipoRegistro, MovDctfRegistro.FieldsDescription.TipoRegistro, 30);
        /// <summary>
        /// DarfGerado is the only DbType.Boolean column and is exposed as a bool through
        /// GetBoolean.
        /// </summary>
        private TableAdapterField m_DarfGerado = new TableAdapterField(MovDctfRegistro.FieldsName.DarfGerado, MovDctfRegistro.FieldsDescription.DarfGerado, DbType.Boolean);
        /// <summary>
        /// OrigemProcesso is an integer column, while TipoPedido (10) and NumeroDcomp (24) are
        /// text.
        /// </summary>
        private TableAdapterField m_OrigemProcesso = new TableAdapterField(MovDctfRegistro.FieldsName.OrigemProcesso, MovDctfRegistro.FieldsDescription.OrigemProcesso, DbType.Int32);
        private TableAdapterField m_TipoPedido = new TableAdapterField(MovDctfRegistro.FieldsName.TipoPedido, MovDctfRegistro.FieldsDescription.TipoPedido, 10);
        private TableAdapterField m_NumeroDcomp = new TableAdapterField(MovDctfRegistro.FieldsName.NumeroDcomp, MovDctfRegistro.FieldsDescription.NumeroDcomp, 24);
        private TableAdapterField m_TipoRegistroDescricao = new TableAdapterField(MovDctfRegistro.FieldsName.TipoRegistroDescricao, MovDctfRegistro.FieldsDescription.TipoRegistroDescricao, 100);
        /// <summary>
        /// DebitoSCPINC is declared as text with 10, not as a decimal, and its property returns a
        /// string.
        /// </summary>
        private TableAdapterField m_DebitoSCPINC = new TableAdapterField(MovDctfRegistro.FieldsName.DebitoSCPINC, MovDctfRegistro.FieldsDescription.DebitoSCPINC, 10);
        /// <summary>
        /// DebitosQuotas is an integer column and VlSaldoPagarQuotas a decimal one; nothing in this
        /// class ties the second to VlSaldoPagar.
        /// </summary>
        private TableAdapterField m_DebitosQuotas = new TableAdapterField(MovDctfRegistro.FieldsName.DebitosQuotas, MovDctfRegistro.FieldsDescription.DebitosQuotas, DbType.Int32);
        private TableAdapterField m_VlSaldoPagarQuotas = new TableAdapterField(MovDctfRegistro.FieldsName.VlSaldoPagarQuotas, MovDctfRegistro.FieldsDescription.VlSaldoPagarQuotas, DbType.Decimal);
        /// <summary>
        /// PaDebito, AnoPostergado and TrimPostergado are integer columns. CodigoMunicipioOuro is
        /// text with 7, and CnpjSCP, CnpjIncorporacao and CnpjEstabelecimento each use 20, the same
        /// as Cnpj and Cpf.
        /// </summary>
        private TableAdapterField m_PaDebito = new TableAdapterField(MovDctfRegistro.FieldsName.PaDebito, MovDctfRegistro.FieldsDescription.PaDebito, DbType.Int32);
        private TableAdapterField m_CodigoMunicipioOuro = new TableAdapterField(MovDctfRegistro.FieldsName.CodigoMunicipioOuro, MovDctfRegistro.FieldsDescription.CodigoMunicipioOuro, 7);
        private TableAdapterField m_CnpjSCP = new TableAdapterField(MovDctfRegistro.FieldsName.CnpjSCP, MovDctfRegistro.FieldsDescription.CnpjSCP, 20);
        private TableAdapterField m_AnoPostergado = new TableAdapterField(MovDctfRegistro.FieldsName.AnoPostergado, MovDctfRegistro.FieldsDescription.AnoPostergado, DbType.Int32);
        private TableAdapterField m_TrimPostergado = new TableAdapterField(MovDctfRegistro.FieldsName.TrimPostergado, MovDctfRegistro.FieldsDescription.TrimPostergado, DbType.Int32);
        private TableAdapterField m_CnpjIncorporacao = new TableAdapterField(MovDctfRegistro.FieldsName.CnpjIncorporacao, MovDctfRegistro.FieldsDescription.CnpjIncorporacao, 20);
        private TableAdapterField m_CnpjEstabelecimento = new TableAdapterField(MovDctfRegistro.FieldsName.CnpjEstabelecimento, MovDctfRegistro.FieldsDescription.CnpjEstabelecimento, 20);

        #endregion Fields

        #region Construtores

        /// <summary>
        /// Passes the table name and false to the TableAdapter base. C# runs the field initializers
        /// above before it calls the base constructor, so every TableAdapterField already exists
        /// when the base constructor runs.
        /// </summary>
        public MovDctfRegistro() : base(MovDctfRegistro.Definition.TableName, false)
        {

        }

        /// <summary>
        /// Copy constructor: chaining to this() first sets up the table name and builds all the
        /// fields, and only then does CopyBy fill them from dctf.
        /// </summary>
        public MovDctfRegistro(MovDctfRegistro dctf) : this()
        {
            CopyBy(dctf);
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Every property follows this shape: the getter converts the field's stored value with a
        /// typed reader, here GetInt32, and the setter assigns the given value to Value with no
        /// validation or conversion in this class.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public int DctfId
        {
            get { return m_DctfId.GetInt32(); }
            set { m_DctfId.Value = value; }
        }
        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }
        /// <summary>
        /// Text properties read through GetString and assign the given string to Value as is. This
        /// class does not check a string set here against the field's number (60 for CardCode).
        /// </summary>
        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }
        /// <summary>
        /// CardName sits beside CardCode, but the two are set separately; nothing here fills one
        /// from the other.
        /// </summary>
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        /// <summary>
        /// Cnpj and Cpf are separate text columns; both can be set, and nothing here makes them
        /// exclusive.
        /// </summary>
        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { m_Cnpj.Value = value; }
        }
        public string Cpf
        {
            get { return m_Cpf.GetString(); }
            set { m_Cpf.Value = value; }
        }
        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }
        /// <summary>
        /// PeriodoApuracao and DtVencimento are the only properties that read through GetDateTime.
        /// </summary>
        public System.DateTime PeriodoApuracao
        {
            get { return m_PeriodoApuracao.GetDateTime(); }
            set { m_PeriodoApuracao.Value = value; }
        }
        public string OrdemEstabelecimento
        {
            get { return m_OrdemEstabelecimento.GetString(); }
            set { m_OrdemEstabelecimento.Value = value; }
        }
        public System.DateTime DtVencimento
        {
            get { return m_DtVencimento.GetDateTime(); }
            set { m_DtVencimento.Value = value; }
        }
        public string NReferencia
        {
            get { return m_NReferencia.GetString(); }
            set { m_NReferencia.Value = value; }
        }
        public string CEIObra
        {
            get { return m_CEIObra.GetString(); }
            set { m_CEIObra.Value = value; }
        }
        /// <summary>
        /// Decimal properties read through GetDecimal. Setting VlPrincipal, VlMulta or VlJuros does
        /// not update VlPago, VlSaldoPagar or any other amount.
        /// </summary>
        public decimal VlPrincipal
        {
            get { return m_VlPrincipal.GetDecimal(); }
            set { m_VlPrincipal.Value = value; }
        }
        public decimal VlMulta
        {
            get { return m_VlMulta.GetDecimal(); }
            set { m_VlMulta.Value = value; }
        }
        public decimal VlJuros
        {
            get { return m_VlJuros.GetDecimal(); }
            set { m_VlJuros.Value = value; }
        }
        public decimal VlPago
        {
            get { return m_VlPago.GetDecimal(); }
            set { m_VlPago.Value = value; }
        }
        public decimal ValorDebitoApuracao
        {
            get { return m_ValorDebitoApuracao.GetDecimal(); }
            set { m_ValorDebitoApuracao.Value = value; }
        }
        public decimal CredidoVinculado
        {
            get { return m_CredidoVinculado.GetDecimal(); }
            set { m_CredidoVinculado.Value = value; }
        }
        /// <summary>
        /// VlSaldoPagar is stored and read like any other decimal. The class computes no balance,
        /// so the value is whatever a caller sets.
        /// </summary>
        public decimal VlSaldoPagar
        {
            get { return m_VlSaldoPagar.GetDecimal(); }
            set { m_VlSaldoPagar.Value = value; }
        }
        public string PrjCode
        {
            get { return m_PrjCode.GetString(); }
            set { m_PrjCode.Value = value; }
        }
        public string TipoRegistro
        {
            get { return m_TipoRegistro.GetString(); }
            set { m_TipoRegistro.Value = value; }
        }
        /// <summary>
        /// Reads the Boolean column through GetBoolean.
        /// </summary>
        public bool DarfGerado
        {
            get { return m_DarfGerado.GetBoolean(); }
            set { m_DarfGerado.Value = value; }
        }
        /// <summary>
        /// OrigemProcesso is a plain int rather than an enum, so this property accepts any integer
        /// value.
        /// </summary>
        public int OrigemProcesso
        {
            get { return m_OrigemProcesso.GetInt32(); }
            set { m_OrigemProcesso.Value = value; }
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
        /// <summary>
        /// Stored independently of TipoRegistro; setting one leaves the other unchanged.
        /// </summary>
        public string TipoRegistroDescricao
        {
            get { return m_TipoRegistroDescricao.GetString(); }
            set { m_TipoRegistroDescricao.Value = value; }
        }
        /// <summary>
        /// Returns text, matching the text field declared for it, even though the neighbouring
        /// quota columns are numeric.
        /// </summary>
        public string DebitoSCPINC
        {
            get { return m_DebitoSCPINC.GetString(); }
            set { m_DebitoSCPINC.Value = value; }
        }
        public int DebitosQuotas
        {
            get { return m_DebitosQuotas.GetInt32(); }
            set { m_DebitosQuotas.Value = value; }
        }
        public decimal VlSaldoPagarQuotas
        {
            get { return m_VlSaldoPagarQuotas.GetDecimal(); }
            set { m_VlSaldoPagarQuotas.Value = value; }
        }
        /// <summary>
        /// PaDebito, AnoPostergado and TrimPostergado are plain int properties read through
        /// GetInt32; nothing here restricts their range.
        /// </summary>
        public int PaDebito
        {
            get { return m_PaDebito.GetInt32(); }
            set { m_PaDebito.Value = value; }
        }
        public string CodigoMunicipioOuro
        {
            get { return m_CodigoMunicipioOuro.GetString(); }
            set { m_CodigoMunicipioOuro.Value = value; }
        }
        /// <summary>
        /// CnpjSCP, CnpjIncorporacao and CnpjEstabelecimento are text properties read through
        /// GetString, like Cnpj.
        /// </summary>
        public string CnpjSCP
        {
            get { return m_CnpjSCP.GetString(); }
            set { m_CnpjSCP.Value = value; }
        }
        public int AnoPostergado
        {
            get { return m_AnoPostergado.GetInt32(); }
            set { m_AnoPostergado.Value = value; }
        }
        public int TrimPostergado
        {
            get { return m_TrimPostergado.GetInt32(); }
            set { m_TrimPostergado.Value = value; }
        }
        public string CnpjIncorporacao
        {
            get { return m_CnpjIncorporacao.GetString(); }
            set { m_CnpjIncorporacao.Value = value; }
        }
        /// <summary>
        /// This is the last column mapped by the class. A new column would follow the same pattern
        /// of name, label, field and property.
        /// </summary>
        public string CnpjEstabelecimento
        {
            get { return m_CnpjEstabelecimento.GetString(); }
            set { m_CnpjEstabelecimento.Value = value; }
        }

        #endregion Properties
    }
}
