/*
 * Declares the MVF2 table by deriving from TaxOneTabelaTemporaria and listing twelve columns as
 * TableAdapterField definitions named from the nested FieldsName struct. Through ICreateIndex, it
 * returns two CREATE INDEX statements built from the base DBName and TableName. The statements
 * match MVF1's first two index statements, which is allowed because SQL Server index names only
 * need to be unique per table.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class MVF2 : TaxOneTabelaTemporaria, ICreateIndex
    {
        #region Campos Relativos a Tabela do SAP
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        private TableAdapterField m_IndOper = new TableAdapterField(FieldsName.IndOper, null, 1);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, null, 40);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private TableAdapterField m_Linenum = new TableAdapterField(FieldsName.Linenum, null, DbType.Int32);
        /// <summary>
        /// ExpnsCode and ExpnsType are integers, while ExpnsName is text of width 40.
        /// </summary>
        private TableAdapterField m_ExpnsCode = new TableAdapterField(FieldsName.ExpnsCode, null, DbType.Int32);
        private TableAdapterField m_ExpnsType = new TableAdapterField(FieldsName.ExpnsType, null, DbType.Int32);
        private TableAdapterField m_ExpnsName = new TableAdapterField(FieldsName.ExpnsName, null, 40);
        private TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, null, 16);
        /// <summary>
        /// LineTotal here is plain DbType.Decimal, without the precision and scale arguments that
        /// MVF1 passes for its LineTotal.
        /// </summary>
        private TableAdapterField m_LineTotal = new TableAdapterField(FieldsName.LineTotal, null, DbType.Decimal);

        /// <summary>
        /// Column names as static readonly strings, read at run time. Each field above takes its
        /// name from here, and the index SQL below repeats Computador, Usuario, IndOper, ObjType
        /// and DocEntry as literal text.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndOper = "IndOper"; // Indicador de operação de entrada ou saída. E - Entrada S - Saída.
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Linenum = "Linenum";
            public static readonly string ExpnsCode = "ExpnsCode";
            public static readonly string ExpnsType = "ExpnsType";
            public static readonly string ExpnsName = "ExpnsName";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string LineTotal = "LineTotal";
        }
        #endregion

        /// <summary>
        /// Passes the table name "MVF2" and false to the base constructor.
        /// </summary>
        public MVF2() : base("MVF2", false) { }

        /// <summary>
        /// Rebuilds both statements on every call from the current base.DBName and base.TableName.
        /// </summary>
        public Dictionary<string, string> GetQueryForCreateIndex()
        {
            // DBName fills {0} and TableName fills {1}. Computador, Usuario and IndOper are keyed
            // in that order, and DROP_EXISTING = OFF makes creation fail if the index already
            // exists on the table.
            string createIndex1 = string.Format(
                    @"CREATE NONCLUSTERED INDEX [IDX_COMP_USU_INDOPER] ON [{0}]..[{1}] 
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC,
	                                [IndOper] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]",
                                base.DBName,
                                base.TableName);

            string createIndex2 = string.Format(
                    @"CREATE NONCLUSTERED INDEX [IDX_OBJTYPE_DOCENTRY] ON [{0}]..[{1}] 
                                (
	                                	[ObjType] ASC,
	                                    [DocEntry] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]",
                                base.DBName,
                                base.TableName);

            // Returns only two entries, since this table has no TreeType column for a third index.
            // The keys repeat the index names in the SQL.
            return new Dictionary<string, string>()
            {
                // Valor devera ser a query para criação do indice.
                { "IDX_COMP_USU_INDOPER", createIndex1 },
                { "IDX_OBJTYPE_DOCENTRY", createIndex2 }
            };
        }
    }
}
