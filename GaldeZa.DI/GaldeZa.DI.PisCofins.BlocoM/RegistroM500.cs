/*
 * Writes one M500 line for each entry in the store's M500Records. For each entry it copies
 * fourteen values into reusable field objects and then calls AppendLine. The constructor registers
 * the given child records in the base Registros collection and then adds the fields in a fixed
 * order, which becomes the column order of each line. The fields differ in their constructor
 * arguments; the quantity fields pass a further trailing argument of 3 or 4.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM500 : Registro
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Each field keeps its last assigned Value between rows. Append assigns all fourteen
        /// before every line, so nothing carries over from the previous entry.
        /// </summary>
        private readonly Alpha _tipoCredito = new("COD_CRED", 3, false, true);
        private readonly Numerico _indOrigemCredito = new("IND_CRED_ORI", 1, true, false);
        private readonly Numerico _baseCreditoCofins = new("VL_BC_COFINS", 19);
        private readonly Numerico _percentualAliquotaCofins = new("ALIQ_COFINS", 19);
        private readonly Numerico _quantidadeBaseCofins = new("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _valorAliquotaCofins = new("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorCredito = new("VL_CRED", 19, true, false);
        private readonly Numerico _valorAjusteAcrescimo = new("VL_AJUS_ACRES", 19, true, false);
        private readonly Numerico _valorAjusteReducao = new("VL_AJUS_REDUC", 19, true, false);
        private readonly Numerico _valorCreditoDiferido = new("VL_CRED_DIF", 19, true, false);
        private readonly Numerico _valorCreditoDisponivel = new("VL_CRED_DISP", 19, true, false);
        private readonly Numerico _indicadorUsoCredito = new("IND_DESC_CRED", 1, true, false);
        private readonly Numerico _valorCreditoDescontado = new("VL_CRED_DESC", 19);
        private readonly Numerico _saldoCreditos = new("SLD_CRED", 19, true, false);

        public RegistroM500(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("M500")
        {
            _storeContrib = storeContrib;

            // Children are registered before AddFields runs.
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        /// <summary>
        /// The call order here fixes the column layout, so a field added or moved here shifts every
        /// later column.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoCredito);
            AddField(_indOrigemCredito);
            AddField(_baseCreditoCofins);
            AddField(_percentualAliquotaCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_valorAliquotaCofins);
            AddField(_valorCredito);
            AddField(_valorAjusteAcrescimo);
            AddField(_valorAjusteReducao);
            AddField(_valorCreditoDiferido);
            AddField(_valorCreditoDisponivel);
            AddField(_indicadorUsoCredito);
            AddField(_valorCreditoDescontado);
            AddField(_saldoCreditos);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no entries in M500Records, no line is written.
            foreach(PisCofinsM500 m500 in _storeContrib.M500Records)
            {
                _tipoCredito.Value = m500.TipoCredito;
                _indOrigemCredito.Value = m500.IndicadorCreditoOriundo;
                _baseCreditoCofins.Value = m500.ValorBaseCalculo;
                _percentualAliquotaCofins.Value = m500.PercentualAliquota;
                _quantidadeBaseCofins.Value = m500.QuantidadeBaseCalculo;
                _valorAliquotaCofins.Value = m500.ValorAliquota;
                _valorCredito.Value = m500.ValorCreditoApurado;
                _valorAjusteAcrescimo.Value = m500.ValorAjusteAcrescimo;
                _valorAjusteReducao.Value = m500.ValorAjusteReducao;
                _valorCreditoDiferido.Value = m500.ValorCreditoDiferido;
                _valorCreditoDisponivel.Value = m500.ValorCreditoDisponivel;
                // IND_DESC_CRED takes its value from IndicadorCreditoDisponivel.
                _indicadorUsoCredito.Value = m500.IndicadorCreditoDisponivel;
                _valorCreditoDescontado.Value = m500.ValorCreditoDescontado;
                _saldoCreditos.Value = m500.SaldoCreditos;

                // AppendLine must come after all fourteen assignments, because it writes the
                // fields' current values.
                AppendLine(stringBuilder);
            }
        }
    }
}
