/*
 * Builds the lookup domain for TipoDeclaracaoDimeEnum. The constructor passes the nested table
 * name to the base and hooks OnBeforeLoadValues. The handler then replaces InicialValues with
 * three ID and description pairs each time the event is raised.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class TipoDeclaracaoDime : TableAdapterDomain<TipoDeclaracaoDimeEnum>
    {
        /// <summary>
        /// The class-qualified name picks the nested Definition. It resolves the same as the
        /// unqualified form would inside this class.
        /// </summary>
        public TipoDeclaracaoDime()
            : base(TipoDeclaracaoDime.Definition.TableName)
        {
            // The handler name omits the Dime suffix but belongs to this class.
            OnBeforeLoadValues += TipoDeclaracao_OnBeforeLoadValues;
        }

        private void TipoDeclaracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new three-entry list is assigned on each raise, replacing any earlier one.
            InicialValues = new List<TableAdapter>
            {
                new TipoDeclaracaoDime
                {
                    ID = TipoDeclaracaoDimeEnum.Normal,
                    Description = "Normal"
                },
                new TipoDeclaracaoDime
                {
                    ID = TipoDeclaracaoDimeEnum.EncerramentoAtividades,
                    Description = "Encerramento de Atividades"
                },
                new TipoDeclaracaoDime
                {
                    ID = TipoDeclaracaoDimeEnum.SaidaRegimeEstimativaFiscal,
                    Description = "Saída do Regime de Estimativa Fiscal"
                }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoDeclaracaoDimeEnum";
        }
    }
}
