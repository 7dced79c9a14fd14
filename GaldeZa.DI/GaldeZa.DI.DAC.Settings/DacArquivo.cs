/*
 * Produces the DAC file: it loads the movement through the injected parameter, adds a block built
 * from that parameter, and names the file after the start date and the document number before the
 * base class writes it.
 */
using GaldeZa.DI.DAC.Registros;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAC.Settings
{
    public class DacArquivo : DacEncoding
    {
        private readonly IParametroDac _parametroDac;

        public DacArquivo(IParametroDac parametro) : base("dac")
        {
            if (parametro == null)
            {
                throw new System.ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            _parametroDac = parametro;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            _parametroDac.LoadMovimento();
            AddBloco(new BlocoDac(_parametroDac));
            cnpjOrCpf = _parametroDac.DataInicio.ToString().SomenteNumeros() + cnpjOrCpf.SomenteNumeros();
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
