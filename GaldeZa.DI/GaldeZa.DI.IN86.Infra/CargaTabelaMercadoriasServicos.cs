/*
 * Builds the goods and services auxiliary table from the loaded movements. Movements of ignored
 * service models are dropped, and the rest are grouped by item code and description. Each distinct
 * pair becomes one row, dated with the period's final date, with its description passed through
 * SubstringInicioAte(45).
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.IN86.Infra {
    public class CargaTabelaMercadoriasServicos : ICargaTabelaMercadoriasServicos {
        private readonly IN86Apuracao _iN86Apuracao;
        private readonly ICargaDeDados _cargaDeDados;
        private readonly IItemRepository _itemRepository;

        public CargaTabelaMercadoriasServicos(IN86Apuracao iN86Apuracao, ICargaDeDados cargaDeDados = null) {
            _iN86Apuracao = iN86Apuracao;
            // Without an injected loader, one is built from the same apuracao, so the rows and the
            // movements describe the same entity and period.
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(iN86Apuracao);
            _itemRepository = new ItemRepository();
        }

        /// <summary>
        /// Runs lazily: Movimentos is read only when the result is enumerated. Because the key
        /// holds both code and description, an item that appears with two descriptions yields two
        /// rows with the same code.
        /// </summary>
        public IEnumerable<Arquivo_4_9_5_TabelaMercadoriasServicos> ObterTabelasMercadoriasServicos() {
            var produtos = _cargaDeDados.Movimentos
                .Where(c => !IN86Extension.ModelosServicoIgnorados.Contains(c.Model))
                .GroupBy(c => new { c.Item, c.Descridao })
                .Select(c => new { Codigo = c.Key.Item, Descricao = c.Key.Descridao });

            foreach (var item in produtos) {
                yield return new Arquivo_4_9_5_TabelaMercadoriasServicos() {
                    DataDeAtualizacao = _iN86Apuracao.DataFinal,
                    CodigoDoProduto = item.Codigo.ToString(),
                    Descricao = item.Descricao.SubstringInicioAte(45)
                };
            }
        }
    }
}
