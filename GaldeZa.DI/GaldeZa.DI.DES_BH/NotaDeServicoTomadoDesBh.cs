/*
 * Maps one row of the NotaDeServicoTomadoDesBh table to typed properties through the TableAdapter
 * base. Each private TableAdapterField pairs a column name from FieldsName with a label from
 * FieldsDescription. Each public property reads its field through a typed getter and assigns its
 * Value. The export in EscrituracaoArquivo reads these properties to fill one R line per note,
 * resolving the two card codes to partners and reshaping NumeroDocumento, DataEvento and
 * TipoRecolhimentoISSQN. Two string setters pass values through TratarCampoNaoPreenchido with "-1"
 * before storing them.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using GaldeZa.DI.DES_BH.Enuns;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;
namespace GaldeZa.DI.DES_BH
{
    /// <summary>
    /// Each column appears in four places in this class: a TableAdapterField, a FieldsName entry, a
    /// FieldsDescription entry and a property. A change to one of them is matched by the other
    /// three.
    /// </summary>
    public class NotaDeServicoTomadoDesBh : TableAdapter
    {
        /// <summary>
        /// ID is the only field built with the longer constructor, passing DbType.Int32 followed by
        /// 11, 0, true and true. The other fields give either a DbType or an integer after the
        /// description.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EscrituracaoID = new TableAdapterField(FieldsName.EscrituracaoID, FieldsDescription.EscrituracaoID, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_DataPagamento = new TableAdapterField(FieldsName.DataPagamento, FieldsDescription.DataPagamento, DbType.DateTime);
        private TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        /// <summary>
        /// String columns use the overload that takes an integer in place of a DbType, and their
        /// properties read them with GetString.
        /// </summary>
        private TableAdapterField m_ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 10);
        private TableAdapterField m_SerieDocumento = new TableAdapterField(FieldsName.SerieDocumento, FieldsDescription.SerieDocumento, 20);
        private TableAdapterField m_SubSerieDocumento = new TableAdapterField(FieldsName.SubSerieDocumento, FieldsDescription.SubSerieDocumento, 6);
        private TableAdapterField m_MotivoNaoRetencao = new TableAdapterField(FieldsName.MotivoNaoRetencao, FieldsDescription.MotivoNaoRetencao, 2);
        /// <summary>
        /// Stored as a boolean; the export writes true as "1" and false as "2" on the R line.
        /// </summary>
        private TableAdapterField m_TipoRecolhimentoISSQN = new TableAdapterField(FieldsName.TipoRecolhimentoISSQN, FieldsDescription.TipoRecolhimentoISSQN, DbType.Boolean);
        /// <summary>
        /// Stored without a year; the export adds the emission year in front unless the number
        /// already starts with it.
        /// </summary>
        private TableAdapterField m_NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, 15);
        private TableAdapterField m_ValorBrutoDocumento = new TableAdapterField(FieldsName.ValorBrutoDocumento, FieldsDescription.ValorBrutoDocumento, DbType.Decimal);
        private TableAdapterField m_ValorServico = new TableAdapterField(FieldsName.ValorServico, FieldsDescription.ValorServico, DbType.Decimal);
        private TableAdapterField m_Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
        private TableAdapterField m_DescricaoEvento = new TableAdapterField(FieldsName.DescricaoEvento, FieldsDescription.DescricaoEvento, 60);
        /// <summary>
        /// The export compares DataEvento and DataEmissao with DateTime.MinValue to detect an unset
        /// date.
        /// </summary>
        private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, FieldsDescription.DataEvento, DbType.DateTime);
        private TableAdapterField m_BaseDeCalculo = new TableAdapterField(FieldsName.BaseDeCalculo, FieldsDescription.BaseDeCalculo, DbType.Decimal);
        private TableAdapterField m_ISSDevido = new TableAdapterField(FieldsName.ISSDevido, FieldsDescription.ISSDevido, DbType.Decimal);
        /// <summary>
        /// Chooses the source of the R line's country of service: the terceiro partner when true,
        /// the entidade otherwise.
        /// </summary>
        private TableAdapterField m_TomadorServIntermed = new TableAdapterField(FieldsName.TomadorServIntermed, FieldsDescription.TomadorServIntermed, DbType.Boolean);
        /// <summary>
        /// Card codes are resolved to partner records through the repository. The prestador fills
        /// the provider block of the R line and the terceiro fills the taker block.
        /// </summary>
        private TableAdapterField m_CardCodePrestador = new TableAdapterField(FieldsName.CardCodePrestador, FieldsDescription.CardCodePrestador, 15);
        private TableAdapterField m_CardCodeTerceiro = new TableAdapterField(FieldsName.CardCodeTerceiro, FieldsDescription.CardCodeTerceiro, 15);
        private TableAdapterField m_DataDeEncerramento = new TableAdapterField(FieldsName.DataDeEncerramento, FieldsDescription.DataDeEncerramento, DbType.DateTime);
        private TableAdapterField m_DescModeloDaNota = new TableAdapterField(FieldsName.DescModeloDaNota, FieldsDescription.DescModeloDaNota, 200);
        private TableAdapterField m_LocalDoServicoPrestado = new TableAdapterField(FieldsName.LocalDoServicoPrestado, FieldsDescription.LocalDoServicoPrestado, 20);
        private TableAdapterField m_SitEspecResponsabil = new TableAdapterField(FieldsName.SitEspecResponsabil, FieldsDescription.SitEspecResponsabil, 2);
        private TableAdapterField m_ChaveNfse = new TableAdapterField(FieldsName.ChaveNfse, FieldsDescription.ChaveNfse, 60);

        /// <summary>
        /// TableName is passed to the base constructor and names the table this adapter maps.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "NotaDeServicoTomadoDesBh";
        }

        /// <summary>
        /// Column names used as the first TableAdapterField argument; each value equals its member
        /// name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EscrituracaoID = "EscrituracaoID";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataPagamento = "DataPagamento";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string ModeloDocumento = "ModeloDocumento";
            public static readonly string SerieDocumento = "SerieDocumento";
            public static readonly string SubSerieDocumento = "SubSerieDocumento";
            public static readonly string MotivoNaoRetencao = "MotivoNaoRetencao";
            public static readonly string TipoRecolhimentoISSQN = "TipoRecolhimentoISSQN";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string ValorBrutoDocumento = "ValorBrutoDocumento";
            public static readonly string ValorServico = "ValorServico";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string DescricaoEvento = "DescricaoEvento";
            public static readonly string DataEvento = "DataEvento";
            public static readonly string BaseDeCalculo = "BaseDeCalculo";
            public static readonly string ISSDevido = "ISSDevido";
            public static readonly string TomadorServIntermed = "TomadorServIntermed";
            public static readonly string CardCodePrestador = "CardCodePrestador";
            public static readonly string CardCodeTerceiro = "CardCodeTerceiro";
            public static readonly string DataDeEncerramento = "DataDeEncerramento";
            public static readonly string DescModeloDaNota = "DescModeloDaNota";
            public static readonly string LocalDoServicoPrestado = "LocalDoServicoPrestado";
            public static readonly string SitEspecResponsabil = "SitEspecResponsabil";
            public static readonly string ChaveNfse = "ChaveNfse";
        }

        /// <summary>
        /// Portuguese labels used as the second TableAdapterField argument, one for each FieldsName
        /// entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EscrituracaoID = "ID da Escrituração";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataPagamento = "Data de Pagamento ou recolhimento do crédito";
            public static readonly string DataEmissao = "Data de emissão";
            public static readonly string ModeloDocumento = "Modelo";
            public static readonly string SerieDocumento = "Série";
            public static readonly string SubSerieDocumento = "Subsérie";
            public static readonly string MotivoNaoRetencao = "Motivo de não Retenção";
            public static readonly string TipoRecolhimentoISSQN = "Tipo de recolhimento do ISSQN";
            public static readonly string NumeroDocumento = "Número";
            public static readonly string ValorBrutoDocumento = "Valor Bruto";
            public static readonly string ValorServico = "Valor do serviço";
            public static readonly string Aliquota = "Alíquota";
            public static readonly string DescricaoEvento = "Descrição do Evento";
            public static readonly string DataEvento = "Data do evento";
            public static readonly string BaseDeCalculo = "Base de Calculo";
            public static readonly string ISSDevido = "ISS Devido";
            public static readonly string TomadorServIntermed = "Tomador de Serviço Intermediário";
            public static readonly string CardCodePrestador = "Codigo do Prestador de Serviço";
            public static readonly string CardCodeTerceiro = "Codigo do Tomador Intermediario do Serviço";
            public static readonly string DataDeEncerramento = "Data De Encerramento";
            public static readonly string DescModeloDaNota = "Desc. Do Modelo Da Nota";
            public static readonly string LocalDoServicoPrestado = "Local Do Serviço Prestado";
            public static readonly string SitEspecResponsabil = "Situação Especial de Responsabilidade";
            public static readonly string ChaveNfse = "Chave da NFSe";
        }

        /// <summary>
        /// C# runs the field initializers above before the base constructor, so every m_ field
        /// already exists when TableAdapter's constructor runs.
        /// </summary>
        public NotaDeServicoTomadoDesBh()
            : base(Definition.TableName, false) { }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public int EscrituracaoID
        {
            get { return m_EscrituracaoID.GetInt32(); }
            set { m_EscrituracaoID.Value = value; }
        }
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        /// <summary>
        /// The only nullable date property; the export copies it into the R line's DataPagamento
        /// unchanged.
        /// </summary>
        public DateTime? DataPagamento
        {
            get { return m_DataPagamento.GetDateTime(); }
            set { m_DataPagamento.Value = value; }
        }
        /// <summary>
        /// Besides being copied to the R line, its year is prefixed to NumeroDocumento.
        /// DateTime.MinValue skips that prefix.
        /// </summary>
        public DateTime DataEmissao
        {
            get { return m_DataEmissao.GetDateTime(); }
            set { m_DataEmissao.Value = value; }
        }
        public string ModeloDocumento
        {
            get { return m_ModeloDocumento.GetString(); }
            set { m_ModeloDocumento.Value = value; }
        }
        public string SerieDocumento
        {
            get { return m_SerieDocumento.GetString(); }
            set { m_SerieDocumento.Value = value; }
        }
        public string SubSerieDocumento
        {
            get { return m_SubSerieDocumento.GetString(); }
            set { m_SubSerieDocumento.Value = value; }
        }
        /// <summary>
        /// The setter passes the incoming string through TratarCampoNaoPreenchido with "-1" before
        /// storing it; the getter returns the stored string.
        /// </summary>
        public string MotivoNaoRetencao
        {
            get { return m_MotivoNaoRetencao.GetString(); }
            set { m_MotivoNaoRetencao.Value = value.TratarCampoNaoPreenchido("-1"); }
        }
        /// <summary>
        /// Typed view over the same column as MotivoNaoRetencao. The getter converts the stored
        /// string with To&lt;int&gt; and casts it to the enum. The setter writes
        /// RetornarEnumComoString through the MotivoNaoRetencao setter, so the "-1" treatment
        /// applies here too.
        /// </summary>
        public MotivoDeNaoRetencaoEnum MotivoDeNaoRetencaoEnum
        {
            get { return (MotivoDeNaoRetencaoEnum)MotivoNaoRetencao.To<int>(); }
            set { MotivoNaoRetencao = value.RetornarEnumComoString(); }
        }
        public bool TipoRecolhimentoISSQN
        {
            get { return m_TipoRecolhimentoISSQN.GetBool(); }
            set { m_TipoRecolhimentoISSQN.Value = value; }
        }
        public string NumeroDocumento
        {
            get { return m_NumeroDocumento.GetString(); }
            set { m_NumeroDocumento.Value = value; }
        }
        public decimal ValorBrutoDocumento
        {
            get { return m_ValorBrutoDocumento.GetDecimal(); }
            set { m_ValorBrutoDocumento.Value = value; }
        }
        public decimal ValorServico
        {
            get { return m_ValorServico.GetDecimal(); }
            set { m_ValorServico.Value = value; }
        }
        public decimal Aliquota
        {
            get { return m_Aliquota.GetDecimal(); }
            set { m_Aliquota.Value = value; }
        }
        public string DescricaoEvento
        {
            get { return m_DescricaoEvento.GetString(); }
            set { m_DescricaoEvento.Value = value; }
        }
        /// <summary>
        /// DateTime.MinValue here means no event. The export then writes an empty string, and
        /// ddMMyyyy text otherwise.
        /// </summary>
        public DateTime DataEvento
        {
            get { return m_DataEvento.GetDateTime(); }
            set { m_DataEvento.Value = value; }
        }
        public decimal BaseDeCalculo
        {
            get { return m_BaseDeCalculo.GetDecimal(); }
            set { m_BaseDeCalculo.Value = value; }
        }
        public decimal ISSDevido
        {
            get { return m_ISSDevido.GetDecimal(); }
            set { m_ISSDevido.Value = value; }
        }
        public bool TomadorServIntermed
        {
            get { return m_TomadorServIntermed.GetBool(); }
            set { m_TomadorServIntermed.Value = value; }
        }
        /// <summary>
        /// Looked up with the entidade's CompanyDb. That partner's Cidade also supplies the R
        /// line's LocalIncidencia and Cidade codes.
        /// </summary>
        public string CardCodePrestador
        {
            get { return m_CardCodePrestador.GetString(); }
            set { m_CardCodePrestador.Value = value; }
        }
        /// <summary>
        /// The partner found for this code fills the R line's Tomador fields and, when
        /// TomadorServIntermed is true, its country of service.
        /// </summary>
        public string CardCodeTerceiro
        {
            get { return m_CardCodeTerceiro.GetString(); }
            set { m_CardCodeTerceiro.Value = value; }
        }

        public DateTime DataDeEncerramento
        {
            get { return m_DataDeEncerramento.GetDateTime(); }
            set { m_DataDeEncerramento.Value = value; }
        }

        
        public string DescModeloDaNota
        {
            get { return m_DescModeloDaNota.GetString(); }
            set { m_DescModeloDaNota.Value = value; }
        }

        /// <summary>
        /// Copied to the R line's LocalPrestacao as stored, without the city-code lookup applied to
        /// partner cities.
        /// </summary>
        public string LocalDoServicoPrestado
        {
            get { return m_LocalDoServicoPrestado.GetString(); }
            set { m_LocalDoServicoPrestado.Value = value; }
        }
        /// <summary>
        /// Gets the same "-1" treatment through TratarCampoNaoPreenchido as MotivoNaoRetencao; the
        /// export copies it to SituacaoEspecialResp.
        /// </summary>
        public string SitEspecResponsabil
        {
            get { return m_SitEspecResponsabil.GetString(); }
            set { m_SitEspecResponsabil.Value = value.TratarCampoNaoPreenchido("-1"); }
        }

        public string ChaveNfse 
        {
            get { return m_ChaveNfse.GetString(); }
            set { m_ChaveNfse.Value = value; }
        }


    }
}
