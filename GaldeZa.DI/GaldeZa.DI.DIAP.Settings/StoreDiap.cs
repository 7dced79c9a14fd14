/*
 * Gathers the data a DIAP needs for one entity and period. Callers set EntidadeId, the dates, the
 * inventory ids and the declaration fields, and then call LoadMovimento. LoadMovimento validates
 * the dates and then fills, in order, the establishment, its entry and exit movements, the ICMS
 * and ICMS-ST apuração summaries with their adjustments, and the initial and final inventory
 * items. The order matters because later steps read what earlier steps loaded.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIAP.Settings
{
    public class StoreDiap : IStoreDiap
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio = new EstabelecimentoRepositorio();
        private readonly IMovimentoRepository _movimentoRepository = new MovimentoRepositorio();
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository = new ApuracaoResumoRepository();
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository = new InventarioFiscalItemRepository();
       

        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }


        public Estabelecimento Estabelecimento { get; set; }
        public List<Movimento> Movimentos { get; set; }

        public int InventarioInicialId { get; set; }
        public List<InventarioFiscalItem> InventarioInicial { get; set; }

        public int InventarioFinalId { get; set; }
        public List<InventarioFiscalItem> InventarioFinal { get; set; }

        

        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }

        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracao> AjusteApuracaos { get; set; }

       


        public DiapPeriodicidadeEnum DiapPeriodicidadeEnum { get; set; }
        public DiapMotivoEnum DiapMotivoEnum { get; set; }
        public DiapTipoEnum DiapTipoEnum { get; set; }
        public DiapOrigemDestinoEnum DiapOrigemDestinoEnum { get; set; }
        public DiapOrigemDestinoEnum DiapDestinoEnum { get; set; }
        
        public int FuncionariosInicio { get; set; }
        public int FuncionariosFim { get; set; }
        public int CaixaInicio { get; set; }
        public int CaixaFim { get; set; }

        public bool HouveMovimentacaoEntradaSaida { get; set; }
        public bool HouveReducaoBaseCalculo { get; set; }
        public bool HouveOperacaoInterestadual { get; set; }
        public bool HouveMovimentacaoEstoque { get; set; }


        /// <summary>
        /// The establishment is loaded first because the movement and summary queries both use it.
        /// The adjustment step then needs ResumoApuracaoIcms for its period.
        /// </summary>
        public void LoadMovimento()
        {
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);

            LoadEstabelecimentos();
            LoadMovimentos();
            LoadApuracaoPeriodoResumo();

            LoadEstoqueInicial();
            
            LoadEstoqueFinal();
        }

        /// <summary>
        /// Loads the items by InventarioFinalId exactly as the caller set it; nothing in this class
        /// assigns that id.
        /// </summary>
        private void LoadEstoqueFinal()
        {
            InventarioFinal = _inventarioFiscalItemRepository.GetById(InventarioFinalId);
        }

        private void LoadEstoqueInicial()
        {
            InventarioInicial = _inventarioFiscalItemRepository.GetById(InventarioInicialId);
        }
        
        /// <summary>
        /// Whatever instance Estabelecimento held before is replaced by the repository lookup on
        /// EntidadeId.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Estabelecimento();
            }

            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
        }

        /// <summary>
        /// Tax type 1 fills ResumoApuracaoIcms and tax type 3 fills ResumoApuracaoIcmsSt. The
        /// adjustment movements are then fetched by the ICMS summary's PeriodoApuracao, which
        /// replaces any earlier list. For each movement, the AjusteApuracao rows whose ID equals
        /// its AjusteApuracao are queried and appended. AjusteApuracaos is created only when null,
        /// so a second LoadMovimento on the same instance adds its rows to those from the first
        /// call.
        /// </summary>
        private void LoadApuracaoPeriodoResumo()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
            ResumoApuracaoIcmsSt = GetResumoApuracaoByTax(3);

            if (AjusteApuracaoIcms == null)
            {
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
            }
            AjusteApuracaoIcms = DBTaxOne.GetAll<AjusteApuracaoMovimento>(
                                new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao)
                            );


            if (AjusteApuracaos == null)
            {
                AjusteApuracaos = new List<AjusteApuracao>();
            }
            foreach (var item in AjusteApuracaoIcms)
            {
                var ajusteApuracao = DBTaxOne.CreateObject<AjusteApuracao>();
                var query = new Obberel.DI.TableQuery(ajusteApuracao, false);
                query.Where.Add(new Obberel.DI.QueryParam(ajusteApuracao.Collumns[AjusteApuracao.FieldsName.ID], item.AjusteApuracao));
                AjusteApuracaos.AddRange(ajusteApuracao.FillCollection<AjusteApuracao>(query));
            }
        }

        /// <summary>
        /// Delegates to the repository, passing the loaded establishment and this store's date
        /// range.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        /// <summary>
        /// When IsEmpty reports the list as empty, a new list replaces it; otherwise the new
        /// movements are appended to the existing ones. Entries are added before exits, so the list
        /// holds entry movements first.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);
        }

        /// <summary>
        /// Fetches movements by the establishment's Codigo, the operation and the period. It then
        /// narrows them with SomenteSituacoesDiferentes over the situation codes and with
        /// SomenteSemModelos over the model codes. Nothing is added when the filtered result is
        /// empty.
        /// </summary>
        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {

            var lmovimentos = _movimentoRepository.GetAll(estabelecimento.Codigo, operacao, DataInicio, DataFinal);


            var querSituacaoDiferente = new string[] { "02", "03", "04", "05" };
            var querModelosDiferentes = new string[] { "03", "3A", "3B", "99" };
            var movimentos = lmovimentos.SomenteSituacoesDiferentes(querSituacaoDiferente).SomenteSemModelos(querModelosDiferentes);


            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }
    }
}
