/*
 * Supplies the three seed rows of the operation type lookup, each pairing a TipoOperacaoEnum value
 * with one of the public description constants. The constructor subscribes a handler to
 * OnBeforeLoadValues, and that handler replaces InicialValues with those rows when the event is
 * raised.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoOperacao : TableAdapterDomain<TipoOperacaoEnum>
    {
        /// <summary>
        /// The CST codes quoted in each description are text only; nothing in this class maps a CST
        /// code to an operation type.
        /// </summary>
        public const string IncidenciaPisCofins = "Operação Representativa de Aquisição, Custos,Despesa ou Encargos, Sujeita à Incidência de Crédito de PIS/Pasep ou Cofins (CST 50 a 66)";
        public const string PagamentoContribuicao = "Operação Representativa de Receita Auferida Sujeita ao Pagamento da Contribuição para o PIS/Pasep e da Cofins (CST 01, 02, 03 ou 05)";
        public const string NaoSujeitaPisCofins = "Operação Representativa de Receita Auferida Não Sujeita ao Pagamento da Contribuição para o PIS/Pasep e da Cofins (CST 04, 06, 07, 08, 09, 49 ou 99)";

        public struct Definition
        {
            public static readonly string TableName = "TipoOperacao";
        }

        public TipoOperacao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoOperacao_OnBeforeLoadValues;
        }

        private void TipoOperacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Each of the three constants is used exactly once. The comma after the last row is
            // allowed by C# collection initializer syntax.
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new TipoOperacao()
                {
                    ID = TipoOperacaoEnum.IncidenciaPisCofins,
                    Description = IncidenciaPisCofins
                },
                new TipoOperacao()
                {
                    ID = TipoOperacaoEnum.PagamentoContribuicao,
                    Description = PagamentoContribuicao
                },
                new TipoOperacao()
                {
                    ID = TipoOperacaoEnum.NaoSujeitaPisCofins,
                    Description = NaoSujeitaPisCofins
                },
            };
        }
    }
}
