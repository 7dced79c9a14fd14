/*
 * Maps one counterpart-company row of the conglomerate tables onto a TableAdapter, holding the
 * company, the account, and the eliminated value with its situation flag, each as a typed property
 * over a TableAdapterField. Unlike the consolidated-company and account-balance adapters, its
 * constructor wires no add, update or remove handlers, so nothing in this class validates a row
 * before it is stored. EmpresaDetentoraId links the row to its K310 holding company, which
 * ObterEmpresaDetentora loads on demand.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoEmpresaContraparteK315 : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Key of the K310 holding company this counterpart belongs to; ObterEmpresaDetentora looks
        /// the parent up by it.
        /// </summary>
        private readonly TableAdapterField m_EmpresaDetentoraId = new TableAdapterField(FieldsName.EmpresaDetentoraId, FieldsDescription.EmpresaDetentoraId, DbType.Int32);
        /// <summary>
        /// ParametroEcdId is stored like in the other conglomerate tables, but nothing in this
        /// class checks that it is non-zero.
        /// </summary>
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);

        private readonly TableAdapterField m_CodigoDaEmpresa = new TableAdapterField(FieldsName.CodigoDaEmpresa, FieldsDescription.CodigoDaEmpresa, DbType.Int32);
        private readonly TableAdapterField m_NomeDaEmpresa = new TableAdapterField(FieldsName.NomeDaEmpresa, FieldsDescription.NomeDaEmpresa, 200);

        /// <summary>
        /// Account code and description are text fields declared with sizes 60 and 500, the same
        /// sizes the K300 balance adapter gives its plan-of-account code and description.
        /// </summary>
        private readonly TableAdapterField m_CodigoDaConta = new TableAdapterField(FieldsName.CodigoDaConta, FieldsDescription.CodigoDaConta, 60);
        private readonly TableAdapterField m_DescricaoDaConta = new TableAdapterField(FieldsName.DescricaoDaConta, FieldsDescription.DescricaoDaConta, 500);
        /// <summary>
        /// ValorEliminado is declared with DbType.Decimal only, while SituacaoEliminado is a
        /// one-character text field; no rule here ties the two together.
        /// </summary>
        private readonly TableAdapterField m_ValorEliminado = new TableAdapterField(FieldsName.ValorEliminado, FieldsDescription.ValorEliminado, DbType.Decimal);
        private readonly TableAdapterField m_SituacaoEliminado = new TableAdapterField(FieldsName.SituacaoEliminado, FieldsDescription.SituacaoEliminado, 1);

        /// <summary>
        /// No event handlers are attached, so adds, updates and removals go straight to the base
        /// TableAdapter without checks or cascades.
        /// </summary>
        public ConglomeradoEconomicoEmpresaContraparteK315() : base(Definition.TableName, false) { }

        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoEmpresaContraparteK315";
        }

        /// <summary>
        /// Column names given to each TableAdapterField; FieldsDescription below holds the matching
        /// display labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaDetentoraId = "EmpresaDetentoraId";
            public static readonly string ParametroEcdId = "ParametroEcdId";

            public static readonly string CodigoDaEmpresa = "CodigoDaEmpresa";
            public static readonly string NomeDaEmpresa = "NomeDaEmpresa";

            public static readonly string CodigoDaConta = "CodigoDaConta";
            public static readonly string DescricaoDaConta = "DescricaoDaConta";
            public static readonly string ValorEliminado = "ValorEliminado";
            public static readonly string SituacaoEliminado = "SituacaoEliminado";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaDetentoraId = "Empresa Detentora";
            public static readonly string ParametroEcdId = "Parametro Ecd";

            public static readonly string CodigoDaEmpresa = "Código Da Empresa";
            public static readonly string NomeDaEmpresa = "Nome Da Empresa";

            public static readonly string CodigoDaConta = "Código Da Conta";
            public static readonly string DescricaoDaConta = "Descrição Da Conta";
            public static readonly string ValorEliminado = "Valor Eliminado";
            public static readonly string SituacaoEliminado = "Situação Eliminado";
        }

        /// <summary>
        /// Properties read through the field's typed getter and store the raw value on set. Their
        /// order differs from the field declarations, but each one maps to its own field.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EmpresaDetentoraId
        {
            get { return m_EmpresaDetentoraId.GetInt32(); }
            set { m_EmpresaDetentoraId.Value = value; }
        }

        public string NomeDaEmpresa
        {
            get { return m_NomeDaEmpresa.GetString(); }
            set { m_NomeDaEmpresa.Value = value; }
        }

        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }

        public int CodigoDaEmpresa
        {
            get { return m_CodigoDaEmpresa.GetInt32(); }
            set { m_CodigoDaEmpresa.Value = value; }
        }

        public string CodigoDaConta
        {
            get { return m_CodigoDaConta.GetString(); }
            set { m_CodigoDaConta.Value = value; }
        }

        public string DescricaoDaConta
        {
            get { return m_DescricaoDaConta.GetString(); }
            set { m_DescricaoDaConta.Value = value; }
        }

        public decimal ValorEliminado
        {
            get { return m_ValorEliminado.GetDecimal(); }
            set { m_ValorEliminado.Value = value; }
        }

        public string SituacaoEliminado
        {
            get { return m_SituacaoEliminado.GetString(); }
            set { m_SituacaoEliminado.Value = value; }
        }

        /// <summary>
        /// Loads the K310 holding company by EmpresaDetentoraId with a new lookup on each call; the
        /// result is not cached in this instance.
        /// </summary>
        public ConglomeradoEconomicoEmpresaDetentoraK310 ObterEmpresaDetentora()
        {
            return DBTaxOne.GetByKey<ConglomeradoEconomicoEmpresaDetentoraK310>(EmpresaDetentoraId);
        }
    }
}
