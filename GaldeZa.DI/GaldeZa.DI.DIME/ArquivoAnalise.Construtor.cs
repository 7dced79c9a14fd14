/*
 * Keeps the IDimeStore given to the constructor in a read-only field, set once per instance.
 */
using System.Xml.Schema;
using GaldeZa.Dominio.Nfe;
using TaxOne.Infra.Repositorios.Dados;

namespace GaldeZa.DI.DIME
{
    public partial class ArquivoAnalise
    {
        private readonly IDimeStore _dimeStore;
        /// <summary>
        /// Starts at zero, since the constructor does not set it.
        /// </summary>
        private int _seq;
        public ArquivoAnalise(IDimeStore dimeStore)
        {
            _dimeStore = dimeStore;
        }
    }
}
