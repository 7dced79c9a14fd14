/*
 * Wraps Sp_Relatorio_FUST_FUNTTEL with computer, user, consolidating head office and a date range.
 * Nothing here fills defaults, so callers must set all five properties, including Computador and
 * Usuario, before the base runs it.
 */
namespace GaldeZa.DI.Script
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class sp0546_Relatorio_FUST_FUNTTEL : TaxOneStoredProcedure
    {
        /// <summary>
        /// Fields are declared before the nested structs they read; static readonly members are
        /// initialized before first use, so textual order does not matter.
        /// </summary>
        TableAdapterField _Computador = new TableAdapterField(sp0546_Relatorio_FUST_FUNTTEL.FieldsName.Computador, sp0546_Relatorio_FUST_FUNTTEL.FieldsDescription.Computador, 100);
        TableAdapterField _Usuario = new TableAdapterField(sp0546_Relatorio_FUST_FUNTTEL.FieldsName.Usuario, sp0546_Relatorio_FUST_FUNTTEL.FieldsDescription.Usuario, System.Data.DbType.Int32);
        TableAdapterField _MatrizConsolidadora = new TableAdapterField(sp0546_Relatorio_FUST_FUNTTEL.FieldsName.MatrizConsolidadora, sp0546_Relatorio_FUST_FUNTTEL.FieldsDescription.MatrizConsolidadora, System.Data.DbType.Int32);
        /// <summary>
        /// Uses FieldsDescription.DataInici as its label; the name it carries comes from
        /// FieldsName.DataInicial, which is DtIni.
        /// </summary>
        TableAdapterField _DataInicial = new TableAdapterField(sp0546_Relatorio_FUST_FUNTTEL.FieldsName.DataInicial, sp0546_Relatorio_FUST_FUNTTEL.FieldsDescription.DataInici, System.Data.DbType.DateTime);
        TableAdapterField _DataFinal = new TableAdapterField(sp0546_Relatorio_FUST_FUNTTEL.FieldsName.DataFinal, sp0546_Relatorio_FUST_FUNTTEL.FieldsDescription.DataFinal, System.Data.DbType.DateTime);

        /// <summary>
        /// Two names differ from their property names: DataInicial is carried as DtIni and
        /// DataFinal as DtFin, so editing these strings changes the name the field holds, not the
        /// C# property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string DataInicial = "DtIni";
            public static readonly string DataFinal = "DtFin";
        }

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string MatrizConsolidadora= "Matriz Consolidadora";
            public static readonly string DataInici = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        /// <summary>
        /// No OnlyCreate setting and no defaults: the constructor only hands the base its procedure
        /// name and the class name.
        /// </summary>
        public sp0546_Relatorio_FUST_FUNTTEL()
            : base("Sp_Relatorio_FUST_FUNTTEL", new string[] { "sp0546_Relatorio_FUST_FUNTTEL" })
        {
        }
        
        public string Computador
        {
            get { return this._Computador.GetString(); }
            set { this._Computador.Value = value; }
        }

        /// <summary>
        /// Usuario is an Int32 here, so pass the numeric user id, not a user name.
        /// </summary>
        public int Usuario
        {
            get { return this._Usuario.GetInt32(); }
            set { this._Usuario.Value = value; }
        }

        public int MatrizConsolidadora
        {
            get { return this._MatrizConsolidadora.GetInt32(); }
            set { this._MatrizConsolidadora.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return this._DataInicial.GetDateTime(); }
            set { this._DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return this._DataFinal.GetDateTime(); }
            set { this._DataFinal.Value = value; }
        }
    }
}
