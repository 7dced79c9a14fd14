/*
 * Builds the GIA-MS record with code "11" from fifteen numeric fields. Their names follow an
 * income statement, running from gross revenue to final profit or loss. The constructor registers
 * the fields with RegistroGiaMs in that sequence. Append clears every Value to null and then calls
 * the inherited AppendLine. No field is computed from the others anywhere in this class, even
 * though names such as net revenue and gross profit describe amounts that follow from earlier
 * lines.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class DemonstracaoResultadoExercicio : RegistroGiaMs
    {
        /// <summary>
        /// These fields use 13 as their second argument, where the balance-sheet records "09" and
        /// "10" use 15; the other arguments (true, true, 2) are the same.
        /// </summary>
        private readonly NumericoGiaMs _valorReceitaBrutaVendasServicos = new NumericoGiaMs("Gia_ValorReceitaBrutaVendasServicos", 13, true, true, 2);
        private readonly NumericoGiaMs _valorDevolucoesAbatimentosImpostos = new NumericoGiaMs("Gia_ValorDevolucoesAbatimentosImpostos", 13, true, true, 2);
        private readonly NumericoGiaMs _valorReceitaLiquidaVendasServicos = new NumericoGiaMs("Gia_ValorReceitaLiquidaVendasServicos", 13, true, true, 2);
        private readonly NumericoGiaMs _valorCustoMercadoriaVendida = new NumericoGiaMs("Gia_ValorCustoMercadoriaVendida", 13, true, true, 2);
        private readonly NumericoGiaMs _valorLucroBruto = new NumericoGiaMs("Gia_ValorLucroBruto", 13, true, true, 2);
        private readonly NumericoGiaMs _valorDespesasOperacionais = new NumericoGiaMs("Gia_ValorDespesasOperacionais", 13, true, true, 2);
        private readonly NumericoGiaMs _valorLucroPrejuizoOperacional = new NumericoGiaMs("Gia_ValorLucroPrejuizoOperacional", 13, true, true, 2);
        private readonly NumericoGiaMs _valorReceitasNaoOperacionais = new NumericoGiaMs("Gia_ValorReceitasNaoOperacionais", 13, true, true, 2);
        private readonly NumericoGiaMs _valorDespesasNaoOperacionais = new NumericoGiaMs("Gia_ValorDespesasNaoOperacionais", 13, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCorrecaoMonetaria = new NumericoGiaMs("Gia_ValorSaldoCorrecaoMonetaria", 13, true, true, 2);
        private readonly NumericoGiaMs _valorResultadoAntesImpostoRenda = new NumericoGiaMs("Gia_ValorResultadoAntesImpostoRenda", 13, true, true, 2);
        /// <summary>
        /// The key string's casing differs from the field name; the key is passed to the field
        /// exactly as written here.
        /// </summary>
        private readonly NumericoGiaMs _valorProvisaoImpostoRenda = new NumericoGiaMs("Gia_ValorProvisaoImpostorenda", 13, true, true, 2);
        private readonly NumericoGiaMs _valorResultadoAposImpostoRenda = new NumericoGiaMs("Gia_ValorResultadoAposImpostoRenda", 13, true, true, 2);
        private readonly NumericoGiaMs _valorParticipacaoContribuicao = new NumericoGiaMs("Gia_ValorParticipacaoContribuicao", 13, true, true, 2);
        private readonly NumericoGiaMs _valorLucroPrejuizo = new NumericoGiaMs("Gia_ValorLucroPrejuizo", 13, true, true, 2);

        /// <summary>
        /// The code "11" goes to the base, and AddFields runs at once so every field is registered
        /// before any Append.
        /// </summary>
        public DemonstracaoResultadoExercicio() : base("11")
        {
            AddFields();
        }

        /// <summary>
        /// The registration order runs from revenue down to the final result. Inserting a line
        /// elsewhere in this list shifts the position of every field after it in the registered
        /// sequence.
        /// </summary>
        private void AddFields()
        {
            AddField<NumericoGiaMs>(_valorReceitaBrutaVendasServicos);
            AddField<NumericoGiaMs>(_valorDevolucoesAbatimentosImpostos);
            AddField<NumericoGiaMs>(_valorReceitaLiquidaVendasServicos);
            AddField<NumericoGiaMs>(_valorCustoMercadoriaVendida);
            AddField<NumericoGiaMs>(_valorLucroBruto);
            AddField<NumericoGiaMs>(_valorDespesasOperacionais);
            AddField<NumericoGiaMs>(_valorLucroPrejuizoOperacional);
            AddField<NumericoGiaMs>(_valorReceitasNaoOperacionais);
            AddField<NumericoGiaMs>(_valorDespesasNaoOperacionais);
            AddField<NumericoGiaMs>(_valorSaldoCorrecaoMonetaria);
            AddField<NumericoGiaMs>(_valorResultadoAntesImpostoRenda);
            AddField<NumericoGiaMs>(_valorProvisaoImpostoRenda);
            AddField<NumericoGiaMs>(_valorResultadoAposImpostoRenda);
            AddField<NumericoGiaMs>(_valorParticipacaoContribuicao);
            AddField<NumericoGiaMs>(_valorLucroPrejuizo);
        }

        /// <summary>
        /// Ignores chaveRegistroSuperior.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each of the fifteen Values is reset on every call. Because no totals are derived, no
            // field is written with a number produced by this class.
            _valorReceitaBrutaVendasServicos.Value = null;
            _valorDevolucoesAbatimentosImpostos.Value = null;
            _valorReceitaLiquidaVendasServicos.Value = null;
            _valorCustoMercadoriaVendida.Value = null;
            _valorLucroBruto.Value = null;
            _valorDespesasOperacionais.Value = null;
            _valorLucroPrejuizoOperacional.Value = null;
            _valorReceitasNaoOperacionais.Value = null;
            _valorDespesasNaoOperacionais.Value = null;
            _valorSaldoCorrecaoMonetaria.Value = null;
            _valorResultadoAntesImpostoRenda.Value = null;
            _valorProvisaoImpostoRenda.Value = null;
            _valorResultadoAposImpostoRenda.Value = null;
            _valorParticipacaoContribuicao.Value = null;
            _valorLucroPrejuizo.Value = null;
            // Called only after the full reset, so the line never carries values left over from a
            // previous call.
            AppendLine(stringBuilder);
        }
    }
}
