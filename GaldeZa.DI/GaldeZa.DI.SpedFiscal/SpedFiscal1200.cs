/*
 * Maps two related tables through TableAdapter subclasses: a header holding credit-balance totals,
 * and child rows that each record an amount of credit used. The header's constructor wires
 * handlers into the adapter's lifecycle events. Before an add or update, it checks the balance
 * equation and checks that the children's amounts match its used total, throwing if either fails.
 * After an add or update, it stamps its Id on every child and passes the list to SaveLines. After
 * a select it reloads the children by that Id, and after a remove it marks them removed and passes
 * them to SaveLines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class SpedFiscal1200 : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscal1200";
        }


        /// <summary>
        /// Column names, passed to each TableAdapterField;
        /// SpedFiscal1210.FieldsName.SpedFiscal1200Id also serves as the filter key when the header
        /// loads its children.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataLancamento = "DataLancamento";
            public static readonly string AjusteApuracaoId = "AjusteApuracaoId";
            public static readonly string AjusteApuracaoDescricao = "AjusteApuracaoDescricao";
            public static readonly string SaldoCreditoFiscalPeriodoAnterior = "SaldoCreditoFiscalPeriodoAnterior";
            public static readonly string TotalCreditoApropriadoMes = "TotalCreditoApropriadoMes";
            public static readonly string TotalCreditoRecebidoTransferencia = "TotalCreditoRecebidoTransferencia";
            public static readonly string TotalCreditoUtilizadoPeriodo = "TotalCreditoUtilizadoPeriodo";
            public static readonly string SaldoCreditoFiscalTransportar = "SaldoCreditoFiscalTransportar";
        }

        /// <summary>
        /// Labels paired with each column name in the field constructors below.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataLancamento = "Data de Lançamento";
            public static readonly string AjusteApuracaoId = "Código de ajuste";
            public static readonly string AjusteApuracaoDescricao = "Descrição do Ajuste";
            public static readonly string SaldoCreditoFiscalPeriodoAnterior = "Saldo de créditos de períodos anteriores";
            public static readonly string TotalCreditoApropriadoMes = "Total de crédito apropriado no mês";
            public static readonly string TotalCreditoRecebidoTransferencia = "Total de créditos recebidos por transferência";
            public static readonly string TotalCreditoUtilizadoPeriodo = "Total de créditos utilizados no período";
            public static readonly string SaldoCreditoFiscalTransportar = "Saldo de crédito a transportar para o período seguinte";
        }


        /// <summary>
        /// Only the Id field passes the extra arguments 11, 0, true, true to the TableAdapterField
        /// constructor; the other fields use shorter overloads.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataLancamento = new TableAdapterField(FieldsName.DataLancamento, FieldsDescription.DataLancamento, DbType.Date);
        /// <summary>
        /// The two string fields use the overload that takes an integer (10 and 100 here) in place
        /// of a DbType.
        /// </summary>
        private TableAdapterField m_AjusteApuracaoId = new TableAdapterField(FieldsName.AjusteApuracaoId, FieldsDescription.AjusteApuracaoId, 10);
        private TableAdapterField m_AjusteApuracaoDescricao = new TableAdapterField(FieldsName.AjusteApuracaoDescricao, FieldsDescription.AjusteApuracaoDescricao, 100);
        private TableAdapterField m_SaldoCreditoFiscalPeriodoAnterior = new TableAdapterField(FieldsName.SaldoCreditoFiscalPeriodoAnterior, FieldsDescription.SaldoCreditoFiscalPeriodoAnterior, DbType.Decimal);
        private TableAdapterField m_TotalCreditoApropriadoMes = new TableAdapterField(FieldsName.TotalCreditoApropriadoMes, FieldsDescription.TotalCreditoApropriadoMes, DbType.Decimal);
        private TableAdapterField m_TotalCreditoRecebidoTransferencia = new TableAdapterField(FieldsName.TotalCreditoRecebidoTransferencia, FieldsDescription.TotalCreditoRecebidoTransferencia, DbType.Decimal);
        private TableAdapterField m_TotalCreditoUtilizadoPeriodo = new TableAdapterField(FieldsName.TotalCreditoUtilizadoPeriodo, FieldsDescription.TotalCreditoUtilizadoPeriodo, DbType.Decimal);
        private TableAdapterField m_SaldoCreditoFiscalTransportar = new TableAdapterField(FieldsName.SaldoCreditoFiscalTransportar, FieldsDescription.SaldoCreditoFiscalTransportar, DbType.Decimal);

        /// <summary>
        /// DataLancamento defaults to the current date, since its setter drops the time. The list
        /// starts empty rather than null, so the validators and after-save handler can run on a
        /// header with no children. Add and Update share the same before and after handlers, so
        /// both operations get identical validation and child saving.
        /// </summary>
        public SpedFiscal1200() : base(Definition.TableName, false)
        {
            DataLancamento = DateTime.Now;
            Registros1210 = new List<SpedFiscal1210>();
            OnAfterRemove += SpedFiscal1200_OnAfterRemove;
            OnAfterSelect += SpedFiscal1200_OnAfterSelect;
            OnAfterAdd += SpedFiscal1200_OnAfterSave;
            OnAfterUpdate += SpedFiscal1200_OnAfterSave;
            OnBeforeAdd += SpedFiscal1200_OnBeforeSave;
            OnBeforeUpdate += SpedFiscal1200_OnBeforeSave;
        }

        /// <summary>
        /// Runs the balance check first and the child-sum check second; the first failing check
        /// throws and the second is not reached.
        /// </summary>
        void SpedFiscal1200_OnBeforeSave(object Sender, TableAdapterEventArgs e)
        {
            ValidaTotalSaldoTransportar();
            ValidaTotalListaRegistro1210();
        }

        /// <summary>
        /// Exact decimal equation: previous balance + credit appropriated + credit received −
        /// credit used must equal the balance carried forward. For example, 100 + 50 + 20 − 30 =
        /// 140, so a carried-forward value of 140 passes and 139 throws.
        /// </summary>
        private void ValidaTotalSaldoTransportar()
        {
            if (SaldoCreditoFiscalPeriodoAnterior + TotalCreditoApropriadoMes + TotalCreditoRecebidoTransferencia - TotalCreditoUtilizadoPeriodo - SaldoCreditoFiscalTransportar != 0)
            {
                throw new Exception($"O Saldo Credito Fiscal a Transportar deve ser a soma dos demais campos menos o campo Total de créditos utilizados no período");
            }
        }

        /// <summary>
        /// Compares the header's used total with the sum of the children's TotalCreditoUtilizado.
        /// </summary>
        private void ValidaTotalListaRegistro1210()
        {
            // A zero or negative used total skips the check, even if children carry amounts.
            if (TotalCreditoUtilizadoPeriodo <= 0)
                return;
            // With a header total of 30, children of 10 and 20 pass, while 10 and 15 throw. An
            // empty list sums to 0, so any positive total with no children throws.
            if (TotalCreditoUtilizadoPeriodo != Registros1210.Sum(v => v.TotalCreditoUtilizado))
            {
                throw new Exception($"O Total de Credito Utilizado deve ser igual ao somatório dos Totais dos Registros 1210 ");
            }
        }

        /// <summary>
        /// Copies the header's Id into every child's SpedFiscal1200Id before SaveLines, so the
        /// children are stored under this header. It runs after both add and update.
        /// </summary>
        void SpedFiscal1200_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            Registros1210.ForEach(c => c.SpedFiscal1200Id = this.Id);
            SaveLines(Registros1210);
        }

        /// <summary>
        /// Replaces the in-memory list with the rows fetched for this Id, discarding any children
        /// that were held but not saved.
        /// </summary>
        void SpedFiscal1200_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            Registros1210 = DBTaxOne.GetAll<SpedFiscal1210>(new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(SpedFiscal1210.FieldsName.SpedFiscal1200Id, Id) });
        }

        /// <summary>
        /// Only the children currently held in Registros1210 are marked eState.Removed and handed
        /// to SaveLines. Rows never loaded into the list are not included.
        /// </summary>
        void SpedFiscal1200_OnAfterRemove(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            Registros1210.SetState(eState.Removed);
            SaveLines(Registros1210);
        }

        /// <summary>
        /// Key used by the after-save handler, the after-select query and LoadList1210 to link
        /// child rows.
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

        /// <summary>
        /// The setter keeps only the date part, so any time of day assigned here is discarded.
        /// </summary>
        public DateTime DataLancamento
        {
            get { return m_DataLancamento.GetDateTime(); }
            set { m_DataLancamento.Value = value.Date; }
        }

        public string AjusteApuracaoId
        {
            get { return m_AjusteApuracaoId.GetString(); }
            set { m_AjusteApuracaoId.Value = value; }
        }
        public string AjusteApuracaoDescricao
        {
            get { return m_AjusteApuracaoDescricao.GetString(); }
            set { m_AjusteApuracaoDescricao.Value = value; }
        }

        /// <summary>
        /// The five decimal properties below are the terms of the equation checked in
        /// ValidaTotalSaldoTransportar.
        /// </summary>
        public decimal SaldoCreditoFiscalPeriodoAnterior
        {
            get { return m_SaldoCreditoFiscalPeriodoAnterior.GetDecimal(); }
            set { m_SaldoCreditoFiscalPeriodoAnterior.Value = value; }
        }

        public decimal TotalCreditoApropriadoMes
        {
            get { return m_TotalCreditoApropriadoMes.GetDecimal(); }
            set { m_TotalCreditoApropriadoMes.Value = value; }
        }
        public decimal TotalCreditoRecebidoTransferencia
        {
            get { return m_TotalCreditoRecebidoTransferencia.GetDecimal(); }
            set { m_TotalCreditoRecebidoTransferencia.Value = value; }
        }

        /// <summary>
        /// Also compared against the children's sum in ValidaTotalListaRegistro1210 whenever it is
        /// above zero.
        /// </summary>
        public decimal TotalCreditoUtilizadoPeriodo
        {
            get { return m_TotalCreditoUtilizadoPeriodo.GetDecimal(); }
            set { m_TotalCreditoUtilizadoPeriodo.Value = value; }
        }
        public decimal SaldoCreditoFiscalTransportar
        {
            get { return m_SaldoCreditoFiscalTransportar.GetDecimal(); }
            set { m_SaldoCreditoFiscalTransportar.Value = value; }
        }

        /// <summary>
        /// Child rows belonging to this header. The list is replaced wholesale by the after-select
        /// handler and LoadList1210, and it is read by the before-save validation and the
        /// after-save handler.
        /// </summary>
        public List<SpedFiscal1210> Registros1210 { get; set; }

        /// <summary>
        /// Runs the same query as the after-select handler, but on demand; Id must already hold the
        /// header's key, or the filter matches rows for whatever value it holds.
        /// </summary>
        public void LoadList1210()
        {
            Registros1210 = DBTaxOne.GetAll<SpedFiscal1210>(new KeyValuePair<string, object>[]{
                new KeyValuePair<string, object>(SpedFiscal1210.FieldsName.SpedFiscal1200Id, Id) });
        }
    }

    /// <summary>
    /// Child row with no event handlers of its own; it is validated, linked and saved through the
    /// header's handlers.
    /// </summary>
    public class SpedFiscal1210 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscal1210";
        }

        /// <summary>
        /// Column names; SpedFiscal1200Id is the column the header filters on when loading its
        /// children.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string SpedFiscal1200Id = "SpedFiscal1200Id";
            public static readonly string TipoUtilizacaoId = "TipoUtilizacaoId";
            public static readonly string TipoUtilizacaoDescricao = "TipoUtilizacaoDescricao";
            public static readonly string NumeroDocumentoBaixa = "NumeroDocumentoBaixa";
            public static readonly string TotalCreditoUtilizado = "TotalCreditoUtilizado";
            public static readonly string ChaveDoDocumentoEletronico = "ChaveDoDocumentoEletronico";
        }


        /// <summary>
        /// TipoUtilizacao here corresponds to the TipoUtilizacaoId column; m_TipoUtilizacaoId
        /// refers to it by this shorter name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string SpedFiscal1200Id = "SpedFiscal1200Id";
            public static readonly string TipoUtilizacao = "Tipo de utilização do crédito";
            public static readonly string TipoUtilizacaoDescricao = "Tipo Utilizacao Descrição";
            public static readonly string NumeroDocumentoBaixa = "Número do documento utilizado na baixa de créditos";
            public static readonly string TotalCreditoUtilizado = "Total de crédito utilizado";
            public static readonly string ChaveDoDocumentoEletronico = "Chave Do Documento Eletrônico";
        }

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Filled in by the header's after-save handler with the header's Id.
        /// </summary>
        private TableAdapterField m_SpedFiscal1200Id = new TableAdapterField(FieldsName.SpedFiscal1200Id, FieldsDescription.SpedFiscal1200Id, DbType.Int32);
        private TableAdapterField m_TipoUtilizacaoId = new TableAdapterField(FieldsName.TipoUtilizacaoId, FieldsDescription.TipoUtilizacao, DbType.Int32);
        /// <summary>
        /// The string fields pass integers (400, 10, 500) through the same overload the header uses
        /// for its string columns.
        /// </summary>
        private TableAdapterField m_TipoUtilizacaoDescricao = new TableAdapterField(FieldsName.TipoUtilizacaoDescricao, FieldsDescription.TipoUtilizacaoDescricao, 400);
        private TableAdapterField m_NumeroDocumentoBaixa = new TableAdapterField(FieldsName.NumeroDocumentoBaixa, FieldsDescription.NumeroDocumentoBaixa, 10);
        private TableAdapterField m_TotalCreditoUtilizado = new TableAdapterField(FieldsName.TotalCreditoUtilizado, FieldsDescription.TotalCreditoUtilizado, DbType.Decimal);
        private TableAdapterField m_ChaveDoDocumentoEletronico = new TableAdapterField(FieldsName.ChaveDoDocumentoEletronico, FieldsDescription.ChaveDoDocumentoEletronico, 500);

        public SpedFiscal1210() : base(Definition.TableName, false)
        {

        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Link to the parent header, overwritten on every save of that header.
        /// </summary>
        public int SpedFiscal1200Id
        {
            get { return m_SpedFiscal1200Id.GetInt32(); }
            set { m_SpedFiscal1200Id.Value = value; }
        }

        public int TipoUtilizacaoId
        {
            get { return m_TipoUtilizacaoId.GetInt32(); }
            set { m_TipoUtilizacaoId.Value = value; }
        }

        public string NumeroDocumentoBaixa
        {
            get { return m_NumeroDocumentoBaixa.GetString(); }
            set { m_NumeroDocumentoBaixa.Value = value; }
        }

        public string TipoUtilizacaoDescricao
        {
            get { return m_TipoUtilizacaoDescricao.GetString(); }
            set { m_TipoUtilizacaoDescricao.Value = value; }
        }

        /// <summary>
        /// Summed across all children and compared with the header's TotalCreditoUtilizadoPeriodo
        /// before the header is added or updated.
        /// </summary>
        public decimal TotalCreditoUtilizado
        {
            get { return m_TotalCreditoUtilizado.GetDecimal(); }
            set { m_TotalCreditoUtilizado.Value = value; }
        }
        public string ChaveDoDocumentoEletronico
        {
            get { return m_ChaveDoDocumentoEletronico.GetString(); }
            set { m_ChaveDoDocumentoEletronico.Value = value; }
        }
    }
}
