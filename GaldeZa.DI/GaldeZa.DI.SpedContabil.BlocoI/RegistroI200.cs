/*
 * Writes entry lines for each accounting period: one I200 header per entry, each followed by an
 * I250 line for every movement line of that entry, through a single reused child RegistroI250. The
 * field set is fixed at construction from the ECD layout code. Append reads periods, chart of
 * accounts and movements from the shared IContabilStore. It builds header rows and detail rows as
 * two projections of one anonymous shape, then merges and sorts them. For each row it fills either
 * this record's fields or the child's before writing the line. The balancete and auxiliary-ledger
 * bookkeeping forms write nothing.
 */
namespace GaldeZa.DI.SpedContabil.BlocoI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.Tipos;
    using CodigoLayoutEcdEnum = GaldeZa.DI.SpedContabil.VersaoECDLayoutEnum;

    public class RegistroI200 : Registro
    {
        /// <summary>
        /// One child instance serves every detail line; its fields are overwritten before each
        /// write.
        /// </summary>
        private RegistroI250 _registroI250;
        private readonly IContabilStore _contabilStore;
        /// <summary>
        /// Loaded at the start of each Append and read by GetCodigoHistorico; null until Append has
        /// run.
        /// </summary>
        private List<HistoricoPadrao> _historicoPadraos;

        private readonly Alpha NUM_LCTO = new Alpha("NUM_LCTO", 255);
        private readonly NumericoData DT_LCTO = new NumericoData("DT_LCTO", true);
        private readonly Numerico VL_LCTO = new Numerico("VL_LCTO", 19, true, false, 2);
        private readonly Alpha IND_LCTO = new Alpha("IND_LCTO", 1);
        private readonly NumericoData DT_LCTO_EXT = new NumericoData("DT_LCTO", true);

        private const string LANCAMENTO_NORMAL = "N";
        private const string LANCAMENTO_ENCERRAMENTO = "E";
        private const string LANCAMENTO_EXTEMPORANEO = "X";

        public RegistroI200(IContabilStore contabilStore)
            : base("I200")
        {
            _contabilStore = contabilStore;

            AddRecords();
            AddFields();
        }

        private void AddFields()
        {
            // Layout 7 and later add the extemporaneous date as a fifth field. The choice is made
            // once, at construction.
            if (_contabilStore.CodigoLayoutEcd >= CodigoLayoutEcdEnum.Ecd7)
            {
                AddFieldsLayout7();
                return;
            }

            AddFieldsLayout6();
        }

        private void AddFieldsLayout6()
        {
            AddField(NUM_LCTO);
            AddField(DT_LCTO);
            AddField(VL_LCTO);
            AddField(IND_LCTO);
        }

        private void AddFieldsLayout7()
        {
            AddField(NUM_LCTO);
            AddField(DT_LCTO);
            AddField(VL_LCTO);
            AddField(IND_LCTO);
            AddField(DT_LCTO_EXT);
        }

        private void AddRecords()
        {
            _registroI250 = new RegistroI250();
            AddRecord(_registroI250);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroBalancete)
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == (int)FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar)
                return;

            // Must be filled before the deferred detail query below is enumerated, because
            // GetCodigoHistorico searches this list.
            _historicoPadraos = _contabilStore.HistoricoPadraoComMovimento().ToList();

            // Maps each account with PosTable "Y" to "04" when its nature is "04", and to an empty
            // string otherwise. Through the join below, only these accounts feed header totals and
            // indicators.
            var nats = _contabilStore.ObterPlanoDeContas()
                .Where(planoConta => planoConta.PosTable.Equals("Y"))
                .GroupBy(planoConta => new { planoConta.Account, planoConta.NatAccount })
                .Select(conta =>
                new
                {
                    conta.Key.Account,
                    CodigoNatureza = conta.Key.NatAccount == "04" ? "04" :
                        string.Empty
                }).ToList();

            foreach (var periodoContabil in _contabilStore.PeriodosContabeis)
            {
                var movimentosContabeis = _contabilStore.MovimentosContabeisNoPeriodo(periodoContabil);

                // Header rows: movement lines on the mapped accounts are grouped into one entry
                // per entity, date, type, code, transaction id, entry kind, extemporaneous date
                // and posting type, then totalled by debit. Entries totalling zero or less are
                // dropped. Lines on other accounts get no header, though they still get detail
                // rows. Max over nature codes yields "04" if any line hits a "04" account, since
                // the empty string sorts first. Example: debits 100 and 50 in transaction 42 of
                // entity 1 give VL_LANC 150 and number "1/42".
                var movendL1 = movimentosContabeis
                    .Join(nats, movimentoContabil => movimentoContabil.Account, conta => conta.Account,
                    (movimentoContabil, conta) => new { movimentoContabil, conta }
                    )
                    .GroupBy(a => new { a.movimentoContabil.Entidade, a.movimentoContabil.RefDate, a.movimentoContabil.TransType, a.movimentoContabil.TransCode, a.movimentoContabil.TransId, a.movimentoContabil.TipoLancamentoECD, a.movimentoContabil.RefDateExtemporaneo, a.movimentoContabil.ECDPosTyp }, (a) =>
                        new { a.movimentoContabil, a.conta }).Select(grpMovContabil => new
                        {
                            NUMLANCTO = string.Format("{0}/{1}", grpMovContabil.Key.Entidade, grpMovContabil.Key.TransId),
                            DT_LCTO = grpMovContabil.Key.RefDate,
                            DT_LCTO_EXT = grpMovContabil.Key.RefDateExtemporaneo,
                            VL_LANC = grpMovContabil.Sum(c => c.movimentoContabil.Debit),
                            IND_LCTO = GetIndicador(grpMovContabil.Key.TransType, grpMovContabil.Key.TransCode, grpMovContabil.Max(c => c.conta.CodigoNatureza), grpMovContabil.Key.TipoLancamentoECD, grpMovContabil.Key.ECDPosTyp),
                        }).Where(c => c.VL_LANC > 0)
                        .Select(x => new { LineId = 0, TipoRegistro = 200, x.NUMLANCTO, x.DT_LCTO, x.DT_LCTO_EXT, x.VL_LANC, x.IND_LCTO, COD_CTA = string.Empty, COD_CUS = string.Empty, VL_DC = 0m, IND_DC = string.Empty, NUM_ARQ = string.Empty, COD_HIST_PAD = string.Empty, HIST = string.Empty, COD_PART = string.Empty, REFDATE = x.DT_LCTO, TRANSID = 0 });

                // Detail rows: one per movement line with a nonzero debit or credit, numbered like
                // its header. VL_DC adds debit and credit, so debit 0 and credit 80 gives 80, and
                // IND_DC tells the side. Both projections share names, types and order so Concat
                // accepts them.
                var movendL2 = movimentosContabeis
                    .Where(movimentoContabil => (Math.Abs(movimentoContabil.Debit) + Math.Abs(movimentoContabil.Credit) > 0))
                    .Select(movimentoContabil => new
                    {
                        movimentoContabil.LineId,
                        TipoRegistro = 250,
                        NUMLANCTO = string.Format("{0}/{1}", movimentoContabil.Entidade, movimentoContabil.TransId),
                        DT_LCTO = DateTime.MinValue,
                        DT_LCTO_EXT = DateTime.MinValue,
                        VL_LANC = 0m,
                        IND_LCTO = string.Empty,
                        COD_CTA = movimentoContabil.Account,
                        COD_CUS = GetDimensao(movimentoContabil),
                        VL_DC = movimentoContabil.Debit + movimentoContabil.Credit,
                        IND_DC = movimentoContabil.DebCred,
                        NUM_ARQ = string.Empty,
                        COD_HIST_PAD = GetCodigoHistorico(movimentoContabil.Indicator, movimentoContabil.Entidade),
                        HIST = movimentoContabil.LineMemo.RemoverAcentos(),
                        COD_PART = string.Empty,
                        REFDATE = movimentoContabil.RefDate,
                        TRANSID = movimentoContabil.TransId
                    });

                // Sorting by date, entry number, record type (200 before 250) and line id places
                // each header just before its own details. Numbers compare as strings, so "1/10"
                // precedes "1/9".
                foreach (var item in movendL1.Concat(movendL2).OrderBy(c => c.REFDATE).ThenBy(c => c.NUMLANCTO).ThenBy(c => c.TipoRegistro).ThenBy(c => c.LineId).ToList())
                {
                    if (item.TipoRegistro == 200)
                    {
                        NUM_LCTO.Value = item.NUMLANCTO;
                        DT_LCTO.Value = item.DT_LCTO;
                        VL_LCTO.Value = item.VL_LANC;
                        IND_LCTO.Value = item.IND_LCTO;
                        DT_LCTO_EXT.Value = item.DT_LCTO_EXT;

                        AppendLine(stringBuilder);
                    }
                    else
                    {
                        _registroI250.SetFields(
                            cOD_CTA: item.COD_CTA,
                            cOD_CUS: item.COD_CUS,
                            vL_DC: item.VL_DC,
                             iND_DC: item.IND_DC,
                             nUM_ARQ: item.NUM_ARQ,
                            cOD_HIST_PAD: item.COD_HIST_PAD,
                            hIST: item.HIST,
                            cOD_PART: item.COD_PART,
                            rEFDATE: item.REFDATE,
                            tRANSID: item.TRANSID);
                        _registroI250.Append(stringBuilder);
                    }
                }
            }
        }

        /// <summary>
        /// A DimensaoId of 1 picks ProfitCode and 2 to 5 pick the matching OcrdCode column. Any
        /// other id, or GerarCentroDeCusto off, gives an empty string.
        /// </summary>
        private string GetDimensao(MovimentoContabil movimentoContabil)
        {
            if (!_contabilStore.GerarCentroDeCusto)
                return string.Empty;

            switch (_contabilStore.Entidade.DimensaoId)
            {
                case 1:
                    return movimentoContabil.ProfitCode;

                case 2:
                    return movimentoContabil.OcrdCode2;

                case 3:
                    return movimentoContabil.OcrdCode3;

                case 4:
                    return movimentoContabil.OcrdCode4;

                case 5:
                    return movimentoContabil.OcrdCode5;

                default: return string.Empty;
            }
        }

        /// <summary>
        /// For an entry on a "04" account, the result is "E" when the type is "-3" with a posting
        /// type other than "N", or when the code is "ESP". Otherwise kind "X" gives "X", and
        /// anything else gives "N". The "04" test comes first, so code "ESP" with kind "X" gives
        /// "E".
        /// </summary>
        private static string GetIndicador(string transType, string transCode, string naturezaConta, string tipolancamento, string tipolancamentoSap)
        {
            if (naturezaConta == "04")
            {
                if (transType == "-3" && tipolancamentoSap != LANCAMENTO_NORMAL)
                    return LANCAMENTO_ENCERRAMENTO;

                if (transCode == "ESP")
                    return LANCAMENTO_ENCERRAMENTO;
            }

            if (tipolancamento == LANCAMENTO_EXTEMPORANEO)
                return LANCAMENTO_EXTEMPORANEO;

            return LANCAMENTO_NORMAL;
        }

        /// <summary>
        /// Returns the indicator itself when a history of the same entity carries it as its code,
        /// otherwise an empty string. The result is also empty whenever RegistroI075 is off.
        /// </summary>
        private string GetCodigoHistorico(string indicador, int entidade)
        {
            if (!_contabilStore.RegistroI075)
                return string.Empty;

            return _historicoPadraos.FirstOrDefault(x => x.Entidade.Equals(entidade)
            && x.CodigoHistorico == indicador)?.CodigoHistorico ?? string.Empty;
        }
    }
}
