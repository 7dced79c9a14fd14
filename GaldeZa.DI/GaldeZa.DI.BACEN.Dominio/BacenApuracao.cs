/*
 * Maps one BACEN reporting run onto the BacenApuracao table and ties six in-memory lists of child
 * statement records to it through each child's BacenApuracaoId. The scalar columns live in
 * TableAdapterField instances, and the public properties read and write them. The child lists are
 * plain collections that the base adapter's after-events drive. After the parent is added or
 * updated, its Id is stamped into every child and each list is saved. After a select, the lists
 * are reloaded from the database, and after a remove, the children held in the statement lists are
 * removed. Because every step works on the lists as they sit in memory, a record's lists must be
 * filled before a remove can reach its stored children.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Obberel.DI;
    using GaldeZa.Infra;

    /// <summary>
    /// Adapter for a single BacenApuracao row plus its statement children. The parameterless
    /// constructor is the only one that wires the cascade handlers, so instances meant to persist
    /// or cascade should come from it.
    /// </summary>
    public class BacenApuracao : TableAdapter
    {
        /// <summary>
        /// The same handler is attached to both OnAfterAdd and OnAfterUpdate, so a new record and
        /// an edited one both re-stamp and re-save every child list. Each handler reads the list
        /// instances this object holds when the event fires, not a snapshot taken here.
        /// </summary>
        public BacenApuracao() : base(Definition.TableName, false)
        {
            OnAfterAdd += BacenApuracao_OnAfterAdd;
            OnAfterUpdate += BacenApuracao_OnAfterAdd;
            OnAfterRemove += BacenApuracao_OnAfterRemove;
            OnAfterSelect += BacenApuracao_OnAfterSelect;
        }

        /// <summary>
        /// Copies the state of another instance through CopyBy. This constructor attaches none of
        /// the four handlers that the parameterless constructor subscribes, so nothing here makes
        /// adds, updates, removes or selects on the copy cascade to the child lists.
        /// </summary>
        public BacenApuracao(BacenApuracao cosifApuracao)
        {
            this.CopyBy(cosifApuracao);
        }

        #region Nested Types

        /// <summary>
        /// Holds the table name passed to the base adapter, kept in one place so the constructor
        /// and any other lookup use the same string.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BacenApuracao";
        }

        /// <summary>
        /// Column names for this table. Each string equals its member name, and each one is passed
        /// as the first argument of the matching TableAdapterField below. Renaming a member here
        /// without renaming the column changes the column the field binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoRemessa = "TipoRemessa";
            public static readonly string TipoAmbiente = "TipoAmbiente";
            public static readonly string ModeloBalancoPatrimonial = "ModeloBalancoPatrimonial";
            public static readonly string ModeloDemostrativoResultado = "ModeloDemostrativoResultado";
            public static readonly string ModeloDemostrativoResultadoAbrangente = "ModeloDemostrativoResultadoAbrangente";
            public static readonly string ModeloFluxoCaixa = "ModeloFluxoCaixa";
            public static readonly string ModeloPatrimonioLiquido = "ModeloPatrimonioLiquido";
            public static readonly string UnidadeMedida = "UnidadeMedida";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            public static readonly string RelatorioBalancoPatrimonial = "RelatorioBalancoPatrimonial";
            public static readonly string ArquivoRelatorioBalancoPatrimonial = "ArquivoRelatorioBalancoPatrimonial";
            public static readonly string ArquivoRelatorioDemonstracaoResultado = "ArquivoRelatorioDemonstracaoResultado";
            public static readonly string RelatorioDemonstracaoResultado = "RelatorioDemonstracaoResultado";
            public static readonly string ArquivoRelatorioDemonstracaoResultadoAbrangente = "ArquivoRelatorioDemonstracaoResultadoAbrangente";
            public static readonly string RelatorioDemonstracaoResultadoAbrangente = "RelatorioDemonstracaoResultadoAbrangente";
            public static readonly string ArquivRelatorioDemonstracaoDoFluxoDeCaixa = "ArquivRelatorioDemonstracaoDoFluxoDeCaixa";
            public static readonly string RelatorioDemonstracaoDoFluxoDeCaixa = "RelatorioDemonstracaoDoFluxoDeCaixa";
            public static readonly string ArquivoDemostracaoDasMutacoesDoPatrimonio = "ArquivoDemostracaoDasMutacoesDoPatrimonio";
            public static readonly string RelatorioDemostracaoDasMutacoesDoPatrimonio = "RelatorioDemostracaoDasMutacoesDoPatrimonio";
            public static readonly string UsuarioBacen = "UsuarioBacen";
            public static readonly string SenhaBacen = "SenhaBacen";
            public static readonly string ArredondarValoresParaInt = "ArredondarValoresParaInt";
            public static readonly string DemonstrativoCosifPeriodo = "DemonstrativoCosifPeriodo";
        }

        /// <summary>
        /// Display labels paired one to one with the FieldsName entries. They are passed as the
        /// second argument of each TableAdapterField and do not take part in column binding.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final (Data Base)";
            public static readonly string TipoRemessa = "Tipo Remessa";
            public static readonly string TipoAmbiente = "Tipo Ambiente";
            public static readonly string ModeloBalancoPatrimonial = "Modelo Balanço Patrimonial";
            public static readonly string ModeloDemostrativoResultado = "Modelo Demostrativo Resultado";
            public static readonly string ModeloDemostrativoResultadoAbrangente = "Modelo Demostrativo Resultado Abrangente";
            public static readonly string ModeloFluxoCaixa = "Modelo Fluxo Caixa";
            public static readonly string ModeloPatrimonioLiquido = "Modelo Patrimônio Líquido";
            public static readonly string UnidadeMedida = "Unidade Medida";
            public static readonly string PeriodoApuracao = "Período Apuração";
            public static readonly string RelatorioBalancoPatrimonial = "Relatório Balanço Patrimonial";
            public static readonly string ArquivoRelatorioBalancoPatrimonial = "Arquivo Relatório Balanço Patrimonial";
            public static readonly string ArquivoRelatorioDemonstracaoResultado = "Arquivo Relatório Demonstração Resultado";
            public static readonly string RelatorioDemonstracaoResultado = "Relatório Demonstração Resultado";
            public static readonly string ArquivoRelatorioDemonstracaoResultadoAbrangente = "Arquivo Relatório Demonstração Resultado Abrangente";
            public static readonly string RelatorioDemonstracaoResultadoAbrangente = "Relatório Demonstração Resultado Abrangente";
            public static readonly string ArquivRelatorioDemonstracaoDoFluxoDeCaixa = "Arquivo Relatório Demonstração Do Fluxo De Caixa";
            public static readonly string RelatorioDemonstracaoDoFluxoDeCaixa = "Relatório Demonstração Do Fluxo De Caixa";
            public static readonly string ArquivoDemostracaoDasMutacoesDoPatrimonio = "Arquivo Demostração Das Mutações Do Patrimônio";
            public static readonly string RelatorioDemostracaoDasMutacoesDoPatrimonio = "Relatório Demostração Das Mutações Do Patrimônio";
            public static readonly string UsuarioBacen = "Nome Usuário";
            public static readonly string SenhaBacen = "Senha";
            public static readonly string ArredondarValoresParaInt = "Arredondar valores para números inteiros";
            public static readonly string DemonstrativoCosifPeriodo = "Período Demonstrativo COSFI";
        }

        #endregion

        #region Atributos
        /// <summary>
        /// The Id field is the only one built with arguments beyond name, label and type. Its value
        /// is what the add/update handler copies into every child's BacenApuracaoId, and what
        /// PreencherLinhas uses as the lookup key.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// String columns are built with a number in the type position, unlike the DbType-typed
        /// fields. The numbers are passed through to TableAdapterField as written.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField _TipoRemessa = new TableAdapterField(FieldsName.TipoRemessa, FieldsDescription.TipoRemessa, 2);
        private TableAdapterField _TipoAmbiente = new TableAdapterField(FieldsName.TipoAmbiente, FieldsDescription.TipoAmbiente, DbType.Int32);
        private TableAdapterField _ModeloBalancoPatrimonial = new TableAdapterField(FieldsName.ModeloBalancoPatrimonial, FieldsDescription.ModeloBalancoPatrimonial, DbType.Int32);
        private TableAdapterField _ModeloDemostrativoResultado = new TableAdapterField(FieldsName.ModeloDemostrativoResultado, FieldsDescription.ModeloDemostrativoResultado, DbType.Int32);
        private TableAdapterField _ModeloDemostrativoResultadoAbrangente = new TableAdapterField(FieldsName.ModeloDemostrativoResultadoAbrangente, FieldsDescription.ModeloDemostrativoResultadoAbrangente, DbType.Int32);
        private TableAdapterField _ModeloFluxoCaixa = new TableAdapterField(FieldsName.ModeloFluxoCaixa, FieldsDescription.ModeloFluxoCaixa, DbType.Int32);
        private TableAdapterField _ModeloPatrimonioLiquido = new TableAdapterField(FieldsName.ModeloPatrimonioLiquido, FieldsDescription.ModeloPatrimonioLiquido, DbType.Int32);
        private TableAdapterField _UnidadeMedida = new TableAdapterField(FieldsName.UnidadeMedida, FieldsDescription.UnidadeMedida, DbType.Int32);
        private TableAdapterField _PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, 3);
        /// <summary>
        /// Each report appears as a pair: a DbType.Binary field for the content and a string field
        /// for the file name beside it. The getters below never return null for the binary half.
        /// </summary>
        private TableAdapterField _RelatorioBalancoPatrimonial = new TableAdapterField(FieldsName.RelatorioBalancoPatrimonial, FieldsDescription.RelatorioBalancoPatrimonial, DbType.Binary);
        private TableAdapterField _ArquivoRelatorioBalancoPatrimonial = new TableAdapterField(FieldsName.ArquivoRelatorioBalancoPatrimonial, FieldsDescription.ArquivoRelatorioBalancoPatrimonial, 500);
        private TableAdapterField _ArquivoRelatorioDemonstracaoResultado = new TableAdapterField(FieldsName.ArquivoRelatorioDemonstracaoResultado, FieldsDescription.ArquivoRelatorioDemonstracaoResultado, 500);
        private TableAdapterField _RelatorioDemonstracaoResultado = new TableAdapterField(FieldsName.RelatorioDemonstracaoResultado, FieldsDescription.RelatorioDemonstracaoResultado, DbType.Binary);
        private TableAdapterField _ArquivoRelatorioDemonstracaoResultadoAbrangente = new TableAdapterField(FieldsName.ArquivoRelatorioDemonstracaoResultadoAbrangente, FieldsDescription.ArquivoRelatorioDemonstracaoResultadoAbrangente, 500);
        private TableAdapterField _RelatorioDemonstracaoResultadoAbrangente = new TableAdapterField(FieldsName.RelatorioDemonstracaoResultadoAbrangente, FieldsDescription.RelatorioDemonstracaoResultadoAbrangente, DbType.Binary);
        private TableAdapterField _ArquivRelatorioDemonstracaoDoFluxoDeCaixa = new TableAdapterField(FieldsName.ArquivRelatorioDemonstracaoDoFluxoDeCaixa, FieldsDescription.ArquivRelatorioDemonstracaoDoFluxoDeCaixa, 500);
        private TableAdapterField _RelatorioDemonstracaoDoFluxoDeCaixa = new TableAdapterField(FieldsName.RelatorioDemonstracaoDoFluxoDeCaixa, FieldsDescription.RelatorioDemonstracaoDoFluxoDeCaixa, DbType.Binary);
        private TableAdapterField _ArquivoDemostracaoDasMutacoesDoPatrimonio = new TableAdapterField(FieldsName.ArquivoDemostracaoDasMutacoesDoPatrimonio, FieldsDescription.ArquivoDemostracaoDasMutacoesDoPatrimonio, 500);
        private TableAdapterField _RelatorioDemostracaoDasMutacoesDoPatrimonio = new TableAdapterField(FieldsName.RelatorioDemostracaoDasMutacoesDoPatrimonio, FieldsDescription.RelatorioDemostracaoDasMutacoesDoPatrimonio, DbType.Binary);
        private TableAdapterField _UsuarioBacen = new TableAdapterField(FieldsName.UsuarioBacen, FieldsDescription.UsuarioBacen, 100);
        private TableAdapterField _SenhaBacen = new TableAdapterField(FieldsName.SenhaBacen, FieldsDescription.SenhaBacen, 100);
        private TableAdapterField _ArredondarValoresParaInt = new TableAdapterField(FieldsName.ArredondarValoresParaInt, FieldsDescription.ArredondarValoresParaInt, DbType.Boolean);
        private TableAdapterField _DemonstrativoCosifPeriodo = new TableAdapterField(FieldsName.DemonstrativoCosifPeriodo, FieldsDescription.DemonstrativoCosifPeriodo, DbType.Int32);

        #endregion

        #region Propriedades

        /// <summary>
        /// Every child list starts as an empty list, so the handlers can call ForEach and SaveLines
        /// without a null check on a fresh instance. The setters are public, and assigning null to
        /// any list makes the next add, update or remove throw inside its handler.
        /// </summary>
        public List<BalancoPatrimonial> BalancosPatrimoniais { get; set; } = new List<BalancoPatrimonial>();

        public List<DemonstracaoResultado> DemonstracoesResultados { get; set; } = new List<DemonstracaoResultado>();

        public List<DemonstracaoResultadoAbrangente> DemonstracoesResultadosAbrangentes { get; set; } = new List<DemonstracaoResultadoAbrangente>();

        public List<DemonstracaoDoFluxoDeCaixa> DemonstracoesDosFluxosDeCaixas { get; set; } = new List<DemonstracaoDoFluxoDeCaixa>();

        public List<DemonstracaoDasMutacoesDoPatrimonio> DemonstracoesDasMutacoesDoPatrimonio { get; set; } = new List<DemonstracaoDasMutacoesDoPatrimonio>();

        /// <summary>
        /// Loaded by PreencherLinhas alongside the statement lists. Unlike them, its items are
        /// neither filled through their own PreencherLinhas nor sorted, and the remove handler does
        /// not iterate it.
        /// </summary>
        public List<PeriodoDemonstracaoFinanceira> PeriodosDemonstracoesFinanceiras { get; set; } = new List<PeriodoDemonstracaoFinanceira>();

        #endregion

        #region Eventos

        #region OnAfter

        /// <summary>
        /// Runs after both add and update. It works in three passes over the six lists: set the
        /// foreign key, save, then reset StateRecord. The passes must stay in this order, because
        /// saving before stamping would write children that still carry the Id they had before.
        /// </summary>
        private void BacenApuracao_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Copies this record's Id into every child, including children that already carried
            // it, so lists built in memory before the parent existed still point at it. With Id 42
            // and two balance lines, both lines get BacenApuracaoId 42 before any save.
            this.BalancosPatrimoniais.ForEach(c => c.BacenApuracaoId = this.Id);
            this.DemonstracoesResultados.ForEach(c => c.BacenApuracaoId = this.Id);
            this.DemonstracoesResultadosAbrangentes.ForEach(c => c.BacenApuracaoId = this.Id);
            this.DemonstracoesDosFluxosDeCaixas.ForEach(c => c.BacenApuracaoId = this.Id);
            this.DemonstracoesDasMutacoesDoPatrimonio.ForEach(c => c.BacenApuracaoId = this.Id);
            this.PeriodosDemonstracoesFinanceiras.ForEach(c => c.BacenApuracaoId = this.Id);

            // Each list is handed to SaveLines only after the stamping pass, so every saved child
            // row carries the current parent Id. An empty list is still passed and holds nothing
            // to save.
            this.SaveLines(this.BalancosPatrimoniais);
            this.SaveLines(this.DemonstracoesResultados);
            this.SaveLines(this.DemonstracoesResultadosAbrangentes);
            this.SaveLines(this.DemonstracoesDosFluxosDeCaixas);
            this.SaveLines(this.DemonstracoesDasMutacoesDoPatrimonio);
            this.SaveLines(this.PeriodosDemonstracoesFinanceiras);

            // Runs only after all six SaveLines calls return. Every child's StateRecord is then
            // set to 0, so the value that drove this save is not left in place for the next add or
            // update of the parent.
            this.BalancosPatrimoniais.ForEach(c => c.StateRecord = 0);
            this.DemonstracoesResultados.ForEach(c => c.StateRecord = 0);
            this.DemonstracoesResultadosAbrangentes.ForEach(c => c.StateRecord = 0);
            this.DemonstracoesDosFluxosDeCaixas.ForEach(c => c.StateRecord = 0);
            this.DemonstracoesDasMutacoesDoPatrimonio.ForEach(c => c.StateRecord = 0);
            this.PeriodosDemonstracoesFinanceiras.ForEach(c => c.StateRecord = 0);
        }

        /// <summary>
        /// Calls Remove on each child held in the balance, result, comprehensive result, cash flow
        /// and equity change lists. If those lists were never loaded, they are still the empty
        /// initial lists, and no stored child is touched.
        /// </summary>
        private void BacenApuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Remove is called child by child inside ForEach. If one call throws, the children
            // after it in this list, and all the lists below, are skipped.
            this.BalancosPatrimoniais.ForEach(c => c.Remove());
            this.DemonstracoesResultados.ForEach(c => c.Remove());
            this.DemonstracoesResultadosAbrangentes.ForEach(c => c.Remove());
            this.DemonstracoesDosFluxosDeCaixas.ForEach(c => c.Remove());
            this.DemonstracoesDasMutacoesDoPatrimonio.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Reloading after every select keeps the child lists matched to the row just read,
        /// replacing whatever lists this instance held before.
        /// </summary>
        private void BacenApuracao_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            this.PreencherLinhas();
        }

        #endregion

        #endregion

        #region Propriedades
        /// <summary>
        /// Read by the add/update handler as the foreign key for every child. It is also read by
        /// PreencherLinhas as the value matched against each child's BacenApuracaoId column.
        /// </summary>
        public int Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }
        
        public int EntidadeId
        {
            get { return this._EntidadeId.GetInt32(); }
            set { this._EntidadeId.Value = value; }
        }
        
        public string CNPJ
        {
            get { return this._CNPJ.GetString(); }
            set { this._CNPJ.Value = value; }
        }
        
        public DateTime DataInicial
        {
            get { return this._DataInicial.GetDateTime(); }
            set { this._DataInicial.Value = value; }
        }
        
        public DateTime DataFinal
        {
            get { return this._DataFinal.GetDateTime(); }
            set { this._DataFinal.Value = value; }
        }

        public string TipoRemessa
        {
            get { return this._TipoRemessa.GetString(); }
            set { this._TipoRemessa.Value = value; }
        }

        public int TipoAmbiente
        {
            get { return this._TipoAmbiente.GetInt32(); }
            set { this._TipoAmbiente.Value = value; }
        }

        public int ModeloBalancoPatrimonial
        {
            get { return this._ModeloBalancoPatrimonial.GetInt32(); }
            set { this._ModeloBalancoPatrimonial.Value = value; }
        }

        public int ModeloDemostrativoResultado
        {
            get { return this._ModeloDemostrativoResultado.GetInt32(); }
            set { this._ModeloDemostrativoResultado.Value = value; }
        }

        public int ModeloDemostrativoResultadoAbrangente
        {
            get { return this._ModeloDemostrativoResultadoAbrangente.GetInt32(); }
            set { this._ModeloDemostrativoResultadoAbrangente.Value = value; }
        }

        public int ModeloFluxoCaixa
        {
            get { return this._ModeloFluxoCaixa.GetInt32(); }
            set { this._ModeloFluxoCaixa.Value = value; }
        }

        public int ModeloPatrimonioLiquido
        {
            get { return this._ModeloPatrimonioLiquido.GetInt32(); }
            set { this._ModeloPatrimonioLiquido.Value = value; }
        }

        public int UnidadeMedida
        {
            get { return this._UnidadeMedida.GetInt32(); }
            set { this._UnidadeMedida.Value = value; }
        }

        public string PeriodoApuracao
        {
            get { return this._PeriodoApuracao.GetString(); }
            set { this._PeriodoApuracao.Value = value; }
        }

        /// <summary>
        /// Returns the stored bytes when the field holds a byte[]. When it holds null or any other
        /// type, it returns a newly allocated empty array, so callers can read Length without a
        /// null check. Because that empty array is new on each call, writing into it never changes
        /// the field, and only assigning through the setter stores content.
        /// </summary>
        public byte[] RelatorioBalancoPatrimonial
        {
            get { return this._RelatorioBalancoPatrimonial.Value as byte[] ?? new byte[] { }; }
            set { this._RelatorioBalancoPatrimonial.Value = value; }
        } 
        
        public string ArquivoRelatorioBalancoPatrimonial
        {
            get { return this._ArquivoRelatorioBalancoPatrimonial.GetString(); }
            set { this._ArquivoRelatorioBalancoPatrimonial.Value = value; }
        }

        /// <summary>
        /// Same null-to-empty rule as the balance report: a field holding null reads as a
        /// zero-length array.
        /// </summary>
        public byte[] RelatorioDemonstracaoResultado
        {
            get { return this._RelatorioDemonstracaoResultado.Value as byte[] ?? new byte[] { }; }
            set { this._RelatorioDemonstracaoResultado.Value = value; }
        }

        public string ArquivoRelatorioDemonstracaoResultado
        {
            get { return this._ArquivoRelatorioDemonstracaoResultado.GetString(); }
            set { this._ArquivoRelatorioDemonstracaoResultado.Value = value; }
        }

        /// <summary>
        /// Same null-to-empty rule. Each get with no stored content allocates a fresh zero-length
        /// array.
        /// </summary>
        public byte[] RelatorioDemonstracaoResultadoAbrangente
        {
            get { return this._RelatorioDemonstracaoResultadoAbrangente.Value as byte[] ?? new byte[] { }; }
            set { this._RelatorioDemonstracaoResultadoAbrangente.Value = value; }
        }

        public string ArquivoRelatorioDemonstracaoResultadoAbrangente
        {
            get { return this._ArquivoRelatorioDemonstracaoResultadoAbrangente.GetString(); }
            set { this._ArquivoRelatorioDemonstracaoResultadoAbrangente.Value = value; }
        }

        /// <summary>
        /// Same null-to-empty rule. The file name for this report is kept in
        /// ArquivRelatorioDemonstracaoDoFluxoDeCaixa, spelled as its column name.
        /// </summary>
        public byte[] RelatorioDemonstracaoDoFluxoDeCaixa
        {
            get { return this._RelatorioDemonstracaoDoFluxoDeCaixa.Value as byte[] ?? new byte[] { }; }
            set { this._RelatorioDemonstracaoDoFluxoDeCaixa.Value = value; }
        }

        public string ArquivRelatorioDemonstracaoDoFluxoDeCaixa
        {
            get { return this._ArquivRelatorioDemonstracaoDoFluxoDeCaixa.GetString(); }
            set { this._ArquivRelatorioDemonstracaoDoFluxoDeCaixa.Value = value; }
        }

        /// <summary>
        /// Same null-to-empty rule. The matching file name is read from
        /// ArquivoDemostracaoDasMutacoesDoPatrimonio.
        /// </summary>
        public byte[] RelatorioDemostracaoDasMutacoesDoPatrimonio
        {
            get { return this._RelatorioDemostracaoDasMutacoesDoPatrimonio.Value as byte[] ?? new byte[] { }; }
            set { this._RelatorioDemostracaoDasMutacoesDoPatrimonio.Value = value; }
        }

        public string ArquivoDemostracaoDasMutacoesDoPatrimonio
        {
            get { return this._ArquivoDemostracaoDasMutacoesDoPatrimonio.GetString(); }
            set { this._ArquivoDemostracaoDasMutacoesDoPatrimonio.Value = value; }
        }

        public string UsuarioBacen
        {
            get { return this._UsuarioBacen.GetString(); }
            set { this._UsuarioBacen.Value = value; }
        }

        public string SenhaBacen
        {
            get { return this._SenhaBacen.GetString(); }
            set { this._SenhaBacen.Value = value; }
        }

        public bool ArredondarValoresParaInt
        {
            get { return this._ArredondarValoresParaInt.GetBool(); }
            set { this._ArredondarValoresParaInt.Value = value; }
        }

        public int DemonstrativoCosifPeriodo
        {
            get { return this._DemonstrativoCosifPeriodo.GetInt32(); }
            set { this._DemonstrativoCosifPeriodo.Value = value; }
        }
        #endregion

        /// <summary>
        /// Rebuilds all six child lists from the database using this record's Id. Each statement
        /// list follows the same three steps: fetch the rows whose BacenApuracaoId equals Id, let
        /// each child fill its own lines, then sort by Ordem. Every list is replaced by a new
        /// instance, so references to the old lists held elsewhere stop reflecting this object.
        /// </summary>
        public void PreencherLinhas()
        {
            // GetAll receives the parent Id and the child's own BacenApuracaoId column name, and
            // the result is materialized with ToList so it can be iterated and sorted in place.
            // With Id 0, the query uses 0 as the key.
            this.BalancosPatrimoniais = DBGaldeZa.GetAll<BalancoPatrimonial>(this.Id, BalancoPatrimonial.FieldsName.BacenApuracaoId).ToList();
            // Each balance child loads its own lines before sorting. The sort reads only Ordem, so
            // the fill and sort steps could be swapped without changing the final order.
            this.BalancosPatrimoniais.ForEach(c => c.PreencherLinhas());
            // Ascending by Ordem. Rows with Ordem 3, 1, 2 end up 1, 2, 3. List.Sort is not stable,
            // so rows sharing an Ordem value may come out in any order relative to each other.
            this.BalancosPatrimoniais.Sort((a, b) => a.Ordem.CompareTo(b.Ordem));

            // Same fetch, fill and sort steps for the result statements, keyed on
            // DemonstracaoResultado's BacenApuracaoId column.
            this.DemonstracoesResultados = DBGaldeZa.GetAll<DemonstracaoResultado>(this.Id, DemonstracaoResultado.FieldsName.BacenApuracaoId).ToList();
            this.DemonstracoesResultados.ForEach(c => c.PreencherLinhas());
            this.DemonstracoesResultados.Sort((a, b) => a.Ordem.CompareTo(b.Ordem));

            // Same steps for the comprehensive result statements.
            this.DemonstracoesResultadosAbrangentes = DBGaldeZa.GetAll<DemonstracaoResultadoAbrangente>(this.Id, DemonstracaoResultadoAbrangente.FieldsName.BacenApuracaoId).ToList();
            this.DemonstracoesResultadosAbrangentes.ForEach(c => c.PreencherLinhas());
            this.DemonstracoesResultadosAbrangentes.Sort((a, b) => a.Ordem.CompareTo(b.Ordem));

            // Same steps for the cash flow statements.
            this.DemonstracoesDosFluxosDeCaixas = DBGaldeZa.GetAll<DemonstracaoDoFluxoDeCaixa>(this.Id, DemonstracaoDoFluxoDeCaixa.FieldsName.BacenApuracaoId).ToList();
            this.DemonstracoesDosFluxosDeCaixas.ForEach(c => c.PreencherLinhas());
            this.DemonstracoesDosFluxosDeCaixas.Sort((a, b) => a.Ordem.CompareTo(b.Ordem));

            // Same steps for the equity change statements. Its list is also the one that
            // PreencherDemostracoesDasMutacoesDoPatrimonio reloads on its own.
            this.DemonstracoesDasMutacoesDoPatrimonio = DBGaldeZa.GetAll<DemonstracaoDasMutacoesDoPatrimonio>(this.Id, DemonstracaoDasMutacoesDoPatrimonio.FieldsName.BacenApuracaoId).ToList();
            this.DemonstracoesDasMutacoesDoPatrimonio.ForEach(c => c.PreencherLinhas());
            this.DemonstracoesDasMutacoesDoPatrimonio.Sort((a, b) => a.Ordem.CompareTo(b.Ordem));

            // Periods are only fetched. No per-item PreencherLinhas call and no Ordem sort follow,
            // so they keep the order GetAll returns.
            this.PeriodosDemonstracoesFinanceiras = DBGaldeZa.GetAll<PeriodoDemonstracaoFinanceira>(this.Id, PeriodoDemonstracaoFinanceira.FieldsName.BacenApuracaoId).ToList();
        }

        /// <summary>
        /// Replaces only the equity change list with a fresh fetch by Id. Unlike the same step in
        /// PreencherLinhas, it neither calls each child's PreencherLinhas nor sorts by Ordem. A
        /// caller that needs filled, ordered children must do those steps itself, or call
        /// PreencherLinhas instead.
        /// </summary>
        public void PreencherDemostracoesDasMutacoesDoPatrimonio()
        {
            this.DemonstracoesDasMutacoesDoPatrimonio = DBGaldeZa.GetAll<DemonstracaoDasMutacoesDoPatrimonio>(this.Id, DemonstracaoDasMutacoesDoPatrimonio.FieldsName.BacenApuracaoId).ToList();
        }
    }
}
