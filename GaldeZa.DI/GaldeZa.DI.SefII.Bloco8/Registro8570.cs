using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Layout of record 8570: eleven G1_ values in the order of the region below, each declared
    /// with length 01, not fixed, scale 2.
    /// </summary>
    public class Registro8570 : Sped.Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// G1_01 is a percentage, yet it is declared exactly like the amount fields, with scale 2.
        /// </summary>
        private readonly Numerico _percentualCreditoPresumido = new Numerico("G1_01", 01,
            isFixed: false,
            scale: 2);

        private readonly Numerico _saidasNaoIncentivadas = new Numerico("G1_02", 01,
            isFixed: false,
            scale: 2);

        private readonly Numerico _saidasIncentivadas =
            new Numerico("G1_03", 01, isFixed: false, scale: 2);

        private readonly Numerico _saidasIncentivadasForaNordeste = new Numerico("G1_04", 01,
            isFixed: false,
            scale: 2);

        private readonly Numerico _saldoDevedorIcmsDeducao = new Numerico("G1_05", 01,
            isFixed: false,
            scale: 2);

        private readonly Numerico _saldoDevedorIncentivada =
            new Numerico("G1_06", 01, isFixed: false, scale: 2);

        /// <summary>
        /// G1_07 is the Prosud presumed credit and G1_09 the Prodepe one; they are separate
        /// columns.
        /// </summary>
        private readonly Numerico _creditoPresumidoSaidas =
            new Numerico("G1_07", 01, isFixed: false, scale: 2);

        /// <summary>
        /// G1_08 and G1_11 are both debit balances to pay; keep each field tied to its code, since
        /// the names alone do not tell them apart.
        /// </summary>
        private readonly Numerico _saldoDevedor =
            new Numerico("G1_08", 01, isFixed: false, scale: 2);

        private readonly Numerico _creditoPresumidoProdepe =
            new Numerico("G1_09", 01, isFixed: false, scale: 2);

        private readonly Numerico _deducaoIncentivo = new Numerico("G1_10", 01, isFixed: false,
            scale: 2);

        private readonly Numerico _saldoDevedoIcms =
            new Numerico("G1_11", 01, isFixed: false, scale: 2);

        public Registro8570() : base("8570")
        {
            AddFields();
        }

        /// <summary>
        /// AddField order is the column order and must follow fields 02 to 12 of the region;
        /// inserting or swapping a call shifts every later column.
        /// </summary>
        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8570"
            // 02 - G1_01 número(1-11) 2 Percentual do crédito presumido, Prosud ‐ Bahia (G1_01 do RIEF – campo 06 do Registro 0990), conforme item 8.2.3.1, do Manual de Orientação do Programa ‐ Bahia.
            // 03 - G1_02 número(1-11) 2 Saídas não incentivadas, Prosud ‐ Bahia (G1_02 do RIEF – campo 07 do Registro 0990), conforme item 8.2.3.2, do Manual de Orientação do Programa ‐ Bahia.
            // 04 - G1_03 número(1-11) 2 Saídas incentivadas ‐ Brasil (G1_03 do RIEF – campo 08 do Registro 0990), conforme item 8.2.3.3, do Manual de Orientação do Programa ‐ Bahia.
            // 05 - G1_04 número(1-11) 2 Saídas incentivadas fora do Nordeste, Prosud ‐ Bahia (G1_04 do RIEF – campo 09 do Registro 0990), conforme item 8.2.3.4, do Manual de Orientação do Programa ‐ Bahia.
            // 06 - G1_05 número(1-11) 2 Saldo devedor do ICMS próprio, dedução ICMS (G1_05 do RIEF – campo 10 do Registro 0990), conforme item 8.2.3.5, do Manual de Orientação do Programa ‐ Bahia.
            // 07 - G1_06 número(1-11) 2 Saldo devedor do ICMS próprio, a recolher incentivada (G1_06 do RIEF – campo 11 do Registro 0990), conforme item 8.2.3.6, do Manual de Orientação do Programa ‐ Bahia.
            // 08 - G1_07 número(1-11) 2 Crédito presumido, saídas incentivadas Prosud Brasil (G1_07 do RIEF – campo 12 do Registro 0990), conforme item 8.2.3.7, do Manual de Orientação do Programa ‐ Bahia.
            // 09 - G1_08 número(1-11) 2 Saldo devedor do ICMS próprio a recolher (G1_08 do RIEF – campo 13 do Registro 0990), conforme item 8.2.3.8, do Manual de Orientação do Programa ‐ Bahia.
            // 10 - G1_09 número(1-11) 2 Crédito presumido, Prodepe – Pernambuco (G1_09 do RIEF – campo 14 do Registro 0990), conforme item 8.2.3.9, do Manual de Orientação do Programa ‐ Bahia.
            // 11 - G1_10 número(1-11) 2 Dedução do incentivo Prodepe ‐ Pernambuco (G1_10 do RIEF – campo 15 do Registro 0990), conforme item 8.2.3.10, do Manual de Orientação do Programa ‐ Bahia.
            // 12 - G1_11 número(1-11) 2 Saldo devedor da operação própria, a recolher (G1_11 do RIEF – campo 16 do Registro 0990), conforme item 8.2.3.11, do Manual de Orientação do Programa ‐ Bahia.
            #endregion

            AddField(_percentualCreditoPresumido);
            AddField(_saidasNaoIncentivadas);
            AddField(_saidasIncentivadas);
            AddField(_saidasIncentivadasForaNordeste);
            AddField(_saldoDevedorIcmsDeducao);
            AddField(_saldoDevedorIncentivada);
            AddField(_creditoPresumidoSaidas);
            AddField(_saldoDevedor);
            AddField(_creditoPresumidoProdepe);
            AddField(_deducaoIncentivo);
            AddField(_saldoDevedoIcms);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
