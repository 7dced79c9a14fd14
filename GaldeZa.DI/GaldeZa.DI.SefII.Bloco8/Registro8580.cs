using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
	/// <summary>
	/// Layout of record 8580: nine G3_ values in region order, all declared not fixed with scale 2.
	/// </summary>
	public class Registro8580 : Sped.Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// G3_01 and G3_02 are both credit balances, split between deferred and import ICMS.
        /// </summary>
        private readonly Numerico _icmsDiferido = new Numerico("G3_01", 1, isFixed: false, scale: 2);
        private readonly Numerico _icmsImportacao = new Numerico("G3_02", 1, isFixed: false, scale: 2);

        private readonly Numerico _saidaNaoIncentivada = new Numerico("G3_03", 1, isFixed: false,
            scale: 2);

        /// <summary>
        /// G3_04 is a percentage declared exactly like the amount fields around it.
        /// </summary>
        private readonly Numerico _percentualIncentivoSaida = new Numerico("G3_04", 1, isFixed: false,
            scale: 2);

        private readonly Numerico _saidasIncentivadas =
            new Numerico("G3_05", 1, isFixed: false, scale: 2);

        private readonly Numerico _icmsSaidasIncentivadas = new Numerico("G3_06", 1, isFixed: false,
            scale: 2);
        private readonly Numerico _creditoPresumido = new Numerico("G3_07", 1, isFixed: false, scale: 2);

        /// <summary>
        /// G3_08 is the debit balance after deduction and G3_09 the balance to pay; the names do
        /// not make the split obvious.
        /// </summary>
        private readonly Numerico _saldoDevedorIcms =
            new Numerico("G3_08", 1, isFixed: false, scale: 2);

        private readonly Numerico _saldoRecolher =
            new Numerico("G3_09", 1, isFixed: false, scale: 2);

        public Registro8580() : base("8580")
        {
            AddFields();
        }

        /// <summary>
        /// AddField order is the column order, fields 02 to 10 of the region; moving one call
        /// shifts every later column.
        /// </summary>
        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8580"
            // 02 - G3_01 número(1-11) 2 Valor do ICMS diferido, saldo credor FOMENTAR com necessidade de homologação (G3_01 do RIEF – campo 06 do registro 0990), conforme item 8.2.4.1, do Manual de Orientação do Programa ‐ Bahia.
            // 03 - G3_02 número(1-11) 2 Valor do ICMS, importação, saldo credor FOMENTAR com necessidade de homologação (G3_02 do RIEF – campo 07 do registro 0990), conforme item 8.2.4.2, do Manual de Orientação do Programa ‐ Bahia.
            // 04 - G3_03 número(1-11) 2 Saídas NÃO incentivadas FOMENTAR (G3_03 do RIEF – campo 08 do registro 0990), conforme item 8.2.4.3, do Manual de Orientação do Programa ‐ Bahia.
            // 05 - G3_04 número(1-11) 2 Percentual de incentivo às saídas, diferido, Fomentar (G3_04 do RIEF – campo 09 do registro 0990), conforme item 8.2.4.4, do Manual de Orientação do Programa ‐ Bahia.
            // 06 - G3_05 número(1-11) 2 Saídas, diferido incentivado ‐ FOMENTAR (G3_05 do RIEF – campo 10 do registro 0990), conforme item 8.2.4.5, do Manual de Orientação do Programa ‐ Bahia.
            // 07 - G3_06 número(1-11) 2 ICMS, saídas incentivadas, FOMENTAR (G3_06 do RIEF – campo 11 do registro 0990), conforme item 8.2.4.6, do Manual de Orientação do Programa ‐ Bahia.
            // 08 - G3_07 número(1-11) 2 Crédito presumido, saídas incentivadas, FOMENTAR (G3_07 do RIEF – campo 12 do registro 0990), conforme item 8.2.4.7, do Manual de Orientação do Programa ‐ Bahia.
            // 09 - G3_08 número(1-11) 2 ICMS, saldo devedor, dedução ICMS, FOMENTAR (G3_08 do RIEF – campo 13 do registro 0990), conforme item 8.2.4.8, do Manual de Orientação do Programa ‐ Bahia.
            // 10 - G3_09 número(1-11) 2 ICMS, saldo devedor, recolher, FOMENTAR (G3_09 do RIEF – campo 14 do registro 0990), conforme item 8.2.4.9, do Manual de Orientação do Programa ‐ Bahia.
            #endregion

            AddField(_icmsDiferido);
            AddField(_icmsImportacao);
            AddField(_saidaNaoIncentivada);
            AddField(_percentualIncentivoSaida);
            AddField(_saidasIncentivadas);
            AddField(_icmsSaidasIncentivadas);
            AddField(_creditoPresumido);
            AddField(_saldoDevedorIcms);
            AddField(_saldoRecolher);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
