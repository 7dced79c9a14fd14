/*
 * Holds the parameters for Sp_GetInventario. Usuario, Entidade and Data are exposed through
 * properties; Computador is a field only. The constructor fills Computador and Usuario once. With
 * no Execute override they are not refreshed per call, and calling SetDefaulValue again is the
 * only way to update Computador.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Users;
using System;

namespace GaldeZa.DI.Script
{
    public class sp0007_1_GetInventario : GaldeZaStoredProcedure
    {
        public sp0007_1_GetInventario() : base("Sp_GetInventario", new[] { "sp0007_1_GetInventario" })
        {
            SetDefaulValue();
        }

        #region FieldDefinition

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Data = "Data";
        }

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Data = "Data";
        }
        #endregion

        #region Properties
        /// <summary>
        /// No property exposes this field, so only SetDefaulValue writes it.
        /// </summary>
        Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);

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

        Obberel.DI.TableAdapterField m_Data = new Obberel.DI.TableAdapterField(FieldsName.Data, FieldsDescription.Data, System.Data.DbType.DateTime);
        public DateTime Data
        {
            get { return m_Data.GetDateTime(); }
            set { m_Data.Value = value; }
        }
        #endregion

        /// <summary>
        /// Usuario takes the InternalK of the user that B1Helper.GetUser finds for the connection's
        /// user name and company database.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;
            Connection connect = Connection.Instance;
            User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connect.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;

        }

    }
}
