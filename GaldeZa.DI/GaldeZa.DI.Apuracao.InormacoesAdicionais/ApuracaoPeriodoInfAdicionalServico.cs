using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using Obberel.DI;
using GaldeZa.DI.Comum;

namespace GaldeZa.DI.Apuracao.InormacoesAdicionais
{
    /// <summary>
    /// Serviço responsável por controlar as consultas da camada de dados,com o modelo
    /// de informações adicionais mais completo.
    /// </summary>
    public class ApuracaoPeriodoInfAdicionalServico
    {
        /// <summary>
        /// Obtem valores declaratórios de todos os periodos da Apuração.
        /// </summary>
        /// <param name="entidadeID">Id entidade</param>
        /// <returns>List<ApuracaoPeriodoInfAdicionalAutomatico></returns>
        public List<ApuracaoPeriodoInfAdicionalAutomatico> ObterValoresDeclaratorios(int entidadeID)
        {
            var obj = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicionalAutomatico>();
            var query = new TableQuery(obj, false);
            query.Where.Add(new QueryParam(obj.Collumns[ApuracaoPeriodoInfAdicionalAutomatico.FieldsName.EntidadeId], entidadeID));

            return obj.FillCollection<ApuracaoPeriodoInfAdicionalAutomatico>(query, null).ToList();
        }

        /// <summary>
        /// Salva todo incluindo adicionando e atualizando a lista de informações
        /// adicionais que serão utilizados posteriormente na geração do SPED.
        /// </summary>
        /// <param name="linhasInfAdicional"></param>
        public void Salvar(List<ApuracaoPeriodoInfAdicionalAutomatico> linhasInfAdicional)
        {
            // DBName is set on every row, including rows that are neither added nor updated below,
            // so both batches target the current database.
            linhasInfAdicional.ForEach(c => c.DBName = DBTaxOne.DBName());

            // Only rows in the Add or Modified state are written. Rows in any other state are left
            // untouched here.
            List<ApuracaoPeriodoInfAdicionalAutomatico> INSERTS = linhasInfAdicional.Where(c => c.StateRecord == eState.Add).ToList();
            List<ApuracaoPeriodoInfAdicionalAutomatico> UPDATES = linhasInfAdicional.Where(c => c.StateRecord == eState.Modified).ToList();

            // Inserts run before updates, one call per row. No transaction is opened in this
            // method.
            INSERTS.ForEach(c => c.Add());
            UPDATES.ForEach(c => c.Update());
        }

        /// <summary>
        /// Remove informações adicionais selecionados na tela.
        /// </summary>
        /// <param name="linhaSelecionada"></param>
        public void Remover(ApuracaoPeriodoInfAdicionalAutomatico linhaSelecionada)
        {
            linhaSelecionada.Remove();
        }

        /// <summary>
        /// Replica as configurações da entidade selecionada ou do periodo para as outras entidades filiais
        /// do cliente, a fim de padronizar a configuração da informação adicional.
        /// </summary>
        /// <param name="infAdicional">A informação adicional a ser replicada</param>
        /// <param name="entidades">Lista de entidades para replicar</param>
        public void ReplicarConfiguracao(ApuracaoPeriodoInfAdicionalAutomatico infAdicional, List<Entidade> entidades)
        {
            // Complete is reached only after every entity has been processed; an exception inside
            // the loop leaves the scope without it. With an empty list nothing is added and the
            // scope still completes.
            using (var t = TransManager.GetTrans("default", true))
            {
                foreach (var entidade in entidades)
                {
                    DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicionalAutomatico>();
                    // The same instance is reused for every entity, so after the loop its
                    // EntidadeId holds the last entity's ID.
                    infAdicional.EntidadeId = entidade.ID;
                    infAdicional.Add();
                }
                t.Complete();
            }
        }

        /// <summary>
        /// Replica as configurações da(s) entidade(s) selecionada(s) ou do(s) periodo(s) para as outras entidades filiais
        /// do cliente, a fim de padronizar a configuração da informação adicional.
        /// </summary>
        /// <param name="infAdicionais">Lista com a(s) informação(ões) adicional(ais) a ser(em) replicada(s)</param>
        /// <param name="entidades">Lista de entidades para replicar</param>
        public void ReplicarConfiguracaoEmLote(List<ApuracaoPeriodoInfAdicionalAutomatico> infAdicionais, List<Entidade> entidades)
        {
            using (var t = TransManager.GetTrans("default", true))
            {
                foreach (var entidade in entidades)
                {
                    // Each row is added once per entity: 3 rows and 4 entities give 12 Add calls.
                    foreach (var infAdicional in infAdicionais)
                    {
                        DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicionalAutomatico>();
                        infAdicional.EntidadeId = entidade.ID;
                        infAdicional.Add();
                    }
                }
                t.Complete();
            }
        }
    }
}
