/*
 * Groups the record writers of the file and writes them in sequence, passing a running counter
 * from one to the next. The list holds one BlocoConvenio2012017, built from the store passed to
 * the constructor.
 */
using System.Collections.Generic;
using GaldeZa.DI.Convenio.Convenio201_2017.Arquivo;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Convenio.Convenio201_2017.Arquivo
{
    internal class RegistroConvenio2012017 : IBlocoArquivo
    {
        private readonly IConvenio2012017Store _convenio2012017Store;
        private readonly List<IRegistros> _registros;

        public RegistroConvenio2012017(IConvenio2012017Store convenio2012017Store)
        {
            _convenio2012017Store = convenio2012017Store;
            _registros = new List<IRegistros>();
            AdicionarRegistros();
        }

        private void AdicionarRegistros()
        {
            _registros.Add(new BlocoConvenio2012017(_convenio2012017Store));
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            // The counter starts at zero. Each record receives the value left by the previous one,
            // and its updated Contador is then carried forward, so records added in
            // AdicionarRegistros share one continuous count in list order.
            var contador = 0;
            foreach (var registro in _registros)
            {
                registro.Contador = contador;
                registro.Append(stringBuilder);
                contador = registro.Contador;
            }
        }
    }
}
