/*
 * Maps one row of the CodigoTributacaoDia table: an integer key, a tax code text and its
 * description, each kept in a TableAdapterField and exposed through a typed property that reads
 * and writes that field.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DIA
{
    /// <summary>Código de tributação da DIA (tabela de tributação da SEFAZ-AM) com a sua descrição; o código de imposto e o item apontam para ele.</summary>
    public class CodigoTributacaoDia : TableAdapter
    {
        /// <summary>
        /// The key field is the only one built with an explicit DbType and extra flags; the other
        /// two are built with a name, a description and a number only.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 30);
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 256);

        public struct Definition
        {
            public static readonly string TableName = "CodigoTributacaoDia";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Description = "Description";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código da Classificação";
            public static readonly string Codigo = "Código de Tributo";
            public static readonly string Description = "Descrição";
        }

        public CodigoTributacaoDia() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Getters convert the stored field value with GetInt32 or GetString, and setters assign
        /// the raw value. The object keeps no state outside these fields.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public string Codigo { get => m_Codigo.GetString(); set => m_Codigo.Value = value; }
        public string Description { get => m_Description.GetString(); set => m_Description.Value = value; }
    }
}
