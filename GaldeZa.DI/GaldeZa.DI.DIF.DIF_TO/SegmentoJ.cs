/*
 * Builds one J segment line per call, holding the opening and closing stock totals of the store's
 * current establishment for the reference period. Append reads everything from the store: the
 * establishment's IE without symbols, DataReferencia, and the EstoqueIncialAtual and
 * EstoqueFinalAtual inventories. The movimentos argument feeds no field. Each inventory is split
 * by CodPropriedade into taxed, non-taxed and substitution totals.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoJ : RegistroDifTo, IRegistroMovimentoGia
    {
        private readonly IDifToStore _difToStore;

        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("InscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly NumericoDifTo _estoqueInicialTributado = new NumericoDifTo("EstoqueInicialTributado", 14, true, true, 2);
        private readonly NumericoDifTo _estoqueInicialNaoTributado = new NumericoDifTo("EstoqueInicialNaoTributado", 14, true, true, 2);
        private readonly NumericoDifTo _estoqueInicialSubstituicao = new NumericoDifTo("EstoqueInicialSubstituicao", 14, true, true, 2);
        private readonly NumericoDifTo _estoqueFinalTributado = new NumericoDifTo("EstoqueFinalTributado", 14, true, true, 2);
        private readonly NumericoDifTo _estoqueFinalNaoTributado = new NumericoDifTo("EstoqueFinalNaoTributado", 14, true, true, 2);
        private readonly NumericoDifTo _estoqueFinalSubstituicao = new NumericoDifTo("EstoqueFinalSubstituicao", 14, true, true, 2);


        public SegmentoJ(IDifToStore difToStore) : base("J")
        {
            _difToStore = difToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_estoqueInicialTributado);
            AddField(_estoqueInicialNaoTributado);
            AddField(_estoqueInicialSubstituicao);
            AddField(_estoqueFinalTributado);
            AddField(_estoqueFinalNaoTributado);
            AddField(_estoqueFinalSubstituicao);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var dif = _difToStore.Entidade;
            var inventarioInicial = _difToStore.EstoqueIncialAtual;
            var inventarioFinal = _difToStore.EstoqueFinalAtual;

            _inscricaoEstadual.Value = _difToStore.Estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            // Example for either inventory: items with CodPropriedade "1" having BaseIcms 100,
            // BaseIcmsIsentas 20, BaseIcmsOutras 5 and BaseIcmsSt 10, plus a "2" item with
            // ValorIcms 30, give taxed 100, non-taxed 30 + 20 + 5 = 55, and substitution 10.
            _estoqueInicialTributado.Value = inventarioInicial.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcms);
            // Non-taxed mixes two sources: ValorIcms of items with code "2", and the exempt and
            // other bases of items with code "1". Items with any other code count in no total.
            _estoqueInicialNaoTributado.Value = inventarioInicial.Where(c => c.CodPropriedade == "2").Sum(c => c.ValorIcms)
                                                + inventarioInicial.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsIsentas)
                                                + inventarioInicial.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsOutras);
            _estoqueInicialSubstituicao.Value = inventarioInicial.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsSt);

            // The closing totals apply the same rules to the final inventory. An empty inventory
            // yields zero in every total, because Sum over no elements is 0.
            _estoqueFinalTributado.Value = inventarioFinal.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcms);
            _estoqueFinalNaoTributado.Value = inventarioFinal.Where(c => c.CodPropriedade == "2").Sum(c => c.ValorIcms)
                                              + inventarioFinal.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsIsentas)
                                              + inventarioFinal.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsOutras);
            _estoqueFinalSubstituicao.Value = inventarioFinal.Where(c => c.CodPropriedade == "1").Sum(c => c.BaseIcmsSt);

            AppendLine(stringBuilder);
        }
    }
}
