/*
 * Supplies the fixed list of institution types as a lookup table keyed by
 * DesIfTabeladeTitulosEnum, each entry pairing an enum value with its Portuguese description. The
 * constructor passes the table name to TableAdapterDomain and subscribes a handler to
 * OnBeforeLoadValues. When that event fires, the handler replaces InicialValues with a fresh list
 * of twenty entries. The entries are themselves instances of this class built with object
 * initializers, so each one also runs the constructor and carries its own subscribed handler.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfTabeladeTitulos : TableAdapterDomain<DesIfTabeladeTitulosEnum>
    {
        #region Constructors

        /// <summary>
        /// Taking the name from Definition.TableName keeps it in one place, and every instance
        /// receives the same string, including the list entries built below.
        /// </summary>
        public DesIfTabeladeTitulos() : base(Definition.TableName)
        {
            // Subscribing in the constructor registers the handler once per instance; a second
            // subscription would run it twice per event and rebuild the list twice.
            OnBeforeLoadValues += DesIfdTabeladeTitulos_OnBeforeLoadValues;
        }

        /// <summary>
        /// Ignores sender and e, because the values come only from the literals below, so the
        /// result is the same every time the event fires.
        /// </summary>
        private void DesIfdTabeladeTitulos_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigns a new list rather than adding to the existing one, so repeated firing leaves
            // twenty entries instead of piling up duplicates. The list keeps the order written
            // here, and every ID must be an existing DesIfTabeladeTitulosEnum member for the entry
            // to compile.
            InicialValues = new List<TableAdapter>
                {
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancosMultiplos, Description = "Bancos Múltiplos" },
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancosComerciaiseBancodeCambio, Description = "Bancos Comerciais e Banco de Câmbio"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancosdeDesenvolvimento, Description = "Bancos de Desenvolvimento"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.AgenciasdeFomentooudeDesenvolvimento, Description = "Agências de Fomento ou de Desenvolvimento"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancosdeInvestimentos, Description = "Bancos de Investimentos"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesdeCreditoFinanciamentoeInvestimento, Description = "Sociedades de Crédito, Financiamento e Investimento"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesdeCreditoaoMicroempreendedor, Description = "Sociedades de Crédito ao Microempreendedor"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesdeArrendamentoMercantil, Description = "Sociedades de Arrendamento Mercantil"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesCorretorasdeTituloseValoresMobiliarioseCambio, Description = "Sociedades Corretoras de Títulos e Valores Mobiliários e Câmbio"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesDistribuidorasdeTituloseValoresMobiliarios, Description = "Sociedades Distribuidoras de Títulos e Valores Mobiliários"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.SociedadesdeCreditoImobiliarioeAssociacoesdePoupancaeEmprestimo, Description = "Sociedades de Crédito Imobiliário e Associações de Poupança e Empréstimo"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.CompanhiasHipotecarias, Description = "Companhias Hipotecárias"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.CaixasEconomicas, Description = "Caixas Econômicas"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.CooperativasdeCredito, Description = "Cooperativas de Crédito"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancodoBrasilSA, Description = "Banco do Brasil S.A"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.CaixaEconomicaFederal, Description = "Caixa Econômica Federal"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.BancoNacionaldeDesenvolvimentoEconomicoeSocial, Description = "Banco Nacional de Desenvolvimento Econômico e Social"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.AdministradorasdeConsorcio, Description = "Administradoras de Consórcio"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.EmpresasemLiquidacaoExtrajudicial, Description = "Empresas em Liquidação Extrajudicial"},
                    new DesIfTabeladeTitulos {ID = DesIfTabeladeTitulosEnum.InstituicaoDePagamento, Description = "Instituição de pagamento"}
                };
        }

        #endregion Constructors

        #region Structs

        /// <summary>
        /// The table name is a static readonly string inside a nested struct so it can be used in
        /// the base-constructor call, before the instance itself exists.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// The string spells the generic enum argument's type name, so renaming the enum does
            /// not change it.
            /// </summary>
            public static readonly string TableName = "DesIfTabeladeTitulosEnum";
        }

        #endregion Structs

    }
}
