/*
 * Domain table CondicaoPjDeclarante with two fixed rows, one per CondicaoPjDeclaranteEnum member,
 * each described by the matching constant. The constructor hooks OnBeforeLoadValues so that
 * InicialValues is rebuilt with those rows whenever the event fires.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class CondicaoPjDeclarante : TableAdapterDomain<CondicaoPjDeclaranteEnum>
    {
        public const string BeneficiariaRetencaoRecolhimento = "Beneficiária da Retenção / Recolhimento";
        public const string ResponsavelRetencaoRecolhimento = "Responsável pela Retenção / Recolhimento";

        public CondicaoPjDeclarante() : base(Definition.TableName)
        {
            OnBeforeLoadValues += CondicaoPjDeclaranteEnum_OnBeforeLoadValues;            
        }

        /// <summary>
        /// Replaces InicialValues with a new two-item list on each call, beneficiary first. Unlike
        /// AquisicoesGrupo, this class has no copy constructor.
        /// </summary>
        private void CondicaoPjDeclaranteEnum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new CondicaoPjDeclarante()
                {
                    ID = CondicaoPjDeclaranteEnum.BeneficiariaRetencaoRecolhimento,
                    Description = BeneficiariaRetencaoRecolhimento
                },
                new CondicaoPjDeclarante()
                {
                    ID = CondicaoPjDeclaranteEnum.ResponsavelRetencaoRecolhimento,
                    Description = ResponsavelRetencaoRecolhimento
                },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "CondicaoPjDeclarante";
        }
    }
}
