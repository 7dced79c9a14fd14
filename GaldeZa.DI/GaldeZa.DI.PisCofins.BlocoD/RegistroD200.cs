/*
 * Writes the D200 lines of one establishment, each followed by the lines of its child registers.
 * The establishment overload of Append stores the establishment and calls the override. The
 * override narrows the store's movements through the model, establishment, contribution and
 * situation filters and groups them into document runs ordered by date. It writes each run's line,
 * then hands that run's movements to every child in constructor order.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {
    public class RegistroD200 : Registro, IRegistroEstabelecimento {

        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Children are kept here so Append can feed each group's movements to them. The
        /// constructor also registers each one with the base through AddRecord.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;

        /// <summary>
        /// Only movements whose situation appears here reach the grouping.
        /// </summary>
        private static readonly string[] situacoesRegistroD200 = new string[] { "00", "01", "06", "07", "08" };
        public static readonly string[] modelosRegistroD200 = new string[] { "07", "08", "8B", "09", "10", "11", "26", "27", "08", "57", "67" };

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 9, true, false, 0);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_FIM", 9, true, false, 0);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly NumericoData _dataReferencia = new NumericoData("DT_REF", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DOC", 19, false, false, 2);

        public RegistroD200(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("D200") {

            _storeContrib = storeContrib;
            _registrosMovimentos = registrosFilhos;
            registrosFilhos.ForEach(c => AddRecord(c));

            AddFields();
        }

        private void AddFields() {

            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_cfop);
            AddField(_dataReferencia);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {

            var lista = ObterMovimentosRegistroD200();

            // Movements sharing model, situation, series, subseries, CFOP and DocLanc form one
            // line. OrderBy is stable, so groups on the same date keep the order in which their
            // first movement appeared.
            var gruposD200 = lista.GroupBy(c => new { c.Model, c.Situacao, c.SeriesStr, c.SubStr, c.Cfop, DocDate = c.DocLanc })
                .OrderBy(c => c.Key.DocDate);

            foreach (var grupoD200 in gruposD200) {
                // Materialised once so that every child register receives the same concrete list.
                var movimentosD200 = grupoD200.ToList();
                _codigoModelo.Value = grupoD200.Key.Model;
                _codigoSituacao.Value = grupoD200.Key.Situacao;
                _serie.Value = grupoD200.Key.SeriesStr;
                _subSerie.Value = grupoD200.Key.SubStr;
                _cfop.Value = grupoD200.Key.Cfop;
                _dataReferencia.Value = grupoD200.Key.DocDate;
                // Example: serials 12, 15 and 20 in one group give NUM_DOC_INI 12 and NUM_DOC_FIM
                // 20.
                _numeroDocumentoInicial.Value = grupoD200.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = grupoD200.Max(c => c.Serial);
                _valorDocumento.Value = grupoD200.Sum(c => c.ValorContabil);
                _valorDesconto.Value = grupoD200.Sum(c => c.DescontoTotalLinha);

                AppendLine(stringBuilder);

                // Children run after the parent line is written, so their lines follow it. Each
                // child sees only this group's movements.
                foreach (IRegistroMovimentoFilho movimentosFilhos in _registrosMovimentos) {
                    movimentosFilhos.Append(stringBuilder, movimentosD200);
                }
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroD200() {
            return _storeContrib
                .Movimentos
                .SomenteModelos(modelosRegistroD200)
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteContribuicaoSocial()
                .SomenteSituacoes(situacoesRegistroD200);
        }

        /// <summary>
        /// Entry point for each establishment. The override reads _estabelecimento, so it must be
        /// set here before grouping. An establishment with no matching movements writes neither
        /// D200 lines nor child lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento) {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
