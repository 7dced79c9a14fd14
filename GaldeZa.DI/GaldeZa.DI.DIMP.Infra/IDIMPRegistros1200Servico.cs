/*
 * Incluir takes one DIMPRegistro1200, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1200Servico
    {
        
        void Incluir(DIMPRegistro1200 registro);
        void IncluirEmLote(DIMPRegistro1200[] registros);
        void Atualizar(DIMPRegistro1200[] registros);
        void Remover(DIMPRegistro1200[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
