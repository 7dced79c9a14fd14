/*
 * Loads DCTF movement rows as MovimentoDctfTrim objects in two steps: GetAll sets the parameters
 * of the sp0542_GetMovDctf object and executes it, then GetByCurrentUser reads DctfMovimentoTrim
 * for this machine's name, the user the procedure object reports and the establishment.
 * GetMovimento maps each row, and every matching row is returned with no record-type or validity
 * filtering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Repositorio
{
    public class ObterMovimentoDctfTrim : DataReaderRepositoryBase, IMovDctfRepositoryTrim
    {
        /// <summary>
        /// Execute must run before Usuario is read, because that user value keys the table read;
        /// the date range and tipoData are only passed to the procedure object.
        /// </summary>
        public List<MovimentoDctfTrim> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial, DateTime dataFinal, int oriemProcesso)
        {
            sp0542_GetMovDctf launching = DBGaldeZa.CreateObject<sp0542_GetMovDctf>();
            launching.Entidade = estabelecimento;
            launching.DataIni = dataInicial;
            launching.DataFin = dataFinal;
            launching.TipoDt = (int)tipoData;
            launching.OrigemProcesso = oriemProcesso;
            launching.Execute(true);
            return GetByCurrentUser(launching.Usuario, estabelecimento);
        }

        private List<MovimentoDctfTrim> GetByCurrentUser(int usuario, int estabelecimento)
        {
            DctfMovimentoTrim tablAdapter = DBGaldeZa.CreateObject<DctfMovimentoTrim>();
            TableQuery query = new TableQuery(tablAdapter, false);
            // Machine name, user and establishment together select the rows; the query itself has
            // no date condition.
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimentoTrim.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimentoTrim.FieldsName.Usuario], usuario));
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimentoTrim.FieldsName.Entidade], estabelecimento));

            // Query builds one object per reader row through GetMovimento, and ToList returns them
            // all without further filtering.
            return Query(query, GetMovimento).ToList();
        }

        /// <summary>
        /// Maps columns by DctfMovimentoTrim.FieldsName; unlike MovimentoDctfRepository it reads no
        /// DataMIT or OrigemIbge columns, and only CodigoReceita is transformed.
        /// </summary>
        private static MovimentoDctfTrim GetMovimento(IDataReader mov)
        {
            return new MovimentoDctfTrim
            {
                Entidade = mov.Field<int>(DctfMovimentoTrim.FieldsName.Entidade),
                ObjType = mov.Field<int>(DctfMovimentoTrim.FieldsName.ObjType),
                DocEntry = mov.Field<int>(DctfMovimentoTrim.FieldsName.DocEntry),
                Serial = mov.Field<int>(DctfMovimentoTrim.FieldsName.Serial),
                CardCode = mov.Field<string>(DctfMovimentoTrim.FieldsName.CardCode),
                CardName = mov.Field<string>(DctfMovimentoTrim.FieldsName.CardName),
                Cnpj = mov.Field<string>(DctfMovimentoTrim.FieldsName.Cnpj),
                Cpf = mov.Field<string>(DctfMovimentoTrim.FieldsName.Cpf),
                PeriodoApuracao = mov.Field<DateTime>(DctfMovimentoTrim.FieldsName.PeriodoApuracao),
                CodigoReceita = FormatarCodigoReceia(mov.Field<string>(DctfMovimentoTrim.FieldsName.CodigoReceita)),
                DataVencimento = mov.Field<DateTime>(DctfMovimentoTrim.FieldsName.DtVencimento),
                NumReferencia = mov.Field<string>(DctfMovimentoTrim.FieldsName.NReferencia),
                OrdemEstabelecimento = mov.Field<string>(DctfMovimentoTrim.FieldsName.OrdemEstabelecimento),
                CEIObra = mov.Field<string>(DctfMovimentoTrim.FieldsName.CEIObra),
                ValorDebitoApurado = mov.Field<decimal>(DctfMovimentoTrim.FieldsName.ValorDebitoApuracao),
                ValorPrincipal = mov.Field<decimal>(DctfMovimentoTrim.FieldsName.VlPrincipal),
                ValorMulta = mov.Field<decimal>(DctfMovimentoTrim.FieldsName.VlMulta),
                ValorJuros = mov.Field<decimal>(DctfMovimentoTrim.FieldsName.VlJuros),
                ValorPagoDebito = mov.Field<decimal>(DctfMovimentoTrim.FieldsName.VlPago),
                TipoRegistro = mov.Field<string>(DctfMovimentoTrim.FieldsName.TipoRegistro),
                OrigemProcesso = mov.Field<int>(DctfMovimentoTrim.FieldsName.OrigemProcesso),
                TipoPedido = mov.Field<string>(DctfMovimentoTrim.FieldsName.TipoPedido),
                NumeroDcomp = mov.Field<string>(DctfMovimentoTrim.FieldsName.NumeroDcomp),
                DebitoSCPINC = mov.Field<string>(DctfMovimentoTrim.FieldsName.DebitoSCPINC),
                DebitosQuotas = mov.Field<int>(DctfMovimentoTrim.FieldsName.DebitosQuotas)
            };
        }

        /// <summary>
        /// Strips symbols and accents, then inserts a slash after the fourth character: a cleaned
        /// 123456 becomes 1234/56, and a cleaned code shorter than four characters makes
        /// String.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        private static string FormatarCodigoReceia(string codigo)
        {
            return codigo.NoSimbols().NoAccents().Insert(4, "/");
        }
    }
}
