/*
 * Include, update and remove operations for a DIMPEscrituracao, each taking one whole object per
 * call.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPEscrituracaoServico
    {
        void Incluir(DIMPEscrituracao escrituracao);
        void Atualizar(DIMPEscrituracao escrituracao);
        void Remover(DIMPEscrituracao escrituracao);
    }
} 
