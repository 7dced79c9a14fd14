/*
 * Supplies the seven cooperative-society types as a domain table. The constructor passes the table
 * name to the base and subscribes a handler. When OnBeforeLoadValues is raised, that handler
 * replaces InicialValues with one entry per TipoSociedadeCooperativaEnum member, each described by
 * the constant of the same name. The constants are public, so other code can show or compare the
 * same text.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoSociedadeCooperativa : TableAdapterDomain<TipoSociedadeCooperativaEnum>
    {
        #region Declarar

        /// <summary>
        /// Being const, these strings are copied into each assembly that compiles against them, so
        /// edits reach those assemblies only after they are rebuilt. The identifier
        /// CooperataMedicos is also the enum member's name, and the list below pairs them by that
        /// name.
        /// </summary>
        public const string CooperativaAgricola = "Cooperativa de Produção Agropecuária";
        public const string CooperativaConsumo = "Cooperativa de Consumo";
        public const string CooperativaCredito = "Cooperativa de Crédito";
        public const string CooperativaEletrificacaoRural = "Cooperativa de Eletrificação Rural";
        public const string CooperativaTransporteRodoviarioDeCargas = "Cooperativa de Transporte Rodoviário de Cargas";
        public const string CooperataMedicos = "Cooperativa de Médicos";
        public const string Outras = "Outras";

        #endregion Declarar

        #region Construtores

        public TipoSociedadeCooperativa() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoSociedadeCooperativa_OnBeforeLoadValues;
        }

        #endregion Construtores

        #region Métodos construtores

        private void TipoSociedadeCooperativa_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Outras is last. Any new enum member needs its own line here, or the list has no
            // entry for it. Each entry is a new TipoSociedadeCooperativa that subscribes its own
            // handler.
            InicialValues = new List<TableAdapter>
            {
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperativaAgricola, Description = CooperativaAgricola},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperativaConsumo, Description = CooperativaConsumo},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperativaCredito, Description = CooperativaCredito},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperativaEletrificacaoRural, Description = CooperativaEletrificacaoRural},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperativaTransporteRodoviarioDeCargas, Description = CooperativaTransporteRodoviarioDeCargas},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.CooperataMedicos, Description = CooperataMedicos},
                new TipoSociedadeCooperativa {ID = TipoSociedadeCooperativaEnum.Outras, Description = Outras},
            };
        }

        #endregion Métodos construtores

        #region Estruturas

        public struct Definition
        {
            public static readonly string TableName = "TipoSociedadeCooperativa";
        }

        #endregion Estruturas
    }
}
