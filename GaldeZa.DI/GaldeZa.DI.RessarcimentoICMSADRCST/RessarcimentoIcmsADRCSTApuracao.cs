/*
 * Maps one row of the RessarcimentoIcmsADRCSTApuracao table onto typed properties. It also offers
 * four queries that read stored rows back through their RessarcimentoIcmsADRCST header, limited to
 * headers whose status is Fechado. Each column has a key in FieldsName and a label in
 * FieldsDescription, and a private TableAdapterField holds the value behind one public property.
 * The property's getter converts that value with GetInt32, GetDecimal, GetString, GetDateTime or
 * GetBoolean. Each query builds a TableQuery over this table aliased T0, joins the header table
 * aliased T1, adds filters and sometimes a sort and a row limit, and passes the query to the
 * inherited FillCollection, which returns a list of this class. The queries take all their inputs
 * from parameters and build fresh table objects through DBTaxOne.CreateObject, so they do not
 * depend on the property values of the instance they are called on.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    /// Inherits from TableAdapter, which supplies FillCollection and the OnBeforeAdd event used
    /// below. This class contributes the column declarations, a constructor and the four read
    /// queries. Each instance holds the values of a single row.
    /// </summary>
    public class RessarcimentoIcmsADRCSTApuracao : TableAdapter
    {
        /// <summary>
        /// Column keys. Every constant here has a value equal to its own member name, for example
        /// DataMov is "DataMov". The TableAdapterField constructors and the lookups such as
        /// query.Collumns[FieldsName.DataMov] in the queries both use this same text, so changing a
        /// value here changes the key that both sides see.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// ID, the header reference and the entity, period and order identifiers come first. Of
            /// these, only RessarcimentoIcmsADRCSTId takes part in a query, where it is matched
            /// against the header ID.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsADRCSTId = "RessarcimentoIcmsADRCSTId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string NumeroOrdemId = "NumeroOrdemId";

            public static readonly string IndOper = "IndOper";

            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string DataMov = "DataMov";

            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            public static readonly string Serial = "Serial";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string NumeroSerieEquipamento = "NumeroSerieEquipamento";

            /// <summary>
            /// The participant block holds a copy of the counterpart's registration and address
            /// data on the row itself. No query in this class filters on any of these columns.
            /// </summary>
            public static readonly string Participante = "Participante";
            public static readonly string BPCode = "BPCode";
            public static readonly string BPName = "BPName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string UF = "UF";
            public static readonly string PkAddres = "PkAddres";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";

            /// <summary>
            /// The Base* keys and SequencialItem describe which source line a row came from. Among
            /// them, only SequencialItem is used in a query.
            /// </summary>
            public static readonly string BaseObjType = "BaseObjType";
            public static readonly string BaseDocEntry = "BaseDocEntry";
            public static readonly string BaseLineNum = "BaseLineNum";
            public static readonly string SequencialItem = "SequencialItem";

            public static readonly string Item = "Item";
            public static readonly string Unidade = "Unidade";
            public static readonly string CodigoBarras = "CodigoBarras";
            public static readonly string CodigoNcm = "CodigoNcm";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorMercadorias = "ValorMercadorias";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodigoCest = "CodigoCest";
            public static readonly string CodigoCstCsosn = "CodigoCstCsosn";
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string ValorIcms = "ValorIcms";
            public static readonly string BaseIcmsSt = "BaseIcmsSt";
            public static readonly string AliqIcmsSt = "AliqIcmsSt";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string MVASt = "MVASt";
            public static readonly string BaseIcmsStAntecipado = "BaseIcmsStAntecipado";
            public static readonly string AliqIcmsStAntecipado = "AliqIcmsStAntecipado";
            public static readonly string ValorIcmsStAntecipado = "ValorIcmsStAntecipado";
            public static readonly string ValorIcmsTotal = "ValorIcmsTotal";

            /// <summary>
            /// The keys from here through SimplesNacional hold per-row balances, supported amounts
            /// and comparison amounts. This class stores these values but computes none of them.
            /// </summary>
            public static readonly string QuantidadeEntrada = "QuantidadeEntrada";
            public static readonly string QuantidadeSaida = "QuantidadeSaida";
            public static readonly string QuantidadeSaldo = "QuantidadeSaldo";
            public static readonly string ValorUnitarioSaldo = "ValorUnitarioSaldo";
            public static readonly string ValorUnitarioSuportadoEntrada = "ValorUnitarioSuportadoEntrada";
            public static readonly string ValorSuportadoEntrada = "ValorSuportadoEntrada";
            public static readonly string ValorUnitarioSuportadoSaida = "ValorUnitarioSuportadoSaida";
            public static readonly string ValorSuportadoSaida = "ValorSuportadoSaida";
            public static readonly string ValorSuportadoSaldo = "ValorSuportadoSaldo";
            public static readonly string AliqIcmsConfronto = "AliqIcmsConfronto";
            public static readonly string ValorUnitarioConfronto = "ValorUnitarioConfronto";
            public static readonly string ValorConfronto = "ValorConfronto";
            public static readonly string ValorRessarcimento = "ValorRessarcimento";
            public static readonly string ValorComplemento = "ValorComplemento";
            public static readonly string ValorIcmsCreditoOperacaoPropria = "ValorIcmsCreditoOperacaoPropria";
            public static readonly string AliqFCP = "AliqFCP";
            public static readonly string CodRespRetencao = "CodRespRetencao";
            public static readonly string EntidadeIdCD = "EntidadeIdCD";
            public static readonly string CNPJCD = "CNPJCD";
            public static readonly string IECD = "IECD";

            public static readonly string CodRegEspecial = "CodRegEspecial";
            public static readonly string CodANP = "CodANP";

            public static readonly string IsCancel = "IsCancel";
            public static readonly string Cancelado = "Cancelado";
            public static readonly string ChaveReferenciada = "ChaveReferenciada";
            public static readonly string SimplesNacional = "SimplesNacional";
        }

        /// <summary>
        /// Human-readable labels, passed as the second argument of most TableAdapterField
        /// constructors. Unlike FieldsName, many of these values differ from their member names and
        /// contain spaces, dots or accents; for example, DocEntry is labelled "Numero Interno".
        /// Nothing in this file uses them as column keys.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsADRCSTId = "RessarcimentoIcmsADRCSTId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PeriodoId = "PeriodoId";
            /// <summary>
            /// The label drops the Id suffix and reads "NumeroOrdem", while the key in FieldsName
            /// keeps "NumeroOrdemId". Code that looks up a column must use FieldsName, not this
            /// label.
            /// </summary>
            public static readonly string NumeroOrdemId = "NumeroOrdem";

            public static readonly string IndOper = "Ind.Operacao";

            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "Numero Interno";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string DataMov = "Data";

            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            public static readonly string Serial = "Serial";
            public static readonly string ChaveAcesso = "Chave Acesso";
            public static readonly string NumeroSerieEquipamento = "Numero SerieEquipamento";

            public static readonly string Participante = "Cod.Participante";
            public static readonly string BPCode = "Cod.PN";
            public static readonly string BPName = "Nome PN";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string UF = "UF";
            public static readonly string PkAddres = "PkAddres";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";

            public static readonly string BaseObjType = "BaseObjType";
            /// <summary>
            /// BaseDocEntry and BaseLineNum get "Ref." and "Seq." style labels. Note that
            /// SequencialItem, the column GetByDocumento filters on, is labelled "Numero Seq.
            /// Ref.", while BaseLineNum is labelled "Numero Seq.".
            /// </summary>
            public static readonly string BaseDocEntry = "Ref.Numero Interno";
            public static readonly string BaseLineNum = "Numero Seq.";
            public static readonly string SequencialItem = "Numero Seq. Ref.";

            public static readonly string Item = "Cod.Item";
            public static readonly string Unidade = "Unidade";
            /// <summary>
            /// The labels for CodigoBarras, CodigoNcm and CodigoCest are defined here, but the
            /// field declarations for those three columns pass null instead of these entries.
            /// </summary>
            public static readonly string CodigoBarras = "Código Barras";
            public static readonly string CodigoNcm = "Codigo.Ncm";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "Valor Unitário";
            public static readonly string ValorMercadorias = "Valor Mercadorias";
            public static readonly string ValorContabil = "Valor Contábil";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodigoCest = "Cest";
            public static readonly string CodigoCstCsosn = "CodigoCstCsosn";
            public static readonly string BaseIcms = "Base ICMS";
            public static readonly string AliqIcms = "Aliq. ICMS";
            public static readonly string ValorIcms = "Vl.ICMS";
            public static readonly string BaseIcmsSt = "Base ICMS-St";
            public static readonly string AliqIcmsSt = "Aliq. ICMS-St";
            public static readonly string ValorIcmsSt = "Vl.ICMS-St";
            public static readonly string MVASt = "MVASt";
            public static readonly string BaseIcmsStAntecipado = "Base ICMS-St Antecipado";
            public static readonly string AliqIcmsStAntecipado = "Aliq. ICMS-StAntecipado";
            public static readonly string ValorIcmsStAntecipado = "Valor ICMS-St Antecipado";
            public static readonly string ValorIcmsTotal = "Vl.ICMS Total";

            public static readonly string QuantidadeEntrada = "Quantidade Entrada";
            public static readonly string QuantidadeSaida = "Quantidade Saida";
            public static readonly string QuantidadeSaldo = "Quantidade Saldo";
            public static readonly string ValorUnitarioSaldo = "Vl.Unitário Saldo";
            public static readonly string ValorUnitarioSuportadoEntrada = "Vl.Unitário Suportado Entrada";
            public static readonly string ValorSuportadoEntrada = "Vl.Suportado Entrada";
            public static readonly string ValorUnitarioSuportadoSaida = "Vl.Unitário Suportado Saida";
            public static readonly string ValorSuportadoSaida = "Vl.Suportado Saída";
            public static readonly string ValorSuportadoSaldo = "Vl.Suportado Saldo";
            public static readonly string AliqIcmsConfronto = "Aliq.ICMS Confronto";
            public static readonly string ValorUnitarioConfronto = "Vl.Unitário Confronto";
            public static readonly string ValorConfronto = "Valor Confronto";
            public static readonly string ValorRessarcimento = "Valor Ressarcimento";
            public static readonly string ValorComplemento = "Valor Complemento";
            public static readonly string ValorIcmsCreditoOperacaoPropria = "Vl.ICMS CreditoOperacaoPropria";
            public static readonly string AliqFCP = "Alíquota FCP/FECOP";
            /// <summary>
            /// This label is a full sentence, while the matching key is the short CodRespRetencao.
            /// Only FieldsName determines how the column is addressed.
            /// </summary>
            public static readonly string CodRespRetencao = "Código Responsavel pela Retenção do ICMS-ST";
            public static readonly string EntidadeIdCD = "ID do Centro de Distribuição";
            public static readonly string CNPJCD = "CNPJ do Centro de Distribuição";
            public static readonly string IECD = "I.E. do Centro de Distribuição";

            public static readonly string CodRegEspecial = "Código do Regime Especial";
            public static readonly string CodANP = "Código ANP";

            public static readonly string IsCancel = "Cancelamento";
            /// <summary>
            /// Cancelado is labelled as a code here, but its field and property are declared as
            /// Boolean.
            /// </summary>
            public static readonly string Cancelado = "Código do Cancelamento";
            public static readonly string ChaveReferenciada = "Chave Referenciada";
            public static readonly string SimplesNacional = "Simples Nacional";
        }

        /// <summary>
        /// Passes the table name, which is the same text as the class name, together with false to
        /// the TableAdapter base constructor.
        /// </summary>
        public RessarcimentoIcmsADRCSTApuracao() : base("RessarcimentoIcmsADRCSTApuracao", false)
        {
            // Each instance subscribes its own RessarcimentoIcmsADRCSTApuracao_OnBeforeAdd handler
            // to the base class's OnBeforeAdd event as soon as it is constructed.
            this.OnBeforeAdd += RessarcimentoIcmsADRCSTApuracao_OnBeforeAdd;
        }

        private void RessarcimentoIcmsADRCSTApuracao_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true and true. Every other
        /// integer column uses the three-argument form that passes DbType.Int32 alone.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The same pattern repeats for every column. The getter converts the stored value with the
        /// typed getter that matches the property type, and the setter stores the assigned value in
        /// Value as it is. A property and its TableAdapterField must therefore agree on type: an
        /// Int32 field read through GetInt32, a Decimal field through GetDecimal, and so on.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// This holds the ID of the owning RessarcimentoIcmsADRCST header. Every query joins this
        /// table's rows to the header through the header's ID, and then filters on header columns
        /// such as EntidadeId and status.
        /// </summary>
        private TableAdapterField m_RessarcimentoIcmsADRCSTId = new TableAdapterField(FieldsName.RessarcimentoIcmsADRCSTId, FieldsDescription.RessarcimentoIcmsADRCSTId, System.Data.DbType.Int32);
        public int RessarcimentoIcmsADRCSTId
        {
            get { return m_RessarcimentoIcmsADRCSTId.GetInt32(); }
            set { m_RessarcimentoIcmsADRCSTId.Value = value; }
        }

        /// <summary>
        /// The row carries its own EntidadeId, but the queries filter on the header's EntidadeId
        /// (T1), not on this column. A row whose value here differed from its header's would still
        /// be selected by its header's entity.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// PeriodoId and NumeroOrdemId are stored as plain Int32 values. No query in this class
        /// filters or sorts on them.
        /// </summary>
        private TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, System.Data.DbType.Int32);
        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }

        private TableAdapterField m_NumeroOrdemId = new TableAdapterField(FieldsName.NumeroOrdemId, FieldsDescription.NumeroOrdemId, System.Data.DbType.Int32);
        public int NumeroOrdemId
        {
            get { return m_NumeroOrdemId.GetInt32(); }
            set { m_NumeroOrdemId.Value = value; }
        }

        /// <summary>
        /// IndOper is compared with pIndOper in GetByDocumentosAnteriores and with the fixed value
        /// 0 in GetByDocumentosEntradaAnteriores. The other two queries ignore it.
        /// </summary>
        private TableAdapterField m_IndOper = new TableAdapterField(FieldsName.IndOper, FieldsDescription.IndOper, System.Data.DbType.Int32);
        public int IndOper
        {
            get { return m_IndOper.GetInt32(); }
            set { m_IndOper.Value = value; }
        }

        /// <summary>
        /// ObjType is filtered together with DocEntry in GetByDocumento and
        /// GetByGroupbyItensDocumento. GetByDocumentosAnteriores instead accepts any value
        /// contained in its pobjecType array.
        /// </summary>
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }

        /// <summary>
        /// DocEntry is matched for equality in the two document lookups. It is not used by the
        /// date-based history queries.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        /// <summary>
        /// String columns are declared with a single integer in place of a DbType: 30 here, 10 for
        /// Modelo and Serie, 44 for ChaveAcesso and ChaveReferenciada, and 2 for UF.
        /// </summary>
        private TableAdapterField m_TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, 30);
        public string TipoDocumento
        {
            get { return m_TipoDocumento.GetString(); }
            set { m_TipoDocumento.Value = value; }
        }

        /// <summary>
        /// DataMov is the only date column. The two history queries keep rows where DataMov is less
        /// than or equal to pData, so a row dated exactly pData is included. Both queries also sort
        /// on this column in descending order.
        /// </summary>
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, System.Data.DbType.DateTime);
        public DateTime DataMov
        {
            get { return m_DataMov.GetDateTime(); }
            set { m_DataMov.Value = value; }
        }

        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
        public string Modelo
        {
            get { return m_Modelo.GetString(); }
            set { m_Modelo.Value = value; }
        }

        /// <summary>
        /// This field is declared between Modelo and Serie, while FieldsName lists it after
        /// ChaveAcesso. Nothing in this file depends on the order in which the fields are declared.
        /// </summary>
        private TableAdapterField m_NumeroSerieEquipamento = new TableAdapterField(FieldsName.NumeroSerieEquipamento, FieldsDescription.NumeroSerieEquipamento, 21);
        public string NumeroSerieEquipamento
        {
            get { return m_NumeroSerieEquipamento.GetString(); }
            set { m_NumeroSerieEquipamento.Value = value; }
        }

        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
        public string Serie
        {
            get { return m_Serie.GetString(); }
            set { m_Serie.Value = value; }
        }

        /// <summary>
        /// Serial is stored as Int32, while its neighbours Modelo and Serie are strings.
        /// </summary>
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);
        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        /// <summary>
        /// Declared with 44, the same number used for ChaveReferenciada further down.
        /// </summary>
        private TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        public string ChaveAcesso
        {
            get { return m_ChaveAcesso.GetString(); }
            set { m_ChaveAcesso.Value = value; }
        }

        /// <summary>
        /// Participante and BPCode are both declared with 30. BPName is declared with 200.
        /// </summary>
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, FieldsDescription.Participante, 30);
        public string Participante
        {
            get { return m_Participante.GetString(); }
            set { m_Participante.Value = value; }
        }

        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        public string BPCode
        {
            get { return m_BPCode.GetString(); }
            set { m_BPCode.Value = value; }
        }

        private TableAdapterField m_BPName = new TableAdapterField(FieldsName.BPName, FieldsDescription.BPName, 200);
        public string BPName
        {
            get { return m_BPName.GetString(); }
            set { m_BPName.Value = value; }
        }

        /// <summary>
        /// CNPJ and CPF are separate columns, each declared with 20. Nothing here checks that only
        /// one of them is filled.
        /// </summary>
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        public string CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }

        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        public string CPF
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }

        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, FieldsDescription.SUFRAMA, 60);
        public string SUFRAMA
        {
            get { return m_SUFRAMA.GetString(); }
            set { m_SUFRAMA.Value = value; }
        }

        /// <summary>
        /// IE is declared with 200, the same as IECD, while UF below is declared with 2.
        /// </summary>
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        public string IE
        {
            get { return m_IE.GetString(); }
            set { m_IE.Value = value; }
        }

        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        /// <summary>
        /// PkAddres is declared with 400, the largest string column in the class. Its name is used
        /// exactly as written in both FieldsName and FieldsDescription.
        /// </summary>
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, FieldsDescription.PkAddres, 400);
        public string PkAddres
        {
            get { return m_PkAddres.GetString(); }
            set { m_PkAddres.Value = value; }
        }

        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);
        public string Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }

        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 60);
        public string Endereco
        {
            get { return m_Endereco.GetString(); }
            set { m_Endereco.Value = value; }
        }

        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 50);
        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }

        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }

        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        public string Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }

        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 50);
        public string Cep
        {
            get { return m_Cep.GetString(); }
            set { m_Cep.Value = value; }
        }

        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 50);
        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }

        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);
        public string CodIBGE
        {
            get { return m_CodIBGE.GetString(); }
            set { m_CodIBGE.Value = value; }
        }

        /// <summary>
        /// BaseObjType, BaseDocEntry and BaseLineNum are not used by any query here. GetByDocumento
        /// matches its line argument against SequencialItem instead.
        /// </summary>
        private TableAdapterField m_BaseObjType = new TableAdapterField(FieldsName.BaseObjType, FieldsDescription.BaseObjType, DbType.Int32);
        public int BaseObjType
        {
            get { return m_BaseObjType.GetInt32(); }
            set { m_BaseObjType.Value = value; }
        }

        private TableAdapterField m_BaseDocEntry = new TableAdapterField(FieldsName.BaseDocEntry, FieldsDescription.BaseDocEntry, DbType.Int32);
        public int BaseDocEntry
        {
            get { return m_BaseDocEntry.GetInt32(); }
            set { m_BaseDocEntry.Value = value; }
        }

        private TableAdapterField m_BaseLineNum = new TableAdapterField(FieldsName.BaseLineNum, FieldsDescription.BaseLineNum, DbType.Int32);
        public int BaseLineNum
        {
            get { return m_BaseLineNum.GetInt32(); }
            set { m_BaseLineNum.Value = value; }
        }

        /// <summary>
        /// This is the column GetByDocumento compares with pLineNum. Rows for one document line are
        /// therefore located through this value, not through BaseLineNum.
        /// </summary>
        private TableAdapterField m_SequencialItem = new TableAdapterField(FieldsName.SequencialItem, FieldsDescription.SequencialItem, System.Data.DbType.Int32);
        public int SequencialItem
        {
            get { return m_SequencialItem.GetInt32(); }
            set { m_SequencialItem.Value = value; }
        }

        /// <summary>
        /// Item is the only product column used in a query: GetByDocumentosAnteriores compares it
        /// for equality with pitemcode. The query returns nothing for a code that matches no stored
        /// row.
        /// </summary>
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);
        public string Item
        {
            get { return m_Item.GetString(); }
            set { m_Item.Value = value; }
        }

        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        /// <summary>
        /// Unidade is declared with 200, the same as Descricao. CodigoBarras below is declared with
        /// 14.
        /// </summary>
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 200);
        public string Unidade
        {
            get { return m_Unidade.GetString(); }
            set { m_Unidade.Value = value; }
        }

        /// <summary>
        /// CodigoBarras, CodigoNcm and CodigoCest pass null as their description instead of their
        /// FieldsDescription entry. The labels defined above for these three columns never reach
        /// their fields.
        /// </summary>
        private TableAdapterField m_CodigoBarras = new TableAdapterField(FieldsName.CodigoBarras, null, 14);
        public string CodigoBarras
        {
            get { return m_CodigoBarras.GetString(); }
            set { m_CodigoBarras.Value = value; }
        }

        private TableAdapterField m_CodigoNcm = new TableAdapterField(FieldsName.CodigoNcm, null, 20);
        public string CodigoNcm
        {
            get { return m_CodigoNcm.GetString(); }
            set { m_CodigoNcm.Value = value; }
        }

        /// <summary>
        /// Decimal columns pass two numbers after DbType.Decimal. Quantities use 19 and 3, money
        /// totals use 19 and 2, and most unit values and rates use 19 and 6.
        /// </summary>
        private TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, System.Data.DbType.Decimal, 19, 3);
        public decimal Quantidade
        {
            get { return m_Quantidade.GetDecimal(); }
            set { m_Quantidade.Value = value; }
        }

        /// <summary>
        /// The unit value uses 19 and 6, while ValorMercadorias and ValorContabil, which follow,
        /// use 19 and 2. This class does not multiply the unit value by Quantidade; it stores each
        /// column as it is given.
        /// </summary>
        private TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, System.Data.DbType.Decimal, 19, 6);
        public decimal ValorUnitario
        {
            get { return m_ValorUnitario.GetDecimal(); }
            set { m_ValorUnitario.Value = value; }
        }

        private TableAdapterField m_ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorMercadorias
        {
            get { return m_ValorMercadorias.GetDecimal(); }
            set { m_ValorMercadorias.Value = value; }
        }

        private TableAdapterField m_ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorContabil
        {
            get { return m_ValorContabil.GetDecimal(); }
            set { m_ValorContabil.Value = value; }
        }

        /// <summary>
        /// CFOP is kept as a string of 10, not as a number, so codes are compared as text wherever
        /// they are used.
        /// </summary>
        private TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        public string CFOP
        {
            get { return m_CFOP.GetString(); }
            set { m_CFOP.Value = value; }
        }

        private TableAdapterField m_CodigoCest = new TableAdapterField(FieldsName.CodigoCest, null, 20);
        public string CodigoCest
        {
            get { return m_CodigoCest.GetString(); }
            set { m_CodigoCest.Value = value; }
        }

        /// <summary>
        /// CodigoCstCsosn is declared with 3, one of the smallest string columns here.
        /// </summary>
        private TableAdapterField m_CodigoCstCsosn = new TableAdapterField(FieldsName.CodigoCstCsosn, FieldsDescription.CodigoCstCsosn, 3);
        public string CodigoCstCsosn
        {
            get { return m_CodigoCstCsosn.GetString(); }
            set { m_CodigoCstCsosn.Value = value; }
        }

        /// <summary>
        /// The base, rate and value triples for ICMS, ICMS-ST and ICMS-ST antecipado all follow the
        /// same pattern: bases and values use 19 and 2, and rates use 19 and 6. This class does not
        /// multiply a base by its rate; each value is stored separately.
        /// </summary>
        private TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, System.Data.DbType.Decimal, 19, 2);
        public decimal BaseIcms
        {
            get { return m_BaseIcms.GetDecimal(); }
            set { m_BaseIcms.Value = value; }
        }

        private TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, System.Data.DbType.Decimal, 19, 6);
        public decimal AliqIcms
        {
            get { return m_AliqIcms.GetDecimal(); }
            set { m_AliqIcms.Value = value; }
        }

        private TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorIcms
        {
            get { return m_ValorIcms.GetDecimal(); }
            set { m_ValorIcms.Value = value; }
        }

        private TableAdapterField m_BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, System.Data.DbType.Decimal, 19, 2);
        public decimal BaseIcmsSt
        {
            get { return m_BaseIcmsSt.GetDecimal(); }
            set { m_BaseIcmsSt.Value = value; }
        }

        private TableAdapterField m_AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, System.Data.DbType.Decimal, 19, 6);
        public decimal AliqIcmsSt
        {
            get { return m_AliqIcmsSt.GetDecimal(); }
            set { m_AliqIcmsSt.Value = value; }
        }

        private TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorIcmsSt
        {
            get { return m_ValorIcmsSt.GetDecimal(); }
            set { m_ValorIcmsSt.Value = value; }
        }

        /// <summary>
        /// MVASt sits between the ST triple and the antecipado triple and uses 19 and 6, like the
        /// rates.
        /// </summary>
        private TableAdapterField m_MVASt = new TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt, System.Data.DbType.Decimal, 19, 6);
        public decimal MVASt
        {
            get { return m_MVASt.GetDecimal(); }
            set { m_MVASt.Value = value; }
        }

        private TableAdapterField m_BaseIcmsStAntecipado = new TableAdapterField(FieldsName.BaseIcmsStAntecipado, FieldsDescription.BaseIcmsStAntecipado, System.Data.DbType.Decimal, 19, 2);
        public decimal BaseIcmsStAntecipado
        {
            get { return m_BaseIcmsStAntecipado.GetDecimal(); }
            set { m_BaseIcmsStAntecipado.Value = value; }
        }

        private TableAdapterField m_AliqIcmsStAntecipado = new TableAdapterField(FieldsName.AliqIcmsStAntecipado, FieldsDescription.AliqIcmsStAntecipado, System.Data.DbType.Decimal, 19, 6);
        public decimal AliqIcmsStAntecipado
        {
            get { return m_AliqIcmsStAntecipado.GetDecimal(); }
            set { m_AliqIcmsStAntecipado.Value = value; }
        }

        private TableAdapterField m_ValorIcmsStAntecipado = new TableAdapterField(FieldsName.ValorIcmsStAntecipado, FieldsDescription.ValorIcmsStAntecipado, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorIcmsStAntecipado
        {
            get { return m_ValorIcmsStAntecipado.GetDecimal(); }
            set { m_ValorIcmsStAntecipado.Value = value; }
        }

        /// <summary>
        /// ValorIcmsTotal is a stored column, not a sum computed from ValorIcms, ValorIcmsSt and
        /// ValorIcmsStAntecipado, so it only reflects whatever value was last assigned to it.
        /// </summary>
        private TableAdapterField m_ValorIcmsTotal = new TableAdapterField(FieldsName.ValorIcmsTotal, FieldsDescription.ValorIcmsTotal, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorIcmsTotal
        {
            get { return m_ValorIcmsTotal.GetDecimal(); }
            set { m_ValorIcmsTotal.Value = value; }
        }

        /// <summary>
        /// QuantidadeEntrada, QuantidadeSaida and QuantidadeSaldo use the same 19 and 3 as
        /// Quantidade. This class computes none of them, so nothing here makes the balance equal
        /// entries minus exits.
        /// </summary>
        private TableAdapterField m_QuantidadeEntrada = new TableAdapterField(FieldsName.QuantidadeEntrada, FieldsDescription.QuantidadeEntrada, System.Data.DbType.Decimal, 19, 3);
        public decimal QuantidadeEntrada
        {
            get { return m_QuantidadeEntrada.GetDecimal(); }
            set { m_QuantidadeEntrada.Value = value; }
        }

        private TableAdapterField m_QuantidadeSaida = new TableAdapterField(FieldsName.QuantidadeSaida, FieldsDescription.QuantidadeSaida, System.Data.DbType.Decimal, 19, 3);
        public decimal QuantidadeSaida
        {
            get { return m_QuantidadeSaida.GetDecimal(); }
            set { m_QuantidadeSaida.Value = value; }
        }

        private TableAdapterField m_QuantidadeSaldo = new TableAdapterField(FieldsName.QuantidadeSaldo, FieldsDescription.QuantidadeSaldo, System.Data.DbType.Decimal, 19, 3);
        public decimal QuantidadeSaldo
        {
            get { return m_QuantidadeSaldo.GetDecimal(); }
            set { m_QuantidadeSaldo.Value = value; }
        }

        /// <summary>
        /// ValorUnitarioSaldo uses 19 and 6, like the other unit values. It is not derived from the
        /// Saldo columns here.
        /// </summary>
        private TableAdapterField m_ValorUnitarioSaldo = new TableAdapterField(FieldsName.ValorUnitarioSaldo, FieldsDescription.ValorUnitarioSaldo, System.Data.DbType.Decimal, 19, 6);
        public decimal ValorUnitarioSaldo
        {
            get { return m_ValorUnitarioSaldo.GetDecimal(); }
            set { m_ValorUnitarioSaldo.Value = value; }
        }

        /// <summary>
        /// This field is declared before ValorUnitarioSuportadoEntrada, although FieldsName lists
        /// Entrada first. Nothing in this file depends on that order.
        /// </summary>
        private TableAdapterField m_ValorUnitarioSuportadoSaida = new TableAdapterField(FieldsName.ValorUnitarioSuportadoSaida, FieldsDescription.ValorUnitarioSuportadoSaida, System.Data.DbType.Decimal, 19, 6);
        public decimal ValorUnitarioSuportadoSaida
        {
            get { return m_ValorUnitarioSuportadoSaida.GetDecimal(); }
            set { m_ValorUnitarioSuportadoSaida.Value = value; }
        }

        private TableAdapterField m_ValorUnitarioSuportadoEntrada = new TableAdapterField(FieldsName.ValorUnitarioSuportadoEntrada, FieldsDescription.ValorUnitarioSuportadoEntrada, System.Data.DbType.Decimal, 19, 6);
        public decimal ValorUnitarioSuportadoEntrada
        {
            get { return m_ValorUnitarioSuportadoEntrada.GetDecimal(); }
            set { m_ValorUnitarioSuportadoEntrada.Value = value; }
        }

        /// <summary>
        /// ValorSuportadoEntrada, ValorSuportadoSaida and ValorSuportadoSaldo use 19 and 2. No code
        /// here links them to the matching unit values or quantities.
        /// </summary>
        private TableAdapterField m_ValorSuportadoEntrada = new TableAdapterField(FieldsName.ValorSuportadoEntrada, FieldsDescription.ValorSuportadoEntrada, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorSuportadoEntrada
        {
            get { return m_ValorSuportadoEntrada.GetDecimal(); }
            set { m_ValorSuportadoEntrada.Value = value; }
        }

        private TableAdapterField m_ValorSuportadoSaida = new TableAdapterField(FieldsName.ValorSuportadoSaida, FieldsDescription.ValorSuportadoSaida, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorSuportadoSaida
        {
            get { return m_ValorSuportadoSaida.GetDecimal(); }
            set { m_ValorSuportadoSaida.Value = value; }
        }

        private TableAdapterField m_ValorSuportadoSaldo = new TableAdapterField(FieldsName.ValorSuportadoSaldo, FieldsDescription.ValorSuportadoSaldo, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorSuportadoSaldo
        {
            get { return m_ValorSuportadoSaldo.GetDecimal(); }
            set { m_ValorSuportadoSaldo.Value = value; }
        }

        /// <summary>
        /// This rate uses 19 and 3, whereas AliqIcms, AliqIcmsSt, AliqIcmsStAntecipado and AliqFCP
        /// use 19 and 6.
        /// </summary>
        private TableAdapterField m_AliqIcmsConfronto = new TableAdapterField(FieldsName.AliqIcmsConfronto, FieldsDescription.AliqIcmsConfronto, System.Data.DbType.Decimal, 19, 3);
        public decimal AliqIcmsConfronto
        {
            get { return m_AliqIcmsConfronto.GetDecimal(); }
            set { m_AliqIcmsConfronto.Value = value; }
        }

        /// <summary>
        /// This unit value uses 19 and 2, whereas ValorUnitario and the other unit values use 19
        /// and 6.
        /// </summary>
        private TableAdapterField m_ValorUnitarioConfronto = new TableAdapterField(FieldsName.ValorUnitarioConfronto, FieldsDescription.ValorUnitarioConfronto, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorUnitarioConfronto
        {
            get { return m_ValorUnitarioConfronto.GetDecimal(); }
            set { m_ValorUnitarioConfronto.Value = value; }
        }

        private TableAdapterField m_ValorConfronto = new TableAdapterField(FieldsName.ValorConfronto, FieldsDescription.ValorConfronto, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorConfronto
        {
            get { return m_ValorConfronto.GetDecimal(); }
            set { m_ValorConfronto.Value = value; }
        }

        /// <summary>
        /// ValorRessarcimento and ValorComplemento are separate stored columns. Nothing in this
        /// class derives one from the other or from ValorConfronto.
        /// </summary>
        private TableAdapterField m_ValorRessarcimento = new TableAdapterField(FieldsName.ValorRessarcimento, FieldsDescription.ValorRessarcimento, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorRessarcimento
        {
            get { return m_ValorRessarcimento.GetDecimal(); }
            set { m_ValorRessarcimento.Value = value; }
        }

        private TableAdapterField m_ValorComplemento = new TableAdapterField(FieldsName.ValorComplemento, FieldsDescription.ValorComplemento, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorComplemento
        {
            get { return m_ValorComplemento.GetDecimal(); }
            set { m_ValorComplemento.Value = value; }
        }

        /// <summary>
        /// ValorIcmsCreditoOperacaoPropria uses 19 and 2 like the other money totals. It is not
        /// read by any query here.
        /// </summary>
        private TableAdapterField m_ValorIcmsCreditoOperacaoPropria = new TableAdapterField(FieldsName.ValorIcmsCreditoOperacaoPropria, FieldsDescription.ValorIcmsCreditoOperacaoPropria, System.Data.DbType.Decimal, 19, 2);
        public decimal ValorIcmsCreditoOperacaoPropria
        {
            get { return m_ValorIcmsCreditoOperacaoPropria.GetDecimal(); }
            set { m_ValorIcmsCreditoOperacaoPropria.Value = value; }
        }

        private TableAdapterField m_AliqFCP = new TableAdapterField(FieldsName.AliqFCP, FieldsDescription.AliqFCP, System.Data.DbType.Decimal, 19, 6);
        public decimal AliqFCP
        {
            get { return m_AliqFCP.GetDecimal(); }
            set { m_AliqFCP.Value = value; }
        }

        /// <summary>
        /// CodRespRetencao is stored as an Int32 code. This class does not restrict which values it
        /// may hold.
        /// </summary>
        private TableAdapterField m_CodRespRetencao = new TableAdapterField(FieldsName.CodRespRetencao, FieldsDescription.CodRespRetencao, System.Data.DbType.Int32);
        public int CodRespRetencao
        {
            get { return m_CodRespRetencao.GetInt32(); }
            set { m_CodRespRetencao.Value = value; }
        }

        /// <summary>
        /// EntidadeIdCD, CNPJCD and IECD form a separate group from the row's own EntidadeId and
        /// the participant's CNPJ and IE. They are declared with Int32, 20 and 200 respectively.
        /// </summary>
        private TableAdapterField m_EntidadeIdCD = new TableAdapterField(FieldsName.EntidadeIdCD, FieldsDescription.EntidadeIdCD, System.Data.DbType.Int32);
        public int EntidadeIdCD
        {
            get { return m_EntidadeIdCD.GetInt32(); }
            set { m_EntidadeIdCD.Value = value; }
        }

        private TableAdapterField m_CNPJCD = new TableAdapterField(FieldsName.CNPJCD, FieldsDescription.CNPJCD, 20);
        public string CNPJCD
        {
            get { return m_CNPJCD.GetString(); }
            set { m_CNPJCD.Value = value; }
        }

        private TableAdapterField m_IECD = new TableAdapterField(FieldsName.IECD, FieldsDescription.IECD, 200);
        public string IECD
        {
            get { return m_IECD.GetString(); }
            set { m_IECD.Value = value; }
        }

        /// <summary>
        /// CodRegEspecial is declared with 10 and CodANP with 9. Neither column is used by the
        /// queries.
        /// </summary>
        private TableAdapterField m_CodRegEspecial = new TableAdapterField(FieldsName.CodRegEspecial, FieldsDescription.CodRegEspecial, 10);
        public string CodRegEspecial
        {
            get { return m_CodRegEspecial.GetString(); }
            set { m_CodRegEspecial.Value = value; }
        }

        private TableAdapterField m_CodANP = new TableAdapterField(FieldsName.CodANP, FieldsDescription.CodANP, 9);
        public string CodANP
        {
            get { return m_CodANP.GetString(); }
            set { m_CodANP.Value = value; }
        }

        /// <summary>
        /// IsCancel and Cancelado are the only fields declared readonly. The field reference cannot
        /// be replaced after construction, but the property setter can still change its Value.
        /// </summary>
        private readonly TableAdapterField m_IsCancel = new TableAdapterField(FieldsName.IsCancel, FieldsDescription.IsCancel, System.Data.DbType.Boolean);
        public bool IsCancel
        {
            get { return m_IsCancel.GetBoolean(); }
            set { m_IsCancel.Value = value; }
        }

        /// <summary>
        /// Cancelado is a Boolean column like IsCancel, even though its label describes a code.
        /// </summary>
        private readonly TableAdapterField m_Cancelado = new TableAdapterField(FieldsName.Cancelado, FieldsDescription.Cancelado, System.Data.DbType.Boolean);
        public bool Cancelado
        {
            get { return m_Cancelado.GetBoolean(); }
            set { m_Cancelado.Value = value; }
        }

        /// <summary>
        /// ChaveReferenciada is declared with 44, like ChaveAcesso. Nothing here requires it to be
        /// filled or to differ from ChaveAcesso.
        /// </summary>
        private TableAdapterField m_ChaveReferenciada = new TableAdapterField(FieldsName.ChaveReferenciada, FieldsDescription.ChaveReferenciada, 44);
        public string ChaveReferenciada
        {
            get { return m_ChaveReferenciada.GetString(); }
            set { m_ChaveReferenciada.Value = value; }
        }

        /// <summary>
        /// SimplesNacional is a string declared with 10, not a Boolean. Whatever text is assigned
        /// is stored as it is.
        /// </summary>
        private TableAdapterField m_SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional, 10);
        public string SimplesNacional
        {
            get { return m_SimplesNacional.GetString(); }
            set { m_SimplesNacional.Value = value; }
        }

        /// <summary>
        /// Returns up to pQtdRegistros rows that match all of these: the header belongs to entity
        /// pEntity and has status Fechado; DataMov is on or before pData; IndOper and Item match;
        /// and ObjType is one of pobjecType. Rows come newest first. For example, with
        /// pQtdRegistros 2, matching rows dated the 3rd, 8th and 20th, and pData the 10th, the date
        /// filter drops the 20th and the result is the 8th then the 3rd. Rows with the same DataMov
        /// have no further sort key, so which of them survive the cut is left to the database.
        /// </summary>
        public List<RessarcimentoIcmsADRCSTApuracao> GetByDocumentosAnteriores(int pEntity, int pQtdRegistros, int pIndOper, string pitemcode, DateTime pData, int[] pobjecType)
        {
            // render stands for the header table and is used only for the join and the header
            // filters. query supplies this table's columns. Both objects come from
            // DBTaxOne.CreateObject, so the current instance's values play no part in the query.
            var render = DBTaxOne.CreateObject<RessarcimentoIcmsADRCST>();
            var query = DBTaxOne.CreateObject<RessarcimentoIcmsADRCSTApuracao>();

            // T0 is the main query handed to FillCollection. T1 reaches the query only through the
            // Join added below.
            var resultFrom = new TableQuery(query, true, "T0");
            var innerJoin = new TableQuery(render, false, "T1");

            // The row limit is set on the main query. Together with the descending DataMov sort,
            // it keeps the most recent matching rows, not an arbitrary subset.
            resultFrom.Top = pQtdRegistros;

            // The join condition pairs this table's column, looked up with the key
            // RessarcimentoIcmsADRCSTRegistroSaldos.FieldsName.RessarcimentoIcmsADRCSTId, with the
            // header's ID through Value1Column. All four queries use this same key.
            var qpInner = new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTRegistroSaldos.FieldsName.RessarcimentoIcmsADRCSTId])
            {
                Value1Column = new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID])
            };
            // The Join wraps the condition in a WhereCollection, so more join conditions could be
            // added to that collection if the relation ever needed more than one column.
            resultFrom.Joins.Add(new Join(innerJoin, new WhereCollection(qpInner)));

            // The entity is tested on the header (render), not on this row's own EntidadeId.
            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId], eCondition.Equal, pEntity));
            // Only rows whose header has status Fechado qualify. Rows under headers in any other
            // status are excluded, even when every other filter matches.
            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId], eCondition.Equal, RessarcimentoICMSADRCSTStatusEnum.Fechado));
            // LessEqual keeps rows dated on pData itself. If DataMov carries a time of day, rows
            // later on the same calendar day than pData's time are dropped.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DataMov], eCondition.LessEqual, pData));
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.IndOper], eCondition.Equal, pIndOper));
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.Item], eCondition.Equal, pitemcode));
            // ObjType is matched with In against the whole array, so a row qualifies if its
            // ObjType equals any element of pobjecType.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.ObjType], eCondition.In, pobjecType));
            // The descending DataMov sort is what makes Top keep the newest rows. Without it, the
            // cut to pQtdRegistros would not be guaranteed to fall on the most recent ones.
            resultFrom.OrderBy.Add(new OrderBy(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DataMov])) { Order = eOrder.Desc });

            // FillCollection runs the assembled query and returns the rows as a list of this
            // class. If no row matches, the list is empty.
            return FillCollection<RessarcimentoIcmsADRCSTApuracao>(resultFrom);
        }

        /// <summary>
        /// Returns every row, with no row limit, whose header belongs to pEntity and has status
        /// Fechado, dated on or before pData, with IndOper 0 and ObjType 18, newest first. Unlike
        /// GetByDocumentosAnteriores there is no item filter, so the list spans all items.
        /// </summary>
        public List<RessarcimentoIcmsADRCSTApuracao> GetByDocumentosEntradaAnteriores(int pEntity, DateTime pData)
        {
            // These fixed filter values are local to the method; callers cannot override them. To
            // change which operation or object type is read, edit these two lines.
            int objType = 18;
            const int indOper = 0;

            var render = DBTaxOne.CreateObject<RessarcimentoIcmsADRCST>();
            var query = DBTaxOne.CreateObject<RessarcimentoIcmsADRCSTApuracao>();

            var resultFrom = new TableQuery(query, true, "T0");
            var innerJoin = new TableQuery(render, false, "T1");

            var qpInner = new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTRegistroSaldos.FieldsName.RessarcimentoIcmsADRCSTId])
            {
                Value1Column = new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID])
            };
            resultFrom.Joins.Add(new Join(innerJoin, new WhereCollection(qpInner)));

            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId], eCondition.Equal, pEntity));
            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId], eCondition.Equal, RessarcimentoICMSADRCSTStatusEnum.Fechado));
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DataMov], eCondition.LessEqual, pData));
            // Compares IndOper with the local constant instead of a parameter, so this method can
            // only ever return rows with IndOper 0.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.IndOper], eCondition.Equal, indOper));
            // Uses Equal with the single objType value, whereas GetByDocumentosAnteriores uses In
            // with a caller-supplied array.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.ObjType], eCondition.Equal, objType));
            resultFrom.OrderBy.Add(new OrderBy(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DataMov])) { Order = eOrder.Desc });

            return FillCollection<RessarcimentoIcmsADRCSTApuracao>(resultFrom);
        }

        /// <summary>
        /// Finds the rows stored for one document line under closed headers of pEntity, matching
        /// pObjType and pDocEntry and comparing pLineNum with SequencialItem. There is no sort and
        /// no row limit, so if the same line was recorded under more than one closed header, every
        /// such row comes back, in database order.
        /// </summary>
        public List<RessarcimentoIcmsADRCSTApuracao> GetByDocumento(int pEntity, int pObjType, int pDocEntry, int pLineNum)
        {
            var render = DBTaxOne.CreateObject<RessarcimentoIcmsADRCST>();
            var query = DBTaxOne.CreateObject<RessarcimentoIcmsADRCSTApuracao>();

            var resultFrom = new TableQuery(query, true, "T0");
            var innerJoin = new TableQuery(render, false, "T1");

            var qpInner = new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTRegistroSaldos.FieldsName.RessarcimentoIcmsADRCSTId])
            {
                Value1Column = new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID])
            };
            resultFrom.Joins.Add(new Join(innerJoin, new WhereCollection(qpInner)));

            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId], eCondition.Equal, pEntity));
            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId], eCondition.Equal, RessarcimentoICMSADRCSTStatusEnum.Fechado));
            // ObjType and DocEntry are both required to match. The same DocEntry under a different
            // ObjType is not returned.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.ObjType], eCondition.Equal, pObjType));
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DocEntry], eCondition.Equal, pDocEntry));
            // pLineNum is matched against SequencialItem, not BaseLineNum. Callers must therefore
            // pass the value that was stored in SequencialItem.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.SequencialItem], eCondition.Equal, pLineNum));

            // An empty list means no closed header of the entity holds a row for that document
            // line.
            return FillCollection<RessarcimentoIcmsADRCSTApuracao>(resultFrom);
        }

        /// <summary>
        /// Applies the same filters as GetByDocumento except the line filter, so it returns every
        /// stored row of one document across the entity's closed headers. The query adds no
        /// grouping clause and no ordering, so callers receive one entry per stored row.
        /// </summary>
        public List<RessarcimentoIcmsADRCSTApuracao> GetByGroupbyItensDocumento(int pEntity, int pObjType, int pDocEntry)
        {
            var render = DBTaxOne.CreateObject<RessarcimentoIcmsADRCST>();
            var query = DBTaxOne.CreateObject<RessarcimentoIcmsADRCSTApuracao>();

            var resultFrom = new TableQuery(query, true, "T0");
            var innerJoin = new TableQuery(render, false, "T1");

            var qpInner = new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTRegistroSaldos.FieldsName.RessarcimentoIcmsADRCSTId])
            {
                Value1Column = new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID])
            };
            resultFrom.Joins.Add(new Join(innerJoin, new WhereCollection(qpInner)));

            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId], eCondition.Equal, pEntity));
            resultFrom.Where.Add(new QueryParam(render.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId], eCondition.Equal, RessarcimentoICMSADRCSTStatusEnum.Fechado));
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.ObjType], eCondition.Equal, pObjType));
            // Without a SequencialItem filter, a document with three lines recorded under two
            // closed headers yields six rows.
            resultFrom.Where.Add(new QueryParam(query.Collumns[RessarcimentoIcmsADRCSTApuracao.FieldsName.DocEntry], eCondition.Equal, pDocEntry));

            return FillCollection<RessarcimentoIcmsADRCSTApuracao>(resultFrom);
        }
    }
}
