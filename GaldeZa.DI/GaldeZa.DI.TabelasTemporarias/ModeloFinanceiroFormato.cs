/*
 * Describes the columns of a table named "ModeloFinanceiroFormato" to the TableAdapter base class.
 * The nested FieldsName struct gives each column name as a string constant. Each private
 * TableAdapterField pairs one of those names with null and either System.Data.DbType.Int32 or a
 * plain integer. The fields are never read inside this class. They are instance field
 * initializers, which C# runs before the base constructor, so all of them already hold their
 * objects when TableAdapter's constructor runs. Other code can name the columns through FieldsName
 * instead of repeating literal strings.
 */
using Obberel.DI;
using System;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class ModeloFinanceiroFormato : TableAdapter
    {
        /// <summary>
        /// Each string equals its member name. Editing a string changes the name passed to the
        /// matching TableAdapterField below, while renaming a member alone leaves that name
        /// unchanged.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Computador and Usuario also lead RelatorioFinanceiro's list, where Usuario is also
            /// DbType.Int32 and Computador also takes 100.
            /// </summary>
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string CatId = "CatId";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string Name = "Name";
            public static readonly string FrgnName = "FrgnName";
            public static readonly string Levels = "Levels";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string Active = "Active";
            public static readonly string HasSons = "HasSons";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string SubSum = "SubSum";
            public static readonly string SubName = "SubName";
            /// <summary>
            /// The string keeps the spelling Furmula, so any lookup by a literal must use that
            /// exact spelling; FieldsName.Furmula avoids retyping it.
            /// </summary>
            public static readonly string Furmula = "Furmula";
            /// <summary>
            /// Param_1 to Param_20 form a numbered run of twenty, and each is paired below with
            /// DbType.Int32.
            /// </summary>
            public static readonly string Param_1 = "Param_1";
            public static readonly string Param_2 = "Param_2";
            public static readonly string Param_3 = "Param_3";
            public static readonly string Param_4 = "Param_4";
            public static readonly string Param_5 = "Param_5";
            public static readonly string Param_6 = "Param_6";
            public static readonly string Param_7 = "Param_7";
            public static readonly string Param_8 = "Param_8";
            public static readonly string Param_9 = "Param_9";
            public static readonly string Param_10 = "Param_10";
            public static readonly string Param_11 = "Param_11";
            public static readonly string Param_12 = "Param_12";
            public static readonly string Param_13 = "Param_13";
            public static readonly string Param_14 = "Param_14";
            public static readonly string Param_15 = "Param_15";
            public static readonly string Param_16 = "Param_16";
            public static readonly string Param_17 = "Param_17";
            public static readonly string Param_18 = "Param_18";
            public static readonly string Param_19 = "Param_19";
            public static readonly string Param_20 = "Param_20";
            /// <summary>
            /// OP_1 to OP_19 stop one short of the Param run, so Param_20 has no OP of the same
            /// number. Each OP takes the integer argument 1.
            /// </summary>
            public static readonly string OP_1 = "OP_1";
            public static readonly string OP_2 = "OP_2";
            public static readonly string OP_3 = "OP_3";
            public static readonly string OP_4 = "OP_4";
            public static readonly string OP_5 = "OP_5";
            public static readonly string OP_6 = "OP_6";
            public static readonly string OP_7 = "OP_7";
            public static readonly string OP_8 = "OP_8";
            public static readonly string OP_9 = "OP_9";
            public static readonly string OP_10 = "OP_10";
            public static readonly string OP_11 = "OP_11";
            public static readonly string OP_12 = "OP_12";
            public static readonly string OP_13 = "OP_13";
            public static readonly string OP_14 = "OP_14";
            public static readonly string OP_15 = "OP_15";
            public static readonly string OP_16 = "OP_16";
            public static readonly string OP_17 = "OP_17";
            public static readonly string OP_18 = "OP_18";
            public static readonly string OP_19 = "OP_19";
            /// <summary>
            /// The remaining names follow no numbered pattern. Below, their constructor forms mix
            /// DbType.Int32 (UserSign, ToGroup, ToTitle, PLTempId) with integer arguments.
            /// </summary>
            public static readonly string ProfitLoss = "ProfitLoss";
            public static readonly string MoveNeg = "MoveNeg";
            public static readonly string Dummy = "Dummy";
            public static readonly string HideAct = "HideAct";
            public static readonly string UserSign = "UserSign";
            public static readonly string ToGroup = "ToGroup";
            public static readonly string ToTitle = "ToTitle";
            /// <summary>
            /// LineNum and IndentChar both take the integer argument 12 below, the same constructor
            /// form as Name or Notes rather than DbType.Int32.
            /// </summary>
            public static readonly string LineNum = "LineNum";
            public static readonly string IndentChar = "IndentChar";
            public static readonly string Reversal = "Reversal";
            public static readonly string TextTitle = "TextTitle";
            public static readonly string SumType = "SumType";
            public static readonly string NetIncome = "NetIncome";
            public static readonly string PLTempId = "PLTempId";
            public static readonly string CatCode = "CatCode";
            public static readonly string Notes = "Notes";

        }

        /// <summary>
        /// Each field is built from the FieldsName string of the same suffix, and every one passes
        /// null as its second argument. The third argument picks the constructor form: a
        /// System.Data.DbType value or an int.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        /// <summary>
        /// The fields are spelled m_CatID and m_TemplateID, but the names they receive come from
        /// FieldsName.CatId and FieldsName.TemplateId, so the column names keep the lower-case d.
        /// </summary>
        private TableAdapterField m_CatID = new TableAdapterField(FieldsName.CatId, null, System.Data.DbType.Int32);
        private TableAdapterField m_TemplateID = new TableAdapterField(FieldsName.TemplateId, null, System.Data.DbType.Int32);
        /// <summary>
        /// Name, FrgnName and SubName take 200, Computador and CatCode take 100, and Notes takes
        /// 1000, the largest integer argument in this class.
        /// </summary>
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, null, 200);
        private TableAdapterField m_FrgnName = new TableAdapterField(FieldsName.FrgnName, null, 200);
        private TableAdapterField m_Levels = new TableAdapterField(FieldsName.Levels, null, System.Data.DbType.Int32);
        /// <summary>
        /// Levels and FatherNum are plain Int32 columns; this class only declares them.
        /// </summary>
        private TableAdapterField m_FatherNum = new TableAdapterField(FieldsName.FatherNum, null, System.Data.DbType.Int32);
        /// <summary>
        /// Active, HasSons, SubSum and Furmula take the integer argument 1. So do the OP fields,
        /// ProfitLoss, MoveNeg, Dummy, HideAct, Reversal, TextTitle, SumType and NetIncome.
        /// </summary>
        private TableAdapterField m_Active = new TableAdapterField(FieldsName.Active, null, 1);
        private TableAdapterField m_HasSons = new TableAdapterField(FieldsName.HasSons, null, 1);
        /// <summary>
        /// VisOrder is Int32 here and in RelatorioFinanceiro. ContasModeloFinanceiro also carries
        /// VisOrder, CatId, TemplateId and CatCode as properties.
        /// </summary>
        private TableAdapterField m_VisOrder = new TableAdapterField(FieldsName.VisOrder, null, System.Data.DbType.Int32);
        private TableAdapterField m_SubSum = new TableAdapterField(FieldsName.SubSum, null, 1);
        private TableAdapterField m_SubName = new TableAdapterField(FieldsName.SubName, null, 200);
        private TableAdapterField m_Furmula = new TableAdapterField(FieldsName.Furmula, null, 1);
        /// <summary>
        /// There are twenty Int32 fields, one per Param name. Extending the run to Param_21 means
        /// adding both a FieldsName string and a field declared here.
        /// </summary>
        private TableAdapterField m_Param_1 = new TableAdapterField(FieldsName.Param_1, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_2 = new TableAdapterField(FieldsName.Param_2, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_3 = new TableAdapterField(FieldsName.Param_3, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_4 = new TableAdapterField(FieldsName.Param_4, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_5 = new TableAdapterField(FieldsName.Param_5, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_6 = new TableAdapterField(FieldsName.Param_6, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_7 = new TableAdapterField(FieldsName.Param_7, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_8 = new TableAdapterField(FieldsName.Param_8, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_9 = new TableAdapterField(FieldsName.Param_9, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_10 = new TableAdapterField(FieldsName.Param_10, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_11 = new TableAdapterField(FieldsName.Param_11, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_12 = new TableAdapterField(FieldsName.Param_12, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_13 = new TableAdapterField(FieldsName.Param_13, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_14 = new TableAdapterField(FieldsName.Param_14, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_15 = new TableAdapterField(FieldsName.Param_15, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_16 = new TableAdapterField(FieldsName.Param_16, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_17 = new TableAdapterField(FieldsName.Param_17, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_18 = new TableAdapterField(FieldsName.Param_18, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_19 = new TableAdapterField(FieldsName.Param_19, null, System.Data.DbType.Int32);
        private TableAdapterField m_Param_20 = new TableAdapterField(FieldsName.Param_20, null, System.Data.DbType.Int32);
        /// <summary>
        /// Nineteen fields with argument 1, matching OP_1 through OP_19 one to one.
        /// </summary>
        private TableAdapterField m_OP_1 = new TableAdapterField(FieldsName.OP_1, null, 1);
        private TableAdapterField m_OP_2 = new TableAdapterField(FieldsName.OP_2, null, 1);
        private TableAdapterField m_OP_3 = new TableAdapterField(FieldsName.OP_3, null, 1);
        private TableAdapterField m_OP_4 = new TableAdapterField(FieldsName.OP_4, null, 1);
        private TableAdapterField m_OP_5 = new TableAdapterField(FieldsName.OP_5, null, 1);
        private TableAdapterField m_OP_6 = new TableAdapterField(FieldsName.OP_6, null, 1);
        private TableAdapterField m_OP_7 = new TableAdapterField(FieldsName.OP_7, null, 1);
        private TableAdapterField m_OP_8 = new TableAdapterField(FieldsName.OP_8, null, 1);
        private TableAdapterField m_OP_9 = new TableAdapterField(FieldsName.OP_9, null, 1);
        private TableAdapterField m_OP_10 = new TableAdapterField(FieldsName.OP_10, null, 1);
        private TableAdapterField m_OP_11 = new TableAdapterField(FieldsName.OP_11, null, 1);
        private TableAdapterField m_OP_12 = new TableAdapterField(FieldsName.OP_12, null, 1);
        private TableAdapterField m_OP_13 = new TableAdapterField(FieldsName.OP_13, null, 1);
        private TableAdapterField m_OP_14 = new TableAdapterField(FieldsName.OP_14, null, 1);
        private TableAdapterField m_OP_15 = new TableAdapterField(FieldsName.OP_15, null, 1);
        private TableAdapterField m_OP_16 = new TableAdapterField(FieldsName.OP_16, null, 1);
        private TableAdapterField m_OP_17 = new TableAdapterField(FieldsName.OP_17, null, 1);
        private TableAdapterField m_OP_18 = new TableAdapterField(FieldsName.OP_18, null, 1);
        private TableAdapterField m_OP_19 = new TableAdapterField(FieldsName.OP_19, null, 1);
        private TableAdapterField m_ProfitLoss = new TableAdapterField(FieldsName.ProfitLoss, null, 1);
        private TableAdapterField m_MoveNeg = new TableAdapterField(FieldsName.MoveNeg, null, 1);
        private TableAdapterField m_Dummy = new TableAdapterField(FieldsName.Dummy, null, 1);
        private TableAdapterField m_HideAct = new TableAdapterField(FieldsName.HideAct, null, 1);
        /// <summary>
        /// UserSign, ToGroup and ToTitle are the Int32 fields in this last group, along with
        /// PLTempId below.
        /// </summary>
        private TableAdapterField m_UserSign = new TableAdapterField(FieldsName.UserSign, null, System.Data.DbType.Int32);
        private TableAdapterField m_ToGroup = new TableAdapterField(FieldsName.ToGroup, null, System.Data.DbType.Int32);
        private TableAdapterField m_ToTitle = new TableAdapterField(FieldsName.ToTitle, null, System.Data.DbType.Int32);
        /// <summary>
        /// This takes 12, not DbType.Int32. Writing System.Data.DbType.Int32 instead would select
        /// the other constructor overload.
        /// </summary>
        private TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, null, 12);
        private TableAdapterField m_IndentChar = new TableAdapterField(FieldsName.IndentChar, null, 12);
        private TableAdapterField m_Reversal = new TableAdapterField(FieldsName.Reversal, null, 1);
        private TableAdapterField m_TextTitle = new TableAdapterField(FieldsName.TextTitle, null, 1);
        private TableAdapterField m_SumType = new TableAdapterField(FieldsName.SumType, null, 1);
        private TableAdapterField m_NetIncome = new TableAdapterField(FieldsName.NetIncome, null, 1);
        private TableAdapterField m_PLTempId = new TableAdapterField(FieldsName.PLTempId, null, System.Data.DbType.Int32);
        /// <summary>
        /// CatCode takes 100 here but 40 in RelatorioFinanceiro.
        /// </summary>
        private TableAdapterField m_CatCode = new TableAdapterField(FieldsName.CatCode, null, 100);
        /// <summary>
        /// Notes takes 1000, as it does in RelatorioFinanceiro.
        /// </summary>
        private TableAdapterField m_Notes = new TableAdapterField(FieldsName.Notes, null, 1000);




        /// <summary>
        /// The string passed is the class name written out as a literal. Renaming the class does
        /// not change it, so the two can drift apart.
        /// </summary>
        public ModeloFinanceiroFormato() : base("ModeloFinanceiroFormato",false)
        {

        }

    }
}
