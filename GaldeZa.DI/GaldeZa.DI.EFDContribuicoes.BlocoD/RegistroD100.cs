/*
 * Builds D100 lines from the store's movements for one establishment. Movements are narrowed with
 * SomenteModelos, SomenteEstabelecimento and SomenteCredito, then grouped into documents by eleven
 * key values. Each group writes one line whose descriptive fields come from its first movement and
 * whose amounts are sums over the group. The field objects are shared instance state, overwritten
 * for every group before AppendLine. Entry groups (IndOper "0") are also passed to the store's
 * input-base step, and each group's movement list becomes the parent key for the child records.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD100 : Registro
    {
        /// <summary>
        /// Model codes given to SomenteModelos in Append; being internal, the list is visible
        /// across the assembly.
        /// </summary>
        internal static readonly string[] ModelosRegistroD100 = new[]
        {
            "07",
            "08",
            "8B",
            "09",
            "10",
            "11",
            "26",
            "27",
            "08",
            "57",
            "67"
        };

        private readonly IContribStore _storeContrib;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);

        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true);
        private readonly Alpha _chaveCte = new Alpha("CHV_CTE", 44, false, false);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P", false);
        private readonly Numerico _tipoCTE = new Numerico("TP_CT-e", 1, false, false);
        private readonly Alpha _chaveCteRef = new Alpha("CHV_CTE_REF", 11, false, false);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT", 1, true);
        private readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 19, true, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Numerico _valorIcmsNaoTributado = new Numerico("VL_NT", 19, true, false, 2);
        private readonly Alpha _codigoInfoComplem = new Alpha("COD_INF", 6, false, false);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false);
        /// <summary>
        /// CstPis values checked in Append: a group made only of these codes is skipped unless the
        /// entity setting ConsiderarDocumentosComCstNaoGeradoresDeCredito is on.
        /// </summary>
        private readonly string[] CST_Sem_Direito_Credito = new[]
        {
            "70",
            "71",
            "72",
            "73",
            "74",
            "75"
        };

        /// <summary>
        /// The store supplies the movements, entity settings and credit-base bookkeeping used by
        /// Append; the fields are registered once here and reused for every line written.
        /// </summary>
        public RegistroD100(IContribStore storeContrib) : base("D100")
        {
            _storeContrib = storeContrib;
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

        /// <summary>
        /// Of the parent key only its first establishment, taken by PrimeiroEstabelecimento, is
        /// used to narrow the movements.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var documentos = _storeContrib.Movimentos
                .SomenteModelos(ModelosRegistroD100)
                .SomenteEstabelecimento(estabelecimento)
                .SomenteCredito();

            // Movements sharing all eleven key values form one document; DocDate, Participante and
            // AccountCode are not in the key, so the first movement's values are written for them.
            foreach (var movimento in documentos
                .GroupBy(x => new
                {
                    x.IndOper,
                    x.IndEmit,
                    x.Serial,
                    x.Model,
                    x.SeriesStr,
                    x.SubStr,
                    x.Situacao,
                    x.CardCode,
                    x.ChaveNfe,
                    x.DocLanc,
                    x.Incoterms
                }))
            {
                var notasDoMovimento = movimento.ToList();

                // A group is written when at least one movement has a CstPis outside the list, or
                // when the entity setting is on. Example: CSTs 50 and 70 give a line, while CSTs
                // 70 and 73 alone give none unless the setting is on. GroupBy yields no empty
                // groups, so TrueForAll never sees an empty list.
                if (!notasDoMovimento.TrueForAll(x => CST_Sem_Direito_Credito.Contains(x.CstPis)) || _storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito)
                {
                    // Descriptive fields take the first movement's values; every assignment
                    // overwrites what the previous group left in the shared field objects.
                    var nota = notasDoMovimento.First();

                    _indicadorOperacao.Value = nota.IndOper;
                    _indicadorEmitente.Value = nota.IndEmit;
                    _numeroDocumento.Value = nota.Serial;
                    _codigoModelo.Value = nota.Model;
                    _serie.Value = nota.SeriesStr;
                    _subSerie.Value = nota.SubStr;
                    _codigoSituacao.Value = nota.Situacao;
                    _codigoParticipante.Value = nota.Participante;
                    _chaveCte.Value = nota.ChaveNfe;
                    _dataDocumento.Value = nota.DocDate;
                    _dataAquisicao.Value = nota.DocLanc;
                    // TP_CT-e gets TiposCte.CTeNormal only for model "57" and is emptied
                    // otherwise, so no value carries over from an earlier group.
                    _tipoCTE.Value = nota.Model == "57" ? TiposCte.CTeNormal : string.Empty;
                    _codigoContaAnalitica.Value = nota.AccountCode;
                    _indicadorFrete.Value = nota.Incoterms;
                    // Amounts are summed over the group, e.g. ValorContabil 100.00 and 50.00 give
                    // VL_DOC 150.00; VL_NT adds the ICMS Outras and Isentas values of every
                    // movement.
                    _valorDocumento.Value = notasDoMovimento.Sum(c => c.ValorContabil);
                    _valorDesconto.Value = notasDoMovimento.Sum(c => c.DescontoTotalLinha());
                    _valorPrestServico.Value = notasDoMovimento.Sum(c => c.ValorMercadoria);
                    _valorBaseIcms.Value = notasDoMovimento.Sum(c => c.BaseICMS);
                    _valorIcms.Value = notasDoMovimento.Sum(c => c.ValorICMS);
                    _valorIcmsNaoTributado.Value = notasDoMovimento.Sum(c => c.ValorICMSOutras + c.ValorICMSIsentas);

                    // For IndOper "0" the store consolidates the group and registers it under
                    // "D100" via ConsiderarBaseApuracaoEntradas; this happens before the line and
                    // its children are written.
                    if (nota.IndOper == "0")
                    {
                        var notaConsolidada = _storeContrib.ObterMovimentoDeAgrupamento(movimento);

                        _storeContrib.ConsiderarBaseApuracaoEntradas(notaConsolidada, "D100");
                    }

                    AppendLine(stringBuilder);

                    // Each child record receives this group's movement list as its parent key, so
                    // it sees only this document's movements, including any whose CST is in the
                    // list.
                    foreach (var reg in Registros)
                    {
                        reg.Append(stringBuilder, notasDoMovimento);
                    }
                }
            }
        }
    }
}
