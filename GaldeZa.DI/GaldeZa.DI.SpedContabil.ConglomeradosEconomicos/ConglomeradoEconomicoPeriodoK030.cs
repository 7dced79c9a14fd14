/*
 * Stores one consolidation period row through the TableAdapter base and hooks validation, child
 * saving and cascading removal onto its lifecycle events. Before an add or update, Salvar runs
 * ValidarPeriodo, which gathers messages keyed by field name and throws one combined exception if
 * any exist. After an add or update, SalvarFilhos copies this row's Id into BlocoKPeriodoId on
 * each loaded child list and saves them. Before removal, the children are looked up by that same
 * BlocoKPeriodoId and removed. The date limits come from the year stored on the linked
 * ParametroSpedContabil.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;
using Obberel.DI;
using Obberel.Framework;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoPeriodoK030 : TableAdapter
    {
        /// <summary>
        /// Id is the value SalvarFilhos copies into the children and the value every Obter* child
        /// query filters on.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_Ano = new TableAdapterField(FieldsName.Ano, FieldsDescription.Ano, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoPeriodoK030";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Ano = "Ano";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";

        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string ParametroEcdId = "Parametro Ecd Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Ano = "Ano";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        /// <summary>
        /// Add and Update share the same handlers, so validation and child saving run on both
        /// paths; only the duplicate-period check tells the two apart, through StateRecord.
        /// </summary>
        public ConglomeradoEconomicoPeriodoK030() : base(Definition.TableName, false)
        {
            OnBeforeRemove += Remover;
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
            OnAfterAdd += SalvarFilhos;
            OnAfterUpdate += SalvarFilhos;
        }
        /// <summary>
        /// Children are removed in a fixed order: companies, then account plans, then balances.
        /// Each plan has PreencherLinhas called on it before any plan is removed.
        /// </summary>
        private void Remover(object sender, TableAdapterEventArgs e)
        {
            ObterEmpresasConsolidadas().ForEach(c => c.Remove());

            var planoDeContaConsolidado = ObterPlanosDeContasConsolidados();
            planoDeContaConsolidado.ForEach(c => c.PreencherLinhas());
            planoDeContaConsolidado.ForEach(c => c.Remove());

            ObterSaldosContasConsolidadas().ForEach(c => c.Remove());
        }

        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            // Every collected error goes into a single exception message, so the caller sees all
            // problems at once instead of only the first.
            var erros = ValidarPeriodo();
            if (erros.Any())
                throw new Exception(SpedContabilHelpers.SpedContabilHelpers.FormatarMensagensDeErros(erros));
        }

        /// <summary>
        /// Each check adds under a different field key because Dictionary.Add throws on a duplicate
        /// key. ValidarIntervaloEntreDatas guards its DataFinal entry with ContainsKey for that
        /// reason.
        /// </summary>
        private Dictionary<string, string> ValidarPeriodo()
        {
            // The lookup runs even when ParametroEcdId is zero or negative, so it queries with
            // that value.
            var existePeriodo = ObterPeriodoSelecionado().Any();
            var errors = new Dictionary<string, string>();

            if (ParametroEcdId <= 0)
                errors.Add(FieldsName.ParametroEcdId, "Deve ser informado um periodo!");

            // An existing record being updated would find itself in this lookup, so the duplicate
            // check applies only to new records.
            if (existePeriodo && StateRecord == eState.New)
                errors.Add(FieldsName.Id, "Já existe um perido para o parâmetro selecionado!");

            if (DataFinal < DataInicial)
                errors.Add(FieldsName.DataInicial, "Data final nao pode ser menor que data inicial!");

            // The end date may fall exactly one year after the start but not later. For a start on
            // 1 March, an end on 1 March of the next year passes, and 2 March adds an error.
            if (DataInicial.AddYears(1) < DataFinal)
                errors.Add(FieldsName.DataFinal, $"A data final [{DataFinal}], não pode ter diferença superior a 1(um) ano da data inicial [{DataInicial}]");

            // Runs last so it can see whether the one-year check already added a DataFinal entry.
            ValidarIntervaloEntreDatas(errors);

            return errors;
        }

        /// <summary>
        /// Id must already be assigned when the after-events fire, because every child receives it
        /// as its link.
        /// </summary>
        private void SalvarFilhos(object sender, TableAdapterEventArgs e)
        {
            // A null list means it was never set, so nothing is saved for it. An empty list still
            // goes to SaveLines.
            if (EmpresasConsolidadas != null)
            {
                EmpresasConsolidadas.ForEach(c => c.BlocoKPeriodoId = Id);
                DBGaldeZa.SaveLines(EmpresasConsolidadas);
            }
            if (PlanosDeContas != null)
            {
                PlanosDeContas.ForEach(c => c.BlocoKPeriodoId = Id);
                DBGaldeZa.SaveLines(PlanosDeContas);
            }
            if (SaldoContasConsolidadas != null)
            {
                SaldoContasConsolidadas.ForEach(c => c.BlocoKPeriodoId = Id);
                DBGaldeZa.SaveLines(SaldoContasConsolidadas);
            }
        }

        private List<ConglomeradoEconomicoPeriodoK030> ObterPeriodoSelecionado() =>
            DBGaldeZa.GetAll<ConglomeradoEconomicoPeriodoK030>(new KeyValuePair<string, object>(FieldsName.ParametroEcdId, ParametroEcdId));

        /// <summary>
        /// Adds an error only when the end date is later than the parameter year's last day. It is
        /// skipped if DataFinal already has an entry.
        /// </summary>
        private void ValidarIntervaloEntreDatas(Dictionary<string, string> erros)
        {
            DateTime dataFinalAno = ObterDataFinalDoParametro();
            if (DataFinal > dataFinalAno && !erros.ContainsKey(FieldsName.DataFinal))
                erros.Add(FieldsName.DataFinal, $"A data final [{DataFinal}], deve ser igual ao ultimo dia do ano do Parametro ECD vinculado [{dataFinalAno}]");
        }

        /// <summary>
        /// Loads the linked parameter by ParametroEcdId. It throws if that parameter's Ano is not
        /// numeric; otherwise it converts Ano to int and returns the last day of that year.
        /// </summary>
        public DateTime ObterDataFinalDoParametro()
        {
            var parametro = DBGaldeZa.GetByKey<ParametroSpedContabil>(ParametroEcdId);
            if (SpedContabilHelpers.SpedContabilHelpers.AnoNumerico(parametro.Ano) == false)
                throw new Exception($"O ano [{parametro.Ano}], informado no parametro, não é um ano válido!");
            return SpedContabilHelpers.SpedContabilHelpers.ObterUltimoDiaDoAno(parametro.Ano.To<int>());
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public int Ano
        {
            get { return m_Ano.GetInt32(); }
            set { m_Ano.Value = value; }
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

        /// <summary>
        /// These lists stay null unless a caller sets them. SalvarFilhos saves only the lists that
        /// are set, while Remover queries the database instead of reading these lists.
        /// </summary>
        public List<ConglomeradoEconomicoEmpresaConsolidadaK100> EmpresasConsolidadas { get; set; }
        public List<ConglomeradoEconomicoPlanoDeContaK200> PlanosDeContas { get; set; }
        public List<ConglomeradoEconomicoSaldoContaK300> SaldoContasConsolidadas { get; set; }

        public List<ConglomeradoEconomicoEmpresaConsolidadaK100> ObterEmpresasConsolidadas() =>
            DBGaldeZa.GetAll<ConglomeradoEconomicoEmpresaConsolidadaK100>(new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsName.BlocoKPeriodoId, Id));

        public List<ConglomeradoEconomicoPlanoDeContaK200> ObterPlanosDeContasConsolidados() =>
            DBGaldeZa.GetAll<ConglomeradoEconomicoPlanoDeContaK200>(new KeyValuePair<string, object>(ConglomeradoEconomicoPlanoDeContaK200.FieldsName.BlocoKPeriodoId, Id));

        public List<ConglomeradoEconomicoSaldoContaK300> ObterSaldosContasConsolidadas() =>
             DBGaldeZa.GetAll<ConglomeradoEconomicoSaldoContaK300>(new KeyValuePair<string, object>(ConglomeradoEconomicoSaldoContaK300.FieldsName.BlocoKPeriodoId, Id));

        /// <summary>
        /// Resolves the entity through the parameter's Entidade key, not through this record's own
        /// EntidadeId, which ObterEntidade uses.
        /// </summary>
        public Entidade ObterEntidadeDoParametro() => 
            DBGaldeZa.GetByKey<Entidade>(DBGaldeZa.GetByKey<ParametroSpedContabil>(this.ParametroEcdId).Entidade);

        /// <summary>
        /// Returns a new dictionary on each call, mapping three column names to their display
        /// descriptions; Id, ParametroEcdId and EntidadeId are left out.
        /// </summary>
        public static Dictionary<string, string> ObterColunas() =>
                new Dictionary<string, string>()
            {
                {FieldsName.Ano, FieldsDescription.Ano},
                {FieldsName.DataInicial, FieldsDescription.DataInicial },
                {FieldsName.DataFinal, FieldsDescription.DataFinal }
            };

        public Entidade ObterEntidade() => DBGaldeZa.GetByKey<Entidade>(EntidadeId);
    }
}
