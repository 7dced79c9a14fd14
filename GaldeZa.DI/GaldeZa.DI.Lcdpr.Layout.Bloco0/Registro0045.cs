/*
 * Writes 0045 lines, one for each stored 0045 entry whose LcdprImovelId equals the key passed in
 * by the caller. Append scans every 0040 entry in the store and calls GetByKey on each. It then
 * filters that entry's 0045 children by the key, counting and writing one line per match.
 * ObterCpfCnpjParaArquivo normalizes the counterparty's document number before it goes into the
 * 14-wide field.
 */
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Registro0045 : RegistroLcdpr
    {
        private readonly ILcdprStore _lcdprStore;
        private readonly NumericoZeroEsquerdaLcpr _LcdprImovelId = new NumericoZeroEsquerdaLcpr("LcdprImovelId", 3, true, true);
        private readonly NumericoZeroEsquerdaLcpr _TipoContraparte = new NumericoZeroEsquerdaLcpr("TipoContraparte", 1, true, true);
        private readonly Alpha _CpfCnpjContraparte = new Alpha("CpfCnpjContraparte", 14, false, false);
        private readonly Alpha _NomeContraparte = new Alpha("NomeContraparte", 50, false, false);
        private readonly NumericoLcdpr _ParticipacaoPercentual = new NumericoLcdpr("ParticipacaoPercentual", 5, true, true, 2);

        public Registro0045(ILcdprStore lcdprStore)
            : base("0045")
        {
            _lcdprStore = lcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_LcdprImovelId);
            AddField(_TipoContraparte);
            AddField(_CpfCnpjContraparte);
            AddField(_NomeContraparte);
            AddField(_ParticipacaoPercentual);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key arrives as the first params argument. With no arguments, or a null
            // first argument, it falls back to 0, so only children with LcdprImovelId 0 match. For
            // example, Append(sb, 7) writes the entries with LcdprImovelId 7.
            int movelId = (chaveRegistroSuperior.FirstOrDefault() ?? 0).To<int>();


            // Every 0040 entry's child list is searched, not just one, so a matching id found
            // under any 0040 produces a line.
            foreach (var R0040 in _lcdprStore.LcdprRegistro0000.lcdprRegistro0040)
            {
                R0040.GetByKey();

                foreach (var R0045 in R0040.lcdprRegistro0045.Where(c => c.LcdprImovelId == movelId))
                {
                    // One increment per written line keeps the shared total in step with the
                    // output.
                    _lcdprStore.QuantidadeRegistros++;

                    _LcdprImovelId.Value = R0045.LcdprImovelId;
                    _TipoContraparte.Value = R0045.TipoContraparte;
                    _CpfCnpjContraparte.Value = ObterCpfCnpjParaArquivo(R0045.CpfCnpjContraparte);
                    _NomeContraparte.Value = R0045.NomeContraparte;
                    _ParticipacaoPercentual.Value = R0045.PercContraparte;
                    
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// If NoSimbols yields exactly 14 characters, that result is returned unchanged. Otherwise
        /// the original input goes through SomenteNumeros instead. Null input becomes an empty
        /// string on both paths.
        /// </summary>
        private string ObterCpfCnpjParaArquivo(string cpfCnpj)
        {
            string cpfCnpjApenasNumerosComZerosNaoSignificativos = cpfCnpj?.NoSimbols() ?? string.Empty;

            if (cpfCnpjApenasNumerosComZerosNaoSignificativos.Length == 14)
                return cpfCnpjApenasNumerosComZerosNaoSignificativos;
            else
                return (cpfCnpj ?? string.Empty).SomenteNumeros();
        }
    }
}
