/*
 * Defines the layout of record type 0240: a compensated amount tied to another registration number
 * and to a note (series, sub-series, number), plus an observation. The constructor only registers
 * the fields in output order; no field value is assigned in this class.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroSCECompensadoEstabelecimentos : RegistroGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoCodigoIdentificacaoGiaSp _identificador = new NumericoCodigoIdentificacaoGiaSp("identificador", 15, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _seqOcorrencia = new NumericoCodigoIdentificacaoGiaSp("Seqüencial da Ocorrência", 5, true);
        private readonly AlphaGiaSp _observacao = new AlphaGiaSp("observacao", 100, false);
        private readonly NumericoGiaSp _numInscricao = new NumericoGiaSp("Número de Inscrição", 8, true);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Ser", 3, false);
        private readonly AlphaGiaSp _subSerie = new AlphaGiaSp("Sub", 2, false);
        private readonly NumericoGiaSp _numeroNota = new NumericoGiaSp("numero not", 6, true);
        private readonly NumericoGiaSp _valorCompensado = new NumericoGiaSp("valorCompensado", 15, true, true, 2);
        /// <summary>
        /// The size arguments of this record's fields add up to 841 (15+5+100+8+3+2+6+15+687), the
        /// same total as every other record in this document, so the filler pads the record to that
        /// common length.
        /// </summary>
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 687);
        
        public RegistroSCECompensadoEstabelecimentos(IGiaRjStore giaRjStore) : base("0240")
        {
            _giaRjStore = giaRjStore;
            AddFields();
        }

        /// <summary>
        /// AddField order is the output order, so reordering these calls changes the record layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_observacao);
            AddField(_numInscricao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroNota);
            AddField(_valorCompensado);

            AddField(_filler);
        }
    }
}
