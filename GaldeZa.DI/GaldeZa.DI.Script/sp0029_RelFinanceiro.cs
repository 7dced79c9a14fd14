/*
 * Wraps Sp_RelFinanceiro with eight typed TableAdapterField parameters, each reached through a
 * property that writes the field's Value and reads it back with a typed getter. The constructor
 * sets Computador and Usuario once, from the local machine and the connection's user. Execute is
 * not overridden, so those defaults stay until a caller replaces them. The other six parameters
 * get values only through their setters: Entidade, MatrizConsolidadora, the DataIni/DataFin range,
 * TemplateId and SomenteVisao.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.Script
{
    public class sp0029_RelFinanceiro : TaxOneStoredProcedure
    {
        /// <summary>
        /// Field initializers have already run when this body executes, so SetDefaultValues finds
        /// all eight fields constructed.
        /// </summary>
        public sp0029_RelFinanceiro()
           : base("Sp_RelFinanceiro", "sp0029_RelFinanceiro")
        {
            // Building an instance therefore needs Connection.Instance with its
            // ConnectionParameter available, because the user lookup happens here rather than at
            // execution.
            SetDefaultValues();
        }

        /// <summary>
        /// Campos da tabela temporária que esse SP gera.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each string becomes the name of the matching TableAdapterField below, so changing
            /// one renames only that parameter.
            /// </summary>
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string SomenteVisao = "SomenteVisao";
        }

        /// <summary>
        /// Descrição dos campos
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Descriptions repeat the names, except Usuario, whose description carries an accent.
            /// </summary>
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string SomenteVisao = "SomenteVisao";
        }
               
        /// <summary>
        /// Integer overload with 100 rather than a DbType; the Computador getter reads it back with
        /// GetString.
        /// </summary>
        private readonly TableAdapterField m_Computador = new TableAdapterField(
                                                FieldsName.Computador,
                                                FieldsDescription.Computador,
                                                100); //<---- será passado por .NET (usar MachineName)

        /// <summary>
        /// Receives user.InternalK in SetDefaultValues; the Usuario setter can replace it
        /// afterwards, and nothing in this class resets it.
        /// </summary>
        private readonly TableAdapterField m_Usuario = new TableAdapterField(
                                                FieldsName.Usuario,
                                                FieldsDescription.Usuario,
                                                DbType.Int32);

        private readonly TableAdapterField m_MatrizConsolidadora = new TableAdapterField(
                                                FieldsName.MatrizConsolidadora,
                                                FieldsDescription.MatrizConsolidadora,
                                                DbType.Int32);

        private readonly TableAdapterField m_Entidade = new TableAdapterField(
                                                FieldsName.Entidade,
                                                FieldsDescription.Entidade,
                                                DbType.Int32);

        /// <summary>
        /// DataIni and DataFin are separate DateTime fields, and no ordering between them is
        /// checked in this class.
        /// </summary>
        private readonly TableAdapterField m_DataIni = new TableAdapterField(
                                                FieldsName.DataIni,
                                                FieldsDescription.DataIni,
                                                DbType.DateTime);

        private readonly TableAdapterField m_DataFin = new TableAdapterField(
                                                FieldsName.DataFin,
                                                FieldsDescription.DataFin,
                                                DbType.DateTime);

        private readonly TableAdapterField m_TemplateId = new TableAdapterField(
                                                FieldsName.TemplateId,
                                                FieldsDescription.TemplateId,
                                                DbType.Int32);

        /// <summary>
        /// Int32 rather than bool, so SomenteVisao takes and returns an int.
        /// </summary>
        private readonly TableAdapterField m_SomenteVisao = new TableAdapterField(
                                                FieldsName.SomenteVisao,
                                                FieldsDescription.SomenteVisao,
                                                DbType.Int32);


        #region Propriedades
        /// <summary>
        /// Starts out as the machine name set by the constructor; assigning here replaces that
        /// value, and nothing in this class sets it again.
        /// </summary>
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
        
        public int MatrizConsolidadora
        {
            get { return m_MatrizConsolidadora.GetInt32(); }
            set { m_MatrizConsolidadora.Value = value; }
        }

        public DateTime DataIni
        {
            get { return m_DataIni.GetDateTime(); }
            set { m_DataIni.Value = value; }
        }

        public DateTime DataFin
        {
            get { return m_DataFin.GetDateTime(); }
            set { m_DataFin.Value = value; }
        }

        public int TemplateId
        {
            get { return m_TemplateId.GetInt32(); }
            set { m_TemplateId.Value = value; }
        }

        public int SomenteVisao
        {
            get { return m_SomenteVisao.GetInt32(); }
            set { m_SomenteVisao.Value = value; }
        }
        #endregion


        /// <summary>
        /// Resolves the connection's user through B1Helper.GetUser, passing the user name and
        /// company database from the connection parameters, and stores its InternalK as Usuario.
        /// </summary>
        private void SetDefaultValues()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection connection = Connection.Instance;

            var user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName,
                connection.ConnectionParameter.CompanyDb);

            // Written straight to the field rather than through the Usuario property; both paths
            // store into m_Usuario.Value.
            m_Usuario.Value = user.InternalK;
        }

    }
}
