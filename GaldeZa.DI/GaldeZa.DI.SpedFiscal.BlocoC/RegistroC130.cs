/*
 * Writes one C130 line per document in the movement list when that document has service items or
 * withheld ISS, IRRF or INSS. Movements are grouped by object type and entry. The service value
 * comes from service items only, while every base and tax total sums all items of the document.
 * The field values are overwritten for each document just before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// ISSQN, IRRF e Previdência Social Referente à Prestação do Serviço.
    /// </summary>
    public class RegistroC130 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly IFiscalStore _contribStore;
        private readonly Numerico _valorServicos = new Numerico("VL_SERV_NT", 18, true, false, 2);
        private readonly Numerico _valorBaseIssqn = new Numerico("VL_BC_ISSQN ", 18, true, false, 2);
        private readonly Numerico _valorIssqn = new Numerico("VL_ISSQN", 18, true, false, 2);
        private readonly Numerico _valoBaseIrrf = new Numerico("VL_BC_IRRF", 18, true, false, 2);
        private readonly Numerico _valorIrrf = new Numerico("VL_ IRRF", 18, true, false, 2);
        private readonly Numerico _valorBasePrevidencia = new Numerico("VL_BC_PREV", 18, true, false, 2);
        private readonly Numerico _valorPrevidencia = new Numerico("VL_ PREV", 1, true, false, 2);
        #endregion

        #region Constructor
        public RegistroC130(IFiscalStore contribStore)
            : base("C130")
        {
            _contribStore = contribStore;
            AddFields();
        }
        #endregion

        private void AddFields()
        {
            AddField(_valorServicos);
            AddField(_valorBaseIssqn);
            AddField(_valorIssqn);
            AddField(_valoBaseIrrf);
            AddField(_valorIrrf);
            AddField(_valorBasePrevidencia);
            AddField(_valorPrevidencia);
        }

        /// <summary>Uma linha por documento com serviço, ISSQN, IRRF ou previdência retidos.</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var documento in movimentos.GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                var servicos = documento.Where(c => c.ItemServico).ToList();
                // A document is skipped only when it has no service item and every item has zero
                // ISS, IRRF and INSS withheld. A document with one service item and all taxes at
                // zero still writes a line with zero totals.
                if (servicos.Count == 0 && documento.All(c => c.ValorIss == 0 && c.ValorIRRF == 0 && c.ValorINSSRF == 0))
                    continue;

                // Only service items count toward VL_SERV_NT. For example, a 100 service item and
                // a 50 goods item give 100.
                _valorServicos.Value = servicos.Sum(c => c.ValorMercadoria);
                // The bases and taxes from here on sum over all items of the document, including
                // non-service ones.
                _valorBaseIssqn.Value = documento.Sum(c => c.ValorBaseIss);
                _valorIssqn.Value = documento.Sum(c => c.ValorIss);
                _valoBaseIrrf.Value = documento.Sum(c => c.BaseIRRF);
                _valorIrrf.Value = documento.Sum(c => c.ValorIRRF);
                _valorBasePrevidencia.Value = documento.Sum(c => c.BaseINSSRF);
                _valorPrevidencia.Value = documento.Sum(c => c.ValorINSSRF);

                AppendLine(stringBuilder);
            }
        }
    }
}
