/*
 * Incluir takes one DIMPRegistro0600, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0600Servico
    {
        void Incluir(DIMPRegistro0600 registros);
        void IncluirEmLote(DIMPRegistro0600[] registros);
        void Atualizar(DIMPRegistro0600[] registros);
        void Remover(DIMPRegistro0600[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
