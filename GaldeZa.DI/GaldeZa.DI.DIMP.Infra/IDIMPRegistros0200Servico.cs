/*
 * There is no single-item Incluir here, so DIMPRegistro0200 rows are added only in arrays.
 * IncluirEAtualizarRegistros works from a whole DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro0200Servico
    {        
        void IncluirEmLote(DIMPRegistro0200[] registros);
        void Atualizar(DIMPRegistro0200[] registros);
        void Remover(DIMPRegistro0200[] registros);
        void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao);
    }
}
