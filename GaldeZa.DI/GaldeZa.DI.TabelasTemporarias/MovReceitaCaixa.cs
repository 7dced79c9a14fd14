/*
 * Declares the temporary table "MovReceitaCaixa" as a TaxOneTabelaTemporaria. Its columns are
 * private TableAdapterFields with null descriptions, in three blank-line-separated groups:
 * document and installment data, item-line tax data, and four closing string columns. Like the
 * other tables it starts with Computador, Usuario and Entidade. Unlike ImpostoRetido and
 * MovCartao, its decimal columns pass only DbType.Decimal, with no precision or scale arguments.
 * FieldsName lists the same names, but not all in field order.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class MovReceitaCaixa : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// The first three columns repeat the names, sizes and types used by the other tables in
        /// this folder: Computador at 100 characters, and Usuario and Entidade as Int32.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// DocEntry is an Int32, while DocRef is a separate 100-character string.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private TableAdapterField m_DocRef = new TableAdapterField(FieldsName.DocRef, null, 100);
        private TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, null, 50);
        private TableAdapterField m_AcctName = new TableAdapterField(FieldsName.AcctName, null, 150);
        private TableAdapterField m_CreateDate = new TableAdapterField(FieldsName.CreateDate, null, DbType.DateTime);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 100);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 200);
        private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, null, 200);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, null, DbType.DateTime);
        /// <summary>
        /// Decimal columns in this table use the shorter constructor with no precision or scale, so
        /// they do not share the 21/6 or 18/2 pairs set in the other tables.
        /// </summary>
        private TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, null, DbType.Decimal);
        /// <summary>
        /// UndOvDiff and UndOvDiffLine each pair a column with a Line variant of the same name, as
        /// SumApplied and SumAppliedLine do below.
        /// </summary>
        private TableAdapterField m_UndOvDiff = new TableAdapterField(FieldsName.UndOvDiff, null, DbType.Decimal);
        private TableAdapterField m_UndOvDiffLine = new TableAdapterField(FieldsName.UndOvDiffLine, null, DbType.Decimal);
        /// <summary>
        /// InvType allows 50 characters, while TypeDoc is limited to 10.
        /// </summary>
        private TableAdapterField m_InvType = new TableAdapterField(FieldsName.InvType,null,50);
        private TableAdapterField m_TypeDoc = new TableAdapterField(FieldsName.TypeDoc, null, 10);
        /// <summary>
        /// DocEntryInv and DocDateInv mirror DocEntry and DocDate with an Inv suffix, as an Int32
        /// and a DateTime.
        /// </summary>
        private TableAdapterField m_DocEntryInv = new TableAdapterField(FieldsName.DocEntryInv, null, DbType.Int32);
        private TableAdapterField m_DocDateInv = new TableAdapterField(FieldsName.DocDateInv, null, DbType.DateTime);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, null, DbType.Int32);
        /// <summary>
        /// SlpCode and OwnerCode are Int32 codes, each followed by a 100-character name column.
        /// </summary>
        private TableAdapterField m_SlpCode = new TableAdapterField(FieldsName.SlpCode, null, DbType.Int32);
        private TableAdapterField m_SlpName = new TableAdapterField(FieldsName.SlpName, null, 100);
        private TableAdapterField m_OwnerCode = new TableAdapterField(FieldsName.OwnerCode, null, DbType.Int32);
        private TableAdapterField m_OwnerName = new TableAdapterField(FieldsName.OwnerName, null, 100);
        /// <summary>
        /// InstlmntID, DueDate, InsTotal and InstPrcnt form a run of Int32, DateTime and two
        /// Decimal columns.
        /// </summary>
        private TableAdapterField m_InstlmntID = new TableAdapterField(FieldsName.InstlmntID, null, DbType.Int32);
        private TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, null, DbType.DateTime);
        private TableAdapterField m_InsTotal = new TableAdapterField(FieldsName.InsTotal, null, DbType.Decimal);
        private TableAdapterField m_InstPrcnt = new TableAdapterField(FieldsName.InstPrcnt, null, DbType.Decimal);
        private TableAdapterField m_SumApplied = new TableAdapterField(FieldsName.SumApplied, null, DbType.Decimal);
        private TableAdapterField m_SumAppliedLine = new TableAdapterField(FieldsName.SumAppliedLine, null, DbType.Decimal);
        private TableAdapterField m_InterestLine = new TableAdapterField(FieldsName.InterestLine, null, DbType.Decimal);
        /// <summary>
        /// AcctNamepct reuses the 150-character size of AcctName.
        /// </summary>
        private TableAdapterField m_AcctNamepct = new TableAdapterField(FieldsName.AcctNamepct, null, 150);
        private TableAdapterField m_DiscLine = new TableAdapterField(FieldsName.DiscLine, null, DbType.Decimal);

        /// <summary>
        /// Second group: the item-line columns, from LineNum through PercentSupplied.
        /// </summary>
        private TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, null, DbType.Int32);
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, null, 50);
        private TableAdapterField m_Dscription = new TableAdapterField(FieldsName.Dscription, null, 200);
        /// <summary>
        /// Small fixed sizes: 6 characters for CFOPCode, and 4 each for CstPis and CstCofins.
        /// </summary>
        private TableAdapterField m_CFOPCode = new TableAdapterField(FieldsName.CFOPCode, null, 6);
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, null, 4);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, null, 4);
        /// <summary>
        /// The Pis and Cofins columns follow the same four-column pattern, BasePisCalc, BasePis,
        /// AliqPis and ValorPis, followed by their Cofins counterparts, all Decimal.
        /// </summary>
        private TableAdapterField m_BasePisCalc = new TableAdapterField(FieldsName.BasePisCalc, null, DbType.Decimal);
        private TableAdapterField m_BasePis = new TableAdapterField(FieldsName.BasePis, null, DbType.Decimal);
        private TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, null, DbType.Decimal);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, null, DbType.Decimal);
        private TableAdapterField m_BaseCofinsCalc = new TableAdapterField(FieldsName.BaseCofinsCalc, null, DbType.Decimal);
        private TableAdapterField m_BaseCofins = new TableAdapterField(FieldsName.BaseCofins, null, DbType.Decimal);
        private TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, null, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, null, DbType.Decimal);
        /// <summary>
        /// PercentSupplied closes the line group as a Decimal.
        /// </summary>
        private TableAdapterField m_PercentSupplied = new TableAdapterField(FieldsName.PercentSupplied, null, DbType.Decimal);


        /// <summary>
        /// Third group of string columns: ModelId at 2 characters, NaturezaReceita and
        /// ModeloReferencia at 20, and InformacaoComplementar at 300.
        /// </summary>
        private TableAdapterField m_ModelId = new TableAdapterField(FieldsName.ModelId, null, 2);
        private TableAdapterField m_NaturezaReceita = new TableAdapterField(FieldsName.NaturezaReceita, null, 20);
        private TableAdapterField m_ModeloReferencia = new TableAdapterField(FieldsName.ModeloReferencia, null, 20);
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, null, 300);


        /// <summary>
        /// Passes the table name "MovReceitaCaixa" and false to the base constructor, as the other
        /// tables do.
        /// </summary>
        public MovReceitaCaixa() : base("MovReceitaCaixa", false)
        {
        }

        /// <summary>
        /// Each entry's text equals its member name, and every private field above takes its column
        /// name from here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocRef = "DocRef";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string AcctName = "AcctName";
            public static readonly string CreateDate = "CreateDate";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string Cpf = "Cpf";
            public static readonly string DocDate = "DocDate";
            public static readonly string DocTotal = "DocTotal";
            public static readonly string UndOvDiff = "UndOvDiff";
            public static readonly string UndOvDiffLine = "UndOvDiffLine";
            public static readonly string InvType = "InvType";
            public static readonly string TypeDoc = "TypeDoc";
            public static readonly string DocEntryInv = "DocEntryInv";
            public static readonly string DocDateInv = "DocDateInv";
            public static readonly string Serial = "Serial";
            public static readonly string SlpCode = "SlpCode";
            public static readonly string SlpName = "SlpName";
            public static readonly string OwnerCode = "OwnerCode";
            public static readonly string OwnerName = "OwnerName";
            public static readonly string InstlmntID = "InstlmntID";
            public static readonly string DueDate = "DueDate";
            public static readonly string InsTotal = "InsTotal";
            public static readonly string InstPrcnt = "InstPrcnt";
            public static readonly string SumApplied = "SumApplied";
            public static readonly string SumAppliedLine = "SumAppliedLine";
            public static readonly string InterestLine = "InterestLine";
            public static readonly string AcctNamepct = "AcctNamepct";
            public static readonly string DiscLine = "DiscLine";

            /// <summary>
            /// The blank line mirrors the second field group. From here on AliqPis comes before
            /// BasePis, the reverse of the field declarations.
            /// </summary>
            public static readonly string LineNum = "LineNum";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Dscription = "Dscription";
            public static readonly string CFOPCode = "CFOPCode";
            public static readonly string CstPis = "CstPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BasePisCalc = "BasePisCalc";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string BasePis = "BasePis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string BaseCofinsCalc = "BaseCofinsCalc";
            public static readonly string BaseCofins = "BaseCofins";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string PercentSupplied = "PercentSupplied";
            /// <summary>
            /// ModelId follows PercentSupplied with no blank line, unlike in the field list.
            /// </summary>
            public static readonly string ModelId = "ModelId";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string ModeloReferencia = "ModeloReferencia";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
        }
    }
}
