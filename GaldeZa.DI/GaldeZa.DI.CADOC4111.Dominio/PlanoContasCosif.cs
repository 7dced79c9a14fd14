/*
 * Maps one account row of a COSIF chart, holding an account code, its description and the Id of
 * the PlanoContasCosifPeriodo it belongs to. It has no event handlers of its own. Both the
 * period's after-add handler and PlanoContasCosifServico set PlanoContasCosifPeriodoId and then
 * save these rows as lines.
 */
using Obberel.DI;
using System;
using System.Text;
using System.Data;

namespace GaldeZa.DI.CADOC4111.Dominio
{
    public class PlanoContasCosif : TableAdapter
    {
        #region Propriedades
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Foreign key to the owning period. Both the period and the service overwrite it with the
        /// period's Id when they save the lines, so any value set beforehand does not survive that
        /// save. Its label comes from FieldsDescription.PlanoContasCosifPeriodo, a name without the
        /// Id suffix.
        /// </summary>
        private TableAdapterField _PlanoContasCosifPeriodoId = new TableAdapterField(FieldsName.PlanoContasCosifPeriodoId, FieldsDescription.PlanoContasCosifPeriodo, DbType.Int32);

        /// <summary>
        /// The 20-character code and the 100-character description match the account code and
        /// description lengths in SaldoContabilDiario.
        /// </summary>
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);

        private TableAdapterField _DescricaoContaContabil = new TableAdapterField(FieldsName.DescricaoContaContabil, FieldsDescription.DescricaoContaContabil, 100);

        #endregion

        public PlanoContasCosif() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to this() so the table name reaches the base before CopyBy copies the other row's
        /// values.
        /// </summary>
        public PlanoContasCosif(PlanoContasCosif planoConstasCosif) : this()
        {
            CopyBy(planoConstasCosif);
        }

        #region Property
        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int PlanoContasCosifPeriodoId
        {
            get => _PlanoContasCosifPeriodoId.GetInt32();
            set => _PlanoContasCosifPeriodoId.Value = value;
        }

        public string ContaContabil
        {
            get => _ContaContabil.GetString();
            set => _ContaContabil.Value = value;
        }

        public string DescricaoContaContabil
        {
            get => _DescricaoContaContabil.GetString();
            set => _DescricaoContaContabil.Value = value;
        }
        #endregion


        public struct Definition
        {
            #region Definitions
            public static readonly string TableName = "PlanoContasCosif";
            #endregion
        }
        public struct FieldsName
        {
            #region Fields
            public static readonly string Id = "Id";
            /// <summary>
            /// The period's PreencherLinhas and the service's ObterPor both pass this name as the
            /// filter column.
            /// </summary>
            public static readonly string PlanoContasCosifPeriodoId = "PlanoContasCosifPeriodoId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string DescricaoContaContabil = "DescricaoContaContabil";
            #endregion
        }

        public struct FieldsDescription
        {
            #region Description
            public static readonly string Id = "Nº";
            public static readonly string PlanoContasCosifPeriodo = "Nº Periodo";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string DescricaoContaContabil = "Descrição Conta Contábil";
            #endregion
        }
    }
}
