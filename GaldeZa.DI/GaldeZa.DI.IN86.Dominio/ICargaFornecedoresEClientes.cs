/*
 * Loader for the 4.2.1 register. Unlike the other loaders, it returns a List, so the results are
 * materialised.
 */
using System.Collections.Generic;
using GaldeZa.DI.IN86.Dominio.Registros_4_2_ArquivosFornecedoresEClientes;

namespace GaldeZa.DI.IN86.Dominio
{
    public interface ICargaFornecedoresEClientes
    {
        List<Arquivo_4_2_1_FornecedoresEClientes> ObterArquivosFornecedoresEClientes();
    }
}
