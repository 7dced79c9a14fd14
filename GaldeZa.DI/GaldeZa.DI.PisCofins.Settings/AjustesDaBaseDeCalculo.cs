/*
 * Lookup table of the adjustment types that reduce the PIS/COFINS calculation base, one entry per
 * enum member used here. The descriptions are public constants, so other code can reuse the same
 * text the table shows. Before values load, the handler rebuilds InicialValues with five entries,
 * each an instance of this class pairing an enum ID with the constant of the same name. The table
 * name comes from the enum's name, not the class's, unlike the sibling settings tables.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class AjustesDaBaseDeCalculo : TableAdapterDomain<AjustesDaBaseDeCalculoEnum>
    {
        #region Public Constants

        /// <summary>
        /// Each constant is both the display text of its entry and a public string other code can
        /// compare against.
        /// </summary>
        public const string VendasCanceladasDeReceitasTributadasPeriodosAnteriores = "Vendas canceladas de receitas tributadas em períodos anteriores";
        public const string DevolucoesDeVendasTributadasPeriodosAnteriores = "Devoluções de vendas tributadas em períodos anteriores";
        public const string ICMSaRecolherSobreOperacoesProprias = "ICMS a recolher sobre Operações próprias";
        public const string OutrosValoresAExcluirVinculadosADecisaoJudicial = "Outros valores a excluir, vinculados a decisão judicial";
        public const string OutrosValoresAExcluirNaoVinculadosADecisaoJudicial = "Outros valores a excluir, não vinculados a decisão judicial";

        #endregion Public Constants

        #region Public Definitions

        public struct Definition
        {
            /// <summary>
            /// Yields "AjustesDaBaseDeCalculoEnum", the enum's name, as the stored table name.
            /// </summary>
            public static readonly string TableName = nameof(AjustesDaBaseDeCalculoEnum);
        }

        #endregion Public Definitions

        #region Public Constructors

        public AjustesDaBaseDeCalculo() : base(Definition.TableName)
        {
            // Subscribed once per instance; each load replaces the list instead of appending to
            // it.
            OnBeforeLoadValues += AjustesDaBaseDeCalculoEnum_OnBeforeLoadValues;
        }
        #endregion Public Constructors

        #region Private Methods

        private void AjustesDaBaseDeCalculoEnum_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The five entries map enum members to the constants of matching names; adding a
            // member needs both a constant and an entry here.
            InicialValues = new List<TableAdapter>  {
            {
                new AjustesDaBaseDeCalculo
                {
                ID = AjustesDaBaseDeCalculoEnum.VendasCanceladasDeReceitasTributadasPeriodosAnteriores,
                Description = AjustesDaBaseDeCalculo.VendasCanceladasDeReceitasTributadasPeriodosAnteriores
            }},
            {

                new AjustesDaBaseDeCalculo
                {
                ID = AjustesDaBaseDeCalculoEnum.DevolucoesDeVendasTributadasPeriodosAnteriores,
                Description = AjustesDaBaseDeCalculo.DevolucoesDeVendasTributadasPeriodosAnteriores
            }},

        {
            new AjustesDaBaseDeCalculo
            {
                ID =  AjustesDaBaseDeCalculoEnum.ICMSaRecolherSobreOperacoesProprias,
                Description = AjustesDaBaseDeCalculo.ICMSaRecolherSobreOperacoesProprias
            }},
        {
            new AjustesDaBaseDeCalculo
            {
                ID =  AjustesDaBaseDeCalculoEnum.OutrosValoresAExcluirVinculadosADecisaoJudicial,
                Description = AjustesDaBaseDeCalculo.OutrosValoresAExcluirVinculadosADecisaoJudicial
            }},
        {
             new AjustesDaBaseDeCalculo
             {
            ID = AjustesDaBaseDeCalculoEnum.OutrosValoresAExcluirNaoVinculadosADecisaoJudicial,
            Description = AjustesDaBaseDeCalculo.OutrosValoresAExcluirNaoVinculadosADecisaoJudicial
        }},
        };
        }
        #endregion Private Methods
    }
}
