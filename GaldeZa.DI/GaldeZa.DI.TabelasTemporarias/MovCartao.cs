/*
 * Declares the temporary table "MovCartao" as a TaxOneTabelaTemporaria with sixteen columns. Each
 * column is a private TableAdapterField named from FieldsName, with a null description. Like the
 * other tables, it opens with Computador, Usuario and Entidade. The remaining columns take either
 * a string size or a DbType, and the three decimal columns share one precision and scale pair.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class MovCartao : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// Used by AddPmntSum, CreditSum and CreditRate. Read as precision and scale, 18 and 2
        /// allow 16 digits before the point and two after, as in 1234567890123456.78, so CreditRate
        /// also keeps just two decimals.
        /// </summary>
        private const int decimalPrecion = 18;
        private const int decimalScale = 2;

        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// AbsId, CreditCard, CrTypeCode, RctAbs and RcptLineId are Int32 columns, while CardName,
        /// CreditAcct and CardCode are strings.
        /// </summary>
        private TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, null, DbType.Int32);
        private TableAdapterField m_CreditCard = new TableAdapterField(FieldsName.CreditCard, null, DbType.Int32);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 100);
        private TableAdapterField m_CrTypeCode = new TableAdapterField(FieldsName.CrTypeCode, null, DbType.Int32);
        private TableAdapterField m_PayDate = new TableAdapterField(FieldsName.PayDate, null, DbType.DateTime);
        private TableAdapterField m_AddPmntSum = new TableAdapterField(FieldsName.AddPmntSum, null, DbType.Decimal, decimalPrecion, decimalScale);
        private TableAdapterField m_CreditSum = new TableAdapterField(FieldsName.CreditSum, null, DbType.Decimal, decimalPrecion, decimalScale);
        private TableAdapterField m_CreditRate = new TableAdapterField(FieldsName.CreditRate, null, DbType.Decimal, decimalPrecion, decimalScale);
        private TableAdapterField m_RctAbs = new TableAdapterField(FieldsName.RctAbs, null, DbType.Int32);
        private TableAdapterField m_RcptLineId = new TableAdapterField(FieldsName.RcptLineId, null, DbType.Int32);
        /// <summary>
        /// CreditAcct is limited to 30 characters and CardCode to 20, narrower than the 60 used for
        /// CardCode in ImpostoRetido.
        /// </summary>
        private TableAdapterField m_CreditAcct = new TableAdapterField(FieldsName.CreditAcct, null, 30);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 20);
        private TableAdapterField m_CreateDate = new TableAdapterField(FieldsName.CreateDate, null, DbType.DateTime);


        /// <summary>
        /// The table name is a literal here, while the column names come from FieldsName.
        /// </summary>
        public MovCartao() : base("MovCartao", false)
        {
        }

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string AbsId = "AbsId";
            public static readonly string CreditCard = "CreditCard";
            public static readonly string CardName = "CardName";
            public static readonly string CrTypeCode = "CrTypeCode";
            public static readonly string PayDate = "PayDate";
            public static readonly string AddPmntSum = "AddPmntSum";
            public static readonly string CreditSum = "CreditSum";
            public static readonly string CreditRate = "CreditRate";
            public static readonly string RctAbs = "RctAbs";
            public static readonly string RcptLineId = "RcptLineId";
            public static readonly string CreditAcct = "CreditAcct";
            public static readonly string CardCode = "CardCode";
            public static readonly string CreateDate = "CreateDate";
        }

    }
}
