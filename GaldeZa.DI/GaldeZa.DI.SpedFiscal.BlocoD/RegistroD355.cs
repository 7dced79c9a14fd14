/*
 * Writes D355 lines that describe Z reductions. The movements passed in are kept to the listed
 * models, grouped by ReducaoZId, and each group is matched against the store's reductions by
 * Codigo. Every value on the line comes from the matched reduction rather than from the movements,
 * so the movements only decide which reductions appear and in what order.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.DI.Sped.Extentions;

    public class RegistroD355 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData _dataMovimento = new NumericoData("DT_DOC", true);
        private readonly Numerico _contadorReinicioOperacao = new Numerico("CRO", 3, true, false, 0);
        private readonly Numerico _contadorReducaoZ = new Numerico("CRZ", 6, true, false, 0);
        private readonly Numerico _numeroCooFinal = new Numerico("NUM_COO_FIN", 6, true, false, 0);
        private readonly Numerico _granTotalFim = new Numerico("GT_FIN", 18, true, false, 2);
        private readonly Numerico _vendaTotalBruta = new Numerico("VL_BRT", 18, true, false, 2);

        private static readonly string[] ModelosRegistroD355 = { "2E", "13", "14", "15", "16" };

        public RegistroD355(IFiscalStore fiscalStore) : base("D355")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields() {
            AddField(_dataMovimento);
            AddField(_contadorReinicioOperacao);
            AddField(_contadorReducaoZ);
            AddField(_numeroCooFinal);
            AddField(_granTotalFim);
            AddField(_vendaTotalBruta);
        }

        public void Append( IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            var movimentosAgrupadosReducaoZ = movimentos
                .SomenteModelos(ModelosRegistroD355)
                .GroupBy(c => new {c.ReducaoZId});

            // Example: movements with ReducaoZId 5, 5 and 7 form two groups. If the store holds
            // reductions coded 5 and 8, one line is written for 5 and nothing for 7. A reduction
            // Codigo repeated in the store yields one line per copy.
            foreach (var movimento in movimentosAgrupadosReducaoZ)
            {
                foreach (var reducao in _fiscalStore.ReducoesZ.Where(c => c.Codigo == movimento.Key.ReducaoZId))
                {
                    _dataMovimento.Value = reducao.DataEmissao;
                    _contadorReinicioOperacao.Value = reducao.CooReinicio;
                    _contadorReducaoZ.Value = reducao.ContadorReducao;
                    _numeroCooFinal.Value = reducao.CooFinal;
                    _granTotalFim.Value = reducao.GranTotalFinal;
                    _vendaTotalBruta.Value = reducao.VendaBruta;
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
