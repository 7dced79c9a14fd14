/*
 * Wraps the Sp_GetParceiros procedure with five parameters: the machine name, a user id, an entity
 * id and two more integers named FiltrarPeloCardCode and FiltrarPeloCnpj. Execute fills Computador
 * and Usuario itself and then calls the base Execute, so any values a caller set on those two
 * properties are overwritten. The ExecuteSemValorPadrao overloads skip that step and run with
 * whatever the caller assigned. ObterIdUsuarioCorrente repeats the same user lookup for callers
 * that only need the id.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System.Data;

namespace GaldeZa.DI.Script
{
    public class sp0017_GetParceiros : TaxOneStoredProcedure
    {
        /// <summary>
        /// FieldsName holds the parameter names and FieldsDescription the matching labels. The two
        /// sets are identical except Usuario, whose label carries an accent.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string FiltrarPeloCardCode = "FiltrarPeloCardCode";
            public static readonly string FiltrarPeloCnpj = "FiltrarPeloCnpj";
        }
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string FiltrarPeloCardCode = "FiltrarPeloCardCode";
            public static readonly string FiltrarPeloCnpj = "FiltrarPeloCnpj";
        }

        private readonly TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private readonly TableAdapterField m_FiltrarPeloCardCode = new TableAdapterField(FieldsName.FiltrarPeloCardCode, FieldsDescription.FiltrarPeloCardCode, DbType.Int32);
        private readonly TableAdapterField m_FiltrarPeloCnpj = new TableAdapterField(FieldsName.FiltrarPeloCnpj, FieldsDescription.FiltrarPeloCnpj, DbType.Int32);
        
        public sp0017_GetParceiros() : base("Sp_GetParceiros", "sp0017_GetParceiros")
        {

        }

        /// <summary>
        /// Looks up the user with the connection's UserName and CompanyDb through B1Helper.GetUser
        /// and stores that user's InternalK. Execute calls it on every run, so this lookup has to
        /// succeed before the procedure is called.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;

            var conn = Connection.Instance;
            var user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

            m_Usuario.Value = user.InternalK;
        }

        /// <summary>
        /// Does the same lookup as SetDefaulValue but only returns the id and sets no field. Being
        /// internal, it can be called only from this assembly.
        /// </summary>
        internal static int ObterIdUsuarioCorrente()
        {
            var conn = Connection.Instance;
            var user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            return user.InternalK;
        }

        /// <summary>
        /// Defaults are applied on every call, replacing any Computador or Usuario the caller set.
        /// withResult is passed to the base unchanged.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            SetDefaulValue();
            return base.Execute(withResult);
        }
        /// <summary>
        /// A call with no arguments binds to this overload rather than the one with an optional
        /// parameter, so it always runs with withResult set to false.
        /// </summary>
        public void ExecuteSemValorPadrao()
        {
            base.Execute(false);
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

        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public int FiltrarPeloCardCode
        {
            get { return m_FiltrarPeloCardCode.GetInt32(); }
            set { m_FiltrarPeloCardCode.Value = value; }
        }

        public int FiltrarPeloCnpj
        {
            get { return m_FiltrarPeloCnpj.GetInt32(); }
            set { m_FiltrarPeloCnpj.Value = value; }
        }

        /// <summary>
        /// Leaves Computador and Usuario as the caller set them. It is reached only when
        /// comResultado is passed explicitly, because a call without arguments picks the overload
        /// above.
        /// </summary>
        public void ExecuteSemValorPadrao(bool comResultado = true)
        {
            base.Execute(comResultado);
        }
    }
}
