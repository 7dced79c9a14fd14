/*
 * Defines record type 0250: a compensated amount with a sequence number and an observation, but
 * none of 0240's registration or note fields. The constructor registers the fields in output order
 * and assigns no values.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroSCECompensadoProprio : RegistroGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoCodigoIdentificacaoGiaSp _identificador = new NumericoCodigoIdentificacaoGiaSp("identificador", 15, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _seqOcorrencia = new NumericoCodigoIdentificacaoGiaSp("Seqüencial da Ocorrência", 5, true);
        private readonly AlphaGiaSp _observacao = new AlphaGiaSp("observacao", 100, false);
        private readonly NumericoGiaSp _valorCompensado = new NumericoGiaSp("valorCompensado", 15, true, true, 2);
        
        /// <summary>
        /// The 706 filler is 19 more than 0240's, which equals the 8+3+2+6 columns of the dropped
        /// registration and note fields, so the sizes again add up to 841 (15+5+100+15+706).
        /// </summary>
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 706);
        
        public RegistroSCECompensadoProprio(IGiaRjStore giaRjStore) : base("0250")
        {
            _giaRjStore = giaRjStore;
            AddFields();
        }
        
        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_observacao);
            AddField(_valorCompensado);
            AddField(_filler);
        }
    }
}
