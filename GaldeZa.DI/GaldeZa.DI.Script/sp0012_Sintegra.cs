/*
 * Runs sp_Sintegra and saves its result as a file. Each property stores its value in a private
 * TableAdapterField. Execute first sets Usuario and Computador from the connection user and the
 * machine name. If the call succeeds with at least one row, it takes the file name from the first
 * row, joins it to Directory and passes the whole result to StreamWrite.SaveFile. The nested
 * dictionaries list codes and descriptions for Reg1011, Reg1012 and TypeMov; nothing in the class
 * checks property values against them.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace GaldeZa.DI.Script
{
    public class sp0012_Sintegra : GaldeZaStoredProcedure
    {
        public sp0012_Sintegra() : base("sp_Sintegra", new[] { "sp0012_Sintegra" })
        {

        }

        #region FieldDefinition

        /// <summary>
        /// Parameter names for the fields. They can differ from the properties: DateStart and
        /// DateEnd go out as DtIni and DtFin, Reg74 as RegInv74, and State as Estado.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DateStart = "DtIni";
            public static readonly string DateEnd = "DtFin";
            public static readonly string DtiniRessarcimento = "DtiniRessarcimento";
            public static readonly string Reg1011 = "Reg1011";
            public static readonly string Reg1012 = "Reg1012";
            public static readonly string Reg74 = "RegInv74";
            public static readonly string DataInventario = "DataInventario";
            public static readonly string State = "Estado";
            public static readonly string TypeMov = "TypeMov";
            public static readonly string InvIcmsSt = "InvIcmsSt";
            public static readonly string TipoContribuinte = "TipoContribuinte";
            public static readonly string DecretoMGRessarcimentoSt = "DecretoMGRessarcimentoSt";
        }
        #endregion

        #region Properties

        private Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, null, 100);
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        /// <summary>
        /// Usuario is a string here, unlike the Int32 user fields of the other wrappers, so
        /// SetDefaulValues converts the user key to text.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, null, 100);
        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_Entity = new Obberel.DI.TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
        public int Entidade
        {
            get { return m_Entity.GetInt32(); }
            set { m_Entity.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_DateStart = new Obberel.DI.TableAdapterField(FieldsName.DateStart, null, System.Data.DbType.DateTime);
        public DateTime DateStart
        {
            get { return m_DateStart.GetDateTime(); }
            set { m_DateStart.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_DateEnd = new Obberel.DI.TableAdapterField(FieldsName.DateEnd, null, System.Data.DbType.DateTime);
        public DateTime DateEnd
        {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_DtiniRessarcimento = new Obberel.DI.TableAdapterField(FieldsName.DtiniRessarcimento, null, System.Data.DbType.DateTime);
        public DateTime DtiniRessarcimento
        {
            get { return m_DtiniRessarcimento.GetDateTime(); }
            set { m_DtiniRessarcimento.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_Reg1011 = new Obberel.DI.TableAdapterField(FieldsName.Reg1011, null, 1);
        public string Reg1011
        {
            get { return m_Reg1011.GetString(); }
            set { m_Reg1011.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_Reg1012 = new Obberel.DI.TableAdapterField(FieldsName.Reg1012, null, 1);
        public string Reg1012
        {
            get { return m_Reg1012.GetString(); }
            set { m_Reg1012.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_State = new Obberel.DI.TableAdapterField(FieldsName.State, null, 5);
        public string State
        {
            get { return m_State.GetString(); }
            set { m_State.Value = value; }
        }

        /// <summary>
        /// Reg74 and InvIcmsSt are built with the integer overload (1) but read through GetInt16
        /// and widened to int. Their setters store the int as given.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Reg74 = new Obberel.DI.TableAdapterField(FieldsName.Reg74, null, 1);
        public int Reg74
        {
            get { return m_Reg74.GetInt16(); }
            set { m_Reg74.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_DataInventario = new Obberel.DI.TableAdapterField(FieldsName.DataInventario, null, System.Data.DbType.DateTime);
        public DateTime DataInventario
        {
            get { return m_DataInventario.GetDateTime(); }
            set { m_DataInventario.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_TypeMov = new Obberel.DI.TableAdapterField(FieldsName.TypeMov, null, 1);
        public string TypeMov
        {
            get { return m_TypeMov.GetString(); }
            set { m_TypeMov.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_InvIcmsSt = new Obberel.DI.TableAdapterField(FieldsName.InvIcmsSt, null, 1);
        public int InvIcmsSt
        {
            get { return m_InvIcmsSt.GetInt16(); }
            set { m_InvIcmsSt.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_TipoContribuinte = new Obberel.DI.TableAdapterField(FieldsName.TipoContribuinte, null, 1);
        public string TipoContribuinte
        {
            get { return m_TipoContribuinte.GetString(); }
            set { m_TipoContribuinte.Value = value; }
        }

        private Obberel.DI.TableAdapterField m_DecretoMGRessarcimentoSt = new Obberel.DI.TableAdapterField(FieldsName.DecretoMGRessarcimentoSt, null, System.Data.DbType.Int32);
        public int DecretoMGRessarcimentoSt
        {
            get { return m_DecretoMGRessarcimentoSt.GetInt32(); }
            set { m_DecretoMGRessarcimentoSt.Value = value; }
        }
        #endregion

        #region Default Value

        /// <summary>
        /// Private and called only from Execute, so defaults are applied on every run and replace
        /// any caller values for Usuario and Computador.
        /// </summary>
        private void SetDefaulValues()
        {
            var usu = new Obberel.DI.B1.Users.User(Obberel.DI.Connection.Instance.ConnectionParameter.CompanyDb);
            // If the user is not found, cod stays 0 and Usuario becomes "0". A found user with
            // InternalK 12 gives "12".
            var cod = 0;
            if (usu.GetByKey(Obberel.DI.Connection.Instance.ConnectionParameter.UserName))
            {
                cod = usu.InternalK;
            }

            Usuario = Convert.ToString(cod);
            Computador = System.Environment.MachineName;
        }
        #endregion

        #region Publics
        /// <summary>
        /// Must hold the target folder before Execute, since Path.Combine throws on null. After a
        /// successful Execute it holds the full file path instead.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// Not an override. A call with no arguments binds here, while Execute(true) on this type
        /// reaches the base method and skips both the defaults and the file writing.
        /// </summary>
        public bool Execute()
        {
            SetDefaulValues();
            // Returns false without writing when the base call fails or returns no rows.
            if (base.Execute(true) && base.Result.Rows.Count > 0)
            {

                // Only the first row's file name is used. If that name is rooted, Path.Combine
                // returns it alone and Directory is ignored. For example, folder out and name
                // a.txt combine to the path out plus a.txt.
                string filename = Path.Combine(Directory, base.Result.Rows[0][ResultDefault.FileName].ToString());
                // Directory is replaced by the full path. A second Execute on the same object
                // therefore combines against that file path unless the caller resets Directory.
                Directory = filename;
                // The whole Result goes to SaveFile with the Conteudo column key, and SaveFile's
                // return value becomes this method's result.
                return StreamWrite.SaveFile(base.Result, ResultDefault.Conteudo, filename);
            }
            return false;
        }
        #endregion

        #region Reg1011
        /// <summary>
        /// Each new instance fills three codes: interstate operations under tax substitution only,
        /// interstate operations with or without it, and all of the informant's operations.
        /// Dictionary.Add throws on a repeated key, so any added code must be new.
        /// </summary>
        public class Reg1011Collection : Dictionary<string, string>
        {
            public Reg1011Collection()
            {
                Add("1", "Interestaduais - somente operações sujeitas ao regime da Substituição Tributária");
                Add("2", "Interestaduais - operações com ou sem Substituição Tributária");
                Add("3", "Totalidade das operações do informante");
            }
        }
        #endregion        

        #region Reg1012
        /// <summary>
        /// Four codes: a normal file, a total rectification, an additive rectification, and an
        /// undoing of operations that were not carried out.
        /// </summary>
        public class Reg1012Collection : Dictionary<string, string>
        {
            public Reg1012Collection()
            {
                Add("1", "Normal");
                Add("2", "Retificação total de arquivo: substituição total de informações prestadas pelo contribuinte referentes a este período");
                Add("3", "Retificação aditiva de arquivo: acréscimo de informação não incluída em arquivos já apresentados");
                Add("4", "Desfazimento: arquivo de informação referente a operações/prestações não efetivadas. Neste caso, o arquivo deverá conter, além dos registros tipo 10 e tipo 90, apenas os registros referentes às operações/prestações não efetivadas");
            }
        }
        #endregion

        #region TypeMov
        /// <summary>
        /// T selects all movements, 0 only entries and 1 only exits.
        /// </summary>
        public class TypeMovCollection : Dictionary<string, string>
        {
            public TypeMovCollection()
            {
                Add("T", "Todos os Movimentos"); 
                Add("0", "Somente Mov.Entradas");
                Add("1", "Somente Mov.Saídas");
            }
        }
        #endregion
    }
}
