/*
 * Domain table adapter for property types, keyed by TipoDeImovelEnum and bound to the table named
 * in Definition. When the base class is about to load values, the handler supplies 26 fixed ID and
 * description pairs as the initial values. The import service casts the sheet's property-type
 * number straight to this enum, so these IDs are the codes a spreadsheet must use.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DAI
{
    public  class TipoDeImovel : TableAdapterDomain<TipoDeImovelEnum>
    {
        public TipoDeImovel() : base(Definition.TableName)
        {
            // The handler is subscribed in the constructor, so every instance, including each seed
            // item built below, carries its own subscription.
            OnBeforeLoadValues += TipoDeImovel_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilds InicialValues from scratch each time the event is raised, so repeated loads
        /// give the same 26 entries rather than adding to the list. Each entry pairs an enum ID
        /// with an upper-case description.
        /// </summary>
        private void TipoDeImovel_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new TipoDeImovel(){ID = TipoDeImovelEnum.Terreno,Description="TERRENO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ResidencialHorizontal,Description="RESIDENCIAL HORIZONTAL"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ResidencialVertical,Description="RESIDENCIAL VERTICAL"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ComercialHorizontal,Description="COMERCIAL HORIZONTAL"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ComercialVertical,Description="COMERCIAL VERTICAL"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.BarracaoTelheiro,Description="BARRACÃO/TELHEIRO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Oficina,Description="OFICINA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.PostoDeServico,Description="POSTO DE SERVIÇO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ArmazemDeposito,Description="ARMAZÉM/DEPÓSITO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Industria,Description="INDÚSTRIA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.EdificioDeGaragensPredioVertical,Description="EDIFÍCIO DE GARAGENS - PRÉDIO VERTICAL"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Templo,Description="TEMPLO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Clube,Description="CLUBE"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.GinasioOuEstadioEsportivo,Description="GINÁSIO OU ESTÁRIO ESPORTIVOS"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Hipodromo,Description="HIPÓDROMO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.EstacaoFerroviaria,Description="ESTAÇÃO FERROVIÁRIA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.EstacaoRodoviaria,Description="ESTAÇÃO RODOVIÁRIA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.EstacaoMetroviaria,Description="ESTAÇÃO METROVIÁRIA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Aeroporto,Description="AEROPORTO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.CentralDeAbastecimento,Description="CENTRAL DE ABASTECIMENTO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Teatro,Description="TEATRO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Cinema,Description="CINEMA"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Museu,Description="MUSEU"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ParqueDeDiversao,Description="PARQUE DE DIVERSÃO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.ParqueZoologico,Description="PARQUE ZOOLÓGICO"},
                new TipoDeImovel(){ID = TipoDeImovelEnum.Reservatorio,Description="RESERVATÓRIO"}

            };
        }
        /// <summary>
        /// Holds the table name passed to the base constructor. A single static field keeps the
        /// adapter and any other code that refers to the table using the same name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "TipoDeImovel";
        }
    }
}
