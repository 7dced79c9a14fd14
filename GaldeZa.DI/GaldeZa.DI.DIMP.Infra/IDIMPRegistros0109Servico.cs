/*
 * Incluir takes one DIMPRegistro0109, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro0100 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0109Servico
    {
        void Incluir(DIMPRegistro0109 registro);
        void IncluirEmLote(DIMPRegistro0109[] registros);
        void Atualizar(DIMPRegistro0109[] registros);
        void Remover(DIMPRegistro0109[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro0100[] registros0100);
    }
}
