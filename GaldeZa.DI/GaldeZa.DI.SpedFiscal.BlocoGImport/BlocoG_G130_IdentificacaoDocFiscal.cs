/*
 * Holds a G130 fiscal document line. The importer copies its issuer flag, participant, model,
 * series, number, key and date into the movement opened by the preceding G125.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G130_IdentificacaoDocFiscal
    {
        public string StartLine;

        public string Reg; // G130

        public int IndEmit;
        public string CodParticipante;
        public string CodModelo;
        public string Serie;
        public int NumeroDocumento;
        public string ChaveNfe;

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataDocumento;

        public string EndLine;
    }
}
