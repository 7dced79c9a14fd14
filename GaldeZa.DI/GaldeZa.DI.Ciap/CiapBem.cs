/*
 * Persists fixed assets whose ICMS credit is split into instalments, each as one table row, and
 * imports them from a semicolon-delimited file. CiapBem keeps every column in a TableAdapterField
 * behind a typed property and hooks the base adapter's events. Adds and updates are validated
 * first, and adds also reject a CodBem already used by the same entity. Select loads the child
 * movement and credit lists, add and update stamp the parent ID onto them and save them, and
 * remove deletes them after the parent. CiapBemLayoutService turns file records into unsaved
 * CiapBem objects and saves lists for one entity after building credit lines through
 * CiapCreditService.
 */
using FileHelpers;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio;
using GaldeZa.DI.SAP;
using TaxOne.Tipos;
using TaxOne.Infra;
using Obberel.Framework;
using GaldeZa.Comum.Tax;

namespace GaldeZa.DI.Ciap
{
    /// <summary>
    /// One instance is one asset row plus its in-memory movement and credit lines, which the event
    /// handlers keep in step with the row.
    /// </summary>
    public class CiapBem : TableAdapter
    {
        #region Field Definitions

        public struct Definition
        {
            public static readonly string TableName = "CiapBem";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";

            public static readonly string TipoBem = "TipoBem";
            public static readonly string CodBem = "CodBem";
            public static readonly string DescricaoBem = "DescricaoBem";
            public static readonly string NumeroOrdem = "NumeroOrdem";
            public static readonly string NumeroLRE = "NumeroLRE";
            public static readonly string FolhaLRE = "FolhaLRE";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string Parcelas = "Parcelas";
            public static readonly string ValorICMS = "ValorICMS";
            public static readonly string SaldoICMSAnterior = "SaldoICMSAnterior";
            public static readonly string SaldoICMSAcumulado = "SaldoICMSAcumulado";
            public static readonly string Account = "Account";
            public static readonly string CentroCusto = "CentroCusto";
            public static readonly string FuncaoBem = "FuncaoBem";
            public static readonly string VidaUtilBem = "VidaUtilBem";
            public static readonly string CodigoBemPrincipal = "CodigoBemPrincipal";

            public static readonly string NumeroParcelasFisco = "NumeroParcelasFisco";

        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";

            public static readonly string TipoBem = "Tipo Bem";
            public static readonly string CodBem = "Codigo Bem";
            public static readonly string DescricaoBem = "Descricao do Bem";
            public static readonly string NumeroOrdem = "Numero Ordem";
            public static readonly string NumeroLRE = "Numero LRE";
            public static readonly string FolhaLRE = "Folha LRE";
            public static readonly string ItemCode = "Item Ativo";
            public static readonly string DataReferencia = "Data de Referência";
            public static readonly string Parcelas = "Parcelas";
            public static readonly string ValorICMS = "Valor ICMS";
            public static readonly string SaldoICMSAnterior = "Saldo do ICMS Anterior";
            public static readonly string SaldoICMSAcumulado = "Saldo do ICMS Acumulado";
            public static readonly string Account = "Conta Contábil";
            public static readonly string CentroCusto = "Centro de Custo";
            public static readonly string FuncaoBem = "Descrição da Função do Bem";
            public static readonly string VidaUtilBem = "Vida Util Estimada do Bem";
            public static readonly string CodigoBemPrincipal = "Codigo Bem Principal";

            public static readonly string NumeroParcelasFisco = "NumeroParcelasFisco";

        }

        #endregion

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID,
                    FieldsDescription.ID, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
                    FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_TipoBem = new TableAdapterField(FieldsName.TipoBem,
                    FieldsDescription.TipoBem, DbType.Int32);

        private readonly TableAdapterField m_CodBem = new TableAdapterField(FieldsName.CodBem,
                    FieldsDescription.CodBem, 100);

        private readonly TableAdapterField m_DescricaoBem = new TableAdapterField(FieldsName.DescricaoBem,
                    FieldsDescription.DescricaoBem, 200);

        private readonly TableAdapterField m_NumeroOrdem = new TableAdapterField(FieldsName.NumeroOrdem,
                    FieldsDescription.NumeroOrdem, 100);

        private readonly TableAdapterField m_NumeroLRE = new TableAdapterField(FieldsName.NumeroLRE,
                    FieldsDescription.NumeroLRE, 100);

        private readonly TableAdapterField m_FolhaLRE = new TableAdapterField(FieldsName.FolhaLRE,
                    FieldsDescription.FolhaLRE, 100);

        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode,
                    FieldsDescription.ItemCode, 40);

        private readonly TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia,
                    FieldsDescription.DataReferencia, DbType.DateTime);

        private readonly TableAdapterField m_Parcelas = new TableAdapterField(FieldsName.Parcelas,
                    FieldsDescription.Parcelas, DbType.Int32);

        /// <summary>
        /// The three ICMS amount columns share the same Decimal shape (19, 2).
        /// </summary>
        private readonly TableAdapterField m_ValorICMS = new TableAdapterField(FieldsName.ValorICMS,
                    FieldsDescription.ValorICMS, DbType.Decimal, 19, 2);

        private readonly TableAdapterField m_SaldoICMSAnterior = new TableAdapterField(FieldsName.SaldoICMSAnterior,
                    FieldsDescription.SaldoICMSAnterior, DbType.Decimal, 19, 2);

        private readonly TableAdapterField m_SaldoICMSAcumulado = new TableAdapterField(FieldsName.SaldoICMSAcumulado,
                    FieldsDescription.SaldoICMSAcumulado, DbType.Decimal, 19, 2);

        private readonly TableAdapterField m_Account = new TableAdapterField(FieldsName.Account,
                    FieldsDescription.Account, 30);

        private readonly TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCusto,
                    FieldsDescription.CentroCusto, 30);

        private readonly TableAdapterField m_FuncaoBem = new TableAdapterField(FieldsName.FuncaoBem,
                    FieldsDescription.FuncaoBem, 250);

        private readonly TableAdapterField m_VidaUtilBem = new TableAdapterField(FieldsName.VidaUtilBem,
                    FieldsDescription.VidaUtilBem, DbType.Int32);

        private readonly TableAdapterField m_CodigoBemPrincipal = new TableAdapterField(FieldsName.CodigoBemPrincipal,
                    FieldsDescription.CodigoBemPrincipal, 60);

        private readonly TableAdapterField m_NumeroParcelasFisco = new TableAdapterField(FieldsName.NumeroParcelasFisco,
                   FieldsDescription.NumeroParcelasFisco, DbType.Int32);


        /// <summary>
        /// Both child lists start empty, so the add and update handlers can iterate and save them
        /// even when nothing was selected first.
        /// </summary>
        public CiapBem() : base(Definition.TableName, false)
        {
            OnBeforeAdd += CiapBem_OnBeforeAdd;
            OnAfterAdd += CiapBem_OnAfterAdd;

            OnAfterSelect += CiapBem_OnAfterSelect;

            OnBeforeUpdate += CiapBem_OnBeforeUpdate;
            OnAfterUpdate += CiapBem_OnAfterUpdate;

            OnBeforeRemove += CiapBem_OnBeforeRemove;
            OnAfterRemove += CiapBem_OnAfterRemove;

            CiapBemMovList = new List<CiapBemMov>();
            CiapBemMovCreditosList = new List<CiapBemMovCreditos>();
        }

        /// <summary>
        /// Runs after the parent row is gone and relies on the lists that OnBeforeRemove reloaded:
        /// every loaded line is marked Deleted and saved, so the child rows go after their parent.
        /// </summary>
        private void CiapBem_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CiapBemMovList.SetState(eState.Deleted);
            SaveLines(CiapBemMovList);

            CiapBemMovCreditosList.SetState(eState.Deleted);
            SaveLines(CiapBemMovCreditosList);
        }

        /// <summary>
        /// Blocks removal when any stored credit line answers true to WaApropriate(), then
        /// refreshes both child lists from the database. After-remove then deletes the stored rows,
        /// not whatever was held in memory.
        /// </summary>
        private void CiapBem_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {

            if (DBTaxOne.GetAll<CiapBemMovCreditos>(new KeyValuePair<string, object>(CiapBemMovCreditos.FieldsName.CiapBemId, ID)).Any(c => c.WaApropriate()))
                throw new Exception("Não é possível Remover Bens com Parcelas já Apropridas");

            // The refreshed lines are passed to SaveLines here in the state they were loaded with.
            // Marking them Deleted happens only in OnAfterRemove.
            CiapBemMovList = DBTaxOne.GetAll<CiapBemMov>(new KeyValuePair<string, object>(CiapBemMov.FieldsName.CiapBemId, ID));
            SaveLines(CiapBemMovList);

            CiapBemMovCreditosList = DBTaxOne.GetAll<CiapBemMovCreditos>(new KeyValuePair<string, object>(CiapBemMovCreditos.FieldsName.CiapBemId, ID));
            SaveLines(CiapBemMovCreditosList);
        }

        /// <summary>
        /// Writes the parent ID onto every child line, including lines added in memory since the
        /// select, then saves both lists.
        /// </summary>
        private void CiapBem_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            CiapBemMovList.ForEach(c => c.CiapBemId = ID);
            SaveLines(CiapBemMovList);

            CiapBemMovCreditosList.ForEach(c => c.CiapBemId = ID);
            SaveLines(CiapBemMovCreditosList);
        }

        /// <summary>
        /// Update runs only ValidFields, so the per-entity duplicate CodBem check in HasExistsBem
        /// applies to adds alone.
        /// </summary>
        private void CiapBem_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidFields();
        }

        /// <summary>
        /// Replaces both child lists with the rows stored under this ID, discarding any lines held
        /// in memory before the select.
        /// </summary>
        private void CiapBem_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            CiapBemMovList = DBTaxOne.GetAll<CiapBemMov>(new KeyValuePair<string, object>(CiapBemMov.FieldsName.CiapBemId, ID));
            CiapBemMovCreditosList = DBTaxOne.GetAll<CiapBemMovCreditos>(new KeyValuePair<string, object>(CiapBemMovCreditos.FieldsName.CiapBemId, ID));
        }

        /// <summary>
        /// Reads ID after the row has been added and writes it onto every child line before the
        /// lines are saved.
        /// </summary>
        private void CiapBem_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            CiapBemMovList.ForEach(c => c.CiapBemId = ID);
            SaveLines(CiapBemMovList);

            CiapBemMovCreditosList.ForEach(c => c.CiapBemId = ID);
            SaveLines(CiapBemMovCreditosList);
        }

        /// <summary>
        /// Either check can throw, which stops the add before anything is written.
        /// </summary>
        private void CiapBem_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidFields();
            HasExistsBem();
        }

        /// <summary>
        /// Checks run in order and the first failure throws. Parcelas = 0 fails the blank check
        /// before the range check, while -3 passes that check and then fails the range. Parcelas =
        /// 48 with SaldoICMSAnterior = 10.00 passes the range but fails the prior-balance rule.
        /// </summary>
        private void ValidFields()
        {
            if (string.IsNullOrEmpty(CodBem))
                throw new Exception("Informar Código do Bem é Obrigatório");

            if (string.IsNullOrEmpty(DescricaoBem))
                throw new Exception("Informar Descrição do Bem é Obrigatório");

            if (string.IsNullOrEmpty(NumeroOrdem))
                throw new Exception("Informar Número da Ordem é Obrigatório");

            if (EntidadeId == 0)
                throw new Exception("Informar a Entidade é Obrigatório");

            if (TipoBem == 0)
                throw new Exception("Informar o Tipo do Bem Obrigatório");

            // Rejects zero and negative amounts alike.
            if (ValorICMS <= 0)
                throw new Exception("O Valor do ICMS não pode ser em branco");

            if (Parcelas == 0)
                throw new Exception("O campo Parcelas não pode serm branco");

            if (Parcelas < 0 || Parcelas > 48)
                throw new Exception("O campo Parcelas deve ser entre 1 e 48");

            // With a prior balance above zero, the largest allowed instalment count is 47.
            if (SaldoICMSAnterior > 0 && Parcelas >= 48)
                throw new Exception("Se o valor do Saldo de anterior for maior que zero as parcelas devem ser menores que 48");

            // ItemCode is optional, but when given it must match CodBem exactly under ordinary
            // case-sensitive string equality.
            if (!string.IsNullOrEmpty(ItemCode) && ItemCode != CodBem)
                throw new Exception("Código do Bem deve ser igual ao código do Ativo");

            // A filled CentroCusto makes both VidaUtilBem above zero and a non-empty FuncaoBem
            // mandatory.
            if (!string.IsNullOrEmpty(CentroCusto) && VidaUtilBem <= 0)
                throw new Exception("Quando o Centro de Custo é informado, é obrigatório informar o campo [Vida Útil do Bem]");

            if (!string.IsNullOrEmpty(CentroCusto) && string.IsNullOrEmpty(FuncaoBem))
                throw new Exception("Quando o Centro de Custo é informado, é obrigatório preencher o campo [Função do Bem]"); ;

        }

        /// <summary>
        /// Loads every CiapBem row and looks for the same CodBem within the same EntidadeId. The
        /// same code under a different entity is accepted.
        /// </summary>
        private void HasExistsBem()
        {
            var ciapBemList = DBTaxOne.GetAll<CiapBem>();
            if (ciapBemList.Exists(c => c.CodBem == CodBem && c.EntidadeId == EntidadeId))
                throw new Exception(string.Format("O Bem {0} já existe para a entidade {1}!", CodBem, EntidadeId));
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int TipoBem
        {
            get { return m_TipoBem.GetInt32(); }
            set { m_TipoBem.Value = value; }
        }

        /// <summary>
        /// A plain cast of the stored integer, with no check that it matches a defined enum member.
        /// </summary>
        public CiapTipoBemEnum TipoBemEnum
        {
            get { return (CiapTipoBemEnum)TipoBem; }
            set { TipoBem = value.To<int>(); }
        }

        public string CodBem
        {
            get { return m_CodBem.GetString(); }
            set { m_CodBem.Value = value; }
        }

        public string DescricaoBem
        {
            get { return m_DescricaoBem.GetString(); }
            set { m_DescricaoBem.Value = value; }
        }

        public string NumeroOrdem
        {
            get { return m_NumeroOrdem.GetString(); }
            set { m_NumeroOrdem.Value = value; }
        }

        public string NumeroLRE
        {
            get { return m_NumeroLRE.GetString(); }
            set { m_NumeroLRE.Value = value; }
        }

        public string FolhaLRE
        {
            get { return m_FolhaLRE.GetString(); }
            set { m_FolhaLRE.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        public DateTime DataReferencia
        {
            get { return m_DataReferencia.GetDateTime(); }
            set { m_DataReferencia.Value = value; }
        }

        public int Parcelas
        {
            get { return m_Parcelas.GetInt32(); }
            set { m_Parcelas.Value = value; }
        }

        public decimal ValorICMS
        {
            get { return m_ValorICMS.GetDecimal(); }
            set { m_ValorICMS.Value = value; }
        }

        public decimal SaldoICMSAnterior
        {
            get { return m_SaldoICMSAnterior.GetDecimal(); }
            set { m_SaldoICMSAnterior.Value = value; }
        }

        public decimal SaldoICMSAcumulado
        {
            get { return m_SaldoICMSAcumulado.GetDecimal(); }
            set { m_SaldoICMSAcumulado.Value = value; }
        }

        public string Account
        {
            get { return m_Account.GetString(); }
            set { m_Account.Value = value; }
        }

        public string CentroCusto
        {
            get { return m_CentroCusto.GetString(); }
            set { m_CentroCusto.Value = value; }
        }

        public string FuncaoBem
        {
            get { return m_FuncaoBem.GetString(); }
            set { m_FuncaoBem.Value = value; }
        }

        public int VidaUtilBem
        {
            get { return m_VidaUtilBem.GetInt32(); }
            set { m_VidaUtilBem.Value = value; }
        }

        public string CodigoBemPrincipal
        {
            get { return m_CodigoBemPrincipal.GetString(); }
            set { m_CodigoBemPrincipal.Value = value; }
        }

        public int NumeroParcelasFisco
        {
            get { return m_NumeroParcelasFisco.GetInt32(); }
            set { m_NumeroParcelasFisco.Value = value; }
        }

        /// <summary>
        /// The child lists are replaced on select and before remove, and they receive this row's ID
        /// on add and update.
        /// </summary>
        public List<CiapBemMov> CiapBemMovList { get; set; }
        public List<CiapBemMovCreditos> CiapBemMovCreditosList { get; set; }
    }

    /// <summary>
    /// FileHelpers maps the delimited columns by field declaration order. It skips the first line,
    /// empty lines and lines beginning with "#".
    /// </summary>
    [DelimitedRecord(";"), ConditionalRecord(RecordCondition.ExcludeIfBegins, "#"),
        IgnoreEmptyLines(), IgnoreFirst()]
    public class CiapBemLayout
    {
        public string Entidade;
        public string TipoBem;
        public string CodBem;
        public string DescricaoBem;
        public string NumeroOrdem;
        public string NumeroLre;
        public string FolhaLre;
        public string ItemCode;
        public string DataReferencia;
        public string Parcelas;

        /// <summary>
        /// The ICMS amounts are nullable so an empty cell can be read. They are turned into
        /// decimals with To&lt;decimal&gt;() during import.
        /// </summary>
        [FieldConverter(typeof(CurrencyConverter))]
        public decimal? ValorIcms;

        [FieldConverter(typeof(CurrencyConverter))]
        public decimal? SaldoIcmsAnterior;

        [FieldConverter(typeof(CurrencyConverter))]
        public decimal? SaldoIcmsAcumulado;

        public string Account;
        public string CentroCusto;
        public string FuncaoBem;
        /// <summary>
        /// An empty cell in this column is read as 0.
        /// </summary>
        [FieldNullValue(typeof(int), "0")]
        public int VidaUtilBem;
    }

    public class CiapBemLayoutService
    {
        /// <summary>
        /// Returns parsed objects only and writes nothing to the database.
        /// </summary>
        public CiapBem[] AddByFile(string fileName)
        {
            return ReadFromCsvFile(fileName);
        }

        /// <summary>
        /// Reads every record, creates each CiapBem through DBTaxOne.CreateObject and converts the
        /// text columns with To&lt;...&gt;(). Any failure while reading or converting is rethrown
        /// with the inner message appended and the original exception kept as the inner one.
        /// </summary>
        static CiapBem[] ReadFromCsvFile(string fileName)
        {
            try
            {
                var fileHelperEngine = new FileHelperEngine(typeof(CiapBemLayout));
                var resultlines = (CiapBemLayout[])fileHelperEngine.ReadFile(fileName);

                List<CiapBem> sourceList = new List<CiapBem>();
                foreach (CiapBemLayout conteudo in resultlines)
                {
                    CiapBem Bem = DBTaxOne.CreateObject<CiapBem>();
                    Bem.EntidadeId = conteudo.Entidade.To<int>();
                    Bem.TipoBem = conteudo.TipoBem.To<int>();
                    Bem.CodBem = conteudo.CodBem;
                    Bem.DescricaoBem = conteudo.DescricaoBem;
                    Bem.NumeroOrdem = conteudo.NumeroOrdem;
                    Bem.NumeroLRE = conteudo.NumeroLre;
                    Bem.FolhaLRE = conteudo.FolhaLre;
                    Bem.ItemCode = conteudo.ItemCode;
                    Bem.DataReferencia = conteudo.DataReferencia.To<DateTime>();
                    Bem.Parcelas = conteudo.Parcelas.To<int>();
                    Bem.ValorICMS = conteudo.ValorIcms.To<decimal>();
                    Bem.SaldoICMSAnterior = conteudo.SaldoIcmsAnterior.To<decimal>();
                    // The accumulated balance is worked out here rather than read from the file,
                    // as ValorIcms minus SaldoIcmsAnterior. For example, 1200.00 and 300.00 give
                    // 900.00.
                    Bem.SaldoICMSAcumulado = conteudo.ValorIcms.To<decimal>() - conteudo.SaldoIcmsAnterior.To<decimal>();
                    Bem.Account = conteudo.Account;
                    Bem.CentroCusto = conteudo.CentroCusto;
                    Bem.FuncaoBem = conteudo.FuncaoBem;
                    Bem.VidaUtilBem = conteudo.VidaUtilBem;

                    Bem.SetModifyState();
                    sourceList.Add(Bem);
                }

                // The objects are returned unsaved.
                return sourceList.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("O arquivo de importação é inválido, não foi possível carregar as linhas. :\n {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Builds the credit lines for each asset before the list is saved.
        /// </summary>
        private readonly CiapCreditService _creditService = new CiapCreditService();
        /// <summary>
        /// The order of steps is fixed. The duplicate-code check runs first, so nothing is changed
        /// when it throws. Then every asset gets the given entity, is marked New and receives its
        /// credit lines from CreateBy, and the whole list is saved in a single DBTaxOne.SaveLines
        /// call.
        /// </summary>
        public void SaveDocumentSettingsFromEntity(int entity, List<CiapBem> settingList)
        {
            settingList.ForEach(c => ValidarCodigoDoBemDuplicado(c, settingList));
            settingList.ForEach(c => c.EntidadeId = entity);
            settingList.ForEach(c => c.StateRecord = eState.New);
            foreach (var ciapBem in settingList)
            {
                ciapBem.CiapBemMovCreditosList = _creditService.CreateBy(ciapBem);
            }

            DBTaxOne.SaveLines(settingList);
        }

        /// <summary>
        /// Compares codes across the whole list, whatever entity each asset carries. The match
        /// includes the asset itself, so a count above one means another asset shares the code.
        /// With three assets coded "A01", the first one checked throws and reports 3.
        /// </summary>
        private void ValidarCodigoDoBemDuplicado(CiapBem ciapBem, List<CiapBem> settingList)
        {
            var findResultList = settingList.Where(c => c.CodBem == ciapBem.CodBem).ToList();
            if (findResultList.Count() > 1)
                throw new Exception(string.Format("Não é permitido bens com o código duplicado!\nExistem {0} Bens com o código {1}!", findResultList.Count(), ciapBem.CodBem));
        }
    }
}
