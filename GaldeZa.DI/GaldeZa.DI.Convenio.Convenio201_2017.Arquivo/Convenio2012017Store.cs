/*
 * Holds the selected period for the file writers and loads it on construction by calling
 * ObterConveniosDoPeriodo and then ObterEntidade, so consumers receive a period that is already
 * populated.
 */
using GaldeZa.DI.Convenio.Convenio201_2017.Arquivo;
using GaldeZa.Infra.Sbo.Produtos;

namespace GaldeZa.DI.Convenio.Convenio201_2017.Arquivo
{
    public class Convenio2012017Store : IConvenio2012017Store
    {
        private readonly TodosOsProdutosDoSap _todosOsProdutosDoSap;
        public Convenio2012017Pariodo Convenio2012017Pariodo { get; set; }
        public Convenio2012017Store(Convenio2012017Pariodo convenio2012017Pariodo)
        {
            _todosOsProdutosDoSap = Ecf.UI.AppExtentions.Resolve<TodosOsProdutosDoSap>(this);
            
            Convenio2012017Pariodo = convenio2012017Pariodo;
            
            // These calls run inside the constructor, so every store instance holds a period that
            // has been loaded once. Loading again means building a new store or calling these
            // methods directly.
            Convenio2012017Pariodo.ObterConveniosDoPeriodo();
            Convenio2012017Pariodo.ObterEntidade();
        }
    }
}
