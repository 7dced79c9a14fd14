/*
 * Represents one Declan filing period stored in the EscrituracaoDeclan table and keeps an
 * in-memory ResumoOperacoesDeclan child that is saved and removed along with it. After this record
 * is added or updated, the handler returns it to the Select state, stamps the child with this
 * record's ID, saves the child if its state asks for it, and then fills CodigoDeclan from the
 * entity's municipality. ResumoOperacoesDeclan starts out null, so LoadResumoOperacoes or a direct
 * assignment has to come before a save or a call to ReloadResumoOperacoes, while removal loads the
 * child by itself.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TaxOne.BLL.DeclanRio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Outros;

namespace GaldeZa.DI.DeclanRJ
{
    public class EscrituracaoDeclan : TableAdapter
    {
        /// <summary>
        /// ID alone passes the extra DbType.Int32, 11, 0, true, true arguments; the string fields
        /// use the overload that takes a single integer instead of a DbType.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 60);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_AnoReferencia = new TableAdapterField(FieldsName.AnoReferencia, FieldsDescription.AnoReferencia, DbType.Int32);
        private readonly TableAdapterField m_DeclaracaoDeBaixa = new TableAdapterField(FieldsName.DeclaracaoDeBaixa, FieldsDescription.DeclaracaoDeBaixa, DbType.Boolean);
        private readonly TableAdapterField m_DataEncerramentoAtividade = new TableAdapterField(FieldsName.DataEncerramentoAtividade, FieldsDescription.DataEncerramentoAtividade, DbType.DateTime);
        private readonly TableAdapterField m_DeclaracaoRetificadora = new TableAdapterField(FieldsName.DeclaracaoRetificadora, FieldsDescription.DeclaracaoRetificadora, DbType.Boolean);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_InventarioInicial = new TableAdapterField(FieldsName.InventarioInicial, FieldsDescription.InventarioInicial, DbType.Int32);
        private readonly TableAdapterField m_InventarioFinal = new TableAdapterField(FieldsName.InventarioFinal, FieldsDescription.InventarioFinal, DbType.Int32);
        /// <summary>
        /// Not a TableAdapterField, so it is not a column of this table; it stays null until
        /// LoadResumoOperacoes runs or a caller assigns it.
        /// </summary>
        public ResumoOperacoesDeclan ResumoOperacoesDeclan;
        private readonly TableAdapterField m_Versao = new TableAdapterField(FieldsName.Versao, FieldsDescription.Versao, 10);
        private readonly TableAdapterField m_CodigoDeclan = new TableAdapterField(FieldsName.CodigoDeclan, FieldsDescription.CodigoDeclan, 10);
        /// <summary>
        /// Used only by CarregarCodigoDeclan to turn a municipality's IBGE code into the Declan
        /// code.
        /// </summary>
        private readonly ServicoCodigoDeclan _servicoCodigoDeclan = new ServicoCodigoDeclan();

        public EscrituracaoDeclan() : base("EscrituracaoDeclan", false)
        {
            // Update and add share one handler, so the child summary and the municipality code are
            // handled the same way after either save.
            OnAfterUpdate += new TableAdapterEventHandler(EscrituracaoDeclan_OnAfterSave);
            OnAfterAdd += new TableAdapterEventHandler(EscrituracaoDeclan_OnAfterSave);
            OnAfterRemove += new TableAdapterEventHandler(EscrituracaoDeclan_OnAfterRemove);
        }

        private void EscrituracaoDeclan_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Set first, so this record is no longer flagged as pending before the child and code
            // steps run.
            StateRecord = Obberel.DI.eState.Select;
            // The child is linked through its EscrituracaoID, which LoadResumoOperacoes later uses
            // to find it again; the ID is read here, after this record's own save.
            ResumoOperacoesDeclan.EscrituracaoID = ID;
            // The child is saved only when its own state is Add or Update; in any other state,
            // such as Select, nothing is written for it.
            if (ResumoOperacoesDeclan.StateRecord == eState.Add)
                ResumoOperacoesDeclan.Add();
            if (ResumoOperacoesDeclan.StateRecord == eState.Update)
                ResumoOperacoesDeclan.Update();

            // Runs last, after the state reset, and only assigns the CodigoDeclan property; this
            // handler makes no further save call.
            CarregarCodigoDeclan();
        }

        /// <summary>
        /// Looks up the entity by EntidadeId, resolves its county from the entity's Municipio and
        /// CompanyDb, and asks the service for the code matching the county's IbgeCode. If the
        /// entity is missing, or the IBGE code is null or empty, it returns early and CodigoDeclan
        /// keeps its previous value.
        /// </summary>
        private void CarregarCodigoDeclan()
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Cadastro de Entidades");
            if (entidade == null)
                return;

            var municipio = Obberel.DI.B1.Helpers.B1Helper.GetCounty(entidade.Municipio, entidade.CompanyDb);
            if (string.IsNullOrEmpty(municipio.IbgeCode))
                return;

            CodigoDeclan = _servicoCodigoDeclan.ObterCodigoDeclan(municipio.IbgeCode);
        }

        private void EscrituracaoDeclan_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Reloads the child by this record's ID instead of using the in-memory field; if no
            // row matches, LoadResumoOperacoes supplies a newly created object and Remove is
            // called on that one.
            LoadResumoOperacoes();
            ResumoOperacoesDeclan.Remove();
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public int AnoReferencia
        {
            get { return m_AnoReferencia.GetInt32(); }
            set { m_AnoReferencia.Value = value; }
        }

        public bool DeclaracaoDeBaixa
        {
            get { return m_DeclaracaoDeBaixa.GetBoolean(); }
            set { m_DeclaracaoDeBaixa.Value = value; }
        }

        public bool DeclaracaoRetificadora
        {
            get { return m_DeclaracaoRetificadora.GetBoolean(); }
            set { m_DeclaracaoRetificadora.Value = value; }
        }

        public DateTime? DataEncerramentoAtividade
        {
            get { return m_DataEncerramentoAtividade.GetDateTime(); }
            set { m_DataEncerramentoAtividade.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int InventarioInicial
        {
            get { return m_InventarioInicial.GetInt32(); }
            set { m_InventarioInicial.Value = value; }
        }

        public int InventarioFinal
        {
            get { return m_InventarioFinal.GetInt32(); }
            set { m_InventarioFinal.Value = value; }
        }

        public string Versao
        {
            get { return m_Versao.GetString(); }
            set { m_Versao.Value = value; }
        }

        public string CodigoDeclan
        {
            get { return m_CodigoDeclan.GetString(); }
            set { m_CodigoDeclan.Value = value; }
        }

        /// <summary>
        /// Carrega as informações dos resumos que existem para ser editados.
        /// </summary>
        public void LoadResumoOperacoes()
        {
            // Filters by EscrituracaoID equal to this record's ID and keeps only the first match,
            // so if several summaries share the ID the rest are ignored.
            ResumoOperacoesDeclan resumoOperacao = DBTaxOne.GetAll<ResumoOperacoesDeclan>(
                                new KeyValuePair<string, object>(ResumoOperacoesDeclan.FieldsName.EscrituracaoID, ID))
                                .FirstOrDefault();

            // With no match, an object from CreateObject takes its place, and its distributions
            // are loaded the same way as for a found summary.
            ResumoOperacoesDeclan = resumoOperacao ?? DBTaxOne.CreateObject<ResumoOperacoesDeclan>();
            ResumoOperacoesDeclan.LoadDistribuicoes();
        }

        /// <summary>
        /// Mantém os relacionamentos carregados e reatualiza os valores que serão exibidos aos usuários.
        /// Esse método faz as seguintes operações: Vai na resumo de operações que foi criado no carregamento dele e chama o método Reload da classe ResumoOperação,
        /// que reobtém todas as informações que serão exibidas aos usuários.
        /// </summary>
        public void ReloadResumoOperacoes(bool naoHouveReceitaNoAnoBaseParaEmpresa = false) => ResumoOperacoesDeclan.Reload(InventarioInicial, InventarioFinal, DataInicial, DataFinal, EntidadeId, naoHouveReceitaNoAnoBaseParaEmpresa);

        /// <summary>
        /// Verifica se existe Simples Nacional em algum mês
        /// </summary>
        /// <returns> 
        ///             True, caso exista Simples Nacional em algum mês
        ///             False, caso não exista Simples Nacional em algum mês
        ///        </returns>
        public bool TemSimplesNacional()
        {
            // Before LoadResumoOperacoes has run the field is null, which counts as no Simples
            // Nacional month.
            if (ResumoOperacoesDeclan == null)
                return false;
            
            // True as soon as any of the twelve monthly flags is set; for example, with only
            // SimplesNacionalMarco true the result is true, and with all twelve false it is false.
            return ResumoOperacoesDeclan.SimplesNacionalJaneiro || ResumoOperacoesDeclan.SimplesNacionalFevereiro || ResumoOperacoesDeclan.SimplesNacionalMarco
                || ResumoOperacoesDeclan.SimplesNacionalAbril || ResumoOperacoesDeclan.SimplesNacionalMaio || ResumoOperacoesDeclan.SimplesNacionalJunho
                || ResumoOperacoesDeclan.SimplesNacionalJulho || ResumoOperacoesDeclan.SimplesNacionalAgosto || ResumoOperacoesDeclan.SimplesNacionalSetembro
                || ResumoOperacoesDeclan.SimplesNacionalOutubro || ResumoOperacoesDeclan.SimplesNacionalNovembro || ResumoOperacoesDeclan.SimplesNacionalDezembro;
        }

        /// <summary>
        /// Column names used as the first constructor argument of each field.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string AnoReferencia = "AnoReferencia";
            public static readonly string DeclaracaoDeBaixa = "DeclaracaoDeBaixa";
            public static readonly string DeclaracaoRetificadora = "DeclaracaoRetificadora";
            public static readonly string DataEncerramentoAtividade = "DataEncerramentoAtividade";
            public static readonly string InventarioInicial = "InventarioInicial";
            public static readonly string InventarioFinal = "InventarioFinal";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Versao = "Versao";
            /// <summary>
            /// The column name differs from the property: CodigoDeclan is stored as
            /// CodigoDeclanDoMunicipio, so anything that queries by column must use this string.
            /// </summary>
            public static readonly string CodigoDeclan = "CodigoDeclanDoMunicipio";
        }

        /// <summary>
        /// Display labels given as the second constructor argument of each field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descrição";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string AnoReferencia = "Ano de Referência";
            public static readonly string DeclaracaoDeBaixa = "Declaração de Baixa";
            public static readonly string DeclaracaoRetificadora = "Declaração Retificadora";
            public static readonly string DataEncerramentoAtividade = "Data de Encerramento da Atividade";
            public static readonly string InventarioInicial = "Inventário Inicial";
            public static readonly string InventarioFinal = "Inventário Final";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Versao = "Versao";
            public static readonly string CodigoDeclan = "Código Declan do Município";
        }
    }
}
