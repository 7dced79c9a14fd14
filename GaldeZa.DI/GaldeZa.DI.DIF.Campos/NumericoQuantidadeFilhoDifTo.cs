/*
 * A mandatory, fixed, four-digit count field padded with zeros, which also stores the name of the
 * record it counts.
 */
using GaldeZa.DI.DIF.Attributes;
using GaldeZa.DI.Sped.Attributes;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoQuantidadeFilhoDifTo : NumericoDifTo
    {
        public NumericoQuantidadeFilhoDifTo(string nomeCampo,string recordName) : base(nomeCampo, 4)
        {
            RecordName = recordName;
        }

        public string RecordName { get; set; }
    }
}
