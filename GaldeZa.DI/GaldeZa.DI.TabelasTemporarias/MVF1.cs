/*
 * Declares the MVF1 table by deriving from TaxOneTabelaTemporaria and listing one private
 * TableAdapterField per column. Each field pairs a column name from the nested FieldsName struct
 * with either a maximum length or a DbType, and some decimals also get a precision and a scale.
 * The constructor passes "MVF1" to the base class, and the base supplies DBName and TableName.
 * Through ICreateIndex, GetQueryForCreateIndex builds three SQL Server CREATE INDEX statements
 * from those two base values and returns them keyed by index name. The column names inside that
 * SQL are literal text, so renaming a FieldsName value also means editing the index statements.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    /// <summary>
    /// Implements ICreateIndex so index statements can be obtained for this table. The columns
    /// themselves are declared only through the TableAdapterField fields below and the names in
    /// FieldsName.
    /// </summary>
    public class MVF1 : TaxOneTabelaTemporaria, ICreateIndex
    {
        #region Campos Relativos a Tabela do SAP

        /// <summary>
        /// These two constants are passed together after DbType.Decimal to the columns that get an
        /// explicit size: 20 as the first extra argument and 6 as the second. Decimal fields
        /// created without them receive only DbType.Decimal.
        /// </summary>
        private const Int32 iDecimalPrecionHana = 20;
        private const Int32 iDecimalScale = 6;

        /// <summary>
        /// The third constructor argument is either an int or a DbType. An int such as 100 here
        /// gives a text width, while a DbType such as Int32 on the next line fixes a numeric or
        /// boolean type instead. The middle argument is null for every field in this class.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// A width of 1 holds the single-letter operation flag. This column is also the third key
        /// of IDX_COMP_USU_INDOPER.
        /// </summary>
        private TableAdapterField m_IndOper = new TableAdapterField(FieldsName.IndOper, null, 1);
        /// <summary>
        /// The member is named BaseObType, but the column string it resolves to is "BaseObjType".
        /// This column is typed Int64, while ObjType below is text of width 40.
        /// </summary>
        private TableAdapterField m_BaseObjType = new TableAdapterField(FieldsName.BaseObType, null, DbType.Int64);
        private TableAdapterField m_BaseDocEntry = new TableAdapterField(FieldsName.BaseDocEntry, null, DbType.Int32);
        private TableAdapterField m_BaseLineNum = new TableAdapterField(FieldsName.BaseLineNum, null, DbType.Int32);
        /// <summary>
        /// ObjType and DocEntry are the two keys of IDX_OBJTYPE_DOCENTRY, in that order.
        /// </summary>
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.Objtype, null, 40);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private TableAdapterField m_Linenum = new TableAdapterField(FieldsName.Linenum, null, DbType.Int32);
        private TableAdapterField m_TreeType = new TableAdapterField(FieldsName.TreeType, null, 1);
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, null, 60);
        private TableAdapterField m_Dscription = new TableAdapterField(FieldsName.Dscription, null, 200);
        private TableAdapterField m_UnitMsr = new TableAdapterField(FieldsName.UnitMsr, null, 100);
        private TableAdapterField m_NameUntMsr = new TableAdapterField(FieldsName.NameUntMsr, null, 100);
        /// <summary>
        /// Quantity uses plain DbType.Decimal. Price on the next line adds the 20/6 arguments, so
        /// the two columns are declared with different decimal settings.
        /// </summary>
        private TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, null, DbType.Decimal);
        private TableAdapterField m_Price = new TableAdapterField(FieldsName.Price, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        /// <summary>
        /// DiscPrcntLine, VlDesconto and VlAcrescimo are declared with plain DbType.Decimal,
        /// without the 20/6 arguments used on PriceBefDi.
        /// </summary>
        private TableAdapterField m_DiscPrcntLine = new TableAdapterField(FieldsName.DiscPrcntLine, null, DbType.Decimal);
        private TableAdapterField m_PriceBefDi = new TableAdapterField(FieldsName.PriceBefDi, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_VlDesconto = new TableAdapterField(FieldsName.VlDesconto, null, DbType.Decimal);
        private TableAdapterField m_VlAcrescimo = new TableAdapterField(FieldsName.VlAcrescimo, null, DbType.Decimal);
        private TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, null, 16);
        private TableAdapterField m_Usage = new TableAdapterField(FieldsName.Usage, null, DbType.Int32);
        private TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, null, 16);
        private TableAdapterField m_CFOPCode = new TableAdapterField(FieldsName.CFOPCode, null, 12);
        private TableAdapterField m_CSTCode = new TableAdapterField(FieldsName.CSTCode, null, 12);
        private TableAdapterField m_CSTfIPI = new TableAdapterField(FieldsName.CSTfIPI, null, 4);
        private TableAdapterField m_CSTfPIS = new TableAdapterField(FieldsName.CSTfPIS, null, 4);
        private TableAdapterField m_CSTfCOFINS = new TableAdapterField(FieldsName.CSTfCOFINS, null, 4);
        /// <summary>
        /// LineTotal gets the explicit 20/6 decimal arguments here, while the LineTotal column of
        /// MVF2 is declared with plain DbType.Decimal.
        /// </summary>
        private TableAdapterField m_LineTotal = new TableAdapterField(FieldsName.LineTotal, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_InvntSttus = new TableAdapterField(FieldsName.InvntSttus, null, 1);
        private TableAdapterField m_TaxOnly = new TableAdapterField(FieldsName.TaxOnly, null, 1);
        private TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, null, 30);
        /// <summary>
        /// The five OcrCode columns share a width of 20 and differ only by their suffix.
        /// </summary>
        private TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, null, 20);
        private TableAdapterField m_OcrCode2 = new TableAdapterField(FieldsName.OcrCode2, null, 20);
        private TableAdapterField m_OcrCode3 = new TableAdapterField(FieldsName.OcrCode3, null, 20);
        private TableAdapterField m_OcrCode4 = new TableAdapterField(FieldsName.OcrCode4, null, 20);
        private TableAdapterField m_OcrCode5 = new TableAdapterField(FieldsName.OcrCode5, null, 20);
        private TableAdapterField m_DimensaoFiscalDescricao = new TableAdapterField(FieldsName.DimensaoFiscalDescricao, null, 30);
        private TableAdapterField m_StockPrice = new TableAdapterField(FieldsName.StockPrice, null, DbType.Decimal);
        /// <summary>
        /// The field is named m_PosTax, but it maps to the FieldsName.PostTax constant, whose
        /// column text is "PostTax".
        /// </summary>
        private TableAdapterField m_PosTax = new TableAdapterField(FieldsName.PostTax, null, 1);
        private TableAdapterField m_NumPerMsr = new TableAdapterField(FieldsName.NumPerMsr, null, DbType.Decimal);
        private TableAdapterField m_MovimentoFisico = new TableAdapterField(FieldsName.MovimentoFisico, null, DbType.Int32);
        private TableAdapterField m_InvQty = new TableAdapterField(FieldsName.InvQty, null, DbType.Decimal);
        /// <summary>
        /// The field is named m_DocCur, but the column it declares comes from FieldsName.Currency,
        /// so the column is "Currency".
        /// </summary>
        private TableAdapterField m_DocCur = new TableAdapterField(FieldsName.Currency, null, 20);
        private TableAdapterField m_ThirdParty = new TableAdapterField(FieldsName.ThirdParty, null, 1);
        private TableAdapterField m_CodigoInfAdicional = new TableAdapterField(FieldsName.CodigoInfAdicional, null, 40);
        private TableAdapterField m_TipoMedicamento = new TableAdapterField(FieldsName.TipoMedicamento, null, 10);
        /// <summary>
        /// This column and FreeChrgBP are the only ones declared with DbType.Boolean. All other
        /// flag-like columns, such as TaxOnly or ThirdParty, are text of width 1.
        /// </summary>
        private TableAdapterField m_ItemServico = new TableAdapterField(FieldsName.ItemServico, null, DbType.Boolean);
        private TableAdapterField m_CodigoAuxiliar = new TableAdapterField(FieldsName.CodigoAuxiliar, null, 100);
        private TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, null, 40);
        private TableAdapterField m_FreeChrgBP = new TableAdapterField(FieldsName.FreeChrgBP, null, DbType.Boolean);
        private TableAdapterField m_ItmsGrpNam = new TableAdapterField(FieldsName.ItmsGrpNam, null, 200);
        private TableAdapterField m_ValorDoPmc = new TableAdapterField(FieldsName.ValorDoPmc, null, DbType.Decimal);
        private TableAdapterField m_EXTIPI = new TableAdapterField(FieldsName.EXTIPI, null, 3);
        private TableAdapterField m_CodigoCest = new TableAdapterField(FieldsName.CodigoCest, null, 9);
        private TableAdapterField m_ItemKit = new TableAdapterField(FieldsName.ItemKit, null, 2);
        private TableAdapterField m_CodigoServicoFederal = new TableAdapterField(FieldsName.CodigoServicoFederal, null, 11);
        /// <summary>
        /// Despite its Ind prefix, this column is text of width 11, not a single-character flag.
        /// </summary>
        private TableAdapterField m_IndCreditoEst = new TableAdapterField(FieldsName.IndCreditoEst, null, 11);
        /// <summary>
        /// Every ST and effective ICMS emission value from here to ValorICMSEfetivoEmissao is a
        /// decimal with the 20/6 arguments. The fields use the *Emissao names from FieldsName.
        /// </summary>
        private TableAdapterField m_BaseICMSSTEmissao = new TableAdapterField(FieldsName.BaseICMSSTEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_pSTEmissao = new TableAdapterField(FieldsName.pSTEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_ICMSSTRetEmissao = new TableAdapterField(FieldsName.ICMSSTRetEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_ICMSSubSTEmissao = new TableAdapterField(FieldsName.ICMSSubSTEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_BaseICMSEfetivoEmissao = new TableAdapterField(FieldsName.BaseICMSEfetivoEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_AliqICMSEfetivoEmissao = new TableAdapterField(FieldsName.AliqICMSEfetivoEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_ValorICMSEfetivoEmissao = new TableAdapterField(FieldsName.ValorICMSEfetivoEmissao, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_TipoServReinf = new TableAdapterField(FieldsName.TipoServReinf, null, 10);
        private TableAdapterField m_CodNatRendItem = new TableAdapterField(FieldsName.CodNatRendItem, null, 100);
        private TableAdapterField m_IVAST = new TableAdapterField(FieldsName.IVAST, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_CampoDeNaturezaITM = new TableAdapterField(FieldsName.CampoDeNaturezaITM, null, 60);
        private TableAdapterField m_ProjetoItem = new TableAdapterField(FieldsName.ProjetoItem, null, 50);
        private TableAdapterField m_CodClassificacaoItem = new TableAdapterField(FieldsName.CodClassificacaoItem, null, 20);
        private TableAdapterField m_SujeitoIrf = new TableAdapterField(FieldsName.SujeitoIrf, null, 1);
        private TableAdapterField m_PorcentagemDescontoLinha = new TableAdapterField(FieldsName.PorcentagemDescontoLinha, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_AgrupadorE115 = new TableAdapterField(FieldsName.AgrupadorE115, null, 20);
        /// <summary>
        /// The four U_TX_ columns and CSTfCBS are all text of width 20.
        /// </summary>
        private TableAdapterField m_U_TX_cclastr = new TableAdapterField(FieldsName.U_TX_cclastr, null, 20);
        private TableAdapterField m_U_TX_cclastrItem = new TableAdapterField(FieldsName.U_TX_cclastrItem, null, 20);
        private TableAdapterField m_U_TX_cclastrreg = new TableAdapterField(FieldsName.U_TX_cclastrreg, null, 20);
        private TableAdapterField m_U_TX_cclastrregItem = new TableAdapterField(FieldsName.U_TX_cclastrregItem, null, 20);
        private TableAdapterField m_CSTfCBS = new TableAdapterField(FieldsName.CSTfCBS, null, 20);

        /// <summary>
        /// Holds the column names as static readonly strings, not const. Code that reads them gets
        /// the value at run time rather than a copy compiled into the calling assembly. Each field
        /// above takes its name from here, so changing a value here renames the declared column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndOper = "IndOper"; // Indicador de operação de entrada ou saída. E - Entrada S - Saída.
            /// <summary>
            /// The member is spelled BaseObType, while its value is "BaseObjType". Code that looks
            /// the column up by text must use the value, not the member name.
            /// </summary>
            public static readonly string BaseObType = "BaseObjType";
            public static readonly string BaseDocEntry = "BaseDocEntry";
            public static readonly string BaseLineNum = "BaseLineNum";
            public static readonly string Objtype = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Linenum = "Linenum";
            public static readonly string TreeType = "TreeType";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Dscription = "Dscription";
            public static readonly string UnitMsr = "UnitMsr";
            public static readonly string NameUntMsr = "NameUntMsr";
            public static readonly string Quantity = "Quantity";
            public static readonly string Price = "Price";
            public static readonly string DiscPrcntLine = "DiscPrcntLine";
            public static readonly string PriceBefDi = "PriceBefDi";
            public static readonly string VlDesconto = "VlDesconto";
            public static readonly string VlAcrescimo = "VlAcrescimo";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string Usage = "Usage";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string CFOPCode = "CFOPCode";
            public static readonly string CSTCode = "CSTCode";
            public static readonly string CSTfIPI = "CSTfIPI";
            public static readonly string CSTfPIS = "CSTfPIS";
            public static readonly string CSTfCOFINS = "CSTfCOFINS";
            public static readonly string LineTotal = "LineTotal";
            public static readonly string InvntSttus = "InvntSttus";
            public static readonly string TaxOnly = "TaxOnly";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string OcrCode = "OcrCode";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string DimensaoFiscalDescricao = "DimensaoFiscalDescricao";
            public static readonly string StockPrice = "StockPrice";
            public static readonly string PostTax = "PostTax";
            public static readonly string NumPerMsr = "NumPerMsr";
            public static readonly string MovimentoFisico = "MovimentoFisico";
            public static readonly string InvQty = "InvQty";
            public static readonly string Currency = "Currency";
            public static readonly string ThirdParty = "ThirdParty";
            public static readonly string CodigoInfAdicional = "CodigoInfAdicional";
            public static readonly string TipoMedicamento = "TipoMedicamento";
            public static readonly string ItemServico = "ItemServico";
            public static readonly string CodigoAuxiliar = "CodigoAuxiliar";
            public static readonly string Ncm = "Ncm";
            public static readonly string FreeChrgBP = "FreeChrgBP";
            public static readonly string ItmsGrpNam = "ItmsGrpNam";
            public static readonly string ValorDoPmc = "ValorDoPmc";
            public static readonly string EXTIPI = "EXTIPI";
            public static readonly string CodigoCest = "CodigoCest";
            public static readonly string ItemKit = "ItemKit";
            public static readonly string CodigoServicoFederal = "CodigoServicoFederal";
            public static readonly string IndCreditoEst = "IndCreditoEst";
            public static readonly string BaseICMSSTEmissao = "BaseICMSSTEmissao";
            public static readonly string pSTEmissao = "pSTEmissao";
            public static readonly string ICMSSTRetEmissao = "ICMSSTRetEmissao";
            public static readonly string ICMSSubSTEmissao = "ICMSSubSTEmissao";
            public static readonly string BaseICMSEfetivo = "BaseICMSEfetivo";
            public static readonly string AliqICMSEfetivo = "AliqICMSEfetivo";
            public static readonly string ValorICMSEfetivo = "ValorICMSEfetivo";
            public static readonly string BaseICMSEfetivoEmissao = "BaseICMSEfetivoEmissao";
            public static readonly string AliqICMSEfetivoEmissao = "AliqICMSEfetivoEmissao";
            public static readonly string ValorICMSEfetivoEmissao = "ValorICMSEfetivoEmissao";
            public static readonly string TipoServReinf = "TipoServReinf";
            public static readonly string CodNatRendItem = "CodNatRendItem";
            public static readonly string IVAST = "IVAST";
            public static readonly string CampoDeNaturezaITM = "CampoDeNaturezaITM";
            public static readonly string ProjetoItem = "ProjetoItem";
            public static readonly string CodClassificacaoItem = "CodClassificacaoItem";
            public static readonly string SujeitoIrf = "SujeitoIrf";
            public static readonly string PorcentagemDescontoLinha = "PorcentagemDescontoLinha";
            public static readonly string AgrupadorE115 = "AgrupadorE115";
            public static readonly string U_TX_cclastr = "U_TX_cclastr";
            public static readonly string U_TX_cclastrItem = "U_TX_cclastrItem";
            public static readonly string U_TX_cclastrreg = "U_TX_cclastrreg";
            public static readonly string U_TX_cclastrregItem = "U_TX_cclastrregItem";
            public static readonly string CSTfCBS = "CSTfCBS";

        }

        #endregion

        /// <summary>
        /// Passes the table name "MVF1" and false to the TaxOneTabelaTemporaria constructor. No
        /// other setup happens here, and the fields above are initialised by their own
        /// declarations.
        /// </summary>
        public MVF1() : base("MVF1", false) { }

        /// <summary>
        /// Builds every index statement on each call from the current base.DBName and
        /// base.TableName and returns a new dictionary. Changing either base value before the call
        /// changes the SQL that comes back.
        /// </summary>
        public Dictionary<string, string> GetQueryForCreateIndex()
        {
            // string.Format puts DBName in {0} and TableName in {1}. In [db]..[table], the empty
            // middle part means the default schema. Column order matters for seeks: a filter on
            // Computador, or on Computador and Usuario, can use this index, while a filter on
            // Usuario alone cannot seek on it. With DROP_EXISTING = OFF, running this against a
            // table that already has the index raises an error instead of replacing it.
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

            // This index is keyed on ObjType and then DocEntry, so lookups of one document's rows
            // by type and entry can seek on it. It uses the same WITH options and filegroup as the
            // first index.
            string createIndex2 = string.Format(
                    @"CREATE NONCLUSTERED INDEX [IDX_OBJTYPE_DOCENTRY] ON [{0}]..[{1}] 
                                (
	                                	[ObjType] ASC,
	                                    [DocEntry] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]",
                                base.DBName,
                                base.TableName);

            // This statement keys on TreeType and carries Price as an included column, so a query
            // filtering on TreeType that reads only Price can be answered from the index alone. It
            // has no WITH or ON clause, so SQL Server defaults apply.
            string createIndex3 = string.Format(
                @"CREATE NONCLUSTERED INDEX [IDX_MVF1_TreeType_Price] ON [{0}]..[{1}] 
                                ([TreeType]) INCLUDE ([Price])",
                                base.DBName,
                                base.TableName);

            // Each key repeats the index name written in its SQL, so a key and its statement must
            // be edited together. A repeated key in this initializer would throw ArgumentException
            // when the dictionary is built.
            return new Dictionary<string, string>()
            {
                // Valor devera ser a query para criação do indice.
                { "IDX_COMP_USU_INDOPER", createIndex1 },
                { "IDX_OBJTYPE_DOCENTRY", createIndex2 },
                { "IDX_MVF1_TreeType_Price", createIndex3 }
            };
        }
    }
}
