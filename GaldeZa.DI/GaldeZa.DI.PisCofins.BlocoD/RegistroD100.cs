/*
 * Writes the D100 lines for one establishment, using movements of the models in
 * modelosRegistroD100 that pass SomenteCredito. It writes one line per group of movements,
 * followed by that group's child records. The caller uses the establishment overload of Append,
 * which stores the establishment in _estabelecimento and then runs the filtering overload, so the
 * two overloads work only in that order. SetMovimento copies the identifying fields from the
 * group's first movement and sums the value fields over all of its movements. The same grouped
 * list then goes to each child (D101, D105, D111 as built by D001), so they describe the same
 * document.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using Consts = GaldeZa.DI.Sped.Consts;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    /// <summary>
    /// Estrutura do registro:
    /// D100	NOTA FISCAL DE SERVIÇO DE TRANSPORTE (CÓD. 07), CONHECIMENTOS DE TRANSPORTE, MULTIMODAL DE CARGAS (CÓD. 08, 8B, 09) E NOTA FISCAL DE TRANSPORTE FERROVIÁRIO DE CARGA (CÓD. 27)
    /// </summary>
    public class RegistroD100 : Sped.Registro, Sped.IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set on every call of the establishment overload and read by ObterMovimentosRegistroD100.
        /// It is the only state carried from that overload into the filtering.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly List<Sped.IRegistroMovimentoFilho> _registrosMovimentos;
        /// <summary>
        /// These field objects keep their last value between lines, and each line is produced by
        /// overwriting them in SetMovimento.
        /// </summary>
        private readonly Sped.Campos.Numerico _indicadorOperacao = new Sped.Campos.Numerico("IND_OPER", 1, true, false, 0);
        private readonly Sped.Campos.Numerico _indicadorEmitente = new Sped.Campos.Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Sped.Campos.Alpha _codigoParticipante = new Sped.Campos.Alpha("COD_PART", 60, false, true);
        private readonly Sped.Campos.Alpha _codigoModelo = new Sped.Campos.Alpha("COD_MOD", 2, false, true);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _codigoSituacao = new Sped.Campos.NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Sped.Campos.Alpha _serie = new Sped.Campos.Alpha("SER", 4, false, false);
        private readonly Sped.Campos.Alpha _subSerie = new Sped.Campos.Alpha("SUB", 3, false, false);
        private readonly Sped.Campos.Numerico _numeroDocumento = new Sped.Campos.Numerico("NUM_DOC", 9, true, false, 0);
        private readonly Sped.Campos.Alpha _chaveCte = new Sped.Campos.Alpha("CHV_CTE", 44, false, false);
        private readonly Sped.Campos.NumericoData _dataDocumento = new Sped.Campos.NumericoData("DT_DOC", true);
        private readonly Sped.Campos.NumericoData _dataAquisicao = new Sped.Campos.NumericoData("DT_A_P", false);
        private readonly Sped.Campos.Numerico _tipoCTE = new Sped.Campos.Numerico("TP_CT-e", 1, false, false, 0);
        private readonly Sped.Campos.Alpha _chaveCteRef = new Sped.Campos.Alpha("CHV_CTE_REF", 11, false, false);
        private readonly Sped.Campos.Numerico _valorDocumento = new Sped.Campos.Numerico("VL_DOC", 19, true, false, 2);
        private readonly Sped.Campos.Numerico _valorDesconto = new Sped.Campos.Numerico("VL_DESC", 19, false, false, 2);
        private readonly Sped.Campos.Numerico _indicadorFrete = new Sped.Campos.Numerico("IND_FRT", 1, true, false, 0);
        private readonly Sped.Campos.Numerico _valorPrestServico = new Sped.Campos.Numerico("VL_SERV", 19, true, false, 2);
        private readonly Sped.Campos.Numerico _valorBaseIcms = new Sped.Campos.Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Sped.Campos.Numerico _valorIcms = new Sped.Campos.Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Sped.Campos.Numerico _valorIcmsNaoTributado = new Sped.Campos.Numerico("VL_NT", 19, true, false, 2);
        private readonly Sped.Campos.Alpha _codigoInfoComplem = new Sped.Campos.Alpha("COD_INF", 6, false, false);
        private readonly Sped.Campos.Alpha _codigoContaAnalitica = new Sped.Campos.Alpha("COD_CTA", 60, false, false);

        /// <summary>
        /// Splitting on '|' yields the model codes as separate strings, such as "07", "8B" and
        /// "57".
        /// </summary>
        public static readonly string[] modelosRegistroD100 = "07|08|8B|09|10|11|26|27|08|57|67".Split('|');

        public RegistroD100(
            IContribStore storeContrib,
            List<Sped.IRegistroMovimentoFilho> registrosFilhos
        ) : base("D100")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            // The children are added to the base Registros collection and also kept in
            // _registrosMovimentos, which is the list this class iterates when writing.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        private void AddiFields()
        {

            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_chaveCte);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_tipoCTE);
            AddField(_chaveCteRef);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_indicadorFrete);
            AddField(_valorPrestServico);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsNaoTributado);
            AddField(_codigoInfoComplem);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Movements that share all eight key values form one document. For example, two
            // movements of model 57 with the same serial, series, sub-series, situation, partner
            // and operation/emitter indicators produce a single D100 line.
            var agrupados = ObterMovimentosRegistroD100().GroupBy(c => new
            {
                c.IndicadorOperacao,
                c.IndicadorEmitente,
                c.Serial,
                c.Model,
                c.SeriesStr,
                c.SubStr,
                c.Situacao,
                c.CardCode,
            });

            foreach (var group in agrupados)
            {
                // The group is materialised once, so SetMovimento and every child see the same
                // list without enumerating the group again.
                var movimentos = group.ToList();
                SetMovimento(movimentos);
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosMovimentos)
                    registroFilho.Append(stringBuilder, movimentos);
            }
        }

        private void SetMovimento(IEnumerable<Sped.Movimento> itens)
        {
            // Fields outside the grouping key (CHV_CTE, DT_DOC, DT_A_P, COD_CTA, IND_FRT) come
            // only from the first movement, so values that differ in later movements of the group
            // do not appear.
            var movimento = itens.First();
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _numeroDocumento.Value = movimento.Serial;
            _codigoModelo.Value = movimento.Model;
            _serie.Value = movimento.SeriesStr;
            _subSerie.Value = movimento.SubStr;
            _codigoSituacao.Value = movimento.Situacao;
            _codigoParticipante.Value = movimento.CardCode;
            _chaveCte.Value = movimento.ChaveNfe;
            _dataDocumento.Value = movimento.DocDoc;
            _dataAquisicao.Value = movimento.DocLanc;
            // TP_CT-e gets the normal CT-e type only for model 57; every other model gets an empty
            // value.
            _tipoCTE.Value = movimento.Model == "57" ? Consts.TiposCte.CTeNormal : string.Empty;
            _codigoContaAnalitica.Value = movimento.AccountCode;
            _indicadorFrete.Value = movimento.IndicadorFrete;
            // Value fields are totals over the group; for example, movements with ValorContabil
            // 100 and 50 give VL_DOC 150.
            _valorDocumento.Value = itens.Sum(c => c.ValorContabil);
            _valorDesconto.Value = itens.Sum(c => c.DescontoTotalLinha);
            _valorPrestServico.Value = itens.Sum(c => c.ValorMercadoria);
            _valorBaseIcms.Value = itens.Sum(c => c.BaseIcms);
            _valorIcms.Value = itens.Sum(c => c.ValorIcms);
            // VL_NT adds the 'outras' and 'isentas' ICMS amounts of each movement; for example, 10
            // + 5 and 0 + 20 give 35.
            _valorIcmsNaoTributado.Value = itens.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
        }

        private IEnumerable<Sped.Movimento> ObterMovimentosRegistroD100()
        {
            // Filters by model first, then by the establishment stored in _estabelecimento, then
            // through SomenteCredito.
            return _storeContrib.Movimentos
                .SomenteModelos(modelosRegistroD100)
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteCredito();
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // The establishment must be stored before Append runs, because the filter reads this
            // field rather than a parameter.
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
