/*
 * Collects everything needed to write a fiscal file for one establishment over a date range, and
 * stores it in public properties for later use. Callers set EntidadeId, DataInicio, DataFinal and
 * InventarioId, and may preset some lists, then call LoadMoviment. LoadMoviment runs the private
 * loaders in a fixed order because later steps read Estabelecimento, Movimentos, InventarioItens
 * and AjusteApuracaoIcms, which earlier steps fill. Several loaders also overwrite fields on the
 * loaded movements (Oberservacao, Utilizacao, CardCode, Cnpj, Cpf) with codes that point into the
 * lists built here. The establishment, accountant and taxpayer profile lookups throw when nothing
 * is found, and that stops the whole load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.Tipos;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.SEFII;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.SefII
{
    /// <summary>
    /// Holds the repositories it reads from plus the mutable result properties, so one instance
    /// serves one load.
    /// </summary>
    public class StoreSef : IStoreSef
    {
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IItemRepository _itemRepository;
        private readonly IParticipanteRepository _participanteRepository;
        private readonly PisCofins.Repositories.INaturezaRepository _naturezaRepository;
        private readonly IPlanoContaRepository _planoContaRepository;
        private readonly IEquipamentoRepository _equipamentoRepository;
        private readonly IPerfilContribuinteRepository _perfilContribuinteRepository;
        private readonly IClasseOperacaoIcmRepository _classeOperacaoIcmsRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository;

        /// <summary>
        /// Every repository is optional, and a null argument falls back to the concrete default, so
        /// tests can inject only the ones they need.
        /// </summary>
        public StoreSef(IEstabelecimentoRepository estabelecimentoRepositorio = null, 
            IMovimentoRepository movimentoRepository = null, IItemRepository itemRepository = null,
            IParticipanteRepository participanteRepository = null, PisCofins.Repositories.INaturezaRepository natruezaRepository = null,
            IPlanoContaRepository planoContaRepository = null, IReducaoZRepository reducaoZRepository = null,
            IEquipamentoRepository equipamentoRepository = null,
            IPerfilContribuinteRepository perfilContribuinteRepository = null,
            IClasseOperacaoIcmRepository classeOperacaoIcmsRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            IInventarioFiscalItemRepository inventarioFiscalItemRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
            _naturezaRepository = natruezaRepository ?? new PisCofins.Repositories.NaturezaRepository();
            _planoContaRepository = planoContaRepository ?? new PlanoContaRepository();
            _reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
            _perfilContribuinteRepository = perfilContribuinteRepository ?? new Repositories.PerfilContribuiteRepository();
            _classeOperacaoIcmsRepository = classeOperacaoIcmsRepository ?? new Repositories.ClasseOperacaoIcmRepository();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
        }

        /// <summary>
        /// Serves as the key for the Entidade row, the establishment, the taxpayer profile and the
        /// chart of accounts, and is stamped as EstabelecimentoId on each InformacaoComplementar.
        /// </summary>
        public int EntidadeId { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public string NumeroReciboAnterior { get; set; }
        public TabelaExternas.LayoutVersaoSefEnum VersaoLayout { get; set; }
        public FinalidadeSpedFiscalEnum Finalidade { get; set; }
        public TabelaExternas.ConteudoArquivoSefEnum ConteudoArquivoSefEnum { get; set; }
        public TabelaExternas.GuiaInformacoesEconomicoFiscaisEnum GuiaInformacoesEconomicoFiscaisEnum { get; set; }

        public List<Participante> Participantes { get; set; }

        public Estabelecimento Estabelecimento { get; set; }

        public Contabilista Contabilistas { get; set; }
        public Responsavel Responsavel
        {
            get; set;
        }

        public List<Unidade> Unidades { get; set; }

        public List<Item> Items { get; set; }

        public IList<Natureza> NaturezasOperacoes { get; set; }

        public List<InformacaoComplementar> InformacoesComplementares { get; set; }

        public IEnumerable<PlanoConta> PlanoContas { get; set; }

        public IEnumerable<CentroCusto> CentroCustos { get; set; }

        /// <summary>
        /// If this is preset and not empty, LoadMovimentos appends the period's movements to it
        /// instead of replacing it.
        /// </summary>
        public List<Movimento> Movimentos { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIpi { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIpi { get; set; }
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public string CodigoBeneficiarioIcms { get; set; }
        public string CodigoBeneficiarioIss { get; set; }
        /// <summary>
        /// Key handed to the inventory repository; the inventory items it returns keep items and
        /// participants in the output even when no movement uses them.
        /// </summary>
        public int InventarioId { get; set; }

        public List<ReducaoZ> ReducoesZ { get; set; }
        public TabelaExternas.ConteudoArquivoSefEnum ConteudoArquivo { get; set; }
        public PerfilContribuinteSef PerfilContribuinte { get; set; }
        public List<InventarioFiscalItem> InventarioItens { get; set; }

        /// <summary>
        /// Order matters: movements need Estabelecimento, items and participants need Movimentos
        /// and InventarioItens, units need the already filtered Items, and complementary info needs
        /// the ICMS adjustments loaded just before it.
        /// </summary>
        public void LoadMoviment()
        {
            LoadEntidade();
            // Dates are checked through the ValidaDatas extension before any repository query
            // runs.
            EntidadeId.ValidaDatas(DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            TakePerfilContribuinte();
            LoadMovimentos();
            LoadContadores();
            LoadReduzoesZ();
            LoadInventarioFiscal();
            LoadItems();
            LoadParticipantes();
            LoadUnidades();
            LoadNatruezas();
            LoadPlanoContas();
            LoadCentroCusto();
            LoadApuracaoPeriodoResumo();
            LoadInformacoesComplementares();
            // Runs last, after LoadParticipantes has already used CardCode to choose participants,
            // so blanking CardCode here does not remove those participants.
            TratarConsumoPessoaFisica();
        }

        private void LoadEntidade()
        {
            // Loads the Entidade row by primary key through the generic DBGaldeZa accessor.
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId);
        }

        private void LoadInventarioFiscal()
        {
            InventarioItens = _inventarioFiscalItemRepository.GetById(InventarioId);
        }

        private void LoadApuracaoPeriodoResumo()
        {
            this.ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
            this.ResumoApuracaoIcmsSt = GetResumoApuracaoByTax(3);
            this.ResumoApuracaoIpi = GetResumoApuracaoByTax(2);
            // Requires the ICMS and IPI summaries to be non-null, because their PeriodoApuracao is
            // read directly to fetch the detail rows and adjustments.
            this.ResumoApuracaoIcmsDetalhe = DBGaldeZa.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao));
            this.AjusteApuracaoIcms = DBGaldeZa.GetAll<AjusteApuracaoMovimento>(new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));
            this.AjusteApuracaoIpi = DBGaldeZa.GetAll<AjusteApuracaoMovimento>(new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIpi.PeriodoApuracao));
        }

        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            // Each summary is scoped to the loaded establishment and the same DataInicio–DataFinal
            // window as the movements.
            return this._apuracaoResumoRepository.GetResumoApuracaoByTax(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private void LoadCentroCusto()
        {
            // Nothing is loaded from storage; this only guarantees a non-null, possibly empty
            // list.
            if (CentroCustos == null)
            {
                CentroCustos = new List<CentroCusto>();
            }
        }

        private void LoadInformacoesComplementares()
        {
            if (InformacoesComplementares == null)
            {
                InformacoesComplementares = new List<InformacaoComplementar>();
            }

            // Groups movements by their non-blank observation text. GroupBy yields groups in order
            // of first appearance, so codes follow movement order: texts A, B, A get codes 1, 2,
            // 1.
            var agrupadoPorComplemento = from c in Movimentos.Where(c => !string.IsNullOrWhiteSpace(c.Oberservacao)) group c by c.Oberservacao;
            int informacaoComplementar = 1;
            foreach (var movimentos in agrupadoPorComplemento)
            {
                InformacoesComplementares.Add(new InformacaoComplementar
                {
                    Codigo = informacaoComplementar.ToString(CultureInfo.InvariantCulture),
                    Texto = movimentos.Key,
                    EstabelecimentoId = EntidadeId
                });

                foreach (var movimento in movimentos)
                {
                    // Replaces the movement's free text with the numeric code, so the movement now
                    // points at its InformacaoComplementar entry.
                    movimento.Oberservacao = informacaoComplementar.ToString(CultureInfo.InvariantCulture);
                }

                informacaoComplementar++;
            }

            // ICMS adjustments continue the numbering but are not grouped. With codes 1 and 2
            // already used, two adjustments with the same text get 3 and 4.
            var complementosApuracaoIcms = AjusteApuracaoIcms.Where(c => c.Complemento != string.Empty);
            foreach (var complementoApuracao in complementosApuracaoIcms)
            {
                var codigoComplemento = informacaoComplementar.ToString(CultureInfo.InvariantCulture);

                InformacoesComplementares.Add(new InformacaoComplementar
                {
                    Codigo = codigoComplemento,
                    Texto = complementoApuracao.Complemento,
                    EstabelecimentoId = EntidadeId
                });

                // Writes the code back onto the adjustment so it can reference its complementary
                // entry.
                complementoApuracao.CodigoComplemento = codigoComplemento;

                informacaoComplementar++;
            }
        }

        private void LoadPlanoContas()
        {
            if (PlanoContas == null)
            {
                PlanoContas = new List<PlanoConta>();
            }
            // Replaces any preset value with the repository's accounts for EntidadeId.
            PlanoContas = _planoContaRepository.GetAll(EntidadeId);
        }

        private void LoadNatruezas()
        {
            NaturezasOperacoes = new List<Natureza>();
            // One Natureza per distinct CFOP and Entidade pair, numbered from 1 in order of first
            // appearance. The description and operation class come from the lookup by CFOP.
            var agrupadoPorCfop = from c in Movimentos group c by new { c.Cfop, c.Entidade };
            int codigonatureza = 1;
            foreach (var cfop in agrupadoPorCfop)
            {
                var natureza = new Natureza();
                var classificacao = _classeOperacaoIcmsRepository.GetByCfop(cfop.Key.Cfop);
                natureza.Codigo = codigonatureza;
                natureza.Descricao = classificacao.Descricao;
                natureza.ClasseOperacao = classificacao.Codigo;
                natureza.EstabecimentoId = cfop.Key.Entidade;
                codigonatureza += 1;
                // Tags every movement whose Cfop equals the CFOP returned by the lookup, across
                // all Entidade values. A later group with the same CFOP for another establishment
                // overwrites the earlier code.
                Movimentos.Where(c => c.Cfop == classificacao.Cfop).ToList().ForEach(c => { c.Utilizacao = natureza.Codigo; });
                NaturezasOperacoes.Add(natureza);
            }
        }

        private void LoadUnidades()
        {
            if (Unidades == null)
            {
                Unidades = new List<Unidade>();
            }

            var unidadesDoMovimentos = new List<Unidade>();

            // Unit codes come from movement lines and from items, and each is described as
            // "UNIDADE " plus its code.
            unidadesDoMovimentos.AddRange((from c in Movimentos
                                           select new Unidade()
                                           {
                                               EstabelecimentoId = c.Entidade,
                                               Codigo = c.UnitMsr,
                                               Descricao = $"UNIDADE {c.UnitMsr}"
                                           }).ToList());

            unidadesDoMovimentos.AddRange((from c in Items
                                           select new Unidade()
                                           {
                                               EstabelecimentoId = c.EstabelecimentoId,
                                               Codigo = c.Unidade,
                                               Descricao = $"UNIDADE {c.Unidade}"
                                           }).ToList());
            // The description is built from the code, so grouping leaves one unit per
            // establishment and code. For example, KG on two movements and one item of
            // establishment 1 becomes a single entry. Preset entries are not checked for
            // duplicates.
            Unidades.AddRange((from c in unidadesDoMovimentos
                               group c by new { c.EstabelecimentoId, c.Codigo, c.Descricao } into grupo
                               select grupo.First()));
        }

        private void LoadParticipantes()
        {
            if (Participantes == null)
            {
                Participantes = new List<Participante>();
            }
            // When the establishment has OrigemDocumento set, participants come from the
            // participant objects on the movements; otherwise they come from the repository by
            // establishment code.
            var participantesSefReduzidos = Estabelecimento.OrigemDocumento
                ? GetParticipantesFroMovimento(Estabelecimento)
                : _participanteRepository.GetAll(Estabelecimento.Codigo);

            if (participantesSefReduzidos != null)
            {
                Participantes.AddRange(participantesSefReduzidos);
            }

            // Groups movements by Entidade and CardCode so each participant test scans distinct
            // pairs rather than every movement.
            var movimentoAgrupado = (from c in Movimentos.AsParallel() group c by new { c.Entidade, c.CardCode }).ToArray();

            Func<Participante, bool> parceiroQueEstaNoMovimento = participante
                => movimentoAgrupado.AsParallel().Any(m => m.Key.Entidade == participante.EstabelecimentoId && m.Key.CardCode == participante.Codigo);

            // Inventory matching uses only BPCode, with no establishment check.
            Func<Participante, bool> parceiroQueEstaNoInventario = participante => InventarioItens.Any(v => v.BPCode == participante.Codigo);

            // Keeps only participants used by a movement of the same establishment or named in the
            // inventory. PLINQ without AsOrdered may return them in a different order from the
            // source.
            var particpantesDoMovimento = from partcipante in Participantes.AsParallel()
                                          where
                                          parceiroQueEstaNoMovimento(partcipante) ||
                                          parceiroQueEstaNoInventario(partcipante)
                                          select partcipante;
            // The filter replaces the list, so preset participants that match neither test are
            // dropped too.
            Participantes = particpantesDoMovimento.ToList();

            // An Ie of "ISENTO", ignoring case and surrounding spaces, is cleared to an empty
            // string.
            foreach (var participante in Participantes.Where(p => p.Ie.Trim().ToUpper().Equals("ISENTO")))
            {
                participante.Ie = string.Empty;
            }
        }

        private List<Participante> GetParticipantesFroMovimento(Sped.Models.Estabelecimento estabelecimento)
        {
            var movimentoSefEstabelecimentos = Movimentos.SomenteEstabelecimento(estabelecimento).ToList();
            if (movimentoSefEstabelecimentos.IsEmpty()) return new List<Participante>();

            // Sets each movement's CardCode to its participant's code so the movement test in
            // LoadParticipantes matches these participants.
            movimentoSefEstabelecimentos.ForEach(c => c.CardCode = c.Participante.Codigo);
            // Keeps one participant per code, taking the first movement's instance.
            return (from c in movimentoSefEstabelecimentos group c by c.Participante.Codigo into g select (from x in g select x.Participante).First()).ToList();
        }

        private void LoadItems()
        {
            if (Items == null)
            {
                Items = new List<Item>();
            }
            var itensDoBanco = _itemRepository.GetAll(Estabelecimento.Codigo);
            if (itensDoBanco != null)
            {
                Items.AddRange(itensDoBanco);
            }
            // Pairs of Entidade and Item used in movements; an item survives if its establishment
            // and code match a pair.
            var movimentoAgrupad = (from c in Movimentos.AsParallel() group c by new { c.Entidade, c.Item }).ToArray();

            Func<Item, bool> itemQueEstaNoMovimento =
                item => movimentoAgrupad.Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);

            // Inventory matching is by item code only, so an inventoried item is kept whatever its
            // EstabelecimentoId.
            Func<Item, bool> itemQueEstaNoInventario = item => InventarioItens.Any(v => v.Item == item.Codigo);

            var itensDoMov = from item in Items.AsParallel()
                             where itemQueEstaNoMovimento(item) ||
                                itemQueEstaNoInventario(item)
                             select item;

            // As with participants, this replaces the list, and PLINQ may change the order.
            Items = itensDoMov.ToList();
        }

        private void LoadContadores()
        {
            var contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(Estabelecimento.Codigo).ToList();
            var responsaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(Estabelecimento.Codigo).ToList();

            // A missing accountant aborts the load; a missing responsible person only falls back
            // to an empty Responsavel.
            if (!contadores.Any())
            {
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
            }

            // Only the first accountant and the first responsible person returned are used.
            Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();
            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadMovimentos()
        {
            // When IsEmpty reports no movements, a fresh list is created; otherwise the period's
            // movements are appended to what is already there.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }
            // Entries are added before exits, so entries come first in any code numbering that
            // later loaders base on first appearance.
            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);
            AtualizaCnpjEstrangeiro();
            RemoverNotasServico();
        }

        private void RemoverNotasServico()
        {
            // Movements with these document models are removed before any later loader reads
            // Movimentos, so they add no participants, items, natures, units or complementary
            // info.
            var modelosNaoEscrituraveis = new[] { "03", "3A", "3B", "99" };
            Movimentos.RemoveAll(c => modelosNaoEscrituraveis.Contains(c.Model));
        }

        private void AtualizaCnpjEstrangeiro()
        {
            // For foreign movements, one with no CPF gets a CNPJ of fourteen 9s and an empty CPF;
            // one with a CPF gets a CPF of eleven 9s and an empty CNPJ.
            foreach (var movimento in Movimentos.SomenteExtrangeiros())
                if (string.IsNullOrWhiteSpace(movimento.Cpf))
                {
                    movimento.Cnpj = new string('9', 14);
                    movimento.Cpf = string.Empty;
                }
                else
                {
                    movimento.Cnpj = string.Empty;
                    movimento.Cpf = new string('9', 11);
                }
        }

        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            // Fetches one direction of operation for the establishment's code within the load
            // window.
            var movimentos = _movimentoRepository.GetAll(estabelecimento.Codigo,
                operacao,
                DataInicio,
                DataFinal);

            // Only a non-empty result is appended, so Movimentos never receives a null range.
            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }

        private void TratarConsumoPessoaFisica()
        {
            // Models 21 and 22 with the residential individual consumption class lose their
            // CardCode, so they no longer point at a participant.
            Movimentos.Where(
                c => ((c.Model == "21") || (c.Model == "22"))
                && c.CodigoClasseConsumo == Consts.ConsumoResidencialPessoaFisica).ToList().ForEach(x => x.CardCode = string.Empty);
        }

        private void LoadEstabelecimentos()
        {
            // The establishment is looked up by EntidadeId; a missing row throws before any
            // movement is queried.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }
        }

        private void TakePerfilContribuinte()
        {
            // Picks the profile in force on DataInicio. If there is none, the load throws, and the
            // message shows the date in the current culture's short date format.
            PerfilContribuinte = _perfilContribuinteRepository.GetByValidity(EntidadeId, DataInicio);
            if (PerfilContribuinte == null)
                throw new Exception($"Não foi encontrado perfil com data de vigência: [{DataInicio:d}]");
        }

        private void LoadReduzoesZ()
        {
            // Reductions are selected by period only; the establishment is not passed to this
            // query.
            ReducoesZ = _reducaoZRepository.GetByPeriodo(DataInicio, DataFinal).ToList();

            // Fetches each piece of equipment once per distinct EquipamentoId among the
            // reductions.
            EquipamentosEcfs = ReducoesZ.GroupBy(c => c.EquipamentoId).Select(c => _equipamentoRepository.GetById(c.Key)).ToList();

            // Drops reductions whose EquipamentoId matches no loaded equipment Codigo, so
            // ReducoesZ and EquipamentosEcfs stay consistent.
            ReducoesZ.RemoveAll(r => !EquipamentosEcfs.Any(e => e.Codigo == r.EquipamentoId));
        }
    }
}
