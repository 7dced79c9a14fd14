/*
 * Builds E140 lines that summarise documents rather than listing each one. Movements whose model
 * is in a fixed list are grouped by municipality, model, series, date, operation, account, CFOP
 * and rate. Each group becomes one line with the lowest and highest serials, a count of cancelled
 * movements and summed amounts, and the group is then passed to the child records. The field
 * objects are reused across lines and all 18 are reassigned on each pass before AppendLine.
 * RegistroFilhos must be set before Append.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
     public class RegistroE140 : Registro, IRegistroMovimentoPai
     {
          #region Campos

        /// <summary>
        /// Supplies the movements and the operation natures looked up for COP.
        /// </summary>
        private readonly IStoreSef _storeSef;
        private readonly Numerico _codigoMunicipioServico = new Numerico("COD_MUN_SERV", 7, true, false, 0);
          private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2, false, false, null);
          private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 1, true, false, 0);
          private readonly Alpha _serieDocumento = new Alpha("SER", 3, false, false, null);
          private readonly Numerico _subserieDocumento = new Numerico("SUB", 2, true, false, 0);
          private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 9, true, false, 0);
          private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_FIN", 9, true, false, 0);
          private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
          private readonly Alpha _codigoOperacaoPrestacao = new Alpha("COP", 4, false, false, null);
          private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12, false, false, null);
          private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
          private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
          private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
          private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, false, false, 2);
          private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
          private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
          private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
          private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9, false, false, null);

        #endregion Campos

        /// <summary>
        /// Model codes passed to SomenteModelos to pick the movements summarised here.
        /// </summary>
        private static readonly string[] ModelosRegistroE140 = { "13", "14", "15", "16", "30" };

        public RegistroE140(IStoreSef storeSef)
            : base("E140")
          {
              _storeSef = storeSef;
            AddField();
        }

          /// <summary>
          /// Registers the 18 field objects in this sequence; a new field also needs an assignment
          /// in Append.
          /// </summary>
          private void AddField()
        {
            AddField(_codigoMunicipioServico);
            AddField(_codigoModeloDocumento);
            AddField(_quantidadeDocumentosCancelados);
            AddField(_serieDocumento);
            AddField(_subserieDocumento);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_dataDocumento);
            AddField(_codigoOperacaoPrestacao);
            AddField(_numeroLancamentoContabil);
            AddField(_valorContabil);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_codigoInformacaoObservacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // The key carries no document identity, so every movement on the same date that shares
            // these values lands in one line, however many documents it spans.
            foreach (var movimentoAgrupado in ObterMovimentosRegistroE140().GroupBy(c => new
                {
                    c.CodigoIbgeMunicipio,
                    c.Model,
                    c.SeriesStr,
                    c.SubStr,
                    c.DocDoc,
                    c.Utilizacao,
                    c.AccountCode,
                    c.Cfop,
                    c.AliqIcms
                }))
            {
                _codigoMunicipioServico.Value = movimentoAgrupado.Key.CodigoIbgeMunicipio;
                _codigoModeloDocumento.Value = movimentoAgrupado.Key.Model;
                // Counts only the movements that SomenteCancelados keeps. The range and sums below
                // still run over the whole group, cancelled movements included.
                _quantidadeDocumentosCancelados.Value = movimentoAgrupado.SomenteCancelados().Count();
                _serieDocumento.Value = movimentoAgrupado.Key.SeriesStr;
                // Unlike E120, the sub-series is written as it stands even when empty.
                _subserieDocumento.Value = movimentoAgrupado.Key.SubStr;
                // Serials 101, 102 and 105 in one group give NUM_DOC_INI 101 and NUM_DOC_FIN 105;
                // the gap is not reported.
                _numeroDocumentoInicial.Value = movimentoAgrupado.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = movimentoAgrupado.Max(c => c.Serial);
                _dataDocumento.Value = movimentoAgrupado.Key.DocDoc;
                // First throws InvalidOperationException when no operation nature matches
                // Utilizacao, ending Append partway through.
                _codigoOperacaoPrestacao.Value = _storeSef.NaturezasOperacoes.First(c => c.Codigo == movimentoAgrupado.Key.Utilizacao).ClasseOperacao;
                _numeroLancamentoContabil.Value = movimentoAgrupado.Key.AccountCode;
                _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _valorBaseCalculoIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                // The rate comes straight from the key, so 0 is written as 0 rather than null as
                // in E120.
                _aliquotaIcms.Value = movimentoAgrupado.Key.AliqIcms;
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                _valorOperacoesIsentasNaoTributadasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasOperacoesIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
                // Taken from the first movement of the group in source order.
                _codigoInformacaoObservacao.Value = movimentoAgrupado.First().Oberservacao;

                AppendLine(stringBuilder);
                // The children receive the same group that produced this line.
                RegistroFilhos.Append(stringBuilder, movimentoAgrupado);
            }

        }

        private IEnumerable<Movimento> ObterMovimentosRegistroE140() 
        {
	    return _storeSef.Movimentos.SomenteModelos(ModelosRegistroE140);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
     }
}
