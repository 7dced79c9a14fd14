/*
 * Declares the column layouts of five tables. Each layout is a class whose private fields build
 * one TableAdapterField per column, and whose constructor passes the table name and false to its
 * base class. Column names come from a nested FieldsName struct of static strings, so other code
 * can name a column with the same text its field was built with. Three classes derive from
 * TaxOneTabelaTemporaria and two from TableAdapter. Apart from their constructors, none of them
 * declares any methods.
 */
using Obberel.DI;
using System;
using System.Data;
using Obberel.Framework;
using GaldeZa.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    #region "[RelatorioFustFunttel]"
    /// <summary>
    /// Tabela temporária do relatório de FUST FUNTTEL
    /// </summary>
    public class RelatorioFustFunttel : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// Holds the table name separately from the fields. It is the only class here that does so;
        /// the other four classes pass their table name to the base constructor as a string
        /// literal.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// The constructor at the end of this class reads this value, so changing the text
            /// changes the table name handed to TaxOneTabelaTemporaria. The text equals the class
            /// name.
            /// </summary>
            public static readonly string TableName = "RelatorioFustFunttel";
        }
        /// <summary>
        /// Each value equals its member name, so FieldsName.CNPJ yields "CNPJ". The members are
        /// static readonly rather than const, so they are read at run time and not copied into
        /// calling code. They fall into blocks: three leading columns, company data, document
        /// header, item, tax triples and accounts.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            /// <summary>
            /// This class spells the column "EntidadeId", while RetencoesDirf, RetencoesPisCofins
            /// and Unidades use "Entidade". Code that filters several of these tables must use each
            /// class's own FieldsName.
            /// </summary>
            public static readonly string EntidadeId = "EntidadeId";

            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string UF = "UF";

            public static readonly string DocEntry = "DocEntry";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string DocDate = "DocDate";
            public static readonly string DocType = "DocType";
            public static readonly string Serial = "Serial";
            public static readonly string Serie = "Serie";
            public static readonly string Model = "Model";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string ValorDesconto = "ValorDesconto";
            public static readonly string Situacao = "Situacao";
            public static readonly string DescricaoSituacao = "DescricaoSituacao";

            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";

            /// <summary>
            /// For each of ICMS, PIS, COFINS, FUST and FUNTTEL there is a Base, Aliq and Valor
            /// entry, always in that order.
            /// </summary>
            public static readonly string BaseICMS = "BaseICMS";
            public static readonly string AliqICMS = "AliqICMS";
            public static readonly string ValorICMS = "ValorICMS";
            public static readonly string BasePIS = "BasePIS";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string BaseCOFINS = "BaseCOFINS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string BaseFUST = "BaseFUST";
            public static readonly string AliqFUST = "AliqFUST";
            public static readonly string ValorFUST = "ValorFUST";
            public static readonly string BaseFUNTTEL = "BaseFUNTTEL";
            public static readonly string AliqFUNTTEL = "AliqFUNTTEL";
            public static readonly string ValorFUNTTEL = "ValorFUNTTEL";

            /// <summary>
            /// AccountCode stands alone, followed by one account column per tax for ICMS, PIS and
            /// COFINS only. FUST and FUNTTEL have no account columns.
            /// </summary>
            public static readonly string AccountCode = "AccountCode";
            public static readonly string ContaContabilICMS = "ContaContabilICMS";
            public static readonly string ContaContabilPIS = "ContaContabilPIS";
            public static readonly string ContaContabilCOFINS = "ContaContabilCOFINS";
        }

        // Declare os campos da tabela
        private Obberel.DI.TableAdapterField _Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        /// <summary>
        /// Together with Computador just above, which is built with the integer 100 and no DbType,
        /// these give the three leading columns. Usuario and the entity column are Int32. Every
        /// field in this file passes null as its second argument.
        /// </summary>
        private Obberel.DI.TableAdapterField _Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField _Entidade = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, null, DbType.Int32);


        /// <summary>
        /// Company columns are built with integers and no DbType: 100 for RazaoSocial, 20 for CNPJ
        /// and 4 for UF.
        /// </summary>
        private Obberel.DI.TableAdapterField _RazaoSocial = new Obberel.DI.TableAdapterField(FieldsName.RazaoSocial, null, 100);
        private Obberel.DI.TableAdapterField _CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, null, 20);
        private Obberel.DI.TableAdapterField _UF = new Obberel.DI.TableAdapterField(FieldsName.UF, null, 4);

        /// <summary>
        /// In the document block, DocEntry, DocType and Serial are Int32 and DocDate is DateTime.
        /// Serie, Model, Situacao and the description are built with plain integers (5, 10, 10,
        /// 50).
        /// </summary>
        private Obberel.DI.TableAdapterField _DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private Obberel.DI.TableAdapterField _CardCode = new Obberel.DI.TableAdapterField(FieldsName.CardCode, null, 20);
        private Obberel.DI.TableAdapterField _CardName = new Obberel.DI.TableAdapterField(FieldsName.CardName, null, 100);
        private Obberel.DI.TableAdapterField _DocDate = new Obberel.DI.TableAdapterField(FieldsName.DocDate, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField _DocType = new Obberel.DI.TableAdapterField(FieldsName.DocType, null, DbType.Int32);
        private Obberel.DI.TableAdapterField _Serial = new Obberel.DI.TableAdapterField(FieldsName.Serial, null, DbType.Int32);
        private Obberel.DI.TableAdapterField _Serie = new Obberel.DI.TableAdapterField(FieldsName.Serie, null, 5);
        private Obberel.DI.TableAdapterField _Model = new Obberel.DI.TableAdapterField(FieldsName.Model, null, 10);
        /// <summary>
        /// Every decimal field in this class passes the pair 18, 2 after DbType.Decimal.
        /// RetencoesDirf and RetencoesPisCofins pass 19, 2 for their decimals, so the same kind of
        /// amount is declared differently across these tables.
        /// </summary>
        private Obberel.DI.TableAdapterField _ValorContabil = new Obberel.DI.TableAdapterField(FieldsName.ValorContabil, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorDesconto = new Obberel.DI.TableAdapterField(FieldsName.ValorDesconto, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _Situacao = new Obberel.DI.TableAdapterField(FieldsName.Situacao, null, 10);
        private Obberel.DI.TableAdapterField _DescricaoSituacao = new Obberel.DI.TableAdapterField(FieldsName.DescricaoSituacao, null, 50);

        /// <summary>
        /// ItemCode uses 20, like CardCode, and ItemName uses 200, twice the 100 given to CardName.
        /// </summary>
        private Obberel.DI.TableAdapterField _ItemCode = new Obberel.DI.TableAdapterField(FieldsName.ItemCode, null, 20);
        private Obberel.DI.TableAdapterField _ItemName = new Obberel.DI.TableAdapterField(FieldsName.ItemName, null, 200);

        /// <summary>
        /// Aliq fields get the same DbType.Decimal, 18, 2 declaration as the base and value fields
        /// beside them; no separate precision is used for them.
        /// </summary>
        private Obberel.DI.TableAdapterField _BaseICMS = new Obberel.DI.TableAdapterField(FieldsName.BaseICMS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _AliqICMS = new Obberel.DI.TableAdapterField(FieldsName.AliqICMS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorICMS = new Obberel.DI.TableAdapterField(FieldsName.ValorICMS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _BasePIS = new Obberel.DI.TableAdapterField(FieldsName.BasePIS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _AliqPIS = new Obberel.DI.TableAdapterField(FieldsName.AliqPIS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorPIS = new Obberel.DI.TableAdapterField(FieldsName.ValorPIS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _BaseCOFINS = new Obberel.DI.TableAdapterField(FieldsName.BaseCOFINS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _AliqCOFINS = new Obberel.DI.TableAdapterField(FieldsName.AliqCOFINS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorCOFINS = new Obberel.DI.TableAdapterField(FieldsName.ValorCOFINS, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _BaseFUST = new Obberel.DI.TableAdapterField(FieldsName.BaseFUST, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _AliqFUST = new Obberel.DI.TableAdapterField(FieldsName.AliqFUST, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorFUST = new Obberel.DI.TableAdapterField(FieldsName.ValorFUST, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _BaseFUNTTEL = new Obberel.DI.TableAdapterField(FieldsName.BaseFUNTTEL, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _AliqFUNTTEL = new Obberel.DI.TableAdapterField(FieldsName.AliqFUNTTEL, null, DbType.Decimal, 18, 2);
        private Obberel.DI.TableAdapterField _ValorFUNTTEL = new Obberel.DI.TableAdapterField(FieldsName.ValorFUNTTEL, null, DbType.Decimal, 18, 2);

        /// <summary>
        /// AccountCode is built with 30, while the three per-tax account fields below use 50.
        /// </summary>
        private Obberel.DI.TableAdapterField _AccountCode = new Obberel.DI.TableAdapterField(FieldsName.AccountCode, null, 30);
        private Obberel.DI.TableAdapterField _ContaContabilICMS = new Obberel.DI.TableAdapterField(FieldsName.ContaContabilICMS, null, 50);
        private Obberel.DI.TableAdapterField _ContaContabilPIS = new Obberel.DI.TableAdapterField(FieldsName.ContaContabilPIS, null, 50);
        private Obberel.DI.TableAdapterField _ContaContabilCOFINS = new Obberel.DI.TableAdapterField(FieldsName.ContaContabilCOFINS, null, 50);

        // Definição da tabela
        public RelatorioFustFunttel() : base(Definition.TableName, false) { }
    }

    #endregion

    #region "[RetencoesDirf]"
    /// <summary>
    /// Tabela temporária das retenções que são levadas para a DIRF
    /// </summary>
    public class RetencoesDirf : TaxOneTabelaTemporaria
    {

        /// <summary>
        /// This class has no Definition struct; its constructor passes the literal "RetencoesDirf".
        /// The column text "Cardcode" has a lowercase c, unlike "CardCode" in RelatorioFustFunttel,
        /// and it must be used exactly as written.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string Cardcode = "Cardcode";
            public static readonly string CardName = "CardName";

            /// <summary>
            /// Pagador and TipoRendimento are built with 6, IndicadorNatureza, IndNatRec and IndDec
            /// with 4, and Pais with 3.
            /// </summary>
            public static readonly string Pagador = "Pagador";
            public static readonly string IndicadorNatureza = "IndicadorNatureza";
            public static readonly string DtRetencao = "DtRetencao";
            /// <summary>
            /// The column text is "BaseIr" and "TotalIr" here, but "BaseRet" and "TotalRet" in
            /// RetencoesPisCofins. A query written for one table will not find these columns by the
            /// other table's names.
            /// </summary>
            public static readonly string BaseIr = "BaseIr";
            public static readonly string TotalIr = "TotalIr";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string IndNatRec = "IndNatRec";
            /// <summary>
            /// CNPJ, CPF and IdEstrangeiro are three separate columns, each built with 200.
            /// </summary>
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string IdEstrangeiro = "IdEstrangeiro";

            public static readonly string IndDec = "IndDec";
            public static readonly string PrjCode = "PrjCode";
            public static readonly string TipoRendimento = "TipoRendimento";
            public static readonly string Pais = "Pais";
        }

        // Declare os campos da tabela
        private Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        /// <summary>
        /// Usuario, Entidade, ObjType, DocEntry and Serial are all Int32 here. RetencoesPisCofins
        /// declares Serial differently.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Serial = new Obberel.DI.TableAdapterField(FieldsName.Serial, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Cardcode = new Obberel.DI.TableAdapterField(FieldsName.Cardcode, null, 100);
        private Obberel.DI.TableAdapterField m_CardName = new Obberel.DI.TableAdapterField(FieldsName.CardName, null, 200);

        private Obberel.DI.TableAdapterField m_Pagador = new Obberel.DI.TableAdapterField(FieldsName.Pagador, null, 6);
        private Obberel.DI.TableAdapterField m_IndicadorNatureza = new Obberel.DI.TableAdapterField(FieldsName.IndicadorNatureza, null, 4);
        private Obberel.DI.TableAdapterField m_DtRetencao = new Obberel.DI.TableAdapterField(FieldsName.DtRetencao, null, DbType.DateTime);
        /// <summary>
        /// The member is named m_BaseRet, but its column comes from FieldsName.BaseIr, so the
        /// column is "BaseIr". The same applies to m_TotalRet and "TotalIr" on the next line: the
        /// FieldsName text sets the column, not the member name.
        /// </summary>
        private Obberel.DI.TableAdapterField m_BaseRet = new Obberel.DI.TableAdapterField(FieldsName.BaseIr, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_TotalRet = new Obberel.DI.TableAdapterField(FieldsName.TotalIr, null, DbType.Decimal, 19, 2);
        /// <summary>
        /// CodigoReceita is built with 20 in both retention tables.
        /// </summary>
        private Obberel.DI.TableAdapterField m_CodigoReceita = new Obberel.DI.TableAdapterField(FieldsName.CodigoReceita, null, 20);
        private Obberel.DI.TableAdapterField m_IndNatRec = new Obberel.DI.TableAdapterField(FieldsName.IndNatRec, null, 4);
        private Obberel.DI.TableAdapterField m_CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, null, 200);
        private Obberel.DI.TableAdapterField m_CPF = new Obberel.DI.TableAdapterField(FieldsName.CPF, null, 200);
        private Obberel.DI.TableAdapterField m_IdEstrangeiro = new Obberel.DI.TableAdapterField(FieldsName.IdEstrangeiro, null, 200);

        private Obberel.DI.TableAdapterField m_IndDec = new Obberel.DI.TableAdapterField(FieldsName.IndDec, null, 4);
        /// <summary>
        /// PrjCode is built with 100 in both retention tables.
        /// </summary>
        private Obberel.DI.TableAdapterField m_PrjCode = new Obberel.DI.TableAdapterField(FieldsName.PrjCode, null, 100);
        private Obberel.DI.TableAdapterField m_TipoRendimento = new Obberel.DI.TableAdapterField(FieldsName.TipoRendimento, null, 6);
        /// <summary>
        /// Pais is built with 3, the smallest integer passed in this class.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Pais = new Obberel.DI.TableAdapterField(FieldsName.Pais, null, 3);

        // Definição da tabela
        public RetencoesDirf() : base("RetencoesDirf", false) { }
    }
    #endregion

    #region "[RetencoesPisCofins]"
    /// <summary>
    /// Tabela temporária dos valores retidos da DIRF que são levados para a DCTF 
    /// </summary>
    public class RetencoesPisCofins : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// Compared with RetencoesDirf, this layout adds RazaoSocial and the four VLRet columns. It
        /// leaves out Pagador, CPF, IdEstrangeiro, TipoRendimento and Pais, and names the amount
        /// columns BaseRet and TotalRet.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            /// <summary>
            /// RazaoSocial is built with 100, the same as in RelatorioFustFunttel.
            /// </summary>
            public static readonly string RazaoSocial = "RazaoSocial";

            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string Cardcode = "Cardcode";
            public static readonly string CardName = "CardName";

            public static readonly string IndicadorNatureza = "IndicadorNatureza";
            public static readonly string DtRetencao = "DtRetencao";
            public static readonly string BaseRet = "BaseRet";
            public static readonly string TotalRet = "TotalRet";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string IndNatRec = "IndNatRec";
            public static readonly string CNPJ = "CNPJ";

            /// <summary>
            /// These are four decimal columns for PIS, COFINS, CSLL and IR, stored beside the
            /// BaseRet and TotalRet pair.
            /// </summary>
            public static readonly string VLRetPis = "VLRetPis";
            public static readonly string VLRetCofins = "VLRetCofins";
            public static readonly string VLRetCsll = "VLRetCsll";
            public static readonly string VLRetIr = "VLRetIr";

            public static readonly string IndDec = "IndDec";
            public static readonly string PrjCode = "PrjCode";
        }

        // Declare os campos da tabela
        private Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        private Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// RazaoSocial follows the three leading columns here, just as the company block follows
        /// them in RelatorioFustFunttel.
        /// </summary>
        private Obberel.DI.TableAdapterField m_RazaoSocial = new Obberel.DI.TableAdapterField(FieldsName.RazaoSocial, null, 100);

        private Obberel.DI.TableAdapterField m_ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        /// <summary>
        /// Serial is built here with the integer 30 and no DbType, while RetencoesDirf declares
        /// Serial as DbType.Int32. Data moved between the two tables meets different declarations
        /// for the same column name.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Serial = new Obberel.DI.TableAdapterField(FieldsName.Serial, null, 30);
        private Obberel.DI.TableAdapterField m_Cardcode = new Obberel.DI.TableAdapterField(FieldsName.Cardcode, null, 100);
        private Obberel.DI.TableAdapterField m_CardName = new Obberel.DI.TableAdapterField(FieldsName.CardName, null, 200);

        private Obberel.DI.TableAdapterField m_IndicadorNatureza = new Obberel.DI.TableAdapterField(FieldsName.IndicadorNatureza, null, 4);
        private Obberel.DI.TableAdapterField m_DtRetencao = new Obberel.DI.TableAdapterField(FieldsName.DtRetencao, null, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_BaseRet = new Obberel.DI.TableAdapterField(FieldsName.BaseRet, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_TotalRet = new Obberel.DI.TableAdapterField(FieldsName.TotalRet, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_CodigoReceita = new Obberel.DI.TableAdapterField(FieldsName.CodigoReceita, null, 20);
        private Obberel.DI.TableAdapterField m_IndNatRec = new Obberel.DI.TableAdapterField(FieldsName.IndNatRec, null, 4);
        /// <summary>
        /// CNPJ is built with 200 here and in RetencoesDirf, but with 20 in RelatorioFustFunttel.
        /// </summary>
        private Obberel.DI.TableAdapterField m_CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, null, 200);

        /// <summary>
        /// All four VLRet fields pass DbType.Decimal, 19, 2, matching BaseRet and TotalRet above.
        /// </summary>
        private Obberel.DI.TableAdapterField m_VLRetPis = new Obberel.DI.TableAdapterField(FieldsName.VLRetPis, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_VLRetCofins = new Obberel.DI.TableAdapterField(FieldsName.VLRetCofins, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_VLRetCsll = new Obberel.DI.TableAdapterField(FieldsName.VLRetCsll, null, DbType.Decimal, 19, 2);
        private Obberel.DI.TableAdapterField m_VLRetIr = new Obberel.DI.TableAdapterField(FieldsName.VLRetIr, null, DbType.Decimal, 19, 2);

        private Obberel.DI.TableAdapterField m_IndDec = new Obberel.DI.TableAdapterField(FieldsName.IndDec, null, 4);
        private Obberel.DI.TableAdapterField m_PrjCode = new Obberel.DI.TableAdapterField(FieldsName.PrjCode, null, 100);

        // Definição da tabela
        public RetencoesPisCofins() : base("RetencoesPisCofins", false) { }
    }
    #endregion

    #region "[LVE_BSB]"
    /// <summary>
    /// Tabela de informações compl. de registros (Geração do LVE_BSB[ISS])
    /// </summary>
    public class LVE_BSB : TableAdapter
    {
        /// <summary>
        /// Unlike the first three classes, LVE_BSB derives directly from TableAdapter, not
        /// TaxOneTabelaTemporaria. Its layout starts with Seq and has Computador and Usuario but no
        /// entity column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Seq = "Seq";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string InfCompl = "InfCompl";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocRef = "DocRef";
            public static readonly string Bloco = "Bloco";
            public static readonly string Registro = "Registro";
            public static readonly string Conteudo = "Conteudo";
        }

        // Declare os campos da tabela
        private Obberel.DI.TableAdapterField m_Seq = new Obberel.DI.TableAdapterField(FieldsName.Seq, null, DbType.Int32);
        /// <summary>
        /// Computador is built with 200 here, but with 100 in every other class of this file.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 200);
        private Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_InfCompl = new Obberel.DI.TableAdapterField(FieldsName.InfCompl, null, 4000);
        /// <summary>
        /// ObjType is built here with 4000 and no DbType, while both retention tables declare
        /// ObjType as Int32. All six fields from InfCompl through Conteudo pass the same 4000.
        /// </summary>
        private Obberel.DI.TableAdapterField m_ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, null, 4000);
        private Obberel.DI.TableAdapterField m_DocRef = new Obberel.DI.TableAdapterField(FieldsName.DocRef, null, 4000);
        private Obberel.DI.TableAdapterField m_Bloco = new Obberel.DI.TableAdapterField(FieldsName.Bloco, null, 4000);
        private Obberel.DI.TableAdapterField m_Registro = new Obberel.DI.TableAdapterField(FieldsName.Registro, null, 4000);
        private Obberel.DI.TableAdapterField m_Conteudo = new Obberel.DI.TableAdapterField(FieldsName.Conteudo, null, 4000);

        // Definição da tabela
        public LVE_BSB() : base("LVE_BSB", false) { }
    }
    #endregion

    #region "[Unidades]"
    /// <summary>
    /// Tabela de usada para guardar as unidades de medidas usadas no DFe.
    /// </summary>
    public class Unidades : TableAdapter
    {
        /// <summary>
        /// Like LVE_BSB, Unidades derives from TableAdapter. It keeps the Computador, Usuario,
        /// Entidade trio used by the retention tables, then adds Unidade and Descricao.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
        }

        // Declare os campos da tabela
        private Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        /// <summary>
        /// Usuario and Entidade are Int32, matching their declarations in the retention tables.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// Unidade is built with 30 and Descricao with 100.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Unidade = new Obberel.DI.TableAdapterField(FieldsName.Unidade, null, 30);
        private Obberel.DI.TableAdapterField m_Descricao = new Obberel.DI.TableAdapterField(FieldsName.Descricao, null, 100);

        // Definição da tabela
        public Unidades() : base("Unidades", false) { }
    }
    #endregion

}
