/*
 * Builds the Espírito Santo DOT declaration data from one entity's fiscal movements in the
 * declaration period. The constructor loads the movements once, keeping only DOT CFOPs and
 * non-cancelled ones, and every later total and detail is computed from that in-memory list.
 * CarregarRegistros first computes and saves the A and BCD tables, links their ids to the
 * declaration and saves it. It then rebuilds the declaration's per-municipality details by
 * category. Details match each movement's IBGE code to the entity's ES municipalities, then match
 * the municipality name, normalized, against the fixed city table to get the municipality code.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DotES.Dominio.Auxiliares;
using GaldeZa.DI.DotES.Dominio.Configuracoes;
using GaldeZa.DI.DotES.Dominio.Detalhamento;
using GaldeZa.DI.DotES.Dominio.Quadros;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;

namespace GaldeZa.DI.DotES.Infra
{
    public class ServicoDotES
    {
        private readonly IMovimentoRepository _movimentoRepository;
        /// <summary>
        /// Filled once in the constructor, so movements changed in the repository afterwards are
        /// not seen by this instance.
        /// </summary>
        private readonly List<Movimento> _movimentos;
        private readonly DeclaracaoDotES _declaracaoDOT;
        private readonly IMunicipioRepository _municipioRepository;

        public ServicoDotES(DeclaracaoDotES declaracao)
        {
            _movimentoRepository = new MovimentoRepositorio();
            _declaracaoDOT = declaracao;

            // ToList materializes the filtered query, so each total below filters the same
            // in-memory list instead of querying the repository again.
            _movimentos = _movimentoRepository.GetAll(_declaracaoDOT.EntidadeId, _declaracaoDOT.DataInicial, _declaracaoDOT.DataFinal).SomenteComCfopsDOTES().SomenteNaoCancelados().ToList();
            _municipioRepository = new MunicipioRepository();
        }

        public void CarregarRegistros()
        {
            // The tables and the declaration are saved inside CarregarQuadros, while
            // CarregarDetalhamento only changes the in-memory Detalhamentos list and saves nothing
            // itself.
            CarregarQuadros();
            CarregarDetalhamento();
        }

        private void CarregarDetalhamento()
        {
            // Clearing first keeps repeated calls from appending the same details twice.
            _declaracaoDOT.Detalhamentos?.Clear();

            #region Com Débito de Icms

            // The second argument becomes CodDetalhamento on every detail produced, so the value 1
            // marks electric energy rows and 2 marks transport rows.
            var eletrica = ObterDetalhamentosDosMovimentos(_movimentos.SomenteEnergiaEletrica(), 1);
            var transporte = ObterDetalhamentosDosMovimentos(_movimentos.SomenteTransporte(), 2);
            var comunicacao = ObterDetalhamentosDosMovimentos(_movimentos.SomenteComunicacao(), 3);
            
            // An empty list yields no details, so categories 5, 6 and 8 currently add nothing to
            // the declaration.
            var petroleo = ObterDetalhamentosDosMovimentos(new List<Movimento>(), 6); //Sem parametrizacao
            var aguaCanalizada = ObterDetalhamentosDosMovimentos(new List<Movimento>(), 5); //Sem parametrização
            
            // Category 7 takes entries from non-contributors that have a CPF, no state
            // registration and are not rural producers.
            var outros = ObterDetalhamentosDosMovimentos(_movimentos.SomenteEntradas().SomenteNaoContribuintes().SomenteComCpfPreenchido().SemInscricaoEstadual().SemProdutorRural(), 7);
            var producao = ObterDetalhamentosDosMovimentos(_movimentos.SomenteProdutorRural().EmissaoPropria(), 4);
            
            var atividades = ObterDetalhamentosDosMovimentos(new List<Movimento>(), 8); 
            
            #endregion
            

            AdicionarDetalhamentos(eletrica, transporte, comunicacao, petroleo, aguaCanalizada, outros, producao , atividades);
        }

        /// <summary>
        /// The detail sequences are deferred LINQ queries, so the municipality lookup and all
        /// grouping run here, during AddRange, once per category.
        /// </summary>
        private void AdicionarDetalhamentos(params IEnumerable<Detalhamento>[] detalhamentos)
        {
            foreach (var detalhamento in detalhamentos)
            {
                _declaracaoDOT.Detalhamentos.AddRange(detalhamento);
            }
        }

        private IEnumerable<Detalhamento> ObterDetalhamentosDosMovimentos(IEnumerable<Movimento> movimentos, int tiposDetalhamento)
        {
            // Queried on every call, filtered to municipalities whose State equals the ES
            // constant.
            var municipios = _municipioRepository.GetAll(_declaracaoDOT.EntidadeId).Where(x => x.State.Equals(ConstantesDotES.ES));

            // Both joins are left joins. A movement with no IBGE match gets an empty municipality
            // name, and one with no city match uses the default city element, so it is still
            // counted rather than dropped.
            return movimentos

                .GroupJoin(municipios,
                    mov => mov.CodIBGE,
                    municipioSap => municipioSap.CodigoIBGE,
                    (mov, mm) => new { mov, mm })

                .SelectMany(a => a.mm.DefaultIfEmpty(),
                    (a, subMunicipio) => new { a, subMunicipio })

                .GroupJoin(ConstantesDotES.Cidades,
                    a => PadronizarString(a.subMunicipio?.Municipio_ ?? string.Empty),
                    cidade => PadronizarString(cidade.Value ?? string.Empty),
                    (a, mc) => new { a, mc })

                .SelectMany(a => a.mc.DefaultIfEmpty(), (a, subCidade) => new
                {
                    CodMunicipio = subCidade.Key,
                    Modelo = a.a.a.mov.Model ?? string.Empty,
                    Valor = a.a.a.mov.ValorContabil,
                    ValorGeracao = a.a.a.mov.ValorContabil,
                    ValorDistribuicao = a.a.a.mov.ValorContabil,
                    MunicipioNome = subCidade.Value ?? string.Empty
                })

                .GroupBy(x => x.CodMunicipio)

                .Select(x => new Detalhamento()
                {
                    CodMunicipio = x.Key,
                    NomeMunicipio = x.Select(y => y.MunicipioNome).FirstOrDefault(),
                    CodDetalhamento = tiposDetalhamento,
                    Modelo = x.Select(y => y.Modelo).FirstOrDefault(),
                    Valor = x.Sum(y => y.Valor),
                    ValorGeracao = x.Sum(y => y.ValorGeracao),
                    ValorDistribuicao = x.Sum(y => y.ValorDistribuicao)
                });
        }

        /// <summary>
        /// ToLower runs before the null-safe steps, so a null argument throws, which is why both
        /// join keys pass an empty string instead of null.
        /// </summary>
        public static string PadronizarString(string arg) => arg.ToLower().NoSimbols().NoAccents().NoSpaces();

        private void CarregarQuadros()
        {
            var quadroA = ObterQuadroA();
            var quadroBCD = ObterQuadroBCD();

            // Both tables are saved before their Id is read and copied onto the declaration.
            DBTaxOne.Save(quadroA);
            DBTaxOne.Save(quadroBCD);

            _declaracaoDOT.QuadroAId = quadroA.Id;
            _declaracaoDOT.QuadroBCDId = quadroBCD.Id;

            // The declaration is marked Updated so the following Save stores the new table ids.
            _declaracaoDOT.StateRecord = Obberel.DI.eState.Updated;

            DBTaxOne.Save(_declaracaoDOT);
        }

        public QuadroA ObterQuadroA()
        {
            var quadro = DBTaxOne.CreateObject<QuadroA>();

            // An id of 0 means no stored table yet, so the newly created object is used. Otherwise
            // the stored one is loaded and its fields are overwritten below.
            if (_declaracaoDOT.QuadroAId != 0)
            {
                quadro = DBTaxOne.GetByKey<QuadroA>(_declaracaoDOT.QuadroAId);
                quadro.StateRecord = Obberel.DI.eState.Updated;
            }

            quadro.EntradaProducaoRuralPropria = _movimentos.SomenteEntradas().SomenteProdutorRural().EmissaoPropria().SomenteInternas().Sum(x => x.ValorContabil);
            // Except removes rural-producer movements, so they are not counted both here and in
            // EntradaProducaoRuralPropria.
            quadro.ComprasPFouNaoContribuinteIcmsEstado = _movimentos.SomenteEntradas().SomenteNaoContribuintes().SomenteInternas().Except(_movimentos.SomenteProdutorRural()).Sum(x => x.ValorContabil);
            // This line holds the remaining internal entries. For example, internal entries of
            // 1000, with 200 from own rural production and 300 from non-contributors, give 500.
            quadro.ComprasTransferenciasDevolucoesDoEstado = _movimentos.SomenteEntradas().SomenteInternas().Sum(x => x.ValorContabil) - quadro.EntradaProducaoRuralPropria - quadro.ComprasPFouNaoContribuinteIcmsEstado;

            quadro.ComprasTransferenciasDevolucoesOutrosEstados = _movimentos.SomenteEntradasInterestaduais().Sum(x => x.ValorContabil);
            quadro.ComprasTransferenciasDevolucoesExterior = _movimentos.SomenteEntradasExterior().Sum(x => x.ValorContabil);
            // The five entry lines add up to all entries, so the three internal lines together
            // equal the full internal entry total.
            quadro.TotalEntradas = quadro.ComprasTransferenciasDevolucoesDoEstado + quadro.EntradaProducaoRuralPropria + quadro.ComprasPFouNaoContribuinteIcmsEstado + quadro.ComprasTransferenciasDevolucoesOutrosEstados + quadro.ComprasTransferenciasDevolucoesExterior;

            quadro.VendasTransferenciasDevolucoesInternas = _movimentos.SomenteSaidas().SomenteSaidasInternas().Sum(x => x.ValorContabil);
            quadro.VendasTransferenciasDevolucoesOutrosEstados = _movimentos.SomenteSaidas().SomenteSaidasInterestaduais().Sum(x => x.ValorContabil);
            quadro.VendasExterior = _movimentos.SomenteSaidasExterior().Sum(x => x.ValorContabil);
            quadro.TotalSaidas = quadro.VendasTransferenciasDevolucoesInternas + quadro.VendasTransferenciasDevolucoesOutrosEstados + quadro.VendasExterior;

            // Negative when entries exceed exits. For example, 1200 in and 1500 out give 300.
            quadro.ResultadoComMercadorias = quadro.TotalSaidas - quadro.TotalEntradas;

            return quadro;
        }

        public QuadroBCD ObterQuadroBCD()
        {
            var quadro = DBTaxOne.CreateObject<QuadroBCD>();

            if (_declaracaoDOT.QuadroBCDId != 0)
            {
                quadro = DBTaxOne.GetByKey<QuadroBCD>(_declaracaoDOT.QuadroBCDId);
                quadro.StateRecord = Obberel.DI.eState.Updated;
            }

            // Only exits are summed here, while the per-municipality details use every movement of
            // the same kind, whatever its direction.
            quadro.EnergiaEletrica = _movimentos.SomenteSaidas().SomenteEnergiaEletrica().Sum(x => x.ValorContabil);
            quadro.Transporte = _movimentos.SomenteSaidas().SomenteTransporte().Sum(x => x.ValorContabil);
            quadro.Comunicacao = _movimentos.SomenteSaidas().SomenteComunicacao().Sum(x => x.ValorContabil);
            // These fields are always set to zero, which overwrites any value a reloaded table
            // held.
            quadro.ExtracaoPetroleo = 0;
            quadro.DistribuicaoAguaCanalizada = 0;
            quadro.OutrasAtividades = 0;
            quadro.Outros = 0;

            return quadro;
        }
    }
}
