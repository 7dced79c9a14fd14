/*
 * Wraps Sp_GetModeloFinanceiroFormato with four parameters; callers set Entidade and TemplateId
 * through properties. Execute is overridden so that, right before the base execution, the machine
 * name and the current user's internal key are written into Computador and Usuario. This happens
 * on every call, so those two values always reflect the moment of execution.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System;
using System.Data;

namespace GaldeZa.DI.Script
{
    public class sp0028_GetModeloFinanceiroFormato : TaxOneStoredProcedure
    {
        public sp0028_GetModeloFinanceiroFormato()
            : base("Sp_GetModeloFinanceiroFormato", "sp0028_GetModeloFinanceiroFormato")
        {
        }

        /// <summary>
        /// Campos da tabela temporária que esse SP gera.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string TemplateId = "TemplateId";
        }

        /// <summary>
        /// Descrição dos campos
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string TemplateId = "TemplateId";
        }

        /// <summary>
        /// Has no public property, so SetDefaulValue is the only place in this class that gives it
        /// a value.
        /// </summary>
        private readonly TableAdapterField m_Computador = new TableAdapterField(
                                                FieldsName.Computador,
                                                FieldsDescription.Computador,
                                                100); //<---- será passado por .NET (usar MachineName)

        private readonly TableAdapterField m_Usuario = new TableAdapterField(
                                                FieldsName.Usuario,
                                                FieldsDescription.Usuario,
                                                DbType.Int32);

        private readonly TableAdapterField m_Entidade = new TableAdapterField(
                                                FieldsName.Entidade,
                                                FieldsDescription.Entidade,
                                                DbType.Int32);

        private readonly TableAdapterField m_TemplateId = new TableAdapterField(
                                                FieldsName.TemplateId,
                                                FieldsDescription.Entidade,
                                                DbType.Int32);

        /// <summary>
        /// Public, so it can also be called directly; it fetches the user through B1Helper.GetUser
        /// with the connection's user name and company database and stores its InternalK.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection connection = Connection.Instance;

            var user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName,
                connection.ConnectionParameter.CompanyDb);

            // Writes the field directly, overwriting anything assigned earlier through the Usuario
            // property.
            m_Usuario.Value = user.InternalK;
            
        }

        /// <summary>
        /// Calls SetDefaulValue first, so a caller-set Usuario is replaced by the looked-up key
        /// before the base Execute runs with the same withResult argument.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            SetDefaulValue();
            return base.Execute(withResult);
        }

        #region Propriedades
        /// <summary>
        /// A value set here lasts only until the next Execute, which reassigns m_Usuario.
        /// </summary>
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

        /// <summary>
        /// Settable only through this property; no default is assigned in this class.
        /// </summary>
        public int TemplateId
        {
            get { return m_TemplateId.GetInt32(); }
            set { m_TemplateId.Value = value; }
        }
        #endregion

    }
}
