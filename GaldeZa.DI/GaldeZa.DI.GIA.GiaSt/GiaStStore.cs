/*
 * Gathers what the GIA-ST records read for one entity and period: the entity with its substitute
 * registrations, entry and exit movements, ICMST, ICMSDif and FCP apuration details, ICMST
 * adjustment movements, the main establishment with its branches, and the responsible accountants.
 * Callers set EntidadeId, DataInicial and DataFinal, then call LoadMovimento; the annex records
 * then read the public properties and the ObterMovimentoAnexo methods. Loading appends to
 * Estabelecimentos, Responsavel and a non-empty Movimentos rather than replacing them, so each
 * call on the same instance adds to what earlier calls left.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Obberel.DI;
    using GaldeZa.DI.ApuracaoAjustes;
    using GaldeZa.DI.Apuracao;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.Impostos;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.DI.Sped.Repositories;
    using TaxOne.Tipos;

    /// <summary>
    /// Armazenador de dados para a declaração GIA-ST
    /// </summary>
    public class GiaStStore : IGiaStStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;

        /// <summary>
        /// Replaced by GetResumoByTaxList for ICMST; the highest PeriodoApuracao among these rows
        /// decides which detail rows go into ResumoApuracaoIcmsStDetalhe.
        /// </summary>
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; } = new List<ApuracaoPeriodoResumo>();

        /// <summary>
        /// The detail lists start empty and are replaced only when a matching summary exists, and a
        /// null result becomes an empty list, so readers can enumerate them without a null check.
        /// </summary>
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDifalDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoFCPDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
        /// <summary>
        /// Replaced by the joined adjustment query; keeps its current value when no ICMST tax is
        /// registered.
        /// </summary>
        public List<AjusteApuracaoMovimento> AjusteApuracaoMovimento { get; set; } = new List<AjusteApuracaoMovimento>();


        /// <summary>
        /// Construtor com os respositorios por dependencia
        /// </summary>
        /// <param name="estabelecimentoRepositorio">Repositorio de estabelecinetos</param>
        /// <param name="movimentoRepository">Repositorio de moviementos</param>
        /// <param name="apuracaoResumoRepository">Repositorio de resumo de apuração</param>
        public GiaStStore(IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            // Missing repositories fall back to the concrete implementations, so callers may
            // inject their own or use the parameterless form.
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        /// <summary>
        /// Must be set before LoadMovimento; it is the key for the entity, the main establishment,
        /// the movements and the adjustments.
        /// </summary>
        public int EntidadeId { get; set; }

        public Entidade Entidade { get; set; }

        /// <summary>
        /// DataInicial and DataFinal bound every date-filtered query and are passed to
        /// ValidaDatasMagneticos before any movement is read.
        /// </summary>
        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public DateTime DataReferencia { get; set; }

        public TipoGiaStEnum TipoGiaStId { get; set; }

        public List<Movimento> Movimentos { get; set; }

        public List<Estabelecimento> Estabelecimentos { get; set; }
        public bool DistribuidoraCombustiveis { get; set; }
        public bool RealizouTransferenciaOutraUf { get; set; }
        public IList<Contabilista> Responsavel { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public decimal PagamentosAntecipados { get; set; }
        public bool NaoGeraRegistroA0ParaUFSemIE { get; set; }

        /// <summary>
        /// Carrega os movimentos
        /// </summary>
        public void LoadMovimento()
        {
            // Order matters: Entidade is loaded before anything reads it, and LoadEstabelecimentos
            // must run before LoadResponsaveis, which iterates the establishments it fills.
            LoadEntities();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicial, DataFinal, false);
            LoadMovimentos();
            LoadApuracacoes();
            LoadEstabelecimentos();
            LoadResponsaveis();
        }

        private void LoadApuracacoes()
        {
            // Each loader replaces only its own list, so an empty result for one tax type leaves
            // the others as they were.
            GetApuracaoICMST();
            GetApuracaoDetalheDifal();
            GetApuracaoDetalheFCP();
            ObterAjusteApuracaoMovimento();
        }

        private void GetApuracaoICMST()
        {
            // Unlike the ICMSDif and FCP loaders, this one keeps the summary list itself on the
            // store.
            ResumoApuracaoIcmsSt = GetResumoByTaxList((int)ImpostoTipoEnum.ICMST);

            if (ResumoApuracaoIcmsSt.Count == 0)
            {
                return;
            }

            // Only the detail of the highest PeriodoApuracao is loaded: with summaries for periods
            // 7 and 9 in the range, only detail rows of period 9 are fetched.
            var maxPeriodoApuracao = ResumoApuracaoIcmsSt.Max(c => c.PeriodoApuracao);

            ResumoApuracaoIcmsStDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
                    maxPeriodoApuracao));

            if (ResumoApuracaoIcmsStDetalhe == null)
            {
                ResumoApuracaoIcmsStDetalhe = new List<ApuracaoPeriodoDetalhe>();
            }
        }

        private void GetApuracaoDetalheDifal()
        {
            // Same pattern as GetApuracaoICMST for ICMSDif, but the summary list stays local and
            // only the detail rows are kept.
            List<ApuracaoPeriodoResumo> result = GetResumoByTaxList((int)ImpostoTipoEnum.ICMSDif);

            if (result.Count == 0)
            {
                return;
            }

            var maxPeriodoApuracao = result.Max(c => c.PeriodoApuracao);

            ResumoApuracaoIcmsDifalDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
                    maxPeriodoApuracao));

            if (ResumoApuracaoIcmsDifalDetalhe == null)
            {
                ResumoApuracaoIcmsDifalDetalhe = new List<ApuracaoPeriodoDetalhe>();
            }
        }

        private void GetApuracaoDetalheFCP()
        {
            // Same pattern again for FCP; only the detail rows are stored.
            List<ApuracaoPeriodoResumo> result = GetResumoByTaxList((int)ImpostoTipoEnum.FCP);

            if (result.Count == 0)
            {
                return;
            }

            var maxPeriodoApuracao = result.Max(c => c.PeriodoApuracao);

            ResumoApuracaoFCPDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
                    maxPeriodoApuracao));

            if (ResumoApuracaoFCPDetalhe == null)
            {
                ResumoApuracaoFCPDetalhe = new List<ApuracaoPeriodoDetalhe>();
            }
        }

        private void ObterAjusteApuracaoMovimento()
        {
            // The ICMST tax record supplies the Imposto id used to filter the adjustments; without
            // one, the method returns and AjusteApuracaoMovimento is left unchanged.
            var impostos = DBTaxOne.GetAll<Imposto>(
                new KeyValuePair<string, object>(Imposto.FieldsName.Tipo, (int)ImpostoTipoEnum.ICMST));
            if (impostos == null || !impostos.Any())
            {
                return;
            }

            // When several taxes of type ICMST exist, only the first one returned is used.
            Imposto imposto = impostos.First();

            var ajusteApuracaoMovimento = DBTaxOne.CreateObject<AjusteApuracaoMovimento>();
            var ajusteApuracao = DBTaxOne.CreateObject<AjusteApuracao>();
            var ajusteApuracaoUf = DBTaxOne.CreateObject<AjusteApuracaoUF>();

            // T0 is the adjustment movement table and the only one whose rows are returned. It is
            // inner-joined to the adjustments T1 on T0.AjusteApuracao = T1.ID, then to the per-UF
            // adjustment rows T2.
            TableQuery tRegrasFiscaisFilho = new TableQuery(ajusteApuracaoMovimento, true, "T0");
            TableQuery tRegraFiscaisProduto = new TableQuery(ajusteApuracao, false, "T1");
            TableQuery tRegrasFiscaisEntidade = new TableQuery(ajusteApuracaoUf, false, "T2");

            QueryParam pRegrasFiscaisCfopRegrFisFilhoPaiCfop = new QueryParam(
                ajusteApuracaoMovimento.Collumns[ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.AjusteApuracao])
            {
                Value1Column = new QueryParam(ajusteApuracao.Collumns[AjusteApuracao.FieldsName.ID]),
                Relationship = eRelationship.Equal,
            };

            QueryParam pRegrasFiscaisCfopRegrFisFilhoPaiCodigo = new QueryParam(
                ajusteApuracao.Collumns[AjusteApuracao.FieldsName.ID])
            {
                Value1Column = new QueryParam(ajusteApuracaoUf.Collumns[AjusteApuracaoUF.FieldsName.AjusteApuracaoID]),
                Relationship = eRelationship.Equal,
            };

            QueryParam pRegrasFiscaisCfopRegrFisFilhoPaiIndOper = new QueryParam(
                ajusteApuracaoMovimento.Collumns[ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.UF])
            {
                Value1Column = new QueryParam(ajusteApuracaoUf.Collumns[AjusteApuracaoUF.FieldsName.UF]),
                Relationship = eRelationship.Equal,
            };

            Join joinTRegrasFiscaisCfopRegFis = new Join(tRegraFiscaisProduto, new WhereCollection(pRegrasFiscaisCfopRegrFisFilhoPaiCfop))
            {
                RelationShip = eJoinRelationShip.Inner
            };
            // Both conditions must hold: the T2 row belongs to the same adjustment and has the
            // same UF as the movement, so movements whose adjustment has no row for their UF are
            // dropped.
            Join joinTRegrasFiscaisCfopRegFisPai = new Join(tRegrasFiscaisEntidade, new WhereCollection { pRegrasFiscaisCfopRegrFisFilhoPaiCodigo, pRegrasFiscaisCfopRegrFisFilhoPaiIndOper })
            {
                RelationShip = eJoinRelationShip.Inner
            };

            tRegrasFiscaisFilho.Joins.Add(joinTRegrasFiscaisCfopRegFis);
            tRegrasFiscaisFilho.Joins.Add(joinTRegrasFiscaisCfopRegFisPai);

            // The filters are the entity, a document date between DataInicial and DataFinal, the
            // ICMST tax id, and a fixed SefazID on the per-UF row.
            tRegrasFiscaisFilho.Where.Add(new QueryParam(
                ajusteApuracaoMovimento.Collumns[ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.Entidade],
                eCondition.Equal,
                EntidadeId));

            tRegrasFiscaisFilho.Where.Add(new QueryParam(
                ajusteApuracaoMovimento.Collumns[ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.DataDocumento],
                eCondition.Between,
                DataInicial, DataFinal));

            tRegrasFiscaisFilho.Where.Add(new QueryParam(
                ajusteApuracaoMovimento.Collumns[ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.Imposto],
                eCondition.Equal,
                imposto.ID
                ));

            tRegrasFiscaisFilho.Where.Add(new QueryParam(
                ajusteApuracaoUf.Collumns[AjusteApuracaoUF.FieldsName.SefazID],
                eCondition.Equal,
                "SP000219"
                ));

            // FillCollection runs the assembled query and materialises the T0 rows into a list.
            AjusteApuracaoMovimento = ajusteApuracaoMovimento.FillCollection<AjusteApuracaoMovimento>(tRegrasFiscaisFilho, null).ToList();
        }

        private List<ApuracaoPeriodoResumo> GetResumoByTaxList(int tipoImposto)
        {
            // The establishment is looked up with EntidadeId as its key and passed, with the tax
            // type and the period, to the summary repository.
            var estabelecimentoRepositorio = new EstabelecimentoRepositorio();
            Estabelecimento estabelecimento = estabelecimentoRepositorio.GetByKey(EntidadeId);

            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto, DataInicial, DataFinal);
        }

        private void LoadResponsaveis()
        {
            // Accountants are collected for the main establishment and each branch, with one
            // repository call per establishment code; a null result for an establishment is
            // skipped.
            var responsaveis = new List<Contabilista>();
            foreach (var estabelecimento in Estabelecimentos)
            {
                var responsaveisPorEstabelecimento = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(new[] { estabelecimento.Codigo });

                if (responsaveisPorEstabelecimento != null)
                {
                    responsaveis.AddRange(responsaveisPorEstabelecimento);
                }
            }

            if (Responsavel == null)
            {
                Responsavel = new List<Contabilista>();
            }
            // Keeps one accountant per CargoNome, the first one collected. Example: if the main
            // establishment and a branch both have an accountant with the same CargoNome, the main
            // establishment's is kept, because it is iterated first.
            foreach (var responsavelByCargo in responsaveis.GroupBy(c => c.CargoNome))
            {
                Responsavel.Add(responsavelByCargo.First());
            }
            // Throws when no responsible person is available, which aborts the whole
            // LoadMovimento; entries already in Responsavel before the call also count.
            if (!Responsavel.Any())
            {
                throw new Exception("Não encontrado responsaveis configurados na(s) entidades(s)");
            }
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
            {
                Estabelecimentos = new List<Estabelecimento>();
            }

            // The main establishment is added first, followed by every branch whose matriz is
            // EntidadeId; a missing main establishment aborts the load with an exception.
            Estabelecimento estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            if (estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }
            Estabelecimentos.Add(estabelecimento);
            foreach (var filhoEstabelecimento in _estabelecimentoRepositorio.GetByMatriz(EntidadeId))
            {
                Estabelecimentos.Add(filhoEstabelecimento);
            }
        }

        private void LoadMovimentos()
        {
            // When Movimentos already holds items, they are kept and the fetched movements are
            // appended to them.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            // Entries are appended before exits, and RemoverMovimentos runs after both, so the
            // exclusion applies to every loaded movement.
            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Entrada);

            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Saida);

            RemoverMovimentos();
        }

        /// <summary>
        /// Retorna os movimentos dos CFOPs referente ao Anexo II
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Movimento> ObterMovimentoAnexoII()
        {
            var result = Movimentos.SomenteComCfops(AnexoII.CfopsRessarcimento)
                .Where(c => c.ValorIcmsSt > 0);

            return result;
        }

        /// <summary>
        /// Retorna os movimentos dos CFOPs referente ao Anexo III
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Movimento> ObterMovimentoAnexoIII()
        {
            var result = Movimentos.SomenteComCfops(AnexoIII.CfopsTransferencias)
                .Where(c => c.ValorIcmsSt > 0);

            return result;
        }

        /// <summary>
        /// Retorna os movimentos dos CFOPs referente ao Anexo I
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Movimento> ObterMovimentoAnexoI()
        {
            var result = Movimentos.SomenteComCfops(AnexoI.CfopsDevolucao)
                .Where(c => c.ValorIcmsSt > 0);

            return result;
        }

        private void RemoverMovimentos()
        {
            // Movements whose Situacao is one of these four codes are removed from Movimentos in
            // place, so every annex getter and record sees only the reduced list.
            string[] situacoesNaoInclusasNaGia = { "02", "03", "04", "05" };

            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao));
        }

        private void AddMovimentoIfNotNull(IndicadorOperacaoEnum operacao)
        {
            // Queries by entity, operation direction and period; an empty result adds nothing.
            var movimentoByOperacao = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicial, DataFinal);
            if (!movimentoByOperacao.IsEmpty())
            {
                Movimentos.AddRange(movimentoByOperacao);
            }
        }

        private void LoadEntities()
        {
            // Entidade is loaded and its SubstitutoTributarios replaced by this entity's rows;
            // AnexoIII takes the IE for the other states from them.
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, nameof(Entidade));
            Entidade.SubstitutoTributarios = DBTaxOne.GetAll<EntidadeSubstitutoTributario>(new KeyValuePair<string, object>(EntidadeSubstitutoTributario.FieldsName.Entidade, EntidadeId));
        }

        /// <summary>
        /// Retorna os movimentos dos CFOPs referente ao Anexo IV
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Movimento> ObterMovimentoAnexoIV()
        {
            // No CFOP filter here: a movement qualifies when either ValorIcmsICUFD or
            // ValorIcmsPobrezaFCUFD is positive, so one with 0 and 1.50 is included.
            var result = Movimentos.Where(c => c.ValorIcmsICUFD > 0 || c.ValorIcmsPobrezaFCUFD > 0);

            return result;
        }
    }
}
