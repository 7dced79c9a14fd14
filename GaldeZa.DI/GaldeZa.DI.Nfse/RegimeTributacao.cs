/*
 * Defines the tax regime domain table over TableAdapterDomain keyed by RegimeTributacaoEnum, bound
 * to the table named in Definition. Each instance supplies thirteen seed rows, each an enum value
 * with a Portuguese description, through its OnBeforeLoadValues handler. The copy constructor
 * chains to the default one, so every instance carries that handler.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class RegimeTributacao : TableAdapterDomain<RegimeTributacaoEnum>
    {
        /// <summary>
        /// Attaches the seeding handler on every construction path, since the copy constructor
        /// chains here.
        /// </summary>
        public RegimeTributacao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TaxRegime_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigns a new list of 13 rows each time the event is raised, replacing any earlier
        /// InicialValues. Each row is itself a RegimeTributacao, so its own constructor also
        /// attaches this handler to that row.
        /// </summary>
        private void TaxRegime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>() {
                new RegimeTributacao { ID = RegimeTributacaoEnum.NaoInformado               , Description = "Não informado" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.MicroempresaMunicipal      , Description = "Microempresa Municipal" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.Estimativa                 , Description = "Estimativa" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.SociedadeProfissionais     , Description = "Sociedade de Profissionais" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.Cooperativa                , Description = "Cooperativa" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.MicroempresarioIndividual  , Description = "Microempresário Individual" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.MicroempresarioEmpresaPequenoPorte , Description = "Microempresário de Pequeno Porte" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.IsencaoImunidade           , Description = "Isenção Imunidade" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.MovimentoMensal            , Description = "Movimento Mensal" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.IssqnProfissionaisAutonomos, Description = "ISSQN Profissionais Autônomos" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.IssqnSociedadeProfissionaisPj, Description = "ISSQN de Sociedade de Profissionais PJ" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.TributadoFixo              , Description = "Tributação Fixa" },
                new RegimeTributacao { ID = RegimeTributacaoEnum.ConstrucaoCivil            , Description = "Construção Civil" }
                };
        }

        /// <summary>
        /// Builds a fresh instance with the seeding handler attached, then copies the given
        /// instance's values through CopyBy.
        /// </summary>
        public RegimeTributacao(RegimeTributacao pTaxRegimeEnum) : this()
        {
            CopyBy(pTaxRegimeEnum);
        }

        /// <summary>
        /// Keeps the table name in one static field, which the base constructor call uses.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RegimeTributacao";
        }
    }
}
