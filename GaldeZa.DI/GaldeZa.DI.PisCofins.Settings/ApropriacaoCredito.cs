/*
 * Defines a lookup domain for credit appropriation methods, stored in the ApropriacaoCredito table
 * and keyed by ApropriacaoCreditoEnum. The constructor subscribes a handler to OnBeforeLoadValues.
 * Each time that event fires, the handler replaces InicialValues with three rows that pair the
 * None, Direta and Proporcional members with the description constants declared on the class.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class ApropriacaoCredito : TableAdapterDomain<ApropriacaoCreditoEnum>
    {
        /// <summary>
        /// These strings are the descriptions given to the seeded rows, so editing one changes the
        /// text that is loaded for that member.
        /// </summary>
        public const string None = "Não Definido";
        public const string Direta = "Método de Apropriação Direta";
        public const string Proporcional = "Método de Rateio Proporcional (Receita Bruta)";

        public struct Definition
        {
            public static readonly string TableName = "ApropriacaoCredito";
        }

        public ApropriacaoCredito() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ApropriacaoCreditoPisCofins_OnBeforeLoadValues;
        }

        private void ApropriacaoCreditoPisCofins_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new ApropriacaoCredito() {ID = ApropriacaoCreditoEnum.None    , Description = None },
                new ApropriacaoCredito() {ID = ApropriacaoCreditoEnum.Direta  , Description = Direta },
                new ApropriacaoCredito() {ID = ApropriacaoCreditoEnum.Proporcional   , Description =  Proporcional },
            };
        }
    }
}
