/*
 * Incluir takes one DIMPRegistro0002, while the batch, update and remove calls take arrays of
 * them. IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0002Servico
    {
        void Incluir(DIMPRegistro0002 registro);
        void IncluirEmLote(DIMPRegistro0002[] dimpRegistros0002);
        void Atualizar(DIMPRegistro0002[] dimpRegistros0002);
        void Remover(DIMPRegistro0002[] dimpRegistros0002);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
