/*
 * Defines the columns and accessors of the QueryValidation table, one validation query per row
 * with a description, query text, object id and enabled flag. AddValidation appends a seed row to
 * InicialValues, choosing the HANA or SQL Server text based on the current connection. SetdId then
 * numbers a sequence of rows. The class at the end binds the TransNotificationValidate stored
 * procedure that the notification hook calls.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.TransNotificationValidation
{
    public partial class QueryValidation : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "QueryValidation";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Description = "Description";
            public static readonly string Query = "Query";
            public static readonly string ObjectId = "ObjectId";
            public static readonly string Enabled = "Enabled";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Description = "Descrição";
            public static readonly string Query = "Query Sql";
            public static readonly string ObjectId = "Código do Objeto";
            public static readonly string Enabled = "Ativo";
        }

        /// <summary>
        /// Both texts are supplied on every call and only one is kept; the choice is made when the
        /// row is added, so changing the connection type later does not change rows already seeded.
        /// </summary>
        private void AddValidation(string description, string querySql, string descriptionHana, string queryHana, int objectId)
        {
            // New seed rows are always enabled; their Id is left for SetdId to assign.
            base.InicialValues.Add(new QueryValidation
            {
                Description = Connection.Instance.IsHana ? descriptionHana : description,
                Query = Connection.Instance.IsHana ? queryHana : querySql,
                ObjectId = objectId,
                Enabled = true
            });
        }

        /// <summary>
        /// Numbers the rows from 1 in the order they are enumerated, by writing straight to the Id
        /// column; for three rows the ids come out as 1, 2, 3, overwriting any earlier values.
        /// </summary>
        private static void SetdId(IEnumerable<TableAdapter> queryForValidatiom)
        {
            var count = 1;
            foreach (var item in queryForValidatiom)
            {
                item.Collumns[FieldsName.Id].Value = count++;
            }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }

        public string Query
        {
            get { return m_Query.GetString(); }
            set { m_Query.Value = value; }
        }

        public int ObjectId
        {
            get { return m_ObjectId.GetInt32(); }
            set { m_ObjectId.Value = value; }
        }

        public bool Enabled
        {
            get { return m_Enabled.GetBoolean(); }
            set { m_Enabled.Value = value; }
        }
    }

    /// <summary>
    /// Passes the name TransNotificationValidate and a one-element array holding this class's own
    /// name to the base constructor.
    /// </summary>
    public class sp0501_TransNotificationValidate : TaxOneStoredProcedure
    {
        public sp0501_TransNotificationValidate() : base("TransNotificationValidate", new[] { "sp0501_TransNotificationValidate" })
        {
        }
    }
}
