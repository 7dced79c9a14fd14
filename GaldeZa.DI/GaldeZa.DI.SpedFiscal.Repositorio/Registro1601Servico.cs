/*
 * Saves and reads SpedFiscal1601 records and imports them from Excel. ImportadorDeExcel reads each
 * sheet into a DataTable, and each row with a date becomes a record tied to the given entity and
 * flagged as imported. All records are added only after every sheet has been parsed. Reading
 * filters by the entity id and by a date range on DataOperacao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco1;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.Repositorio
{
    public class Registro1601Servico
    {
        public void SalvarRegistro1601(SpedFiscal1601 registro1601)
        {
            DBTaxOne.Save(registro1601);
            registro1601.GetByKey();
        }

        public List<SpedFiscal1601> ObterRegistros1601Por(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            var sql = DBTaxOne.CreateObject<SpedFiscal1601>();
            var sqlQuery = new Obberel.DI.TableQuery(sql, false);

            // Both filters go into the same Where list: the entity must match exactly, and
            // DataOperacao must fall between dataInicial and dataFinal.
            sqlQuery.Where.Add(new Obberel.DI.QueryParam(sql.Collumns[SpedFiscal1601.FieldsName.EntidadeId], Obberel.DI.eCondition.Equal, entidadeId));
            sqlQuery.Where.Add(new Obberel.DI.QueryParam(sql.Collumns[SpedFiscal1601.FieldsName.DataOperacao], Obberel.DI.eCondition.Between, dataInicial, dataFinal));

            return sql.FillCollection<SpedFiscal1601>(sqlQuery).ToList();
        }
        public void ImpotarArquivoExcel(string diretorio, Entidade entidade)
        {
            var importador = new ImportadorDeExcel();
            var registrosDoExcel = importador.LeituraDeArquivoExcel(diretorio);

            AdicionarRegistros1601(registrosDoExcel, entidade);
        }
        /// <summary>
        /// Every table is fully parsed before the first Add, so a conversion error in any sheet
        /// leaves nothing added. An error during the Add loop leaves in place the records added
        /// before it.
        /// </summary>
        void AdicionarRegistros1601(List<DataTable> registrosDoExcel, Entidade entidade)
        {
            List<SpedFiscal1601> registros1601 = new List<SpedFiscal1601>();

            foreach (var registroDoExel in registrosDoExcel)
            {
                registros1601.AddRange(ObterRegistrosF200ApartirDoExel(registroDoExel, entidade));
            }

            registros1601.ForEach(registro1601 => registro1601.Add());
        }
        List<SpedFiscal1601> ObterRegistrosF200ApartirDoExel(DataTable registroDoExcel, Entidade entidade)
        {
            List<SpedFiscal1601> registrosF200 = new List<SpedFiscal1601>();

            // Cells are looked up by the FieldsDescription labels, so each sheet needs headers
            // that match those labels. DataRow.Field throws ArgumentException for a missing column
            // and InvalidCastException if a cell is not a string.
            foreach (DataRow linha in registroDoExcel.Rows)
            {
                SpedFiscal1601 registroF200 = DBTaxOne.CreateObject<SpedFiscal1601>();

                var primeiraColuna = linha.Field<string>(SpedFiscal1601.FieldsDescription.DataOperacao);
                // A row whose Data Operação cell is null or empty is skipped before any other cell
                // is converted.
                if (primeiraColuna == string.Empty || primeiraColuna == null) continue;

                registroF200.DataOperacao = linha.Field<string>(SpedFiscal1601.FieldsDescription.DataOperacao).To<DateTime>();
                registroF200.CodigoParticipantePagador = linha.Field<string>(SpedFiscal1601.FieldsDescription.CodigoParticipantePagador);
                registroF200.CodigoParticipanteIntermediador = linha.Field<string>(SpedFiscal1601.FieldsDescription.CodigoParticipanteIntermediador);
                registroF200.ValorTotalBrutoVendas = linha.Field<string>(SpedFiscal1601.FieldsDescription.ValorTotalBrutoVendas).To<decimal>();
                registroF200.ValorTotalBrutoPrestacaoServico = linha.Field<string>(SpedFiscal1601.FieldsDescription.ValorTotalBrutoPrestacaoServico).To<decimal>();
                registroF200.ValorTotalDeduzido = linha.Field<string>(SpedFiscal1601.FieldsDescription.ValorTotalDeduzido).To<decimal>();
                // The entity comes from the caller, not from the sheet, so every row of the file
                // is assigned to that one entity.
                registroF200.EntidadeId = entidade.ID;
                registroF200.ImportacaoReg = true;

                registrosF200.Add(registroF200);
            }

            return registrosF200;
        }
    }
}
