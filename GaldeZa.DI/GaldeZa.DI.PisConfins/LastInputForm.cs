/*
 * Maps the LastInputForm table. Each row pairs a company database, user name, form id and input
 * field name with a stored input value, alongside an integer Id. The class declares only columns
 * and typed properties; reads and writes go through the TableAdapter base. The copy constructor
 * fills a new instance from another one's values.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.PisConfins
{
    public class LastInputForm : TableAdapter
    {
        #region Construtor

        /// <summary>
        /// The table name comes from Definition.TableName, so every caller that names this table
        /// uses one string.
        /// </summary>
        public LastInputForm() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to this() so the base receives the table name before CopyBy copies
        /// pLastInputForm's values onto this instance.
        /// </summary>
        public LastInputForm(LastInputForm pLastInputForm) : this()
        {
            CopyBy(pLastInputForm);
        }

        #endregion Construtor


        #region "public struct Definition"

        public struct Definition
        {
            public static readonly string TableName = "LastInputForm";
        }

        #endregion "Definition"


        #region "public struct FieldsName"

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CompanyDb = "CompanyDb";
            public static readonly string UserName = "UserName";
            public static readonly string FormId = "FormId";
            public static readonly string InputFieldName = "InputFieldName";
            public static readonly string InputValue = "InputValue";
        }

        #endregion "FieldsName"


        #region "public struct FieldsDescription"

        /// <summary>
        /// The descriptions repeat the column names exactly. Each is passed as the second argument
        /// of its field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string CompanyDb = "CompanyDb";
            public static readonly string UserName = "UserName";
            public static readonly string FormId = "FormId";
            public static readonly string InputFieldName = "InputFieldName";
            public static readonly string InputValue = "InputValue";
        }

        #endregion "FieldsDescription"


        #region Declarações

        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_CompanyDb = new TableAdapterField(FieldsName.CompanyDb, FieldsDescription.CompanyDb, 128);
        TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 20);
        TableAdapterField m_FormId = new TableAdapterField(FieldsName.FormId, FieldsDescription.FormId, 200);
        TableAdapterField m_InputFieldName = new TableAdapterField(FieldsName.InputFieldName, FieldsDescription.InputFieldName, 200);
        TableAdapterField m_InputValue = new TableAdapterField(FieldsName.InputValue, FieldsDescription.InputValue, 200);

        #endregion Declarações


        #region "Properties"

        /// <summary>
        /// Each property reads through its field's getter and writes the field's Value. None of
        /// them adds validation.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public string CompanyDb { get => m_CompanyDb.GetString(); set => m_CompanyDb.Value = value; }

        public string UserName { get => m_UserName.GetString(); set => m_UserName.Value = value; }

        public string FormId { get => m_FormId.GetString(); set => m_FormId.Value = value; }

        public string InputFieldName { get => m_InputFieldName.GetString(); set => m_InputFieldName.Value = value; }

        public string InputValue { get => m_InputValue.GetString(); set => m_InputValue.Value = value; }
        
        #endregion Properties
    }
}
