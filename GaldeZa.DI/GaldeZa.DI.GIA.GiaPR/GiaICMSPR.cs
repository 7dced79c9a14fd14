/*
 * Produces the "2" record of the GIA PR output, where each line is a numbered entry carrying one
 * decimal amount. Append reads the period's entries and exits from ParametroGiaPR.Movimentos and
 * splits them into category lists with filtering extension methods. It sums ValorContabil,
 * BaseIcms and a few balance fields per list into a dictionary keyed by entry number, adding each
 * category sum into a running subtotal as it is stored. The last group of entries copies figures
 * from ParametroGiaPR.ResumoApuracaoIcms, and then the same two field objects are refilled and
 * written once per dictionary entry.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaPR.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaPR
{
    /// <summary>
    /// Holds one number/value field pair that is refilled for every output line, so after Append
    /// returns the fields still carry the values of the last line written.
    /// </summary>
    public class GiaICMSPR : RegistroGiaPR
    {
        /// <summary>
        /// Passes "2" to the base as the record identifier. The two fields are already built when
        /// AddFields runs, because C# field initializers execute before the base constructor call.
        /// </summary>
        public GiaICMSPR()
            : base("2")
        {
            AddFields();
        }

        /// <summary>
        /// Key of the current dictionary entry; every key Append uses lies between 2 and 90, so it
        /// never needs more than two digits.
        /// </summary>
        private readonly NumericoGiaPR _numeroLinha =
            new NumericoGiaPR("Gia_NumeroLinha", 2, true, true, 0);

        /// <summary>
        /// Amount of the current entry, overwritten together with _numeroLinha before each
        /// AppendLine.
        /// </summary>
        private readonly NumericoGiaPR _valorLinha =
            new NumericoGiaPR("Gia_ValorLinha", 15, true, true, 2);

        /// <summary>
        /// Registers the number field before the value field; if the base emits fields in
        /// registration order, each line starts with the entry number.
        /// </summary>
        private void AddFields()
        {
            AddField(_numeroLinha);
            AddField(_valorLinha);
        }

        /// <summary>
        /// Recomputes everything from ParametroGiaPR on every call; the dictionary is local, so
        /// nothing carries over between calls. A category with no movements still produces its
        /// entry, because Sum over an empty list returns 0.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Keyed by entry number. Dictionary.Add throws ArgumentException on a repeated key, so
            // each entry number can be added only once in this method.
            var linhas = new Dictionary<int, decimal>();
            //---------------------------------------

            var todasAsEntradaSaida = ParametroGiaPR.Movimentos.TodasEntradas().ToList();
            // Each category is materialized with ToList, so the two Sum calls per category (one
            // for its own entry, one for the running total) walk a list instead of re-running the
            // filter.
            var entradasMercadoriasAquisicaoServicoPrestado =
                todasAsEntradaSaida.EntradasMercadoriasAquisicaoServicoPrestado().ToList();

            var entradasMercadoriasAquisicaoServicoPrestadoOutrosEstados =
                todasAsEntradaSaida.EntradasMercadoriasAquisicaoServicoPrestadoOutrosEstados().ToList();

            var entradasMercadoriasAquisicaoServicoExterior =
                todasAsEntradaSaida.EntradasMercadoriasAquisicaoServicoExterior().ToList();

            var entradasMercadoriasAquisicaoServicoEstadoOutrosEstados =
                todasAsEntradaSaida.EntradasMercadoriasAquisicaoServicoEstadoOutrosEstados().ToList();

            var entradasAtivoImobilizadoMaterialUsoConsumo =
                todasAsEntradaSaida.EntradasAtivoImobilizadoMaterialUsoConsumo().ToList();

            var entradasAquisicaoServicoEnergiaEletrica =
                todasAsEntradaSaida.EntradasAquisicaoServicoEnergiaEletrica().ToList();

            var entradasAquisicaoServicoComunicacao =
                todasAsEntradaSaida.EntradasAquisicaoServicoComunicacao().ToList();

            var entradasNenhumDosCfopsAcima =
                todasAsEntradaSaida.EntradasNenhumDosCfopsAcima().ToList();

            // Exits are filtered the same way, but into six categories instead of the entries'
            // eight; there are no separate energy or communication lists on the exit side.
            var todasAsSaidas = ParametroGiaPR.Movimentos.TodasSaidas().ToList();

            var saidasMercadoriasAquisicaoServicoPrestado =
                todasAsSaidas.SaidasMercadoriasAquisicaoServicoPrestado().ToList();

            var saidasMercadoriasAquisicaoServicoPrestadoOutrosEstados =
                todasAsSaidas.SaidasMercadoriasAquisicaoServicoPrestadoOutrosEstados().ToList();

            var saidasMercadoriasAquisicaoServicoExterior =
                todasAsSaidas.SaidasMercadoriasAquisicaoServicoExterior().ToList();

            var saidasMercadoriasAquisicaoServicoEstadoOutrosEstados =
                todasAsSaidas.SaidasMercadoriasAquisicaoServicoEstadoOutrosEstados().ToList();

            var saidasAtivoImobilizadoMaterialUsoConsumo =
                todasAsSaidas.SaidasAtivoImobilizadoMaterialUsoConsumo().ToList();

            var saidasNenhumDosCfopsAcima =
                todasAsSaidas.SaidasNenhumDosCfopsAcima().ToList();

            // Summary figures are read directly from this object without summing. They feed
            // entries 51–53, 61–64, 80 and 90.
            var ApurarPeriodoResumo = ParametroGiaPR.ResumoApuracaoIcms;

            //----------------------------------------

            ParametroGiaPR.QuantidadeRegistros2 = 0;

            //----------------------------

            linhas.Add(2, 0m);
            // Entries 2, 4, 6 and 10 are always written as zero; no movement data feeds them.
            linhas.Add(4, 0m);
            linhas.Add(6, 0m);
            linhas.Add(10, 0m);

            // Running total for entry 20: each accounting-value category below is stored as its
            // own entry and also added here. Example: 1,000.00 in entry 11, 250.00 in entry 13 and
            // nothing elsewhere give entry 20 = 1,250.00.
            decimal valorContabilEntradasMercadoriasAquisicaoServico = 0;

            //GGG-AAUQ-23-Valor contábil de entradas de mercadorias e aquisição de serviços prestados
            linhas.Add(11, entradasMercadoriasAquisicaoServicoPrestado.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasMercadoriasAquisicaoServicoPrestado.Sum(c => c.ValorContabil);
            //-------------------

            //GGG-AAUQ-24-Valor contábil de entradas de mercadorias e aquisição de serviços prestados de aquisições de outros estados
            linhas.Add(13, entradasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.ValorContabil);
            //-----------------

            //GGG-AAUQ-25-Valor contábil de importações
            linhas.Add(14, entradasMercadoriasAquisicaoServicoExterior.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasMercadoriasAquisicaoServicoExterior.Sum(c => c.ValorContabil);
            //--------------

            //GGG-AAUQ-26-Valor contábil de outros estados
            linhas.Add(15, entradasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.ValorContabil);
            //----------------

            //GGG-AAUQ-27-Valor contábil de ativo imobilizado e material de uso ou consumo
            linhas.Add(16, entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.ValorContabil));
            // The fixed-asset and consumption-material entry list feeds entry 16 here, entry 26 as
            // tax base and entry 66 as a credit balance.
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.ValorContabil);
            //----------------------

            //GGG-AAUQ-28-Valor contábil de aquisições de serviço de energia elétrica
            linhas.Add(17, entradasAquisicaoServicoEnergiaEletrica.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasAquisicaoServicoEnergiaEletrica.Sum(c => c.ValorContabil);
            //---------------

            //GGG-AAUQ-29-Valor contábil de aquisições de serviço de comunicação
            linhas.Add(18, entradasAquisicaoServicoComunicacao.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasAquisicaoServicoComunicacao.Sum(c => c.ValorContabil);
            //-------------------

            //GGG-AAUQ-30-Valor contábil que não se inclui em nenhum dos campos acima
            linhas.Add(19, entradasNenhumDosCfopsAcima.Sum(c => c.ValorContabil));
            valorContabilEntradasMercadoriasAquisicaoServico +=
                entradasNenhumDosCfopsAcima.Sum(c => c.ValorContabil);
            //----------------

            //GGG-AAUQ - TOTAL
            linhas.Add(20, valorContabilEntradasMercadoriasAquisicaoServico);
            //---------------------------------------

            decimal valorBaseCalculoTodasEntradas = 0;

            //Base de cálculo das entradas de mercadorias e aquisição de serviços prestados
            linhas.Add(21, entradasMercadoriasAquisicaoServicoPrestado.Sum(c => c.BaseIcms));
            // Tax bases follow the same pattern into entry 30, using BaseIcms over the same eight
            // entry lists. Key 22 is never added, just as key 12 is skipped among the accounting
            // values.
            valorBaseCalculoTodasEntradas += entradasMercadoriasAquisicaoServicoPrestado.Sum(c => c.BaseIcms);
            //------------------

            //Base de cálculo das entradas de outros estados
            linhas.Add(23, entradasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas +=
                entradasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.BaseIcms);
            //------------

            //Base de cálculo das importações
            linhas.Add(24, entradasMercadoriasAquisicaoServicoExterior.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas += entradasMercadoriasAquisicaoServicoExterior.Sum(c => c.BaseIcms);
            //----------------------

            linhas.Add(25, entradasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas +=
                entradasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.BaseIcms);
            //----------------------------------

            linhas.Add(26, entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas +=
                entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.BaseIcms);
            //---------------------------

            linhas.Add(27, entradasAquisicaoServicoEnergiaEletrica.Sum(c => c.BaseIcms));
            // Energy and communication purchases appear only on the entry side, in entries 17–18
            // and 27–28.
            valorBaseCalculoTodasEntradas += entradasAquisicaoServicoEnergiaEletrica.Sum(c => c.BaseIcms);
            //----------------------------

            linhas.Add(28, entradasAquisicaoServicoComunicacao.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas += entradasAquisicaoServicoComunicacao.Sum(c => c.BaseIcms);
            //---------------------

            linhas.Add(29, entradasNenhumDosCfopsAcima.Sum(c => c.BaseIcms));
            valorBaseCalculoTodasEntradas +=
                entradasNenhumDosCfopsAcima.Sum(c => c.BaseIcms);
            //-----------------

            //Base de cálculo total das entradas
            linhas.Add(30, valorBaseCalculoTodasEntradas);
            //-------------

            decimal valorContabilSaidasMercadoriasAquisicaoServico = 0;
            //GGG-SPSS-52-Valor contábil de saídas de mercadorias e de prestações de serviços para o mesmo estado
            linhas.Add(31, saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.ValorContabil));
            // Exit accounting values accumulate into entry 40 from entries 31, 33, 34, 35, 36 and
            // 39; keys 32, 37 and 38 are never added.
            valorContabilSaidasMercadoriasAquisicaoServico += saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.ValorContabil);

            //------------------

            //GGG-SPSS-53-Valor contábil de saídas de mercadorias e de prestações de serviços para outros estados
            linhas.Add(33, saidasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.ValorContabil));
            valorContabilSaidasMercadoriasAquisicaoServico += saidasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.ValorContabil);
            //--------------

            //GGG-SPSS-54-Valor contábil de saídas de mercadorias e de prestações de serviços para o exterior
            linhas.Add(34, saidasMercadoriasAquisicaoServicoExterior.Sum(c => c.ValorContabil));
            valorContabilSaidasMercadoriasAquisicaoServico += saidasMercadoriasAquisicaoServicoExterior.Sum(c => c.ValorContabil);
            //------------------

            //GGG-SPSS-55-Valor contábil de saídas de mercadorias e de prestações de Serviços para outros estados- v2
            linhas.Add(35, saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.ValorContabil));
            valorContabilSaidasMercadoriasAquisicaoServico +=
                saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.ValorContabil);

            //------------

            //GGG-SPSS-56-Valor contábil de ativo imobilizado, materiais de uso ou consumo , energia elétrica, comunicação e analogos
            linhas.Add(36, saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.ValorContabil));
            valorContabilSaidasMercadoriasAquisicaoServico +=
                saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.ValorContabil);
            //-------------------

            //GGG-SPSS-57-Valor contábil de saídas não se inclui em nenhum dos campos acima
            linhas.Add(39, saidasNenhumDosCfopsAcima.Sum(c => c.ValorContabil));
            valorContabilSaidasMercadoriasAquisicaoServico +=
                saidasNenhumDosCfopsAcima.Sum(c => c.ValorContabil);
            //---------------

            //GGG-SPSS-58-Valor contábil de saídas
            linhas.Add(40, valorContabilSaidasMercadoriasAquisicaoServico);
            //-----------------

            //GGG-SPSS-59-Valor da base da cálculo das saídas de mercadorias e prestações de serviços para o mesmo estado
            decimal valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados = 0;
            // The accumulator declared just above collects the BaseIcms of all six exit lists, not
            // only the interstate ones, and becomes entry 50. Keys 42, 47 and 48 are skipped.
            linhas.Add(41, saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.BaseIcms);
            //-------------------

            //GGG-SPSS-60-Valor da base da cálculo das saídas de mercadorias e prestações de serviços para outros estados
            linhas.Add(43, saidasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasMercadoriasAquisicaoServicoPrestadoOutrosEstados.Sum(c => c.BaseIcms);
            //----------------

            //GGG-SPSS-61-Valor da base da cálculo das saídas de mercadorias e prestações de serviços para o exterior
            linhas.Add(44, saidasMercadoriasAquisicaoServicoExterior.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasMercadoriasAquisicaoServicoExterior.Sum(c => c.BaseIcms);
            //--------------------

            //GGG-SPSS-62-Valor da base da cálculo das saídas de mercadorias e prestações de serviços para outros estados - v2
            linhas.Add(45, saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.BaseIcms);
            //-----------

            //GGG-SPSS-63-Valor da base da cálculo das de ativo imobilizado, materiais de uso ou consumo, energia elétrica, comunicação e analogos- v3
            linhas.Add(46, saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.BaseIcms);
            //--------------------------------------------

            //GGG-SPSS-64-Valor da base da cálculo das saídas que não se inclui em nenhum dos campos acima
            linhas.Add(49, saidasNenhumDosCfopsAcima.Sum(c => c.BaseIcms));
            valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados +=
                saidasNenhumDosCfopsAcima.Sum(c => c.BaseIcms);
            //---------------------------

            //Base de cálculo total das saídas
            linhas.Add(50, valorBaseDeCalculoSaidasMercadoriasPrestacoesServicosOutrosEstados);
            //--------------------------

            //GGG-APUR-66 Ajustes debito
            decimal valorTotalAjusteDebito = 0;

            //--------------------------
            //GGG-APUR-67-
            linhas.Add(51, ApurarPeriodoResumo.ValorDebitoMovFiscal);
            // The debit total for entry 60 starts with three summary figures (entries 51–53). It
            // then adds balances taken from exit lists: SaldoDevedor of the EstadoOutrosEstados
            // list (54), SaldoCredor of same-state exits (55) and EstornoCredito of fixed-asset
            // exits (56). Entries 57–59 are fixed zeros and add nothing.
            valorTotalAjusteDebito += ApurarPeriodoResumo.ValorDebitoMovFiscal;
            //---------------------

            //GGG-APUR-68
            linhas.Add(52, ApurarPeriodoResumo.ValorAjusteDebito);
            valorTotalAjusteDebito += ApurarPeriodoResumo.ValorAjusteDebito;
            //----------------------

            //GGG-APUR-69
            linhas.Add(53, ApurarPeriodoResumo.ValorEstornoCredito);
            valorTotalAjusteDebito += ApurarPeriodoResumo.ValorEstornoCredito;
            //-----------------------

            //GGG-APUR-70
            linhas.Add(54, saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.SaldoDevedor));
            valorTotalAjusteDebito += saidasMercadoriasAquisicaoServicoEstadoOutrosEstados.Sum(c => c.SaldoDevedor);
            //------------------------

            //GGG-APUR-77
            linhas.Add(55, saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.SaldoCredor));
            // Although this field is named SaldoCredor, it is added to the debit total here.
            valorTotalAjusteDebito += saidasMercadoriasAquisicaoServicoPrestado.Sum(c => c.SaldoCredor);
            //---------------------

            //GGG-APUR-78
            linhas.Add(56, saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.EstornoCredito));
            valorTotalAjusteDebito += saidasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.EstornoCredito);
            //----------------------

            //GGG-APUR-79
            linhas.Add(57, 0);
            //---------------------

            //GGG-APUR-80-
            linhas.Add(58, 0);
            //----------------

            //GGG-APUR-81-
            linhas.Add(59, 0);
            //----------------

            //GGG-APUR-71-Saldo devedor total
            linhas.Add(60, valorTotalAjusteDebito);
            //----------------------

            //GGG-APUR-81-Ajustes a credito
            decimal valorTotalAjusteCredito = 0;

            linhas.Add(61, ApurarPeriodoResumo.ValorSaldoCredorAnterior);
            // The credit total for entry 70 adds four summary figures (61–64) and the SaldoCredor
            // of the fixed-asset entry list (66); entries 65 and 67–69 are fixed zeros. Example:
            // prior credit 300.00, fiscal-movement credit 200.00 and no other amounts give entry
            // 70 = 500.00.
            valorTotalAjusteCredito += ApurarPeriodoResumo.ValorSaldoCredorAnterior;
            //-------------------

            linhas.Add(62, ApurarPeriodoResumo.ValorCreditoMovFiscal);
            valorTotalAjusteCredito += ApurarPeriodoResumo.ValorCreditoMovFiscal;
            //----------------

            linhas.Add(63, ApurarPeriodoResumo.ValorAjusteCredito);
            valorTotalAjusteCredito += ApurarPeriodoResumo.ValorAjusteCredito;
            //----------------

            linhas.Add(64, ApurarPeriodoResumo.ValorEstornoDebito);
            valorTotalAjusteCredito += ApurarPeriodoResumo.ValorEstornoDebito;
            //------------

            linhas.Add(65, 0);
            //----------------------------

            linhas.Add(66, entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.SaldoCredor));
            // The same fixed-asset entry list used for entries 16 and 26 supplies its SaldoCredor
            // here.
            valorTotalAjusteCredito += entradasAtivoImobilizadoMaterialUsoConsumo.Sum(c => c.SaldoCredor);
            //---------------------

            linhas.Add(67, 0);
            //---------------------------------------

            linhas.Add(68, 0);
            //--------------------------------

            linhas.Add(69, 0);
            //------------------------

            linhas.Add(70, valorTotalAjusteCredito);
            //-----------------------------------------

            linhas.Add(80, ApurarPeriodoResumo.ValorSaldoCredorTransp);

            // Entries 80 and 90 are copied unchanged from the summary; they are not recomputed
            // from entries 60 and 70 built above.
            linhas.Add(90, ApurarPeriodoResumo.ValorImpostoRecolher);

            // Writes one output line per dictionary entry, in the dictionary's enumeration order;
            // the keys are not sorted first.
            foreach (var linha in linhas)
            {
                // Both shared fields must be set before AppendLine, which receives no per-line
                // data and so writes whatever the fields currently hold.
                _numeroLinha.Value = linha.Key;
                _valorLinha.Value = linha.Value;
                AppendLine(stringBuilder);
            }
        }
    }
}
