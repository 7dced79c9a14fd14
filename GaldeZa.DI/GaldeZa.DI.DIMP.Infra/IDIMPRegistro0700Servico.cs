/*
 * Incluir takes one DIMPRegistro0700, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0700Servico
    {
        void Incluir(DIMPRegistro0700 registro);
        void IncluirEmLote(DIMPRegistro0700[] registros);
        void Atualizar(DIMPRegistro0700[] registros);
        void Remover(DIMPRegistro0700[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
