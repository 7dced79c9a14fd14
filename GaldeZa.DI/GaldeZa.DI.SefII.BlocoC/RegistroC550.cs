/*
 * Writes C550 document lines for the injected store's movements whose model is in
 * ModelosRegistroC550, one line per ObjType and DocEntry pair. For each group the field objects
 * are refilled and the line is appended. The same group is then passed to RegistroFilhos, so child
 * lines follow their parent. The field objects are instance state reused for every group, and
 * RegistroFilhos must be set before Append runs.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;



namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC550 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Shared by all instances and used only to map a movement's Situacao and SituacaoSef pair
        /// to a SEF situation code.
        /// </summary>
        private static readonly SituacaoRepositorioSef SituacaoRepositorioSef = new SituacaoRepositorioSef();
        private static readonly string[] ModelosRegistroC550 = new[] { "02" };
        private readonly IStoreSef _storeSef;
        private readonly Numerico _cpfCons = new Numerico("CPF_CONS", 11, true, scale: 0);
        private readonly Numerico _cnpjCons = new Numerico("CNPJ_CONS", 14, true, scale: 0);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 255);
        private readonly Numerico _subSerie = new Numerico("SUB", 1, true, scale: 0);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 1, true, scale: 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoClasseOperacao = new Alpha("COP", 4);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 1, true, scale: 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 1, true, scale: 2);
        private readonly Numerico _valorAcrescimo = new Numerico("VL_ACMO", 1, true, scale: 2);
        private readonly Numerico _valorMercadoria = new Numerico("VL_MERC", 1, true, scale: 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 1, true, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, true, scale: 2);
        private readonly Alpha _codInfObs = new Alpha("COD_INF_OBS", 255);

        public RegistroC550(IStoreSef storeSef) : base("C550")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_cpfCons);
            AddField(_cnpjCons);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_codigoClasseOperacao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorAcrescimo);
            AddField(_valorMercadoria);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codInfObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimento = ObterMovimentosC550();
            // The anonymous key compares both ObjType and DocEntry, so all movements of one
            // document become a single C550 line. That line is written before the child lines for
            // the same group.
            foreach (var movimentoAgrupado in movimento.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                var movimentos = movimentoAgrupado.ToList();
                SetMovimento(movimentos);
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, movimentoAgrupado);
            }
        }

        private void SetMovimento(List<Sped.Movimento> movimentoAgrupado)
        {
            // Header values come from the group's first movement. GroupBy yields only non-empty
            // groups, so First cannot fail here.
            var movimento = movimentoAgrupado.First();


            _cpfCons.Value = movimento.Cpf;
            _cnpjCons.Value = movimento.Cnpj;
            _codigoModelo.Value = movimento.Model;
            // GetBySituacao runs for every movement in the group. When several codes appear, each
            // pass overwrites COD_SIT and the last group's code remains. A non-empty SituacaoSef
            // on the first movement is used instead of any mapped code.
            foreach (var situacaoAgrupada in movimentoAgrupado.GroupBy(c => new
            {
                codigoSituacao = SituacaoRepositorioSef.GetBySituacao(c.Situacao, c.SituacaoSef).CodSituacaoSef
            }).ToList())
            {
                _codigoSituacao.Value = string.IsNullOrEmpty(movimento.SituacaoSef) ? situacaoAgrupada.Key.codigoSituacao : movimento.SituacaoSef;
            }
            _serie.Value = movimento.SeriesStr;
            _subSerie.Value = movimento.SubStr;
            _numeroDocumento.Value = movimento.Serial;
            _dataDocumento.Value = movimento.DocLanc;
            // When no nature in the store matches Utilizacao, a fresh Natureza is used instead of
            // throwing, so COP receives that object's default ClasseOperacao.
            var naturezaOperacao = _storeSef.NaturezasOperacoes.FirstOrDefault(c => c.Codigo == movimento.Utilizacao) ?? new Natureza();
            _codigoClasseOperacao.Value = naturezaOperacao.ClasseOperacao;
            // Totals are summed over the whole group. For example, two lines with ValorContabil
            // 100.00 and 50.50 give VL_DOC 150.50, held at the field's scale of two decimals.
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha);
            _valorAcrescimo.Value = 0;
            _valorMercadoria.Value = movimentoAgrupado.Sum(c => c.ValorMercadoria);
            _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
        }

        private IEnumerable<Movimento> ObterMovimentosC550() =>_storeSef.Movimentos.SomenteModelos(ModelosRegistroC550);

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
