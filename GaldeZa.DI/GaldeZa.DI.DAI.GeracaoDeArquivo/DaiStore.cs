/*
 * Holds the data the DAI records read. On construction it loads the registration's details, then
 * fetches the entity and derives its person-type and head-office indicators.
 */
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    internal class DaiStore: IDaiStore
    {
        private const int PESSOA_FISICA = 1;
        private const int PESSOA_JURIDICA = 2;
        
        private const int  MATRIZ = 1;
        private const int FILIAL = 2;
        public Entidade Entidade { get; set; }
        public int IndPessoaJuridicaFisica { get; set; }
        public int IndMatrizFilial { get; set; }
        public DaiSpCadastro DaiSpCadastro { get; set; }

        public DaiStore(DaiSpCadastro daiSpCadastro)
        {
            DaiSpCadastro = daiSpCadastro;
            CarregarRegistros();
            CarregarEntidade();
        }

        private void CarregarRegistros()
        {
            DaiSpCadastro.CarregarDaiSpDetalhes();
        }

        private void CarregarEntidade()
        {
            // The entity is fetched by the registration's EntidadeId.
            Entidade = DBGaldeZa.GetByKey<Entidade>(DaiSpCadastro.EntidadeId);

            // A null or empty CNPJ marks a natural person (1); any CNPJ marks a legal entity (2).
            if (string.IsNullOrEmpty(Entidade.CNPJ))
            {
                IndPessoaJuridicaFisica = PESSOA_FISICA;
            }
            else
            {
                IndPessoaJuridicaFisica = PESSOA_JURIDICA;
            }

            // An entity whose consolidating head office is itself is the head office (1); any
            // other is a branch (2).
            if (Entidade.MatrizConsolidadora == Entidade.ID)
            {
                IndMatrizFilial = MATRIZ;
            }
            else
            {
                IndMatrizFilial = FILIAL;
            }
        }
    }
}
