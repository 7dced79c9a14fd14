/*
 * Incluir takes one DIMPRegistro1100, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1100Servico
    {
        
        void Incluir(DIMPRegistro1100 registro);
        void IncluirEmLote(DIMPRegistro1100[] registros);
        void Atualizar(DIMPRegistro1100[] registros);
        void Remover(DIMPRegistro1100[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
