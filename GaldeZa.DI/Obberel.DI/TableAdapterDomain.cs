using System;
using System.Data;

namespace Obberel.DI
{
    /// <summary>
    /// Tabela de domínio: cada linha é um membro do enumerado T (ID) com a sua descrição; as linhas vêm de
    /// InicialValues, preenchidas em OnBeforeLoadValues.
    /// </summary>
    public class TableAdapterDomain<T> : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Description = "Description";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Código", DbType.Int32, 11, null, true, false);
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, "Descrição", 254);

        public TableAdapterDomain(string tableName)
            : base(tableName)
        { }

        public T ID
        {
            get { return (T)Enum.ToObject(typeof(T), m_ID.GetInt32()); }
            set { m_ID.Value = Convert.ToInt32(value); }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }
    }
}
