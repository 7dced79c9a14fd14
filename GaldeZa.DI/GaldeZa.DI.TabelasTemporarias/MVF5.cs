/*
 * Describes a temporary table through nineteen column names in the nested FieldsName struct and
 * one TableAdapterField per name, and supplies the SQL for two nonclustered indexes on it. Each
 * field is built from its FieldsName constant, so every column name string is written once and
 * shared by the field list and by any caller using FieldsName. GetQueryForCreateIndex reads DBName
 * and TableName from the base class when it is called and puts them into both CREATE INDEX
 * statements.
 */
namespace GaldeZa.DI.TabelasTemporarias
{
    public class MVF5
        : GaldeZaTabelaTemporaria, ICreateIndex
    {
        /// <summary>
        /// Each constant is produced by nameof, so its value is exactly its own identifier; for
        /// example IndOper holds "IndOper". Renaming a member renames its column string too, but
        /// the bracketed names [Computador], [Usuario], [IndOper], [ObjType] and [DocEntry] in the
        /// index SQL are literals and would have to be changed by hand.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = nameof(Computador);
            public static readonly string Usuario = nameof(Usuario);
            public static readonly string Entidade = nameof(Entidade);
            public static readonly string IndOper = nameof(IndOper);
            public static readonly string ObjType = nameof(ObjType);
            public static readonly string DocEntry = nameof(DocEntry);
            public static readonly string Linenum = nameof(Linenum);
            public static readonly string WTCode = nameof(WTCode);
            public static readonly string Category = nameof(Category);
            public static readonly string Account = nameof(Account);
            public static readonly string inCSTCode = nameof(inCSTCode);
            public static readonly string OutCSTCode = nameof(OutCSTCode);
            public static readonly string CalBaseN = nameof(CalBaseN);
            public static readonly string OffclCode = nameof(OffclCode);
            public static readonly string WTTypeId = nameof(WTTypeId);
            public static readonly string TypeIRF = nameof(TypeIRF);
            public static readonly string BaseSum = nameof(BaseSum);
            public static readonly string TaxRate = nameof(TaxRate);
            public static readonly string TaxSum = nameof(TaxSum);
        }

        /// <summary>
        /// Fields come in two shapes: a name with a plain integer (Computador 100, IndOper 1,
        /// ObjType 40, Account 30) or a name with a DbType. The second argument is null for every
        /// field.
        /// </summary>
        Obberel.DI.TableAdapterField m_Computador
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Computador, null, 100);

        Obberel.DI.TableAdapterField m_Usuario
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Usuario, null, System.Data.DbType.Int32);

        Obberel.DI.TableAdapterField m_Entidade
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Entidade, null, System.Data.DbType.Int32);

        Obberel.DI.TableAdapterField m_IndOper
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.IndOper, null, 1);

        Obberel.DI.TableAdapterField m_ObjType
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.ObjType, null, 40);

        Obberel.DI.TableAdapterField m_DocEntry
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.DocEntry, null, System.Data.DbType.Int32);

        Obberel.DI.TableAdapterField m_Linenum
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Linenum, null, System.Data.DbType.Int32);

        Obberel.DI.TableAdapterField m_WTCode
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.WTCode, null, 8);

        Obberel.DI.TableAdapterField m_Category
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Category, null, 10);

        Obberel.DI.TableAdapterField m_Account
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.Account, null, 30);

        Obberel.DI.TableAdapterField m_inCSTCode
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.inCSTCode, null, 4);

        Obberel.DI.TableAdapterField m_OutCSTCode
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.OutCSTCode, null, 4);

        Obberel.DI.TableAdapterField m_CalBaseN
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.CalBaseN, null, 4);

        Obberel.DI.TableAdapterField m_OffclCode
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.OffclCode, null, 8);

        Obberel.DI.TableAdapterField m_WTTypeId
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.WTTypeId, null, System.Data.DbType.Int32);

        Obberel.DI.TableAdapterField m_TypeIRF
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.TypeIRF, null, 100);

        /// <summary>
        /// BaseSum and TaxSum pass 19 and 2 after DbType.Decimal, while TaxRate passes 19 and 4. A
        /// new amount or rate column should copy the pair of the column it resembles.
        /// </summary>
        Obberel.DI.TableAdapterField m_BaseSum
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.BaseSum, null, System.Data.DbType.Decimal, 19, 2);

        Obberel.DI.TableAdapterField m_TaxRate
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.TaxRate, null, System.Data.DbType.Decimal, 19, 4);

        Obberel.DI.TableAdapterField m_TaxSum
            = new Obberel.DI.TableAdapterField(MVF5.FieldsName.TaxSum, null, System.Data.DbType.Decimal, 19, 2);

        public MVF5() : base("MVF5", false)
        {
        }

        /// <summary>
        /// Builds a new dictionary on every call, so the statements always use the current DBName
        /// and TableName. Each key is the same index name that appears in its statement. The
        /// [db]..[table] form leaves out the schema, so SQL Server resolves the table in the
        /// caller's default schema. Because DROP_EXISTING = OFF, running a statement when an index
        /// with that name already exists raises an error.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetQueryForCreateIndex() =>
            new System.Collections.Generic.Dictionary<string, string>
            {
                {
                    "IDX_COMP_USU_INDOPER",
                    $@"CREATE NONCLUSTERED INDEX [IDX_COMP_USU_INDOPER] ON [{this.DBName}]..[{this.TableName}] 
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC,
	                                [IndOper] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]"
                },
                {
                    "IDX_OBJTYPE_DOCENTRY",
                    $@"CREATE NONCLUSTERED INDEX [IDX_OBJTYPE_DOCENTRY] ON [{this.DBName}]..[{this.TableName}] 
                                (
	                                	[ObjType] ASC,
	                                    [DocEntry] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]"
                },
            };
    }
}
