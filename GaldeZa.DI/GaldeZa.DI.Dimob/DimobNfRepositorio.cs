/*
 * Builds the list of Dimob records for a company over a period by pairing rows of the Dimobnf
 * table with fiscal movement rows and summing IR inside each group. ObterTodos picks the entities
 * to cover: the root entity alone, or, when consolidating, the root plus every entity whose
 * MatrizConsolidadora is the root's ID. It then calls GerarDadosDaMovFiscal to refresh fiscal
 * movement data for those entities. Next, for each entity, it reads that entity's Dimobnf rows and
 * the MovFiscal rows tagged with the entity's user-and-machine prefix, joins them on ChaveNF
 * against DocEntry, and maps each match. One shared instance, created on the first ObterIsntacia
 * call, holds the resolved movement repository and entity lookup.
 */
using Obberel.DI;
using Obberel.DI.B1.Counties;
using Obberel.DI.EFD.Tables;
using Obberel.DI.TableQueryIterators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using Entidade = GaldeZa.DI.Entidades.Entidade;
using EntidadeConfiguracao = GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade;

namespace GaldeZa.DI.Dimob
{
    /// <summary>
    /// Guarda as configurações para a geração dos Dimobnf
    /// </summary>
    public class DimobNfRepositorio : DataReaderRepositoryBase, IDimobNfRepositorio
    {
        /// <summary>
        /// Repositorio para as Classe Movimento
        /// </summary>
        private readonly MovimentoRepositorio _movimentoRepositorio;

        /// <summary>
        /// Informações do Cadastro da Empresa
        /// </summary>
        public DimobCadastroDaEmpresa CadastroDaEmpresa { get; set; }

        /// <summary>
        /// Shared single instance. The first ObterIsntacia call sets it, and every later call
        /// returns it whatever entity is passed.
        /// </summary>
        private static DimobNfRepositorio _dimobNfRepositorio;

        /// <summary>
        /// Entity lookup used to fetch the root entity by ID and, when consolidating, to list all
        /// entities so those pointing at the root can be picked.
        /// </summary>
        private ITodasAsEntidades _todasAsEntidades;

        #region [ CONTRUTOR ]

        /// <summary>
        /// Private, so instances come only from ObterIsntacia. The entity argument is not read
        /// here, so the instance holds nothing entity-specific besides CadastroDaEmpresa, which
        /// starts empty.
        /// </summary>
        private DimobNfRepositorio(Entidade entidade)
        {
            this._movimentoRepositorio = this.Resolve<MovimentoRepositorio>();
            this._todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            CadastroDaEmpresa = new DimobCadastroDaEmpresa();
        }

        #endregion

        #region [ METODOS ]

        /// <summary>
        /// Obtém a instância única do repositório
        /// </summary>
        public static DimobNfRepositorio ObterIsntacia(Entidade entidade)
        {
            // The first caller creates the instance. Any later caller gets that same object even
            // if it passes a different entity.
            if (_dimobNfRepositorio == null)
            {
                _dimobNfRepositorio = new DimobNfRepositorio(entidade);
                return _dimobNfRepositorio;
            }
            else
            {
                return _dimobNfRepositorio;
            }
        }

        /// <summary>
        /// Atualiza a tabela da Mov Fiscal
        /// </summary>
        public void GerarDadosDaMovFiscal(DimobCadastroDaEmpresa cadastroDaEmpresa, bool gerarConsolidado, int[] entidadesId)
        {
            // With a cadastro and consolidation on, the movement repository refreshes outgoing
            // movement for every entity ID given. Otherwise the stored procedure refreshes only
            // the cadastro's own entity, and entidadesId is not used.
            if (cadastroDaEmpresa != null && gerarConsolidado)
            {
                this._movimentoRepositorio.AtualizaMovimento(entidadesId, cadastroDaEmpresa.DataInicialDoPeriodo, cadastroDaEmpresa.DataFinalDoPeriodo, IndicadorOperacaoEnum.Saida);
            }
            else
            {
                var spControle = DBTaxOne.CreateObject<Script.sp0002_0_GetMovimento>();
                spControle.Entidade = cadastroDaEmpresa.Entidade.ID;
                // Op is the short value of the Saida indicator formatted with the invariant
                // culture, so its digits do not depend on the machine's locale.
                spControle.Op = IndicadorOperacaoEnum.Saida.To<short>().ToString(CultureInfo.InvariantCulture);
                spControle.DataIni = cadastroDaEmpresa.DataInicialDoPeriodo;
                spControle.DataFin = cadastroDaEmpresa.DataFinalDoPeriodo;
                // The prefix written here is the same one ObterTodos later uses to filter
                // MovFiscal rows, so both must come from PrefixoComUsuarioEMaquina on the same
                // entity ID.
                spControle.Computador = cadastroDaEmpresa.Entidade.ID.PrefixoComUsuarioEMaquina();
                spControle.ExecuteSemValoresPadrao(false);
            }
        }

        /// <summary>
        /// Obter todos os Dados
        /// </summary>
        public IList<Dimobnf> ObterTodos(DimobCadastroDaEmpresa cadastroDaEmpresa, bool gerarConsolidado)
        {   
            // The null check matters because GerarDadosDaMovFiscal dereferences the cadastro on
            // its single-entity path.
            if(cadastroDaEmpresa == null)
                throw new ArgumentNullException(nameof(cadastroDaEmpresa));

            var entidades = new List<EntidadeConfiguracao>();
            if (gerarConsolidado)
            {
                // Consolidated mode covers the root entity plus all entities whose
                // MatrizConsolidadora equals the root's ID.
                entidades = this.ObterEntidadesRelacionadas(cadastroDaEmpresa);
            }
            else
            {
                // Single mode wraps the root entity, fetched by ID, in a one-item list so the same
                // loop below serves both modes.
                entidades.Add(_todasAsEntidades.ObterPorId(cadastroDaEmpresa.Entidade.ID));
            }

            var entidadesId = entidades.Select(c => c.ID).ToArray();
            // This must run before the MovFiscal reads below, since those reads see only the rows
            // this step produced under each entity's prefix.
            this.GerarDadosDaMovFiscal(cadastroDaEmpresa, gerarConsolidado, entidadesId);


            // One ComputadorInfo per entity pairs the database that holds its Dimobnf rows with
            // the prefix that marks its MovFiscal rows.
            var computadores = new List<ComputadorInfo>();

            entidades.ForEach(entidade =>
            {
                var computador = new ComputadorInfo
                {
                    CompanyDb = entidade.CompanyDb,
                    Prefixo = entidade.ID.PrefixoComUsuarioEMaquina()
                };

                computadores.Add(computador);
            });

            var dimobList = new List<Dimobnf>();
            computadores.ForEach(computador =>
            {
                var dimob = DBTaxOne.CreateObject<Dimobnf>();
                var queryDimob = new TableQuery(dimob, addFields: false);
                // Dimobnf is read from the entity's own company database with no filter, so every
                // row in that table is taken.
                queryDimob.DbName = computador.CompanyDb;
                var listaDimob = this.Query(queryDimob, ObterNotaDimob).ToList();

                var movFiscal = DBTaxOne.CreateObject<MovFiscal>();
                var query = new TableQuery(movFiscal, addFields: false);
                // MovFiscal rows are limited to this entity's prefix and to Situacao "00". No
                // DbName is set on this query.
                query.Where.Add(new QueryParam(movFiscal.Collumns[MovFiscal.FieldsName.Computador], computador.Prefixo));
                query.Where.Add(new QueryParam(movFiscal.Collumns[MovFiscal.FieldsName.Situacao], "00"));
                var lista = this.Query<MovFiscal>(query, this.ObterMovimentoFiscal).ToList();

                // Inner join, so a Dimobnf row with no matching DocEntry is dropped. A row
                // matching two movements yields two records. Example: ChaveNF "15" with two
                // movements whose DocEntry is "15" gives two mapped records, and grouping later
                // merges them only if every keyed field is equal.
                var retorno = (from d in listaDimob
                               join m in lista
                               on d.ChaveNF equals m.Collumns[MovFiscal.FieldsName.DocEntry].Value.To<string>()
                               select this.MapearParaDimobnf(d, m)).ToList();

                dimobList.AddRange(retorno);
            });

            // Records gathered from all entities are merged in one pass, so identical records
            // coming from different entities also combine.
            return this.ObterListaAgrupadaPeloContrato(dimobList);
        }

        /// <summary>
        /// Obter as entidades relacionadas com a entidade raiz
        /// </summary>
        private List<EntidadeConfiguracao> ObterEntidadesRelacionadas(DimobCadastroDaEmpresa cadastro)
        {
            // The root itself matches on the ID check. Children match on MatrizConsolidadora, so
            // only direct children of the root are included.
            return _todasAsEntidades.ObterTodas().Where(e => e.ID == cadastro.Entidade.ID || e.MatrizConsolidadora == cadastro.Entidade.ID).ToList();
        }

        /// <summary>
        /// Mapear para a classe msg de dimob
        /// </summary>
        private Dimobnf MapearParaDimobnf(Dimobnf dimob, MovFiscal mov)
        {
            // The descriptive fields come from the Dimobnf row. DataEntradaSaida, ValorIr,
            // ValorIRRF and Serial come from the movement, with the stored column values converted
            // to DateTime, decimal and int.
            return new Dimobnf()
            {
                ChaveNF = dimob.ChaveNF,
                TipoRegistro = dimob.TipoRegistro,
                CNPJDeclarante = dimob.CNPJDeclarante,
                Ano = dimob.Ano,
                SeqVenda = dimob.SeqVenda,
                CNPJComprador = dimob.CNPJComprador,
                NomeComprador = dimob.NomeComprador,
                CNPJVendedor = dimob.CNPJVendedor,
                NomeVendedor = dimob.NomeVendedor,
                NumeroContrato = dimob.NumeroContrato,
                DataContrato = dimob.DataContrato,
                ValorVenda = dimob.ValorVenda,
                ValorComissao = dimob.ValorComissao,
                TipoImovel = dimob.TipoImovel,
                EndImovel = dimob.EndImovel,
                CEPImovel = dimob.CEPImovel,
                MunicipioImovel = dimob.MunicipioImovel,
                EstadoImovel = dimob.EstadoImovel,
                DataEntradaSaida = mov.Collumns[MovFiscal.FieldsName.DocLanc].Value.To<DateTime>(),
                ValorIr = mov.Collumns[MovFiscal.FieldsName.ValorIr].Value.To<decimal>(),
                ValorIRRF = mov.Collumns[MovFiscal.FieldsName.ValorIRRF].Value.To<decimal>(),
                Serial = mov.Collumns[MovFiscal.FieldsName.SerialNfse].Value.To<int>()
            };
        }

        /// <summary>
        /// Obter a lista agrupada pelo contrato. Soma o valor de ir caso o contrato seja igual
        /// </summary>
        private IList<Dimobnf> ObterListaAgrupadaPeloContrato(List<Dimobnf> dimobList)
        {
            // The key covers every field except ValorIr and ValorIRRF. Records equal in all keyed
            // fields collapse into one whose ValorIr is the sum. Example: two records differing
            // only in ValorIr, 100 and 50, become one record with 150. Records with a different
            // Serial or DataEntradaSaida stay separate. The output sets no ValorIRRF.
            return dimobList.GroupBy(x => new
            {   
                x.ChaveNF,
                x.TipoRegistro,
                x.CNPJDeclarante,
                x.Ano,
                x.SeqVenda,
                x.NomeComprador,
                x.CNPJComprador,
                x.CNPJVendedor,
                x.NomeVendedor,
                x.NumeroContrato,
                x.DataContrato,
                x.DataEntradaSaida,
                x.ValorVenda,
                x.ValorComissao,
                x.TipoImovel,
                x.EndImovel,
                x.CEPImovel,
                x.MunicipioImovel,
                x.EstadoImovel,
                x.Serial
            }).Select(x => new Dimobnf
            {
                ChaveNF = x.Key.ChaveNF,
                TipoRegistro = x.Key.TipoRegistro,
                CNPJDeclarante = x.Key.CNPJDeclarante,
                Ano = x.Key.Ano,
                SeqVenda = x.Key.SeqVenda,
                NomeComprador = x.Key.NomeComprador,
                CNPJComprador = x.Key.CNPJComprador,
                CNPJVendedor = x.Key.CNPJVendedor,
                NomeVendedor = x.Key.NomeVendedor,
                NumeroContrato = x.Key.NumeroContrato,
                DataContrato = x.Key.DataContrato,
                DataEntradaSaida = x.Key.DataEntradaSaida,
                ValorVenda = x.Key.ValorVenda,
                ValorComissao = x.Key.ValorComissao,
                TipoImovel = x.Key.TipoImovel,
                ValorIr = x.Sum(z => z.ValorIr),
                EndImovel = x.Key.EndImovel,
                CEPImovel = x.Key.CEPImovel,
                MunicipioImovel = x.Key.MunicipioImovel,
                EstadoImovel = x.Key.EstadoImovel,
                Serial = x.Key.Serial
            }).ToList();
        }

        /// <summary>
        /// Obter as notas Dimob
        /// </summary>
        private Dimobnf ObterNotaDimob(IDataReader linha)
        {
            // Each column is read as a string and stored in the column value, including the ones
            // holding dates, amounts and the sequence number.
            Dimobnf retorno = new Dimobnf();

            retorno.Collumns[Dimobnf.FieldsName.ChaveNF].Value =
                linha.Field<string>(Dimobnf.FieldsName.ChaveNF);

            retorno.Collumns[Dimobnf.FieldsName.TipoRegistro].Value =
                linha.Field<string>(Dimobnf.FieldsName.TipoRegistro);

            retorno.Collumns[Dimobnf.FieldsName.CNPJDeclarante].Value =
                linha.Field<string>(Dimobnf.FieldsName.CNPJDeclarante);

            retorno.Collumns[Dimobnf.FieldsName.Ano].Value =
              linha.Field<string>(Dimobnf.FieldsName.Ano);

            retorno.Collumns[Dimobnf.FieldsName.SeqVenda].Value =
                linha.Field<string>(Dimobnf.FieldsName.SeqVenda);

            retorno.Collumns[Dimobnf.FieldsName.CNPJComprador].Value =
              linha.Field<string>(Dimobnf.FieldsName.CNPJComprador);

            retorno.Collumns[Dimobnf.FieldsName.NomeComprador].Value =
              linha.Field<string>(Dimobnf.FieldsName.NomeComprador);

            retorno.Collumns[Dimobnf.FieldsName.CNPJVendedor].Value =
              linha.Field<string>(Dimobnf.FieldsName.CNPJVendedor);

            retorno.Collumns[Dimobnf.FieldsName.NomeVendedor].Value =
              linha.Field<string>(Dimobnf.FieldsName.NomeVendedor);

            retorno.Collumns[Dimobnf.FieldsName.NumeroContrato].Value =
              linha.Field<string>(Dimobnf.FieldsName.NumeroContrato);

            retorno.Collumns[Dimobnf.FieldsName.DataContrato].Value =
              linha.Field<string>(Dimobnf.FieldsName.DataContrato);

            retorno.Collumns[Dimobnf.FieldsName.ValorVenda].Value =
             linha.Field<string>(Dimobnf.FieldsName.ValorVenda);

            retorno.Collumns[Dimobnf.FieldsName.ValorComissao].Value =
              linha.Field<string>(Dimobnf.FieldsName.ValorComissao);

            retorno.Collumns[Dimobnf.FieldsName.TipoImovel].Value =
              linha.Field<string>(Dimobnf.FieldsName.TipoImovel);

            retorno.Collumns[Dimobnf.FieldsName.EndImovel].Value =
              linha.Field<string>(Dimobnf.FieldsName.EndImovel);

            retorno.Collumns[Dimobnf.FieldsName.CEPImovel].Value =
              linha.Field<string>(Dimobnf.FieldsName.CEPImovel);
            
            retorno.Collumns[Dimobnf.FieldsName.MunicipioImovel].Value =
              linha.Field<string>(Dimobnf.FieldsName.MunicipioImovel);

            retorno.Collumns[Dimobnf.FieldsName.EstadoImovel].Value =
              linha.Field<string>(Dimobnf.FieldsName.EstadoImovel);

            return retorno;
        }

        /// <summary>
        /// Obter Movimento Fiscal
        /// </summary>
        private MovFiscal ObterMovimentoFiscal(IDataReader linha)
        {
            // DocLanc is read as DateTime and both IR amounts as decimal. SerialNfse is stored as
            // a string and is converted to int only in MapearParaDimobnf.
            MovFiscal retorno = new MovFiscal();

            retorno.Collumns[MovFiscal.FieldsName.DocEntry].Value =
                linha.Field<string>(MovFiscal.FieldsName.DocEntry);

            retorno.Collumns[MovFiscal.FieldsName.Computador].Value =
                linha.Field<string>(MovFiscal.FieldsName.Computador);

            retorno.Collumns[MovFiscal.FieldsName.Usuario].Value =
                linha.Field<string>(MovFiscal.FieldsName.Usuario);

            retorno.Collumns[MovFiscal.FieldsName.DocLanc].Value =
                linha.Field<DateTime>(MovFiscal.FieldsName.DocLanc);

            retorno.Collumns[MovFiscal.FieldsName.ValorIRRF].Value =
                linha.Field<decimal>(MovFiscal.FieldsName.ValorIRRF);

            retorno.Collumns[MovFiscal.FieldsName.ValorIr].Value =
                linha.Field<decimal>(MovFiscal.FieldsName.ValorIr);

            retorno.Collumns[MovFiscal.FieldsName.SerialNfse].Value =
                linha.Field<string>(MovFiscal.FieldsName.SerialNfse);
            return retorno;
        }

        /// <summary>
        /// Obtém a msg Dimob pela tabela temporaria
        /// </summary>
        private Dimobnf ObterDimob(IDataReader linha)
        {
            // Expects one row carrying both Dimobnf and MovFiscal columns and fills typed
            // properties directly. SeqVenda is read as short and the dates as DateTime.
            var retorno = new Dimobnf();

            retorno.ChaveNF =
                linha.Field<string>(Dimobnf.FieldsName.ChaveNF);

            retorno.ChaveNF =
              linha.Field<string>(Dimobnf.FieldsName.ChaveNF);

            retorno.TipoRegistro =
                linha.Field<string>(Dimobnf.FieldsName.TipoRegistro);

            retorno.CNPJDeclarante =
                linha.Field<string>(Dimobnf.FieldsName.CNPJDeclarante);

            retorno.Ano =
              linha.Field<string>(Dimobnf.FieldsName.Ano);

            retorno.SeqVenda =
                linha.Field<short>(Dimobnf.FieldsName.SeqVenda);

            retorno.NomeComprador =
              linha.Field<string>(Dimobnf.FieldsName.NomeComprador);

            retorno.CNPJComprador =
              linha.Field<string>(Dimobnf.FieldsName.CNPJComprador);

            retorno.CNPJVendedor =
              linha.Field<string>(Dimobnf.FieldsName.CNPJVendedor);

            retorno.NomeVendedor =
              linha.Field<string>(Dimobnf.FieldsName.NomeVendedor);

            retorno.NumeroContrato =
              linha.Field<string>(Dimobnf.FieldsName.NumeroContrato);

            retorno.DataContrato =
              linha.Field<DateTime>(Dimobnf.FieldsName.DataContrato);

            retorno.DataEntradaSaida =
             linha.Field<DateTime>(MovFiscal.FieldsName.DocLanc);

            retorno.ValorVenda =
              linha.Field<decimal>(Dimobnf.FieldsName.ValorVenda);

            retorno.ValorComissao =
              linha.Field<decimal>(Dimobnf.FieldsName.ValorComissao);

            retorno.TipoImovel =
              linha.Field<string>(Dimobnf.FieldsName.TipoImovel);

            // Unlike MapearParaDimobnf, ValorIr here is ValorIr plus ValorIRRF. Example: 10 and 5
            // give 15.
            retorno.ValorIr =
              linha.Field<decimal>(MovFiscal.FieldsName.ValorIr) + linha.Field<decimal>(MovFiscal.FieldsName.ValorIRRF);

            retorno.EndImovel =
              linha.Field<string>(Dimobnf.FieldsName.EndImovel);

            retorno.CEPImovel =
              linha.Field<string>(Dimobnf.FieldsName.CEPImovel);


            retorno.MunicipioImovel =
              linha.Field<string>(Dimobnf.FieldsName.MunicipioImovel);

            retorno.EstadoImovel =
              linha.Field<string>(Dimobnf.FieldsName.EstadoImovel);

            retorno.Serial = 
                linha.Field<int>(MovFiscal.FieldsName.SerialNfse);

            return retorno;
        }


        /// <summary>
        /// Obter os Responsavel
        /// </summary>
        public List<Responsavel> ObterResponsavel(Entidade entidade)
        {
            // Queries Responsavel under alias T0, joined to EntidadeResponsavel under alias T1,
            // and keeps only people linked to the entity and flagged ResponsavelLegalRFB.
            var responsavel = DBTaxOne.CreateObject<Responsavel>();
            var queryResponsavel = new TableQuery(responsavel, true, "T0");

            var entidadeResponsavel = DBTaxOne.CreateObject<EntidadeResponsavel>();
            var entidadeResponsavelQuery = new TableQuery(entidadeResponsavel, true, "T1");

            // The join condition compares the link table's Responsavel column with the Responsavel
            // ID column, not with a literal value.
            var value = new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Responsavel])
            {
                Value1Column = new QueryParam(responsavel.Collumns[Responsavel.FieldsName.ID])
            };

            queryResponsavel.Joins.Add(new Join(entidadeResponsavelQuery, new WhereCollection(value)));
            queryResponsavel.Where.Add(new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Entidade], entidade.ID));
            queryResponsavel.Where.Add(new QueryParam(responsavel.Collumns[Responsavel.FieldsName.ResponsavelLegalRFB], true));

            return responsavel.FillCollection<Responsavel>(queryResponsavel);
        }

        /// <summary>
        /// Looks up the county whose AbsId equals the entity's Municipio in the entity's company
        /// database. Returns its name, or an empty string when none matches.
        /// </summary>
        public string ObterMunicipioDaEmpresa(Entidade entidade)
        {
            var municipio = new County(entidade.CompanyDb);

            var queryMunicipio = new TableQuery(municipio, false);

            queryMunicipio.Where.Add(new QueryParam(municipio.Collumns[County.FieldsName.AbsId], entidade.Municipio));

            // SingleOrDefault throws if more than one county matches the same AbsId.
            var county = municipio.FillCollection<County>(queryMunicipio).SingleOrDefault();

            if(county == null)
                return string.Empty; 
            

            return county.Name;
        }

        public void Processar(DimobCadastroDaEmpresa cadastro)
        {
        }
        #endregion
    }

    /// <summary>
    /// Links an entity's company database to the prefix that identifies its MovFiscal rows within
    /// the per-entity loop of ObterTodos.
    /// </summary>
    internal class ComputadorInfo
    {
        public string Prefixo { get; set; }
        public string CompanyDb { get; set; }
    }
}
