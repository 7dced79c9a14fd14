/*
 * Looks up tax period summary records for one establishment and one tax type. Both methods first
 * resolve the type number to a single tax record. They return an empty result when no tax matches
 * and throw when several match. Otherwise they query summaries by establishment code, tax ID and
 * date range. The first method keeps only the first summary found, while the second returns the
 * whole list.
 */
namespace GaldeZa.DI.Sped.Repositories
{
    using System;
    using System.Linq;
    using GaldeZa.DI.Apuracao;
    using GaldeZa.DI.Sped.Models;
    using TaxOne.Tipos;

    internal class ApuracaoResumoRepository : IApuracaoResumoRepository
    {
        public ApuracaoPeriodoResumo GetResumoApuracaoByTax(Estabelecimento estabelecimento, int tipoImposto, DateTime dataInicio, DateTime dataFinal)
        {
            // The tax table is filtered only on its type column, so the type number must identify
            // exactly one tax; if type 3 matched two rows, the call would stop with the exception
            // below.
            var imposto = DBTaxOne.GetAll<GaldeZa.DI.Impostos.Imposto>(new System.Collections.Generic.KeyValuePair<string, object>(GaldeZa.DI.Impostos.Imposto.FieldsName.Tipo, tipoImposto));

            if (imposto.IsEmpty())
            {
                // Callers get a fresh default summary, not null, when no tax has this type, the
                // same as when no summary exists for the period.
                return new ApuracaoPeriodoResumo();
            }

            if (imposto.Count > 1)
            {
                throw new Exception($"Foi encontrado mais de um imposto para o tipo de imposto [{tipoImposto}]");
            }

            var impostoSelecionado = imposto.First();

            var ApuracaoPeriodoRepositoryt = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            var resumoApuracaoValor = ApuracaoPeriodoRepositoryt.GetByEntity(estabelecimento.Codigo, impostoSelecionado.ID, dataInicio, dataFinal);

            if (!resumoApuracaoValor.IsEmpty())
            {
                // Only the first record from the lookup is used, and any further summaries in the
                // range are dropped, unlike in the list method below.
                return resumoApuracaoValor.First();
            }

            return new ApuracaoPeriodoResumo();
        }

        public System.Collections.Generic.List<ApuracaoPeriodoResumo> GetApuracaoPeriodoResumosByTaxList(Estabelecimento estabelecimento, int tipoImposto, DateTime dataInicio, DateTime dataFinal)
        {
            var imposto = DBTaxOne.GetAll<GaldeZa.DI.Impostos.Imposto>(new System.Collections.Generic.KeyValuePair<string, object>(GaldeZa.DI.Impostos.Imposto.FieldsName.Tipo, tipoImposto));

            if (imposto.IsEmpty())
            {
                return new System.Collections.Generic.List<ApuracaoPeriodoResumo>();
            }

            if (imposto.Count > 1)
            {
                throw new Exception($"Foi encontrado mais de um imposto para o tipo de imposto [{tipoImposto}]");
            }

            var impostoSelecionado = imposto.First();

            var ApuracaoPeriodoRepositoryt = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            var resumoApuracaoValor = ApuracaoPeriodoRepositoryt.GetByEntity(estabelecimento.Codigo, impostoSelecionado.ID, dataInicio, dataFinal);

            if (!resumoApuracaoValor.IsEmpty())
            {
                return resumoApuracaoValor;
            }

            return new System.Collections.Generic.List<ApuracaoPeriodoResumo>();
        }
    }
}
