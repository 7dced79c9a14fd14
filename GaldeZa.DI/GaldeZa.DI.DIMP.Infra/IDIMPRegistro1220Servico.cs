/*
 * Incluir takes one DIMPRegistro1220, while the batch, update and remove calls take arrays.
 * IncluirEAtualizarRegistros takes a DIMPRegistro1200 array rather than a DIMPEscrituracao.
 */
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public interface IDIMPRegistro1220Servico
    {
        
        void Incluir(DIMPRegistro1220 registro);
        void IncluirEmLote(DIMPRegistro1220[] registros);
        void Atualizar(DIMPRegistro1220[] registros);
        void Remover(DIMPRegistro1220[] registros);
        void IncluirEAtualizarRegistros(DIMPRegistro1200[] registros1200);
    }
}
