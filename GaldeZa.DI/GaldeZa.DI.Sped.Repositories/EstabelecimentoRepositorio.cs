/*
 * Reads Entidade rows through DBTaxOne table queries and maps them to Estabelecimento objects. It
 * also reads Responsavel rows joined to EntidadeResponsavel and returns the people linked to given
 * entities, either raw or mapped to Contabilista. The public iterator methods use yield return, so
 * their query only runs when the caller starts enumerating, and it runs again on each new
 * enumeration. Each mapped row also triggers a county lookup through B1Helper.GetCounty to fill
 * the IBGE municipal code. ObterResponsaveies is the shared query behind the contador list, the
 * all-roles list and GetResponsaveisByEstabeleciomento; they differ only in the cargo filter.
 */
namespace GaldeZa.DI.Sped.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using Obberel.DI;
    using Obberel.DI.B1.Helpers;
    using GaldeZa.DI.Entidades;
    using Tipos;
    using Blo;
    using Tabelas;
    using TasksOne;
    using Models;

    public class EstabelecimentoRepositorio : IEstabelecimentoRepository
    {
        /// <summary>
        /// Returns the establishments consolidated under a headquarters, meaning entities whose
        /// MatrizConsolidadora equals pIdMatriz. The second condition keeps the headquarters itself
        /// out even when it points to itself. For example, with pIdMatriz 5, entities 6 and 7 that
        /// point to 5 are yielded, and entity 5 is not.
        /// </summary>
        public IEnumerable<Estabelecimento> GetByMatriz(int pIdMatriz)
        {
            var entidade = DBTaxOne.CreateObject<Entidade>();
            var query = new TableQuery(entidade);

            query.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.MatrizConsolidadora], pIdMatriz));
            query.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.ID], eCondition.NotEqual, pIdMatriz));

            var result = entidade.FillCollection<Entidade>(query);

            foreach (var entid in result)
            {
                yield return GetEstabelecimento(entid);
            }
        }

        /// <summary>
        /// Yields every entity whose EscrituracaoMatrizContribuicoes flag is true. Mapping is lazy,
        /// as in GetByMatriz.
        /// </summary>
        public IEnumerable<Estabelecimento> GetAllEscrituracaoMatrizContribuicoes()
        {

            var entidade = DBTaxOne.CreateObject<Entidade>();
            var query = new TableQuery(entidade);

            query.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.EscrituracaoMatrizContribuicoes], true));

            var result = entidade.FillCollection<Entidade>(query);

            foreach (var entid in result)
            {
                yield return GetEstabelecimento(entid);
            }
        }

        /// <summary>
        /// Builds an Estabelecimento from one Entidade. The county is resolved with the entity's
        /// own CompanyDb, and CodigoMunicipio is that county's IbgeCode converted with
        /// To&lt;int&gt;().
        /// </summary>
        private static Estabelecimento GetEstabelecimento(Entidade entidade)
        {
            var pais = B1Helper.GetCounty(entidade.Municipio, entidade.CompanyDb);

            // Most properties are copied one to one. OrigemDocumento is derived: it is true for
            // any OrigemParticipanteEnum value other than Nacional.
            return new Estabelecimento()
            {
                Codigo = entidade.ID,
                Nome = entidade.RazaoSocial,
                Fantasia = entidade.NomeFantasia,
                Nire = entidade.NIRE,
                Cnpj = entidade.CNPJ,
                CodigoMunicipio = pais.IbgeCode.To<int>(),
                IE = entidade.IE,
                IM = entidade.IM,
                Suframa = entidade.Suframa,
                UF = entidade.UF,
                OrigemDocumento = entidade.OrigemParticipanteEnum != OrigemParticipanteEnum.Nacional,
                IndicadorAtividade = entidade.IndicadorAtividadeEnum,
                EscrituracaoMatriz = entidade.EscrituracaoMatriz,
                MatrizConsolidadora = entidade.MatrizConsolidadora,
                Cpf = entidade.CPF,
                CNAEId = entidade.CnaeId,
                Cep = entidade.CEP,
                Endereco = entidade.Endereco,
                Numero = entidade.Numero,
                Complemento = entidade.Complemento,
                Bairro = entidade.Bairro,
                Fone = entidade.Fone,
                FoneDDD = entidade.FoneDDD,
                Fax = entidade.Fax,
                FaxDDD = entidade.FaxDDD,
                Email = entidade.Email,
                DimensaoFiscalId = entidade.DimensaoId,
                CalcularCreditoEntradasEstimulo = entidade.CreditoEstimuloCoeficiente,
                ConsiderarNaturezaPorCst = entidade.ConsiderarNaturezaPorCst,
                EntidadeSubstitutoTributarios = entidade.SubstitutoTributarios,
                OptanteConvenio11503Icms = entidade.OptanteConvenio11503,
                ContribuinteIPI = entidade.ContribuinteIPI,
                CalcularCreditoEstimuloFatorReducao = entidade.CreditoEstimuloFatorReducao,
                CreditoEstimuloAliquotaFatorReducao = entidade.CreditoEstimuloAliqFatorReducao,
                ClassificacaoIndustria = entidade.ClassificacaoEquiparadoIndustrial,
                ConsiderarreferenciadosDocRef = entidade.ConsiderarreferenciadosDocRef,
                EmpresaNaoContribuinteICMS = entidade.EmpresaNaoContribuinteICMS,
                BusinessPlaceId = entidade.BusinessPlaceId,
                ConsiderarAliqPisCofinsEmValor = entidade.ConsiderarAliqPisCofinsEmValor, //  TAX-3097
                CampoAliqValorPISCOFINS = entidade.CampoAliqValorPISCOFINS,
                EscrituracaoMatrizContribuicoes = entidade.EscrituracaoMatrizContribuicoes,
                Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto = entidade.Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto,
                ConsiderarBaseCalculoPisCofinsEmValor = entidade.ConsiderarBaseCalculoPisCofinsEmValor, //  TAX-3592
                CampoBaseCalculoValorPISCOFINS = entidade.CampoBaseCalculoValorPISCOFINS,               //  TAX-3592
                NaoDestacarNotasCanceladasC100Contribuicoes = entidade.NaoDestacarNotasCanceladasC100Contribuicoes,
                NaoAlimentarBaseAliqValorC197DifCompra = entidade.NaoAlimentarBaseAliqValorC197DifCompra,
                LevarBaseDIFALConformeCalculoParaAjusteDebitoSP = entidade.LevarBaseDIFALConformeCalculoParaAjusteDebitoSP,
                ValorIcmsIsentoDeduzidoC170 = entidade.ValorIcmsIsentoDeduzidoC170,
                NaoInformarIcmsIsentoC170 = entidade.NaoInformarIcmsIsentoC170
                ,MatrizConsolidadoraContrib = entidade.MatrizConsolidadoraContrib
            };
        }

        /// <summary>
        /// The ID comparison decides the result. A mapped Estabelecimento is returned only when the
        /// loaded entity's ID equals pId; otherwise the result is null.
        /// </summary>
        public Estabelecimento GetByKey(int pId)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(pId);
            return entidade.ID == pId ? GetEstabelecimento(entidade) : null;
        }

        /// <summary>
        /// Yields the persons with cargo 900 who are linked to any of the given entity codes, each
        /// mapped through ObterContabilista.
        /// </summary>
        public IEnumerable<Contabilista> GetContadoresByEstabelecimento(params int[] codigos)
        {
            var responsaveis = ObterResponsaveies(codigos, new[] { 900 });

            foreach (var contador in responsaveis)
            {
                yield return ObterContabilista(contador);
            }
        }

        public IEnumerable<Contabilista> ObteTodosOsResponsaveisDoEstabelecimento(params int[] codigos)
        {
            // An empty cargo array makes ObterResponsaveies skip the cargo filter, so people of
            // every role linked to the codes are returned.
            var responsaveis = ObterResponsaveies(codigos, new int[] { });

            foreach (var contador in responsaveis)
            {
                yield return ObterContabilista(contador);
            }
        }

        /// <summary>
        /// Selects Responsavel (alias T0) joined to EntidadeResponsavel (alias T1) on
        /// Responsavel.ID = EntidadeResponsavel.Responsavel, filtered by entity codes and
        /// optionally by cargos. The list is filled when this method runs.
        /// </summary>
        private static List<Responsavel> ObterResponsaveies(int[] codigos, int[] cargos)
        {
            var responsavel = DBTaxOne.CreateObject<Responsavel>();
            var entidadeResponsavel = DBTaxOne.CreateObject<EntidadeResponsavel>();

            var query = new TableQuery(responsavel, true, "T0");
            var join = new Join(
                    new TableQuery(entidadeResponsavel, alias: "T1"),
                    new WhereCollection
                        {
                            new QueryParam(responsavel.Collumns[Responsavel.FieldsName.ID])
                            {
                                // Value1Column puts a column, not a constant, on the right-hand
                                // side of the join condition.
                                Value1Column = new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Responsavel]),
                            }
                        }
                );

            query.Joins.Add(join);

            // Only a non-empty cargos array adds a filter. For example, { 900 } adds Cargo IN
            // (900), while an empty array leaves every cargo.
            if (cargos.Any())
            {
                query.Where.Add(
                    new QueryParam(responsavel.Collumns[Responsavel.FieldsName.Cargo], eCondition.In, cargos)
                );
            }

            // The entity filter is added in every case, so only people linked to one of the codes
            // are returned.
            query.Where.Add(
                    new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Entidade], eCondition.In, codigos)
                );

            return responsavel.FillCollection<Responsavel>(query);
        }

        /// <summary>
        /// Uses the same join as ObterResponsaveies but applies no cargo filter. It keeps people
        /// flagged ResponsavelLegalRFB = true and matches a single entity code with Equal instead
        /// of In. The method is not an iterator, so the query runs at call time.
        /// </summary>
        public IEnumerable<Responsavel> GetResponsaveisReceitaByEstabeleciomento(int codigo)
        {
            var responsavel = DBTaxOne.CreateObject<Responsavel>();
            var entidadeResponsavel = DBTaxOne.CreateObject<EntidadeResponsavel>();

            var query = new TableQuery(responsavel, true, "T0");
            var join = new Join(
                    new TableQuery(entidadeResponsavel, alias: "T1"),
                    new WhereCollection
                        {
                            new QueryParam(responsavel.Collumns[Responsavel.FieldsName.ID])
                            {
                                Value1Column = new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Responsavel])
                            }
                        }
                );

            query.Joins.Add(join);

            query.Where.Add(
                new QueryParam(responsavel.Collumns[Responsavel.FieldsName.ResponsavelLegalRFB], eCondition.Equal, true)
                );

            query.Where.Add(
                    new QueryParam(entidadeResponsavel.Collumns[EntidadeResponsavel.FieldsName.Entidade], eCondition.Equal, codigo)
                );

            return responsavel.FillCollection<Responsavel>(query);
        }

        public IEnumerable<Responsavel> GetResponsaveisByEstabeleciomento(params int[] codigos)
        {
            // Returns raw Responsavel rows with cargo 203 and no Contabilista mapping. The query
            // runs when this method is called, not when the result is enumerated.
            return ObterResponsaveies(codigos,new[] { 203 });
        }

        /// <summary>
        /// Maps one Responsavel to Contabilista with two extra lookups per person: the county,
        /// using the connection's CompanyDb rather than an entity's, and the ResponsavelCargo row
        /// for CargoNome.
        /// </summary>
        private static Contabilista ObterContabilista(Responsavel contador)
        {
            var pais = B1Helper.GetCounty(contador.Municipio, Connection.Instance.ConnectionParameter.CompanyDb);
            var cargo = DBTaxOne.GetByKey<ResponsavelCargo>(contador.Cargo);

            // Fax joins the FaxDDD and Fax strings, so "11" and "5555" become "115555". FoneDDD
            // and Fone are kept as separate properties.
            return new Contabilista
            {
                Nome = contador.Nome,
                Cpf = contador.CPF,
                Crc = contador.CRC,
                Cnpj = contador.CNPJ,
                Cep = contador.CEP,
                Endereco = contador.Endereco,
                Numero = contador.Numero,
                Complemento = contador.Complemento,
                Bairro = contador.Bairro,
                FoneDDD = contador.FoneDDD,
                Fone = contador.Fone,
                Fax = contador.FaxDDD + contador.Fax,
                Email = contador.Email,
                CodigoMunicipio = pais.IbgeCode.To<int>(),
                NomeMunicipio = pais.Name,
                CodigoFuncao = contador.Cargo,
                CargoNome = cargo.Nome,
                Uf = contador.UF,
                SequencialCrc = contador.SequencialCRC,
                DataCrc = contador.DataCRC,
                ResponsalvelLegalRFB = contador.ResponsalvelLegalRFB
            };
        }
    }
}
