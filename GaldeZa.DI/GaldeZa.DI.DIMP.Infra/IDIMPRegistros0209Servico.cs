/*
 * Incluir takes one DIMPRegistro0209, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro0200 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0209Servico
    {
        
        void Incluir(DIMPRegistro0209 registro);
        void IncluirEmLote(DIMPRegistro0209[] registros);
        void Atualizar(DIMPRegistro0209[] registros);
        void Remover(DIMPRegistro0209[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro0200[] registros0200);
    }
}
