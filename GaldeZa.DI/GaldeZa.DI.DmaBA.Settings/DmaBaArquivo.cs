/*
 * Builds the DMA-BA output file. The constructor requires an IParametroDmaBA, and CreateFile loads
 * its movements, adds one BlocoDmaBa over it and then lets DmaEncoding write the text.
 */
namespace GaldeZa.DI.DmaBA.Settings
{
    public class DmaBaArquivo : DmaEncoding
    {
        private readonly IParametroDmaBA _parametroDmaBa;

        public DmaBaArquivo(IParametroDmaBA parametro) : base("adma")
        {
            if (parametro == null)
            {
                throw new System.ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }
            _parametroDmaBa = parametro;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Must run before the block is built, because the block reads these movements.
            _parametroDmaBa.LoadMovimento();

            AddBloco(new BlocoDmaBa(_parametroDmaBa));

            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
