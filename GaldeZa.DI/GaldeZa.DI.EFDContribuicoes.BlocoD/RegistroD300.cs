/*
 * Builds D300 summary lines for transport documents of models 13, 14, 15, 16 and 18, read from the
 * injected contribution store. The movements are limited to the first establishment in the parent
 * key, to social contribution movements and to situations 00, 01, 06, 07 and 08. The movements are
 * then grouped. Each group fills the shared field objects with its keys, its Serial range and its
 * summed values. It registers its base with the store under "D300", writes its line and then hands
 * its movements to every child record. Because the field objects are shared, each group's values
 * are only valid until the next group overwrites them.
 */
using System.Linq;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Contrib.Store;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;


namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    /// <summary>
    /// 2.7.27 - Registro D300: Resumo dos Documentos de Transporte (códigos 13, 14, 15, 16 e 18)
    /// </summary>

    public class RegistroD300 : Registro
    {
        /// <summary>
        /// Supplies the movements to summarize and receives each group's base through
        /// ConsiderarBaseApuracao.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false);
        private readonly Numerico _numeroDocumentoInicial = new Numerico("NUM_DOC_INI", 6, true);
        private readonly Numerico _numeroDocumentoFinal = new Numerico("NUM_DOC_INI", 6, true);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true);
        private readonly NumericoData _dataReferencia = new NumericoData("DT_REF", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Numerico _cstPis = new Numerico("CST_PIS", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _cstCofins = new Numerico("CST_COFINS", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60);
        /// <summary>
        /// Movements whose model is not in this list are dropped by SomenteModelos, for example a
        /// model "57".
        /// </summary>
        private static readonly string[] modelosRegistroD300 = { "13", "14", "15", "16", "18" };
        /// <summary>
        /// Situation codes accepted by SomenteSituacoes. Movements in any other situation are not
        /// summarized.
        /// </summary>
        private static readonly string[] situacoesRegistroD300 = { "00", "01", "06", "07", "08" };

        public RegistroD300(IContribStore storeContrib) : base("D300")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumentoInicial);
            AddField(_numeroDocumentoFinal);
            AddField(_cfop);
            AddField(_dataReferencia);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_cstPis);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_contaAnalitica);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // Only the first establishment found in the parent key is used to filter the
            // movements.
            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();
            var movimentos = _storeContrib
                .Movimentos
                .SomenteModelos(modelosRegistroD300)
                .SomenteEstabelecimento(estabelecimento)
                .SomenteContribuicaoSocial()
                .SomenteSituacoes(situacoesRegistroD300);


            // Each distinct combination of these ten keys gives exactly one D300 line. Because
            // DocLanc is a key, documents from different dates never share a line.
            var agrupamento = from c in movimentos

                group c by new
                {
                    c.Model,
                    c.SeriesStr,
                    c.SubStr,
                    c.CFOP,
                    c.DocLanc,
                    c.CstPis,
                    c.CstCOFINS,
                    c.AliqPIS,
                    c.AliqCOFINS,
                    c.AccountCode
                };
            foreach (var item in agrupamento)
            {
                _codigoModelo.Value = item.Key.Model;
                _serie.Value = item.Key.SeriesStr;
                _subSerie.Value = item.Key.SubStr;
                _cfop.Value = item.Key.CFOP;
                _dataReferencia.Value = item.Key.DocLanc;

                _cstPis.Value = item.Key.CstPis;

                _aliquotaPis.Value = item.Key.AliqPIS;


                _cstCofins.Value = item.Key.CstCOFINS;
                _aliquotaCofins.Value = item.Key.AliqCOFINS;

                _contaAnalitica.Value = item.Key.AccountCode;

                // Two movements with equal keys and Serial 10 and 15 yield an initial number of 10
                // and a final number of 15.
                _numeroDocumentoInicial.Value = item.Min(c => c.Serial);
                _numeroDocumentoFinal.Value = item.Max(c => c.Serial);

                _valorDocumento.Value = item.Sum(c => c.ValorContabil);
                _valorDesconto.Value = item.Sum(c => c.DescontoTotalLinha());

                // The PIS base is summed from the BasePisSomada helper, while the COFINS base
                // below sums the BaseCOFINS property directly.
                _basePis.Value = item.Sum(c => c.BasePisSomada());
                _valorPis.Value = item.Sum(c => c.ValorPIS);

                _baseCofins.Value = item.Sum(c => c.BaseCOFINS);
                _valorCofins.Value = item.Sum(c => c.ValorCOFINS);

                // The store builds a movement from the whole group and records it under "D300", so
                // each summarized group is reported to the store once.
                var agrupamentoBase = _storeContrib.ObterMovimentoDeAgrupamento(item);

                _storeContrib.ConsiderarBaseApuracao(agrupamentoBase, "D300");

                // The parent line is written before the loop over children, so child lines follow
                // their D300 line in the output.
                AppendLine(stringBuilder);

                // The group is materialized once so that every child receives the same list
                // without re-enumerating the grouping.
                var movimentosRegistroPai = item.ToList();

                // The list is not an object array, so it arrives as the single element of each
                // child's chaveRegistroSuperior.
                foreach (var registro in Registros)
                    registro.Append(stringBuilder, movimentosRegistroPai);

            }
        }

    }
}
