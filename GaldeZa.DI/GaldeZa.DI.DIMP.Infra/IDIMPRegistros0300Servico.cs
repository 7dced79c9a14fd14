/*
 * Incluir takes one DIMPRegistro0300, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0300Servico
    {
        
        void Incluir(DIMPRegistro0300 registro);
        void IncluirEmLote(DIMPRegistro0300[] registros);
        void Atualizar(DIMPRegistro0300[] registros);
        void Remover(DIMPRegistro0300[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
