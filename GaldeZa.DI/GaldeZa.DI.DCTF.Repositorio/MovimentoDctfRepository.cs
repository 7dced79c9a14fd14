/*
 * Loads DCTF movement rows for one establishment in two steps: GetAll sets the parameters of the
 * sp0542_GetMovDctf object and executes it, then GetByCurrentUser reads DctfMovimento for this
 * machine's name, the user the procedure object reports and the establishment. GetMovimento maps
 * each row and reformats its revenue code, and the list is then narrowed by a record-type rule and
 * the per-code validity table.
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
    public class MovimentoDctfRepository : DataReaderRepositoryBase, IMovDctfRepository
    {
        /// <summary>
        /// Execute must run before launching.Usuario is read, because that user value is one of the
        /// keys of the table read that follows.
        /// </summary>
        public List<MovimentoDctf> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial, DateTime dataFinal, int oriemProcesso)
        {
            sp0542_GetMovDctf launching = DBGaldeZa.CreateObject<sp0542_GetMovDctf>();
            launching.Entidade = estabelecimento;
            launching.DataIni = dataInicial;
            launching.DataFin = dataFinal;
            launching.TipoDt = (int)tipoData;
            launching.OrigemProcesso = oriemProcesso;
            launching.Execute(true);
            // Only dataInicial is passed on, because both filters in GetByCurrentUser compare
            // against the start of the requested period.
            return GetByCurrentUser(launching.Usuario, estabelecimento, dataInicial);
        }

        private List<MovimentoDctf> GetByCurrentUser(int usuario, int estabelecimento, DateTime dataInicial)
        {
            DctfMovimento tablAdapter = DBGaldeZa.CreateObject<DctfMovimento>();
            TableQuery query = new TableQuery(tablAdapter, false);
            // These three conditions limit the read to rows for this workstation, user and
            // establishment, so rows held in the same table for other machines or users are not
            // returned.
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimento.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimento.FieldsName.Usuario], usuario));
            query.Where.Add(new QueryParam(tablAdapter.Collumns[DctfMovimento.FieldsName.Entidade], estabelecimento));

            // When dataInicial is on or after the cutoff in this line, rows whose TipoRegistro is
            // "11" are dropped; earlier periods keep them. Codes missing from
            // PeriodoVigenciaPorCodigoReceita are always kept, otherwise dataInicial must not be
            // later than Item2 of the code's entry. The lookup uses the slash-formatted code, so
            // it only matches keys in that form.
            return Query(query, GetMovimento).Where(x => dataInicial >= new DateTime(2024, 1, 1) ? x.TipoRegistro != "11" : true).Where(x =>
            {
                if(!DctfMovimento.PeriodoVigenciaPorCodigoReceita.ContainsKey(x.CodigoReceita))
                    return true;
                return dataInicial <= DctfMovimento.PeriodoVigenciaPorCodigoReceita[x.CodigoReceita].Item2;
            }).ToList();
        }

        /// <summary>
        /// Copies each column as a typed read keyed by DctfMovimento.FieldsName; only CodigoReceita
        /// is transformed.
        /// </summary>
        private static MovimentoDctf GetMovimento(IDataReader mov)
        {
            return new MovimentoDctf
            {
                Entidade = mov.Field<int>(DctfMovimento.FieldsName.Entidade),
                ObjType = mov.Field<int>(DctfMovimento.FieldsName.ObjType),
                DocEntry = mov.Field<int>(DctfMovimento.FieldsName.DocEntry),
                Serial = mov.Field<int>(DctfMovimento.FieldsName.Serial),
                CardCode = mov.Field<string>(DctfMovimento.FieldsName.CardCode),
                CardName = mov.Field<string>(DctfMovimento.FieldsName.CardName),
                Cnpj = mov.Field<string>(DctfMovimento.FieldsName.Cnpj),
                Cpf = mov.Field<string>(DctfMovimento.FieldsName.Cpf),
                PeriodoApuracao = mov.Field<DateTime>(DctfMovimento.FieldsName.PeriodoApuracao),
                CodigoReceita = FormatarCodigoReceia(mov.Field<string>(DctfMovimento.FieldsName.CodigoReceita)),
                DataVencimento = mov.Field<DateTime>(DctfMovimento.FieldsName.DtVencimento),
                NumReferencia = mov.Field<string>(DctfMovimento.FieldsName.NReferencia),
                OrdemEstabelecimento = mov.Field<string>(DctfMovimento.FieldsName.OrdemEstabelecimento),
                CEIObra = mov.Field<string>(DctfMovimento.FieldsName.CEIObra),
                ValorDebitoApurado = mov.Field<decimal>(DctfMovimento.FieldsName.ValorDebitoApuracao),
                ValorPrincipal = mov.Field<decimal>(DctfMovimento.FieldsName.VlPrincipal),
                ValorMulta = mov.Field<decimal>(DctfMovimento.FieldsName.VlMulta),
                ValorJuros = mov.Field<decimal>(DctfMovimento.FieldsName.VlJuros),
                ValorPagoDebito = mov.Field<decimal>(DctfMovimento.FieldsName.VlPago),
                TipoRegistro = mov.Field<string>(DctfMovimento.FieldsName.TipoRegistro),
                OrigemProcesso = mov.Field<int>(DctfMovimento.FieldsName.OrigemProcesso),
                TipoPedido = mov.Field<string>(DctfMovimento.FieldsName.TipoPedido),
                NumeroDcomp = mov.Field<string>(DctfMovimento.FieldsName.NumeroDcomp),
                DebitoSCPINC = mov.Field<string>(DctfMovimento.FieldsName.DebitoSCPINC),
                DebitosQuotas = mov.Field<int>(DctfMovimento.FieldsName.DebitosQuotas),
                DataMIT = mov.Field<int>(DctfMovimento.FieldsName.DataMIT),
                OrigemIbge = mov.Field<string>(DctfMovimento.FieldsName.OrigemIbge),
            };
        }

        /// <summary>
        /// A cleaned value of 123456 becomes 1234/56; cleaned codes shorter than four characters
        /// make String.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        private static string FormatarCodigoReceia(string codigo)
        {
            return codigo.NoSimbols().NoAccents().Insert(4, "/");
        }
    }
}
