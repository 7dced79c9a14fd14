/*
 * Reads fiscal-printer equipment records through the DBTaxOne data layer and maps each ECF record
 * to an EquipamentoEcf model. GetBy builds a TableQuery with two conditions: an exact match on the
 * document model and an In match on the establishment codes. GetById loads a single record by key.
 * Both copy the same seven properties into the model.
 */
#region

using System.Collections.Generic;
using System.Linq;

using Obberel.DI;

using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.PisCofins;

#endregion

namespace GaldeZa.DI.Sped.Repositories
{
    public class EquipamentoRepository : IEquipamentoRepository
    {
        public List<EquipamentoEcf> GetBy(string modeloCupomFiscalEmitidoPorEcf, params int[] codigoDoEstablecimentos)
        {
            var equipamentoEcf = DBTaxOne.CreateObject<ECF>();

            var query = new TableQuery(equipamentoEcf);
            // Exact-match filter, so only equipment whose document model equals the given string
            // is returned.
            query.Where.Add(new QueryParam(equipamentoEcf.Collumns[ECF.FieldsName.ModeloDocumentos], modeloCupomFiscalEmitidoPorEcf));
            // The In condition takes the whole params array, so one call can cover several
            // establishments.
            query.Where.Add(new QueryParam(equipamentoEcf.Collumns[ECF.FieldsName.Entidade], eCondition.In, codigoDoEstablecimentos));

            // The query runs once inside FillCollection, and ToList builds a new list of models
            // for the caller.
            return
                equipamentoEcf.FillCollection<ECF>(query)
                    .Select(ecf => new EquipamentoEcf
                    {
                        Codigo = ecf.ID,
                        CodigoModelo = ecf.ModeloEcf,
                        EstabelecimentoId = ecf.Entidade,
                        ModeloDocumento = ecf.ModeloDocumentos,
                        NumeroCaixa = ecf.Caixa,
                        ModeloEquipamento = ecf.ModeloEcf,
                        NumeroSerie = ecf.NSerie
                    }
               ).ToList();
        }

        public EquipamentoEcf GetById(int codigo)
        {
            var equipamentoEcf = DBTaxOne.GetByKey<ECF>(codigo, "Equipamento");

            return new EquipamentoEcf
            {
                Codigo = equipamentoEcf.ID,
                CodigoModelo = equipamentoEcf.ModeloEcf,
                EstabelecimentoId = equipamentoEcf.Entidade,
                ModeloDocumento = equipamentoEcf.ModeloDocumentos,
                NumeroCaixa = equipamentoEcf.Caixa,
                ModeloEquipamento = equipamentoEcf.ModeloEcf,
                NumeroSerie = equipamentoEcf.NSerie
            };
        }
    }
}
