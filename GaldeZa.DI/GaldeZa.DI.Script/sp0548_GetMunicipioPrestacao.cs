/*
 * Wraps sp_GetMunicipioPrestacao with computer, user, entity and state fields, all supplied by the
 * caller since nothing fills defaults. Unlike the wrappers that take a numeric user id, Usuario
 * here is a string field of size 10.
 */
namespace GaldeZa.DI.Script
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class sp0548_GetMunicipioPrestacao : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Estado = "Estado";
        }

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string Estado = "Estado";
        }
        /// <summary>
        /// Computador is sized 100; Usuario and Estado use size 10, the overload used for
        /// string-valued fields.
        /// </summary>
        TableAdapterField _Computador = new TableAdapterField(sp0548_GetMunicipioPrestacao.FieldsName.Computador, sp0548_GetMunicipioPrestacao.FieldsDescription.Computador, 100);
        TableAdapterField _Usuario = new TableAdapterField(sp0548_GetMunicipioPrestacao.FieldsName.Usuario, sp0548_GetMunicipioPrestacao.FieldsDescription.Usuario, 10);
        TableAdapterField _Entidade = new TableAdapterField(sp0548_GetMunicipioPrestacao.FieldsName.Entidade, sp0548_GetMunicipioPrestacao.FieldsDescription.Entidade, System.Data.DbType.Int32);
        TableAdapterField _Estado = new TableAdapterField(sp0548_GetMunicipioPrestacao.FieldsName.Estado, sp0548_GetMunicipioPrestacao.FieldsDescription.Estado, 10);

        /// <summary>
        /// The base receives the lower-case sp_ prefix name, distinct from the class name given as
        /// its sole array entry.
        /// </summary>
        public sp0548_GetMunicipioPrestacao()
            : base("sp_GetMunicipioPrestacao", new string[] { "sp0548_GetMunicipioPrestacao" })
        {
        }

        public string Computador
        {
            get { return this._Computador.GetString(); }
            set { this._Computador.Value = value; }
        }

        /// <summary>
        /// Read back with GetString, matching the sized constructor above; an integer user id must
        /// be converted to text before assignment.
        /// </summary>
        public string Usuario
        {
            get { return this._Usuario.GetString(); }
            set { this._Usuario.Value = value; }
        }

        public int Entidade
        {
            get { return this._Entidade.GetInt32(); }
            set { this._Entidade.Value = value; }
        }

        /// <summary>
        /// Estado is read and written as a string, like Computador and Usuario.
        /// </summary>
        public string Estado
        {
            get { return this._Estado.GetString(); }
            set { this._Estado.Value = value; }
        }
    }
}
