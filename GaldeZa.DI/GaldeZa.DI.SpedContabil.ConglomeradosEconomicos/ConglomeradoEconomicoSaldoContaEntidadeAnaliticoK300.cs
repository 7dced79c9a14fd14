/*
 * Maps one analytic account-balance row per entity of the conglomerate tables onto a TableAdapter.
 * Each row pairs a plan-of-account code and description with an entity id, an entity name and the
 * company's balance. Adds and updates both run Salvar, which throws one formatted exception when
 * ValidarSaldoDeContas reports any problem, and that check requires only the account code. No
 * remove handler is attached, so deleting a row cascades to nothing. BlocoKPeriodoId and
 * ParametroEcdId are stored but not used by any logic in this class.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;
using GaldeZa.Comum;
using GaldeZa.DI.SpedContabil;
using System.Xml.Serialization;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300 : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);

        private readonly TableAdapterField m_CodigoPlanoDeConta = new TableAdapterField(FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta, 60);
        private readonly TableAdapterField m_DescPlanoDeConta = new TableAdapterField(FieldsName.DescPlanoDeConta, FieldsDescription.DescPlanoDeConta, 500);

        private readonly TableAdapterField m_IdEntidade = new TableAdapterField(FieldsName.IdEntidade, FieldsDescription.IdEntidade, DbType.Int32);
        private readonly TableAdapterField m_NomeEntidade = new TableAdapterField(FieldsName.NomeEntidade, FieldsDescription.NomeEntidade, 200);

        /// <summary>
        /// SaldoEmpresa is the only field here given the extra numeric arguments 21 and 6, unlike
        /// the plain decimal fields in the other conglomerate adapters.
        /// </summary>
        private readonly TableAdapterField m_SaldoEmpresa = new TableAdapterField(FieldsName.SaldoEmpresa, FieldsDescription.SaldoEmpresa, DbType.Decimal, 21, 6);
        
        /// <summary>
        /// Before-add and before-update both go through the same Salvar handler, so a new row and
        /// an edited row face identical checks.
        /// </summary>
        public ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300() : base(Definition.TableName, false)
        {
            OnBeforeAdd += new TableAdapterEventHandler(Salvar);
            OnBeforeUpdate += new TableAdapterEventHandler(Salvar);
        }

        /// <summary>
        /// Any entry returned by ValidarSaldoDeContas becomes one exception whose text comes from
        /// FormatarMensagensDeErros, raised inside the before-event.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            Dictionary<string, string> mensagensDeErro = ValidarSaldoDeContas();
            if (mensagensDeErro.Any())
                throw new Exception(SpedContabilHelpers.SpedContabilHelpers.FormatarMensagensDeErros(mensagensDeErro));
        }

        /// <summary>
        /// Only CodigoPlanoDeConta is checked: a null or empty code adds one message keyed by its
        /// column name, so the dictionary holds at most one entry. The description, entity and
        /// balance may be empty or zero and still pass.
        /// </summary>
        private Dictionary<string, string> ValidarSaldoDeContas()
        {
            Dictionary<string, string> mensagensDeErro = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(CodigoPlanoDeConta))
            {
                mensagensDeErro.Add(FieldsName.CodigoPlanoDeConta, "Plano de contas deve ser informado!");
            }

            return mensagensDeErro;
        }

        /// <summary>
        /// TableName feeds the base constructor, binding this adapter to that table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoSaldoContaEntidadeAnaliticoK300";
        }

        /// <summary>
        /// Column names used to build each TableAdapterField and as keys in the validation
        /// messages.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "ParametroEcdId";

            public static readonly string CodigoPlanoDeConta = "CodigoPlanoDeConta";
            public static readonly string DescPlanoDeConta = "DescPlanoDeConta";

            public static readonly string IdEntidade = "IdEntidade";
            public static readonly string NomeEntidade = "NomeEntidade";

            public static readonly string SaldoEmpresa = "SaldoEmpresa";
        }

        /// <summary>
        /// Human-readable labels, with abbreviated forms for the plan-of-account code and
        /// description.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "Parametro Ecd Id";

            public static readonly string CodigoPlanoDeConta = "Cód. Plano de Conta";
            public static readonly string DescPlanoDeConta = "Desc. Plano de Conta";

            public static readonly string IdEntidade = "Id da Entidade";
            public static readonly string NomeEntidade = "Nome da Entidade";

            public static readonly string SaldoEmpresa = "Saldo da Empresa";
        }

        /// <summary>
        /// Each property reads through the typed getter of its TableAdapterField and writes that
        /// field's Value.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }

        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }

        public string CodigoPlanoDeConta
        {
            get { return m_CodigoPlanoDeConta.GetString(); }
            set { m_CodigoPlanoDeConta.Value = value; }
        }

        public string DescPlanoDeConta
        {
            get { return m_DescPlanoDeConta.GetString(); }
            set { m_DescPlanoDeConta.Value = value; }
        }

        public string IdEntidade
        {
            get { return m_IdEntidade.GetString(); }
            set { m_IdEntidade.Value = value; }
        }

        public string NomeEntidade
        {
            get { return m_NomeEntidade.GetString(); }
            set { m_NomeEntidade.Value = value; }
        }

        /// <summary>
        /// The balance is read back as a decimal through GetDecimal, and the raw value is stored on
        /// set.
        /// </summary>
        public decimal SaldoEmpresa
        {
            get { return m_SaldoEmpresa.GetDecimal(); }
            set { m_SaldoEmpresa.Value = value; }
        }
    }
}
