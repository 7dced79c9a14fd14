/*
 * Copies adjustment movements between the domain model and rows of the AjusteApuracaoMovimento
 * table through Copiar, which matches public properties by name in either direction. Reads turn
 * each table row into a new domain object. Inserts copy a domain object onto a fresh row and then
 * hand the row's ID back to it. Batch inserts and removals each run inside one transaction from
 * TransManager, which is completed only after the whole loop has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GaldeZa.DI;
using GaldeZa.Dominio.AjusteApuracaoMov;
using Obberel.DI;
using TabelaAjuste = GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento;

namespace TaxOne.Infra.AjusteApuracaoMov
{
    /// <summary>
    /// Os movimentos de ajuste da apuração gravados na tabela AjusteApuracaoMovimento (GaldeZa.DI.ApuracaoAjustes):
    /// cada propriedade do modelo do domínio vai à coluna de mesmo nome.
    /// </summary>
    public class TodosOsAjustesApuracaoMovimento : ITodosOsAjusteApuracaoMovimento
    {
        public List<AjusteApuracaoMovimento> BuscarAjusteApuracaoMovimentoFiliais(int idMatriz, DateTime dataInicio, DateTime dataFinal, bool ehMatriz, int? periodoApuracaoId = null)
        {
            // The table class does the filtering by head office, dates and period, and each row it
            // returns becomes a new domain object.
            return DBTaxOne.CreateObject<TabelaAjuste>()
                .BuscarAjusteApuracaoMovimentoFiliais(idMatriz, dataInicio, dataFinal, ehMatriz, periodoApuracaoId)
                .Select(linha => Copiar(linha, new AjusteApuracaoMovimento()))
                .ToList();
        }

        public void Incluir(AjusteApuracaoMovimento ajuste)
        {
            var linha = Copiar(ajuste, DBTaxOne.CreateObject<TabelaAjuste>());
            linha.Add();
            // Writes back the ID the row holds after Add, so the caller's object refers to the new
            // record.
            ajuste.ID = linha.ID;
        }

        public void IncluirEmLote(IEnumerable<AjusteApuracaoMovimento> ajustes)
        {
            using (var transacao = TransManager.GetTrans("default", true))
            {
                foreach (var ajuste in ajustes)
                    Incluir(ajuste);
                // Reached only when every insert has returned; an exception from any of them
                // leaves the scope without Complete.
                transacao.Complete();
            }
        }

        public void Remover(IEnumerable<AjusteApuracaoMovimento> ajustes)
        {
            using (var transacao = TransManager.GetTrans("default", true))
            {
                foreach (var ajuste in ajustes)
                {
                    // Uses a fresh row object for each adjustment; an ID that GetByKey does not
                    // find is skipped without error.
                    var linha = DBTaxOne.CreateObject<TabelaAjuste>();
                    if (linha.GetByKey(ajuste.ID))
                        linha.Remove();
                }
                transacao.Complete();
            }
        }

        /// <summary>
        /// Copia as propriedades de mesmo nome; datas nulas ficam no valor padrão da coluna, enumerados passam pelo número.
        /// Um enumerado que espelha a coluna de número de mesmo nome (IndicadorOperacaoEnum) fica com ela.
        /// </summary>
        internal static TDestino Copiar<TDestino>(object origem, TDestino destino)
        {
            // GroupBy keeps the first property of each name, so two properties with the same name
            // cannot make ToDictionary throw on a duplicate key.
            var propriedadesDestino = typeof(TDestino).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());

            foreach (var propriedade in origem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!propriedade.CanRead || propriedade.GetIndexParameters().Length > 0 || !propriedadesDestino.TryGetValue(propriedade.Name, out var alvo))
                    continue;
                // Example: IndicadorOperacaoEnum minus its last four letters is IndicadorOperacao;
                // when the destination has that property, the enum is skipped and the source
                // property with that name fills it instead.
                if (propriedade.Name.EndsWith("Enum") && propriedadesDestino.ContainsKey(propriedade.Name.Substring(0, propriedade.Name.Length - 4)))
                    continue;

                var tipoAlvo = Nullable.GetUnderlyingType(alvo.PropertyType) ?? alvo.PropertyType;
                var tipoOrigem = Nullable.GetUnderlyingType(propriedade.PropertyType) ?? propriedade.PropertyType;
                // Nullable wrappers are removed before the comparison, so int? to int passes; any
                // other type mismatch is skipped unless one side is an enum.
                if (tipoAlvo != tipoOrigem && !(tipoAlvo.IsEnum || tipoOrigem.IsEnum))
                    continue;

                var valor = propriedade.GetValue(origem);
                if (valor == null)
                {
                    // A non-nullable value type such as DateTime cannot take null, so it keeps
                    // whatever the destination already held.
                    if (!alvo.PropertyType.IsValueType || Nullable.GetUnderlyingType(alvo.PropertyType) != null)
                        alvo.SetValue(destino, null);
                    continue;
                }

                // Enums travel through their Int32 value: a source int 2 becomes the target enum
                // member with value 2, and an enum source becomes its number converted to the
                // target type.
                if (tipoAlvo.IsEnum)
                    valor = Enum.ToObject(tipoAlvo, Convert.ToInt32(valor));
                else if (tipoOrigem.IsEnum)
                    valor = Convert.ChangeType(Convert.ToInt32(valor), tipoAlvo);
                alvo.SetValue(destino, valor);
            }
            return destino;
        }
    }
}
