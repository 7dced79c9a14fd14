/*
 * Supplies four fixed rows for the ModoPrestacaoSiscoserv table as a TableAdapterDomain keyed by
 * ModoPrestacaoEnum. Before values are loaded, the handler replaces InicialValues with four
 * entries. Each entry pairs an enum member with its Portuguese description.
 */
using Obberel.DI;
using System;

namespace GaldeZa.DI.SISCOSERV
{
    public class ModoPrestacaoSiscoserv : TableAdapterDomain<ModoPrestacaoEnum>
    {
        public struct Definition
        {
            public static readonly String TableName = "ModoPrestacaoSiscoserv";
        }

        public ModoPrestacaoSiscoserv() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ModoPrestacaoSiscoserv_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list each time the event is raised, so an earlier InicialValues is
        /// discarded rather than added to.
        /// </summary>
        private void ModoPrestacaoSiscoserv_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new()
            {
                new ModoPrestacaoSiscoserv(){ ID =  ModoPrestacaoEnum.Transfronteirico, Description = "Transfronteiriço"},
                new ModoPrestacaoSiscoserv(){ ID =  ModoPrestacaoEnum.ConsumoNoBrasil, Description = "Consumo no Brasil"},
                new ModoPrestacaoSiscoserv(){ ID =  ModoPrestacaoEnum.PresencaComercialExterior, Description = "Presença comercial no exterior"},
                new ModoPrestacaoSiscoserv(){ ID =  ModoPrestacaoEnum.MovimentoTemporarioDePessoasFisicas, Description = "Movimento Temporário de Pessoas Físicas"},
            };
        }



    }
}
