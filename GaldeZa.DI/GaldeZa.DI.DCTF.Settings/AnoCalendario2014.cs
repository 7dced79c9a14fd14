/*
 * Supplies the fixed choices for a domain table named AnoCalendario2014DctfEnum, pairing each
 * listed AnoCalendario2014DctfEnum member with its display text. The constructor hands the table
 * name to TableAdapterDomain and subscribes a handler to OnBeforeLoadValues. Each time that event
 * is raised, the handler replaces InicialValues with a newly built five-entry list.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class AnoCalendario2014 : TableAdapterDomain<AnoCalendario2014DctfEnum>
    {
        /// <summary>
        /// Holds the table name as static readonly text, which is read at run time, so the base
        /// constructor and any other code share one value.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AnoCalendario2014DctfEnum";
        }

        public AnoCalendario2014()
            : base(Settings.AnoCalendario2014.Definition.TableName)
        {
            this.OnBeforeLoadValues += AnoCalendario2014_OnBeforeLoadValues;
        }

        void AnoCalendario2014_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>() 
            {
                new AnoCalendario2014(){ ID = AnoCalendario2014DctfEnum.NãoPreenchido, Description = "Não preenchido"},
                new AnoCalendario2014(){ ID = AnoCalendario2014DctfEnum.Aplicação1, Description = "Aplicação das disposições contidas nos arts. 1º e 2º e 4º a 70"},
                new AnoCalendario2014(){ ID = AnoCalendario2014DctfEnum.Aplicação2, Description = "Aplicação das disposições contidas nos arts. 76 a 92"},
                new AnoCalendario2014(){ ID = AnoCalendario2014DctfEnum.Aplicação3, Description = "Aplicação das disposições contidas nos arts. 1º e 2º e 4º a 70 e 76 a 92"},
                new AnoCalendario2014(){ ID = AnoCalendario2014DctfEnum.NãoOptante, Description = "Não optante"}
            };
        }
    }
}
