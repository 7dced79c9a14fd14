using Obberel.DI;

using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoCredito : TableAdapterDomain<TipoCreditoEnum>
    {
        public TipoCredito() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoCredito_OnBeforeLoadValues;
        }

        #region Obberel.DI
        public struct Definition
        {
            public static readonly string TableName = "TipoCredito";
        }
        #endregion

        #region Campos de textos
        public const string None = "Não Definido";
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
        public const string NaoTributadaAliquotaBasica = "Crédito vinculado à receita não tributada no mercado interno – Alíquota Básica";
        public const string NaoTributadaAliquotaDiferenciada = "Crédito vinculado à receita não tributada no mercado interno – Alíquotas Diferenciadas";
        public const string NaoTributadaUnidadeProduto = "Crédito vinculado à receita não tributada no mercado interno – Alíquota por Unidade de Produto";
        public const string NaoTributadaEstoqueAbertura = "Crédito vinculado à receita não tributada no mercado interno – Estoque de Abertura";
        public const string NaoTributadaEmbalagemRevenda = "Crédito vinculado à receita não tributada no mercado interno – Aquisição Embalagens para revenda";
        public const string NaoTributadaPresumido = "Crédito vinculado à receita não tributada no mercado interno – Presumido da Agroindústria";
        public const string NaoTributadaImportacao = "Crédito vinculado à receita não tributada no mercado interno – Importação";
        public const string NaoTributadaPresumidoAgroIndustria = "Crédito vinculado à receita não tributada no mercado interno – Outros Créditos Presumidos";
        public const string NaoTributadaOutros = "Crédito vinculado à receita não tributada no mercado interno – Outros";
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
        private void TipoCredito_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new TipoCredito() { ID = (int) TipoCreditoEnum.None, Description = None},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoAliquotaBasica, Description = InternoAliquotaBasica},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoAliquotaDiferenciada, Description = InternoAliquotaDiferenciada},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoUnidadeProduto, Description = InternoUnidadeProduto},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoEstoqueAbertura, Description = InternoEstoqueAbertura},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoEmbalagemRevenda, Description = InternoEmbalagemRevenda},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoPresumido, Description = InternoPresumido},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoOutrosCreditosPresumido, Description = InternoOutrosCreditosPresumido},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoImportatacao, Description = InternoImportatacao},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoAtividadeImobiliaria, Description = InternoAtividadeImobiliaria},
                new TipoCredito() { ID = (int) TipoCreditoEnum.InternoOutros, Description = InternoOutros},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaAliquotaBasica, Description = NaoTributadaAliquotaBasica},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaAliquotaDiferenciada, Description = NaoTributadaAliquotaDiferenciada},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaUnidadeProduto, Description = NaoTributadaUnidadeProduto},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaEstoqueAbertura, Description = NaoTributadaEstoqueAbertura},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaEmbalagemRevenda, Description = NaoTributadaEmbalagemRevenda},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaPresumido, Description = NaoTributadaPresumido},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaPresumidoAgroIndustria, Description = NaoTributadaPresumidoAgroIndustria},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaImportacao, Description = NaoTributadaImportacao},
                new TipoCredito() { ID = (int) TipoCreditoEnum.NaoTributadaOutros, Description = NaoTributadaOutros},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoAliquotaBasica, Description = ExportacaoAliquotaBasica},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoAliquotaDiferenciada, Description = ExportacaoAliquotaDiferenciada},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoUnidadeProduto, Description = ExportacaoUnidadeProduto},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoEstoqueAbertura, Description = ExportacaoEstoqueAbertura},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoEmbalagemRevenda, Description = ExportacaoEmbalagemRevenda},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoPresumido, Description = ExportacaoPresumido},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoImportacao, Description = ExportacaoImportacao},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoOutros, Description = ExportacaoOutros},
                new TipoCredito() { ID = (int) TipoCreditoEnum.ExportacaoOutrosCreditosPresumidos, Description = ExportacaoOutrosCreditosPresumidos}
            };
        }
        #endregion

    }
}
