/*
 * Incluir takes one DIMPRegistro1500, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1500Servico
    {
        void Incluir(DIMPRegistro1500 registro);
        void IncluirEmLote(DIMPRegistro1500[] registros);
        void Atualizar(DIMPRegistro1500[] registros);
        void Remover(DIMPRegistro1500[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
