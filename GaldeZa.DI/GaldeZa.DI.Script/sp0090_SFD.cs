/*
 * Wraps the sp_SFD procedure and saves what it returns to a file. Its parameters carry an entity,
 * a date range, FinalidadeId, PerfilId, InventarioFiscalId and Boolean switches for blocks and
 * registers. The constructor fills Usuario and Computador once, so a caller may still overwrite
 * them before running. Execute() logs the procedure name and calls the base Execute(true). On
 * success it combines Directory with the file name in the first result row and passes Result, the
 * ResultDefault.Conteudo column and that path to StreamWrite.SaveFile, returning its value.
 * Afterwards Directory holds the full file path instead of the folder.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using System;
using System.Data;
using System.IO;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Script
{
    public class sp0090_SFD : TaxOneStoredProcedure
    {
        /// <summary>
        /// Logger for this type. Execute() writes one debug line before calling the procedure and
        /// another before saving the file.
        /// </summary>
        private readonly ILog _log = LogFactory.GetLog<sp0090_SFD>();
        /// <summary>
        /// Maps property names to the procedure's parameter names. DateStart and DateEnd go out as
        /// DtIni and DtFin; every other name is sent as it stands.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DateStart = "DtIni";
            public static readonly string DateEnd = "DtFin";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string FinalidadeId = "FinalidadeId";
            public static readonly string PerfilId = "PerfilId";
            public static readonly string Registro1100 = "Registro1100";
            public static readonly string Registro1200 = "Registro1200";
            public static readonly string Registro1300 = "Registro1300";
            public static readonly string Registro1390 = "Registro1390";
            public static readonly string Registro1400 = "Registro1400";
            public static readonly string Registro1500 = "Registro1500";
            public static readonly string Registro1600 = "Registro1600";
            public static readonly string Registro1700 = "Registro1700";
            public static readonly string Registro1800 = "Registro1800";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string BlocoG = "BlocoG";
            public static readonly string BlocoK = "BlocoK";
            public static readonly string RegistroC173 = "RegistroC173";
            public static readonly string RegistroC113 = "RegistroC113";
            public static readonly string RegistroC176 = "RegistroC176";
        }

        /// <summary>
        /// Computador and Usuario are built with a number in place of a DbType and read with
        /// GetString. The remaining parameters are typed Int32, DateTime or Boolean.
        /// </summary>
        private readonly TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, 100);
        private readonly TableAdapterField m_Entity = new TableAdapterField(FieldsName.Entidade, DbType.Int32);
        private readonly TableAdapterField m_DateStart = new TableAdapterField(FieldsName.DateStart, DbType.DateTime);
        private readonly TableAdapterField m_DateEnd = new TableAdapterField(FieldsName.DateEnd, DbType.DateTime);
        private readonly TableAdapterField m_BlocoH = new TableAdapterField(FieldsName.BlocoH, DbType.Boolean);
        private readonly TableAdapterField m_FinalidadeId = new TableAdapterField(FieldsName.FinalidadeId, DbType.Int32);
        private readonly TableAdapterField m_perfilId = new TableAdapterField(FieldsName.PerfilId, DbType.Int32);
        private readonly TableAdapterField m_Registro1100 = new TableAdapterField(FieldsName.Registro1100, DbType.Boolean);
        private readonly TableAdapterField m_Registro1200 = new TableAdapterField(FieldsName.Registro1200, DbType.Boolean);
        private TableAdapterField m_Registro1300 = new TableAdapterField(FieldsName.Registro1300, DbType.Boolean);
        private TableAdapterField m_Registro1390 = new TableAdapterField(FieldsName.Registro1390, DbType.Boolean);
        private TableAdapterField m_Registro1400 = new TableAdapterField(FieldsName.Registro1400, DbType.Boolean);
        private TableAdapterField m_Registro1500 = new TableAdapterField(FieldsName.Registro1500, DbType.Boolean);
        private TableAdapterField m_Registro1600 = new TableAdapterField(FieldsName.Registro1600, DbType.Boolean);
        private TableAdapterField m_Registro1700 = new TableAdapterField(FieldsName.Registro1700, DbType.Boolean);
        private TableAdapterField m_Registro1800 = new TableAdapterField(FieldsName.Registro1800, DbType.Boolean);
        private readonly TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, DbType.Int32);
        private readonly TableAdapterField m_BlocoG = new TableAdapterField(FieldsName.BlocoG, DbType.Boolean);
        private readonly TableAdapterField m_BlocoK = new TableAdapterField(FieldsName.BlocoK, DbType.Boolean);
        private readonly TableAdapterField m_RegistroC173 = new TableAdapterField(FieldsName.RegistroC173, DbType.Boolean);
        private readonly TableAdapterField m_RegistroC113 = new TableAdapterField(FieldsName.RegistroC113, DbType.Boolean);
        private readonly TableAdapterField m_RegistroC176 = new TableAdapterField(FieldsName.RegistroC176, DbType.Boolean);

        /// <summary>
        /// Defaults are applied here, at construction, and Execute() does not apply them again. A
        /// value assigned to Usuario or Computador after construction is the one the procedure
        /// receives.
        /// </summary>
        public sp0090_SFD() : base("sp_SFD", "sp0090_SFD")
        {
            SetDefaulValues();
        }
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entity.GetInt32(); }
            set { m_Entity.Value = value; }
        }
        public DateTime DateStart
        {
            get { return m_DateStart.GetDateTime(); }
            set { m_DateStart.Value = value; }
        }
        public DateTime DateEnd
        {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }

        public bool BlocoH
        {
            get { return m_BlocoH.GetBool(); }
            set { m_BlocoH.Value = value; }
        }

        public int InventarioFiscalId
        {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        public int FinalidadeId
        {
            get { return m_FinalidadeId.GetInt32(); }
            set { m_FinalidadeId.Value = value; }
        }

        public int PerfilId
        {
            get { return m_perfilId.GetInt32(); }
            set { m_perfilId.Value = value; }
        }

        public bool Registro1100
        {
            get { return m_Registro1100.GetBoolean(); }
            set { m_Registro1100.Value = value; }
        }
        public bool Registro1200
        {
            get { return m_Registro1200.GetBoolean(); }
            set { m_Registro1200.Value = value; }
        }
        public bool Registro1300
        {
            get { return m_Registro1300.GetBoolean(); }
            set { m_Registro1300.Value = value; }
        }
        public bool Registro1390
        {
            get { return m_Registro1390.GetBoolean(); }
            set { m_Registro1390.Value = value; }
        }
        public bool Registro1400
        {
            get { return m_Registro1400.GetBoolean(); }
            set { m_Registro1400.Value = value; }
        }
        public bool Registro1500
        {
            get { return m_Registro1500.GetBoolean(); }
            set { m_Registro1500.Value = value; }
        }
        public bool Registro1600
        {
            get { return m_Registro1600.GetBoolean(); }
            set { m_Registro1600.Value = value; }
        }
        public bool Registro1700
        {
            get { return m_Registro1700.GetBoolean(); }
            set { m_Registro1700.Value = value; }
        }
        public bool Registro1800
        {
            get { return m_Registro1800.GetBoolean(); }
            set { m_Registro1800.Value = value; }
        }

        public bool BlocoG
        {
            get { return m_BlocoG.GetBool(); }
            set { m_BlocoG.Value = value; }
        }

        public bool BlocoK
        {
            get { return m_BlocoK.GetBool(); }
            set { m_BlocoK.Value = value; }
        }

        /// <summary>
        /// Callers set this switch through the property name RegisttroC173, while the parameter it
        /// fills is still named RegistroC173 in FieldsName.
        /// </summary>
        public bool RegisttroC173
        {
            get { return m_RegistroC173.GetBoolean(); }
            set { m_RegistroC173.Value = value; }
        }
        /// <summary>
        /// As above, the property is RegisttroC113 and the parameter it fills is RegistroC113.
        /// </summary>
        public bool RegisttroC113
        {
            get { return m_RegistroC113.GetBoolean(); }
            set { m_RegistroC113.Value = value; }
        }
        public bool RegistroC176
        {
            get { return m_RegistroC176.GetBoolean(); }
            set { m_RegistroC176.Value = value; }
        }


        /// <summary>
        /// The user id is looked up with the connection's CompanyDb and UserName. If GetByKey finds
        /// no such user, Usuario is sent as "0" and construction still succeeds. Computador is set
        /// to the local machine name in both cases.
        /// </summary>
        private void SetDefaulValues()
        {
            User user = new User(Connection.Instance.ConnectionParameter.CompanyDb);
            int sapID = 0;
            if (user.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                sapID = user.InternalK;
            }

            // The numeric id is converted to text because the Usuario field holds a string. For
            // example, id 5 is sent as "5".
            Usuario = Convert.ToString(sapID);
            Computador = Environment.MachineName;
        }

        /// <summary>
        /// Set this to the output folder before calling Execute(). After a successful run it holds
        /// the full path of the written file.
        /// </summary>
        public string Directory { get; set; }
        /// <summary>
        /// Returns false without touching Directory when the base Execute(true) reports failure. On
        /// success, the file name is read from the first result row, so the procedure must return
        /// at least one row; an empty Result makes Rows[0] throw.
        /// </summary>
        public bool Execute()
        {
            _log.DebugFormat("Chamando a procedure [{0}]", ProcedureName);
            if (!Execute(true))
            {
                return false;
            }

            // Only the first row supplies the file name, taken from the ResultDefault.FileName
            // column. For example, Directory "out" and the name "a.txt" give "out\a.txt" on
            // Windows.
            var fullName = Path.Combine(Directory, Result.Rows[0][ResultDefault.FileName].ToString());
            _log.DebugFormat("Gerando o arquivo em [{0}]", fullName);
            // Directory is overwritten before saving, so it names the file even when SaveFile
            // returns false. A later Execute() on the same instance combines the next name under
            // it, such as "out\a.txt\b.txt".
            Directory = fullName;
            // SaveFile receives the whole Result table, the ResultDefault.Conteudo column name and
            // the path, and its bool becomes this method's result.
            return StreamWrite.SaveFile(Result, ResultDefault.Conteudo, fullName);
        }
    }
}
