/*
 * Lookup table of document types, keyed by TipoDoDocumentoEnum, that supplies seven fixed rows,
 * each pairing an enum value with a Portuguese description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class TipoDoDocumento : TableAdapterDomain<TipoDoDocumentoEnum>
    {
        #region [ Construtores ] 

        public TipoDoDocumento() : base(nameof(TipoDoDocumento))
        {
            // The seed list is assigned just before the values are loaded, so it exists whenever
            // loading happens.
            OnBeforeLoadValues += TipoDoDocumento_OnBeforeLoadValues;
        }

        #endregion

        #region [ Eventos ]

        private void TipoDoDocumento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // An enum member with no entry in this list gets no seeded row and no description.
            InicialValues = new List<TableAdapter>()
                {
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.DemonstracaoDoResultadoAbrangenteDoPeriodo, Description = "Demonstração do Resultado Abrangente do Período" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.DemonstracaoDosFluxosDeCaixa, Description = "Demonstração dos Fluxos de Caixa" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.DemonstracaoDoValorAdicionado, Description = "Demonstração do Valor Adicionado" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.NotasExplicativas, Description = "Notas Explicativas" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.RelatorioDaAdministracao, Description = "Relatório da Administração" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.ParecerDosAuditores, Description = "Parecer dos Auditores" },
                    new TipoDoDocumento { ID = TipoDoDocumentoEnum.Outros, Description = "Outros" }
                };
        }

        #endregion
    }
}
