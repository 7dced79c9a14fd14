/*
 * A mandatory four-digit, zero-padded NumericoGiaSp count that also stores a record name set at
 * construction.
 */
using GaldeZa.DI.GIA.Campos;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoQuantidadeFilhoGiaSp : NumericoGiaSp
    {
        public string RecordName { get; set; }

        public NumericoQuantidadeFilhoGiaSp(string nomeCampo, string recordName) :base(nomeCampo, 4)
        {
            RecordName = recordName;
        }
    }
}
