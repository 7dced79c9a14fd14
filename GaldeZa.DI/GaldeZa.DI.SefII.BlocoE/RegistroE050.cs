/*
 * Builds summary lines from the store's model "02" movements. It groups the movements by document
 * attributes and writes one line per group, with counts, the serial range and summed values. After
 * each line, the group is handed to RegistroFilhos, so child lines follow their parent. The store
 * also maps each group's Utilizacao to an operation class.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE050 : Registro, IRegistroMovimentoPai
    {

        /// <summary>
        /// Only movements whose model is in this list, currently just "02", feed these lines.
        /// </summary>
        private static readonly string[] ModelosRegistroE050 = { "02" };
        /// <summary>
        /// Supplies both the movements to summarise and the NaturezasOperacoes lookup used for the
        /// operation code.
        /// </summary>
        private readonly IStoreSef _storeSef;

        private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 1, true, scale: 0);
        private readonly Alpha _serieDocumento = new Alpha("SER", 3);
        private readonly Numerico _subserieDocumento = new Numerico("SUB", 1, true, scale: 0);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 1, true, scale: 0);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_FIN", 1, true, scale: 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoOperacaoPrestacao = new Alpha("COP", 4);
        private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1);
        private readonly Numerico _valorBaseCalculoIcms= new Numerico("VL_BC_ICMS", 1);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1);
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS", 1);
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS", 1);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9);


        public RegistroE050(IStoreSef storeSef) : base("E050")
        {
            _storeSef = storeSef;
            AddField();
        }
        private void AddField()
        {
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
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_codigoInformacaoObservacao);        
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each distinct combination of these nine keys becomes its own output line. Because
            // DocEntry and ObjType are part of the key, movements that share every other attribute
            // but come from different documents still produce separate lines. The enumerator is
            // disposed when the using block ends.
            using (var movimentoAgrupado = ObterMovimentosRegistroE050()
                .GroupBy(c => new
                {
                    c.Model,
                    c.SeriesStr,
                    c.SubStr,
                    c.DocDoc,
                    c.Utilizacao,
                    c.AccountCode,
                    c.Oberservacao,
                    c.ObjType,
                    c.DocEntry
                })
                .GetEnumerator())
            {
                while (movimentoAgrupado.MoveNext())
                {
                    _codigoModeloDocumento.Value = movimentoAgrupado.Current.Key.Model;
                    // Counts only the movements in this group that SomenteCancelados keeps.
                    _quantidadeDocumentosCancelados.Value = movimentoAgrupado.Current.SomenteCancelados().Count();
                    _serieDocumento.Value = movimentoAgrupado.Current.Key.SeriesStr;
                    _subserieDocumento.Value = movimentoAgrupado.Current.Key.SubStr;
                    // The initial and final numbers are the group's lowest and highest Serial
                    // values. For serials 101, 102 and 105, the line shows 101 to 105.
                    _numeroDocumentoInicial.Value = movimentoAgrupado.Current.Min(c => c.Serial);
                    _numeroDocumentoFinal.Value = movimentoAgrupado.Current.Max(c => c.Serial);
                    _dataDocumento.Value = movimentoAgrupado.Current.Key.DocDoc;
                    // First throws InvalidOperationException when no natureza's Codigo equals the
                    // group's Utilizacao, so every Utilizacao that appears needs a matching entry
                    // in the store.
                    _codigoOperacaoPrestacao.Value = _storeSef.NaturezasOperacoes.First(c => c.Codigo == movimentoAgrupado.Current.Key.Utilizacao).ClasseOperacao;
                    _numeroLancamentoContabil.Value = movimentoAgrupado.Current.Key.AccountCode;
                    _codigoInformacaoObservacao.Value = movimentoAgrupado.Current.Key.Oberservacao;
                    // The monetary fields are sums over every movement in the group. For example,
                    // two movements with ValorContabil 100 and 50 give 150.
                    _valorContabil.Value = movimentoAgrupado.Current.Sum(c => c.ValorContabil);
                    _valorBaseCalculoIcms.Value = movimentoAgrupado.Current.Sum(c => c.BaseIcms);
                    _valorIcms.Value = movimentoAgrupado.Current.Sum(c => c.ValorIcms);
                    _valorOperacoesIsentasNaoTributadasIcms.Value = movimentoAgrupado.Current.Sum(c => c.ValorIcsmIsentas);
                    _valorOutrasOperacoesIcms.Value = movimentoAgrupado.Current.Sum(c => c.ValorIcmsOutras);
                    // The parent line is written before its children, and the children receive the
                    // current group as their parent key.
                    AppendLine(stringBuilder);
                    RegistroFilhos.Append(stringBuilder, movimentoAgrupado.Current);
                }
            }
        }

        /// <summary>
        /// Re-reads the store on each call to Append, filtered to the models in
        /// ModelosRegistroE050.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistroE050() =>
                   _storeSef.Movimentos.SomenteModelos(ModelosRegistroE050);

        /// <summary>
        /// Append reads this list once for every group, so it must be assigned before Append runs
        /// whenever there are matching movements.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
