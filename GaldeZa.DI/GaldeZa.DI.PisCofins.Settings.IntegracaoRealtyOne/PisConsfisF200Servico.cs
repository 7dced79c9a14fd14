/*
 * Builds PIS/COFINS F200 rows for the real-estate sale contracts of one entity. It first confirms
 * the environment holds the source data, then loads the contracts and the receipts for a date
 * window from the repository and inner-joins them by contract ID. For each joined pair, a search
 * criterion on the contract picks one of three monthly paid values, which feeds the received
 * amount, the PIS and COFINS bases and the tax values. The prior-received total is fetched per row
 * and kept in a field that the revenue percentage reads afterwards, so the two depend on their
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Repositorio;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne
{
    public class PisConsfisF200Servico
    {
        /// <summary>
        /// Created in the constructor with no injection point, so every instance talks to the
        /// concrete repository.
        /// </summary>
        private readonly IPisCofinsF200Repositorio _pisCofinsF200Repositorio;

        public PisConsfisF200Servico()
        {
            _pisCofinsF200Repositorio = new PisCofinsF200Repositorio();
        }

        public List<PisCofinsF200> ObterRegistroF200(int entidadeId, DateTime date, DateTime dateTime)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            // Fails fast with a generic exception when the entity's company database has no source
            // data, before any other query runs.
            if (!_pisCofinsF200Repositorio.ExisteDadosRealtyOneNoAmbiente(entidade.CompanyDb))
            {
                throw new Exception("Não foram encontrados dados do RealtyOne no ambiente.");
            }

            // Whether the separate database exists is passed to every repository call, which uses
            // it to decide where to read from.
            var existeBasePropriaDoRealty = DBHelper.ExistDatabase("SBO_ConstOne");
            var f200Dados = _pisCofinsF200Repositorio.ObterF200APartirDoRealtyOne(entidade, existeBasePropriaDoRealty);
            var recibo = _pisCofinsF200Repositorio.ObterRecebidos(date, dateTime, existeBasePropriaDoRealty);
            return ObterF200(f200Dados, recibo, entidade, existeBasePropriaDoRealty);
        }

        private List<PisCofinsF200> ObterF200(List<F200> f200Dados, List<ReceveidMonth> recibo, Entidade entidade, bool existeBasePropriaDoRealty)
        {
            // Contracts with no receipt in the window produce no row. A contract with several
            // receipts produces one row per receipt. Rows are produced in order when ToList runs.
            return  (from f200 in f200Dados
                     join reciboMes in recibo on f200.ID equals reciboMes.Contract
                     select new PisCofinsF200
                     {
                         EntidadeId = entidade.ID,
                         IndicadorOperacao = f200.BlockOperationTypeIndicator,
                         IndicadorUnidImobiliaria = f200.BlockOperationTypeIndicatorBuildingsUnitSold,
                         DataMov = reciboMes.DateMov,
                         IdentEmpreendimento = f200.UndertakingName,
                         DescUnidadeImobiliaria = f200.UndertakingUnitName,
                         NumeroContratoVenda = f200.ID.To<string>(),
                         CpfCnpjComprador = ObterCpfCnpj(f200),
                         ValorTotalVenda = f200.DocTotal,
                         DataOperacaoVenda = f200.SignatureDate,
                         ValorTotalRecebido = ObterTotalRecibo(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes),
                         ValorRecebidoAnterior = ObterValReciboAnterior(
                             f200.BlockSearchCriteriaValueReceived,
                             f200.ID,
                             reciboMes.DateMov,
                             existeBasePropriaDoRealty),
                         CstPis = f200.BlockCSTPIS,
                         BaseCalculoPis = ObterTotalRecibo(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes),
                         ValorPis = ObterValorPisCofins(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes,
                             f200.BlockAliquotPIS),
                         AliquotaPis = f200.BlockAliquotPIS,
                         CstCofins = f200.BlockCSTCOFINS,
                         BaseCalculoCofins = ObterTotalRecibo(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes),
                         ValorCofins = ObterValorPisCofins(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes,
                             f200.BlockAliquotCOFINS),
                         AliquotaCofins = f200.BlockAliquotCOFINS,
                         PercentualReceitaTotalRecebida = ObterPercentualDaReceita(
                             f200.BlockSearchCriteriaValueReceived,
                             reciboMes,
                             f200.DocTotal),
                         IndicadorNaturezaEmpreendimento = f200.BlockIndicatorNatureUndertaking
                     }).Distinct().ToList();
        }

        /// <summary>
        /// Prefers the CNPJ whenever it is non-empty and otherwise returns the CPF as is, even if
        /// that is empty or null.
        /// </summary>
        private string ObterCpfCnpj(F200 f200)
        {
            if (!string.IsNullOrEmpty(f200.Cnpj))
            {
                return f200.Cnpj;
            }

            return f200.Cpf;
        }

        /// <summary>
        /// Holds the prior-received total of the row being built, so it is meaningful only right
        /// after ObterValReciboAnterior runs for that same row.
        /// </summary>
        private decimal _totalAnteriorRecebido;
        private decimal ObterPercentualDaReceita(int f200BlockSearchCriteriaValueReceived, ReceveidMonth reciboMes, decimal f200DocTotal)
        {
            var totalRecibo = ObterTotalRecibo(f200BlockSearchCriteriaValueReceived, reciboMes);
            // Adds prior and current receipts and divides by the sale total. For example, 20000
            // prior plus 5000 now over a 100000 sale gives 25. A zero total divides by 1, so the
            // result is the raw sum times 100.
            return (_totalAnteriorRecebido + totalRecibo) / (f200DocTotal == 0 ? 1 : f200DocTotal) * 100;
        }

        private decimal ObterValorPisCofins(int f200BlockSearchCriteriaValueReceived, ReceveidMonth reciboMes, decimal aliquotPis)
        {
            // The rate is a percentage. For example, 1000 received at 1.65 gives 16.5.
            return ObterTotalRecibo(f200BlockSearchCriteriaValueReceived, reciboMes) * (aliquotPis / 100);
        }

        private decimal ObterValReciboAnterior(int searchCriteriaValueReceived, int f200Id, DateTime reciboMesDateMov, bool existeBasePropriaDoRealty)
        {
            var resultado = _pisCofinsF200Repositorio.ObterValAnteriorRecebido(searchCriteriaValueReceived, f200Id, reciboMesDateMov, existeBasePropriaDoRealty);
            _totalAnteriorRecebido = ObterTotalDoReciboAnterior(searchCriteriaValueReceived, resultado);
            return _totalAnteriorRecebido;
        }

        private decimal ObterTotalDoReciboAnterior(int searchCriteriaValueReceived, List<ReceveidMonth> resultado)
        {
            // Uses the same criterion mapping as ObterTotalRecibo, summed over all earlier
            // receipts. An empty list gives 0.
            if (searchCriteriaValueReceived == 0)
            {
                return resultado.Sum(c => c.ValuePaidOriginalMonth);
            }
            if (searchCriteriaValueReceived == 1)
            {
                return resultado.Sum(c => c.ValuePaidCorrectedMonth);
            }
            return resultado.Sum(c => c.ValuePaidMonth);
        }

        private decimal ObterTotalRecibo(int f200BlockSearchCriteriaValueReceived, ReceveidMonth reciboMes)
        {
            // A criterion of 0 selects the original paid value and 1 the corrected value. Any
            // other number falls through to the plain monthly paid value.
            if (f200BlockSearchCriteriaValueReceived == 0)
            {
                return reciboMes.ValuePaidOriginalMonth;
            }

            if (f200BlockSearchCriteriaValueReceived == 1)
            {
                return reciboMes.ValuePaidCorrectedMonth;
            }
            return reciboMes.ValuePaidMonth;
        }
    }
}
