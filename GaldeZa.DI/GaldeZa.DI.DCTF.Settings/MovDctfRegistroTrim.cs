/*
 * Maps one row of the MovDctfRegistroTrim table to a typed object built on TableAdapter. Each
 * column is described three times in parallel: its identifier in FieldsName, its label in
 * FieldsDescription, and a private TableAdapterField that combines the two with either a DbType or
 * a number. Every public property is a thin wrapper over one of those fields: it reads through the
 * field's typed getter and writes by assigning Value, so the object keeps no state of its own
 * outside the fields. Adding a column means adding a matching entry in both structs, a field and a
 * property.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class MovDctfRegistroTrim : TableAdapter
    {
        /// <summary>
        /// Only TableName is defined here. It is passed to the base constructor together with
        /// false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MovDctfRegistroTrim";
        }

        /// <summary>
        /// Column identifiers, each spelled exactly like the property that reads it, including
        /// CredidoVinculado as written. Every private field below takes its name from here, so
        /// renaming an entry changes the column that field is bound to.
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
            public static readonly string AnoApuracao = "AnoApuracao";
            public static readonly string TrimApuracao = "TrimApuracao";
            public static readonly string NumeroQuota = "NumeroQuota";
        }

        /// <summary>
        /// Labels paired one-to-one with FieldsName by member name. Most are readable Portuguese
        /// captions, but DctfId, Serial, Cnpj, Cpf, PrjCode and TipoRegistroDescricao reuse their
        /// identifier text as the label.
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
            public static readonly string DebitosQuotas = "Nº de Quotas";
            public static readonly string AnoApuracao = "Ano Apuração";
            public static readonly string TrimApuracao = "Trimestre Apuração";
            public static readonly string NumeroQuota = "Número da Quota";
        }

        /// <summary>
        /// Id is the only field built with the longer constructor form, which adds 11, 0 and two
        /// true flags after DbType.Int32. Every other field passes only a name, a label, and either
        /// a DbType or a single number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DctfId = new TableAdapterField(FieldsName.DctfId, FieldsDescription.DctfId, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// The fields created with a number instead of a DbType are exactly the ones whose
        /// properties read back through GetString. CardName takes the largest number, 255, while
        /// TipoPedido and DebitoSCPINC take the smallest, 10.
        /// </summary>
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 60);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 255);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 12);
        /// <summary>
        /// PeriodoApuracao is stored as a full DateTime, while AnoApuracao and TrimApuracao are
        /// kept as separate Int32 columns further down. Nothing in this class derives one from the
        /// other or checks that they agree.
        /// </summary>
        private TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.DateTime);
        private TableAdapterField m_OrdemEstabelecimento = new TableAdapterField(FieldsName.OrdemEstabelecimento, FieldsDescription.OrdemEstabelecimento, 12);
        private TableAdapterField m_DtVencimento = new TableAdapterField(FieldsName.DtVencimento, FieldsDescription.DtVencimento, DbType.DateTime);
        private TableAdapterField m_NReferencia = new TableAdapterField(FieldsName.NReferencia, FieldsDescription.NReferencia, 40);
        private TableAdapterField m_CEIObra = new TableAdapterField(FieldsName.CEIObra, FieldsDescription.CEIObra, 20);
        /// <summary>
        /// The seven money columns are all DbType.Decimal and independent of one another.
        /// VlSaldoPagar is stored, not computed here from ValorDebitoApuracao and CredidoVinculado,
        /// nor from the principal, fine and interest values.
        /// </summary>
        private TableAdapterField m_VlPrincipal = new TableAdapterField(FieldsName.VlPrincipal, FieldsDescription.VlPrincipal, DbType.Decimal);
        private TableAdapterField m_VlMulta = new TableAdapterField(FieldsName.VlMulta, FieldsDescription.VlMulta, DbType.Decimal);
        private TableAdapterField m_VlJuros = new TableAdapterField(FieldsName.VlJuros, FieldsDescription.VlJuros, DbType.Decimal);
        private TableAdapterField m_VlPago = new TableAdapterField(FieldsName.VlPago, FieldsDescription.VlPago, DbType.Decimal);
        private TableAdapterField m_ValorDebitoApuracao = new TableAdapterField(FieldsName.ValorDebitoApuracao, FieldsDescription.ValorDebitoApuracao, DbType.Decimal);
        private TableAdapterField m_CredidoVinculado = new TableAdapterField(FieldsName.CredidoVinculado, FieldsDescription.CredidoVinculado, DbType.Decimal);
        private TableAdapterField m_VlSaldoPagar = new TableAdapterField(FieldsName.VlSaldoPagar, FieldsDescription.VlSaldoPagar, DbType.Decimal);
        private TableAdapterField m_PrjCode = new TableAdapterField(FieldsName.PrjCode, FieldsDescription.PrjCode, 60);
        private TableAdapterField m_TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 30);
        /// <summary>
        /// DarfGerado is the only Boolean column and is read through GetBoolean.
        /// </summary>
        private TableAdapterField m_DarfGerado = new TableAdapterField(FieldsName.DarfGerado, FieldsDescription.DarfGerado, DbType.Boolean);
        private TableAdapterField m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, DbType.Int32);
        private TableAdapterField m_TipoPedido = new TableAdapterField(FieldsName.TipoPedido, FieldsDescription.TipoPedido, 10);
        private TableAdapterField m_NumeroDcomp = new TableAdapterField(FieldsName.NumeroDcomp, FieldsDescription.NumeroDcomp, 24);
        private TableAdapterField m_TipoRegistroDescricao = new TableAdapterField(FieldsName.TipoRegistroDescricao, FieldsDescription.TipoRegistroDescricao, 100);
        private TableAdapterField m_DebitoSCPINC = new TableAdapterField(FieldsName.DebitoSCPINC, FieldsDescription.DebitoSCPINC, 10);
        /// <summary>
        /// DebitosQuotas and NumeroQuota are separate Int32 columns, and this class sets no bound
        /// between a quota number and the quota count.
        /// </summary>
        private TableAdapterField m_DebitosQuotas = new TableAdapterField(FieldsName.DebitosQuotas, FieldsDescription.DebitosQuotas, DbType.Int32);
        private TableAdapterField m_AnoApuracao = new TableAdapterField(FieldsName.AnoApuracao, FieldsDescription.AnoApuracao, DbType.Int32);
        private TableAdapterField m_TrimApuracao = new TableAdapterField(FieldsName.TrimApuracao, FieldsDescription.TrimApuracao, DbType.Int32);
        private TableAdapterField m_NumeroQuota = new TableAdapterField(FieldsName.NumeroQuota, FieldsDescription.NumeroQuota, DbType.Int32);

        /// <summary>
        /// Builds an empty row bound to MovDctfRegistroTrim, passing false as the base
        /// constructor's second argument. C# runs the field initializers above before this base
        /// call, so all 35 fields already exist when the TableAdapter constructor executes.
        /// </summary>
        public MovDctfRegistroTrim()
            : base(Definition.TableName, false)
        { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the object is fully set up with its
        /// table name and fields before CopyBy is called with dctf.
        /// </summary>
        public MovDctfRegistroTrim(MovDctfRegistroTrim dctf)
            : this()
        {
            this.CopyBy<MovDctfRegistroTrim>(dctf);
        }

        /// <summary>
        /// Each property getter returns the result of its field's typed getter, and each setter
        /// stores the incoming value in the field's Value. What a getter returns for a field that
        /// was never set is decided by TableAdapterField.
        /// </summary>
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        /// <summary>
        /// EntidadeId and DctfId are plain Int32 columns with no validation in the setter, so any
        /// integer, including zero or a negative number, is stored as given.
        /// </summary>
        public int EntidadeId
        {
            get { return this.m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public int DctfId
        {
            get { return this.m_DctfId.GetInt32(); }
            set { this.m_DctfId.Value = value; }
        }

        /// <summary>
        /// ObjType, DocEntry and Serial follow the same Int32 pattern. Along with EntidadeId they
        /// are set independently, and the class enforces no combination of them.
        /// </summary>
        public int ObjType
        {
            get { return this.m_ObjType.GetInt32(); }
            set { this.m_ObjType.Value = value; }
        }

        public int DocEntry
        {
            get { return this.m_DocEntry.GetInt32(); }
            set { this.m_DocEntry.Value = value; }
        }

        public int Serial
        {
            get { return this.m_Serial.GetInt32(); }
            set { this.m_Serial.Value = value; }
        }

        /// <summary>
        /// CardCode and CardName pass strings straight to Value. The setter itself does not trim
        /// the text or cut it to the number given for the field, 60 and 255.
        /// </summary>
        public string CardCode
        {
            get { return this.m_CardCode.GetString(); }
            set { this.m_CardCode.Value = value; }
        }

        public string CardName
        {
            get { return this.m_CardName.GetString(); }
            set { this.m_CardName.Value = value; }
        }

        /// <summary>
        /// Cnpj and Cpf are separate 20-wide string columns with separate properties, and the class
        /// does not require that only one of them be filled.
        /// </summary>
        public string Cnpj
        {
            get { return this.m_Cnpj.GetString(); }
            set { this.m_Cnpj.Value = value; }
        }

        public string Cpf
        {
            get { return this.m_Cpf.GetString(); }
            set { this.m_Cpf.Value = value; }
        }

        /// <summary>
        /// CodigoReceita is a string rather than a number, so any leading zeros in the assigned
        /// value are kept as text.
        /// </summary>
        public string CodigoReceita
        {
            get { return this.m_CodigoReceita.GetString(); }
            set { this.m_CodigoReceita.Value = value; }
        }

        /// <summary>
        /// Reads through GetDateTime. A caller that means only a date still stores whatever
        /// time-of-day part the assigned DateTime carries.
        /// </summary>
        public DateTime PeriodoApuracao
        {
            get { return this.m_PeriodoApuracao.GetDateTime(); }
            set { this.m_PeriodoApuracao.Value = value; }
        }

        /// <summary>
        /// OrdemEstabelecimento is kept as text of width 12 rather than as an integer, so any
        /// comparison on this property is a string comparison.
        /// </summary>
        public string OrdemEstabelecimento
        {
            get { return this.m_OrdemEstabelecimento.GetString(); }
            set { this.m_OrdemEstabelecimento.Value = value; }
        }

        public DateTime DtVencimento
        {
            get { return this.m_DtVencimento.GetDateTime(); }
            set { this.m_DtVencimento.Value = value; }
        }

        /// <summary>
        /// NReferencia and CEIObra are free-text columns of 40 and 20, and nothing here checks
        /// their format.
        /// </summary>
        public string NReferencia
        {
            get { return this.m_NReferencia.GetString(); }
            set { this.m_NReferencia.Value = value; }
        }

        public string CEIObra
        {
            get { return this.m_CEIObra.GetString(); }
            set { this.m_CEIObra.Value = value; }
        }

        /// <summary>
        /// VlPrincipal, VlMulta and VlJuros are stored separately, and VlPago is not summed from
        /// them in this class.
        /// </summary>
        public decimal VlPrincipal
        {
            get { return this.m_VlPrincipal.GetDecimal(); }
            set { this.m_VlPrincipal.Value = value; }
        }

        public decimal VlMulta
        {
            get { return this.m_VlMulta.GetDecimal(); }
            set { this.m_VlMulta.Value = value; }
        }

        public decimal VlJuros
        {
            get { return this.m_VlJuros.GetDecimal(); }
            set { this.m_VlJuros.Value = value; }
        }

        public decimal VlPago
        {
            get { return this.m_VlPago.GetDecimal(); }
            set { this.m_VlPago.Value = value; }
        }

        /// <summary>
        /// ValorDebitoApuracao, CredidoVinculado and VlSaldoPagar each hold whatever the caller
        /// assigns. For example, setting a debit of 100 and a credit of 40 leaves VlSaldoPagar
        /// unchanged until the caller writes 60 to it.
        /// </summary>
        public decimal ValorDebitoApuracao
        {
            get { return this.m_ValorDebitoApuracao.GetDecimal(); }
            set { this.m_ValorDebitoApuracao.Value = value; }
        }

        public decimal CredidoVinculado
        {
            get { return this.m_CredidoVinculado.GetDecimal(); }
            set { this.m_CredidoVinculado.Value = value; }
        }

        public decimal VlSaldoPagar
        {
            get { return this.m_VlSaldoPagar.GetDecimal(); }
            set { this.m_VlSaldoPagar.Value = value; }
        }

        public string PrjCode
        {
            get { return this.m_PrjCode.GetString(); }
            set { this.m_PrjCode.Value = value; }
        }

        /// <summary>
        /// TipoRegistro and TipoRegistroDescricao are independent strings of 30 and 100, so setting
        /// one does not update the other.
        /// </summary>
        public string TipoRegistro
        {
            get { return this.m_TipoRegistro.GetString(); }
            set { this.m_TipoRegistro.Value = value; }
        }

        public bool DarfGerado
        {
            get { return this.m_DarfGerado.GetBoolean(); }
            set { this.m_DarfGerado.Value = value; }
        }

        /// <summary>
        /// OrigemProcesso is an Int32, while the neighbouring TipoPedido and NumeroDcomp are
        /// strings of 10 and 24.
        /// </summary>
        public int OrigemProcesso
        {
            get { return this.m_OrigemProcesso.GetInt32(); }
            set { this.m_OrigemProcesso.Value = value; }
        }

        public string TipoPedido
        {
            get { return this.m_TipoPedido.GetString(); }
            set { this.m_TipoPedido.Value = value; }
        }

        public string NumeroDcomp
        {
            get { return this.m_NumeroDcomp.GetString(); }
            set { this.m_NumeroDcomp.Value = value; }
        }

        public string TipoRegistroDescricao
        {
            get { return this.m_TipoRegistroDescricao.GetString(); }
            set { this.m_TipoRegistroDescricao.Value = value; }
        }

        /// <summary>
        /// DebitoSCPINC is a string column of width 10, unlike the Decimal money columns, so any
        /// arithmetic on it needs a conversion by the caller.
        /// </summary>
        public string DebitoSCPINC
        {
            get { return this.m_DebitoSCPINC.GetString(); }
            set { this.m_DebitoSCPINC.Value = value; }
        }

        public int DebitosQuotas
        {
            get { return this.m_DebitosQuotas.GetInt32(); }
            set { this.m_DebitosQuotas.Value = value; }
        }

        /// <summary>
        /// AnoApuracao and TrimApuracao hold the year and quarter as plain integers with no range
        /// check, so the setter accepts a quarter of 0 or 5.
        /// </summary>
        public int AnoApuracao
        {
            get { return this.m_AnoApuracao.GetInt32(); }
            set { this.m_AnoApuracao.Value = value; }
        }

        public int TrimApuracao
        {
            get { return this.m_TrimApuracao.GetInt32(); }
            set { this.m_TrimApuracao.Value = value; }
        }

        /// <summary>
        /// NumeroQuota is the last property. A new column needs its property added here, alongside
        /// its FieldsName, FieldsDescription and private field entries.
        /// </summary>
        public int NumeroQuota
        {
            get { return this.m_NumeroQuota.GetInt32(); }
            set { this.m_NumeroQuota.Value = value; }
        }
    }
}
