/*
 * Provides the fixed list of administrative-action codes as a lookup domain keyed by
 * AcaoAdiministrativaEnum and bound to the table named in Definition.TableName. The constructor
 * subscribes a handler to OnBeforeLoadValues. When that event is raised, the handler sets
 * InicialValues to seven ID/description pairs, ending with Outros.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    using System;
    using System.Collections.Generic;
    using Obberel.DI;

    [Serializable]
    public class AcaoAdiministrativa : TableAdapterDomain<AcaoAdiministrativaEnum>
    {
        #region Construtor

        public AcaoAdiministrativa()
            : base(Definition.TableName)
        {
            // The constructor only subscribes here, and the seed list is built later, when the
            // event fires, so building the seed items below does not recurse.
            this.OnBeforeLoadValues += OnOnBeforeLoadValues;

        }

        #endregion

        #region Metodos

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>()
            {
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.ProcessoAdministrativoConsulta, Description="Processo Administrativo de Consulta"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.DespachoDecisorio, Description="Despacho Decisório"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.AtoDeclaratorioExecutivo, Description="Ato Declaratório Executivo"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.AtoDeclaratorioInterpretativo, Description="Ato Declaratório Interpretativo"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.DecisaoAdministrativaDRJouCARF, Description="Decisão Administrativa de DRJ ou do CARF"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.AutoInfracao, Description="Auto de Infração"},
                new AcaoAdiministrativa(){ID= AcaoAdiministrativaEnum.Outros, Description="Outros"},

            };
        }
        #endregion

        #region Definition

        public struct Definition
        {
            #region Metodos (static)

            /// <summary>
            /// Passed to the base constructor as the table name for this domain.
            /// </summary>
            public static readonly string TableName = "AcaoAdiministrativaEnum";


            #endregion
        }

        #endregion

    }
}
