/*
 * Supplies the fixed lookup list of credit calculation base kinds, with each row pairing a
 * BaseCalculoCreditoEnum value with a Portuguese description. The constructor binds the instance
 * to the table name held in Definition and subscribes a handler to OnBeforeLoadValues. When that
 * event is raised, the handler replaces InicialValues with nineteen seed rows built from the enum
 * members and the description constants declared above them. The class itself does no reading or
 * writing of data; it only supplies the values.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class BaseCalculoCredito : TableAdapterDomain<BaseCalculoCreditoEnum>
    {
        /// <summary>
        /// The descriptions are public constants, so other code can use the exact text without
        /// creating an instance. Each one is used once, as the Description of the seed row whose
        /// enum member has the same name, so rewording a constant changes the seeded text.
        /// </summary>
        public const string Nenhum = "Nenhum(a)";
        public const string AquisicaoBensRevenda = "Aquisição de bens para revenda";
        public const string AquisicaoBensInsumo = "Aquisição de bens utilizados como insumo";
        public const string AquisicaoServico = "Aquisição de serviços utilizados como insumo";
        public const string EnergiaEletrica = "Energia elétrica e térmica, inclusive sob a forma de vapor";
        public const string AluguelPredio = "Aluguéis de prédios";
        public const string AluguelMaquina = "Aluguéis de máquinas e equipamentos";
        public const string Armazenagem = "Armazenagem de mercadoria e frete na operação de venda";
        public const string ArrendamentoMercantil = "Contraprestações de arrendamento mercantil";
        public const string CreditoEncargoDepreciacao = "Máquinas, equipamentos e outros bens incorporados ao ativo imobilizado (crédito sobre encargos de depreciação).";
        public const string CreditoBaseValorAquisicao = "Máquinas, equipamentos e outros bens incorporados ao ativo imobilizado (crédito com base no valor de aquisição).";
        public const string AmortizacaoBenfeitoriasImovel = "Amortização e Depreciação de edificações e benfeitorias em imóveis";
        public const string DevolucaoNaoCumulativa = "Devolução de Vendas Sujeitas à Incidência Não-Cumulativa";
        public const string OutrosDireitoCredito = "Outras Operações com Direito a Crédito";
        public const string TransporteSubContratacao = "Atividade de Transporte de Cargas – Subcontratação";
        public const string UnidadeImobiliaria = "Atividade Imobiliária – Custo Incorrido de Unidade Imobiliária";
        public const string UnidadeImobiliariaNaoConcluida = "Atividade Imobiliária – Custo Orçado de unidade não concluída";
        public const string LimpezaConservacao = "Atividade de Prestação de Serviços de Limpeza, Conservação e Manutenção – vale-transporte, vale-refeição ou vale-alimentação, fardamento ou uniforme";
        public const string EstoqueAberturaBens = "Estoque de abertura de bens";

        /// <summary>
        /// Holds the table name passed to the base constructor. The nested struct with a static
        /// readonly field only serves as a named container and is never instantiated here.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BaseCalculoCredito";
        }

        /// <summary>
        /// Every construction subscribes the handler again. This includes each seed row created
        /// inside the handler, since those rows are built with this same constructor.
        /// </summary>
        public BaseCalculoCredito() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NaturezaBaseCreditoPisCofins_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on every raise of the event, replacing whatever InicialValues held
        /// before. The sender and event arguments are not read.
        /// </summary>
        private void NaturezaBaseCreditoPisCofins_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Rows appear in the same order as the constants above. Adding a kind takes an enum
            // member, a constant and a row here; an enum member left out of this list gets no
            // seeded row.
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new BaseCalculoCredito()
                {
                    // Nenhum is seeded like any other kind, with the text Nenhum(a), so a row
                    // explicitly standing for no credit base sits in the table alongside the real
                    // ones.
                    ID = BaseCalculoCreditoEnum.Nenhum,
                    Description = Nenhum
                },
                new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AquisicaoBensRevenda,
                    Description = AquisicaoBensRevenda
                },
                new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AquisicaoBensInsumo,
                    Description = AquisicaoBensInsumo
                },
                new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AquisicaoServico,
                    Description = AquisicaoServico
                },
                 new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.EnergiaEletrica,
                    Description = EnergiaEletrica
                },
                 new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AluguelPredio,
                    Description = AluguelPredio
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AluguelMaquina,
                    Description = AluguelMaquina
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.Armazenagem,
                    Description = Armazenagem
                },
                     new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.ArrendamentoMercantil,
                    Description = ArrendamentoMercantil
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.CreditoEncargoDepreciacao,
                    Description = CreditoEncargoDepreciacao
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.CreditoBaseValorAquisicao,
                    Description = CreditoBaseValorAquisicao
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.AmortizacaoBenfeitoriasImovel,
                    Description = AmortizacaoBenfeitoriasImovel
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.DevolucaoNaoCumulativa,
                    Description = DevolucaoNaoCumulativa
                },
                    new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.OutrosDireitoCredito,
                    Description = OutrosDireitoCredito
                },
                     new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.TransporteSubContratacao,
                    Description = TransporteSubContratacao
                },
                      new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.UnidadeImobiliaria,
                    Description = UnidadeImobiliaria
                },
                       new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.UnidadeImobiliariaNaoConcluida,
                    Description = UnidadeImobiliariaNaoConcluida
                },
                        new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.LimpezaConservacao,
                    Description = LimpezaConservacao
                },		  
					        new BaseCalculoCredito()
                {
                    ID = BaseCalculoCreditoEnum.EstoqueAberturaBens,
                    Description = EstoqueAberturaBens
                }
            };  
        }
    }
}
