/*
 * Emits one B420 line per pair of ISS rate and service code. The totals come from non-cancelled
 * outgoing Bloco B movements whose item is a service item. Append filters the movements first.
 * AppendTotalizarPrestacoes then joins, groups and, for each group, reassigns every shared field
 * object before calling AppendLine, so each line carries only its own group's totals.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB420 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// Monetary fields with two decimals. They are instance fields reused for every group, and
        /// each group assigns all of them before its line is written.
        /// </summary>
        private readonly Numerico _valoritemDocumento = new Numerico("VL_CONT_P", 18, isMandatory: false, scale: 2);
        private readonly Numerico _valorBaseIss = new Numerico("VL_BC_ISS_P", 18, isMandatory: false, scale: 2);
        private readonly Numerico _aliqIss = new Numerico("ALIQ_ISS", 18, isMandatory: false, scale: 2);
        private readonly Numerico _valorIssIsento = new Numerico("VL_ISNT_ISS_P", 18, isMandatory: false, scale: 2);
        private readonly Numerico _valorIss = new Numerico("VL_ISS_P", 18, isMandatory: false, scale: 2);
        private readonly NumericoCodigoIdentificacao _codigoServico = new NumericoCodigoIdentificacao("COD_SERV", isMandatory: true, length: 4);


        public RegistroB420(IFiscalStore fiscalStore) : base("B420")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_valoritemDocumento);
            AddField(_valorBaseIss);
            AddField(_aliqIss);
            AddField(_valorIssIsento);
            AddField(_valorIss);
            AddField(_codigoServico);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only outgoing, non-cancelled movements of the Bloco B models are totalled here;
            // incoming movements never reach this record.
            var docsaida = _fiscalStore.Movimentos.SomenteSaidas().SomenteModelos(BlocoB.ModelosBlocoB020).SomenteNaoCancelados();
            AppendTotalizarPrestacoes(stringBuilder, docsaida);
        }

        private void AppendTotalizarPrestacoes(IStringBuilder stringBuilder, IEnumerable<Movimento> docsaida)
        {
            // The inner join drops movements with no service item of the same code and repeats a
            // movement once for each matching service item. Grouping by rate and service code then
            // yields one output line per distinct pair.
            foreach (var grupo in docsaida.Join(_fiscalStore.ItensServico, m => m.Item, it => it.Codigo, (m, it) => new { movimento = m, it.CodigoServicoFornecimento })
                                          .GroupBy(c => new { c.movimento.AliqIssValor, c.CodigoServicoFornecimento }))
            {
                _valoritemDocumento.Value = grupo.Sum(c => c.movimento.ValorContabil);
                _valorBaseIss.Value = grupo.Sum(c => c.movimento.ValorBaseIss);
                _aliqIss.Value = grupo.Key.AliqIssValor;
                _valorIss.Value = grupo.Sum(c => c.movimento.ValorIss);

                // The exempt amount is accounting value minus ISS base, e.g. 1000 - 800 = 200; it
                // goes negative if the base exceeds the value.
                decimal isento = grupo.Sum(c => c.movimento.ValorContabil) - grupo.Sum(c => c.movimento.ValorBaseIss);

                _valorIssIsento.Value = isento;
                // Spaces are removed from the service code before it is stored in the four-digit
                // identifier field.
                _codigoServico.Value = grupo.Key.CodigoServicoFornecimento.ToString().RemoverTodosOsCaracteresEspacos();

                AppendLine(stringBuilder);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
