/*
 * Reads an Excel file into DataTables and turns each row that has a sale date into a PisCofinsF200
 * record. Each record is filled from named columns and tagged with the given setting's entity and
 * id, then saved by calling Add on it. Every table is mapped before anything is saved, so an
 * exception while parsing any row ends the import before any Add runs.
 */
using LinqToDB.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using GaldeZa.DI.Excel;
using GaldeZa.Tipos;
using static GaldeZa.DI.PisCofins.Settings.PisCofinsF200;

namespace GaldeZa.DI.PisCofins.Settings.Repository
{
    public class PisCofinsF200Servico
    {
        #region Métodos Públicos

        /// <summary>
        /// Public entry point: the path goes to the Excel importer, and the setting is passed
        /// through to tag every created record.
        /// </summary>
        public void ImpotarArquivoExcel(string diretorio, PisCofinsSetting pisCofinsSetting)
        {
            ImportadorDeExcel excelImportadorDeExcel = new ImportadorDeExcel();
            // Each table returned by the importer is mapped the same way, with the same fixed
            // column names.
            List<DataTable> listaDeRegistraos = excelImportadorDeExcel.LeituraDeArquivoExcel(diretorio, false);
            AdicionarRegistrosF200(listaDeRegistraos, pisCofinsSetting);
        }
        #endregion

        #region Métodos Privados

        private void AdicionarRegistrosF200(List<DataTable> registrosDoExcel, PisCofinsSetting pisCofinsSetting)
        {
            // Collects records from all tables so that saving starts only after mapping has
            // finished for every table.
            List<PisCofinsF200> listaF200 = new List<PisCofinsF200>();

            foreach (DataTable registroDoExcel in registrosDoExcel)
            {
                listaF200.AddRange(ObterRegistrosF200ApartirDoExel(registroDoExcel, pisCofinsSetting));
            }
            // Saves records in the order they were read, table by table and row by row.
            listaF200.ForEach(registro => registro.Add());
        }

        private List<PisCofinsF200> ObterRegistrosF200ApartirDoExel(DataTable registroDoExcel, PisCofinsSetting pisCofinsSetting)
        {
            var retorno = new List<PisCofinsF200>();
            foreach (DataRow registro in registroDoExcel.Rows)
            {

                // The object is created before the date check, so skipped rows still create an
                // instance, which is then discarded.
                PisCofinsF200 regitroF200 = DBGaldeZa.CreateObject<PisCofinsF200>();

                // The sale date cell decides whether a row is imported; rows where it is null or
                // empty are skipped without error, which lets blank rows pass.
                string DataOperacaoVenda = registro.Field<string>(FieldsDescription.DataOperacaoVenda);

                if (!(DataOperacaoVenda == string.Empty || DataOperacaoVenda == null))
                {



                    regitroF200.IndicadorOperacao = registro.Field<string>(FieldsDescription.IndicadorOperacao);
                    regitroF200.IndicadorUnidImobiliaria = registro.Field<string>(FieldsDescription.IndicadorUnidImobiliaria);
                    regitroF200.IdentEmpreendimento = registro.Field<string>(FieldsDescription.IdentEmpreendimento);
                    regitroF200.DescUnidadeImobiliaria = registro.Field<string>(FieldsDescription.DescUnidadeImobiliaria);
                    regitroF200.NumeroContratoVenda = registro.Field<string>(FieldsDescription.NumeroContratoVenda);
                    regitroF200.CpfCnpjComprador = registro.Field<string>(FieldsDescription.CpfCnpjComprador);
                    // ParseExact accepts only a two-digit day, a two-digit month and a four-digit
                    // year separated by slashes; any other shape throws and aborts the whole
                    // import.
                    regitroF200.DataOperacaoVenda = DateTime.ParseExact(registro.Field<string>(FieldsDescription.DataOperacaoVenda), "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // DataMov is not checked for empty like the sale date, so a blank cell here
                    // makes ParseExact throw for an otherwise valid row.
                    regitroF200.DataMov = DateTime.ParseExact(registro.Field<string>(FieldsDescription.DataMov), "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    regitroF200.ValorTotalVenda = registro.Field<string>(FieldsDescription.ValorTotalVenda).To<decimal>();
                    regitroF200.ValorRecebidoAnterior = registro.Field<string>(FieldsDescription.ValorRecebidoAnterior).To<decimal>();
                    regitroF200.ValorTotalRecebido = registro.Field<string>(FieldsDescription.ValorTotalRecebido).To<decimal>();
                    regitroF200.CstPis = registro.Field<string>(FieldsDescription.CstPis);
                    regitroF200.BaseCalculoPis = registro.Field<string>(FieldsDescription.BaseCalculoPis).To<decimal>();
                    regitroF200.AliquotaPis = registro.Field<string>(FieldsDescription.AliquotaPis).To<decimal>();
                    regitroF200.ValorPis = registro.Field<string>(FieldsDescription.ValorPis).To<decimal>();
                    regitroF200.CstCofins = registro.Field<string>(FieldsDescription.CstCofins);
                    regitroF200.BaseCalculoCofins = registro.Field<string>(FieldsDescription.BaseCalculoCofins).To<decimal>();
                    regitroF200.AliquotaCofins = registro.Field<string>(FieldsDescription.AliquotaCofins).To<decimal>();
                    regitroF200.ValorCofins = registro.Field<string>(FieldsDescription.ValorCofins).To<decimal>();
                    regitroF200.PercentualReceitaTotalRecebida = registro.Field<string>(FieldsDescription.PercentualReceitaTotalRecebida).To<decimal>();
                    // This column is converted to int, unlike the other numeric columns, which
                    // become decimal.
                    regitroF200.IndicadorNaturezaEmpreendimento = registro.Field<string>(FieldsDescription.IndicadorNaturezaEmpreendimento).To<int>();
                    regitroF200.InformacoesComplementares = registro.Field<string>(FieldsDescription.InformacoesComplementares);
                    //campos para rastreio das informacoes de criacao
                    regitroF200.EntidadeId = pisCofinsSetting.EntidadeId;
                    // Together with EntidadeId, this links each imported record to the setting it
                    // was imported for.
                    regitroF200.PisCofinsSettingId = pisCofinsSetting.Id;
                    // Marks the record as having been created by import.
                    regitroF200.ImportacaoReg = true;
                    retorno.Add(regitroF200);
                }
            }
            return retorno;
        }
        #endregion
    }
}
