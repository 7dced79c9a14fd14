/*
 * Maps the ItemPropriedade table: an auto-increment Id plus an entity id and an integer item-type
 * code. The class also has a copy constructor.
 */
using System.Data;
using Obberel.DI;


namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    public class ItemPropriedade : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ItemPropriedade";
        }

        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string ItmsTypCod = nameof(ItmsTypCod);
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string ItmsTypCod = "Código do tipo do item";
        }

        /// <summary>
        /// Only Id is primary key and auto-increment. The other two columns are plain Int32 values.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private readonly Obberel.DI.TableAdapterField m_EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_ItmsTypCod = new Obberel.DI.TableAdapterField(FieldsName.ItmsTypCod, FieldsDescription.ItmsTypCod, DbType.Int32);

        public ItemPropriedade() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chaining to this() first sets the table name and creates the fields. CopyBy then takes
        /// its values from the source instance.
        /// </summary>
        public ItemPropriedade(ItemPropriedade itemPropriedade) : this()
        {
            CopyBy(itemPropriedade);
        }

        /// <summary>
        /// As in the other adapters, each property converts through GetInt32 on read and writes the
        /// field's Value on set.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public int ItmsTypCod
        {
            get => m_ItmsTypCod.GetInt32();
            set => m_ItmsTypCod.Value = value;
        }
    }
}
