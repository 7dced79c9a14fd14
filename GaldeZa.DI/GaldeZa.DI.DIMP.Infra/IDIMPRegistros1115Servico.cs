/*
 * Incluir takes one DIMPRegistro1115, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro1110 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1115Servico
    {
        
        void Incluir(DIMPRegistro1115 registro);
        void IncluirEmLote(DIMPRegistro1115[] registros);
        void Atualizar(DIMPRegistro1115[] registros);
        void Remover(DIMPRegistro1115[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro1110[] registros1110);
    }
}
