/*
 * Incluir takes one DIMPRegistro1600, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1600Servico
    {
        void Incluir(DIMPRegistro1600 registro);
        void IncluirEmLote(DIMPRegistro1600[] registros);
        void Atualizar(DIMPRegistro1600[] registros);
        void Remover(DIMPRegistro1600[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
