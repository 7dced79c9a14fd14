/*
 * Describes the columns of a table named "RelatorioFinanceiro" to the GaldeZaTabelaTemporaria
 * base, in the same way as ModeloFinanceiroFormato. FieldsName holds the column name strings, and
 * each private TableAdapterField pairs one of them with null and a type or integer argument. The
 * three amount columns use DbType.Decimal with a shared precision and scale. As in the other
 * table, the fields are initialized before the base constructor runs.
 */
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Security.Cryptography.X509Certificates;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class RelatorioFinanceiro : GaldeZaTabelaTemporaria
    {
        /// <summary>
        /// This list's order differs from the field order below: CatId comes third here, but
        /// m_CatID is declared after m_Entidade and m_MatrizConsolidadora.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string CatId = "CatId";
            public static readonly string Entidade = "Entidade";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string GroupMask = "GroupMask";
            public static readonly string NatAccount = "NatAccount";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string Name = "Name";
            public static readonly string Levels = "Levels";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string Active = "Active";
            public static readonly string Reversal = "Reversal";
            public static readonly string ActType = "ActType";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string Amount00 = "Amount00";
            public static readonly string Amount01 = "Amount01";
            public static readonly string Amount02 = "Amount02";
            public static readonly string CatCode = "CatCode";
            public static readonly string Notes = "Notes";
            public static readonly string Account = "Account";
        }

        /// <summary>
        /// Amount00, Amount01 and Amount02 share these two constants, so the three columns stay
        /// alike. Under the usual precision and scale meaning, 19 and 2 allow 17 digits before the
        /// point and 2 after, making 99999999999999999.99 the largest value.
        /// </summary>
        private const int iDecimalPrecion = 19;
        private const int iDecimalScale = 2;

        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
        private TableAdapterField m_MatrizConsolidadora = new TableAdapterField(FieldsName.MatrizConsolidadora, null, System.Data.DbType.Int32);
        private TableAdapterField m_CatID = new TableAdapterField(FieldsName.CatId, null, System.Data.DbType.Int32);
        private TableAdapterField m_GroupMask = new TableAdapterField(FieldsName.GroupMask, null, System.Data.DbType.Int32);
        /// <summary>
        /// NatAccount takes 3, the only such argument in either table.
        /// </summary>
        private TableAdapterField m_NatAccount = new TableAdapterField(FieldsName.NatAccount, null, 3);
        private TableAdapterField m_TemplateID = new TableAdapterField(FieldsName.TemplateId, null, System.Data.DbType.Int32);
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, null, 200);
        private TableAdapterField m_Levels = new TableAdapterField(FieldsName.Levels, null, System.Data.DbType.Int32);
        private TableAdapterField m_FatherNum = new TableAdapterField(FieldsName.FatherNum, null, System.Data.DbType.Int32);
        private TableAdapterField m_Active = new TableAdapterField(FieldsName.Active, null, 1);
        private TableAdapterField m_Reversal = new TableAdapterField(FieldsName.Reversal, null, 1);
        /// <summary>
        /// ActType has no counterpart in ModeloFinanceiroFormato, while Active and Reversal appear
        /// there with the same argument 1.
        /// </summary>
        private TableAdapterField m_ActType = new TableAdapterField(FieldsName.ActType, null, 1);
        private TableAdapterField m_VisOrder = new TableAdapterField(FieldsName.VisOrder, null, System.Data.DbType.Int32);
        private TableAdapterField m_Amount00 = new TableAdapterField(FieldsName.Amount00, null, System.Data.DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Amount01 = new TableAdapterField(FieldsName.Amount01, null, System.Data.DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Amount02 = new TableAdapterField(FieldsName.Amount02, null, System.Data.DbType.Decimal, iDecimalPrecion, iDecimalScale);
        /// <summary>
        /// CatCode and Account take 40, while ModeloFinanceiroFormato declares CatCode with 100.
        /// </summary>
        private TableAdapterField m_CatCode = new TableAdapterField(FieldsName.CatCode, null, 40);
        private TableAdapterField m_Notes = new TableAdapterField(FieldsName.Notes, null, 1000);
        private TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, null, 40);




        /// <summary>
        /// The table name string equals the class name but is not derived from the type, so
        /// renaming one does not rename the other.
        /// </summary>
        public RelatorioFinanceiro() : base("RelatorioFinanceiro",false)
        {

        }
    }

}
