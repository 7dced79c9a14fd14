/*
 * Supplies the six seed rows of the legal nature lookup used for PIS and Cofins. As with the other
 * lookups beside it, the constructor binds the instance to its table name and subscribes a handler
 * to OnBeforeLoadValues. The handler replaces InicialValues with new NaturezaPisCofins rows, each
 * pairing a NaturezaPisCofinsEnum value with a description literal.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class NaturezaPisCofins : TableAdapterDomain<NaturezaPisCofinsEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "NaturezaPisCofins";
        }

        public NaturezaPisCofins() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NaturezaPisCofinsEnum_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on each raise and ignores sender and e. Unlike the incidence lookup,
        /// this list has no None row, so the first entry is the general company case.
        /// </summary>
        private void NaturezaPisCofinsEnum_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new NaturezaPisCofins()
                {
                    // Only the description text tells the paired company and cooperative rows
                    // apart: each comes once as not participating and once as participating in an
                    // SCP as ostensible partner.
                    ID = NaturezaPisCofinsEnum.SociedadeEmpresarialNaoParticipanteSPC,
                    Description = "Pessoa jurídica em geral (Não participante de SCP como sócia ostensiva)"
                },
                new NaturezaPisCofins()
                {
                    ID = NaturezaPisCofinsEnum.SociedadeCooperativaNaoParticipanteSPC,
                    Description = "Sociedade cooperativa (Não participante de SCP como sócia ostensiva)"
                },
                new NaturezaPisCofins()
                {
                    ID = NaturezaPisCofinsEnum.PisBaseFolhaSalario,
                    Description = "Entidade sujeita ao PIS/Pasep exclusivamente com base na Folha de Salários"
                },
                new NaturezaPisCofins()
                {
                    ID = NaturezaPisCofinsEnum.SociedadeEmpresarialParticipanteSPC,
                    Description = "Pessoa jurídica em geral participante de SCP como sócia ostensiva"
                },
                new NaturezaPisCofins()
                {
                    ID = NaturezaPisCofinsEnum.SociedadeCooperativaParticipanteSPC,
                    Description = "Sociedade cooperativa participante de SCP como sócia ostensiva"
                },
                new NaturezaPisCofins()
                {
                    ID = NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao,
                    Description = "Sociedade em Conta de Participação - SCP"
                }
            };
        }
    }
}
