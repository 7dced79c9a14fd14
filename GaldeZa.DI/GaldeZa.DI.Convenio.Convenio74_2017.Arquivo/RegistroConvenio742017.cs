/*
 * Writes the Convenio 74/2017 block of an output file by running its records in order while
 * passing a running line counter along. The list is built once in the constructor and holds one
 * BlocoConvenio742017 record.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Convenio.Convenio74_2017.Arquivo
{
    internal class RegistroConvenio742017 : IBlocoArquivo
    {
        private readonly IConvenio742017Store _convenio742017Store;
        private readonly List<IRegistros> _registros;

        public RegistroConvenio742017(IConvenio742017Store convenio742017Store)
        {
            _convenio742017Store = convenio742017Store;
            _registros = new List<IRegistros>();

            AdicionarRegistros();
        }

        private void AdicionarRegistros()
        {
            _registros.Add(new BlocoConvenio742017(_convenio742017Store));
        }

        /// <summary>
        /// The counter starts at 0. Each record receives the current count, appends its text, and
        /// the count it leaves becomes the next record's start. For example, if the first record
        /// leaves 5, the second starts from 5.
        /// </summary>
        public void AppendBlock(IStringBuilder stringBuilder)
        {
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
