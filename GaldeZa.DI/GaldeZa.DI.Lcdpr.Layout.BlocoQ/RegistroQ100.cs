/*
 * Writes the Q100 lines of the LCDPR file. The record owns one set of field objects, registered
 * once in a fixed order. For each stored entry, Append overwrites those fields' values and then
 * calls AppendLine to write them out as one line. The entries come from the store's
 * LcdprRegistro0000, so the store must have run Load before Append is called. Every line written
 * also raises the store's shared QuantidadeRegistros counter.
 */
using System;
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using ILog = TaxOne.Tipos.Log.ILog;
using LogFactory = TaxOne.Tipos.Log.LogFactory;

namespace GaldeZa.DI.Lcdpr.Layout.BlocoQ
{
    using Layout;

    /// <summary>
    /// One instance is reused for every line, so the field values hold only the last entry written.
    /// </summary>
    public class RegistroQ100 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;

        /// <summary>
        /// Written as ddMMyyyy. It becomes empty when the value is null or DateTime.MinValue, and a
        /// warning is logged when it is null.
        /// </summary>
        private readonly NumericoDataLcdpr _DataRecursos = new NumericoDataLcdpr("DataRecursos");
        /// <summary>
        /// The value goes through SomenteNumeros and is left-padded with zeros to 3 characters. A
        /// null or empty value gives "000".
        /// </summary>
        private readonly NumericoZeroEsquerdaLcpr _LcdprImovelId = new NumericoZeroEsquerdaLcpr("LcdprImovelId",3);
        private readonly NumericoZeroEsquerdaLcpr _ContaBancaria = new NumericoZeroEsquerdaLcpr("ContaBancaria", 3);
        private readonly Alpha _NumeroDocumento = new Alpha("NumeroDocumento", 30, false, false, null);
        private readonly Numerico _TipoDocumento = new Numerico("TipoDocumento", 1, true, false, 0);
        private readonly Alpha _Historico = new Alpha("Historico", 200, false, false, null);
        private readonly Alpha _CPFCNPJParticipante = new Alpha("CPFCNPJParticipante", 14, false, false, null);
        /// <summary>
        /// Uses the default length 1 and scale 0, so the value is converted to Int64 and a null
        /// becomes "0".
        /// </summary>
        private readonly NumericoLcdpr _TipoLancamento = new NumericoLcdpr("TipoLancamento");
        /// <summary>
        /// Scale 2 formats the value with pt-BR, drops the comma and left-pads it to 19 characters.
        /// For example, if the formatted text is "12,50", the field is written as 1250 with 15
        /// zeros in front.
        /// </summary>
        private readonly NumericoLcdpr _ValorEntrada = new NumericoLcdpr("ValorEntrada", 19, true, true, 2);
        private readonly NumericoLcdpr _ValorSaida = new NumericoLcdpr("ValorSaida", 19, true, true, 2);
        /// <summary>
        /// Receives Math.Abs of the stored balance, so only the magnitude is written here.
        /// </summary>
        private readonly NumericoLcdpr _SaldoFinal = new NumericoLcdpr("SaldoFinal", 19, true, true, 2);
        private readonly Alpha _NaturezaSaldo = new Alpha("NaturezaSaldo", 1, false, false, null);

        /// <summary>
        /// "Q100" is the record code passed to the base Registro.
        /// </summary>
        public RegistroQ100(ILcdprStore lcdprStore) : base("Q100")
        {
            _LcdprStore = lcdprStore;
            NotIncludeLineDelimiter = true;
            // The fields must be added after the store is set. Their order in AddFields is the
            // order of the columns in each line.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_DataRecursos);
            AddField(_LcdprImovelId);
            AddField(_ContaBancaria);
            AddField(_NumeroDocumento);
            AddField(_TipoDocumento);
            AddField(_Historico);
            AddField(_CPFCNPJParticipante);
            AddField(_TipoLancamento);
            AddField(_ValorEntrada);
            AddField(_ValorSaida);
            AddField(_SaldoFinal);
            AddField(_NaturezaSaldo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Entries are sorted by DataRecursos. OrderBy is stable, so entries with the same date
            // keep the order they had in the source.
            foreach (var _LancamentoLcdprRegistroQ100 in _LcdprStore.LcdprRegistro0000.lcdprRegistroQ100.OrderBy(c => c.DataRecursos))
            {
                // Não gera o registro se o valor é igual a zero
                if (_LancamentoLcdprRegistroQ100.ValorEntrada != 0 || _LancamentoLcdprRegistroQ100.ValorSaida != 0)
                {
                    // Only entries that are actually written are counted. An entry skipped because
                    // both values are zero never reaches this line.
                    _LcdprStore.QuantidadeRegistros += 1;
                    _DataRecursos.Value = _LancamentoLcdprRegistroQ100.DataRecursos;
                    _LcdprImovelId.Value = _LancamentoLcdprRegistroQ100.LcdprImovelId;
                    _ContaBancaria.Value = _LancamentoLcdprRegistroQ100.ContaBancaria;
                    _NumeroDocumento.Value = _LancamentoLcdprRegistroQ100.Documento;
                    _TipoDocumento.Value = _LancamentoLcdprRegistroQ100.TipoDocumento;
                    // NoSimbols runs before NoAccents on the history text.
                    _Historico.Value = _LancamentoLcdprRegistroQ100.Historico.NoSimbols().NoAccents();
                    _CPFCNPJParticipante.Value = _LancamentoLcdprRegistroQ100.CPFCNPJParticipante.NoSimbols();
                    _TipoLancamento.Value = _LancamentoLcdprRegistroQ100.TipoLancamento;
                    _ValorEntrada.Value = _LancamentoLcdprRegistroQ100.ValorEntrada;
                    _ValorSaida.Value = _LancamentoLcdprRegistroQ100.ValorSaida;
                    // The sign is dropped, so a balance of -150.00 is written the same as 150.00.
                    // NaturezaSaldo is copied unchanged from the entry.
                    _SaldoFinal.Value = Math.Abs(_LancamentoLcdprRegistroQ100.SaldoFinal);
                    _NaturezaSaldo.Value = _LancamentoLcdprRegistroQ100.NaturezaSaldo;
                    // Must come after every field is set; otherwise the line would carry values
                    // left over from the previous entry.
                    AppendLine(stringBuilder);
                }

                
            }
        }
    }
}
