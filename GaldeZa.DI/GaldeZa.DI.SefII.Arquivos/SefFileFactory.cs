/*
 * Picks the Arquivo subclass that matches the store's ConteudoArquivo and passes the same store to
 * it. This keeps the choice in step with the content checks in EdocArquivo, LaIcmsArquivo and
 * LancamentoControleFiscais.
 */
namespace GaldeZa.DI.SefII.Arquivos
{
    public class SefFileFactory
    {
        private readonly IStoreSef _storeSef;

        /// <summary>
        /// The store is not checked for null here; a null store fails only when Create reads
        /// ConteudoArquivo.
        /// </summary>
        public SefFileFactory( IStoreSef storeSef )
        {
            _storeSef = storeSef;
        }

        public Sped.Arquivo Create()
        {
            switch ( _storeSef.ConteudoArquivo )
            {
                case TabelaExternas.ConteudoArquivoSefEnum.LivroDeRegistroDoInventario :
                    return new LaInventarioArquivo( _storeSef );

                case TabelaExternas.ConteudoArquivoSefEnum.ControlesFiscais :
                    return new LancamentoControleFiscais( _storeSef );

                case TabelaExternas.ConteudoArquivoSefEnum.ExtratoDocumentosFiscais :
                    return new EdocArquivo( _storeSef );

                case TabelaExternas.ConteudoArquivoSefEnum.ClassificacaoSefii :
                    return new LaIcmsArquivo( _storeSef );

                case TabelaExternas.ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas :
                    return new LaGiaIcmsArquivo( _storeSef );
            }
            // Any content type without a case gives null, which callers must handle.
            return null;
        }

    }
}
