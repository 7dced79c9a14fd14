/*
 * Builds the lookup domain for EscritaContabilDimeEnum. The constructor hands a table name to the
 * base and hooks OnBeforeLoadValues. The handler then replaces InicialValues with three ID and
 * description pairs.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    /// <summary>
    /// This struct is declared at namespace level, not inside a class. Classes in this namespace
    /// that nest their own Definition shadow it, so only EscritaContabilDime resolves
    /// Definition.TableName to this value.
    /// </summary>
    public struct Definition
    {
        public static readonly string TableName = "EscritaContabilDimeEnum";
    }

    /// <summary>
    /// Enums
    /// </summary>
    public class EscritaContabilDime : TableAdapterDomain<EscritaContabilDimeEnum>
    {

        public EscritaContabilDime()
            : base(Definition.TableName)
        {
            // The handler supplies the initial values whenever the base raises the event. Removing
            // this leaves InicialValues unset by this class.
            OnBeforeLoadValues += EscritaContabilDime_OnBeforeLoadValues;
        }

        private void EscritaContabilDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is replaced on every raise. It holds three entries, and the declaration
            // order here is the order of the list.
            InicialValues = new List<TableAdapter>
            {
                new EscritaContabilDime
                {
                    ID = EscritaContabilDimeEnum.SimEstabelecimentoPrincipal,
                    Description = "Sim é o estabelecimento principal"
                },
                new EscritaContabilDime
                {
                    ID = EscritaContabilDimeEnum.Nao,
                    Description = "Não"
                },
                new EscritaContabilDime
                {
                    ID = EscritaContabilDimeEnum.SimDadosInformadosEstabelecimentoPrincipal,
                    Description = "Sim, dados informados no estabelecimento principal"
                }
            };
        }
    }
}
