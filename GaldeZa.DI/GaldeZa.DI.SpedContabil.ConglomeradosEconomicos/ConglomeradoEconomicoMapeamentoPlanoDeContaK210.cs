/*
 * Maps one row of the ConglomeradoEconomicoMapeamentoPlanoDeContaK210 table onto typed properties,
 * each reading and writing its own TableAdapterField. Unlike the K110 adapter, it attaches no
 * event handlers. A row holds a company code and name and an account code and description. It also
 * holds integer keys to a plan-of-accounts record, a period and a parameter record. ObterColunas
 * gives a column-to-caption map for six of these columns, and the two lookup methods follow
 * PlanoDeContaId and PeriodoId to related records through DBTaxOne.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoMapeamentoPlanoDeContaK210 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoMapeamentoPlanoDeContaK210";
        }

        #region Fields Name
        /// <summary>
        /// The string values are the column names the fields bind to. Changing a value changes
        /// which column is read and written, while the captions stay separate in FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PlanoDeContaId = "PlanoDeContaId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string CodigoDaEmpresa = "CodigoDaEmpresa";
            public static readonly string NomeDaEmpresa = "NomeDaEmpresa";
            public static readonly string CondigoDaConta = "CondigoDaConta";
            public static readonly string DescricaoDaConta = "DescricaoDaConta";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CodigoPlanoDeConta = "CodigoPlanoDeConta";
        }
        #endregion

        #region Fields Description
        /// <summary>
        /// Captions keyed by the same identifiers as FieldsName. ObterColunas pairs the two.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PlanoDeContaId = "Plano De Conta";
            public static readonly string ParametroEcdId = "Parametro Ecd";
            public static readonly string CodigoDaEmpresa = "Código Da Empresa";
            public static readonly string NomeDaEmpresa = "Nome Da Empresa";
            public static readonly string CondigoDaConta = "Código Da Conta";
            public static readonly string DescricaoDaConta = "Descrição Da Conta";
            public static readonly string PeriodoId = "Periodo";
            public static readonly string CodigoPlanoDeConta = "Código Plano De Conta";
        }
        #endregion

        #region Fields
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_PlanoDeContaId = new TableAdapterField(FieldsName.PlanoDeContaId, FieldsDescription.PlanoDeContaId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_CodigoDaEmpresa = new TableAdapterField(FieldsName.CodigoDaEmpresa, FieldsDescription.CodigoDaEmpresa, DbType.Int32);
        /// <summary>
        /// This field, m_CondigoDaConta, m_DescricaoDaConta and m_CodigotPlanoDeConta use the
        /// constructor that takes a number in place of a DbType, and their properties read them
        /// through GetString.
        /// </summary>
        private readonly TableAdapterField m_NomeDaEmpresa = new TableAdapterField(FieldsName.NomeDaEmpresa, FieldsDescription.NomeDaEmpresa, 200);
        private readonly TableAdapterField m_CondigoDaConta = new TableAdapterField(FieldsName.CondigoDaConta, FieldsDescription.CondigoDaConta, 60);
        private readonly TableAdapterField m_DescricaoDaConta = new TableAdapterField(FieldsName.DescricaoDaConta, FieldsDescription.DescricaoDaConta, 500);
        private readonly TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        /// <summary>
        /// Bound to the CodigoPlanoDeConta column through FieldsName, so the field's own identifier
        /// plays no part in storage.
        /// </summary>
        private readonly TableAdapterField m_CodigotPlanoDeConta = new TableAdapterField(FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta, 200);
        #endregion

        #region Constructor
        /// <summary>
        /// Only passes the table name on to the base adapter. No add, update or remove rules run
        /// for this table.
        /// </summary>
        public ConglomeradoEconomicoMapeamentoPlanoDeContaK210() : base(Definition.TableName, false)
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Each getter converts through the field's typed reader (GetInt32 or GetString), and each
        /// setter stores the value on the field as given.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int PlanoDeContaId
        {
            get { return m_PlanoDeContaId.GetInt32(); }
            set { m_PlanoDeContaId.Value = value; }
        }
        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }
        public string NomeDaEmpresa
        {
            get { return m_NomeDaEmpresa.GetString(); }
            set { m_NomeDaEmpresa.Value = value; }
        }
        public int CodigoDaEmpresa
        {
            get { return m_CodigoDaEmpresa.GetInt32(); }
            set { m_CodigoDaEmpresa.Value = value; }
        }
        public string CondigoDaConta
        {
            get { return m_CondigoDaConta.GetString(); }
            set { m_CondigoDaConta.Value = value; }
        }
        public string DescricaoDaConta
        {
            get { return m_DescricaoDaConta.GetString(); }
            set { m_DescricaoDaConta.Value = value; }
        }
        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }
        public string CodigoPlanoDeConta
        {
            get { return m_CodigotPlanoDeConta.GetString(); }
            set { m_CodigotPlanoDeConta.Value = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a new dictionary on each call, mapping column name to caption for six columns and
        /// leaving out Id, ParametroEcdId and PeriodoId. Because the instance is fresh, a caller
        /// can change it without affecting later calls.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string>
            {
                [FieldsName.CodigoDaEmpresa] = FieldsDescription.CodigoDaEmpresa,
                [FieldsName.NomeDaEmpresa] = FieldsDescription.NomeDaEmpresa,
                [FieldsName.CondigoDaConta] = FieldsDescription.CondigoDaConta,
                [FieldsName.DescricaoDaConta] = FieldsDescription.DescricaoDaConta,
                [FieldsName.PlanoDeContaId] = FieldsDescription.PlanoDeContaId,
                [FieldsName.CodigoPlanoDeConta] = FieldsDescription.CodigoPlanoDeConta
            };
        }

        /// <summary>
        /// A single lookup by key with the current PlanoDeContaId. Nothing is cached, so changing
        /// that property changes what the next call returns.
        /// </summary>
        public ConglomeradoEconomicoPlanoDeContaK200 ObterPlanoDeContas()
        {
            return DBTaxOne.GetByKey<ConglomeradoEconomicoPlanoDeContaK200>(PlanoDeContaId);
        }

        /// <summary>
        /// Works in two steps: it fetches the K030 period row by PeriodoId, then that row's
        /// ObterEntidade supplies the result. The entity therefore comes from the period, not from
        /// ParametroEcdId.
        /// </summary>
        public Entidade ObterEntidadeDoParametro()
        {
            return DBTaxOne.GetByKey<ConglomeradoEconomicoPeriodoK030>(PeriodoId).ObterEntidade();
        }

        #endregion
    }
}
