/*
 * Builds the child records of a Dimob header from records returned by a repository. Processar
 * first stores and validates the header and gets the repository for its entity. If the entity asks
 * for a custom procedure, it hands the whole job to a custom repository and stops there. Otherwise
 * it fetches all records and sorts them by type into the header's three lists, as new items in
 * FormCreatedState. Nothing is saved here: the new items are written when the header itself is
 * added or updated. Separate helpers look up the entity's legal responsible person's CPF, all
 * stored headers and the entity's county.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Counties;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    /// <summary>
    /// Methods share the header and repository fields set during Processar, so one call must
    /// complete before the builders read them.
    /// </summary>
    public class DimobServico
    {
        /// <summary>
        /// Set by ObterDadosDoCadastroDaEpresa and read by the three builder methods. It must be
        /// assigned before any of them runs.
        /// </summary>
        private DimobCadastroDaEmpresa _cadastroDaEmpresa;

        private static DimobServico _dimobServico;

        private IDimobNfRepositorio _dimobNf;
        private IDimobNfRepositorio _dimobCustomizado;


        private DimobServico()
        {
        }
        /// <summary>
        /// Creates the instance on first use and returns that same instance on every later call.
        /// </summary>
        public static DimobServico ObterInstancia()
        {
            if (_dimobServico == null)
            {
                _dimobServico = new DimobServico();
                return _dimobServico;
            }
            return _dimobServico;
        }

        /// <summary>
        /// gerarConsolidado is passed only to the standard repository. The custom path does not
        /// receive it.
        /// </summary>
        public void Processar(DimobCadastroDaEmpresa cadastroDaEmpresa, bool gerarConsolidado)
        {
            var dimobnfs = new List<Dimobnf>();
            // This must run first. It validates the period, which can throw before any query runs,
            // and it sets _cadastroDaEmpresa and _dimobNf for the steps below.
            ObterDadosDoCadastroDaEpresa(cadastroDaEmpresa);

            // Reads the header's Entidade, so the header must have been selected or have its
            // Entidade set before this call.
            if (cadastroDaEmpresa.Entidade.ObterDIMOBProcedurePersonalizada)
            {
                // The entity is reloaded by ID from the database rather than reusing the header's
                // in-memory copy.
                _dimobCustomizado = new DimobNfRepositorioCustomizado(DBGaldeZa.GetByKey<Entidade>(_cadastroDaEmpresa.Entidade.ID));
                _dimobCustomizado.Processar(cadastroDaEmpresa);
                return;
            }

            // The result is materialized once, so the three builders filter the same list without
            // querying again.
            dimobnfs = _dimobNf.ObterTodos(cadastroDaEmpresa, gerarConsolidado).ToList();

            ObterMovimentoDimobIncorporacao(dimobnfs);
            ObeterMovimentoDimobItermediacao(dimobnfs);
            ObeterMovimentoDimobLocacao(dimobnfs);
        }

        private void ObterDadosDoCadastroDaEpresa(DimobCadastroDaEmpresa cadastroDaEmpresa)
        {
            _cadastroDaEmpresa = cadastroDaEmpresa;
            _cadastroDaEmpresa.ValidarAnoCalendario();
            // The repository is chosen for the freshly loaded entity and is given this header as
            // its context.
            _dimobNf = DimobNfRepositorio.ObterIsntacia(DBGaldeZa.GetByKey<Entidade>(_cadastroDaEmpresa.Entidade.ID));
            _dimobNf.CadastroDaEmpresa = cadastroDaEmpresa;
        }

        /// <summary>
        /// Items already in the list are kept and marked DataState, and the R02 records are
        /// appended after them as new items.
        /// </summary>
        private void ObeterMovimentoDimobLocacao(List<Dimobnf> listaDimobnf)
        {
            _cadastroDaEmpresa.DimobLocacaos.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.DataState;
            });
            // Only locações are ordered by DataEntradaSaida, so they are appended in date order.
            // The other two types keep the repository's order.
            foreach (var dimobnf in listaDimobnf.Where(c => c.TipoRegistro == "R02").
                OrderBy(x=> x.DataEntradaSaida))
            {
                // Unlike the other two builders, CEP and county code are converted with To<int>
                // here. Mes is taken from ConstantesDaDimob.Meses using the month number of
                // DataEntradaSaida.
                var locacao = new DimobLocacao
                {
                    Tipo = dimobnf.TipoRegistro,
                    DocEntry = Convert.ToInt32(dimobnf.ChaveNF),
                    AnoCalendario = dimobnf.Ano.To<int>(),
                    SequencialDaLocacao = dimobnf.SeqVenda,
                    CpfCnpjDoLocador = dimobnf.CNPJVendedor,
                    NomeEmpresarialDoLocador = dimobnf.NomeVendedor,
                    CpfCnpjDoLocatario = dimobnf.CNPJComprador,
                    NomeEmpresarialDoLocatario = dimobnf.NomeComprador,
                    NumeroDoContrato = dimobnf.NumeroContrato,
                    DataDoContrato = dimobnf.DataContrato,
                    DataDoLancamento = dimobnf.DataEntradaSaida,
                    ValorDoAluguel = dimobnf.ValorVenda,
                    ValorDaComissao = dimobnf.ValorComissao,
                    ValorDoImposto = dimobnf.ValorIr,
                    Mes = ConstantesDaDimob.Meses[dimobnf.DataEntradaSaida.Month],
                    TipoDoImovel = dimobnf.TipoImovel,
                    EnderecoDoImovel = dimobnf.EndImovel,
                    Cep = dimobnf.CEPImovel.To<int>(),
                    CodigoDoMunicipio = dimobnf.MunicipioImovel.To<int>(),
                    Uf = dimobnf.EstadoImovel, 
                    Serial = dimobnf.Serial,
                    StateRecord = Obberel.DI.eState.FormCreatedState
                };

                _cadastroDaEmpresa.DimobLocacaos.Add(locacao);
            }
        }

        private void ObeterMovimentoDimobItermediacao(List<Dimobnf> listaDimobnf)
        {
            _cadastroDaEmpresa.DimobIntermediacoes.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.DataState;
            });
            // Intermediações come from records of type R04. Existing items are kept and the new
            // ones are appended.
            foreach (var dimobnf in listaDimobnf.Where(c => c.TipoRegistro == "R04"))
            {
                var intermediacao = new DimobIntermediacao
                {
                    Tipo = dimobnf.TipoRegistro,
                    DocEntry = Convert.ToInt32(dimobnf.ChaveNF),
                    AnoCalendario = dimobnf.Ano.To<int>(),
                    SequencialDaVenda = dimobnf.SeqVenda,
                    CpfCnpjDoComprador = dimobnf.CNPJComprador,
                    NomeEmpresarialDoComprador = dimobnf.NomeComprador,
                    CpfCnpjDoVendedor = dimobnf.CNPJVendedor,
                    NomeEmpresarialDoVendedor = dimobnf.NomeVendedor,
                    NumeroDoContrato = dimobnf.NumeroContrato,
                    DataDoContrato = dimobnf.DataContrato,
                    ValorDaVenda = dimobnf.ValorVenda,
                    ValorDaComissao = dimobnf.ValorComissao,
                    TipoDoImovel = dimobnf.TipoImovel,
                    EnderecoDoImovel = dimobnf.EndImovel,
                    Cep = dimobnf.CEPImovel,
                    CodigoDoMunicipio = dimobnf.MunicipioImovel,
                    Uf = dimobnf.EstadoImovel,
                    Serial = dimobnf.Serial,
                    StateRecord = Obberel.DI.eState.FormCreatedState
                };

                _cadastroDaEmpresa.DimobIntermediacoes.Add(intermediacao);
            }
        }

        private void ObterMovimentoDimobIncorporacao(List<Dimobnf> listaDimobnf)
        {
            _cadastroDaEmpresa.DimobIncorporacaos.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.DataState;
            });
            // Incorporações come from records of type R03. ValorPagoNoAno starts at zero for every
            // new item.
            foreach (var dimobnf in listaDimobnf.Where(c => c.TipoRegistro == "R03"))
            {
                var incorporacao = new DimobIncorporacao
                {
                    Tipo = dimobnf.TipoRegistro,
                    DocEntry = Convert.ToInt32(dimobnf.ChaveNF),
                    AnoCalendario = dimobnf.Ano.To<int>(),
                    SequencialVenda = dimobnf.SeqVenda,
                    CpfCnpjDoComprador = dimobnf.CNPJComprador,
                    NomeEmpresarialDoComprador = dimobnf.NomeComprador,
                    NumeroDoContrato = dimobnf.NumeroContrato,
                    DataDoContrato = dimobnf.DataContrato,
                    ValorDaOperacao = dimobnf.ValorVenda,
                    ValorPagoNoAno = 0m,
                    TipoDoImovel = dimobnf.TipoImovel,
                    EnderecoDoImovel = dimobnf.EndImovel,
                    Cep = dimobnf.CEPImovel,
                    CodigoDoMunicipio = dimobnf.MunicipioImovel,
                    Uf = dimobnf.EstadoImovel,
                    Serial = dimobnf.Serial,
                    StateRecord = Obberel.DI.eState.FormCreatedState
                };

                _cadastroDaEmpresa.DimobIncorporacaos.Add(incorporacao);
            }
        }

        /// <summary>
        /// Joins EntidadeResponsavel (alias T1) to Responsavel (alias T0) on the responsible
        /// person's ID. It keeps rows for this entity whose ResponsavelLegalRFB flag is true. If no
        /// row matches, it returns an empty string.
        /// </summary>
        public string ObterCpfDoResponsavel(Entidade entidade)
        {
            var dbTableResponsavel = DBGaldeZa.CreateObject<Responsavel>();
            var dbTableResponsavelDaEmpresa = new Obberel.DI.TableQuery(dbTableResponsavel, true, "T0");

            var dbTableEntidadeResponsavel = DBGaldeZa.CreateObject<EntidadeResponsavel>();
            var dbTableEntidadeResponsavelDaEmpresa = new Obberel.DI.TableQuery(dbTableEntidadeResponsavel, true, "T1");

            var join = new Obberel.DI.QueryParam(dbTableEntidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Responsavel])
            {
                Value1Column = new Obberel.DI.QueryParam(dbTableResponsavel.Collumns[Responsavel.FieldsName.ID])
            };
            dbTableResponsavelDaEmpresa.Joins.Add(new Obberel.DI.Join(dbTableEntidadeResponsavelDaEmpresa, new Obberel.DI.WhereCollection(join)));
            dbTableResponsavelDaEmpresa.Where.Add(new Obberel.DI.QueryParam(dbTableEntidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Entidade], entidade.ID));
            dbTableResponsavelDaEmpresa.Where.Add(new Obberel.DI.QueryParam(dbTableResponsavel.Collumns[Responsavel.FieldsName.ResponsavelLegalRFB], true));
            // If more than one responsible person qualifies, the first one returned by the query
            // is used.
            var responsavel = dbTableResponsavel.FillCollection<Responsavel>(dbTableResponsavelDaEmpresa, null).FirstOrDefault();

            if (responsavel == null)
            {
                return string.Empty;
            }

            return responsavel.CPF;
        }

        /// <summary>
        /// Returns every stored header, with no filter.
        /// </summary>
        public List<DimobCadastroDaEmpresa> ObterListaDimobCadastroDaEmpresa()
        {
            return DBGaldeZa.GetAll<DimobCadastroDaEmpresa>().ToList();
        }

        /// <summary>
        /// Looks up the county by AbsId = entidade.Municipio in the entity's CompanyDb.
        /// SingleOrDefault returns null when there is no match, and such a null County makes a
        /// later header save throw. It also throws if more than one row matches.
        /// </summary>
        public County ObterMunicipio(Entidade entidade)
        {
            var county = new County(entidade.CompanyDb);
            var dbTableCounty = new Obberel.DI.TableQuery(county, false);
            dbTableCounty.Where.Add(new Obberel.DI.QueryParam(county.Collumns[Obberel.DI.B1.Counties.County.FieldsName.AbsId], entidade.Municipio));
            return county.FillCollection<Obberel.DI.B1.Counties.County>(dbTableCounty, null).SingleOrDefault();
        }
    }
}
