/*
 * Incluir takes one DIMPRegistro0100, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0100Servico
    {
        
        void Incluir(DIMPRegistro0100 registro);
        void IncluirEmLote(DIMPRegistro0100[] registros);
        void Atualizar(DIMPRegistro0100[] registros);
        void Remover(DIMPRegistro0100[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
