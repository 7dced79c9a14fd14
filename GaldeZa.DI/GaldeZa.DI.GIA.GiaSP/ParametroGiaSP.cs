/*
 * Collects everything one GIA SP file needs for a single entity and period. The caller sets
 * EntidadeId, DataInicio and DataFinal, then calls LoadMovimento, which fills the public lists and
 * summaries in a fixed order. The entity is loaded first because the tax summaries use
 * Entidade.ID. Movements are loaded and filtered before the DIPAM24 aggregated values are computed
 * from them. Repositories are injected through the constructor, with concrete defaults when none
 * are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Obberel.DI;

using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DeclaracaoExportacoes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;
using TaxOne.Tipos.Configuracao;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class ParametroGiaSP : IParametroGiaSP
    {
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IMunicipioRepository _municipioRepository;
        private readonly IParticipanteRepository _participanteRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;

        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataRerenciaInicial { get; set; }
        public RegimeTributarioGiaSpEnum RegimeTributarioId { get; set; }
        public TipoGiaSpEnum TipoGiaId { get; set; }
        public ApuracaoPeriodoResumo ApuracaoIcms { get; set; }
        public ApuracaoPeriodoResumo ApuracaoIcmsSt { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoMovimentos { get; set; }
        public List<GiaCodigosSubItem> GiaCodigosSubItems { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<Municipio> Municipios { get; set; }
        public List<DeclaracaoExportacao> DeclaracaoExportacaos { get; set; }
        public List<EstadoGia> Estados { get; set; }

        private readonly InformacoesValoresAgregadosServico _informacoesValoresAgregadosServico = new InformacoesValoresAgregadosServico();
        public List<ValoresAgregados> ValoresAgregados { get; set; } = new List<ValoresAgregados>();

        /// <summary>
        /// Each repository left null is replaced by its concrete implementation, so the
        /// parameterless call works against the real data access.
        /// </summary>
        public ParametroGiaSP(
            IMovimentoRepository movimentoRepository = null,
            IMunicipioRepository municipioRepository = null,
            IEstabelecimentoRepository estabelecimentoRepository = null,
            IParticipanteRepository participanteRepository = null
        )
        {
            movimentoRepository ??= new MovimentoRepositorio();
            municipioRepository ??= new MunicipioRepository();
            participanteRepository ??= new ParticipanteRepository();
            estabelecimentoRepository ??= new EstabelecimentoRepositorio();

            _movimentoRepository = movimentoRepository;
            _municipioRepository = municipioRepository;
            _participanteRepository = participanteRepository;
            _estabelecimentoRepositorio = estabelecimentoRepository;
        }

        /// <summary>
        /// The order matters. Entidade must be set before LoadSaldoCredorPeriodoAnterior, and
        /// Movimentos must be loaded and filtered before CarregarMovimentosValoresAgregados reads
        /// it.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntities();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadMovimentos();
            LoadMunicipios();
            LoadSaldoCredorPeriodoAnterior();
            LoadDeclaracao();
            CarregarMovimentosValoresAgregados();
        }

        /// <summary>
        /// Appends to any existing list instead of replacing it, so a second LoadMovimento on the
        /// same instance adds the same declarations again. The query filters by entity, with
        /// DataInicio and DataFinal as the two bounds on DataDeclaracao.
        /// </summary>
        private void LoadDeclaracao()
        {
            DeclaracaoExportacaos ??= new List<DeclaracaoExportacao>();

            var declaracao = DBTaxOne.CreateObject<DeclaracaoExportacao>();

            var tq = new TableQuery(declaracao);
            tq.Where.Add(new QueryParam(declaracao.Collumns[DeclaracaoExportacao.FieldsName.EntidadeId], EntidadeId));
            tq.Where.Add(new QueryParam(declaracao.Collumns[DeclaracaoExportacao.FieldsName.DataDeclaracao], DataInicio, DataFinal));

            DeclaracaoExportacaos.AddRange(declaracao.FillCollection<DeclaracaoExportacao>(tq));
        }

        private void LoadMunicipios()
        {
            Municipios = _municipioRepository.GetAll(EntidadeId);
        }

        /// <summary>
        /// Tax type 1 feeds ApuracaoIcms and type 3 feeds ApuracaoIcmsSt. The adjustments are then
        /// looked up by the ICMS summary's PeriodoApuracao. If no summary exists, that is the
        /// period of an empty ApuracaoPeriodoResumo.
        /// </summary>
        private void LoadSaldoCredorPeriodoAnterior()
        {
            ApuracaoIcms = GetResumoApuracaoByTax(1);
            ApuracaoIcmsSt = GetResumoApuracaoByTax(3);
            AjusteApuracaoMovimentos ??= new List<AjusteApuracaoMovimento>();
            AjusteApuracaoMovimentos = DBTaxOne.GetAll<AjusteApuracaoMovimento>(
                 new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ApuracaoIcms.PeriodoApuracao)
             );

            GiaCodigosSubItems ??= new List<GiaCodigosSubItem>();

            // For each adjustment, fetches the sub-items whose SequencialOcorrencia equals the
            // adjustment's GIA value and appends them. Sub-items therefore accumulate across
            // adjustments and across repeated loads.
            foreach (var ajusteApuracaoMovimento in AjusteApuracaoMovimentos)
            {
                var subItems = DBTaxOne.GetAll<GiaCodigosSubItem>(new KeyValuePair<string, object>(GiaCodigosSubItem.FieldsName.SequencialOcorrencia, ajusteApuracaoMovimento.GIA));

                if (!subItems.IsEmpty())
                {
                    GiaCodigosSubItems.AddRange(subItems);
                }
            }
        }

        /// <summary>
        /// Never returns null. When no Imposto has this type, or the entity has no summary in the
        /// period, it returns a new empty resumo. When several summaries match, the first one is
        /// used.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            var imposto = DBTaxOne.GetAll<Imposto>(
                                    new KeyValuePair<string, object>(Imposto.FieldsName.Tipo, tipoImposto)).FirstOrDefault();

            if (imposto == null) return new ApuracaoPeriodoResumo();

            var resumos = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>().
                GetByEntity(Entidade.ID, imposto.ID, DataInicio, DataFinal);

            if (resumos.IsEmpty()) return new ApuracaoPeriodoResumo();

            return resumos.First();
        }

        private void LoadEntities()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Entidade");
        }

        /// <summary>
        /// The list is replaced only when IsEmpty reports it empty. Entries are added before exits,
        /// and the exclusion filter runs once on the combined list.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty()) Movimentos = new List<Movimento>();
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Saida);

            RemoverMovimentos();
        }

        /// <summary>
        /// Drops a movement when any one of the three rules matches, using exact string comparison.
        /// For example, a movement with Cfop "5605" is removed whatever its Situacao or Model.
        /// </summary>
        private void RemoverMovimentos()
        {
            var situacoesNaoInclusasNaGia = new[] { "02", "03", "04", "05" };
            var modelosNaoEscrituraveisGia = new[] { "03", "3A", "3B", "99" };
            var CfopsTransferenciaCreditoIcms = new[] { "1605", "1602", "5602", "5605" };
            Movimentos.RemoveAll(c =>
            situacoesNaoInclusasNaGia.Contains(c.Situacao) ||
            modelosNaoEscrituraveisGia.Contains(c.Model) ||
            CfopsTransferenciaCreditoIcms.Contains(c.Cfop));
        }

        /// <summary>
        /// Fetches the movements of one direction for the entity and period, and appends them only
        /// when the result is non-empty.
        /// </summary>
        private void AddMovimentIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var entradas = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);

            if (!entradas.IsEmpty())
            {
                Movimentos.AddRange(entradas);
            }
        }

        public int SaldoCredorPeriodoAnteriorSt { get; set; }

        private static readonly string[] CfopServicoIniciadoOutraUnidade =  new string[]
        {
            "6932",
            "2932", "2201", "2202", "2410", "2949"
        };

        /// <summary>
        /// Replaces ValoresAgregados with the DIPAM24 values computed from the already filtered
        /// Movimentos.
        /// </summary>
        private void CarregarMovimentosValoresAgregados()
        {
            ValoresAgregados = _informacoesValoresAgregadosServico.ObterValoresAgregadosPeloTipo(ValoresAgregadosEnum.DIPAM24, Movimentos);
        }

    }
}
