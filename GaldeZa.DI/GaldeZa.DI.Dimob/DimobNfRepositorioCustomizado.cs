/*
 * Serves DIMOB data for a company registration by first running GerarDIMOBCustomizada with the
 * registration's entity, period dates and ID, then reading the database. ObterTodos turns
 * DimobCustomizado rows for that entity and period into Dimobnf objects. Processar instead loads
 * the incorporation, intermediation and lease lists onto the registration itself.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sped.Validadores;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Hardcodes;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    public class DimobNfRepositorioCustomizado : DataReaderRepositoryBase, IDimobNfRepositorio
    {
        private readonly Entidades.Entidade _entidade;
        public DimobCadastroDaEmpresa CadastroDaEmpresa { get; set; }

        public DimobNfRepositorioCustomizado(Entidades.Entidade entidade)
        {
            _entidade = entidade;
        }

        /// <summary>
        /// Runs the generation routine before the query, so the rows read come after Executar; when
        /// FillCollection finds no rows, the result is an empty list.
        /// </summary>
        public System.Collections.Generic.IList<Dimobnf> ObterTodos(DimobCadastroDaEmpresa cadastro, bool gerarConsolidado)
        {
            var gerarDIMOBCustomizada = DBGaldeZa.CreateObject<GerarDIMOBCustomizada>();
            gerarDIMOBCustomizada.Entidade = cadastro.EntidadeId;
            gerarDIMOBCustomizada.DataInicial = cadastro.DataInicialDoPeriodo;
            gerarDIMOBCustomizada.DataFinal = cadastro.DataFinalDoPeriodo;
            gerarDIMOBCustomizada.IdDimobCadastroDaEmpresa = cadastro.ID;
            gerarDIMOBCustomizada.Executar();
            var retorno = gerarDIMOBCustomizada.Result;

            var dimobNFRepositorio = DBGaldeZa.CreateObject<DimobCustomizado>();
            var query = new TableQuery(dimobNFRepositorio, false);
            // Both conditions go into the same Where list: EntidadeId must equal the
            // registration's entity, and DataContrato must fall between the period start and end
            // dates.
            query.Where.Add(new QueryParam(dimobNFRepositorio.Collumns[DimobCustomizado.FieldsName.EntidadeId], eCondition.Equals, cadastro.EntidadeId));
            query.Where.Add(new QueryParam(dimobNFRepositorio.Collumns[DimobCustomizado.FieldsName.DataContrato], eCondition.Between, cadastro.DataInicialDoPeriodo, cadastro.DataFinalDoPeriodo));
            var list = dimobNFRepositorio.FillCollection<DimobCustomizado>(query);
            return this.ConverterDimobCustomizadoParaDimobnf(list, cadastro);
        }

        /// <summary>
        /// Copies each row field by field into a new Dimobnf, keeping order and count. EntidadeId
        /// and IdDimobCadastroDaEmpresa have no Dimobnf counterpart and are dropped.
        /// DataEntradaSaida, ValorIr and ValorIRRF carry over whatever the source instance holds in
        /// its auto-properties.
        /// </summary>
        private System.Collections.Generic.IList<Dimobnf> ConverterDimobCustomizadoParaDimobnf(List<DimobCustomizado> dimobCustomizado, DimobCadastroDaEmpresa cadastro)
        {
            return dimobCustomizado.Select(x => new Dimobnf()
            {
                ChaveNF = x.ChaveNF,
                TipoRegistro = x.TipoRegistro,
                CNPJDeclarante = x.CNPJDeclarante,
                Ano = x.Ano,
                SeqVenda = x.SeqVenda,
                CNPJComprador = x.CNPJComprador,
                NomeComprador = x.NomeComprador,
                CNPJVendedor = x.CNPJVendedor,
                NomeVendedor = x.NomeVendedor,
                NumeroContrato = x.NumeroContrato,
                DataContrato = x.DataContrato,
                DataEntradaSaida = x.DataEntradaSaida,
                ValorVenda = x.ValorVenda,
                ValorComissao = x.ValorComissao,
                TipoImovel = x.TipoImovel,
                EndImovel = x.EndImovel,
                CEPImovel = x.CEPImovel,
                MunicipioImovel = x.MunicipioImovel,
                EstadoImovel = x.EstadoImovel,
                ValorIr = x.ValorIr,
                ValorIRRF = x.ValorIRRF,
                Serial = x.Serial
            }).ToList();
            
        }

        /// <summary>
        /// Returns a new empty list on each call, whatever entity is passed.
        /// </summary>
        public List<Responsavel> ObterResponsavel(Entidades.Entidade entidade)
        {
            return new List<Responsavel>();
        }

        /// <summary>
        /// Returns an empty string for any entity.
        /// </summary>
        public string ObterMunicipioDaEmpresa(Entidades.Entidade entidade)
        {
            return string.Empty;
        }

        /// <summary>
        /// Runs the same generation routine as ObterTodos, then fills the registration's three
        /// collections by matching each table's CadastroEntidadeId to the registration's ID. The
        /// loads come after Executar, so they read the tables after generation.
        /// </summary>
        public void Processar(DimobCadastroDaEmpresa cadastro)
        {
            var gerarDIMOBCustomizada = DBGaldeZa.CreateObject<GerarDIMOBCustomizada>();
            gerarDIMOBCustomizada.Entidade = cadastro.EntidadeId;
            gerarDIMOBCustomizada.DataInicial = cadastro.DataInicialDoPeriodo;
            gerarDIMOBCustomizada.DataFinal = cadastro.DataFinalDoPeriodo;
            gerarDIMOBCustomizada.IdDimobCadastroDaEmpresa = cadastro.ID;
            gerarDIMOBCustomizada.Executar();

            cadastro.DimobIncorporacaos = DBGaldeZa.GetAll<DimobIncorporacao>(new KeyValuePair<string, object>(DimobIncorporacao.FieldsName.CadastroEntidadeId, cadastro.ID));
            cadastro.DimobIntermediacoes = DBGaldeZa.GetAll<DimobIntermediacao>(new KeyValuePair<string, object>(DimobIntermediacao.FieldsName.CadastroEntidadeId, cadastro.ID));
            cadastro.DimobLocacaos = DBGaldeZa.GetAll<DimobLocacao>(new KeyValuePair<string, object>(DimobLocacao.FieldsName.CadastroEntidadeId, cadastro.ID));
        }
    }
}
