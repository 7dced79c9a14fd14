/*
 * Builds A4 records from a list of Movimento entries, writing one line per state and month whose
 * exits carry ICUFD or FCUFD amounts. The constructor registers four field objects once, and every
 * group reuses them. Append overwrites their values for each group and then calls AppendLine, so
 * each line reflects the group just computed. Due dates and adjustment values come from the
 * IGiaStStore passed to the constructor.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.GIA.GiaSt;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaST
{
    public class AnexoIV : RegistroGiaSt,
        IRegistroMovimentoGia, IRegistroGia
    {
        private readonly IGiaStStore _giaStStore;

        private readonly NumericoDataGiaSp _dataUfDestino = new NumericoDataGiaSp("Data de Vencimento do ICMS Devido à UF de Destino", true, 8);
        private readonly NumericoGiaSp _valorIcms = new NumericoGiaSp("", 15, true, true, 2);
        private readonly NumericoDataGiaSp _dataFcp = new NumericoDataGiaSp("Data de Vencimento FCP", true, 8);
        private readonly NumericoGiaSp _valorIcmsFcp = new NumericoGiaSp("", 15, true, true, 2);
        public AnexoIV(IGiaStStore giaStStore) : base("A4")
        {            
            _giaStStore = giaStStore;

            AddFields();
        }

        private void AddFields()
        {         
            AddField(_dataUfDestino);
            AddField(_valorIcms);
            AddField(_dataFcp);
            AddField(_valorIcmsFcp);
        }
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            // The key is Estado plus the month number alone, so exits from the same month of
            // different years fall into one group.
            foreach (var mov in movimentos.SomenteSaidas().Where(c => c.ValorIcmsICUFD > decimal.Zero || c.ValorIcmsPobrezaFCUFD > decimal.Zero).GroupBy(c => new { c.Estado, c.DocLanc.Month }))
            {
                // Both due dates are taken from the latest DocLanc in the group and the group's
                // state.
                _dataUfDestino.Value = GIASTExtensoes.ObterDataVencimentoIcmsDestino(mov.Max(c => c.DocLanc), _giaStStore, mov.Key.Estado);
                _dataFcp.Value = GIASTExtensoes.ObterDataVencimentoFcp(mov.Max(c => c.DocLanc), _giaStStore, mov.Key.Estado);

                // Entries are not limited to the group's month: every entry of model 55 and
                // situation 00 from the same state with a positive ICUFD counts against the exit
                // total.
                var valorIcmsDestinoEntrada = movimentos.SomenteEntradas().SomenteModelos("55").SomenteSituacoes("00").Where(c => c.Estado == mov.Key.Estado && c.ValorIcmsICUFD > decimal.Zero).Sum(c => c.ValorIcmsICUFD);

                // All rows of a group share one Estado, so Max here just yields that state;
                // matching adjustments are summed whatever their date.
                var valorIcmsDestinoSaidaServicoEducacional = _giaStStore.AjusteApuracaoMovimento.Where(c => c.UF == mov.Max(d => d.Estado)).ToList().Sum(c => c.Valor);


                // Example: exits 500, entries 120 and adjustments 50 give 330; with entries of 600
                // the result is -220, and the field is set to zero.
                var valorIcms = mov.SomenteModelos("55").SomenteSituacoes("00").Sum(c => c.ValorIcmsICUFD) - valorIcmsDestinoEntrada - valorIcmsDestinoSaidaServicoEducacional;

                _valorIcms.Value = valorIcms.IsNegative()
                    ? decimal.Zero
                    : valorIcms;

                var valorIcmsFcpEntrada = movimentos.SomenteEntradas().SomenteModelos("55").SomenteSituacoes("00").Where(c => c.Estado == mov.Key.Estado && c.ValorIcmsPobrezaFCUFD > decimal.Zero).Sum(c => c.ValorIcmsPobrezaFCUFD);

                // Unlike the ICMS total, this FCP exit sum covers the whole group without the
                // model and situation filters.
                var valorIcmsFcpSaidaSemServicoEducacional = mov.Sum(c => c.ValorIcmsPobrezaFCUFD);

                var valorIcmsFcp = valorIcmsFcpSaidaSemServicoEducacional - valorIcmsFcpEntrada;

                _valorIcmsFcp.Value = valorIcmsFcp.IsNegative()
                    ? decimal.Zero
                    : valorIcmsFcp;

                // A group whose two values both end at zero writes no line, even though it passed
                // the filter above.
                if (_valorIcms.Value.To<decimal>() == decimal.Zero && _valorIcmsFcp.Value.To<decimal>() == decimal.Zero)
                    continue;

                AppendLine(stringBuilder);
                    
            }                         
        }

    }
    /// <summary>
    /// Uses the same base as the value fields above, but with 6 and 0 where they pass 15 and 2. It
    /// adds a RecordName that the constructor sets and that can be changed later.
    /// </summary>
    public class NumericoQuantidadeFilhoGiaST : NumericoGiaSp
    {
        public NumericoQuantidadeFilhoGiaST(string nomeCampo, string recordName) : base(nomeCampo, 6, true, true, 0)
        {
            RecordName = recordName;
        }
        public string RecordName { get; set; }
    }
}
