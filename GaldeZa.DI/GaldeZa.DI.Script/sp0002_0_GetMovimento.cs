/*
 * Holds the parameters for sp_GetMovimento in private TableAdapterField instances exposed through
 * properties. Computador and Usuario are filled from the machine name and the connection user
 * twice: when the object is built and again on each Execute. Values a caller assigns to those two
 * therefore reach the call only through ExecuteSemValoresPadrao. Op, Entidade and the two dates
 * are always left to the caller.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using System;
using System.Text;

namespace GaldeZa.DI.Script
{
    public class sp0002_0_GetMovimento : GaldeZaStoredProcedure
    {
        public sp0002_0_GetMovimento() : base("sp_GetMovimento", new[] { "sp0002_0_GetMovimento" })
        {
            // Fills the defaults at construction, so the properties read real values even before
            // any Execute.
            SetDefaulValue();
        }

        #region FieldDefinition
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Op = "Op";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
        }

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Op = "Op";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
        }
        #endregion

        #region Properties
        Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        public string Computador 
        { 
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        /// <summary>
        /// Created with the integer overload (1) and handled as a string.
        /// </summary>
        Obberel.DI.TableAdapterField m_Op = new Obberel.DI.TableAdapterField(FieldsName.Op, FieldsDescription.Op, 1);
        public string Op
        {
            get { return m_Op.GetString(); }
            set { m_Op.Value = value; }
        }

        Obberel.DI.TableAdapterField m_DataIni = new Obberel.DI.TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, System.Data.DbType.DateTime);
        public DateTime DataIni
        {
            get { return m_DataIni.GetDateTime(); }
            set { m_DataIni.Value = value; }
        }

        Obberel.DI.TableAdapterField m_DataFin = new Obberel.DI.TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, System.Data.DbType.DateTime);
        public DateTime DataFin
        {
            get { return m_DataFin.GetDateTime(); }
            set { m_DataFin.Value = value; }
        }
        #endregion

        /// <summary>
        /// Computador becomes this machine's name. Usuario becomes the InternalK of the B1 user
        /// found by the connection's user name in the connection's company database.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;
            Connection connect = Connection.Instance;
            User user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connect.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;
        }

        /// <summary>
        /// Runs the base call without refreshing defaults, so Computador and Usuario keep whatever
        /// the constructor or the caller last set.
        /// </summary>
        public bool ExecuteSemValoresPadrao(bool comResultado = true)
        {
            return base.Execute(comResultado);
        }

        public override bool Execute(bool withResult = true)
        {
            // Overwrites Computador and Usuario just before the call and discards caller values.
            // Use ExecuteSemValoresPadrao to keep them.
            SetDefaulValue();
            return base.Execute(withResult);
        }
    }
}
