/*
 * Describes the ModeloFinanceiroConta temporary table as typed TableAdapterField declarations,
 * each taking its column name from the nested FieldsName struct and its size or DbType from its
 * constructor arguments. Three of the columns are exposed through typed properties. Each getter
 * reads through the field's GetInt32 or GetString, and each setter stores into the field's Value,
 * so the data lives in the field objects rather than in backing variables of this class.
 */
using System;
using System.Data;

using Obberel.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    public class ModeloFinanceiroConta : GaldeZaTabelaTemporaria
    {
        /// <summary>
        /// Computador and Usuario open every table in these files. String columns give a
        /// StringMaxLength, and numeric ones give DbType Int32.
        /// </summary>
        private readonly TableAdapterField m_Computador = new TableAdapterField(ModeloFinanceiroConta.FieldsName.Computador, StringMaxLength: 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(ModeloFinanceiroConta.FieldsName.Usuario, DbType: DbType.Int32);
        private readonly TableAdapterField m_CatID = new TableAdapterField(ModeloFinanceiroConta.FieldsName.CatId, DbType: DbType.Int32);
        private readonly TableAdapterField m_TemplateID = new TableAdapterField(ModeloFinanceiroConta.FieldsName.TemplateId, DbType: DbType.Int32);
        private readonly TableAdapterField m_AcctCode = new TableAdapterField(ModeloFinanceiroConta.FieldsName.AcctCode, StringMaxLength: 30);
        private readonly TableAdapterField m_VisOrder = new TableAdapterField(ModeloFinanceiroConta.FieldsName.VisOrder, DbType: DbType.Int32);
        private readonly TableAdapterField m_CatCode = new TableAdapterField(ModeloFinanceiroConta.FieldsName.CatCode, StringMaxLength: 100);

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";


            public static readonly string CatId = "CatId";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string CatCode = "CatCode";
        }

        public ModeloFinanceiroConta() : base("ModeloFinanceiroConta")
        {
        }

        public Int32 CatID
        {
            get { return this.m_CatID.GetInt32(); }
            set { this.m_CatID.Value = value; }
        }

        public Int32 TemplateID
        {
            get { return this.m_TemplateID.GetInt32(); }
            set { this.m_TemplateID.Value = value; }
        }

        /// <summary>
        /// The property is named AccCode, but the column it reads and writes is the one named by
        /// FieldsName.AcctCode. Renaming the property does not rename the column.
        /// </summary>
        public String AccCode
        {
            get { return this.m_AcctCode.GetString(); }
            set { this.m_AcctCode.Value = value; }
        }

    }
}
