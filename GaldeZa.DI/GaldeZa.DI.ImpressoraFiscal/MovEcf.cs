/*
 * Maps a fiscal-coupon movement row in the MovEcf table and links it to three child tables: taxes,
 * items and payments. The constructor hooks three events. After an add and after an update, the
 * movement copies its ID into every MovEcfImposto in MovEcfImpostos and saves that list. Before
 * removal, it loads every item, tax and payment row that points at this ID, marks each ToDelete
 * and saves them. MovEcfImpostos starts empty and is filled only by FillLines or a caller, so the
 * save handlers write just the taxes held in memory. GetByEcf and PreencherLinhas are read helpers
 * that query movements by ECF and load item lines.
 */
#pragma warning disable 1591

namespace GaldeZa.DI.ImpressoraFiscal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Obberel.DI;
    using System.Linq;

    /// <summary>
    /// Descricao: Classe de Entidade de Movimento de Cupom Fiscal (Emissão de Moviemento de Cupom Fiscal)
    /// </summary>
    public class MovEcf : TableAdapter
    {
        #region Definição da Classe

        /// <summary>
        /// Constantes de Definições da Tabela
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MovEcf";
        }

        /// <summary>
        /// Constantes para Uso nas Tabelas do Banco de Dados, para facilitar no Desacoplamento do Banco de Dados.
        /// </summary>
        public struct FieldsName
        {
            #region Atributos

            /// <summary>
            /// Column names used by the field definitions below; each value equals its member name
            /// except Outros.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string ECF = "ECF";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string ContadorReducaoZ = "ContadorReducaoZ";
            public static readonly string COOReinicio = "COOReinicio";
            public static readonly string COOInicial = "COOInicial";
            public static readonly string COOFinal = "COOFinal";
            public static readonly string GrandeTotalInicial = "GrandeTotalInicial";
            public static readonly string GrandeTotalFinal = "GrandeTotalFinal";
            public static readonly string VendaBruta = "VendaBruta";
            public static readonly string Desconto = "Desconto";
            public static readonly string Acrescimos = "Acrescimos";
            public static readonly string Cancelamentos = "Cancelamentos";
            /// <summary>
            /// Outros names the column "ValorContabil", so the Outros property and m_Outros read
            /// and write that column, shown in grids as "Valor Contábil".
            /// </summary>
            public static readonly string Outros = "ValorContabil";
            public static readonly string SubstituicaoTributaria = "SubstituicaoTributaria";
            public static readonly string Isentos = "Isentos";
            public static readonly string CupomCancelado = "CupomCancelado";
            public static readonly string EcfOrigemImportacao = "EcfOrigemImportacao";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serial = "Serial";
            public static readonly string NumDoc = "NumDoc";
            public static readonly string Ambiente = "Ambiente";
            public static readonly string InfComplementar = "InfComplementar";
            public static readonly string NSerie = "NSerie";
            public static readonly string ChaveCancelamento = "ChaveCancelamento"; 
            #endregion
        }

        /// <summary>
        /// Constantes das Descrições dos Campos do Banco de Dados para uso nas Grids
        /// </summary>
        public struct FieldsDescription
        {
            #region Propriedades

            public static readonly string ID = "ID";
            public static readonly string ECF = "ECF";
            public static readonly string DataEmissao = "Data de Emissão";
            public static readonly string ContadorReducaoZ = "Contador de Redução Z";
            public static readonly string COOReinicio = "COO Reinício";
            public static readonly string COOInicial = "COO Inicial";
            public static readonly string COOFinal = "COO Final";
            public static readonly string GrandeTotalInicial = "Grande Total Inicial";
            public static readonly string GrandeTotalFinal = "Grande Total Final";
            public static readonly string VendaBruta = "Venda Bruta";
            public static readonly string Desconto = "Desconto";
            public static readonly string Acrescimos = "Acrécimos";
            public static readonly string Cancelamentos = "Cancelamentos";
            public static readonly string Outros = "Valor Contábil";
            public static readonly string SubstituicaoTributaria = "Substituição Tributária";
            public static readonly string Isentos = "Isentos";
            public static readonly string CupomCancelado = "Cupom Cancelado";
            public static readonly string EcfOrigemImportacao = "Origem de Importação";
            public static readonly string ChaveAcesso = "Chave de Acesso";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serial = "Serial";
            public static readonly string NumDoc = "Documento Fiscal";
            public static readonly string Ambiente = "Ambiente";
            public static readonly string InfComplementar = "Informações Complementares";
            public static readonly string NSerie = "Número de Série";
            public static readonly string ChaveCancelamento = "Chave de Cancelamento"; 
            #endregion
        }
        #endregion

        #region Campos

        /// <summary>
        /// Primary key declared as DbType.Int32, unlike the Int64 Id of IntegracaoPdv; the ID
        /// property reads it with GetInt32, and the child lookups and FillLines use that value as
        /// their foreign key.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Int column exposed by the ECF property and used as the only filter in GetByEcf.
        /// </summary>
        private readonly TableAdapterField m_ECF = new TableAdapterField(FieldsName.ECF, FieldsDescription.ECF, DbType.Int32);
        private readonly TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private readonly TableAdapterField m_ContadorReducaoZ = new TableAdapterField(FieldsName.ContadorReducaoZ, FieldsDescription.ContadorReducaoZ, DbType.Int32);
        private readonly TableAdapterField m_COOReinicio = new TableAdapterField(FieldsName.COOReinicio, FieldsDescription.COOReinicio, DbType.Int32);
        private readonly TableAdapterField m_COOInicial = new TableAdapterField(FieldsName.COOInicial, FieldsDescription.COOInicial, DbType.Int32);
        private readonly TableAdapterField m_COOFinal = new TableAdapterField(FieldsName.COOFinal, FieldsDescription.COOFinal, DbType.Int32);
        /// <summary>
        /// Money columns from here through Isentos are declared as DbType.Decimal with precision 19
        /// and scale 2.
        /// </summary>
        private readonly TableAdapterField m_GrandeTotalInicial = new TableAdapterField(FieldsName.GrandeTotalInicial, FieldsDescription.GrandeTotalInicial, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_GrandeTotalFinal = new TableAdapterField(FieldsName.GrandeTotalFinal, FieldsDescription.GrandeTotalFinal, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_VendaBruta = new TableAdapterField(FieldsName.VendaBruta, FieldsDescription.VendaBruta, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Desconto = new TableAdapterField(FieldsName.Desconto, FieldsDescription.Desconto, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Acrescimos = new TableAdapterField(FieldsName.Acrescimos, FieldsDescription.Acrescimos, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Cancelamentos = new TableAdapterField(FieldsName.Cancelamentos, FieldsDescription.Cancelamentos, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Outros = new TableAdapterField(FieldsName.Outros, FieldsDescription.Outros, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_SubstituicaoTributaria = new TableAdapterField(FieldsName.SubstituicaoTributaria, FieldsDescription.SubstituicaoTributaria, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Isentos = new TableAdapterField(FieldsName.Isentos, FieldsDescription.Isentos, DbType.Decimal, 19, 2);
        /// <summary>
        /// Boolean column that the CupomCancelado property reads with GetBool.
        /// </summary>
        private readonly TableAdapterField m_CumpomCancelado = new TableAdapterField(FieldsName.CupomCancelado, FieldsDescription.CupomCancelado, DbType.Boolean);
        private readonly TableAdapterField m_EcfOrigemImportacao = new TableAdapterField(FieldsName.EcfOrigemImportacao, FieldsDescription.EcfOrigemImportacao, DbType.Int32);
        /// <summary>
        /// String columns from here on pass a maximum length: 400 for the access key, 2 for Modelo
        /// and Ambiente, 10 for Serial, 20 for NumDoc and NSerie, 4000 for InfComplementar and 60
        /// for ChaveCancelamento.
        /// </summary>
        private readonly TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 400);
        private readonly TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 2);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, 10);
        private readonly TableAdapterField m_NumDoc = new TableAdapterField(FieldsName.NumDoc, FieldsDescription.NumDoc, 20);
        private readonly TableAdapterField m_Ambiente = new TableAdapterField(FieldsName.Ambiente, FieldsDescription.Ambiente, 2);
        private readonly TableAdapterField m_InfComplementar = new TableAdapterField(FieldsName.InfComplementar, FieldsDescription.InfComplementar, 4000);
        private TableAdapterField m_NSerie = new TableAdapterField(FieldsName.NSerie, FieldsDescription.NSerie, 20);
        private readonly TableAdapterField m_ChaveCancelamento = new TableAdapterField(FieldsName.ChaveCancelamento, FieldsDescription.ChaveCancelamento, 60);


        #endregion

        #region Construtor

        /// <summary>
        /// Construtor por Default
        /// </summary>
        public MovEcf()
            : base(Definition.TableName, false)
        {
            // After-add and after-update run the same tax-saving logic; before-remove cascades
            // deletion to the child rows.
            OnAfterAdd += MovECF_OnAfterAdd;
            OnAfterUpdate += MovECF_OnAfterUpdate;
            OnBeforeRemove += MovECF_OnBeforeRemove;

            // Starts as an empty list, so ForEach in the add and update handlers meets null only
            // if a caller assigns null; a new movement with no taxes saves an empty list.
            MovEcfImpostos = new List<MovEcfImposto>();
        }

        /// <summary>
        /// Runs before this row is removed. Each child set is looked up by the foreign-key column
        /// its own class names (MovEcfId for items and payments, MovECF for taxes), with this
        /// movement's ID as the value.
        /// </summary>
        private void MovECF_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            var lstItem = DBTaxOne.GetAll<MovEcfItem>(new KeyValuePair<string, object>(MovEcfItem.FieldsName.MovEcfId, ID));
            foreach (var item in lstItem)
            {
                // Setting StateRecord only flags the row; nothing is written until SaveLines runs
                // below.
                item.StateRecord = eState.ToDelete;
            }

            // Taxes are matched on the MovECF column, the same column the add and update handlers
            // fill with ID.
            var lstImposto = DBTaxOne.GetAll<MovEcfImposto>(new KeyValuePair<string, object>(MovEcfImposto.FieldsName.MovECF, ID));
            foreach (var imposto in lstImposto)
            {
                imposto.StateRecord = eState.ToDelete;
            }

            var lstPagamento = DBTaxOne.GetAll<MovEcfPagamento>(new KeyValuePair<string, object>(MovEcfPagamento.FieldsName.MovEcfId, ID));
            foreach (var pagamento in lstPagamento)
            {
                pagamento.StateRecord = eState.ToDelete;
            }

            // The three saves run only after every list is marked, in the order items, taxes,
            // payments. Because this is the before-remove event, the child rows are handled before
            // the parent row.
            DBTaxOne.SaveLines(lstItem);
            DBTaxOne.SaveLines(lstImposto);
            DBTaxOne.SaveLines(lstPagamento);
        }

        /// <summary>
        /// Same body as the after-add handler: it stamps every tax with this ID, so taxes created
        /// or moved in memory point at this movement when saved.
        /// </summary>
        private void MovECF_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            MovEcfImpostos.ForEach(c =>
            {
                c.MovECF = ID;
            });

            // Calls the inherited SaveLines, while the remove handler calls DBTaxOne.SaveLines.
            SaveLines(MovEcfImpostos);
        }

        /// <summary>
        /// Replaces MovEcfImpostos with the taxes GetByEcf returns for the current ID, using a
        /// MovEcfImposto made by DBTaxOne.CreateObject; ID must already hold this movement's key,
        /// so call it after the record is loaded.
        /// </summary>
        public void FillLines()
        {
            var movimentoItem = DBTaxOne.CreateObject<MovEcfImposto>();

            MovEcfImpostos = movimentoItem.GetByEcf(ID);
        }

        /// <summary>
        /// Runs after the insert. Every tax in MovEcfImpostos gets this ID in MovECF before
        /// SaveLines writes the list; without the stamp, new taxes would carry whatever MovECF
        /// value they held before.
        /// </summary>
        private void MovECF_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            MovEcfImpostos.ForEach(c =>
            {
                c.MovECF = ID;
            });

            SaveLines(MovEcfImpostos);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Identificador Único do Registro (Chave Primária)
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Registro de Cupom de Cupom Fiscal (FK)
        /// </summary>
        public int ECF
        {
            get { return m_ECF.GetInt32(); }
            set { m_ECF.Value = value; }
        }

        ///<summary>
        ///Data de Emissão do Documento
        ///</summary>
        public DateTime DataEmissao
        {
            get { return m_DataEmissao.GetDateTime(); }
            set { m_DataEmissao.Value = value; }
        }

        /// <summary>
        /// Número do Contador de Redução Z
        /// </summary>
        public int ContadorReducaoZ
        {
            get { return m_ContadorReducaoZ.GetInt32(); }
            set { m_ContadorReducaoZ.Value = value; }
        }

        /// <summary>
        /// Número de Inicio do COO
        /// </summary>
        public int COOReinicio
        {
            get { return m_COOReinicio.GetInt32(); }
            set { m_COOReinicio.Value = value; }
        }

        /// <summary>
        /// Número do COO Inicial
        /// </summary>
        public int COOInicial
        {
            get { return m_COOInicial.GetInt32(); }
            set { m_COOInicial.Value = value; }
        }

        /// <summary>
        /// Número do COO Final
        /// </summary>
        public int COOFinal
        {
            get { return m_COOFinal.GetInt32(); }
            set { m_COOFinal.Value = value; }
        }

        /// <summary>
        /// Valor do Grande Total Inicial
        /// </summary>
        public decimal GrandeTotalInicial
        {
            get { return m_GrandeTotalInicial.GetDecimal(); }
            set { m_GrandeTotalInicial.Value = value; }
        }

        /// <summary>
        /// Valor do Grande Total Final
        /// </summary>
        public decimal GrandeTotalFinal
        {
            get { return m_GrandeTotalFinal.GetDecimal(); }
            set { m_GrandeTotalFinal.Value = value; }
        }

        /// <summary>
        /// Valor da Venda Bruta
        /// </summary>
        public decimal VendaBruta
        {
            get { return m_VendaBruta.GetDecimal(); }
            set { m_VendaBruta.Value = value; }
        }

        /// <summary>
        /// Valor do Deconto no Movimento
        /// </summary>
        public decimal Desconto
        {
            get { return m_Desconto.GetDecimal(); }
            set { m_Desconto.Value = value; }
        }

        /// <summary>
        /// valor de Acrescimos do Movimento
        /// </summary>
        public decimal Acresimcos
        {
            get { return m_Acrescimos.GetDecimal(); }
            set { m_Acrescimos.Value = value; }
        }

        /// <summary>
        /// Valor de Cancelamentos
        /// </summary>
        public decimal Cancelamentos
        {
            get { return m_Cancelamentos.GetDecimal(); }
            set { m_Cancelamentos.Value = value; }
        }

        /// <summary>
        /// Valor de Outros
        /// </summary>
        public decimal Outros
        {
            get { return m_Outros.GetDecimal(); }
            set { m_Outros.Value = value; }
        }

        /// <summary>
        /// Valor da Substituição Tributária
        /// </summary>
        public decimal SubstituicaoTributaria
        {
            get { return m_SubstituicaoTributaria.GetDecimal(); }
            set { m_SubstituicaoTributaria.Value = value; }
        }

        /// <summary>
        /// Valor dos Itens Isentos de Impostos
        /// </summary>
        public decimal Isentos
        {
            get { return m_Isentos.GetDecimal(); }
            set { m_Isentos.Value = value; }
        }

        /// <summary>
        /// Informa se a nota foi cancelada
        /// </summary>
        public bool CupomCancelado
        {
            // Read with GetBool, while IntegracaoPdv reads its boolean with GetBoolean.
            get { return m_CumpomCancelado.GetBool(); }
            set { m_CumpomCancelado.Value = value; }
        }

        public int EcfOrigemImportacao
        {
            get { return m_EcfOrigemImportacao.GetInt32(); }
            set { m_EcfOrigemImportacao.Value = value; }
        }
        /// <summary>
        /// Second view of the EcfOrigemImportacao column. It reads the same field with GetInt32 and
        /// casts, and its setter writes a plain (int) cast instead of To&lt;int&gt;().
        /// </summary>
        public EcfOrigemImportacaoEnum EcfOrigemImportacaoEnum
        {
            get { return (EcfOrigemImportacaoEnum)m_EcfOrigemImportacao.GetInt32(); }
            set { m_EcfOrigemImportacao.Value = (int)value; }
        }

        /// <summary>
        /// Tax lines of this movement, not a column. FillLines fills it, and the add and update
        /// handlers write it.
        /// </summary>
        public List<MovEcfImposto> MovEcfImpostos { get; set; }

        public string ChaveAcesso
        {
            get { return m_ChaveAcesso.GetString(); }
            set { m_ChaveAcesso.Value = value; }
        }

        public string Modelo
        {
            get { return m_Modelo.GetString(); }
            set { m_Modelo.Value = value; }
        }

        public string Serial
        {
            get { return m_Serial.GetString(); }
            set { m_Serial.Value = value; }
        }

        public string NumDoc
        {
            get { return m_NumDoc.GetString(); }
            set { m_NumDoc.Value = value; }
        }

        public string Ambiente
        {
            get { return m_Ambiente.GetString(); }
            set { m_Ambiente.Value = value; }
        }

        public string InfComplementar
        {
            get { return m_InfComplementar.GetString(); }
            set { m_InfComplementar.Value = value; }
        }

        public string NSerie
        {
            get { return m_NSerie.GetString(); }
            set { m_NSerie.Value = value; }
        }

        public string ChaveCancelamento
        {
            get { return m_ChaveCancelamento.GetString(); }
            set { m_ChaveCancelamento.Value = value; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Builds a query on this table with one condition, ECF equal to pEcf, and returns every
        /// matching row as new MovEcf objects through FillCollection.
        /// </summary>
        public List<MovEcf> GetByEcf(int pEcf)
        {
            TableQuery query = new TableQuery(this, false);

            query.Where.Add(new QueryParam(m_ECF, pEcf));

            return FillCollection<MovEcf>(query, null);
        }
        #endregion

        /// <summary>
        /// ValorDescSubtot and valorAcresSubtot are auto-properties with no TableAdapterField
        /// behind them, unlike the column-mapped properties above.
        /// </summary>
        public decimal ValorDescSubtot
        {
            get;
            set;
        }

        public decimal valorAcresSubtot
        {
            get;
            set;
        }

        /// <summary>
        /// Item lines of this movement. The constructor does not set this list, so it stays null
        /// until PreencherLinhas or a caller assigns it.
        /// </summary>
        public List<MovEcfItem> ECFItensFilhosMovimento
        {
            get;
            set;
        }

        /// <summary>
        /// Loads every MovEcfItem whose MovEcfId column equals ID, through the GetAll overload that
        /// takes the value first and the column name second, then copies the result into a List
        /// with ToList.
        /// </summary>
        public void PreencherLinhas()
        {
            ECFItensFilhosMovimento = DBTaxOne.GetAll<MovEcfItem>(ID, MovEcfItem.FieldsName.MovEcfId).ToList();
        }
    }
}
#pragma warning restore 1591
