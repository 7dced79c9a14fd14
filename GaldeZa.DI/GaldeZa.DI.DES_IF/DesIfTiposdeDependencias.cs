/*
 * Lists the seven kinds of dependency as a lookup table keyed by DesIfTiposdeDependenciasEnum:
 * head and branch agencies, administrative units, several kinds of service post and other posts.
 * The constructor names the table for the base class and subscribes a handler. When
 * OnBeforeLoadValues fires, the handler sets InicialValues to a fresh list of those seven entries,
 * each one an instance of this class.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfTiposdeDependencias : TableAdapterDomain<DesIfTiposdeDependenciasEnum>
    {
        #region Constructors

        public DesIfTiposdeDependencias() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesIfdTiposdeDependencias_OnBeforeLoadValues;
        }

        private void DesIfdTiposdeDependencias_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The description strings keep the acronyms UAD, PAB, PAE and PAC after a dash, so
            // each carries both the full name and the short code. Replacing the list rather than
            // appending to it avoids duplicates when the event fires more than once.
            InicialValues = new List<TableAdapter>
                {
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.AgenciaMatriz, Description = "Agência (Matriz)" },
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.AgenciaFilial, Description = "Agência (Filial)"},
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.UnidadeAdministrativaDesmembradaUAD, Description = "Unidade Administrativa Desmembrada - UAD"},
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.PostodeAtendimentoBancarioPAB, Description = "Posto de Atendimento Bancário - PAB"},
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.PostodeAtendimentoEletronicoPAE, Description = "Posto de Atendimento Eletrônico - PAE"},
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.PostodeAtendimentodeCooperativadeCreditoPAC, Description = "Posto de Atendimento de Cooperativa de Crédito - PAC"},
                    new DesIfTiposdeDependencias {ID = DesIfTiposdeDependenciasEnum.Outrostiposdepostos, Description = "Outros tipos de postos"},
                };
        }

        #endregion Constructors

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfTiposdeDependenciasEnum";
        }

        #endregion Structs

    }
}
