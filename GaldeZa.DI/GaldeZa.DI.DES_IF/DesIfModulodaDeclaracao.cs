/*
 * Supplies the lookup of the four DES-IF declaration modules. Each enum member is paired with its
 * Portuguese label using the same TableAdapterDomain pattern as the other domains here.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.DES_IF
{
    public class DesIfModulodaDeclaracao : TableAdapterDomain<DesIfModulodaDeclaracaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "DesIfModulodaDeclaracaoEnum";
        }

        public DesIfModulodaDeclaracao()
            : base(DesIfModulodaDeclaracao.Definition.TableName)
        {
            // The handler is attached once per instance, so the fixed values are set before the
            // base loads them.
            this.OnBeforeLoadValues += DesIfdModulodaDeclaracao_OnBeforeLoadValues;
        }

        private void DesIfdModulodaDeclaracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Entries are given to the base in this order. A new module needs both an enum member
            // and a line here, or it gets no description.
            this.InicialValues = new List<TableAdapter>
            {
                new DesIfModulodaDeclaracao { ID = DesIfModulodaDeclaracaoEnum.DemonstrativoContabil, Description = "Demonstrativo Contábil"},
                new DesIfModulodaDeclaracao { ID = DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN, Description = "Apuração Mensal do ISSQN" },
                new DesIfModulodaDeclaracao { ID = DesIfModulodaDeclaracaoEnum.InformacoesComunsAosMunicipios, Description = "Informações Comuns aos Municípios" },
                new DesIfModulodaDeclaracao { ID = DesIfModulodaDeclaracaoEnum.PartidasdosLancamentosContabeis, Description = "Partidas dos Lançamentos Contábeis" }
            };
        }
    }
}
