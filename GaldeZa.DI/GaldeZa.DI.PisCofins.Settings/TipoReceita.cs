/*
 * Defines the domain table of revenue types keyed by TipoReceitaEnum. It seeds ten rows through
 * the same OnBeforeLoadValues handler pattern used by the other domain classes in this namespace.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;
    using static GaldeZa.DI.PisCofins.Settings.TipoReceita;

    public class TipoReceita : TableAdapterDomain<TipoReceitaEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoReceita";
        }

        /// <summary>
        /// Only subscribes the handler; no rows exist until the base raises OnBeforeLoadValues.
        /// </summary>
        public TipoReceita() : base(TipoReceita.Definition.TableName)
        {
            this.OnBeforeLoadValues += TipoReceita_OnBeforeLoadValues;
        }
        
        private void TipoReceita_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Unlike the other domain classes, the descriptions are written inline instead of in
            // named constants, so they can only be changed here. Each firing builds a fresh list
            // of ten rows, each a new TipoReceita that carries its own handler subscription.
            this.InicialValues = new List<TableAdapter>()
            {
                new TipoReceita() { ID = TipoReceitaEnum.ServicoPrestado, Description = "Receita própria - serviços prestados;" },
                new TipoReceita() { ID = TipoReceitaEnum.CobrancaDebitos, Description = "Receita própria - cobrança de débitos" },
                new TipoReceita() { ID = TipoReceitaEnum.FaturamentoAnterior, Description = "Receita própria - venda de serviço pré-pago – faturamento de períodos anteriores" },
                new TipoReceita() { ID = TipoReceitaEnum.FaturamentoPeriodo, Description = "Receita própria - venda de serviço pré-pago – faturamento no período" },
                new TipoReceita() { ID = TipoReceitaEnum.OutrasReceitasComunicacao, Description = "Outras receitas próprias de serviços de comunicação e telecomunicação" },
                new TipoReceita() { ID = TipoReceitaEnum.CoFaturamento, Description = "Receita própria - co-faturamento" },
                new TipoReceita() { ID = TipoReceitaEnum.FaturamentoFuturo, Description = "Receita própria – serviços a faturar em período futuro" },
                new TipoReceita() { ID = TipoReceitaEnum.NaturezaNaoCumulativa, Description = "Outras receitas próprias de natureza não-cumulativa" },
                new TipoReceita() { ID = TipoReceitaEnum.OutrasReceitasTerceiro, Description = "Outras receitas de terceiros" },
                new TipoReceita() { ID = TipoReceitaEnum.OutrasReceitas, Description = "Outras receitas" }
            };
        }
    }
}
