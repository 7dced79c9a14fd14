/*
 * Writes the type 20 occurrence lines from the parameter object's sub-item codes and adjustment
 * movements. For each grouped sub-item it fills the shared field objects and writes one line,
 * letting every child register given to the constructor append its own lines for the same code.
 * Codes ending in 99 get one line per adjustment; other codes get one summed line.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR20_Ocorrencias : RegistroGiaSp, IRegistroMovimentoGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;
        private readonly List<IRegistroSubItemGia> _registroMovimentos;

        private List<Movimento> _movimentos;

        private readonly NumericoGiaSp _codigoSubItem = new NumericoGiaSp("CódSubItem", 5, true, true);
        private readonly NumericoGiaSp _valorSubItem = new NumericoGiaSp("Valor", 15, true, true, 2);
        private readonly NumericoGiaSp _propriaOuSubstituicaoTributaria = new NumericoGiaSp("PrópriaOuST", 1, true, true);
        private readonly AlphaGiaSp _fundamentacaoLegal = new AlphaGiaSp("FLegal", 100);
        private readonly AlphaGiaSp _descricaoOcorrencia = new AlphaGiaSp("Ocorrência", 300);
        /// <summary>
        /// Counter fields tied to child record types 25 to 28; this class never assigns them a
        /// value.
        /// </summary>
        private readonly NumericoQuantidadeFilhoGiaSp _q25 = new NumericoQuantidadeFilhoGiaSp("Q25", "25");
        private readonly NumericoQuantidadeFilhoGiaSp _q26 = new NumericoQuantidadeFilhoGiaSp("Q26", "26");
        private readonly NumericoQuantidadeFilhoGiaSp _q27 = new NumericoQuantidadeFilhoGiaSp("Q27", "27");
        private readonly NumericoQuantidadeFilhoGiaSp _q28 = new NumericoQuantidadeFilhoGiaSp("Q28", "28");

        public CR20_Ocorrencias(IParametroGiaSP parametroGiaSp, List<IRegistroSubItemGia> registroMovimentos) : base("20")
        {
            _parametroGiaSp = parametroGiaSp;
            _registroMovimentos = registroMovimentos;

            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_codigoSubItem);
            AddField(_valorSubItem);
            AddField(_propriaOuSubstituicaoTributaria);
            AddField(_fundamentacaoLegal);
            AddField(_descricaoOcorrencia);
            AddField(_q25);
            AddField(_q26);
            AddField(_q27);
            AddField(_q28);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Ordering before grouping makes the lines come out by ascending code. Entries that
            // share a code but differ in ID, Legislacao or Descricao each produce their own lines.
            foreach (var ajuste in _parametroGiaSp.GiaCodigosSubItems.OrderBy(c => c.SequencialOcorrencia).GroupBy(c => new { c.ID, c.SequencialOcorrencia, c.Legislacao, c.Descricao }))
            {
                var codigoSubItem = ajuste.Key.SequencialOcorrencia;

                // The branch is chosen by the code's invariant decimal text: 799 takes this
                // branch, while 730 falls through to the summed line. A 99 code with no matching
                // adjustments writes nothing.
                if (codigoSubItem.ToString(CultureInfo.InvariantCulture).EndsWith("99"))
                {
                    var ajustes = _parametroGiaSp.AjusteApuracaoMovimentos.Where(c => c.GIA == ajuste.Key.SequencialOcorrencia).ToList();

                    foreach (var valor in ajustes)
                    {
                        // The field objects are shared by all lines, so each one is reset before
                        // every AppendLine to keep the previous line's values out.
                        _codigoSubItem.Value = ajuste.Key.SequencialOcorrencia;
                        _valorSubItem.Value = valor.Valor;
                        _propriaOuSubstituicaoTributaria.Value = "0";
                        _fundamentacaoLegal.Value = ajuste.Key.Legislacao.NoSimbols();
                        _descricaoOcorrencia.Value = ajuste.Key.Descricao.NoSimbols().NoAccents();

                        // A non-empty ProcessoComplemento replaces _fundamentacaoLegal, and a
                        // non-empty Complement replaces _descricaoOcorrencia.
                        if (!string.IsNullOrEmpty(valor.ProcessoComplemento))
                        {
                            _fundamentacaoLegal.Value = valor.ProcessoComplemento.NoSimbols().NoAccents();
                        }

                        if (!string.IsNullOrEmpty(valor.Complemento))
                        {
                            _descricaoOcorrencia.Value = valor.Complemento.NoSimbols().NoAccents();
                        }

                        // The callback calls each child register with the current code, so each
                        // child filters its own output by that code.
                        AppendLine(stringBuilder, stringBuilderChield => _registroMovimentos.ForEach(c => { c.Append(stringBuilderChield, ajuste.Key.SequencialOcorrencia); }));
                    }

                    continue;
                }
                
                // Non-99 codes always write exactly one line, with a value of 0 when no adjustment
                // matches. For example, adjustments of 100.00 and 50.00 give 150.00.
                var ajustesBasicos = _parametroGiaSp.AjusteApuracaoMovimentos.Where(c => c.GIA == ajuste.Key.SequencialOcorrencia).ToList();
                _codigoSubItem.Value = ajuste.Key.SequencialOcorrencia;
                _valorSubItem.Value = ajustesBasicos.Sum(c => c.Valor);
                _propriaOuSubstituicaoTributaria.Value = "0";
                _fundamentacaoLegal.Value = string.Empty;
                _descricaoOcorrencia.Value = string.Empty;

                AppendLine(stringBuilder, stringBuilderChield => _registroMovimentos.ForEach(c => { c.Append(stringBuilderChield, ajuste.Key.SequencialOcorrencia); }));
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
