/*
 * Maps one row of the VinculoContaDemonstrativoCosif table, which holds three integer ids,
 * DemonstrativoId, ContaDemonstrativoId and PlanoContasCosifPadraoId, beside its own Id. The class
 * attaches no handlers and has no copy constructor or child list. Each row therefore goes through
 * the TableAdapter base on its own, with no cascading to other rows.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class VinculoContaDemonstrativoCosif : TableAdapter
    {
        /// <summary>
        /// Only Id gets the extra numeric and boolean arguments, which the other tables here
        /// likewise pass only for their Id column.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _DemonstrativoId = new TableAdapterField(FieldsName.DemonstrativoId,
            FieldsDescription.DemonstrativoId, DbType.Int32);

        private TableAdapterField _ContaDemonstrativoId = new TableAdapterField(FieldsName.ContaDemonstrativoId,
            FieldsDescription.ContaDemonstrativoId, DbType.Int32);

        /// <summary>
        /// Uses the same column name and the same "Nº Plano COSIF" label as the matching field of
        /// VinculoPlanoContas.
        /// </summary>
        private TableAdapterField _PlanoContasCosifPadraoId = new TableAdapterField(FieldsName.PlanoContasCosifPadraoId,
            FieldsDescription.PlanoContasCosifPadraoId, DbType.Int32);

        public VinculoContaDemonstrativoCosif() : base(Definition.TableName)
        {
        }

        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DemonstrativoId { get => _DemonstrativoId.GetInt32(); set => _DemonstrativoId.Value = value; }
        public int ContaDemonstrativoId { get => _ContaDemonstrativoId.GetInt32(); set => _ContaDemonstrativoId.Value = value; }
        public int PlanoContasCosifPadraoId { get => _PlanoContasCosifPadraoId.GetInt32(); set => _PlanoContasCosifPadraoId.Value = value; }

        /// <summary>
        /// Table and column names handed to the base constructor and to each field; declared new
        /// over any same-named TableAdapter members.
        /// </summary>
        public new struct Definition
        {
            public static readonly string TableName = "VinculoContaDemonstrativoCosif";
        }

        public new struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DemonstrativoId = "DemonstrativoId";
            public static readonly string ContaDemonstrativoId = "ContaDemonstrativoId";
            public static readonly string PlanoContasCosifPadraoId = "PlanoContasCosifPadraoId";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DemonstrativoId = "Nº Demonstrativo";
            public static readonly string ContaDemonstrativoId = "Nº Conta Demonstrativo";
            public static readonly string PlanoContasCosifPadraoId = "Nº Plano COSIF";
        }
    }
}
