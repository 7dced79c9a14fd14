/*
 * Incluir takes one DIMPRegistro0201, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro0200 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0201Servico
    {
        
        void Incluir(DIMPRegistro0201 registro);
        void IncluirEmLote(DIMPRegistro0201[] registros);
        void Atualizar(DIMPRegistro0201[] registros);
        void Remover(DIMPRegistro0201[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro0200[] registros0200);
    }
}
