using System.Collections.Generic;
using GaldeZa.DI.ModelosFiscais;

namespace GaldeZa.Dominio.ConfiguracoesGerais.ModelosFiscais
{
    /// <summary>A tabela que liga cada modelo fiscal às referências dos documentos (IN 86, 4.2.1).</summary>
    public interface ITodosOsModelosFiscaisPorReferencia
    {
        List<ModeloFiscalReferencia> ObterTodos();
    }

    public class TodosOsModelosFiscaisPorReferencia : ITodosOsModelosFiscaisPorReferencia
    {
        public List<ModeloFiscalReferencia> ObterTodos()
        {
            return DBGaldeZa.GetAll<ModeloFiscalReferencia>();
        }
    }
}
