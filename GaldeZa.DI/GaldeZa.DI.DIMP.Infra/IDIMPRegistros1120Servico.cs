/*
 * Incluir takes one DIMPRegistro1120, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro1115 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1120Servico
    {
        void Incluir(DIMPRegistro1120 registro);
        void IncluirEmLote(DIMPRegistro1120[] registros);
        void Atualizar(DIMPRegistro1120[] registros);
        void Remover(DIMPRegistro1120[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro1115[] registros1115);
    }
}
