/*
 * Writes record 1050 lines, which carry PIS/COFINS base adjustments, into the builder using data
 * from the contributions store. Append first emits one generated line per establishment when the
 * store's Cosit13 setting is on, built from ICMS apuration summaries. It then writes one line per
 * stored PisCofins1050 item. Both paths share the same field objects, and every line sets each
 * field's Value before calling AppendLine, so a field left unassigned would carry its value over
 * from the previous line.
 */
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1050 : Registro
    {
        /// <summary>
        /// Source of the establishments, the Cosit13 setting, the ICMS summaries and details, the
        /// period end date and the stored 1050 items; it is only read while Append runs.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly NumericoData _DT_REF = new NumericoData("DT_REF", false);
        private readonly NumericoCodigoIdentificacao _IND_AJ_BC = new NumericoCodigoIdentificacao("IND_NAIND_AJ_BCT_ACAO", 2, true); 
        private readonly Alpha _CNPJ = new Alpha("CNPJ", 20, false, true);  

        private readonly Numerico _VL_AJ_TOT = new Numerico("VL_AJ_TOT", 19);
        private readonly Numerico _VL_AJ_CST01 = new Numerico("VL_AJ_CST01", 19);
        private readonly Numerico _VL_AJ_CST02 = new Numerico("VL_AJ_CST02", 19);
        private readonly Numerico _VL_AJ_CST03 = new Numerico("VL_AJ_CST03", 19);
        private readonly Numerico _VL_AJ_CST04 = new Numerico("VL_AJ_CST04", 19);
        private readonly Numerico _VL_AJ_CST05 = new Numerico("VL_AJ_CST05", 19); 
        private readonly Numerico _VL_AJ_CST06 = new Numerico("VL_AJ_CST06", 19);
        private readonly Numerico _VL_AJ_CST07 = new Numerico("VL_AJ_CST07", 19);
        private readonly Numerico _VL_AJ_CST08 = new Numerico("VL_AJ_CST08", 19);
        private readonly Numerico _VL_AJ_CST09 = new Numerico("VL_AJ_CST09", 19);
        private readonly Numerico _VL_AJ_CST49 = new Numerico("VL_AJ_CST49", 19);
        private readonly Numerico _VL_AJ_CST99 = new Numerico("VL_AJ_CST99", 19);
        
        private readonly NumericoZeroEsquerda _IND_APROP = new NumericoZeroEsquerda("IND_APROP", 2, true, true, 0); 
        private readonly Alpha _NUM_REC = new Alpha("NUM_REC", 80, false, true);  
        private readonly Alpha _INFO_COMPL = new Alpha(" INFO_COMPL", 80, false, true);  

        public Registro1050(IContribStore storeContrib)
            : base("1050")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        
        /// <summary>
        /// Hands each field to the base Registro once, in a fixed sequence; the writer methods only
        /// change Value afterwards, so this is the one place the record's set of fields is chosen.
        /// </summary>
        private void AddiFields()
        {
            AddField(_DT_REF);
            AddField(_IND_AJ_BC);
            AddField(_CNPJ);

            AddField(_VL_AJ_TOT);
            AddField(_VL_AJ_CST01);
            AddField(_VL_AJ_CST02);
            AddField(_VL_AJ_CST03);
            AddField(_VL_AJ_CST04);
            AddField(_VL_AJ_CST05);
            AddField(_VL_AJ_CST06);
            AddField(_VL_AJ_CST07);
            AddField(_VL_AJ_CST08);
            AddField(_VL_AJ_CST09);
            AddField(_VL_AJ_CST49);
            AddField(_VL_AJ_CST99);
            AddField(_IND_APROP);
            AddField(_NUM_REC);
            AddField(_INFO_COMPL);
        }
         

        /// <summary>
        /// Generated Cosit13 lines always come before the stored items, and chaveRegistroSuperior
        /// is not used.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            EscreverRegistro1035PelaCosit13(stringBuilder);

            EscreverRegistros1015(stringBuilder);
        }

        private void EscreverRegistro1035PelaCosit13(IStringBuilder stringBuilder)
        {
            foreach (var estabelecimento in _storeContrib.Estabelecimentos)
            {
                // The check sits inside the loop, so with the setting off the method returns on
                // the first establishment and writes nothing; with no establishments it writes
                // nothing either.
                if (!_storeContrib.PisCofinsSetting.Cosit13) return;

                var resumosIcmsCosit13 =
                    _storeContrib.ResumoApuracaoIcms.Where(c => c.Entidade == estabelecimento.Codigo).ToList();

                // Takes the first summary whose UF equals the establishment's UF, then matches its
                // PeriodoApuracao against PeriodoApuracaoId in the detail list, also filtered by
                // UF; if either lookup finds nothing, the detail stays null.
                var resumorApuracaoIcmsEstado = resumosIcmsCosit13.Where(c => c.UF == estabelecimento.UF).FirstOrDefault();
                var resumorApuracaoIcmsEstadoDetalhe = resumorApuracaoIcmsEstado != null
                    ? _storeContrib.ResumoApuracaoIcmsDetalhe.Where(c =>
                        c.PeriodoApuracaoId == resumorApuracaoIcmsEstado.PeriodoApuracao &&
                        c.UF == estabelecimento.UF).FirstOrDefault()
                    : null;

                _DT_REF.Value = _storeContrib.DataFinal;
                _IND_AJ_BC.Value = "21";
                _CNPJ.Value = estabelecimento.Cnpj.NoSimbols();
                // Sums ValorImpostoRecolher over all of the establishment's summaries, whatever
                // their UF: amounts of 100 and 50 give 150, which goes to both VL_AJ_TOT and
                // VL_AJ_CST01.
                var totalImpostoRecolher = resumosIcmsCosit13.Sum(c=>c.ValorImpostoRecolher);
                _VL_AJ_TOT.Value = totalImpostoRecolher;
                _VL_AJ_CST01.Value = totalImpostoRecolher;

                // A zero total writes no line for this establishment, and the fields already set
                // keep those values until the next assignment.
                if (totalImpostoRecolher == 0) continue;

                _VL_AJ_CST02.Value = 0;
                _VL_AJ_CST03.Value = 0;
                _VL_AJ_CST04.Value = 0;
                _VL_AJ_CST05.Value = 0;
                _VL_AJ_CST06.Value = 0;
                _VL_AJ_CST07.Value = 0;
                _VL_AJ_CST08.Value = 0;
                _VL_AJ_CST09.Value = 0;
                _VL_AJ_CST49.Value = 0;
                _VL_AJ_CST99.Value = 0;
                _IND_APROP.Value = "01";
                // Without a matching detail the receipt number is written as an empty string.
                _NUM_REC.Value = resumorApuracaoIcmsEstadoDetalhe != null
                    ? resumorApuracaoIcmsEstadoDetalhe.ReciboEntregaFDFiscal
                    : string.Empty;
                _INFO_COMPL.Value = "Recibo de Entrega de entrega do EFD-Fiscal";

                AppendLine(stringBuilder);
            }

        }


        /// <summary>
        /// Copies each stored item straight into the fields, one output line per item, in the
        /// store's enumeration order.
        /// </summary>
        private void EscreverRegistros1015(IStringBuilder stringBuilder)
        { 
            foreach (PisCofins1050 registro1050 in _storeContrib.Registros1050)
            {
                _DT_REF.Value = registro1050.DataReferenciaAjuste;
                _IND_AJ_BC.Value = registro1050.IndicadorNaturezaAjuste;
                _CNPJ.Value = registro1050.CNPJ;
                _VL_AJ_TOT.Value = registro1050.ValorTotalAjuste;
                _VL_AJ_CST01.Value = registro1050.ValorAjusteCST01;
                _VL_AJ_CST02.Value = registro1050.ValorAjusteCST02;
                _VL_AJ_CST03.Value = registro1050.ValorAjusteCST03;
                _VL_AJ_CST04.Value = registro1050.ValorAjusteCST04;
                _VL_AJ_CST05.Value = registro1050.ValorAjusteCST05;
                _VL_AJ_CST06.Value = registro1050.ValorAjusteCST06;
                _VL_AJ_CST07.Value = registro1050.ValorAjusteCST07;
                _VL_AJ_CST08.Value = registro1050.ValorAjusteCST08;
                _VL_AJ_CST09.Value = registro1050.ValorAjusteCST09;
                _VL_AJ_CST49.Value = registro1050.ValorAjusteCST49;
                _VL_AJ_CST99.Value = registro1050.ValorAjusteCST99;
                _IND_APROP.Value = registro1050.IndicadorApropriacao;
                _NUM_REC.Value = registro1050.NumeroRecibo;
                // Cleared so that the text set on the Cosit13 path does not carry over to stored
                // items.
                _INFO_COMPL.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }
    }
}
