using System;

namespace GaldeZa.DI.Lcdpr.Layout
{
    using DI.Sped;

    /// <summary>Classe responsável por gerar o arquivo do Lcdpr.
    /// </summary>
    public class LcdprArquivo : Arquivo
    {
        private readonly ILcdprStore _lcdprStore;

        /// <summary>Construtor responsável por criar uma instância do arquivo a partir dos dados do Lcdpr.
        /// </summary>
        public LcdprArquivo(ILcdprStore lcdprStore) : base("Lcdpr", true)
        {
            if (lcdprStore == null)
            {
                throw new ArgumentNullException("lcdprStore", "Parametro não pode ser nulo");
            }
            _lcdprStore = lcdprStore;
        }

        /// <summary>Método responsável por carregar os dados e gerar o arquivo do Lcdpr.
        /// </summary>
        /// <param name="pPath">Caminho aonde será salvo o arquivo.</param>
        /// <returns><see cref="string"/> Valor em forma de <see cref="string"/>, representando o caminho e o nome do arquivo a ser gerado.</returns>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Load runs first so that the store holds the period's data by the time the blocks
            // write it.
            _lcdprStore.Load();
            this.AddBlocos(_lcdprStore);
            return base.CreateFile(pPath,cnpjOrCpf);
        }

        /// <summary>Método responsável por gerar todos os blocos necessários para geração do arquivo do Lcdpr.
        /// </summary>
        private void AddBlocos(ILcdprStore lcdprStore)
        {
            // Blocks are added in output order: block 0, then Q, then 9.
            this.AddBloco(new Bloco0.Bloco0(lcdprStore));
            this.AddBloco(new BlocoQ.BlocoQ(lcdprStore));
            this.AddBloco(new Bloco9.Bloco9(lcdprStore));
        }
    }
}
