/*
 * Defines the column layout and index statements for a temporary table of accounting entry lines
 * named "MovContabil". Each column is a private TableAdapterField built from a name in FieldsName,
 * a null second argument, and either a DbType or an integer. The decimal columns all share the
 * precision and scale constants. GetQueryForCreateIndex turns the inherited DBName and TableName
 * into two SQL Server CREATE INDEX statements, keyed by index name, for the ICreateIndex contract.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.TabelasTemporarias
{
	/// <summary>
	/// Subclasses GaldeZaTabelaTemporaria and also implements ICreateIndex, so callers of that
	/// interface can fetch the index statements for this table.
	/// </summary>
	public class MovContabil : GaldeZaTabelaTemporaria, ICreateIndex
    {
         #region [ DECLARAÇÃO DE CAMPOS ]		

        /// <summary>
        /// Computador and Usuario are together the key of IDX_COMP_USU_INDOPER, so lookups that
        /// filter on both columns can use that index. Fields given an integer third argument call a
        /// different constructor overload from those given a DbType; the integer varies per column
        /// (100 here, 600 for LineMemo, 1 for DebCred).
        /// </summary>
        private Obberel.DI.TableAdapterField m_Computador =
            new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        private Obberel.DI.TableAdapterField m_Usuario =
            new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Entidade =
            new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_MatrizConsolidadora =
            new Obberel.DI.TableAdapterField(FieldsName.MatrizConsolidadora, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_TransCode =
            new Obberel.DI.TableAdapterField(FieldsName.TransCode, null, 40);
        private Obberel.DI.TableAdapterField m_TransType =
            new Obberel.DI.TableAdapterField(FieldsName.TransType, null, 40);
        private Obberel.DI.TableAdapterField m_TransID =
            new Obberel.DI.TableAdapterField(FieldsName.TransID, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_LineID =
            new Obberel.DI.TableAdapterField(FieldsName.LineID, null, DbType.Int32);
        /// <summary>
        /// Account is the only key column of IDX_ACCOUNT. The index SQL spells the column names as
        /// literals, so renaming FieldsName.Account, Computador or Usuario also requires editing
        /// the bracketed names in GetQueryForCreateIndex.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Account =
            new Obberel.DI.TableAdapterField(FieldsName.Account, null, 30);
        /// <summary>
        /// Field initializers can read iDecimalPrecion and iDecimalScale even though they are
        /// declared lower down, because they are compile-time constants. Debit and Credit therefore
        /// get precision 21 and scale 6.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Debit =
            new Obberel.DI.TableAdapterField(FieldsName.Debit, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_Credit =
            new Obberel.DI.TableAdapterField(FieldsName.Credit, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_ShortName =
            new Obberel.DI.TableAdapterField(FieldsName.ShortName, null, 500);
        private Obberel.DI.TableAdapterField m_LineMemo =
            new Obberel.DI.TableAdapterField(FieldsName.LineMemo, null, 600);
        private Obberel.DI.TableAdapterField m_TaxDate =
            new Obberel.DI.TableAdapterField(FieldsName.TaxDate, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_RefDate =
            new Obberel.DI.TableAdapterField(FieldsName.RefDate, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_DueDate =
            new Obberel.DI.TableAdapterField(FieldsName.DueDate, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_FinncPriod =
            new Obberel.DI.TableAdapterField(FieldsName.FinncPriod, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_ContraAct =
            new Obberel.DI.TableAdapterField(FieldsName.ContraAct, null, 30);
        /// <summary>
        /// DebCred is given 1 as its integer argument, the smallest of any column here, so any
        /// value placed in it must fit that setting.
        /// </summary>
        private Obberel.DI.TableAdapterField m_DebCred =
            new Obberel.DI.TableAdapterField(FieldsName.DebCred, null, 1);
        private Obberel.DI.TableAdapterField m_ProfitCode =
            new Obberel.DI.TableAdapterField(FieldsName.ProfitCode, null, 16);
        private Obberel.DI.TableAdapterField m_OcrdCode2 =
            new Obberel.DI.TableAdapterField(FieldsName.OcrdCode2, null, 16);
        private Obberel.DI.TableAdapterField m_OcrdCode3 =
            new Obberel.DI.TableAdapterField(FieldsName.OcrdCode3, null, 16);
        private Obberel.DI.TableAdapterField m_OcrdCode4 =
            new Obberel.DI.TableAdapterField(FieldsName.OcrdCode4, null, 16);
        private Obberel.DI.TableAdapterField m_OcrdCode5 =
            new Obberel.DI.TableAdapterField(FieldsName.OcrdCode5, null, 16);
        private Obberel.DI.TableAdapterField m_Project =
            new Obberel.DI.TableAdapterField(FieldsName.Project, null, 50);
        /// <summary>
        /// The four balance columns (BalDueDeb, BalDueCred, BalFcDeb, BalFcCred) use the same
        /// precision and scale as Debit and Credit, so amounts move between them without rescaling.
        /// </summary>
        private Obberel.DI.TableAdapterField m_BalDueDeb =
            new Obberel.DI.TableAdapterField(FieldsName.BalDueDeb, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_BalDueCred =
            new Obberel.DI.TableAdapterField(FieldsName.BalDueCred, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_BalFcDeb =
            new Obberel.DI.TableAdapterField(FieldsName.BalFcDeb, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_BalFcCred =
            new Obberel.DI.TableAdapterField(FieldsName.BalFcCred, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private Obberel.DI.TableAdapterField m_ExtrMatch =
            new Obberel.DI.TableAdapterField(FieldsName.ExtrMatch, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Indicator =
            new Obberel.DI.TableAdapterField(FieldsName.Indicator, null, 4);
        private Obberel.DI.TableAdapterField m_NaturezaReceita =
            new Obberel.DI.TableAdapterField(FieldsName.NaturezaReceita, null, 10);
        private Obberel.DI.TableAdapterField m_TipoLancamentoECD =
            new Obberel.DI.TableAdapterField(FieldsName.TipoLancamentoECD, null, 10);
        private Obberel.DI.TableAdapterField m_RefDateExtemporaneo =
            new Obberel.DI.TableAdapterField(FieldsName.RefDateExtemporaneo, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_ECDPosTyp =
            new Obberel.DI.TableAdapterField(FieldsName.ECDPosTyp, null, 1);
          
        			
		#endregion [ DECLARAÇÃO DE CAMPOS ]		
		
        #region [ CONSTRUTOR(ES) ]

        /// <summary>
        /// Holds the column names handed to each TableAdapterField. Every value equals its member
        /// name. They are static readonly rather than const, so they cannot be used in attribute
        /// arguments or switch case labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string TransCode = "TransCode";
            public static readonly string TransType = "TransType";
            public static readonly string TransID = "TransID";
            public static readonly string LineID = "LineID";
            public static readonly string Account = "Account";
            public static readonly string Debit = "Debit";
            public static readonly string Credit = "Credit";
            public static readonly string ShortName = "ShortName";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string RefDate = "RefDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string FinncPriod = "FinncPriod";
            public static readonly string ContraAct = "ContraAct";
            public static readonly string DebCred = "DebCred";
            public static readonly string ProfitCode = "ProfitCode";
            public static readonly string OcrdCode2 = "OcrdCode2";
            public static readonly string OcrdCode3 = "OcrdCode3";
            public static readonly string OcrdCode4 = "OcrdCode4";
            public static readonly string OcrdCode5 = "OcrdCode5";
            public static readonly string Project = "Project";
            public static readonly string BalDueDeb = "BalDueDeb";
            public static readonly string BalDueCred = "BalDueCred";
            public static readonly string BalFcDeb = "BalFcDeb";
            public static readonly string BalFcCred = "BalFcCred";
            public static readonly string ExtrMatch = "ExtrMatch";
            public static readonly string Indicator = "Indicator";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string TipoLancamentoECD = "TipoLancamentoECD";
            public static readonly string RefDateExtemporaneo = "RefDateExtemporaneo";
            public static readonly string ECDPosTyp = "ECDPosTyp";
        }

       
        /// <summary>
        /// Under SQL decimal rules, precision 21 with scale 6 leaves 15 digits before the point.
        /// The largest value is 999999999999999.999999, and a seventh fractional digit is rounded
        /// or rejected. Changing either constant alters all six decimal columns at once.
        /// </summary>
        private const int iDecimalPrecion = 21;
        private const int iDecimalScale = 6;

        /// <summary>
        /// Passes the literal table name "MovContabil" and false to the base constructor. The name
        /// is fixed here, not taken from the class name, so renaming the class leaves the table
        /// name unchanged.
        /// </summary>
        public MovContabil()
            :
            base("MovContabil", false)
        { }

        #endregion [ CONSTRUTOR(ES) ]

        #region ICreateIndex Members

        /// <summary>
        /// Builds a new dictionary on every call, so callers may change it freely. Each key repeats
        /// the index name used inside its statement. DBName and TableName are read when the method
        /// runs, so they must hold their final values before it is called. The "[db]..[table]" form
        /// leaves out the schema, so SQL Server resolves the table in the caller's default schema.
        /// Both indexes are nonclustered, non-unique and placed on the PRIMARY filegroup.
        /// IGNORE_DUP_KEY = OFF therefore has no effect on them.
        /// </summary>
        public Dictionary<string, string> GetQueryForCreateIndex()
        {          
            // The verbatim interpolated strings keep their line breaks and tabs, which SQL Server
            // treats as whitespace. The literal braces around DBName and TableName are
            // interpolation holes, so doubled braces would be needed to emit a real brace.
            return new Dictionary<string, string>() { { "IDX_COMP_USU_INDOPER", $@"CREATE NONCLUSTERED INDEX [IDX_COMP_USU_INDOPER] ON [{DBName}]..[{ TableName }] 
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]" },
                                                      { "IDX_ACCOUNT", $@"CREATE NONCLUSTERED INDEX [IDX_ACCOUNT] ON [{DBName}]..[{ TableName }] 
                                (
	                                [Account] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]" }};
        }

        #endregion ICreateIndex Members
    }
}
