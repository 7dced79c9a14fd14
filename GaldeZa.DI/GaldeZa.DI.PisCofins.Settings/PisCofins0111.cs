/*
 * Maps one PisCofins0111 row, a child of PisCofins0110, with PisCofins0110Id holding the parent's
 * Id. The parent's event handlers set that link, save these rows and delete them. The class itself
 * has no handlers or logic beyond its field-backed properties, which read and write
 * TableAdapterField values through the TableAdapter base.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System.Data;

    using Obberel.DI;

    public class PisCofins0111 : TableAdapter
    {
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// PisCofins0110 fills this in before it saves its Registros0111 list, and uses it as the
        /// lookup key when that list is reloaded.
        /// </summary>
        TableAdapterField _PisCofins0110Id = new TableAdapterField(FieldsName.PisCofins0110Id, FieldsDescription.PisCofins0110Id, DbType.Int32);
        /// <summary>
        /// The four receita totals and Total are Decimal columns, read back with GetDecimal.
        /// </summary>
        TableAdapterField _TotalReceitaNaoCumulativaTributada = new TableAdapterField(FieldsName.TotalReceitaNaoCumulativaTributada, FieldsDescription.TotalReceitaNaoCumulativaTributada, DbType.Decimal);
        TableAdapterField _TotalReceitaNaoCumulativaNaoTributada = new TableAdapterField(FieldsName.TotalReceitaNaoCumulativaNaoTributada, FieldsDescription.TotalReceitaNaoCumulativaNaoTributada, DbType.Decimal);
        TableAdapterField _TotalReceitaNaoCumulativaExportacao = new TableAdapterField(FieldsName.TotalReceitaNaoCumulativaExportacao, FieldsDescription.TotalReceitaNaoCumulativaExportacao, DbType.Decimal);
        TableAdapterField _TotalReceitaCumulativa = new TableAdapterField(FieldsName.TotalReceitaCumulativa, FieldsDescription.TotalReceitaCumulativa, DbType.Decimal);
        /// <summary>
        /// Total is its own stored column. Nothing in this class derives it from the four receita
        /// totals, so it holds only what is assigned to it.
        /// </summary>
        TableAdapterField _Total = new TableAdapterField(FieldsName.Total, FieldsDescription.Total, DbType.Decimal);
        /// <summary>
        /// Uses the same column name as on PisCofins0110, but the value is stored per row and is
        /// not copied from the parent here.
        /// </summary>
        TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
        public PisCofins0111() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Runs this() first so the table name is set, then CopyBy takes the values from the source
        /// row.
        /// </summary>
        public PisCofins0111(PisCofins0111 pisCofins0111) : this()
        {
            CopyBy(pisCofins0111);
        }

        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        /// <summary>
        /// Setting this by hand on a row in a parent's Registros0111 does not last, because the
        /// parent's add and update handlers overwrite it with the parent's Id.
        /// </summary>
        public int PisCofins0110Id
        {
            get => _PisCofins0110Id.GetInt32();
            set => _PisCofins0110Id.Value = value;
        }

        public decimal TotalReceitaNaoCumulativaTributada
        {
            get => _TotalReceitaNaoCumulativaTributada.GetDecimal();
            set => _TotalReceitaNaoCumulativaTributada.Value = value;
        }

        public decimal TotalReceitaNaoCumulativaNaoTributada
        {
            get => _TotalReceitaNaoCumulativaNaoTributada.GetDecimal();
            set => _TotalReceitaNaoCumulativaNaoTributada.Value = value;
        }

        public decimal TotalReceitaNaoCumulativaExportacao
        {
            get => _TotalReceitaNaoCumulativaExportacao.GetDecimal();
            set => _TotalReceitaNaoCumulativaExportacao.Value = value;
        }
        
        public decimal TotalReceitaCumulativa
        {
            get => _TotalReceitaCumulativa.GetDecimal();
            set => _TotalReceitaCumulativa.Value = value;
        }

        public decimal Total
        {
            get => _Total.GetDecimal();
            set => _Total.Value = value;
        }

        public bool GeradoAutomatico
        {
            get => _GeradoAutomatico.GetBool();
            set => _GeradoAutomatico.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "PisCofins0111";
        }

        /// <summary>
        /// PisCofins0110 uses the PisCofins0110Id name here as the filter column in
        /// CarregarRegistros0111, so renaming it also changes that query.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofins0110Id = "PisCofins0110Id";
            public static readonly string TotalReceitaNaoCumulativaTributada = "TotalReceitaNaoCumulativaTributada";
            public static readonly string TotalReceitaNaoCumulativaNaoTributada = "TotalReceitaNaoCumulativaNaoTributada";
            public static readonly string TotalReceitaNaoCumulativaExportacao = "TotalReceitaNaoCumulativaExportacao";
            public static readonly string TotalReceitaCumulativa = "TotalReceitaCumulativa";
            public static readonly string Total = "Total";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// These labels are passed as descriptions to the fields; the Id label differs from its
        /// column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofins0110Id = "Nº Registro 0110";
            public static readonly string TotalReceitaNaoCumulativaTributada = "Total Receita Não Cumulativa Tributada";
            public static readonly string TotalReceitaNaoCumulativaNaoTributada = "Total Receita Não Cumulativa Não Tributada";
            public static readonly string TotalReceitaNaoCumulativaExportacao = "Total Receita Não Cumulativa Exportação";
            public static readonly string TotalReceitaCumulativa = "Total Receita Cumulativa";
            public static readonly string Total = "Total";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }
    }
}
