/*
 * Loads the data the DAPI output reads for one entity and period: the establishment, fiscal
 * movements, assessment summaries and adjustments, and the presumed-ICMS-credit settings. It also
 * answers sums and CFOP-filtered views over that data. The caller sets EntidadeId, DataInicio and
 * DataFinal, then calls LoadMovimento, which fills the public properties in a fixed order. The
 * query methods only read those properties afterwards. Repositories are injected or created by
 * default, while several tables are read directly through DBGaldeZa.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using Obberel.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.FCP;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Obrigacao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Extentions;
using GaldeZa.Tipos.Log;
#pragma warning disable 400

namespace GaldeZa.DI.DAPI.Settings
{
    public class DapiStore : IDapiStore
    {
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;

        private readonly ILog _log = LogFactory.GetLog<DapiStore>();

        /// <summary>
        /// Any repository left null is replaced by its default implementation, so the parameterless
        /// form works against the default data access, and callers can pass their own.
        /// </summary>
        public DapiStore(IMovimentoRepository movimentoRepository = null,
                         IEstabelecimentoRepository estabelecimentoRepositorio = null,
                         IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();

            _movimentoRepository = movimentoRepository;
            _estabelecimentoRepositorio = estabelecimentoRepositorio;

            // Starts as an empty list, so Movimentos is not null before LoadMovimento fills it.
            Movimentos = new List<Movimento>();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public Entidade Entidade { get; set; }
        public RegimeRecolhimetoEnum RegimeDeRecolhimetoEnum { get; set; }
        public bool Fundese { get; set; }
        public bool RegimeEspecialFiscal { get; set; }
        public bool EscrituraCentralizada { get; set; }
        public bool DapiSemMovimento { get; set; }
        public bool SubstituiDeclaracaoEntregue { get; set; }
        public bool MovimentacaoCafe { get; set; }
        public int QuantidadeFuncionarios { get; set; }
        public decimal ValorFolhaPagamento { get; set; }
        public int EnergiaEletrica { get; set; }
        public bool ProdutorRural { get; set; }
        public bool TermoAceite { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public List<Imposto> Impostos { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracao> AjusteApuracaos { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<MovimentoAjusteVinculado> MovimentosAjustesVinculados { get; set; }

        /// <summary>
        /// Set by DefinirConfiguracaoMovimentacaoCreditoPresumido: true when at least one matching
        /// process exists, and the ids below are those processes' UsageId values, read by
        /// BuscaValorICMSCreditoPresumido.
        /// </summary>
        public bool ehCreditoPresumidoICMS { get; set; }
        public int[] IdsUtilizacoesConfiguradas { get; set; }

        public DateTime? DataLimitePagamento { get; set; }

        /// <summary>
        /// Concatenates the entry CFOP groups (energy, purchases, transfers, returns,
        /// communications, transport, fixed assets, use-and-consumption, others) into one array and
        /// filters the loaded movements by it; ToList returns a new list, so later additions to
        /// Movimentos don't appear in it.
        /// </summary>
        public IEnumerable<Movimento> ObterMovimentosEntrada()
        {
            List<string> cfops = new List<string>();
            cfops.AddRange(ConstantesDapi.CfopsEnergiaEletrica);
            cfops.AddRange(ConstantesDapi.CfopsEntradasCompras);
            cfops.AddRange(ConstantesDapi.CfopsEntradasTransferencias);
            cfops.AddRange(ConstantesDapi.CfopsEntradasDevolucoes);
            cfops.AddRange(ConstantesDapi.CfopsEntradasComunicacoes);
            cfops.AddRange(ConstantesDapi.CfopsEntradasTransportes);
            cfops.AddRange(ConstantesDapi.CfopsEntradasAtivoImob);
            cfops.AddRange(ConstantesDapi.CfopsEntradasMatUsoConsumo);
            cfops.AddRange(ConstantesDapi.CfopsEntradasOutras);

            return Movimentos.SomenteComCfops(cfops.ToArray()).ToList();
        }

        /// <summary>
        /// Same approach as ObterMovimentosEntrada with the outgoing CFOP groups; a movement whose
        /// CFOP is in neither set shows up in neither view.
        /// </summary>
        public IEnumerable<Movimento> ObterMovimentosSaidas()
        {
            List<string> cfops = new List<string>();
            cfops.AddRange(ConstantesDapi.CfopsSaidasVendas);
            cfops.AddRange(ConstantesDapi.CfopsSaidasTransferencias);
            cfops.AddRange(ConstantesDapi.CfopsSaidasDevolucoes);
            cfops.AddRange(ConstantesDapi.CfopsSaidasEnergia);
            cfops.AddRange(ConstantesDapi.CfopsSaidasComunicacoes);
            cfops.AddRange(ConstantesDapi.CfopsSaidasTransportes);
            cfops.AddRange(ConstantesDapi.CfopsSaidasOutras);

            return Movimentos.SomenteComCfops(cfops.ToArray()).ToList();
        }

        /// <summary>
        /// Order matters: the entity is read and the period validated first, and the establishment
        /// must be loaded before movements and summaries because both query by it. A missing
        /// establishment throws before any movement is read, and the credit settings come last.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntidades();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadApuracaoPeriodoResumo();
            LoadMovimentoAjusteVinculado();
            DefinirConfiguracaoMovimentacaoCreditoPresumido();
        }

        private void LoadMovimentoAjusteVinculado()
        {
            // Reads every linked adjustment row, with no establishment or period filter.
            MovimentosAjustesVinculados = DBGaldeZa.GetAll<MovimentoAjusteVinculado>();
        }

        private void LoadApuracaoPeriodoResumo()
        {
            LogMemory("Inicio LoadApuracaoPeriodoResumo");

            // Tax type 1 yields a single summary and tax type 3 a list of summaries, both for the
            // loaded establishment and period.
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
            ResumoApuracaoIcmsSt = GetResumoListApuracaoByTax(3);
            if (AjusteApuracaoIcms == null)
            {
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
            }

            // Adjustments for the establishment code within DataInicio to DataFinal; the
            // assignment replaces whatever list was there before.
            AjusteApuracaoIcms = DBGaldeZa.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(Estabelecimento.Codigo, DataInicio, DataFinal);

            if (AjusteApuracaos == null)
            {
                AjusteApuracaos = new List<AjusteApuracao>();
            }

            // Distinct adjustment codes of the loaded adjustments, e.g. codes A, A, B give [A, B],
            // used as an IN filter so only referenced adjustment definitions are fetched.
            string[] ids = AjusteApuracaoIcms.GroupBy(x => x.AjusteApuracao).Select(x => x.Key).ToArray();

            AjusteApuracao itemControl = DBGaldeZa.CreateObject<AjusteApuracao>();
            TableQuery query = new TableQuery(itemControl);

            query.Where.Add(new QueryParam(itemControl.Collumns[AjusteApuracao.FieldsName.ID], eCondition.In, ids));
            AjusteApuracaos = itemControl.FillCollection<AjusteApuracao>(query);

            // UF mappings and taxes are loaded whole because BuscaAjustesApuracaoCodigoSefaz
            // filters them in memory.
            AjusteApuracaoUfs = DBGaldeZa.GetAll<AjusteApuracaoUF>();
            Impostos = DBGaldeZa.GetAll<Imposto>();

            // Logs a fixed 1 because ResumoApuracaoIcms is a single object, not a list.
            LogMemory("ResumoApuracaoIcms: 1");
            LogMemory($"ResumoApuracaoIcmsSt: {ResumoApuracaoIcmsSt.Count}");
            LogMemory($"AjusteApuracaoIcms: {AjusteApuracaoIcms.Count}");
            LogMemory($"AjusteApuracaos: {AjusteApuracaos.Count}");
            LogMemory($"AjusteApuracaoUfs: {AjusteApuracaoUfs.Count}");
            LogMemory($"Impostos: {Impostos.Count}");
            LogMemory("FIM LoadApuracaoPeriodoResumo");
        }

        /// <summary>
        /// Sums Valor of loaded adjustments whose code maps to the given SEFAZ code for UF MG and
        /// whose tax has the given type; needs LoadMovimento first. Example: mapped adjustments of
        /// 100 and 50 give 150, and no match gives 0. The inner joins yield one row per matching
        /// pair, so an adjustment matched by several UF rows is added once per row.
        /// </summary>
        public decimal BuscaAjustesApuracaoCodigoSefaz(string codigoSefaz, int impostoTipoId)
        {
            string estadoMinasGerais = "MG";
            return (from ajm in AjusteApuracaoIcms
                    join ajUf in AjusteApuracaoUfs.Where(c => c.UF == estadoMinasGerais && c.Sefaz == codigoSefaz) on ajm.AjusteApuracao equals ajUf.AjusteApuracaoID
                    join i in Impostos.Where(c => c.Tipo == impostoTipoId) on ajm.Imposto equals i.ID
                    select new { ajm.Valor }).Sum(c => c.Valor);
        }
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            return _apuracaoResumoRepository
                .GetResumoApuracaoByTax(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private List<ApuracaoPeriodoResumo> GetResumoListApuracaoByTax(int tipoImposto)
        {
            return _apuracaoResumoRepository
                .GetApuracaoPeriodoResumosByTaxList(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private void LoadMovimentos()
        {
            // A new list is created only when IsEmpty reports the current one empty, so an
            // existing populated list is kept and appended to.
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            LogMemory("Entradas");
            // Entries are fetched before outputs, so Movimentos holds all entries followed by all
            // outputs.
            AddMovimentIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);

            LogMemory("Saidas");
            AddMovimentIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);

            LogMemory("Ambos");
            var modelosNaoInclusos = new[]
                {
                    "99",
                    "03",
                    "3A",
                    "3B",
                };

            // Movements with model 99, 03, 3A or 3B are dropped after both directions are loaded,
            // so the CFOP views and the credit sum never see them.
            Movimentos.RemoveAll(c => modelosNaoInclusos.Contains(c.Model));

            LogMemory(Movimentos.Count.ToString());
        }

        private void LogMemory(string message)
        {
            // Integer division by 1048576 bytes truncates to whole megabytes, e.g. 3,500,000 bytes
            // logs 3 MB; passing false reads the current total without forcing a collection.
            _log.Info($"Memory [{GC.GetTotalMemory(false) / 1048576} MB] ::: [{message}] ");
        }

        private void AddMovimentIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            // Fetches one direction for the establishment code and period; only rows that pass
            // SomenteNaoCancelados are appended, and an empty result adds nothing.
            List<Movimento> movimentos = _movimentoRepository.GetAll(estabelecimento.Codigo, operacao, DataInicio, DataFinal);

            if (!movimentos.IsEmpty())
                Movimentos.AddRange(movimentos.SomenteNaoCancelados());
        }

        private void LoadEntidades()
        {
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId, "Entidade");
        }

        private void LoadEstabelecimentos()
        {
            // The establishment is looked up with EntidadeId as its key; no result stops loading
            // with an exception, since every later step uses it.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null) throw new Exception("Não foi encontrado nenhum estabelecimento");
        }

        private void DefinirConfiguracaoMovimentacaoCreditoPresumido()
        {
            var utilizacaoProcessos = ObterUtilizacaoProcessoCreditoPresumido();
            ehCreditoPresumidoICMS = utilizacaoProcessos.Any();
            IdsUtilizacoesConfiguradas = ObterUtilizacoes(utilizacaoProcessos);
        }

        private List<UtilizacaoProcesso> ObterUtilizacaoProcessoCreditoPresumido()
        {
            UtilizacaoProcesso itemControl = DBGaldeZa.CreateObject<UtilizacaoProcesso>();
            TableQuery query = new TableQuery(itemControl);

            // Restricts processes to this entity and the NfeCreditoPresumidoICMS status; an empty
            // result sets ehCreditoPresumidoICMS to false and the id array to empty.
            query.Where.Add(new QueryParam(itemControl.Collumns[UtilizacaoProcesso.FieldsName.EntidadeId], eCondition.Equal, EntidadeId));
            query.Where.Add(new QueryParam(itemControl.Collumns[UtilizacaoProcesso.FieldsName.UtilizacaoProcessoStatusId], eCondition.Equal, (int)UtilizacaoProcessoStatusEnum.NfeCreditoPresumidoICMS));
            return itemControl.FillCollection<UtilizacaoProcesso>(query).ToList();
        }

        public decimal BuscaValorICMSCreditoPresumido()
        {
            // Sums ValorIcms of movements whose Utilizacao is among the configured ids; with an
            // empty id array the result is 0. The ids must have been set by LoadMovimento when
            // Movimentos has rows.
            var somaValorICMS = Movimentos
                .Where(m => IdsUtilizacoesConfiguradas.Contains(m.Utilizacao))
                .Sum(m => m.ValorIcms);

            return somaValorICMS;
        }

        public int[] ObterUtilizacoes(List<UtilizacaoProcesso> utilizacoes)
        {
            // One id per process, duplicates kept, e.g. processes with UsageId 5, 5, 7 give [5, 5,
            // 7].
            int[] retorno = utilizacoes.Select(u => u.UsageId).ToArray();

            return retorno;
        }
    }
}
