/*
 * Defines the lookup table "DimobSituacaoEspecial", whose initial rows are the five special
 * situations, each pairing an enum value with a Portuguese description. The constructor subscribes
 * a handler that, before values load, replaces InicialValues with that list.
 */
using Obberel.DI;
using Obberel.DI.EFD.Entities;
using System.Collections.Generic;

namespace GaldeZa.DI.Dimob
{
    public class DimobSituacaoEspecial : TableAdapterDomain<DimobSituacaoEspecialEnum>
    {
        public struct Definition
        {
            /// <summary>
            /// Table name passed to the base constructor; rows are stored under this name.
            /// </summary>
            public static readonly string TableName = "DimobSituacaoEspecial";
        }
        public DimobSituacaoEspecial() : base(Definition.TableName)
        {
            // Every instance subscribes its own handler, including the row instances built inside
            // the handler.
            OnBeforeLoadValues += DimobSituacaoEspecial_OnBeforeLoadValues;
        }

        private void DimobSituacaoEspecial_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The rows come in this order: Normal, Extinção, Fusão, Incorporação/Incorporada,
            // Cisão Total. The ID is the enum value and Description is the display text.
            this.InicialValues = new List<TableAdapter>()
            {
                new DimobSituacaoEspecial()
                {
                    ID = DimobSituacaoEspecialEnum.Normal,
                    Description = "Normal"
                },
                new DimobSituacaoEspecial()
                {
                    ID = DimobSituacaoEspecialEnum.Extincao,
                    Description = "Extinção",
                },
                 new DimobSituacaoEspecial()
                 {
                    ID = DimobSituacaoEspecialEnum.Fusao,
                    Description = "Fusão"
                },
                new DimobSituacaoEspecial()
                {
                    ID = DimobSituacaoEspecialEnum.IncorporacaoIncorporada,
                    Description = "Incorporação/Incorporada"
                },
                new DimobSituacaoEspecial()
                {
                    ID = DimobSituacaoEspecialEnum.CisaoTotal,
                    Description = "Cisão Total"
                }
            };
        }
    }
}
