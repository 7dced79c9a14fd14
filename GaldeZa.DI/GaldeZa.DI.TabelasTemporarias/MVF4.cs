/*
 * Describes the columns of a temporary table named MVF4 and the SQL Server indexes to build on it.
 * Each private field pairs a column name from the nested FieldsName struct with a type given
 * either as a DbType or as a bare integer, and some decimal columns also carry the shared
 * precision and scale constants. The constructor hands the table name to the
 * TaxOneTabelaTemporaria base. GetQueryForCreateIndex, required by ICreateIndex, builds CREATE
 * INDEX statements keyed by index name, using the inherited DBName and TableName. The index column
 * lists are typed out by hand, so they must stay in step with FieldsName.
 */
namespace GaldeZa.DI.TabelasTemporarias
{
    public class MVF4 : TaxOneTabelaTemporaria, ICreateIndex
    {
        /// <summary>
        /// Passed together with iDecimalScale to exactly five of the decimal fields: BaseSum,
        /// U_ExcAmtL, U_OthAmtL, U_TX_BaseSum and U_TX_U_ExcAmtL. The other decimal fields are
        /// built without either value, so changing these two constants affects only those five
        /// columns.
        /// </summary>
        const int iDecimalPrecionHana = 20;
        /// <summary>
        /// Read as a precision and scale pair, 20 and 6 leave 14 digits before the decimal point
        /// and 6 after it. For example, 12345678901234.123456 fits, while a value with 15 integer
        /// digits does not.
        /// </summary>
        const int iDecimalScale = 6;

        /// <summary>
        /// Fields built with an integer instead of a DbType pass that number straight to
        /// TableAdapterField: 100 here, 40 for ObjType and CatName, and 60 for TaxAcct and
        /// TaxExpAct. The others are 4 for TipoMedicamento, 20 for U_TX_cclas, U_TXcclas and
        /// U_TX_clasR, and 1 for IndOper, U_TX_Adjusted, TaxInPrice, Exempt, TaxOnRI and
        /// Unencumbrd. The null second argument is the same for every field.
        /// </summary>
        Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
        /// <summary>
        /// Computador, Usuario and IndOper here, together with ObjType and DocEntry, are the key
        /// columns of the two indexes. Their SQL names are literals in GetQueryForCreateIndex, so
        /// renaming any of them in FieldsName needs the same change in the index text.
        /// </summary>
        Obberel.DI.TableAdapterField m_IndOper = new Obberel.DI.TableAdapterField(FieldsName.IndOper, null, 1);
        Obberel.DI.TableAdapterField m_ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, null, 40);
        Obberel.DI.TableAdapterField m_DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_Linenum = new Obberel.DI.TableAdapterField(FieldsName.Linenum, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_CatImposto = new Obberel.DI.TableAdapterField(FieldsName.CatImposto, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_CatName = new Obberel.DI.TableAdapterField(FieldsName.CatName, null, 40);
        Obberel.DI.TableAdapterField m_RelateType = new Obberel.DI.TableAdapterField(FieldsName.RelateType, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_ExpnsCode = new Obberel.DI.TableAdapterField(FieldsName.ExpnsCode, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_BaseSum = new Obberel.DI.TableAdapterField(FieldsName.BaseSum, null, System.Data.DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        /// <summary>
        /// TaxRate, TaxSum and most later decimal fields use the three-argument overload. Whatever
        /// precision and scale they end up with comes from TableAdapterField itself, not from
        /// iDecimalPrecionHana and iDecimalScale.
        /// </summary>
        Obberel.DI.TableAdapterField m_TaxRate = new Obberel.DI.TableAdapterField(FieldsName.TaxRate, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_TaxSum = new Obberel.DI.TableAdapterField(FieldsName.TaxSum, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_ExcAmtL = new Obberel.DI.TableAdapterField(FieldsName.U_ExcAmtL, null, System.Data.DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        Obberel.DI.TableAdapterField m_U_OthAmtL = new Obberel.DI.TableAdapterField(FieldsName.U_OthAmtL, null, System.Data.DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        Obberel.DI.TableAdapterField m_NonDdctPrc = new Obberel.DI.TableAdapterField(FieldsName.NonDdctPrc, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_Adjusted = new Obberel.DI.TableAdapterField(FieldsName.U_TX_Adjusted, null, 1);
        Obberel.DI.TableAdapterField m_U_TX_BaseSum = new Obberel.DI.TableAdapterField(FieldsName.U_TX_BaseSum, null, System.Data.DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        Obberel.DI.TableAdapterField m_U_TX_TaxRate = new Obberel.DI.TableAdapterField(FieldsName.U_TX_TaxRate, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_TaxSum = new Obberel.DI.TableAdapterField(FieldsName.U_TX_TaxSum, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_U_ExcAmtL = new Obberel.DI.TableAdapterField(FieldsName.U_TX_U_ExcAmtL, null, System.Data.DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        Obberel.DI.TableAdapterField m_U_TX_U_OthAmtL = new Obberel.DI.TableAdapterField(FieldsName.U_TX_U_OthAmtL, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_TaxInPrice = new Obberel.DI.TableAdapterField(FieldsName.TaxInPrice, null, 1);
        Obberel.DI.TableAdapterField m_Exempt = new Obberel.DI.TableAdapterField(FieldsName.Exempt, null, 1);
        Obberel.DI.TableAdapterField m_U_Lucro = new Obberel.DI.TableAdapterField(FieldsName.U_Lucro, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_PrecoFixo = new Obberel.DI.TableAdapterField(FieldsName.PrecoFixo, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_TaxAcct = new Obberel.DI.TableAdapterField(FieldsName.TaxAcct, null, 60);
        Obberel.DI.TableAdapterField m_TaxExpAct = new Obberel.DI.TableAdapterField(FieldsName.TaxExpAct, null, 60);
        Obberel.DI.TableAdapterField m_TipoMedicamento = new Obberel.DI.TableAdapterField(FieldsName.TipoMedicamento, null, 4);
        Obberel.DI.TableAdapterField m_AliqInternaICUFD = new Obberel.DI.TableAdapterField(FieldsName.AliqInternaICUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_AliqInterestadualICIn = new Obberel.DI.TableAdapterField(FieldsName.AliqInterestadualICIn, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_PercentualEstadosICInP = new Obberel.DI.TableAdapterField(FieldsName.PercentualEstadosICInP, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_PercentualBaseIcmsBCUFD = new Obberel.DI.TableAdapterField(FieldsName.PercentualBaseIcmsBCUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_PercentualPobrezaFCUFD = new Obberel.DI.TableAdapterField(FieldsName.PercentualPobrezaFCUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorBaseBCUFD = new Obberel.DI.TableAdapterField(FieldsName.ValorBaseBCUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorIcmsICUFD = new Obberel.DI.TableAdapterField(FieldsName.ValorIcmsICUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorIcmsPartilhaICUFR = new Obberel.DI.TableAdapterField(FieldsName.ValorIcmsPartilhaICUFR, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorIcmsPobrezaFCUFD = new Obberel.DI.TableAdapterField(FieldsName.ValorIcmsPobrezaFCUFD, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorvDifal = new Obberel.DI.TableAdapterField(FieldsName.ValorvDifal, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_TaxOnRI = new Obberel.DI.TableAdapterField(FieldsName.TaxOnRI, null, 1);
        Obberel.DI.TableAdapterField m_IndicadorApuracaoICMS = new Obberel.DI.TableAdapterField(FieldsName.IndicadorApuracaoICMS, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_Unencumbrd = new Obberel.DI.TableAdapterField(FieldsName.Unencumbrd, null, 1);
        Obberel.DI.TableAdapterField m_AdRemICMS = new Obberel.DI.TableAdapterField(FieldsName.AdRemICMS, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_AdRemICMSRetencao = new Obberel.DI.TableAdapterField(FieldsName.AdRemICMSRetencao, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_ValorICMSDesonerado = new Obberel.DI.TableAdapterField(FieldsName.ValorICMSDesonerado, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_DifL = new Obberel.DI.TableAdapterField(FieldsName.U_TX_DifL, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_IndDeduzDeson = new Obberel.DI.TableAdapterField(FieldsName.IndDeduzDeson, null, System.Data.DbType.Int32);
        Obberel.DI.TableAdapterField m_U_TX_cclas = new Obberel.DI.TableAdapterField(FieldsName.U_TX_cclas, null, 20);
        Obberel.DI.TableAdapterField m_U_TXcclas = new Obberel.DI.TableAdapterField(FieldsName.U_TXcclas, null, 20);
        Obberel.DI.TableAdapterField m_U_TX_clasR = new Obberel.DI.TableAdapterField(FieldsName.U_TX_clasR, null, 20);
        Obberel.DI.TableAdapterField m_U_Reducao2 = new Obberel.DI.TableAdapterField(FieldsName.U_Reducao2, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_pef = new Obberel.DI.TableAdapterField(FieldsName.U_TX_pef, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_vTRL = new Obberel.DI.TableAdapterField(FieldsName.U_TX_vTRL, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_U_TX_pDIF = new Obberel.DI.TableAdapterField(FieldsName.U_TX_pDIF, null, System.Data.DbType.Decimal);
        Obberel.DI.TableAdapterField m_vDIF = new Obberel.DI.TableAdapterField(FieldsName.vDIF, null, System.Data.DbType.Decimal);
        /// <summary>
        /// Passes the fixed name "MVF4" and false to TaxOneTabelaTemporaria; no other setup runs in
        /// this body. C# runs the instance field initializers above before the base constructor, so
        /// every TableAdapterField already exists when the base constructor starts.
        /// </summary>
        public MVF4() : base("MVF4", false) { }

        /// <summary>
        /// Column names are kept as static readonly strings rather than const, so they are read at
        /// run time from this struct instead of being copied into callers at compile time. Every
        /// TableAdapterField above takes its name from here, and each value is spelled exactly like
        /// its member name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndOper = "IndOper";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Linenum = "Linenum";
            public static readonly string CatImposto = "CatImposto";
            public static readonly string CatName = "CatName";
            public static readonly string RelateType = "RelateType";
            public static readonly string ExpnsCode = "ExpnsCode";
            public static readonly string BaseSum = "BaseSum";
            public static readonly string TaxRate = "TaxRate";
            public static readonly string TaxSum = "TaxSum";
            public static readonly string U_ExcAmtL = "U_ExcAmtL";
            public static readonly string U_OthAmtL = "U_OthAmtL";
            public static readonly string NonDdctPrc = "NonDdctPrc";
            public static readonly string U_TX_Adjusted = "U_TX_Adjusted";
            public static readonly string U_TX_BaseSum = "U_TX_BaseSum";
            public static readonly string U_TX_TaxRate = "U_TX_TaxRate";
            public static readonly string U_TX_TaxSum = "U_TX_TaxSum";
            public static readonly string U_TX_U_ExcAmtL = "U_TX_U_ExcAmtL";
            public static readonly string U_TX_U_OthAmtL = "U_TX_U_OthAmtL";
            public static readonly string TaxInPrice = "TaxInPrice";
            public static readonly string Exempt = "Exempt";
            public static readonly string U_Lucro = "U_Lucro";
            public static readonly string PrecoFixo = "PrecoFixo";
            public static readonly string TaxAcct = "TaxAcct";
            public static readonly string TaxExpAct = "TaxExpAct";
            public static readonly string TipoMedicamento = "TipoMedicamento";
            public static readonly string AliqInternaICUFD = "AliqInternaICUFD";
            public static readonly string AliqInterestadualICIn = "AliqInterestadualICIn";
            public static readonly string PercentualEstadosICInP = "PercentualEstadosICInP";
            public static readonly string PercentualBaseIcmsBCUFD = "PercentualBaseIcmsBCUFD";
            public static readonly string PercentualPobrezaFCUFD = "PercentualPobrezaFCUFD";
            public static readonly string ValorBaseBCUFD = "ValorBaseBCUFD";
            public static readonly string ValorIcmsICUFD = "ValorIcmsICUFD";
            public static readonly string ValorIcmsPartilhaICUFR = "ValorIcmsPartilhaICUFR";
            public static readonly string ValorIcmsPobrezaFCUFD = "ValorIcmsPobrezaFCUFD";
            public static readonly string ValorvDifal = "ValorvDifal";
            public static readonly string TaxOnRI = "TaxOnRI";
            public static readonly string IndicadorApuracaoICMS = "IndicadorApuracaoICMS";
            public static readonly string Unencumbrd = "Unencumbrd";
            public static readonly string AdRemICMS = "AdRemICMS";
            public static readonly string AdRemICMSRetencao = "AdRemICMSRetencao";
            public static readonly string ValorICMSDesonerado = "ValorICMSDesonerado";
            public static readonly string U_TX_DifL = "U_TX_DifL";
            public static readonly string IndDeduzDeson = "IndDeduzDeson";
            public static readonly string U_TX_cclas = "U_TX_cclas";
            public static readonly string U_TXcclas = "U_TXcclas";
            public static readonly string U_TX_clasR = "U_TX_clasR";
            public static readonly string U_Reducao2 = "U_Reducao2";
            public static readonly string U_TX_pef = "U_TX_pef";
            public static readonly string U_TX_vTRL = "U_TX_vTRL";
            public static readonly string U_TX_pDIF = "U_TX_pDIF";
            public static readonly string vDIF = "vDIF";
        }

        /// <summary>
        /// Builds a new dictionary on each call, with one SQL Server CREATE NONCLUSTERED INDEX
        /// statement per entry keyed by index name. Nothing is executed here, so the caller decides
        /// when and on which connection the statements run.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetQueryForCreateIndex()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so any index added here
            // needs a key not already used in this method. Each key is also repeated as the index
            // name inside its SQL text, and the two must be changed together.
            var oRetorno = new System.Collections.Generic.Dictionary<string, string>();
            // The target is written as [DBName]..[TableName], a three-part name with the schema
            // left empty, so SQL Server resolves the schema by its default-schema rules. For
            // example, with DBName Temp and TableName MVF4, the statement targets [Temp]..[MVF4].
            // Because this text is a string.Format pattern, any literal brace added to the SQL
            // must be doubled.
            oRetorno.Add("IDX_COMP_USU_INDOPER", string.Format
                (@"CREATE NONCLUSTERED INDEX [IDX_COMP_USU_INDOPER] ON [{0}]..[{1}] 
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC,
	                                [IndOper] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]", this.DBName, this.TableName));

            // Key order matters for seeks: this index serves filters on ObjType alone or on
            // ObjType with DocEntry. Likewise, the first index serves Computador alone, Computador
            // with Usuario, or all three columns; neither helps a filter that skips the leading
            // column. With DROP_EXISTING = OFF, running either statement when an index of that
            // name already exists raises an error, and ON [PRIMARY] needs that filegroup in the
            // target database.
            oRetorno.Add("IDX_OBJTYPE_DOCENTRY", string.Format
                (@"CREATE NONCLUSTERED INDEX [IDX_OBJTYPE_DOCENTRY] ON [{0}]..[{1}] 
                                (
	                                	[ObjType] ASC,
	                                    [DocEntry] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]", this.DBName, this.TableName));

            // Returns exactly two entries. Dictionary makes no promise about enumeration order, so
            // neither statement should depend on the other having run first.
            return oRetorno;
        }
    }
}
