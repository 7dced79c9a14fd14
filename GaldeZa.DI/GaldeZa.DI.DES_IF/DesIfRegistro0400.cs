/*
 * Maps one row of the DesIfRegistro0400 table to typed properties on top of the TableAdapter base
 * from Obberel.DI. Each column is a private TableAdapterField built from a FieldsName entry and a
 * FieldsDescription label. Every public property reads through that field's typed getter and
 * writes straight to its Value, so the fields are the only place the row's data lives. The copy
 * constructor runs the default one first, so the table name reaches the base and all fields exist
 * before the inherited CopyBy fills them.
 */
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfRegistro0400 : TableAdapter
    {
        /// <summary>
        /// Carries only the static table name, so the constructor and any caller share one spelling
        /// of it.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0400";
        }

        #region Propriedades
        /// <summary>
        /// Id is the only field built with the longer argument list (a DbType, two numbers and two
        /// flags); each other field passes either a DbType or a single number after its label.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, System.Data.DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes a number in place of a DbType, and their
        /// properties read back through GetString.
        /// </summary>
        private TableAdapterField m_Cod_Depe = new TableAdapterField(FieldsName.Cod_Depe, FieldsDescription.Cod_Depe, 15);
        private TableAdapterField m_Indr_Insc_Munl = new TableAdapterField(FieldsName.Indr_Insc_Munl, FieldsDescription.Indr_Insc_Munl, 1);
        private TableAdapterField m_CNPJ_Proprio = new TableAdapterField(FieldsName.CNPJ_Proprio, FieldsDescription.CNPJ_Proprio, 6);
        private TableAdapterField m_Tipo_Depe = new TableAdapterField(FieldsName.Tipo_Depe, FieldsDescription.Tipo_Depe, System.Data.DbType.Int32);
        private TableAdapterField m_Endr_Depe = new TableAdapterField(FieldsName.Endr_Depe, FieldsDescription.Endr_Depe, 100);
        private TableAdapterField m_CNPJ_Unif = new TableAdapterField(FieldsName.CNPJ_Unif, FieldsDescription.CNPJ_Unif, 6);
        private TableAdapterField m_Cod_Munc = new TableAdapterField(FieldsName.Cod_Munc, FieldsDescription.Cod_Munc, 7);
        private TableAdapterField m_Ctbl_Propria = new TableAdapterField(FieldsName.Ctbl_Propria, FieldsDescription.Ctbl_Propria, 1);
        /// <summary>
        /// Both date fields read back through GetDateTime, so the two Dat_ properties expose
        /// System.DateTime rather than text.
        /// </summary>
        private TableAdapterField m_Dat_Inic_Para = new TableAdapterField(FieldsName.Dat_Inic_Para, FieldsDescription.Dat_Inic_Para, System.Data.DbType.DateTime);
        private TableAdapterField m_Dat_Fim_Para = new TableAdapterField(FieldsName.Dat_Fim_Para, FieldsDescription.Dat_Fim_Para, System.Data.DbType.DateTime);

        /// <summary>
        /// Each column name matches its property name exactly, and each field is built from the
        /// entry here, so renaming one changes the name handed to the field but not the property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Cod_Depe = "Cod_Depe";
            public static readonly string Indr_Insc_Munl = "Indr_Insc_Munl";
            public static readonly string CNPJ_Proprio = "CNPJ_Proprio";
            public static readonly string Tipo_Depe = "Tipo_Depe";
            public static readonly string Endr_Depe = "Endr_Depe";
            public static readonly string CNPJ_Unif = "CNPJ_Unif";
            public static readonly string Cod_Munc = "Cod_Munc";
            public static readonly string Ctbl_Propria = "Ctbl_Propria";
            public static readonly string Dat_Inic_Para = "Dat_Inic_Para";
            public static readonly string Dat_Fim_Para = "Dat_Fim_Para";
        }

        /// <summary>
        /// Portuguese labels passed as each field's second argument; the Id and DesIfPeriodoId
        /// labels simply repeat the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Cod_Depe = "Inscrição Municipal da Dependência";
            public static readonly string Indr_Insc_Munl = "Inscrição Municipal";
            public static readonly string CNPJ_Proprio = "Cnpj Instituição";
            public static readonly string Tipo_Depe = "Tipo de dependência";
            public static readonly string Endr_Depe = "Endereço";
            public static readonly string CNPJ_Unif = "CNPJ responsável pela contabilidade";
            public static readonly string Cod_Munc = "Código do município";
            public static readonly string Ctbl_Propria = "Contabilidade própria";
            public static readonly string Dat_Inic_Para = "Data de Início Paralisação";
            public static readonly string Dat_Fim_Para = "Data de Fim Paralisação";
        }

        /// <summary>
        /// Every property follows this pattern: the getter converts through the field's typed
        /// accessor and the setter stores the value on the field, with no check or transformation
        /// in between.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DesIfPeriodoId
        {
            get { return m_DesIfPeriodoId.GetInt32(); }
            set { m_DesIfPeriodoId.Value = value; }
        }

        public string Cod_Depe
        {
            get { return m_Cod_Depe.GetString(); }
            set { m_Cod_Depe.Value = value; }
        }

        public string Indr_Insc_Munl
        {
            get { return m_Indr_Insc_Munl.GetString(); }
            set { m_Indr_Insc_Munl.Value = value; }
        }

        public string CNPJ_Proprio
        {
            get { return m_CNPJ_Proprio.GetString(); }
            set { m_CNPJ_Proprio.Value = value; }
        }

        public int Tipo_Depe
        {
            get { return m_Tipo_Depe.GetInt32(); }
            set { m_Tipo_Depe.Value = value; }
        }

        public string Endr_Depe
        {
            get { return m_Endr_Depe.GetString(); }
            set { m_Endr_Depe.Value = value; }
        }

        public string CNPJ_Unif
        {
            get { return m_CNPJ_Unif.GetString(); }
            set { m_CNPJ_Unif.Value = value; }
        }

        public string Cod_Munc
        {
            get { return m_Cod_Munc.GetString(); }
            set { m_Cod_Munc.Value = value; }
        }

        public string Ctbl_Propria
        {
            get { return m_Ctbl_Propria.GetString(); }
            set { m_Ctbl_Propria.Value = value; }
        }

        public System.DateTime Dat_Inic_Para
        {
            get { return m_Dat_Inic_Para.GetDateTime(); }
            set { m_Dat_Inic_Para.Value = value; }
        }

        public System.DateTime Dat_Fim_Para
        {
            get { return m_Dat_Fim_Para.GetDateTime(); }
            set { m_Dat_Fim_Para.Value = value; }
        }

        #endregion //Propriedades

        #region Construtores

        /// <summary>
        /// Hands the table name and a false flag to TableAdapter; the field initializers above have
        /// already run by then, since C# runs them before the base constructor call.
        /// </summary>
        public DesIfRegistro0400() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the default constructor first so the base is set up and every field exists,
        /// then copies from the given instance with the inherited CopyBy.
        /// </summary>
        public DesIfRegistro0400(DesIfRegistro0400 movimento) : this()
        {
            CopyBy(movimento);
        }

        #endregion //Construtores
    }
}
