/*
 * Maps one row of the "BalancoPatrimonialRelacionado" table. Each row is a dated value line tied
 * to a BalancoPatrimonial through BalancoPatrimonialId, and it also carries BacenApuracaoId. The
 * parent's after-select loads these rows by BalancoPatrimonialId, and its after-add and
 * after-update handler sets that column and saves them.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    using Obberel.DI;
    using System.Data;

    public class BalancoPatrimonialRelacionado : TableAdapter
    {
        /// <summary>
        /// Only Id uses the longer overload with a size and two flags. DataBase and the two
        /// description columns are strings, and Valor is decimal.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The parent's add and update handler sets this to the parent's Id before saving, and the
        /// parent's PreencherLinhas filters on this column.
        /// </summary>
        private TableAdapterField _BalancoPatrimonialId = new TableAdapterField(FieldsName.BalancoPatrimonialId, FieldsDescription.BalancoPatrimonialId, DbType.Int32);
        /// <summary>
        /// The parent's handlers set only BalancoPatrimonialId, so this column keeps whatever was
        /// assigned through its property.
        /// </summary>
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        private TableAdapterField _DataBase = new TableAdapterField(FieldsName.DataBase, FieldsDescription.DataBase, 100);
        private TableAdapterField _DataBaseDescricao = new TableAdapterField(FieldsName.DataBaseDescricao, FieldsDescription.DataBaseDescricao, 100);
        private TableAdapterField _ValorDescricao = new TableAdapterField(FieldsName.ValorDescricao, FieldsDescription.ValorDescricao, 100);
        private TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "BalancoPatrimonialRelacionado";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string BalancoPatrimonialId = "BalancoPatrimonialId";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "DataBaseDescricao";
            public static readonly string ValorDescricao = "ValorDescricao";
            public static readonly string Valor = "Valor";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string BalancoPatrimonialId = "Nº do Balanço Patrimonial";
            public static readonly string DataBase = "DataBase";
            public static readonly string DataBaseDescricao = "Descrição da DataBase";
            public static readonly string ValorDescricao = "Descrição do Valor";
            public static readonly string Valor = "Valor";
        }

        /// <summary>
        /// Passes the table name to the base and registers no event handlers, so saving or removing
        /// a line cascades nothing further.
        /// </summary>
        public BalancoPatrimonialRelacionado() : base(Definition.TableName, false) {}

        /// <summary>
        /// Takes a BalancoPatrimonial, not a line, and hands it to the inherited CopyBy. It
        /// implicitly calls the parameterless base constructor.
        /// </summary>
        public BalancoPatrimonialRelacionado(BalancoPatrimonial balancoPatrimonial) 
        {
            this.CopyBy(balancoPatrimonial);
        }

        public int Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }

        public int BalancoPatrimonialId
        {
            get { return this._BalancoPatrimonialId.GetInt32(); }
            set { this._BalancoPatrimonialId.Value = value; }
        }

        public int BacenApuracaoId
        {
            get { return this._BacenApuracaoId.GetInt32(); }
            set { this._BacenApuracaoId.Value = value; }
        }

        /// <summary>
        /// DataBase is stored and returned as a string of up to the declared length, not as a date
        /// type.
        /// </summary>
        public string DataBase
        {
            get { return this._DataBase.GetString(); }
            set { this._DataBase.Value = value; }
        }

        public string DataBaseDescricao
        {
            get { return this._DataBaseDescricao.GetString(); }
            set { this._DataBaseDescricao.Value = value; }
        }

        public string ValorDescricao
        {
            get { return this._ValorDescricao.GetString(); }
            set { this._ValorDescricao.Value = value; }
        }

        public decimal Valor
        {
            get { return this._Valor.GetDecimal(); }
            set { this._Valor.Value = value; }
        }
    }
}
