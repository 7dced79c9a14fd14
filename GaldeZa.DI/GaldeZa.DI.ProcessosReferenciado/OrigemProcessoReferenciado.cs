/*
 * Provides the three origins a referenced process can have, Justiça Federal, the federal revenue
 * secretariat and Outros, as a lookup domain keyed by OrigemProcessoReferenciadoEnum. As in the
 * other domains, the constructor subscribes a handler that fills InicialValues when
 * OnBeforeLoadValues is raised.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    using System;
    using System.Collections.Generic;
    using Obberel.DI;

    [Serializable]
    public class OrigemProcessoReferenciado : TableAdapterDomain<OrigemProcessoReferenciadoEnum>
    {
        /// <summary>
        /// These are public constants, so the seed descriptions below and any caller comparing
        /// against them share one spelling.
        /// </summary>
        public const string JusticaFederal = "Justiça Federal";
        public const string Adiministrativo = "Secretaria da Receita Federal do Brasil";
        public const string Outros = "Outros";

        #region Construtor

        public OrigemProcessoReferenciado()
            : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += OnOnBeforeLoadValues;

        }

        #endregion

        #region Metodos

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // These three origins are the ones ProcessoReferenciado.ValidateFields branches on.
            InicialValues = new List<TableAdapter>()
            {
                new OrigemProcessoReferenciado(){ID= OrigemProcessoReferenciadoEnum.JusticaFederal, Description=JusticaFederal},
                new OrigemProcessoReferenciado(){ID= OrigemProcessoReferenciadoEnum.Adiministrativo, Description=Adiministrativo},
                new OrigemProcessoReferenciado(){ID= OrigemProcessoReferenciadoEnum.Outros, Description=Outros},

            };
        }
        #endregion

        #region Definition

        public struct Definition
        {
            #region Metodos (static)

            public static readonly string TableName = "OrigemProcessoReferenciadoEnum";


            #endregion
        }

        #endregion

    }
}
