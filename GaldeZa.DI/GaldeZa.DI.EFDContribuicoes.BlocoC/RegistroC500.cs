/*
 * Writes C500 lines for credit-side documents of one establishment, one line per document, and
 * lets child registers write beneath each line. The constructor chooses the field list once, from
 * the store's layout version. Append builds two movement sets: one for models 06, 29, 28 and 66,
 * and one for model 55 documents selected by CFOP and, when enabled, also by NCM. Each set goes to
 * AppendMovimento, which groups the movements per document, sums their values and records the
 * group in the store's entry base before writing. It then hands the group's movements to each
 * child register.
 */
using GaldeZa.DI.DCI;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC500 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);

        /// <summary>
        /// These are the document models handled by the first set in Append. The array is public
        /// and static, so it can be read without an instance.
        /// </summary>
        public static readonly string[] ModelosRegistroC500 = new[]
                                                                  {
                                                                      "06",
                                                                      "29",
                                                                      "28",
                                                                      "66"
                                                                  };

        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataEntrada = new NumericoData("DT_ENT", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19);
        private readonly Alpha _codigoInformacaoComplementar = new Alpha("COD_INF", 6);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _chv_Doce = new Alpha("CHV_DOCe", 44);

        /// <summary>
        /// These situation codes filter only the model 55 sets. The first set in Append is not
        /// filtered on situation.
        /// </summary>
        private readonly string[] SituacoesValidas = new[] { "00", "01", "02", "03", "06", "07", "08" };

        public RegistroC500(IContribStore storeContrib) : base("C500")
        {
            // The store must be assigned before AddFields runs, because AddFields reads its layout
            // version to choose the field list.
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            // Layout 06 and later add CHV_DOCe as the last field. Earlier layouts register the
            // same thirteen fields without it.
            if (_storeContrib.VersaoLayout >= LayoutVersions.Versao06)
                AddFields_Layout06();
            else
                AddFields_Layout05();
        }

        private void AddFields_Layout05()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataEmissao);
            AddField(_dataEntrada);
            AddField(_valorDocumento);
            AddField(_valorIcms);
            AddField(_codigoInformacaoComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        private void AddFields_Layout06()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataEmissao);
            AddField(_dataEntrada);
            AddField(_valorDocumento);
            AddField(_valorIcms);
            AddField(_codigoInformacaoComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_chv_Doce);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The establishment key comes from the parent key and restricts every set below to
            // that establishment.
            var estabChave = chaveRegistroSuperior.PrimeiroEstabelecimento();
            
            var movimentosScanNormais = _storeContrib.Movimentos
                                                     .SomenteModelos(ModelosRegistroC500)
                                                     .SomenteCredito()
                                                     .SomenteEstabelecimento(estabChave);

            // Each set is grouped in its own AppendMovimento call. Documents from the two sets are
            // therefore never merged into one line, even when their keys match.
            AppendMovimento(stringBuilder, movimentosScanNormais);
            
            // Model 55 credit documents enter only with an allowed situation and a CFOP that
            // SomenteComCfopsEnergiaCondicional accepts under the entity's
            // EscriturarNFeCfop251NoC100 flag.
            IQueryable<MovimentoContrib> movimentosDec251 = _storeContrib.Movimentos
                                                                .SomenteModelos(new[] { "55" })
                                                                .SomenteCredito()
                                                                .SomenteEstabelecimento(estabChave)
                                                                .SomenteSituacoes(SituacoesValidas)
                                                                .SomenteComCfopsEnergiaCondicional(_storeContrib.Entidade.EscriturarNFeCfop251NoC100);

            if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {
                // NCM codes are reduced to digits and deduplicated before filtering, so two
                // entries that differ only in formatting count once.
                var ncms = _storeContrib.DefinicoesNcmRegistroC600List.Select(ncm => ncm.NCM.OnlyNumbers())
                                                                      .Distinct()
                                                                      .ToArray();

                var movimentosDec550 = _storeContrib.Movimentos
                    .SomenteComCfops(ConstsPisCofins.CfopsEntradaC600)
                    .SomenteModelos(new[] { "55" })
                    .SomenteCredito()
                    .SomenteEstabelecimento(estabChave)
                    .SomenteSituacoes(SituacoesValidas)
                    .SomenteComNcm(ncms);

                // Both model 55 selections are combined into one set, so they are grouped and
                // written together.
                movimentosDec251 = movimentosDec251.Concat(movimentosDec550);
            }

            AppendMovimento(stringBuilder, movimentosDec251);
        }

        private void AppendMovimento(IStringBuilder stringBuilder, IQueryable<MovimentoContrib> movimentos)
        {
            // One group forms per document: movements that share participant, model, situation,
            // series, sub-series, number, both dates and NF-e key make one line. For example, two
            // items of one invoice with ICMS 10 and 5 give a line with VL_ICMS 15.
            var agrupados = from c in movimentos
                            group c by new
                            {
                                c.Participante,
                                c.Model,
                                c.Situacao,
                                SeriesStr = c.SeriesStr,
                                c.SubStr,
                                c.Serial,
                                c.DocLanc,
                                c.DocDate,
                                c.ChaveNfe,
                            };

            foreach (var agrupado in agrupados)
            {                
                _codigoParticipante.Value = agrupado.Key.Participante;
                _codigoModelo.Value = agrupado.Key.Model;
                _codigoSituacao.Value = agrupado.Key.Situacao;
                _serie.Value = agrupado.Key.SeriesStr;
                // A sub-series that is not numeric is left null instead of carrying its text.
                _subSerie.Value = agrupado.Key.SubStr.IsNumeric() ? agrupado.Key.SubStr : null;
                _numeroDocumento.Value = agrupado.Key.Serial;
                _dataEmissao.Value = agrupado.Key.DocDate;
                _dataEntrada.Value = agrupado.Key.DocLanc;
                _valorDocumento.Value = agrupado.Sum(c => c.ValorContabil);
                _valorIcms.Value = agrupado.Sum(c => c.ValorICMS);
                _valorPis.Value = agrupado.Sum(c => c.ValorPIS);
                _valorCofins.Value = agrupado.Sum(c => c.ValorCOFINS);
                // This value is set for every group, but it is a registered field only under
                // layout 06 or later.
                _chv_Doce.Value = agrupado.Key.ChaveNfe;
                // The store derives a movement from the group and counts it in its C500 entry base
                // before the line is appended.
                var movimentoDeAgrupamento = _storeContrib.ObterMovimentoDeAgrupamento(agrupado);
                _storeContrib.ConsiderarBaseApuracaoEntradas(movimentoDeAgrupamento, "C500");
                AppendLine(stringBuilder);
                // The group is materialized once, so every child register receives the same list.
                // Because the list is passed as a single argument to the params array, it arrives
                // as the first element of each child's key.
                var movimentosAgrupados = agrupado.ToList();
                foreach (var registro in Registros)
                    registro.Append(stringBuilder, movimentosAgrupados);
            }
        }
    }
}
