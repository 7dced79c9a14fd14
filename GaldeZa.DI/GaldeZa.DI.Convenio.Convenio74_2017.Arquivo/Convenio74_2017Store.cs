/*
 * Holds the period for export and loads its saved rows and its entity on construction, so the
 * period's Id and EntidadeId must be set first.
 */
using GaldeZa.DI.Convenio.Convenio74_2017;

namespace GaldeZa.DI.Convenio.Convenio74_2017.Arquivo
{
    public class Convenio742017Store : IConvenio742017Store
    {
        public Convenio742017Periodo Convenio742017Periodo { get; set; }

        public Convenio742017Store(Convenio742017Periodo convenio742017Periodo) 
        {
            Convenio742017Periodo = convenio742017Periodo;
            Convenio742017Periodo.ObterConveniosDoPeriodo();
            Convenio742017Periodo.ObterEntidade();
        }
    }
}
