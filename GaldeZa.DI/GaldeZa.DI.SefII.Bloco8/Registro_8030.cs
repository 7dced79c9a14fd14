/*
 * Totals the store's non-cancelled movements of models 01, 04 and 55 into one 8030 line per
 * distinct combination of model, CFOP and municipality code. Each line carries the summed
 * accounting, ISS and ICMS values and the accounting value split into entries and exits. It also
 * carries an added value, which is exits minus entries, floored at zero. The shared field objects
 * are overwritten on each pass and written out before the next group is processed.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8030 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _indTotalizacao = new Numerico("IND_TOT", 1, true);
        private readonly Numerico _indOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _detalhamentoOperacao = new Numerico("IND_DET", 1, true);
        private readonly Numerico _codMunicipio = new Numerico("COD_MUN", 7, true);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT_MUN", 1, false, scale: 2);
        private readonly Numerico _valorIss = new Numerico("VL_OP_ISS_MUN", 1, false, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_ST_MUN", 1, false, scale: 2);
        private readonly Numerico _valorContabilEntradas = new Numerico("VL_TE_MUN", 1, false, scale: 2);
        private readonly Numerico _valorContabilSaidas = new Numerico("VL_TS_MUN", 1, false, scale: 2);
        private readonly Numerico _valorAdcionado = new Numerico("VL_AD_MUN", 1, false, scale: 2);

        public Registro8030(IStoreSef storeSef) : base("8030")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_indTotalizacao);
            AddField<Numerico>(_indOperacao);
            AddField<Numerico>(_detalhamentoOperacao);
            AddField<Numerico>(_codMunicipio);
            AddField<Numerico>(_valorContabil);
            AddField<Numerico>(_valorIss);
            AddField<Numerico>(_valorIcms);
            AddField<Numerico>(_valorContabilEntradas);
            AddField<Numerico>(_valorContabilSaidas);
            AddField<Numerico>(_valorAdcionado);
        }

        /// <summary>
        /// Reads its movements from the store through ObterModelosRegistro8030 instead of using the
        /// movimentos argument, so the list the parent passes in does not affect these lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var modelosRegistro8030 = ObterModelosRegistro8030().ToList();

            // Model is part of the key but not an output field. Movements with the same CFOP and
            // municipality but different models therefore give separate lines with the same
            // COD_MUN.
            var groupingMovimentoByModeloAndCfopAndCodigoIbvgeMunicipio = modelosRegistro8030.GroupBy(c => new { c.ObjType, c.Cfop, c.CodigoIbgeMunicipio });

            foreach (var grouping in groupingMovimentoByModeloAndCfopAndCodigoIbvgeMunicipio)
            {
                // IND_OPER is taken from the first movement of the group only. COD_MUN is the same
                // for every member because it is part of the key.
                var movimento = grouping.First();

                _indTotalizacao.Value = 0;//Consolidar por municipio destino e aliquota. Isso nao existe no sef, nao fazemos consolidacao
                _indOperacao.Value = movimento.IndicadorOperacao;
                _detalhamentoOperacao.Value = 0m;
                _codMunicipio.Value = movimento.CodigoIbgeMunicipio;

                _valorContabil.Value = grouping.Sum(c => c.ValorContabil); 
                _valorIss.Value = grouping.Sum(c => c.ValorIss);
                _valorIcms.Value = grouping.Sum(c => c.ValorIcms);
                _valorContabilEntradas.Value = grouping.SomenteEntradas().Sum(c => c.ValorContabil);
                _valorContabilSaidas.Value = grouping.SomenteSaidas().Sum(c => c.ValorContabil);

                // Example: exits of 1500.00 and entries of 1000.00 give 500.00. Exits of 800.00
                // and entries of 1200.00 give -400.00, which the next line turns into 0.
                decimal valorAdicionadoValue = (decimal)_valorContabilSaidas.Value - (decimal)_valorContabilEntradas.Value;
                _valorAdcionado.Value = valorAdicionadoValue < 0 ? 0 : valorAdicionadoValue;

                AppendLine(stringBuilder);
            }

        }

        /// <summary>
        /// Passes the store's movements through SomenteNaoCancelados and then through
        /// SomenteModelos with ModelosRegistro8030, before any grouping happens.
        /// </summary>
        private IEnumerable<Movimento> ObterModelosRegistro8030()
        {
            var movimentoNF = _storeSef.Movimentos.SomenteNaoCancelados().SomenteModelos(ModelosRegistro8030);

            return movimentoNF;
        }

        //1-NF 55-NFe 04-NFSC 57-CTe 21-NFST 08-CTST 22-NFAG 26-CTAG 24-NFCOM 63-CTeOS
        private static readonly string[] ModelosRegistro8030 = { "01", "04", "55" };
    }
}
