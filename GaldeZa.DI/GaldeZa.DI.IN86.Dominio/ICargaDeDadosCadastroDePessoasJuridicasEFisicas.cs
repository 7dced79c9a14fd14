/*
 * Loader for the 4.9.1 register records. Callers get an IEnumerable, not a list, so they should
 * not assume the results are materialised.
 */
using System.Collections.Generic;
using GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares;

namespace GaldeZa.DI.IN86.Dominio
{
    public interface ICargaDeDadosCadastroDePessoasJuridicasEFisicas
    {
        IEnumerable<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas> ObterCadastroDePessoasJuridicasEFisicas();
    }
}
