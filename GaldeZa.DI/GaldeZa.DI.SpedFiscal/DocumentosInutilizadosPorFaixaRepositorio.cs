/*
 * Reads disabled numbering ranges for a company from its inventory database and expands each range
 * into one record per document number. ObterDocumentosInutilizadosPorFaixa picks the HANA or SQL
 * Server text of the same query from Connection.Instance.IsHana, runs it and passes the resulting
 * table to PreecherRegistro. Both query builders select processes with status 17 that also have a
 * status-17 history entry dated inside the period, restricted to the entity's ID.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Infra.Provider;

namespace GaldeZa.DI.SpedFiscal
{
    public class DocumentosInutilizadosPorFaixaRepositorio
    {
        public List<DocumentosInutilizadosPorFaixa> ObterDocumentosInutilizadosPorFaixa(Entidade entidade, DateTime datainicio, DateTime datafinal)
        {
            List<string> querys = new List<string>();
            string query = "";

            if (Connection.Instance.IsHana)
                query = ObterQueryHana(entidade, datainicio, datafinal);
            else
                query = ObterQuerySqlServer(entidade, datainicio, datafinal);

            querys.Add(query);

            if (!querys.Any())
                return new List<DocumentosInutilizadosPorFaixa>();

            // The chosen text runs through SqlServerQuery in both cases, and the two texts differ
            // only in how the database name is quoted.
            var dataTable = Connection.Instance.SqlServerQuery(query);

            var listaDocumentos = PreecherRegistro(dataTable);

            return listaDocumentos;
        }
        /// <summary>
        /// Each row's range is inclusive at both ends: SerialFrom 10 and SerialTo 12 give three
        /// records, for 10, 11 and 12, and a row whose SerialTo is below SerialFrom gives none.
        /// </summary>
        private List<DocumentosInutilizadosPorFaixa> PreecherRegistro(DataTable dataTable)
        {
            List<DocumentosInutilizadosPorFaixa> listaDocumentos = new List<DocumentosInutilizadosPorFaixa>();
            foreach (DataRow row in dataTable.Rows)
            {
                // Emitter, operation, situation and model are fixed for every record, and only the
                // series and the number come from the row.
                string indicadorEmitente = "0";
                string indicadorOperacao = "1";
                string situacao = "05";
                string modelo = "55";
                string seriesStr = row.Field<string>("SerieStr");
                // Both bounds are read as int, so a null in either column makes Field<int> throw
                // instead of skipping the row.
                int serialFrom = row.Field<int>("SerialFrom");
                int serialTo = row.Field<int>("SerialTo");
                for (int i = serialFrom; i <= serialTo; i++)
                {
                    var doc = new DocumentosInutilizadosPorFaixa
                    {
                        IndicadorEmitente = indicadorEmitente,
                        IndicadorOperacao = indicadorOperacao,
                        Modelo = modelo,
                        SeriesStr = seriesStr,
                        Serial = i,
                        Situacao = situacao,
                    };
                    listaDocumentos.Add(doc);
                }
            }
            return listaDocumentos;
        }
        private string ObterQuerySqlServer(Entidade entidade, DateTime pdatainicio, DateTime pdatafinal)
        {
            // Both dates become yyyyMMdd text placed straight into the query, so any time of day
            // in the parameters is dropped.
            var datainicio = pdatainicio.ToString("yyyyMMdd");
            var datafinal = pdatafinal.ToString("yyyyMMdd");


            #region query
            // SQL Server form, where the database name is bracketed and joined with '..' to reach
            // the default schema. The inner query groups history by DisablingId, so a process with
            // several matching history entries still joins only once.
            string query = string.Format(@"Select
                            T0.""ModelId"",
                            T0.""SerieStr"",
                            T0.""SerialFrom"",
                            T0.""SerialTo""
                            From [{0}]..""DisablingProcess"" T0
                            INNER JOIN
                            (Select
                            T1.""DisablingId""
                            From [{1}]..""DisablingProcessHist"" T1
                            Where T1.""StatusId""=17
                            and T1.""DateAdd"">='{2}'
                            and T1.""DateAdd""<='{3}' 
                            Group by T1.""DisablingId""
                            ) T2 ON T0.""Id""=T2.""DisablingId""
                            Where T0.""CompanyId""='{4}'
                              and T0.""StatusId""=17
                            ", entidade.GetDbInvName(),
                entidade.GetDbInvName(),
                datainicio,
                datafinal,
                entidade.ID);
            #endregion

            return query;
        }
        /// <summary>
        /// HANA form of the same query, identical except that the database name is double-quoted as
        /// a schema.
        /// </summary>
        private string ObterQueryHana(Entidade entidade, DateTime pdatainicio, DateTime pdatafinal)
        {
            var datainicio = pdatainicio.ToString("yyyyMMdd");
            var datafinal = pdatafinal.ToString("yyyyMMdd");


            #region query
            string query = string.Format(@"Select
                            T0.""ModelId"",
                            T0.""SerieStr"",
                            T0.""SerialFrom"",
                            T0.""SerialTo""
                            From ""{0}"".""DisablingProcess"" T0
                            INNER JOIN
                            (Select
                            T1.""DisablingId""
                            From ""{1}"".""DisablingProcessHist"" T1
                            Where T1.""StatusId""=17
                            and T1.""DateAdd"">='{2}'
                            and T1.""DateAdd""<='{3}' 
                            Group by T1.""DisablingId""
                            ) T2 ON T0.""Id""=T2.""DisablingId""
                            Where T0.""CompanyId""='{4}'
                              and T0.""StatusId""=17
                            ", entidade.GetDbInvName(),
                entidade.GetDbInvName(),
                datainicio,
                datafinal,
                entidade.ID);
            #endregion

            return query;
        }
    }
}
