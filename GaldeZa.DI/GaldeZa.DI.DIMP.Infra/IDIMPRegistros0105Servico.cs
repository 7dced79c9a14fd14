/*
 * Incluir takes one DIMPRegistro0105, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro0100 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0105Servico
    {
        
        void Incluir(DIMPRegistro0105 registro);
        void IncluirEmLote(DIMPRegistro0105[] registros);
        void Atualizar(DIMPRegistro0105[] registros);
        void Remover(DIMPRegistro0105[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro0100[] registros0100);
    }
}
