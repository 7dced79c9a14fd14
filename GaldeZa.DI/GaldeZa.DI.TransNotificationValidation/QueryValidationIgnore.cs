/*
 * Maps the QueryValidationIgnore table, which links an EntidadeId to a QueryValidationId through
 * two integer columns beside an integer Id. Every construction, including the copy constructor
 * through this(), passes the new instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao.
 */
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.TransNotificationValidation
{
    public class QueryValidationIgnore : TableAdapter
    {
        #region Construtor

        public QueryValidationIgnore() : base(Definition.TableName)
        {
            // Runs once per instance, so building many instances makes this call many times.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chains to this(), so the log-table call runs before CopyBy copies
        /// pQueryValidationIgnore's values.
        /// </summary>
        public QueryValidationIgnore(QueryValidationIgnore pQueryValidationIgnore) : this()
        {
            CopyBy(pQueryValidationIgnore);
        }

        #endregion Construtor


        #region "public struct Definition"

        public struct Definition
        {
            public static readonly string TableName = "QueryValidationIgnore";
        }

        #endregion "Definition"


        #region "public struct FieldsName"

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string QueryValidationId = "QueryValidationId";
        }

        #endregion "FieldsName"


        #region "public struct FieldsDescription"

        /// <summary>
        /// Unlike the column names, these are Portuguese labels: "Entidade" and "Consulta de
        /// validação".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string QueryValidationId = "Consulta de validação";
        }

        #endregion "FieldsDescription"


        #region Declarações

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_QueryValidationId = new TableAdapterField(FieldsName.QueryValidationId, FieldsDescription.QueryValidationId, DbType.Int32);

        #endregion Declarações


        #region "Properties"

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }

        public int QueryValidationId { get => m_QueryValidationId.GetInt32(); set => m_QueryValidationId.Value = value; }
        
        #endregion Properties
    }
}
