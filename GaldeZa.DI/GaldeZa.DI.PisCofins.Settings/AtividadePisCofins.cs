/*
 * Defines a lookup domain for activity types in the PisCofins settings, stored in the
 * AtividadePisCofins table and keyed by AtividadePisCofinsEnum. The constructor hooks
 * OnBeforeLoadValues. Each time that event fires, the handler assigns a new six-row list to
 * InicialValues, with one row per activity from IndustrialOuEquiparado through Outros and its
 * description written inline.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class AtividadePisCofins : TableAdapterDomain<AtividadePisCofinsEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "AtividadePisCofins";
        }

        public AtividadePisCofins() : base(Definition.TableName)
        {
            OnBeforeLoadValues += AtividadePisCofinsEnum_OnBeforeLoadValues;
        }

        private void AtividadePisCofinsEnum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Each seed row is itself a new AtividadePisCofins, and its own constructor subscribes
            // this same handler, so every seeded row carries the hook as well.
            InicialValues = new List<TableAdapter>()
            {
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.IndustrialOuEquiparado  , Description = "Industrial ou equiparado a industrial"},
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.PrestadorServico        , Description = "Prestador de serviços"},
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.Comercio                , Description = "Atividade de Comércio"},
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.Financeira              , Description = " Atividade financeira"},
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.Imobiliaria             , Description = " Atividade imobiliária"},
                new AtividadePisCofins() {ID = AtividadePisCofinsEnum.Outros                  , Description = "Outros"},
            };
        }
    }
}
