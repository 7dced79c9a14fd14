/*
 * Writes one subtype 21 line for each ICMS detail entry whose revenue code appears in the
 * codigoReceitaICMSAntecipado table, taking the entries from ResumoApuracaoIcmsDetalhe of the
 * injected IDiefPaStore. The same field objects are reused for every line. Append overwrites each
 * of them before every AppendLine, so an entry never inherits values from the one before it.
 * Entries with other codes produce no line, and an empty detail list produces no output at all.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DiefPA.Registros.Campos;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro21 : RegistroDiefPa, IRegistroMovimentoGia
    {
        /// <summary>
        /// Only the keys are read, as a filter on which revenue codes get written; the descriptions
        /// are never used. Three-digit codes are stored with a trailing space to fill four
        /// characters, so an entry matches only if its CodigoReceita carries the same padding. For
        /// example, "979 " matches but "979" does not.
        /// </summary>
        private static readonly Dictionary<string, string> codigoReceitaICMSAntecipado = new Dictionary<string, string>()
        {
            { "1174", "ICMS ANTECIPADO GLOSA CRÉDITO" },
            { "1173", "ICMS ANTECIPADO ESPECIAL" },
            { "1153", "ICMS - TRANSPORTE TRANSITO" },
            { "1152", "CESTA BÁSICA" },
            { "1150", "ICMS SUBST TRIBUTÁRIA FRONTEIRA" },
            { "1146", "ICMS ANTECIP. SOBRE ENTRADAS" },
            { "1145", "ICMS ANTECIPAÇÃO MEDICAMENTOS" },
            { "1141", "ICMS - DIFERENCIAL DE ALÍQUOTA" },
            { "1139", "ICMS SUBST TRIBUTÁRIA INTERNA" },
            { "1125", "ICMS ESTOQUE - PARA SIMPLES" },
            { "1124", "ICMS ESTOQUE" },
            { "1098", "OP. INTERESTADUAL/OUTROS PROD. SECUNDÁRIA" },
            { "1095", "OP. INTERESTADUAL/OUTROS PROD. PRIMÁRIA" },
            { "1036", "OP. INTERESTADUAL/MILHO" },
            { "1027", "OP. INTERESTADUAL/LATEX" },
            { "979 ", "OP. INTERESTADUAL/PIMENTA DO REINO" },
            { "976 ", "OP. INTERESTADUAL/PESCADO IN NATURA" },
            { "970 ", "OP. INTERESTADUAL/MADEIRA SERRADA" },
            { "967 ", "OP. INTERESTADUAL/MADEIRA SERRADA" },
            { "964 ", "OP. INTERESTADUAL/MADEIRA EM TORA" },
            { "946 ", "OP. INTERESTADUAL/GADO BOVINO OU VACUM" },
            { "943 ", "OP. INTERESTADUAL/FEIJÃO" },
            { "940 ", "OP. INTERESTADUAL/FARINHA DE MANDIOCA" },
            { "931 ", "OP. INTERESTADUAL/COURO BOVINO" },
            { "922 ", "OP. INTERESTADUAL/CARVÃO VEGETAL" },
            { "910 ", "OP. INTERESTADUAL/CACAU" },
            { "907 ", "OP. INTERESTADUAL/BORRACHA" },
            { "904 ", "OP. INTERESTADUAL/ARROZ C/ CASCA" },
        };

        private readonly IDiefPaStore _diefPaStore;
        readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        private readonly DataPeriodoDiefPa _referencia = new DataPeriodoDiefPa("referencia", true);
        /// <summary>
        /// Four-character code field, the same width as every key in the filter table.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDief _codReceita = new NumericoCodigoIdentificacaoDief("Codigo receita", 4, true);
        private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("valorIcms", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _ressarcimento = new NumericoGiaSp("ressarcimento", 14, isMandatory: true, isFixed: true, scale: 2);
        private readonly NumericoGiaSp _total = new NumericoGiaSp("Total", 14, isMandatory: true, isFixed: true, scale: 2);

        /// <summary>
        /// The movement list must be non-null, because ToList is called on it before it is handed
        /// to AddRecords.
        /// </summary>
        public Registro21(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_referencia);
            AddField(_codReceita);
            AddField(_valorIcms);
            AddField(_ressarcimento);
            AddField(_total);
        }

        /// <summary>
        /// Loops over the detail entries and writes a line only for listed codes. The method may
        /// write zero, one or many lines per call.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var apuracao = _diefPaStore.ResumoApuracaoIcmsDetalhe;

            foreach (var apuracaoDetalhe in apuracao)
            {
                // Comparison against the table keys is by exact string, so case and spaces must
                // match.
                if (codigoReceitaICMSAntecipado.Keys.Contains(apuracaoDetalhe.CodigoReceita))
                {
                    _subtipoRegistro.Value = "21";
                    // Every line gets the period start date from the store, not a date from the
                    // detail entry.
                    _referencia.Value = _diefPaStore.DataInicio;
                    _codReceita.Value = apuracaoDetalhe.CodigoReceita;
                    _valorIcms.Value = apuracaoDetalhe.ValorRecolher;
                    _ressarcimento.Value = 0m;
                    // Reimbursement is fixed at zero, so the total equals the entry's
                    // ValorRecolher. For example, 345.67 gives a total of 345.67.
                    _total.Value = _valorIcms.Value.To<decimal>() + _ressarcimento.Value.To<decimal>();

                    // One line is emitted for each matching entry, inside the loop.
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
