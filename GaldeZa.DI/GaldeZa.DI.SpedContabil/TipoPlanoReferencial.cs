using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Tipos de plano de contas referencial
    /// </summary>
    public enum TipoPlanoReferencialEnum
    {
        /// <summary>
        /// PJ em Geral
        /// </summary>
        PJGeral = 0,
        /// <summary>
        /// PJ em Geral - Lucro Presumido
        /// </summary>
        PJGeralPresumido = 1,
        /// <summary>
        /// Financeiras
        /// </summary>
        Financeiras = 2,
        /// <summary>
        /// Seguradoras
        /// </summary>
        Seguradoras = 3,
        /// <summary>
        /// Imunes Isentas em Geral
        /// </summary>
        ImunesIsentasGeral = 4,
        /// <summary>
        /// Imunes Isentas em Geral - Financeiras
        /// </summary>
        ImunesIsentasGeralFinanceiras = 5,
        /// <summary>
        /// Imunes Isentas em Geral - Seguradoras
        /// </summary>
        ImunesIsentasGeralSeguradoras = 6,
        /// <summary>
        /// Entidades Fechadas de Previdência Complementar
        /// </summary>
        EntidadesFechadasPrevidenciaComplementar = 7,
        /// <summary>
        /// Partidos Políticos
        /// </summary>
        PartidosPoliticos = 8,
        /// <summary>
        /// Padrão Receita Federal - FCONT.
        /// </summary>
        PadraoReceitaFederalFCONT = 9,
        /// <summary>
        /// Financeiras - Lucro Presumido
        /// </summary>
        FinanceirasLucroPresumido = 10

    }
    /// <summary>
    /// Tabela para a definição do tipo de plano de contas referencial
    /// </summary>
    public class TipoPlanoReferencial : TableAdapterDomain<TipoPlanoReferencialEnum>
    {
        /// <summary>
        /// Definição da tabela na persistencia
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela persistencia
            /// </summary>
            public static readonly string TableName = "TipoPlanoReferencial";
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public TipoPlanoReferencial() : base(Definition.TableName)
        {
            // Initial rows are not built here; they are built only when the base class is about to
            // load its values.
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new list on each call, so the seeded set is exactly these
        /// eleven rows. An enum member added without a matching entry here gets no seeded
        /// description.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoPlanoReferencial
                {
                    // IDs 0 to 10 follow the enum order, and each description repeats the enum
                    // member's own summary text, including the trailing period on the FCONT entry.
                    ID = TipoPlanoReferencialEnum.PJGeral,
                    Description = "PJ em Geral"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.PJGeralPresumido,
                    Description = "PJ em Geral - Lucro Presumido"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.Financeiras,
                    Description = "Financeiras"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.Seguradoras,
                    Description = "Seguradoras"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.ImunesIsentasGeral,
                    Description = "Imunes Isentas em Geral"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.ImunesIsentasGeralFinanceiras,
                    Description = "Imunes Isentas em Geral - Financeiras"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.ImunesIsentasGeralSeguradoras,
                    Description = "Imunes Isentas em Geral - Seguradoras"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.EntidadesFechadasPrevidenciaComplementar,
                    Description = "Entidades Fechadas de Previdência Complementar"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.PartidosPoliticos,
                    Description = "Partidos Políticos"
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.PadraoReceitaFederalFCONT,
                    Description = "Padrão Receita Federal - FCONT."
                },
                new TipoPlanoReferencial
                {
                    ID = TipoPlanoReferencialEnum.FinanceirasLucroPresumido,
                    Description = "Financeiras - Lucro Presumido"
                }


            };
        }
    }
}
