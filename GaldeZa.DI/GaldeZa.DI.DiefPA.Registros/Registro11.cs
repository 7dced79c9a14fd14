/*
 * Writes one subtype "11" line per CFOP, summing the accounting value, ICMS base, ICMS,
 * exempt/non-taxed and other amounts over that CFOP's movements. The movements arrive through the
 * two-argument Append, which stores them and then runs the override, so the override depends on
 * that call order.
 */
#region

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Infra.Transactions;

#endregion

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro11 : RegistroDiefPa, IRegistroMovimentoGia
    {
        #region Constructor
        #region Fields

        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        /// <summary>
        /// Set only by the two-argument Append; until then it is null.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        private readonly NumericoCodigoIdentificacaoGiaSp _cfop = new NumericoCodigoIdentificacaoGiaSp("CFOP", 4);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContábil", 14, true, true, scale: 2);

        private readonly NumericoGiaSp _valorBaseCalculo = new NumericoGiaSp("BaseCálculo", 14, true, true, scale: 2);
        private readonly NumericoGiaSp _valorImposto = new NumericoGiaSp("Imposto", 14, true, true, scale: 2);

        private readonly NumericoGiaSp _valorIsentasNãoTributadas = new NumericoGiaSp("IsentasNãoTrib", 14, true, true,
            scale: 2);

        private readonly NumericoGiaSp _outrosValores = new NumericoGiaSp("Outras", 14, true, true, scale: 2);
        /// <summary>
        /// Passed to SomenteSemModelos to filter the movements before they are grouped.
        /// </summary>
        private static readonly string[] ModelosRegistro = { "03", "3A", "3B", "99" };

        #endregion

        public Registro11(List<IRegistroMovimentoGia> registroMovimentos)
            : base("88")
        {
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos);
        }

        #endregion

        #region Private Methods

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_cfop);
            AddField(_valorContabil);
            AddField(_valorBaseCalculo);
            AddField(_valorImposto);
            AddField(_valorIsentasNãoTributadas);
            AddField(_outrosValores);
        }
        #endregion

        #region Overrides
        public override void Append(IStringBuilder stringBuilder)
        {
            // After the SomenteSemModelos and SomenteNaoCancelados filters, rows are grouped by
            // CFOP and sorted ascending by it; for example, rows with CFOP 5102, 1102 and 5102
            // give two lines, 1102 first, then 5102 with both its rows summed.
            var movimentos = _movimentos.SomenteSemModelos(ModelosRegistro).SomenteNaoCancelados()
                .GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop);

            // No group means no line is written.
            foreach (var movimento in movimentos)
            {
                _subtipoRegistro.Value = "11";
               

                var cfop = movimento.Key.Cfop;

                _cfop.Value = cfop;
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                _valorBaseCalculo.Value = movimento.Sum(c => c.BaseIcms);
                _valorImposto.Value = movimento.Sum(c => c.ValorIcms);
                _valorIsentasNãoTributadas.Value = movimento.Sum(c => c.ValorIcsmIsentas);
                _outrosValores.Value = movimento.Sum(c => c.ValorIcmsOutras);


                AppendLine(stringBuilder);
            }
        }


        /// <summary>
        /// Entry point used by a parent record: the list replaces any earlier one, so each call
        /// reports only the movements it is given.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        #endregion
    }
}
