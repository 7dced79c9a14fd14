/*
 * Incluir takes one DIMPRegistro1110, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro1100 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1110Servico
    {
        
        void Incluir(DIMPRegistro1110 registro);
        void IncluirEmLote(DIMPRegistro1110[] registros);
        void Atualizar(DIMPRegistro1110[] registros);
        void Remover(DIMPRegistro1110[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro1100[] registros1100);
    }
}
