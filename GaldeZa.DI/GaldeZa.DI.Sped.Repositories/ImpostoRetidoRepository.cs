/*
 * Loads withheld-tax entries in two steps. First it runs the sp0531_GetImpostoRetido procedure for
 * an entity, tax types, period and date kind. Then it reads the ImpostoRetido table for this
 * machine and the procedure's user through DataReaderRepositoryBase.Query. GetImposto turns each
 * row into an ImpostoRetidoDocument, and GetAll always runs the procedure before the read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Script;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Sped.Repositories
{
    public class ImpostoRetidoRepository : DataReaderRepositoryBase, IImpostoRetidoRepository
    {
        public List<ImpostoRetidoDocument> GetAll(int estabelecimento, string[] wtTypeId, bool Consolidado, DateTime dataInicial, DateTime dataFinal, string tipoData)
        {
            var sp = DBTaxOne.CreateObject<sp0531_GetImpostoRetido>();
            sp.Entidade = estabelecimento;
            // Tax type ids are sent as one comma-separated string, so {"1","5"} becomes "1,5". A
            // null or empty array sends an empty string.
            sp.WtTypeId = sp.WtTypeId = wtTypeId?.Length > 0 ? string.Join(",", wtTypeId) : string.Empty;
            sp.DataIni = dataInicial;
            sp.DataFin = dataFinal;
            sp.TipoData = tipoData;
            sp.Consolidado = Consolidado;            
            sp.Execute();

            // sp.Usuario is read after Execute, and together with the machine name it selects the
            // rows to return.
            return GetByCurrentUser(sp.Usuario, estabelecimento);
        }
        private List<ImpostoRetidoDocument> GetByCurrentUser(int pUserId, int pEstabelecimento)
        {
            var table = DBTaxOne.CreateObject<ImpostoRetido>();
            // Rows are filtered by Computador equal to Environment.MachineName and by Usuario
            // equal to the given id.
            var tableQuery = new TableQuery(table, false);
            tableQuery.Where.Add(new QueryParam(table.Collumns[ImpostoRetido.FieldsName.Computador],
                            Environment.MachineName));
            tableQuery.Where.Add(new QueryParam(table.Collumns[ImpostoRetido.FieldsName.Usuario],
                            pUserId));
            // Query is lazy. ToList enumerates it here, so the connection scope is opened, read to
            // the end and completed before this method returns.
            return Query(tableQuery, GetImposto)
                .ToList();
        }
        /// <summary>
        /// Each column is looked up by name with Field&lt;T&gt;, and a NULL becomes the type's
        /// default. So a NULL date reads as DateTime.MinValue, a NULL amount as 0 and a NULL Sel as
        /// false.
        /// </summary>
        private static ImpostoRetidoDocument GetImposto(IDataReader dataRow)
        {
            return new ImpostoRetidoDocument
            {
                Entidade = dataRow.Field<Int32>(ImpostoRetido.FieldsName.Entidade),
                Sel = dataRow.Field<Boolean>(ImpostoRetido.FieldsName.Sel),
                CardCode = dataRow.Field<String>(ImpostoRetido.FieldsName.CardCode),
                TransId = dataRow.Field<Int32>(ImpostoRetido.FieldsName.TransId),
                Account = dataRow.Field<String>(ImpostoRetido.FieldsName.Account),
                LineMemo = dataRow.Field<String>(ImpostoRetido.FieldsName.LineMemo),
                RefDate = dataRow.Field<DateTime>(ImpostoRetido.FieldsName.RefDate),
                Credit = dataRow.Field<Decimal>(ImpostoRetido.FieldsName.Credit),
                Debit = dataRow.Field<Decimal>(ImpostoRetido.FieldsName.Debit),
                Saldo = dataRow.Field<Decimal>(ImpostoRetido.FieldsName.Saldo),
                Project = dataRow.Field<String>(ImpostoRetido.FieldsName.Project),
                TaxDate = dataRow.Field<DateTime>(ImpostoRetido.FieldsName.TaxDate),
                DueDate = dataRow.Field<DateTime>(ImpostoRetido.FieldsName.DueDate),
                MthDate = dataRow.Field<DateTime>(ImpostoRetido.FieldsName.MthDate),
                BPLId = dataRow.Field<Int32>(ImpostoRetido.FieldsName.BPLId),
                BPLName = dataRow.Field<String>(ImpostoRetido.FieldsName.BPLName),
                TransLineId = dataRow.Field<Int32>(ImpostoRetido.FieldsName.TransLineId),
                ProfitCode = dataRow.Field<String>(ImpostoRetido.FieldsName.ProfitCode),
                OcrCode2 = dataRow.Field<String>(ImpostoRetido.FieldsName.OcrCode2),
                OcrCode3 = dataRow.Field<String>(ImpostoRetido.FieldsName.OcrCode3),
                OcrCode4 = dataRow.Field<String>(ImpostoRetido.FieldsName.OcrCode4),
                OcrCode5 = dataRow.Field<String>(ImpostoRetido.FieldsName.OcrCode5),
                Canceled = dataRow.Field<String>(ImpostoRetido.FieldsName.Canceled),
                TaxTypeId = dataRow.Field<Int32>(ImpostoRetido.FieldsName.TaxTypeId),
            };
        }
    }
}
