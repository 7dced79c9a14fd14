/*
 * Writes one record 1601 per entry of the store's Registros1601. For each entry it copies the
 * payer and intermediary participant codes and the three totals into the fields, then calls
 * AppendLine. An empty collection writes nothing. Unlike records 1250 and 1255, no flag is checked
 * before writing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1601 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoParticipantePagador = new Alpha("COD_PART_IP", 60);
        private readonly Alpha _codigoParticipanteIntermediador = new Alpha("COD_PART_IT", 60);
        private readonly Numerico _valorTotalBrutoVendas = new Numerico("TOT_VS", 18, true, false, 2);
        private readonly Numerico _valorTotalBrutoPrestacaoServico = new Numerico("TOT_ISS", 18, true, false, 2);
        private readonly Numerico _ValorTotalDeduzido = new Numerico("TOT_OUTROS", 18, true, false, 2);

        public Registro1601(IFiscalStore fiscalStore):base("1601")
        {
            _fiscalStore = fiscalStore;
            AdicionarCampos();
        }

        /// <summary>
        /// Registers the five fields in the order added, which is the same order Append assigns
        /// them.
        /// </summary>
        private void AdicionarCampos()
        {
            AddField(_codigoParticipantePagador);                 
            AddField(_codigoParticipanteIntermediador);                 
            AddField(_valorTotalBrutoVendas); 
            AddField(_valorTotalBrutoPrestacaoServico);                 
            AddField(_ValorTotalDeduzido);                 
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The same five field objects are reused for every entry. Each iteration overwrites
            // all five Values before AppendLine, so nothing carries over from the previous line.
            foreach (var spedFiscal1601 in _fiscalStore.Registros1601)
            {
                _codigoParticipantePagador.Value = spedFiscal1601.CodigoParticipantePagador;
                _codigoParticipanteIntermediador.Value = spedFiscal1601.CodigoParticipanteIntermediador;
                _valorTotalBrutoVendas.Value = spedFiscal1601.ValorTotalBrutoVendas;
                _valorTotalBrutoPrestacaoServico.Value = spedFiscal1601.ValorTotalBrutoPrestacaoServico;
                _ValorTotalDeduzido.Value = spedFiscal1601.ValorTotalDeduzido;

                AppendLine(stringBuilder);
            }
        }
    }
}
