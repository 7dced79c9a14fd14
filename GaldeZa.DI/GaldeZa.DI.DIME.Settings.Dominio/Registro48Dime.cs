/*
 * Maps one row of the Registro48Dime table, which holds a municipality code, an activity type code
 * and a decimal value for an entity under a DimeSetting id. The fields are declared before the
 * nested structs they use, which works because the strings they read are static members of those
 * separate structs and are initialised before first use, not in the order they appear in the text.
 * The properties read and write through the fields, and the copy constructor fills a new record
 * through CopyBy.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Dominio
{
    public class Registro48Dime : TableAdapter
    {
        /// <summary>
        /// These fields are private and not readonly. Only Id gets the extra numeric and boolean
        /// arguments, and the two code fields use the number-only overload with 10.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DimeSettingId = new TableAdapterField(FieldsName.DimeSettingId, FieldsDescription.DimeSettingId, DbType.Int32);
        private TableAdapterField _CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 10);
        /// <summary>
        /// Valor is the only Decimal field in these adapters, and its property reads it with
        /// GetDecimal.
        /// </summary>
        private TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);
        private TableAdapterField _CodigoTipoAtividade = new TableAdapterField(FieldsName.CodigoTipoAtividade, FieldsDescription.CodigoTipoAtividade, 10);

        public Registro48Dime() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Chains to this() first, so the base gets the table name before CopyBy fills the values
        /// from the other record.
        /// </summary>
        public Registro48Dime(Registro48Dime registro48) : this()
        {
            this.CopyBy(registro48);
        }

        public struct Definition
        {
            public static readonly string TableName = "Registro48Dime";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DimeSettingId = "DimeSettingId";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string Valor = "Valor";
            public static readonly string CodigoTipoAtividade = "CodigoTipoAtividade";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DimeSettingId = "DimeSetting Id";
            public static readonly string CodigoMunicipio = "Código Município";
            public static readonly string Valor = "Valor";
            public static readonly string CodigoTipoAtividade = "Código Tipo Atividade";
        }

        /// <summary>
        /// Getters convert with the field's typed Get method, and setters assign Value unchanged,
        /// with no checks in this class.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }
        public int DimeSettingId { get => _DimeSettingId.GetInt32(); set => _DimeSettingId.Value = value; }
        public string CodigoMunicipio { get => _CodigoMunicipio.GetString(); set => _CodigoMunicipio.Value = value; }
        public decimal Valor { get => _Valor.GetDecimal(); set => _Valor.Value = value; }
        public string CodigoTipoAtividade { get => _CodigoTipoAtividade.GetString(); set => _CodigoTipoAtividade.Value = value; }
    }
}
