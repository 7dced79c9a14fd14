/*
 * Maps one COSIF apuração to a row of the CosifApuracao table through the TableAdapter base, and
 * owns its child CosifBalanceteBalanco rows. Those children are split into a balancete list
 * (TipoRegistro 1) and a balanço list (TipoRegistro 2). Handlers wired by the parameterless
 * constructor keep children in step: after the parent is added or updated, each child gets the
 * parent Id and is saved; after removal, each child is removed; after a select, both lists are
 * reloaded through PreencherLinhas. The two Arquivo properties then group those lists by COSIF
 * account code, dropping zero-valued rows when the matching NaoListar flag is set.
 */
using FileHelpers;
using Obberel.DI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN;
using GaldeZa.Dominio;
using GaldeZa.Dominio.Enumeradores;
using TaxOne.Tipos;

namespace GaldeZa.DI.COSIF.Dominio
{
    public class CosifApuracao : TableAdapter
    {
        /// <summary>
        /// Table name handed to the base constructor; the child rows use the Definition of
        /// CosifBalanceteBalanco instead.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = $"CosifApuracao";
        }

        /// <summary>
        /// Column names; each TableAdapterField below is built from one of these, paired with the
        /// same-named entry in FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = $"Id";
            public static readonly string EntidadeId = $"EntidadeId";
            public static readonly string CNPJ = $"CNPJ";
            public static readonly string DataInicial = $"DataInicial";
            public static readonly string DataFinal = $"DataFinal";
            public static readonly string TipoRemessa = $"TipoRemessa";
            public static readonly string ModeloBalanco = $"ModeloBalanco";
            public static readonly string TokenAutorizacao = $"TokenAutorizacao";
            public static readonly string TipoAmbiente = $"TipoAmbiente";
            public static readonly string DataPeriodoAnteriorDemonstrativoFinanceiro = $"DataPeriodoAnteriorDemonstrativoFinanceiro";
            public static readonly string ModeloBalancoPatrimonial = $"ModeloBalancoPatrimonial";
            public static readonly string ModeloDemostrativoResultado = $"ModeloDemostrativoResultado";
            public static readonly string ModeloDemostrativoResultadoAbrangente = $"ModeloDemostrativoResultadoAbrangente";
            public static readonly string ModeloFluxoCaixa = $"ModeloFluxoCaixa";
            public static readonly string ModeloPatrimonioLiquido = $"ModeloPatrimonioLiquido";
            public static readonly string ConsiderarSaldoAcumuladoPeriodo = $"ConsiderarSaldoAcumuladoPeriodo";
            public static readonly string TotalizarContasNaContaCosifTotalizadora = $"TotalizarContasNaContaCosifTotalizadora";
            public static readonly string NaoListarContasComSaldoZero4010 = $"NaoListarContasComSaldoZero4010";
            public static readonly string NaoListarContasComSaldoZero4016 = $"NaoListarContasComSaldoZero4016";
            public static readonly string ContaEncerramento = $"ContaEncerramento";
            public static readonly string ContaEncerramentoNome = $"ContaEncerramentoNome";
        }

        /// <summary>
        /// Human-readable labels for the same columns, passed as the second argument when each
        /// field is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = $"Nº";
            public static readonly string EntidadeId = $"Nº Entidade";
            public static readonly string CNPJ = $"CNPJ";
            public static readonly string DataInicial = $"Data Inicial";
            public static readonly string DataFinal = $"Data Final";
            public static readonly string TipoRemessa = $"Tipo Remessa";
            public static readonly string ModeloBalanco = $"Modelo Balanco";
            public static readonly string TokenAutorizacao = $"Token Autorização";
            public static readonly string TipoAmbiente = $"Tipo Ambiente";
            public static readonly string DataPeriodoAnteriorDemonstrativoFinanceiro = $"Data Periodo Anterior Demonstrativo Financeiro";
            public static readonly string ModeloBalancoPatrimonial = $"Modelo Balanço Patrimonial";
            public static readonly string ModeloDemostrativoResultado = $"Modelo Demostrativo Resultado";
            public static readonly string ModeloDemostrativoResultadoAbrangente = $"Modelo Demostrativo Resultado Abrangente";
            public static readonly string ModeloFluxoCaixa = $"Modelo Fluxo Caixa";
            public static readonly string ModeloPatrimonioLiquido = $"Modelo Patrimônio Líquido";
            public static readonly string ConsiderarSaldoAcumuladoPeriodo = $"Considerar Saldo Acumulado no Período";
            public static readonly string TotalizarContasNaContaCosifTotalizadora = $"Totalizar Contas NaConta Cosif Totalizadora";
            public static readonly string NaoListarContasComSaldoZero4010 = $"Não Listar Contas Com Saldo Zero no 4010";
            public static readonly string NaoListarContasComSaldoZero4016 = $"Não Listar Contas Com Saldo Zero no 4016";
            public static readonly string ContaEncerramento = $"Conta de Encerramento";
            public static readonly string ContaEncerramentoNome = $"Conta de Encerramento Nome";
        }

        /// <summary>
        /// The only field built with the extra numeric and boolean arguments; its value is the Id
        /// that the add/update handler copies into every child and that PreencherLinhas filters on.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Fields built with a bare number instead of a DbType are read back as strings by their
        /// properties.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField _TipoRemessa = new TableAdapterField(FieldsName.TipoRemessa, FieldsDescription.TipoRemessa, 2);
        private TableAdapterField _ModeloBalanco = new TableAdapterField(FieldsName.ModeloBalanco, FieldsDescription.ModeloBalanco, DbType.Int32);
        private TableAdapterField _TokenAutorizacao = new TableAdapterField(FieldsName.TokenAutorizacao, FieldsDescription.TokenAutorizacao, 300);
        private TableAdapterField _TipoAmbiente = new TableAdapterField(FieldsName.TipoAmbiente, FieldsDescription.TipoAmbiente, DbType.Int32);
        private TableAdapterField _DataPeriodoAnteriorDemonstrativoFinanceiro = new TableAdapterField(FieldsName.DataPeriodoAnteriorDemonstrativoFinanceiro, FieldsDescription.DataPeriodoAnteriorDemonstrativoFinanceiro, DbType.DateTime);
        private TableAdapterField _ModeloBalancoPatrimonial = new TableAdapterField(FieldsName.ModeloBalancoPatrimonial, FieldsDescription.ModeloBalancoPatrimonial, DbType.Int32);
        private TableAdapterField _ModeloDemostrativoResultado = new TableAdapterField(FieldsName.ModeloDemostrativoResultado, FieldsDescription.ModeloDemostrativoResultado, DbType.Int32);
        private TableAdapterField _ModeloDemostrativoResultadoAbrangente = new TableAdapterField(FieldsName.ModeloDemostrativoResultadoAbrangente, FieldsDescription.ModeloDemostrativoResultadoAbrangente, DbType.Int32);
        private TableAdapterField _ModeloFluxoCaixa = new TableAdapterField(FieldsName.ModeloFluxoCaixa, FieldsDescription.ModeloFluxoCaixa, DbType.Int32);
        private TableAdapterField _ModeloPatrimonioLiquido = new TableAdapterField(FieldsName.ModeloPatrimonioLiquido, FieldsDescription.ModeloPatrimonioLiquido, DbType.Int32);
        private TableAdapterField _ConsiderarSaldoAcumuladoPeriodo = new TableAdapterField(FieldsName.ConsiderarSaldoAcumuladoPeriodo, FieldsDescription.ConsiderarSaldoAcumuladoPeriodo, DbType.Boolean);
        private TableAdapterField _TotalizarContasNaContaCosifTotalizadora = new TableAdapterField(FieldsName.TotalizarContasNaContaCosifTotalizadora, FieldsDescription.TotalizarContasNaContaCosifTotalizadora, DbType.Boolean);
        private TableAdapterField _NaoListarContasComSaldoZero4010 = new TableAdapterField(FieldsName.NaoListarContasComSaldoZero4010, FieldsDescription.NaoListarContasComSaldoZero4010, DbType.Boolean);
        private TableAdapterField _NaoListarContasComSaldoZero4016 = new TableAdapterField(FieldsName.NaoListarContasComSaldoZero4016, FieldsDescription.NaoListarContasComSaldoZero4016, DbType.Boolean);
        private TableAdapterField _ContaEncerramento = new TableAdapterField(FieldsName.ContaEncerramento, FieldsDescription.ContaEncerramento, 100);
        private TableAdapterField _ContaEncerramentoNome = new TableAdapterField(FieldsName.ContaEncerramentoNome, FieldsDescription.ContaEncerramentoNome, 300);

        /// <summary>
        /// Both lists start empty and must not be set to null, because every handler and both
        /// Arquivo properties call methods on them directly; PreencherLinhas replaces them with new
        /// lists.
        /// </summary>
        public List<CosifBalanceteBalanco> CosifBalancetes { get; set; } = new List<CosifBalanceteBalanco>();
        public List<CosifBalanceteBalanco> CosifBalancos { get; set; } = new List<CosifBalanceteBalanco>();

        /// <summary>
        /// Subscribing in this constructor is what makes saving, removing or selecting a parent
        /// cascade to its child rows.
        /// </summary>
        public CosifApuracao() : base(Definition.TableName, false)
        {
            base.OnAfterAdd += CosifApuracao_OnAfterAdd;
            // Updates reuse the add handler, so every update also restamps and re-saves all
            // children held in the two lists.
            base.OnAfterUpdate += CosifApuracao_OnAfterAdd;
            base.OnAfterRemove += CosifApuracao_OnAfterRemove;
            base.OnAfterSelect += CosifApuracao_OnAfterSelect;
        }

        /// <summary>
        /// Copies field values through the base CopyBy and does not subscribe the handlers that the
        /// parameterless constructor attaches.
        /// </summary>
        public CosifApuracao(CosifApuracao cosifApuracao)
        {
            base.CopyBy(cosifApuracao);
        }

        /// <summary>
        /// Runs after the parent row is written; the parent Id must be stamped on each child before
        /// SaveLines, otherwise the saved rows would not carry this apuração's Id and
        /// PreencherLinhas would not find them again.
        /// </summary>
        private void CosifApuracao_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            CosifBalancetes.ForEach(c => c.CosifApuracaoId = this.Id);
            base.SaveLines(CosifBalancetes);
            // After saving, each balancete child has its StateRecord set to Inalterado.
            CosifBalancetes.ForEach(c => c.StateRecord = eState.Inalterado);

            // Balanços follow the same stamp, save and mark sequence; an empty list makes each
            // step do nothing.
            CosifBalancos.ForEach(c => c.CosifApuracaoId = this.Id);
            base.SaveLines(CosifBalancos);
            CosifBalancos.ForEach(c => c.StateRecord = eState.Inalterado);
        }

        /// <summary>
        /// Removes each child one by one; only children currently held in the lists are affected,
        /// so rows in the database that were never loaded into them are left in place.
        /// </summary>
        private void CosifApuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CosifBalancetes.ForEach(c => c.Remove());
            CosifBalancos.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Each selected parent triggers two further queries, one per child list.
        /// </summary>
        private void CosifApuracao_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Each property below reads its field through a typed getter and writes by assigning the
        /// field's Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public string CNPJ
        {
            get { return _CNPJ.GetString(); }
            set { _CNPJ.Value = value; }
        }
        public DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }
        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }
        public string TipoRemessa
        {
            get { return _TipoRemessa.GetString(); }
            set { _TipoRemessa.Value = value; }
        }
        public int ModeloBalanco
        {
            get { return _ModeloBalanco.GetInt32(); }
            set { _ModeloBalanco.Value = value; }
        }

        public string TokenAutorizacao
        {
            get { return _TokenAutorizacao.GetString(); }
            set { _TokenAutorizacao.Value = value; }
        }
        public int TipoAmbiente
        {
            get { return _TipoAmbiente.GetInt32(); }
            set { _TipoAmbiente.Value = value; }
        }
        public DateTime DataPeriodoAnteriorDemonstrativoFinanceiro
        {
            get { return _DataPeriodoAnteriorDemonstrativoFinanceiro.GetDateTime(); }
            set { _DataPeriodoAnteriorDemonstrativoFinanceiro.Value = value; }
        }
        public int ModeloBalancoPatrimonial
        {
            get { return _ModeloBalancoPatrimonial.GetInt32(); }
            set { _ModeloBalancoPatrimonial.Value = value; }
        }
        public int ModeloDemostrativoResultado
        {
            get { return _ModeloDemostrativoResultado.GetInt32(); }
            set { _ModeloDemostrativoResultado.Value = value; }
        }
        public int ModeloDemostrativoResultadoAbrangente
        {
            get { return _ModeloDemostrativoResultadoAbrangente.GetInt32(); }
            set { _ModeloDemostrativoResultadoAbrangente.Value = value; }
        }
        public int ModeloFluxoCaixa
        {
            get { return _ModeloFluxoCaixa.GetInt32(); }
            set { _ModeloFluxoCaixa.Value = value; }
        }
        public int ModeloPatrimonioLiquido
        {
            get { return _ModeloPatrimonioLiquido.GetInt32(); }
            set { _ModeloPatrimonioLiquido.Value = value; }
        }
        /// <summary>
        /// Drives CosifBalancetesArquivo: when true, balancete rows whose ValorTotalConta is zero
        /// are left out.
        /// </summary>
        public bool NaoListarContasComSaldoZero4010
        {
            get { return _NaoListarContasComSaldoZero4010.GetBoolean(); }
            set { _NaoListarContasComSaldoZero4010.Value = value; }
        }
        /// <summary>
        /// Drives CosifBalancosArquivo in the same way for balanço rows.
        /// </summary>
        public bool NaoListarContasComSaldoZero4016
        {
            get { return _NaoListarContasComSaldoZero4016.GetBoolean(); }
            set { _NaoListarContasComSaldoZero4016.Value = value; }
        }
        public bool ConsiderarSaldoAcumuladoPeriodo
        {
            get { return _ConsiderarSaldoAcumuladoPeriodo.GetBoolean(); }
            set { _ConsiderarSaldoAcumuladoPeriodo.Value = value; }
        }
        public bool TotalizarContasNaContaCosifTotalizadora
        {
            get { return _TotalizarContasNaContaCosifTotalizadora.GetBoolean(); }
            set { _TotalizarContasNaContaCosifTotalizadora.Value = value; }
        }
        public string ContaEncerramento
        {
            get { return _ContaEncerramento.GetString(); }
            set { _ContaEncerramento.Value = value; }
        }
        public string ContaEncerramentoNome
        {
            get { return _ContaEncerramentoNome.GetString(); }
            set { _ContaEncerramentoNome.Value = value; }
        }

        /// <summary>
        /// Replaces both lists with fresh query results for this.Id, so Id must already hold the
        /// saved parent's value; any unsaved children in the old lists are discarded. Children with
        /// a TipoRegistro other than 1 or 2 are loaded into neither list.
        /// </summary>
        public void PreencherLinhas()
        {
            var balanceteCollection = DBTaxOne.CreateObject<CosifBalanceteBalanco>();
            // The object created on the line above is the query's source; its Collumns lookup
            // turns FieldsName strings into column references for the filters.
            var filtrosBalancete = new TableQuery(balanceteCollection, false);
            filtrosBalancete.Where.Add(new QueryParam(balanceteCollection.Collumns[CosifBalanceteBalanco.FieldsName.CosifApuracaoId], eCondition.Equals, this.Id));
            // TipoRegistro 1 selects the rows held in CosifBalancetes.
            filtrosBalancete.Where.Add(new QueryParam(balanceteCollection.Collumns[CosifBalanceteBalanco.FieldsName.TipoRegistro], eCondition.Equals, 1));
            this.CosifBalancetes = balanceteCollection.FillCollection<CosifBalanceteBalanco>(filtrosBalancete).ToList();
            // Loaded rows are marked Salvo, whereas the add handler marks children Inalterado
            // after saving them.
            CosifBalancetes.ForEach(c => c.StateRecord = eState.Salvo);

            var balancoCollection = DBTaxOne.CreateObject<CosifBalanceteBalanco>();
            var filtrosBalancos = new TableQuery(balancoCollection, false);
            filtrosBalancos.Where.Add(new QueryParam(balancoCollection.Collumns[CosifBalanceteBalanco.FieldsName.CosifApuracaoId], eCondition.Equals, this.Id));
            // TipoRegistro 2 selects the rows held in CosifBalancos; the query otherwise mirrors
            // the balancete one.
            filtrosBalancos.Where.Add(new QueryParam(balancoCollection.Collumns[CosifBalanceteBalanco.FieldsName.TipoRegistro], eCondition.Equals, 2));
            this.CosifBalancos = balancoCollection.FillCollection<CosifBalanceteBalanco>(filtrosBalancos).ToList();
            CosifBalancos.ForEach(c => c.StateRecord = eState.Salvo);
        }

        /// <summary>
        /// Computed afresh on every read, so repeated reads rebuild the groups. Rows are grouped by
        /// CodigoContaCosif in order of first appearance, and when the 4016 flag is set, rows whose
        /// ValorTotalConta is exactly 0 are dropped first. Example: rows A=0, A=150, B=0 give one
        /// group A holding only the 150 row, and B disappears; without the flag, A has two rows and
        /// B one.
        /// </summary>
        public List<IGrouping<string, CosifBalanceteBalanco>> CosifBalancosArquivo
        {
            get
            {
                if (NaoListarContasComSaldoZero4016)
                    return this.CosifBalancos.Where(c => c.ValorTotalConta != 0).ToList().GroupBy(c => c.CodigoContaCosif).ToList();
                else
                    return this.CosifBalancos.ToList().GroupBy(c => c.CodigoContaCosif).ToList();
            }
        }

        /// <summary>
        /// Same grouping for balancetes, filtered by the 4010 flag; a null CodigoContaCosif forms
        /// its own group, since GroupBy accepts null keys.
        /// </summary>
        public List<IGrouping<string, CosifBalanceteBalanco>> CosifBalancetesArquivo
        {
            get
            {
                if (NaoListarContasComSaldoZero4010)
                    return this.CosifBalancetes.Where(c => c.ValorTotalConta != 0).ToList().GroupBy(c => c.CodigoContaCosif).ToList();
                else
                    return this.CosifBalancetes.ToList().GroupBy(c => c.CodigoContaCosif).ToList();
            }
        }
    }
}
