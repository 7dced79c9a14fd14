using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedEcf.PlanoDeContas;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.Utils;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        public List<VinculoDoPlanoReceitaComPlanoEntidade> VigenciaDoVinculoDoPlanoDeContas { get; set; }

        public List<PisCofins0120> PisCofins0120List { get; set; }

        public List<DefinicoesNcmRegistroC600> DefinicoesNcmRegistroC600List { get; set; }

        public bool IncluirRegistro0120 { get; set; }

        public PisCofinsSetting PisCofinsSetting { get; set; }

        public decimal ReceitaBrutaNaoAcumulativaTributadaMercadoInterno { get; set; }

        public decimal ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno { get; set; }

        public decimal ReceitaBrutaNaoAcumulativaExportacao { get; set; }

        public decimal ReceitaBrutaCumulativa { get; set; }

        public decimal ReceitaBrutaTotal { get; set; }

        public Entidade Entidade { get; set; }

        public bool CalcularDiferencaArredondamento { get; set; }

        /// <summary>
        /// Yields movements that are not cancelled, belong to the social contribution and have a
        /// strictly positive book value, limited to the CSTs listed for register 1900 and ordered
        /// by establishment. Zero or negative values are dropped.
        /// </summary>
        public IEnumerable<MovimentoContrib> MovimentoRegistro1900()
        {
            return Movimentos.SomenteNaoCancelados().SomenteContribuicaoSocial().Where(v => v.ValorContabil > 0)
                    .SomenteComCst(ConstsPisCofins.CstRegisto1900).OrderBy(c => c.Entidade);
        }

        /// <summary>
        /// Runs every loading step in sequence; the steps share state through the class's
        /// properties, so reordering them changes what later steps see.
        /// </summary>
        public void LoadMoviment()
        {
            ProgressoUtilsSingleton.Instance.IniciarStatusProgresso("Iniciando a geração do arquivo magnético...", "Inciando... Aguarde....");

            LogMemory("->>>> Carregamento dos Movimentos  <<<<<");

            var entidadeId = EntidadeId;
            var fromDate = DataInicio;
            var toDate = DataFinal;
            // Opening is true only for the normal/start and cisão special situations, and the flag
            // is passed on to the date validation.
            var abertura = IndicadorSituacao == IndicadorSituacaoEspecialEnum.NormalOrInicio || IndicadorSituacao == IndicadorSituacaoEspecialEnum.Cisao;

            ValidaDatasMagneticos.ValidaDatas(entidadeId, fromDate, toDate, abertura);

            AtualizarIndicadorEscrituracaoC010EhConsolidado(); //IndicadorEscrituracaoC010EhConsolidado

            // Runs before RemoverRegistrosGeradosAutomaticamente. If the contribution on gross
            // revenue is enabled but the period incidence is undefined, the exception aborts the
            // load before any stored record is deleted.
            CheckIncidenciaTribuariaReceitaBruta();

            RemoverRegistrosGeradosAutomaticamente();

            CarregarEntidade();

            // Depends only on DataInicio, so it can run before the establishments and movements
            // are loaded.
            SetLayoutVersion();

            LoadEstabelecimentos(); //obrigatorio

            LoadMovimentos();//obrigatorio

            LoadReduzoesZ();

            // Needs the movements loaded at the previous steps to know which establishments had
            // activity.
            RemoveEstabelecimentosSemMovimento(); //obrigatorio

            LoadContadores();//obrigatorio

            LoadItems();//obrigatorio

            LoadParticipantes();//obrigatorio

            LoadUnidades();//obrigatorio

            LoadNatruezas();//obrigatorio

            NormalizarContasSegmentadas();

            LoadPlanoContas();

            LoadVigenciaPlanoDeContas();

            // Must follow LoadMovimentos, because only cost centres referenced by movements or
            // F100/F120/F130 records are kept.
            LoadCentroCusto();//obrigatorio

            LoadInformacoesComplementares();//obrigatorio

            // Runs before the CFOP loading, so Block P CFOP settings are queried only for the
            // establishments that remain.
            RemoveEstabelecimentosComEscrituracaoMatriz();//obrigatorio

            LoadCfopsBlocoPIfNeeded();

            LoadTabelaAtividades();

            LoadRelcaoCstCodNaturezas();

            CarregarRegistro0120();

            CarregarCosit13();

            CarregarRateioProporcional();

            CarregarConfiguracoesNaturezaTipoCredito();

            LoadCodTabelaAnp();

            LoadDefinicoesC600PorNcm();
        }

        private void LogMemory(string message)
        {
            // GC.GetTotalMemory(false) returns bytes without forcing a collection; integer
            // division by 1 MiB truncates, e.g. 157,810,688 bytes reports 150 MB.
            var info = $"Memory [{(GC.GetTotalMemory(false) / (1024L * 1024L))} MB] ::: [{message}] ";
            _log.Info(info);
            ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magnético", info, 0, 0);
        }

        private void LoadDefinicoesC600PorNcm()
        {
            // When the setting is off, DefinicoesNcmRegistroC600List is not assigned here and
            // keeps whatever value it already had.
            if (!PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {
                return;
            }
            // Filters by the entity id of PisCofinsSetting, not by EntidadeId.
            DefinicoesNcmRegistroC600List = DBGaldeZa.GetAll<DefinicoesNcmRegistroC600>(new KeyValuePair<string, object>(DefinicoesNcmRegistroC600.FieldsName.EntidadeId, PisCofinsSetting.EntidadeId));
        }

        private void RemoverRegistrosGeradosAutomaticamente()
        {
            // Clears the M, F, 0110, 1050, 1100, 1300, 1500, 1700 and 1900 records produced by
            // earlier generations, so this run can regenerate them without duplicates.
            PisCofinsServico.RemoverRegistroM400(PisCofinsSetting);
            PisCofinsServico.RemoverRegistroM800(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF550(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF500(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF525(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF100(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF120(PisCofinsSetting);
            PisCofinsServico.RemoverRegistrosF130(PisCofinsSetting);
            PisCofinsServico.RemoverRegistro1100(PisCofinsSetting);
            PisCofinsServico.RemoverRegistro1500(PisCofinsSetting);
            PisCofinsServico.RemoverRegistroF600(PisCofinsSetting);
            PisCofinsServico.RemoverRegistro1300(PisCofinsSetting);
            PisCofinsServico.RemoverRegistro1700(PisCofinsSetting);
            PisCofinsServico.RemoverRegistros1900(PisCofinsSetting);
            PisCofinsServico.RemoverRegistro0110(PisCofinsSetting);
            PisCofinsServico.RemoverRegistroF120(PisCofinsSetting);
            PisCofinsServico.RemoverRegistros1050GeradosAutomaticos(PisCofinsSetting);
        }

        private void CarregarEntidade()
        {
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId, "Entidade");
        }

        private void LoadRelcaoCstCodNaturezas()
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId);
            // Reads the entity again instead of using the Entidade property. When nature-by-CST is
            // disabled it stores an empty list rather than null, so consumers can iterate without
            // checks.
            RelcaoCstCodNaturezas = entidade.ConsiderarNaturezaPorCst ? _codNaturezaRepositorio.ObterTodos() : new List<RelcaoCstCodNatureza>();
        }

        private void LoadAlteracaoItem0205()
        {
            _log.Info("Inicio do Carregamento das Alterações 0205");
            var col = DBGaldeZa.CreateObject<AlteracaoItemPeriodo>();
            var query = new TableQuery(col);
            // Restricts to the codes in CodigoDosEstabelecimentos and to rows whose initial and
            // final dates are compared against this run's DataInicio and DataFinal.
            query.Where.Add(new QueryParam(col.Collumns[AlteracaoItemPeriodo.FieldsName.EntidadeId], eCondition.InList, CodigoDosEstabelecimentos));
            query.Where.Add(new QueryParam(col.Collumns[AlteracaoItemPeriodo.FieldsName.DataInicial], DataInicio));
            query.Where.Add(new QueryParam(col.Collumns[AlteracaoItemPeriodo.FieldsName.DataFinal], DataFinal));

            var lista = col.FillCollection<AlteracaoItemPeriodo>(query);
            foreach (var itemPeriodo in lista)
            {
                // Each period loads its own lines before the list is published, so readers of
                // AlteracaoItemPeriodoList get populated entries.
                itemPeriodo.FillLines();
            }

            AlteracaoItemPeriodoList = lista;
            _log.InfoFormat("Fim do Carregamento das Alterações do Items 0205 : Linhas {0}", AlteracaoItemPeriodoList.Count);
        }

        private void LoadTabelaAtividades()
        {
            _log.Info("Inicio do Carregamento das Tabelas de Atividades");
            // Both lists are reset on every call, so a disabled contribution leaves them empty
            // rather than null. The exceptions list is only cleared here.
            NcmAtividadeSujeitas = new List<string>();
            NcmAtividadeSujeitasExcecoes = new List<string>();

            if (ContribuicaoPrevidenciariaReceitaBruta)
            {
                NcmAtividadeSujeitas =
                    DBGaldeZa.GetAll<CodigoAtividadeContribuicaoReceitaBruta>()
                        .Where(c => c.DataInicio <= DataInicio.Date && c.DataFim > DataInicio)
                        .Select(c => c.Ncm)
                        .ToList();
            }
            _log.InfoFormat("Fim do Carregamento das Tabelas de Atividades : Linhas {0}", NcmAtividadeSujeitas.Count);
        }

        private void CheckIncidenciaTribuariaReceitaBruta()
        {
            // A plain Exception stops LoadMoviment.
            if (ContribuicaoPrevidenciariaReceitaBruta && IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.NaoDefinida)
                throw new Exception("A incidência tributária no período deve ser definido.");
        }

        private void LoadCfopsBlocoPIfNeeded()
        {
            _log.Info("Inicio do Carregamento LoadCfopsBlocoPIfNeeded");
            // Both lists are rebuilt from scratch and filled with one query per establishment for
            // each configuration type.
            CfopsBlocoP = new List<BlocPCfops>();
            CfopsBlocoPDevolucao = new List<BlocPCfopsExclusos>();
            foreach (var estabelecimento in Estabelecimentos)
            {
                var configBlocPCfops = DBGaldeZa.GetAll<BlocPCfops>(new KeyValuePair<string, object>(BlocPCfops.FieldsName.EntityId, estabelecimento.Codigo));
                if (configBlocPCfops.Any())
                    CfopsBlocoP.AddRange(configBlocPCfops);

                var configBlocPCfopsExclusos = DBGaldeZa.GetAll<BlocPCfopsExclusos>(new KeyValuePair<string, object>(BlocPCfopsExclusos.FieldsName.EntityId, estabelecimento.Codigo));
                if (configBlocPCfopsExclusos.Any())
                    CfopsBlocoPDevolucao.AddRange(configBlocPCfopsExclusos);
            }

            _log.InfoFormat("Fim do Carregamento LoadCfopsBlocoPIfNeeded : Linhas {0}", CfopsBlocoP.Count);
        }

        private void SetLayoutVersion()
        {
            // The thresholds are tested from newest to oldest, and each match overwrites the
            // previous one, so the oldest matching threshold wins. DataInicio 2018-03-01 passes
            // the 2019, 2018-12 and 2018-05 checks but not the 2011 one, giving
            // PeriodoApuracao_01_07_2012. Anything after 2019-12-31 keeps the 2020 default.
            VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_01_2020;
            if (DataInicio.FirstHour() <= new DateTime(2019, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_01_2019;
            }
            if (DataInicio.FirstHour() <= new DateTime(2018, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_06_2018;
            }
            if (DataInicio.FirstHour() <= new DateTime(2018, 05, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_07_2012;
            }
            if (DataInicio.FirstHour() <= new DateTime(2011, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_04_2011;
            }
        }

        private void RemoveEstabelecimentosComEscrituracaoMatriz()
        {
            // Drops establishments whose contributions are recorded by the head office.
            Estabelecimentos.RemoveAll(c => c.EscrituracaoMatrizContribuicoes);
            if ((Estabelecimentos.Any()))
            {
                return;
            }
            // If every establishment was removed, falls back to the single establishment fetched
            // by EntidadeId, so the list is not left empty.
            Estabelecimentos = new List<Estabelecimento> { _estabelecimentoRepositorio.GetByKey(EntidadeId) };
        }

        /// <summary>
        /// Se for de uma escrituração de consolidação por competencia ou por caixa 
        /// </summary>
        /// <returns></returns>
        public bool IsEscrituracaoConsolidada()
        {
            return IsRegimeCaixa() || IsRegimeCompetencia();
        }

        public bool IsRegimeCompetencia()
        {
            return IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada;
        }

        public bool IsRegimeCaixa()
        {
            return IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada;
        }

        /// <summary>
        /// Indústria ou equiparada pela indústria
        /// </summary>
        public bool IsIndustria()
        {
            // True as soon as any establishment is industrial or treated as industrial.
            return Estabelecimentos.Any(c => c.IndicadorAtividade == AtividadeEnum.IndustrialOrTreatedIndustrial);
        }

        /// <summary>
        /// Registra como sendo uma financeira. A regra de calculo é diferente.
        /// </summary>
        public bool IsFinanceira()
        {
            // Real-estate activity also returns true.
            return IndicadorAtividade == AtividadePisCofinsEnum.Financeira || IndicadorAtividade == AtividadePisCofinsEnum.Imobiliaria;
        }

        /// <summary>
        /// Define se o arquivo deve conter o layout de notas fiscais do arquivo C100, C170, C400
        /// </summary>
        public bool IsGenerateC100_C170_C400()
        {
            // NaoGerar makes both this and IsGenerateC180_C190_C490 return true.
            return IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.NaoGerar
                || IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C100_C170_C400;
        }

        /// <summary>
        /// Define se o arquivo deve conter o layout de notas fiscais do arquivo C180, C190, C490
        /// </summary>
        public bool IsGenerateC180_C190_C490()
        {
            // Mirrors IsGenerateC100_C170_C400: only the C100_C170_C400 option makes this false.
            return IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.NaoGerar
                || IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490;
        }

        private void LoadCentroCusto()
        {
            // Loaded per entity and then pruned below to the codes actually referenced.
            CentroCustos = _centroCustoRepositorio.GetAll(EntidadeId).ToList();

            //centro de custo não é um parametro, logo, devemos usar a data do período do Sped
            CentroCustos.ForEach(c => c.DataAlteracao = DataInicio);

            // Null record lists are replaced with empty ones so the Select calls below cannot
            // fail.
            if (F100Records == null)
            {
                F100Records = new List<PisCofinsF100>();
            }
            if (F120Records == null)
            {
                F120Records = new List<PisCofinsF120>();
            }
            if (F130Records == null)
            {
                F130Records = new List<PisCofinsF130>();
            }
            // Centro de custos usados em registrosF100
            var centroCustosUtilizados = F100Records.Select(v => v.CentroCusto).Distinct().ToList();
            centroCustosUtilizados.AddRange(F120Records.Select(v => v.CentroCusto).Distinct().ToList());
            centroCustosUtilizados.AddRange(F130Records.Select(v => v.CentroCusto).Distinct().ToList());
            // A movement's DimensaoFiscal counts as a cost-centre code. Duplicates across the four
            // sources are harmless, because the list is only checked for membership.
            centroCustosUtilizados.AddRange(Movimentos.Select(v => v.DimensaoFiscal).Distinct().ToList());

            //Remover o centros que não estão sendo mais usados
            CentroCustos.RemoveAll(c => centroCustosUtilizados.All(v => v != c.Codigo));
        }

        private void LoadInformacoesComplementares()
        {
            _log.Info("Carregando ObservaçÕes Complementares");
            var query = Movimentos.SomenteNaoCancelados().SomenteComObservacoes().SomenteSemMovimentoEcf();
            // Grouping by establishment and text means the same text used in two establishments
            // gets two codes. Ordering by establishment is stable, so groups keep their
            // first-appearance order within each establishment.
            var grouped = query.GroupBy(x => new { x.Entidade, x.ObservacaoComplementar })
                .OrderBy(m => m.Key.Entidade)
                .ToList();

            // Codes are sequential and zero-padded to six digits: three groups yield 000001,
            // 000002 and 000003. PadLeft never truncates, so a millionth entry would have seven
            // digits.
            var codigo = 1;
            InformacoesComplementares = new List<InformacaoComplementar>();
            foreach (var item in grouped)
            {
                var informacao = new InformacaoComplementar
                {
                    Codigo = codigo.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'),
                    EstabelecimentoId = item.Key.Entidade,
                    Texto = item.Key.ObservacaoComplementar
                };
                InformacoesComplementares.Add(informacao);
                codigo++;
            }
            _log.Info("Fim do Carregamento de Observaccoes");
        }

        private string Traduzir(string codigo)
        {
            string novoCodigo;
            // Returns the input unchanged when it is null, empty or has no entry in
            // _deParaContaSegmentada. Otherwise it returns the mapped code.
            if (string.IsNullOrEmpty(codigo) || !_deParaContaSegmentada.TryGetValue(codigo, out novoCodigo))
            {
                return codigo;
            }

            return novoCodigo;
        }
    }
}
