/*
 * Wraps the sp_SEF procedure and saves what it returns to a file. The caller sets Entidade, the
 * date range, the Reg and State options and Directory. Execute() then sets Usuario and Computador
 * and calls the base Execute(true). When Result has at least one row, it combines Directory with
 * the file name from the first row and passes Result, the ResultDefault.Conteudo column and that
 * path to StreamWrite.SaveFile. Directory is then replaced by the full path, so after such a run
 * it names the file rather than the folder.
 */
using System;
using System.Data;
using System.IO;
using Obberel.Cryptography;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Exceptions;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using GaldeZa.DI.Script.Helpers.Obrigacao;

namespace GaldeZa.DI.Script {
    public class sp0025_SEF : TaxOneStoredProcedure {
        /// <summary>
        /// Maps property names to the procedure's parameter names. DateStart and DateEnd go out as
        /// DtIni and DtFin, Reg74 as RegInv74 and State as Estado.
        /// </summary>
        public struct FieldsName {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DateStart = "DtIni";
            public static readonly string DateEnd = "DtFin";
            public static readonly string Reg1011 = "Reg1011";
            public static readonly string Reg1012 = "Reg1012";
            public static readonly string Reg74 = "RegInv74";
            public static readonly string State = "Estado";
            public static readonly string Reg8815Energia = "Reg8815Energia";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
        }
        
        /// <summary>
        /// Computador and Usuario are built with a number in place of a DbType and are read with
        /// GetString. As a result, the numeric user id is sent as text.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, 100);
        private TableAdapterField m_Entity = new TableAdapterField(FieldsName.Entidade, DbType.Int32);
        private TableAdapterField m_DateStart = new TableAdapterField(FieldsName.DateStart, DbType.DateTime);
        private TableAdapterField m_DateEnd = new TableAdapterField(FieldsName.DateEnd, DbType.DateTime);
        /// <summary>
        /// Reg1011, Reg1012, Reg74 and State are built with 1 in place of a DbType and are all read
        /// back through string or Int16 getters.
        /// </summary>
        private TableAdapterField m_Reg1011 = new TableAdapterField(FieldsName.Reg1011, 1);
        private TableAdapterField m_Reg1012 = new TableAdapterField(FieldsName.Reg1012, 1);
        private TableAdapterField m_Reg74 = new TableAdapterField(FieldsName.Reg74, 1);
        private TableAdapterField m_State = new TableAdapterField(FieldsName.State, 1);
        private TableAdapterField m_Reg8815Energia = new TableAdapterField(FieldsName.Reg8815Energia, DbType.Int32);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, DbType.Int32);
        public sp0025_SEF() : base("sp_SEF", "sp0025_SEF") {
        }
        public string Computador {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public string Usuario {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public int Entidade {
            get { return m_Entity.GetInt32(); }
            set { m_Entity.Value = value; }
        }
        public DateTime DateStart {
            get { return m_DateStart.GetDateTime(); }
            set { m_DateStart.Value = value; }
        }
        public DateTime DateEnd {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }

        public string Reg1011 {
            get { return m_Reg1011.GetString(); }
            set { m_Reg1011.Value = value; }
        }

        public string Reg1012 {
            get { return m_Reg1012.GetString(); }
            set { m_Reg1012.Value = value; }
        }

        public string State {
            get { return m_State.GetString(); }
            set { m_State.Value = value; }
        }

        public int Reg8815Energia {
            get { return m_Reg8815Energia.GetInt16(); }
            set { m_Reg8815Energia.Value = value; }
        }

        public int InventarioFiscalId {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        /// <summary>
        /// Reg74 is stored as the text "1" or "0". The setter turns the bool into Int16 1 or 0 and
        /// then into a string. The getter reads it back as Int16 and treats any non-zero value as
        /// true. For example, setting true stores "1", which reads back as true.
        /// </summary>
        public bool Reg74{
            get { return Convert.ToBoolean(m_Reg74.GetInt16()); }
            set { m_Reg74.Value = Convert.ToString(Convert.ToInt16(value)); }
        }

        /// <summary>
        /// If GetByKey does not find the connection's UserName, Usuario is sent as "0" instead of
        /// the run failing. Computador is set to the local machine name in both cases.
        /// </summary>
        private void SetDefaulValues()
        {
            Connection conn = Connection.Instance;
            User user = new User(conn.ConnectionParameter.CompanyDb);
            int sapID = 0;
            if (user.GetByKey(conn.ConnectionParameter.UserName))
            {
                sapID = user.InternalK;
            }

            Usuario = Convert.ToString(sapID);
            Computador = Environment.MachineName;
        }

        /// <summary>
        /// Set this to the output folder before calling Execute(). After a run that returns rows,
        /// it holds the full file path.
        /// </summary>
        public string Directory { get; set; }
        /// <summary>
        /// Returns false and writes nothing when the base Execute(true) fails or Result has no
        /// rows. Otherwise it returns the value that SaveFile returns.
        /// </summary>
        public bool Execute() {
            SetDefaulValues();
            if (Execute(true) && Result.Rows.Count > 0) {
                // Only the first row supplies the file name, taken from the ResultDefault.FileName
                // column. For example, Directory "out" and the name "a.txt" combine to "out\a.txt"
                // on Windows.
                var fullName = Path.Combine(Directory, Result.Rows[0][ResultDefault.FileName].ToString());
                // Directory is overwritten before saving, so a second Execute() on the same
                // instance combines the next name under the previous file path, such as
                // "out\a.txt\b.txt".
                Directory = fullName;
                return StreamWrite.SaveFile(Result, ResultDefault.Conteudo, fullName);
            }
            return false;
        }

    }
}
