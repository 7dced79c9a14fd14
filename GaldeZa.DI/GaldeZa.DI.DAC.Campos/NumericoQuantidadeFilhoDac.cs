/*
 * A mandatory NumericoDac of length four with scale 0 that also carries a record name in
 * RecordName.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAC.Campos
{
    
    public class NumericoQuantidadeFilhoDac:NumericoDac
    {
        public NumericoQuantidadeFilhoDac(string nomeCampo, string recordName) : base(nomeCampo, 4)
        {
            RecordName = recordName;
        }

        public string RecordName { get; set; }
    }
}
