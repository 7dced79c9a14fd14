/*
 * Lookup domain for credit types, keyed by TipoCreditoEnum under the TipoCredito table name. The
 * constants give a None entry plus three groups: credit linked to taxed internal-market revenue,
 * to non-taxed internal-market revenue, and to export revenue. The first group has ten subtypes,
 * including real-estate activity, and the other two have nine each, for 29 entries in all.
 * TaxCodePisCofins stores one of these keys in its TipoCreditoId field, so the list defines which
 * credit types a tax code can take.
 */
using Obberel.DI;

using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoCredito : TableAdapterDomain<TipoCreditoEnum>
    {
        /// <summary>
        /// The handler is wired here so that each instance fills InicialValues itself when the base
        /// asks for values before loading.
        /// </summary>
        public TipoCredito() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoCredito_OnBeforeLoadValues;
        }

        #region Obberel.DI
        /// <summary>
        /// The table name is the only definition member, and it is also passed to the base
        /// constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "TipoCredito";
        }
        #endregion

        #region Campos de textos
        /// <summary>
        /// None is the fallback entry, and it comes first in the list built by the handler.
        /// </summary>
        public const string None = "Não Definido";
        /// <summary>
        /// Each text in this group is the taxed internal-market wording, a dash, and the subtype.
        /// The same pattern repeats in the two groups below, so only the part after the dash tells
        /// entries within a group apart.
        /// </summary>
        public const string InternoAliquotaBasica = "Crédito vinculado à receita tributada no mercado interno – Alíquota Básica";
        public const string InternoAliquotaDiferenciada = "Crédito vinculado à receita tributada no mercado interno – Alíquotas Diferenciadas";
        public const string InternoUnidadeProduto = "Crédito vinculado à receita tributada no mercado interno – Alíquota por Unidade de Produto";
        public const string InternoEstoqueAbertura = "Crédito vinculado à receita tributada no mercado interno – Estoque de Abertura";
        public const string InternoEmbalagemRevenda = "Crédito vinculado à receita tributada no mercado interno – Aquisição Embalagens para revenda";
        public const string InternoPresumido = "Crédito vinculado à receita tributada no mercado interno – Presumido da Agroindústria";
        public const string InternoOutrosCreditosPresumido = "Crédito vinculado à receita tributada no mercado interno – Outros Créditos Presumido";
        public const string InternoImportatacao = "Crédito vinculado à receita tributada no mercado interno – Importação";
        public const string InternoAtividadeImobiliaria = "Crédito vinculado à receita tributada no mercado interno – Atividade Imobiliária";
        public const string InternoOutros = "Crédito vinculado à receita tributada no mercado interno – Outros";
        /// <summary>
        /// The non-taxed group lists the same subtypes as the taxed one, minus real-estate
        /// activity.
        /// </summary>
        public const string NaoTributadaAliquotaBasica = "Crédito vinculado à receita não tributada no mercado interno – Alíquota Básica";
        public const string NaoTributadaAliquotaDiferenciada = "Crédito vinculado à receita não tributada no mercado interno – Alíquotas Diferenciadas";
        public const string NaoTributadaUnidadeProduto = "Crédito vinculado à receita não tributada no mercado interno – Alíquota por Unidade de Produto";
        public const string NaoTributadaEstoqueAbertura = "Crédito vinculado à receita não tributada no mercado interno – Estoque de Abertura";
        public const string NaoTributadaEmbalagemRevenda = "Crédito vinculado à receita não tributada no mercado interno – Aquisição Embalagens para revenda";
        public const string NaoTributadaPresumido = "Crédito vinculado à receita não tributada no mercado interno – Presumido da Agroindústria";
        public const string NaoTributadaImportacao = "Crédito vinculado à receita não tributada no mercado interno – Importação";
        public const string NaoTributadaPresumidoAgroIndustria = "Crédito vinculado à receita não tributada no mercado interno – Outros Créditos Presumidos";
        public const string NaoTributadaOutros = "Crédito vinculado à receita não tributada no mercado interno – Outros";
        /// <summary>
        /// The export group has nine entries and ends with other presumed credits, declared after
        /// Outros.
        /// </summary>
        public const string ExportacaoAliquotaBasica = "Crédito vinculado à receita de exportação – Alíquota Básica";
        public const string ExportacaoAliquotaDiferenciada = "Crédito vinculado à receita de exportação – Alíquotas Diferenciadas";
        public const string ExportacaoUnidadeProduto = "Crédito vinculado à receita de exportação – Alíquota por Unidade de Produto";
        public const string ExportacaoEstoqueAbertura = "Crédito vinculado à receita de exportação – Estoque de Abertura";
        public const string ExportacaoEmbalagemRevenda = "Crédito vinculado à receita de exportação – Aquisição Embalagens para revenda";
        public const string ExportacaoPresumido = "Crédito vinculado à receita de exportação – Presumido da Agroindústria";
        public const string ExportacaoImportacao = "Crédito vinculado à receita de exportação – Importação";
        public const string ExportacaoOutros = "Crédito vinculado à receita de exportação – Outros";
        public const string ExportacaoOutrosCreditosPresumidos = "Crédito vinculado à receita de exportação – Outros Créditos Presumidos";
        #endregion

        #region Obberel.DI
        /// <summary>
        /// Recreates the whole list on each raise of OnBeforeLoadValues, pairing every enum member
        /// with the constant of the same name. In the non-taxed group,
        /// NaoTributadaPresumidoAgroIndustria comes before NaoTributadaImportacao, the reverse of
        /// the order in which the constants are declared. Any new enum member must be added both as
        /// a constant and as an entry here.
        /// </summary>
        private void TipoCredito_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new TipoCredito() { ID = TipoCreditoEnum.None, Description = None},
                new TipoCredito() { ID = TipoCreditoEnum.InternoAliquotaBasica, Description = InternoAliquotaBasica},
                new TipoCredito() { ID = TipoCreditoEnum.InternoAliquotaDiferenciada, Description = InternoAliquotaDiferenciada},
                new TipoCredito() { ID = TipoCreditoEnum.InternoUnidadeProduto, Description = InternoUnidadeProduto},
                new TipoCredito() { ID = TipoCreditoEnum.InternoEstoqueAbertura, Description = InternoEstoqueAbertura},
                new TipoCredito() { ID = TipoCreditoEnum.InternoEmbalagemRevenda, Description = InternoEmbalagemRevenda},
                new TipoCredito() { ID = TipoCreditoEnum.InternoPresumido, Description = InternoPresumido},
                new TipoCredito() { ID = TipoCreditoEnum.InternoOutrosCreditosPresumido, Description = InternoOutrosCreditosPresumido},
                new TipoCredito() { ID = TipoCreditoEnum.InternoImportatacao, Description = InternoImportatacao},
                new TipoCredito() { ID = TipoCreditoEnum.InternoAtividadeImobiliaria, Description = InternoAtividadeImobiliaria},
                new TipoCredito() { ID = TipoCreditoEnum.InternoOutros, Description = InternoOutros},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaAliquotaBasica, Description = NaoTributadaAliquotaBasica},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaAliquotaDiferenciada, Description = NaoTributadaAliquotaDiferenciada},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaUnidadeProduto, Description = NaoTributadaUnidadeProduto},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaEstoqueAbertura, Description = NaoTributadaEstoqueAbertura},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaEmbalagemRevenda, Description = NaoTributadaEmbalagemRevenda},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaPresumido, Description = NaoTributadaPresumido},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaPresumidoAgroIndustria, Description = NaoTributadaPresumidoAgroIndustria},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaImportacao, Description = NaoTributadaImportacao},
                new TipoCredito() { ID = TipoCreditoEnum.NaoTributadaOutros, Description = NaoTributadaOutros},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoAliquotaBasica, Description = ExportacaoAliquotaBasica},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoAliquotaDiferenciada, Description = ExportacaoAliquotaDiferenciada},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoUnidadeProduto, Description = ExportacaoUnidadeProduto},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoEstoqueAbertura, Description = ExportacaoEstoqueAbertura},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoEmbalagemRevenda, Description = ExportacaoEmbalagemRevenda},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoPresumido, Description = ExportacaoPresumido},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoImportacao, Description = ExportacaoImportacao},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoOutros, Description = ExportacaoOutros},
                new TipoCredito() { ID = TipoCreditoEnum.ExportacaoOutrosCreditosPresumidos, Description = ExportacaoOutrosCreditosPresumidos}
            };
        }
        #endregion

    }
}
