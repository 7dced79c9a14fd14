/*
 * Runs the sp300_FCont procedure for one entity and date range and saves its output to disk.
 * Execute fills the five parameter fields declared at the bottom, runs the base procedure,
 * requires at least one result row, then writes the Conteudo column of the result to a file named
 * by the first row.
 */
using System;
using System.Data;
using System.IO;
using Obberel.DI;
using GaldeZa.DI.Script;

namespace GaldeZa.DI.FCont.Procedures
{
    public class sp300_FCont : TaxOneStoredProcedure
    {
        public sp300_FCont() : base("FCont", new string[] { "sp300_FCont" })
        {

        }

        public bool Execute(int pUserId, int pEntidadeId, DateTime pDateInicio, DateTime pDataTermino, string pDir)
        {
            // The machine name and the caller's user id go with the entity and dates as procedure
            // parameters.
            m_Computador.Value = Environment.MachineName;
            m_Usuario.Value = pUserId;
            m_Entity.Value = pEntidadeId;
            m_DataInicio.Value = pDateInicio;
            m_DataTermino.Value = pDataTermino;

            this.Execute(true);

            // An empty result throws here, so no file is written and false is not returned in that
            // case.
            if (this.Result.Rows.Count == 0)
            {
                throw new Exception("A excução do processo não resultou em nenhum linha.");
            }

            // Only row 0 supplies the file name. The whole Result table goes to SaveFile with the
            // Conteudo column.
            var _file = Path.Combine(pDir, this.Result.Rows[0][ResultDefault.FileName].ToString());
            return StreamWrite.SaveFile(this.Result, ResultDefault.Conteudo, _file);
        }

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataTermino = "DataTermino";
        }
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, 100);
        private TableAdapterField m_Entity = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, null, DbType.DateTime);
        private TableAdapterField m_DataTermino = new TableAdapterField(FieldsName.DataTermino, null, DbType.DateTime);
    }
}
