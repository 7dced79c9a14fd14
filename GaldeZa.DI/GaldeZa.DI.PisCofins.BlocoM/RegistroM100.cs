/*
 * Writes one M100 line per item in the store's M100Records, copying each item's values into a
 * fixed set of field objects before emitting the line. The fields are created once per instance
 * and registered with the base Registro in the constructor; Append only reassigns their Value. An
 * empty collection produces no output from this record, and the parent's indicator then depends on
 * the other lists.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM100 : Registro
    {
        /// <summary>
        /// Source of the M100Records read in Append; it is read afresh on each Append call rather
        /// than captured at construction.
        /// </summary>
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Each field object is shared by every line this record writes, so it keeps whatever Value
        /// was assigned last.
        /// </summary>
        private readonly Alpha _tipoCredito = new Alpha("COD_CRED", 3, false, true);
        private readonly Numerico _indOrigemCredito = new Numerico("IND_CRED_ORI", 1, true, false, 0);
        private readonly Numerico _baseCredito = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _percentualAliquotaPis = new Numerico("ALIQ_PIS", 19, false, false, 2);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _valorAliquotaPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorCredito = new Numerico("VL_CRED", 19, true, false, 2);
        private readonly Numerico _valorAjusteAcrescimo = new Numerico("VL_AJUS_ACRES", 19, true, false, 2);
        private readonly Numerico _valorAjusteReducao = new Numerico("VL_AJUS_REDUC", 19, true, false, 2);
        private readonly Numerico _valorCreditoDiferido = new Numerico("VL_CRED_DIF", 19, true, false, 2);
        private readonly Numerico _valorCreditoDisponivel = new Numerico("VL_CRED_DISP", 19, true, false, 2);
        private readonly Numerico _indicadorUsoCredito = new Numerico("IND_DESC_CRED", 1, true, false, 0);
        private readonly Numerico _valorCreditoDescontado = new Numerico("VL_CRED_DESC", 19, false, false, 2);
        private readonly Numerico _saldoCreditos = new Numerico("SLD_CRED", 19, true, false, 2);

        public RegistroM100(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("M100")
        {
            _storeContrib = storeContrib;
            // Child records are copied into the inherited Registros; RegistroM001 passes an empty
            // list, so none are added there.
            registrosFilhos.ForEach(c => Registros.Add(c));
            // Registration follows the AddField calls below, which run in the same sequence as the
            // Value assignments in Append.
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_tipoCredito);
            AddField(_indOrigemCredito);
            AddField(_baseCredito);
            AddField(_percentualAliquotaPis);
            AddField(_quantidadeBasePis);
            AddField(_valorAliquotaPis);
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
            // Example: two items give two lines, each filled from its own item. Because the fields
            // are reused, every one of the fourteen must be reassigned per item, or the previous
            // line's value would carry over.
            foreach (var m100 in _storeContrib.M100Records)
            {
                _tipoCredito.Value = m100.TipoCredito;
                _indOrigemCredito.Value = m100.IndicadorCreditoOriundo;
                _baseCredito.Value = m100.ValorBaseCalculo;
                _percentualAliquotaPis.Value = m100.PercentualAliquota;
                _quantidadeBasePis.Value = m100.QuantidadeBaseCalculo;
                _valorAliquotaPis.Value = m100.ValorAliquota;
                _valorCredito.Value = m100.ValorCreditoApurado;
                _valorAjusteAcrescimo.Value = m100.ValorAjusteAcrescimo;
                _valorAjusteReducao.Value = m100.ValorAjusteReducao;
                _valorCreditoDiferido.Value = m100.ValorCreditoDiferido;
                _valorCreditoDisponivel.Value = m100.ValorCreditoDisponivel;
                _indicadorUsoCredito.Value = m100.IndicadorCreditoDisponivel;
                _valorCreditoDescontado.Value = m100.ValorCreditoDescontado;
                _saldoCreditos.Value = m100.SaldoCreditos;
                // Must come after all fourteen assignments so the line holds only the current
                // item's values.
                AppendLine(stringBuilder);
            }
        }
    }
}
