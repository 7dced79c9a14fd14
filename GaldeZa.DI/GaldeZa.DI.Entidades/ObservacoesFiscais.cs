/*
 * Fixed lookup table of fiscal observation options whose rows come from ObservacoesFiscaisEnum.
 * The constructor subscribes a handler to OnBeforeLoadValues, and the handler fills InicialValues
 * with nine entries, one for each member listed. Each entry is labelled with the member's
 * GetDescription() text, so the labels are maintained with the enum and not here.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Tabela auxiliar para o campo on de Observações
    /// </summary>
    public class ObservacoesFiscais : TableAdapterDomain<ObservacoesFiscaisEnum>
    {
        /// <summary>
        /// Inicializa o objeto
        /// </summary>
        public ObservacoesFiscais() : base(Definition.TableName)
        {
            // Every instance subscribes, including the nine temporary instances the handler itself
            // creates.
            OnBeforeLoadValues += new TableAdapterEventHandler(InformacoesAdicionais_OnBeforeLoadValues);
        }

        /// <summary>
        /// Replaces InicialValues rather than appending to it, so repeated loads produce the same
        /// nine rows.
        /// </summary>
        private void InformacoesAdicionais_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new ObservacoesFiscais()
                {
                    // ID and Description come from the same member, so the code and its label stay
                    // paired. Adding an option means adding both the enum member and an entry
                    // here.
                    ID = ObservacoesFiscaisEnum.None,
                    Description = ObservacoesFiscaisEnum.None.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Inicial0450,
                    Description = ObservacoesFiscaisEnum.Inicial0450.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Final0450,
                    Description = ObservacoesFiscaisEnum.Final0450.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.InicialFinal0450,
                    Description = ObservacoesFiscaisEnum.InicialFinal0450.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Inicial0460,
                    Description = ObservacoesFiscaisEnum.Inicial0460.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Final0460,
                    Description = ObservacoesFiscaisEnum.Final0460.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.InicialFinal0460,
                    Description = ObservacoesFiscaisEnum.InicialFinal0460.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Inicial0450Final0460,
                    Description = ObservacoesFiscaisEnum.Inicial0450Final0460.GetDescription()
                },
                new ObservacoesFiscais()
                {
                    ID = ObservacoesFiscaisEnum.Inicial0460Final0450,
                    Description = ObservacoesFiscaisEnum.Inicial0460Final0450.GetDescription()
                }
            };
        }

        /// <summary>
        /// Armazena a definição da tabela
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Tabela
            /// </summary>
            public static readonly string TableName = "ObervacoesFiscais";
        }
    }
}
