/*
 * Maps one row of the ConglomeradoEconomicoSaldoContaK300 table: each public property reads or
 * writes a private TableAdapterField through typed getters. The constructor hooks the adapter's
 * events so that every add or update first runs validation and throws if it finds errors. Every
 * removal first deletes the K310 rows that point to this balance through SaldoContaConsolidadaId.
 * Helper members build a query for analytic K200 accounts, load the owning K030 period, and supply
 * the column-to-label map used for display and import.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoSaldoContaK300 : TableAdapter
    {
        public ConglomeradoEconomicoSaldoContaK300()
          : base(Definition.TableName, false)
        {
            // The removal handler runs before the row itself is removed, so dependent K310 rows go
            // first.
            OnBeforeRemove += ConglomeradoEconomicoSaldoContaK300_OnBeforeRemove;
            // Add and update share one handler, so the same validation guards both inserts and
            // edits.
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
        }

        /// <summary>
        /// Deletes each K310 row returned by ObterEmpresasDetentoras, which looks them up by this
        /// instance's Id at the moment of removal.
        /// </summary>
        private void ConglomeradoEconomicoSaldoContaK300_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ObterEmpresasDetentoras.ForEach(c => c.Remove());
        }

        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor as the table this adapter reads and writes.
            /// </summary>
            public static readonly string TableName = "ConglomeradoEconomicoSaldoContaK300";
        }
        /// <summary>
        /// Database column names; they also key the validation error dictionary and ObterColunas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string CodigoPlanoDeConta = "CodigoPlanoDeConta";
            public static readonly string DescPlanoDeConta = "DescPlanoDeConta";
            public static readonly string ValorAglutinado = "ValorAglutinado";
            public static readonly string SituacaoAglutinado = "SituacaoAglutinado";
            public static readonly string ValorEliminado = "ValorEliminado";
            public static readonly string SituacaoEliminado = "SituacaoEliminado";
            public static readonly string ValorConsolidado = "ValorConsolidado";
            public static readonly string SituacaoConsolidado = "SituacaoConsolidado";
        }

        /// <summary>
        /// Human-readable labels. The Excel import reads cells by these exact strings as column
        /// headers, so editing a label changes which sheet column is read.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "Parametro Ecd Id";
            public static readonly string CodigoPlanoDeConta = "Cód. Plano de Conta";
            public static readonly string DescPlanoDeConta = "Desc. Plano de Conta";
            public static readonly string ValorAglutinado = "Valor Aglutinado";
            public static readonly string SituacaoAglutinado = "Situação Aglutinado";
            public static readonly string ValorEliminado = "Valor Eliminado";
            public static readonly string SituacaoEliminado = "Situação Eliminado";
            public static readonly string ValorConsolidado = "Valor Consolidado";
            public static readonly string SituacaoConsolidado = "Situação Consolidado";
        }

        /// <summary>
        /// The Id field is the only one built with the two trailing boolean arguments.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_CodigoPlanoDeConta = new TableAdapterField(FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta, 60);
        private readonly TableAdapterField m_DescPlanoDeConta = new TableAdapterField(FieldsName.DescPlanoDeConta, FieldsDescription.DescPlanoDeConta, 500);
        private readonly TableAdapterField m_ValorAglutinado = new TableAdapterField(FieldsName.ValorAglutinado, FieldsDescription.ValorAglutinado, DbType.Decimal);
        /// <summary>
        /// The import fills the three Situacao fields with the one-letter C or D codes when the
        /// sheet text matches Credor or Devedor, and otherwise with the raw text.
        /// </summary>
        private readonly TableAdapterField m_SituacaoAglutinado = new TableAdapterField(FieldsName.SituacaoAglutinado, FieldsDescription.SituacaoAglutinado, 1);
        private readonly TableAdapterField m_ValorEliminado = new TableAdapterField(FieldsName.ValorEliminado, FieldsDescription.ValorEliminado, DbType.Decimal);
        private readonly TableAdapterField m_SituacaoEliminado = new TableAdapterField(FieldsName.SituacaoEliminado, FieldsDescription.SituacaoEliminado, 1);
        /// <summary>
        /// ValorConsolidado is the only decimal field given the extra 21 and 6 arguments; the other
        /// two decimals use the shorter overload.
        /// </summary>
        private readonly TableAdapterField m_ValorConsolidado = new TableAdapterField(FieldsName.ValorConsolidado, FieldsDescription.ValorConsolidado, DbType.Decimal, 21, 6);
        private readonly TableAdapterField m_SituacaoConsolidado = new TableAdapterField(FieldsName.SituacaoConsolidado, FieldsDescription.SituacaoConsolidado, 1);

        /// <summary>
        /// Each property is a thin wrapper: the getter converts the stored field value with
        /// GetInt32, GetString or GetDecimal, and the setter stores the value unconverted.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        public int BlocoKPeriodoId
        {
            get => m_BlocoKPeriodoId.GetInt32();
            set => m_BlocoKPeriodoId.Value = value;
        }
        public int ParametroEcdId
        {
            get => m_ParametroEcdId.GetInt32();
            set => m_ParametroEcdId.Value = value;
        }
        public string CodigoPlanoDeConta
        {
            get => m_CodigoPlanoDeConta.GetString();
            set => m_CodigoPlanoDeConta.Value = value;
        }
        public string DescPlanoDeConta
        {
            get => m_DescPlanoDeConta.GetString();
            set => m_DescPlanoDeConta.Value = value;
        }
        public decimal ValorAglutinado
        {
            get => m_ValorAglutinado.GetDecimal();
            set => m_ValorAglutinado.Value = value;
        }
        public string SituacaoAglutinado
        {
            get => m_SituacaoAglutinado.GetString();
            set => m_SituacaoAglutinado.Value = value;
        }
        public decimal ValorEliminado
        {
            get => m_ValorEliminado.GetDecimal();
            set => m_ValorEliminado.Value = value;
        }
        public string SituacaoEliminado
        {
            get => m_SituacaoEliminado.GetString();
            set => m_SituacaoEliminado.Value = value;
        }
        public decimal ValorConsolidado
        {
            get => m_ValorConsolidado.GetDecimal();
            set => m_ValorConsolidado.Value = value;
        }
        public string SituacaoConsolidado
        {
            get => m_SituacaoConsolidado.GetString();
            set => m_SituacaoConsolidado.Value = value;
        }

        /// <summary>
        /// Event handler for both add and update. Throwing here aborts the operation, with all
        /// collected messages joined by SpedContabilHelpers.FormatarMensagensDeErros.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            var erros = ValidarSaldoDeContas();
            if(erros.Any())
                throw new Exception(SpedContabilHelpers.SpedContabilHelpers.FormatarMensagensDeErros(erros));
        }

        /// <summary>
        /// Returns field name to message. The only rule is a non-empty CodigoPlanoDeConta, so the
        /// dictionary holds at most one entry, and an empty dictionary means the row may be saved.
        /// </summary>
        private Dictionary<string, string> ValidarSaldoDeContas()
        {           
            var erros = new Dictionary<string, string>();            
            if(string.IsNullOrEmpty(CodigoPlanoDeConta))
                erros.Add(FieldsName.CodigoPlanoDeConta, "Plano de contas deve ser informado!");
            return erros;
        }

        /// <summary>
        /// Builds a TableQuery on the K200 plan-of-accounts table, keeping rows whose TipoDaConta
        /// equals "A", the ANALITICA code. It does not read any field of this instance; the fresh
        /// K200 object only supplies table and column metadata.
        /// </summary>
        public TableQuery ObterQueryContasAnaliticas()
        {
            var plano = DBGaldeZa.CreateObject<ConglomeradoEconomicoPlanoDeContaK200>();
            var query = new TableQuery(plano, false);
            query.Where.Add(new QueryParam(plano.Collumns[ConglomeradoEconomicoPlanoDeContaK200.FieldsName.TipoDaConta], eCondition.Equals, "A"));
            return query;
        }

        public ConglomeradoEconomicoPeriodoK030 ObterPeriodo()
        {
            // Loads the K030 period whose key equals BlocoKPeriodoId; the result depends on that
            // field having been set.
            return DBGaldeZa.GetByKey<ConglomeradoEconomicoPeriodoK030>(BlocoKPeriodoId);
        }

        /// <summary>
        /// Runs a new GetAll query on every access, so callers that use it twice hit the database
        /// twice and may see different lists.
        /// </summary>
        public List<ConglomeradoEconomicoEmpresaDetentoraK310> ObterEmpresasDetentoras =>
            DBGaldeZa.GetAll<ConglomeradoEconomicoEmpresaDetentoraK310>(new KeyValuePair<string, object>(
                ConglomeradoEconomicoEmpresaDetentoraK310.FieldsName.SaldoContaConsolidadaId, Id));

        /// <summary>
        /// Builds a new dictionary on each call with the eight data columns, leaving out Id,
        /// BlocoKPeriodoId and ParametroEcdId. Keys are column names and values are display labels.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            var fieldsDictionary = new Dictionary<string, string>
            {
                {FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta },
                {FieldsName.DescPlanoDeConta, FieldsDescription.DescPlanoDeConta },
                {FieldsName.ValorAglutinado, FieldsDescription.ValorAglutinado },
                {FieldsName.SituacaoAglutinado, FieldsDescription.SituacaoAglutinado },
                {FieldsName.ValorEliminado, FieldsDescription.ValorEliminado },
                {FieldsName.SituacaoEliminado, FieldsDescription.SituacaoEliminado },
                {FieldsName.ValorConsolidado, FieldsDescription.ValorConsolidado },
                {FieldsName.SituacaoConsolidado, FieldsDescription.SituacaoConsolidado },
            };
            return fieldsDictionary;
        }
    }
}
