/*
 * Builds the subtype 18 line of the ICMS assessment from the store's summary totals and its
 * adjustment tables. Append first sums the DIFALPA debit adjustments. It then splits the summary's
 * ValorAjusteDebito into that Difal part and the rest, fills the eleven fields and writes one line
 * through AppendLine. Several fields are fixed at zero, and the total is built from three of the
 * filled values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DiefPA.Registros
{
    /// <summary>
    /// Apuração do ICMS - Não-Cumulativo ou Indústria
    /// </summary>
    public class Registro18 : RegistroDiefPa, IRegistroMovimentoGia
    {
        private readonly IDiefPaStore _diefPaStore;

        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2, false, false, null);
        private readonly NumericoGiaSp _valorDebitoMovFiscal = new NumericoGiaSp("ValorDebitoMovFiscal", 14, true, true, 2);
        private readonly NumericoGiaSp _valorOutrosDebitos = new NumericoGiaSp("Outros debitos", 14, true, true, 2);
        private readonly NumericoGiaSp _valorSaldoCredorTransp = new NumericoGiaSp("ValorSaldoCredorTransp", 14, true, true, 2);
        private readonly NumericoGiaSp _valorSaldoCredorOutroEstab = new NumericoGiaSp("valorSaldoCredorOutroEstab", 14, true, true, 2);
        private readonly NumericoGiaSp _valorAjusteDebito = new NumericoGiaSp("ValorAjusteDebito", 14, true, true, 2);
        private readonly NumericoGiaSp _valorEstornoCreditos = new NumericoGiaSp("ValorEstornoCreditos", 14, true, true, 2);
        private readonly NumericoGiaSp _chequeMoradia = new NumericoGiaSp("chequeMoradia", 14, true, true, 2);
        private readonly NumericoGiaSp _valorEstornoCredito = new NumericoGiaSp("ValorEstornoCredito", 14, true, true, 2);
        private readonly NumericoGiaSp _valorDifalSaidas = new NumericoGiaSp("Débitos de Difal Saídas do PA para outra UF", 14, true, true, 2);
        private readonly NumericoGiaSp _total = new NumericoGiaSp("total", 14, true, true, 2);

        public Registro18(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos) : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            // AddRecords receives a new list, typed as IRegistroGia, of the same movement records.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }
        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_valorDebitoMovFiscal);
            AddField(_valorOutrosDebitos);
            AddField(_valorSaldoCredorTransp);
            AddField(_valorSaldoCredorOutroEstab);
            AddField(_valorAjusteDebito);
            AddField(_valorEstornoCreditos);
            AddField(_chequeMoradia);
            AddField(_valorEstornoCredito);
            AddField(_valorDifalSaidas);
            AddField(_total);

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var apuracao = _diefPaStore.ResumoApuracaoIcms;
            _subtipoRegistro.Value = "18";

            // Each adjustment movement is matched to its tax, its adjustment and that adjustment's
            // UF rows. Only group "0" adjustments on tax type 1 with DIFALPA in TipoDado1 are
            // kept, and their Valor is summed, giving 0 when none match.
            var valorAjusteDebitoDifalSaida = (from ajm in _diefPaStore.AjusteDaApuracaoMov
                                               join i in _diefPaStore.Impostos on ajm.Imposto equals i.ID
                                               join aj in _diefPaStore.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                                               join ajUf in _diefPaStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                                               where aj.Grupo == "0" && i.Tipo == 1 && ajm.TipoDado1 == "DIFALPA"
                                               select new { ajm.ID, Uf = ajUf.Sefaz, NaturezaDebCred = ajm.Complemento, Valor = ajm.Valor, NrDoc = ajm.NumeroDocumento, NrDeclaracao = ajm.NumeroDeclaracao })
                                               .Sum(c => c.Valor);

            // This is what is left of the adjustment debits once the Difal part is taken out. A
            // ValorAjusteDebito of 500.00 with 120.00 of DIFALPA gives 380.00 here and 120.00 in
            // the Difal field.
            decimal valorAjusteDebitoMenosDifalSaida = apuracao.ValorAjusteDebito - valorAjusteDebitoDifalSaida;

            _valorDebitoMovFiscal.Value = apuracao.ValorDebitoMovFiscal;
            // This field takes the full ValorAjusteDebito with the Difal part included, while the
            // two split parts go to separate fields below.
            _valorOutrosDebitos.Value = apuracao.ValorAjusteDebito;
            // Carried credit balances, both transferred and from another establishment, are
            // written as zero rather than read from the store.
            _valorSaldoCredorTransp.Value = 0M;
            _valorSaldoCredorOutroEstab.Value = 0M;
            _valorAjusteDebito.Value = valorAjusteDebitoMenosDifalSaida;
            _valorDifalSaidas.Value = valorAjusteDebitoDifalSaida;
            // Both estorno fields get the same ValorEstornoCredito from the summary.
            _valorEstornoCreditos.Value = apuracao.ValorEstornoCredito;
            _chequeMoradia.Value = 0M;
            _valorEstornoCredito.Value = apuracao.ValorEstornoCredito;
            // The total adds the movement debit, the full adjustment debit and the credit
            // reversal, so 1000.00, 500.00 and 20.00 give 1520.00. The split fields and the zero
            // fields do not enter it.
            _total.Value = _valorDebitoMovFiscal.Value.To<decimal>()
                + _valorOutrosDebitos.Value.To<decimal>()
                + _valorEstornoCreditos.Value.To<decimal>();

            // The line is written only after every value above is set, so it carries this call's
            // figures.
            AppendLine(stringBuilder, null);

        }
    }
}
