/*
 * Maps one row of the ItemCodigoTributacaoDia table, which ties an item code and its description,
 * within an entity, to a tax classification id and code. Column names come from FieldsName and
 * display labels from FieldsDescription. Each private TableAdapterField pairs one of each with a
 * type, and each public property reads and writes through its field, so the row's values live in
 * those field objects rather than in plain variables. A second constructor fills a new record from
 * a TaxCodeCodigoTributacaoDia through CopyBy.
 */
using System;
using System.Text;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DIA
{
    public class ItemCodigoTributacaoDia : TableAdapter
    {
        /// <summary>
        /// TableName is the only string handed to the base constructor, so changing it changes
        /// which table every instance of this class is built for.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ItemCodigoTributacaoDia";
        }
        /// <summary>
        /// Every m_ field below takes one entry from FieldsName and the matching one from
        /// FieldsDescription, so adding a column means an entry in both structs, a field and a
        /// property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemDescription = "ItemDescription";
            public static readonly string CodigoTributacaoId = "CodigoTributacaoId";
            public static readonly string CodigoTributacaoCodigo = "CodigoTributacaoCodigo";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string ItemDescription = "Descrição";
            public static readonly string CodigoTributacaoId = "Código da Classificação";
            public static readonly string CodigoTributacaoCodigo = "Código de Tributo";
        }

        /// <summary>
        /// Only Id gets the extra numeric and boolean arguments. The other fields pass either a
        /// DbType or a single number, and the number-only fields are exactly the ones read back
        /// with GetString.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 20);
        readonly TableAdapterField m_ItemDescription = new TableAdapterField(FieldsName.ItemDescription, FieldsDescription.ItemDescription, 256);
        readonly TableAdapterField m_CodigoTributacaoId = new TableAdapterField(FieldsName.CodigoTributacaoId, FieldsDescription.CodigoTributacaoId, DbType.Int32);
        readonly TableAdapterField m_CodigoTributacaoCodigo = new TableAdapterField(FieldsName.CodigoTributacaoCodigo, FieldsDescription.CodigoTributacaoCodigo, 30);

        /// <summary>
        /// The other constructor chains here first, so the base is set up with the table name
        /// before any copy takes place.
        /// </summary>
        public ItemCodigoTributacaoDia() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// The source is a TaxCodeCodigoTributacaoDia, not this type. What carries over is up to
        /// CopyBy: the two types share EntidadeId, CodigoTributacaoId and CodigoTributacaoCodigo,
        /// but differ in their item and tax code columns.
        /// </summary>
        public ItemCodigoTributacaoDia(TaxCodeCodigoTributacaoDia pCodigoTributacaoDia) : this()
        {
            this.CopyBy(pCodigoTributacaoDia);
        }

        /// <summary>
        /// Getters convert the stored value with GetInt32 or GetString. Setters only assign Value,
        /// and this class adds no checks.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public string ItemCode { get => m_ItemCode.GetString(); set => m_ItemCode.Value = value; }
        public string ItemDescription { get => m_ItemDescription.GetString(); set => m_ItemDescription.Value = value; }
        public int CodigoTributacaoId { get => m_CodigoTributacaoId.GetInt32(); set => m_CodigoTributacaoId.Value = value; }
        public string CodigoTributacaoCodigo { get => m_CodigoTributacaoCodigo.GetString(); set => m_CodigoTributacaoCodigo.Value = value; }
    }
}
