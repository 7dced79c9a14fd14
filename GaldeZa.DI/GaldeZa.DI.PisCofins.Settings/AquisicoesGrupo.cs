/*
 * Domain table of acquisition groups, stored under the name AquisicoesGrupo, whose three fixed
 * rows each pair an AquisicoesGrupoEnum member with one of the Portuguese description constants.
 * The constructor subscribes a handler to OnBeforeLoadValues, and that handler rebuilds
 * InicialValues with those rows each time the event is raised.
 */
using Obberel.DI;
using Obberel.Framework.SAP_B1.SetupDoAddon;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class AquisicoesGrupo : TableAdapterDomain<AquisicoesGrupoEnum>
    {
        public const string Nenhum = "Nenhum";
        public const string AquisicaoMercadoExterno = "Aquisição no Mercado Externo (Importação)";
        public const string AquisicaoMercadoInterno = "Aquisição no Mercado Interno";

        public AquisicoesGrupo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += AquisicoesGrupo_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on every call, so a repeated raise replaces the rows instead of
        /// appending to them. Each row is a fresh instance whose own constructor also subscribes
        /// this handler.
        /// </summary>
        private void AquisicoesGrupo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new AquisicoesGrupo()
                {
                    ID = AquisicoesGrupoEnum.Nenhum,
                    Description = Nenhum
                },
                new AquisicoesGrupo()
                {
                    ID = AquisicoesGrupoEnum.AquisicaoMercadoExterno,
                    Description = AquisicaoMercadoExterno
                },
                new AquisicoesGrupo()
                {
                    ID = AquisicoesGrupoEnum.AquisicaoMercadoInterno,
                    Description = AquisicaoMercadoInterno
                }
            };
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the handler is attached before CopyBy
        /// copies the values of the given group.
        /// </summary>
        public AquisicoesGrupo(AquisicoesGrupo pAquisicoesGrupo) : this()
        {
            CopyBy(pAquisicoesGrupo);
        }

        public struct Definition
        {
            public static readonly string TableName = "AquisicoesGrupo";
        }

    }
}
