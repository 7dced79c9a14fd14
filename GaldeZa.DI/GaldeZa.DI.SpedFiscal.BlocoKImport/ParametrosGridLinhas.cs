/*
 * Carries in one object what the Bloco K grid code works from: the companyDb string, a list of
 * DataTables and a BlocoKPeriodo, all fixed by the constructor. It also holds one settable list
 * per record type, from K200 through K302, for the rows built from that input.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class ParametroLinhasGridsBlocoK
    {
        public string CompanyDb { get; private set; }
        public List<DataTable> FolhaComTodosRegistrosExcel { get; private set; }

        public BlocoKPeriodo BlocoKPeriodo { get; private set; }
        /// <summary>
        /// The three arguments are stored as given, with no null checks, and their setters are
        /// private. The DataTable list is kept by reference, so later changes the caller makes to
        /// it show up here.
        /// </summary>
        public ParametroLinhasGridsBlocoK( string companyDb, List<DataTable> folhaRegistrosDoExcel, BlocoKPeriodo blocoKPeriodo)
        {
            CompanyDb = companyDb;
            FolhaComTodosRegistrosExcel = folhaRegistrosDoExcel;
            BlocoKPeriodo = blocoKPeriodo;
        }
        /// <summary>
        /// Each line list is an auto-property that stays null until something assigns it, so
        /// readers must allow for null.
        /// </summary>
        public IList<BlocoKEstoqueEscriturado> K200LinhasEstoqueEscriturado { get; set; }
        public IList<BlocoKDesmontagemMercadoriaOrigem> K210LinhasDesmontagemMercadoriaOrigem { get; set; }
        public IList<BlocoKDesmontagemMercadoriaDestino> K215LinhasDesmontagemMercadoriaDestino { get; set; }
        public IList<BlocoKOutrasMovimentacoes> K220LinhasOutrasMovimentacoes { get; set; }
        public IList<BlocoKItensProduzidos> K230LinhasItensProduzidos { get; set; }
        public IList<BlocoKInsumosConsumidos> K235LinhasInsumosConsumidos { get; set; }
        public IList<BlocoKIndTerItensProduzidos> K250LinhasIndTerItensProduzidos { get; set; }
        public IList<BlocoKIndTerInsumosConsumidos> K255LinhasIndTerInsumosConsumidos { get; set; }
        public IList<BlocoKReprocessamentoReparoDeProdutoInsumo> K260LinhasReproReparoProdutoInsumo { get; set; }
        public IList<BlocoKReprocessamentoMercadoriaConsumida> K265LinhasReproMercConsumida { get; set; }
        public IList<BlocoKCorrecaoDeApontamentoK270> K270LinhasCorrecaoApontamentoK270 { get; set; }
        public IList<BlocoKCorrecaoDeApontamentoK275> K275LinhasCorrecaoApontamentoK275 { get; set; }
        public IList<BlocoKCorrecaoDeApontamentoEstoqueEscriturado> K280LinhasCorrecaoApontamentoEstoqueEscriturado { get; set; }
        /// <summary>
        /// The K290 and K300 parents sit here next to flat lists of their children (K291, K292,
        /// K301, K302). These flat lists are separate from the child lists each parent object holds
        /// itself.
        /// </summary>
        public IList<BlocoK290ProdConjOrdemDeProducao> K290LinhasprodConjOrdemProducao { get; set; }
        public IList<BlocoK291ProdConjItensProduzidos> K291LinhasProdConjItensProduzidos { get; set; }
        public IList<BlocoK292ProdConjIsnumosConsumidos> K292LinhasProdConjIsnumosConsumidos { get; set; }
        public IList<BlocoK300ProducaoConjuntaPorTerceiros> K300LinhasProducaoConjuntaPorTerceiros { get; set; }
        public IList<BlocoK301ItemProduzido> K301LinhasItemProduzidos { get; set; }
        public IList<BlocoK302InsumoConsumido> K302LinhasInsumosConsumidos { get; set; }




    }

}
