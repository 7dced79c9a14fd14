/*
 * Incluir takes one DIMPRegistro0005, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0005Servico
    {        
        void Incluir(DIMPRegistro0005 registro);
        void IncluirEmLote(DIMPRegistro0005[] registros);
        void Atualizar(DIMPRegistro0005[] registros);
        void Remover(DIMPRegistro0005[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
