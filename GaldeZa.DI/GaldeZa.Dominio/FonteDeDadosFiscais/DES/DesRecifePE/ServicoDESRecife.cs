using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.DES.DESRecifePE.Dominio;
using Obberel.DI;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE
{
    /// <summary>Grava os registros filhos da escrituração da DES de Recife (detalhes, cupons, serviços recebidos e rodapé).</summary>
    public interface IServicoDESRecife
    {
        void RemoverFilhos(DESRecifeEscrituracao escrituracao);

        void AtualizarIncluirFilhos(DESRecifeEscrituracao escrituracao);
    }

    public class ServicoDESRecife : IServicoDESRecife
    {
        /// <summary>Exclui do banco os registros filhos gravados antes para a escrituração.</summary>
        public void RemoverFilhos(DESRecifeEscrituracao escrituracao)
        {
            Remover<DESRecifeDetalhe>(DESRecifeDetalhe.FieldsName.DESRecifeEscrituracaoId, escrituracao.Id);
            Remover<DESRecifeDetalheCupom>(DESRecifeDetalheCupom.FieldsName.DESRecifeEscrituracaoId, escrituracao.Id);
            Remover<DESRecifeServicosRecebidos>(DESRecifeServicosRecebidos.FieldsName.DESRecifeEscrituracaoId, escrituracao.Id);
            Remover<DESRecifeRodape>(DESRecifeRodape.FieldsName.DESRecifeEscrituracaoId, escrituracao.Id);
        }

        /// <summary>Grava a escrituração e inclui os registros filhos carregados nela.</summary>
        public void AtualizarIncluirFilhos(DESRecifeEscrituracao escrituracao)
        {
            escrituracao.Update();
            escrituracao.SaveLines(escrituracao.Detalhes);
            escrituracao.SaveLines(escrituracao.DetalheCupons);
            escrituracao.SaveLines(escrituracao.ServicosRecebidos);
            escrituracao.Rodape?.Update();
        }

        private static void Remover<T>(string campo, int escrituracaoId) where T : TableAdapter, new()
        {
            DBTaxOne.GetAll<T>(new KeyValuePair<string, object>(campo, escrituracaoId)).ForEach(r => r.Remove());
        }
    }
}
