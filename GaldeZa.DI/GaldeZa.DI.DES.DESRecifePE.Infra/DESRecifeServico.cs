/*
 * Builds the child records of a DES Recife bookkeeping from the entity's fiscal movements in its
 * transfer period and saves them. CarregarRegistrosEscrituracao runs the steps in a fixed order:
 * it loads the entity, drops earlier children, fills detail records from the Saida movements,
 * fills received-service records from the Entrada movements, derives the footer totals, and
 * persists everything through the DES Recife service. The loaders share the _entidade field, which
 * is set first and used for the partner and CNAE lookups.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Infra
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
    using GaldeZa.Dominio.ConfiguracoesGerais.Impostos;
    using GaldeZa.Dominio.ConfiguracoesGerais.Servicos;
    using GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE;
    using GaldeZa.Dominio.Sbo.Configuracoes;
    using GaldeZa.Dominio.Sbo.Parceiros;
    using GaldeZa.DI.DES.DESRecifePE.Dominio;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Repositories;
    using TaxOne.Ecf.UI;
    using TaxOne.Tipos;
    using static GaldeZa.DI.Validacoes.Justificativas;

    /// <summary>
    /// Each call to CarregarRegistrosEscrituracao overwrites _entidade, so one instance holds the
    /// entity of the most recent bookkeeping it processed.
    /// </summary>
    public class DESRecifeServico
    {
        /// <summary>
        /// The services are resolved once in the constructor and reused for every bookkeeping this
        /// instance processes.
        /// </summary>
        private readonly IServicoDESRecife _servicoDESRecife;
        private readonly ITodasAsEntidades _todasAsEntidades;
        private readonly ITodosOsCodigosDeServicos _todosOsCodigosDeServicos;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IServicoDeParceirosDoSap _servicoDeParceirosDoSap;
        private readonly ITodasAsDescricoesDeCnae _todasAsDescricoesDeCnae;
        /// <summary>
        /// Set by DefinirEntidade at the start of each load. The partner and CNAE lookups in both
        /// loaders depend on it, so DefinirEntidade must run before either loader.
        /// </summary>
        private Entidade _entidade;

        public DESRecifeServico()
        {
            _servicoDESRecife = this.Resolve<IServicoDESRecife>();
            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _todosOsCodigosDeServicos = this.Resolve<ITodosOsCodigosDeServicos>();
            _servicoDeParceirosDoSap = this.Resolve<IServicoDeParceirosDoSap>();
            _todasAsDescricoesDeCnae = this.Resolve<ITodasAsDescricoesDeCnae>();
            // The movement repository is created directly rather than resolved like the other
            // dependencies.
            _movimentoRepository = new MovimentoRepositorio();
        }

        /// <summary>
        /// The order matters. Clearing first keeps a reload from duplicating records. The footer
        /// must come after both loaders because it counts and sums their lists. Children are
        /// persisted only at the end, once all in-memory lists are complete.
        /// </summary>
        public void CarregarRegistrosEscrituracao(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            DefinirEntidade(desRecifeEscrituracao);
            RemoverRegistrosAnteriores(desRecifeEscrituracao);
            CarregarRegistrosTipo20Detalhe(desRecifeEscrituracao);
            CarregarRegistrosTipo40ServicosRecebidos(desRecifeEscrituracao);
            CarregarRegistrosTipo90Rodape(desRecifeEscrituracao);
            _servicoDESRecife.AtualizarIncluirFilhos(desRecifeEscrituracao);
        }

        /// <summary>
        /// Removes the persisted children through the service, then empties the in-memory lists and
        /// the footer. DetalheCupons is cleared here and no loader refills it, so it adds zero
        /// lines and zero amounts to the footer.
        /// </summary>
        private void RemoverRegistrosAnteriores(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            _servicoDESRecife.RemoverFilhos(desRecifeEscrituracao);
            desRecifeEscrituracao.Detalhes.Clear();
            desRecifeEscrituracao.DetalheCupons.Clear();
            desRecifeEscrituracao.ServicosRecebidos.Clear();
            desRecifeEscrituracao.Rodape = null;
        }

        /// <summary>
        /// Looks the entity up by the bookkeeping's EntidadeId and keeps it in _entidade for the
        /// loaders that follow.
        /// </summary>
        private void DefinirEntidade(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            _entidade = _todasAsEntidades.ObterPorId(desRecifeEscrituracao.EntidadeId);
        }

        /// <summary>
        /// Builds one DESRecifeDetalhe per document from the Saida service movements and adds it to
        /// Detalhes. Header values come from the group key, and monetary values are summed over the
        /// document's lines.
        /// </summary>
        private void CarregarRegistrosTipo20Detalhe(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            // Movement lines are grouped by a wide anonymous key. Lines of the same DocEntry fall
            // into one group only when every key field matches, so two lines with different
            // AliqIss become two detail records. Amounts are then summed per group: lines with
            // ValorContabil 100 and 50 give ValorServicos 150.
            var movimentos = ObterNotasServicoEntrada(desRecifeEscrituracao).GroupBy(c => new { c.DocEntry, c.Serial, c.Model, c.SeriesStr, c.DocDate, c.CardCode, c.CardName, c.Cpf, c.Cnpj, c.InscrEstadual, c.InscrMunicipal, c.ObjType, c.Municipio, c.Estado, c.Situacao, c.AliqIss,  c.DescontoCondicionado, c.ValorDesconto, c.CodigoObra, c.CodigoServicoFederal, c.NaturezaOperacao, c.Cfop, c.Descricao, c.Email, c.Fone1, c.Cep, c.Bairro, c.Complemento, c.Numero, c.Endereco, c.SimplesNacional, c.DocDueDate }).ToList();
            _todasAsEntidades.ObterPorId(desRecifeEscrituracao.Id);
            // Within each group, a positive sum of ValorIssRetido sets ISSRetido to SIM and takes
            // DataCompetencia from DocDueDate; otherwise DocDate is used. A DescontoCondicionado
            // of "Y", null or empty puts ValorDesconto into the conditional discount. "N" puts it
            // into the unconditional one, and any other value leaves both at zero.
            foreach (var movimento in movimentos)
            {
                // With a non-empty CardCode, the first partner returned for the entity is used,
                // and First throws if the lookup returns none. Without a CardCode, an empty
                // ParceiroDoSap is used, so the CNAE below ends up empty.
                ParceiroDoSap parceiro = !string.IsNullOrEmpty(movimento.Key.CardCode) ? _servicoDeParceirosDoSap.ObterPor(_entidade, movimento.Key.CardCode).First() : new ParceiroDoSap();
                // The CNAE code is fetched only when the partner has a CNAEId; otherwise cnae is
                // the empty string.
                string cnae = parceiro?.IdentificadorFiscalDoParceiro?.CNAEId != null ? _todasAsDescricoesDeCnae.ObterPorId(_entidade, parceiro.IdentificadorFiscalDoParceiro.CNAEId.Value)?.CNAECode : string.Empty;
                // The tomador's identification type is 3 with the literal "00000000000000" when
                // both CNPJ and CPF are empty, 1 with the cleaned CPF when only the CNPJ is empty,
                // and 2 with the cleaned CNPJ otherwise. Text fields are cut with Substring(0,
                // Math.Min(length, cap)), so a 130-character CardName keeps its first 115
                // characters, and a null value becomes empty. Status is 2 when Situacao is "02",
                // otherwise 1.
                DESRecifeDetalhe detalhe = new()
                {
                    DESRecifeEscrituracaoId = desRecifeEscrituracao.Id,
                    TipoDoRPS = 0,
                    SerieDoRPS = movimento.Key.SeriesStr,
                    NumeroDoRPS = movimento.Key.Serial,
                    DataDeEmissaoDoRPS = movimento.Key.DocDate,
                    StatusDoRPS = movimento.Key.Situacao == "02" ? 2 : 1,
                    IdentificacaoCpfCnpjTomador = string.IsNullOrEmpty(movimento.Key.Cnpj) && string.IsNullOrEmpty(movimento.Key.Cpf) ? 3 : string.IsNullOrEmpty(movimento.Key.Cnpj) ? 1 : 2,
                    CpfCnpjTomador = string.IsNullOrEmpty(movimento.Key.Cnpj) && string.IsNullOrEmpty(movimento.Key.Cpf) ? "00000000000000" : string.IsNullOrEmpty(movimento.Key.Cnpj) ? movimento.Key.Cpf.NoSimbols().RemoverTodosOsCaracteresEspacos() : movimento.Key.Cnpj.NoSimbols().RemoverTodosOsCaracteresEspacos(),
                    InscricaoMunicipalTomador = movimento.Key.InscrMunicipal?.Substring(0, Math.Min(movimento.Key.InscrMunicipal.Length, 15)) ?? string.Empty,
                    InscricaoEstadualTomador = movimento.Key.InscrEstadual?.Substring(0, Math.Min(movimento.Key.InscrEstadual.Length, 15)) ?? string.Empty,
                    NomeRazaoSocialTomador = movimento.Key.CardName?.Substring(0, Math.Min(movimento.Key.CardName?.Length ?? 0, 115)) ?? string.Empty,
                    TipoEnderecoTomador = movimento.Key.Endereco?.Substring(0, Math.Min(movimento.Key.Endereco?.Length ?? 0, 3)) ?? string.Empty,
                    EnderecoTomador = movimento.Key.Endereco?.Substring(0, Math.Min(movimento.Key.Endereco?.Length ?? 0, 125)) ?? string.Empty,
                    NumeroEnderecoTomador = movimento.Key.Numero?.Substring(0, Math.Min(movimento.Key.Numero?.Length ?? 0, 10)) ?? string.Empty,
                    ComplementoEnderecoTomador = movimento.Key.Complemento?.Substring(0, Math.Min(movimento.Key.Complemento?.Length ?? 0, 60)) ?? string.Empty,
                    BairroDoTomador = movimento.Key.Bairro?.Substring(0, Math.Min(movimento.Key.Bairro?.Length ?? 0, 72)) ?? string.Empty,
                    CidadeDoTomador = movimento.Key.Municipio?.Substring(0, Math.Min(movimento.Key.Municipio?.Length ?? 0, 50)) ?? string.Empty,
                    UFDoTomador = movimento.Key.Estado?.Substring(0, Math.Min(movimento.Key.Estado?.Length ?? 0, 2)) ?? string.Empty,
                    CEPDoTomador = movimento.Key.Cep.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.Cep.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 8)) ?? string.Empty,
                    TelefoneDeContatoDoTomador = movimento.Key.Fone1.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.Fone1.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 11)) ?? string.Empty,
                    EmailDoTomador = movimento.Key.Email?.Substring(0, Math.Min(movimento.Key.Email?.Length ?? 0, 80)) ?? string.Empty,
                    TipoDeTributacaoDeServicos = movimento.Key.NaturezaOperacao,
                    CidadeDePrestacaoDoServico = movimento.Key.Municipio?.Substring(0, Math.Min(movimento.Key.Municipio?.Length ?? 0, 50)) ?? string.Empty,
                    UFDePrestacaoDoServico = movimento.Key.Estado?.Substring(0, Math.Min(movimento.Key.Estado?.Length ?? 0, 2)) ?? string.Empty,
                    RegimeEspecialDeTributacao = desRecifeEscrituracao.RegimeEspecialDeTributacao,
                    OpcaoPeloSimples = (movimento.Key.SimplesNacional == 1 ? (int)OpcaoPeloSimples.SimplesNacional : (movimento.Key.SimplesNacional == 3) ? (int)OpcaoPeloSimples.MEI : (int)OpcaoPeloSimples.Outros),
                    IncentivoCultural = (int)IncentivoCultural.Nao,
                    ItemListaServicosLC116_03 = movimento.Key.CodigoServicoFederal.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.CodigoServicoFederal.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 4)) ?? string.Empty,
                    CNAE = cnae.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(cnae.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 20)) ?? string.Empty,
                    Aliquota = movimento.Key.AliqIss,
                    ValorServicos = movimento.Sum(c => c.ValorContabil),
                    ValorDeducoes = decimal.Zero,
                    ValorDescontoCondicionado = movimento.Key.DescontoCondicionado == "Y" || string.IsNullOrEmpty(movimento.Key.DescontoCondicionado) ? movimento.Key.ValorDesconto : decimal.Zero,
                    ValorDescontoIncondicionado = movimento.Key.DescontoCondicionado == "N" ? movimento.Key.ValorDesconto : decimal.Zero,
                    ValorCOFINS = movimento.Sum(c => c.ValorCofinsRetido),
                    ValorCSLL = movimento.Sum(c => c.ValorCSLLRF),
                    ValorINSS = movimento.Sum(c => c.ValorINSSRF),
                    ValorIRPJ = movimento.Sum(c => c.ValorIRRF),
                    ValorPISPASEP = movimento.Sum(c => c.ValorPisRetido),
                    ValorOutrasRetencoesFederais = null,
                    ValorISS = movimento.Sum(c => c.ValorIss),
                    ISSRetido = movimento.Sum(c => c.ValorIssRetido) > 0 ? (int)DECNTipoDoNotaTomada.SIM : (int)DECNTipoDoNotaTomada.NAO,
                    DataCompetencia = movimento.Sum(c => c.ValorIssRetido) > 0 ? movimento.Key.DocDueDate : movimento.Key.DocDate,
                    CodigoObra = movimento.Key.CodigoObra,
                    AnotacaoResponsabilidadeTecnica = string.Empty,
                    SerieRPSSubstituido = string.Empty,
                    NumeroRPSSubstituido = null,
                    DiscriminacaoServicos = movimento.Key.Descricao
                };
                desRecifeEscrituracao.Detalhes.Add(detalhe);
            }
        }

        private string GetTipoTtribucaoServicosEntrada(IGrouping<dynamic, Movimento> movimento)
        {
            string cfop = movimento.Key.Cfop.ToString();
            if (movimento.Sum(c => c.ValorIss) > 0 && cfop.StartsWith("1"))
            {
                return ((int)TipoDoNota.IntermunicipalRecife).ToString();
            }
            if (movimento.Sum(c => c.ValorIss) > 0 && cfop.StartsWith("2"))
            {
                return ((int)TipoDoNota.InterestadualRecife).ToString();
            }
            if (movimento.Sum(c => c.ValorIss) == 0)
            {
                return ((int)TipoDoNota.IsentoImuneRecife).ToString();
            }
            return ((int)TipoDoNota.IntermunicipalRecife).ToString();
        }

        /// <summary>
        /// Builds one DESRecifeServicosRecebidos per document from the Entrada service movements
        /// and adds it to ServicosRecebidos. Grouping and truncation follow the same pattern as the
        /// detail loader, with Participante and DataCompetencia added to the grouping key.
        /// </summary>
        private void CarregarRegistrosTipo40ServicosRecebidos(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            // The key includes Participante, whose CodigoPais is read below, so every movement
            // here must carry a non-null Participante.
            var movimentos = ObterNotasServicoSaida(desRecifeEscrituracao).GroupBy(c => new { c.DocEntry, c.Serial, c.Model, c.SeriesStr, c.DocDate, c.CardCode, c.CardName, c.Cpf, c.Cnpj, c.InscrEstadual, c.InscrMunicipal, c.ObjType, c.Municipio, c.Estado, c.Situacao, c.AliqIss, c.CodigoObra, c.CodigoServicoFederal, c.NaturezaOperacao, c.Descricao, c.Email, c.Fone1, c.Cep, c.Bairro, c.Complemento, c.Numero, c.Endereco, c.SimplesNacional, c.Participante, c.DataCompetencia, c.DocDueDate }).ToList();
            foreach (var movimento in movimentos)
            {
                // The partner and CNAE lookups are the same as in the detail loader, including the
                // exception from First when a non-empty CardCode finds no partner.
                ParceiroDoSap parceiro = !string.IsNullOrEmpty(movimento.Key.CardCode) ? _servicoDeParceirosDoSap.ObterPor(_entidade, movimento.Key.CardCode).First() : new ParceiroDoSap();
                string cnae = parceiro?.IdentificadorFiscalDoParceiro?.CNAEId != null ? _todasAsDescricoesDeCnae.ObterPorId(_entidade, parceiro.IdentificadorFiscalDoParceiro.CNAEId.Value)?.CNAECode : string.Empty;
                // When Participante.CodigoPais differs from "1058", the prestador is marked
                // FisicaCPF and given the literal "99999999050". Otherwise an empty CNPJ selects
                // the cleaned CPF with FisicaCPF, and a filled one selects the cleaned CNPJ with
                // JuridicaCNPJ. A Situacao of "02" marks the document Cancelada and zeroes
                // ValorServicos, while ValorISS is still summed from the lines. ISSRetido and
                // DataCompetencia follow the same retained-ISS rule as the details.
                DESRecifeServicosRecebidos detalhe = new()
                {
                    DESRecifeEscrituracaoId = desRecifeEscrituracao.Id,
                    TipoDocumento = (int)TipoDeOrigemDoDocumento.NFSOuNFSE,
                    SerieDocumento = movimento.Key.SeriesStr,
                    NumeroDocumento = movimento.Key.Serial,
                    DataEmissao = movimento.Key.DocDate,
                    StatusDocumento = movimento.Key.Situacao == "02" ? (int)DECNStatusDaNota.Cancelada : (int)DECNStatusDaNota.Normal,
                    IdentificacaoCPFCNPJPrestador = movimento.Key.Participante.CodigoPais != "1058" ? (int)DECNIdentificacaoCPFCNPJPrestador.FisicaCPF : string.IsNullOrEmpty(movimento.Key.Cnpj) ? (int)DECNIdentificacaoCPFCNPJPrestador.FisicaCPF : (int)DECNIdentificacaoCPFCNPJPrestador.JuridicaCNPJ,
                    CPFCNPJPrestador = movimento.Key.Participante.CodigoPais != "1058" ? "99999999050" : string.IsNullOrEmpty(movimento.Key.Cnpj) ? movimento.Key.Cpf.NoSimbols().RemoverTodosOsCaracteresEspacos() : movimento.Key.Cnpj.NoSimbols().RemoverTodosOsCaracteresEspacos(),
                    InscricaoMunicipalPrestador = movimento.Key.InscrMunicipal?.Substring(0, Math.Min(movimento.Key.InscrMunicipal?.Length ?? 0, 15)) ?? string.Empty,
                    InscricaoEstadualPrestador = movimento.Key.InscrEstadual?.Substring(0, Math.Min(movimento.Key.InscrEstadual?.Length ?? 0, 15)) ?? string.Empty,
                    NomeRazaoSocialPrestador = movimento.Key.CardName?.Substring(0, Math.Min(movimento.Key.CardName?.Length ?? 0, 115)) ?? string.Empty,
                    TipoEnderecoPrestador = movimento.Key.Endereco?.Substring(0, Math.Min(movimento.Key.Endereco?.Length ?? 0, 3)) ?? string.Empty,
                    EnderecoPrestador = movimento.Key.Endereco?.Substring(0, Math.Min(movimento.Key.Endereco?.Length ?? 0, 125)) ?? string.Empty,
                    NumeroEnderecoPrestador = movimento.Key.Numero?.Substring(0, Math.Min(movimento.Key.Numero?.Length ?? 0, 10)) ?? string.Empty,
                    ComplementoEnderecoPrestador = movimento.Key.Complemento?.Substring(0, Math.Min(movimento.Key.Complemento?.Length ?? 0, 60)) ?? string.Empty,
                    BairroPrestador = movimento.Key.Bairro?.Substring(0, Math.Min(movimento.Key.Bairro?.Length ?? 0, 72)) ?? string.Empty,
                    CidadePrestador = movimento.Key.Municipio?.Substring(0, Math.Min(movimento.Key.Municipio?.Length ?? 0, 50)) ?? string.Empty,
                    UFPrestador = movimento.Key.Estado?.Substring(0, Math.Min(movimento.Key.Estado?.Length ?? 0, 2)) ?? string.Empty,
                    CEPPrestador = movimento.Key.Cep.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.Cep.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 8)) ?? string.Empty,
                    TelefoneContatoPrestador = movimento.Key.Fone1.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.Fone1.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 11)) ?? string.Empty,
                    EmailPrestador = movimento.Key.Email,
                    TipoTributacaoServicos = movimento.Key.NaturezaOperacao,
                    OpcaoPeloSimples = (movimento.Key.SimplesNacional == 1 ? (int)OpcaoPeloSimples.SimplesNacional : (movimento.Key.SimplesNacional == 3) ? (int)OpcaoPeloSimples.MEI : (int)OpcaoPeloSimples.Outros),
                    ItemListaServicosLC116_03 = movimento.Key.CodigoServicoFederal.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(movimento.Key.CodigoServicoFederal.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 4)) ?? string.Empty,
                    CNAE = cnae.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Substring(0, Math.Min(cnae.NoSimbols().RemoverTodosOsCaracteresEspacos()?.Length ?? 0, 20)) ?? string.Empty,
                    Aliquota = movimento.Key.AliqIss,
                    ValorServicos = movimento.Key.Situacao == "02" ? decimal.Zero : movimento.Sum(c => c.ValorContabil),
                    ValorISS = movimento.Sum(c => c.ValorIss),
                    ISSRetido = movimento.Sum(c => c.ValorIssRetido) > 0 ? (int)DECNTipoDoNotaTomada.SIM : (int)DECNTipoDoNotaTomada.NAO,
                    DataCompetencia = movimento.Sum(c => c.ValorIssRetido) > 0 ? movimento.Key.DocDueDate : movimento.Key.DocDate,
                    CodigoObra = movimento.Key.CodigoObra,
                    AnotacaoResponsabilidadeTecnica = string.Empty,
                    DiscriminacaoServicos = movimento.Key.Descricao
                };
                // Nothing is added here for ValorDeducoes, so these records keep whatever default
                // that property has, and the footer sums it.
                desRecifeEscrituracao.ServicosRecebidos.Add(detalhe);
            }
        }

        /// <summary>
        /// Must run after both loaders because it reads their lists. The line count adds the sizes
        /// of Detalhes, DetalheCupons and ServicosRecebidos. The service and deduction totals sum
        /// all three lists, while both discount totals come only from Detalhes. For example, two
        /// details of 150 and 50 plus one received service of 30 give NumeroLinhasDetalhe 3 and
        /// ValorTotalServicos 230.
        /// </summary>
        private void CarregarRegistrosTipo90Rodape(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            var rodape = new DESRecifeRodape()
            {
                DESRecifeEscrituracaoId = desRecifeEscrituracao.Id,
                NumeroLinhasDetalhe = desRecifeEscrituracao.Detalhes.Count()
                                    + desRecifeEscrituracao.DetalheCupons.Count()
                                    + desRecifeEscrituracao.ServicosRecebidos.Count(),
                ValorTotalServicos = desRecifeEscrituracao.Detalhes.Sum(x => x.ValorServicos)
                                    + desRecifeEscrituracao.DetalheCupons.Sum(x => x.ValorServicos)
                                    + desRecifeEscrituracao.ServicosRecebidos.Sum(x => x.ValorServicos),
                ValorTotalDeducoes = desRecifeEscrituracao.Detalhes.Sum(x => x.ValorDeducoes)
                                    + desRecifeEscrituracao.DetalheCupons.Sum(x => x.ValorDeducoes)
                                    + desRecifeEscrituracao.ServicosRecebidos.Sum(x => x.ValorDeducoes),
                ValorTotalDescontosCondicionados = desRecifeEscrituracao.Detalhes.Sum(x => x.ValorDescontoCondicionado),
                ValorTotalDescontosIncondicionados = desRecifeEscrituracao.Detalhes.Sum(x => x.ValorDescontoIncondicionado)
            };
            // Replaces the footer that RemoverRegistrosAnteriores set to null, so each load leaves
            // exactly one footer.
            desRecifeEscrituracao.Rodape = rodape;
        }

        /// <summary>
        /// Reads the entity's movements flagged IndicadorOperacaoEnum.Entrada within the transfer
        /// period and keeps only models "03", "3A", "3B", "99", "17" and ConstantesDESRecife.RPA.
        /// The result feeds the received-services loader.
        /// </summary>
        private List<Movimento> ObterNotasServicoSaida(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            return _movimentoRepository.GetAll(desRecifeEscrituracao.EntidadeId, IndicadorOperacaoEnum.Entrada, desRecifeEscrituracao.DataInicioPeriodoTransferido, desRecifeEscrituracao.DataFimPeriodoTransferido).Where(c => c.Model == "03" || c.Model == "3A" || c.Model == "3B" || c.Model == "99" || c.Model == ConstantesDESRecife.RPA || c.Model == "17").ToList();
        }

        /// <summary>
        /// Reads the entity's movements flagged IndicadorOperacaoEnum.Saida within the transfer
        /// period and keeps only models "03", "3A", "3B" and "99". The result feeds the detail
        /// loader. An empty result produces no details, and the footer then reflects only the
        /// received services.
        /// </summary>
        private List<Movimento> ObterNotasServicoEntrada(DESRecifeEscrituracao desRecifeEscrituracao)
        {
            return _movimentoRepository.GetAll(desRecifeEscrituracao.EntidadeId, IndicadorOperacaoEnum.Saida, desRecifeEscrituracao.DataInicioPeriodoTransferido, desRecifeEscrituracao.DataFimPeriodoTransferido).Where(c => c.Model == "03" || c.Model == "3A" || c.Model == "3B" || c.Model == "99").ToList();
        }
    }
}
