/*
 * Carries the mutable state of one FCI calculation: the file and item being processed, the FCI
 * configuration, item and product-structure objects, and decimal results filled in along the way.
 * FciQueryService reads its item code, purchase and sales date windows, CFOP lists, expense
 * settings and customs-value flag from ArquivoFciItem and ConfiguracaoFCI.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using Obberel.DI.B1;
using Obberel.DI.B1.ProductTrees;
using Obberel.DI.B1.Itens;

namespace GaldeZa.DI.FCI
{
    public class ParametrosFCIService
    {
        public ArquivoFci ArquivoFci { get; set; }

        public ArquivoFciItem ArquivoFciItem { get; set; }

        public ConfiguracaoFCI ConfiguracaoFCI { get; set; }

        public string ItemCode { get; set; }

        public Item ItemPai { get; set; }

        public Item ItemFilho { get; set; }

        public ProductTree EstruturaDoItem { get; set; }

        public ProductTree EstruturaDoItemFilho { get; set; }

        public string DepositoDaEstruturaDoItem { get; set; }

        public string CompanyDb { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Collections start empty on construction; after Clone they are shared rather than copied.
        /// </summary>
        public List<Item> ItensEstruturados = new List<Item>();

        public List<Item> EstruturaItensEstrangeiros = new List<Item>();

        public Dictionary<ProductTreeLine, decimal> ItensSubEstruturas = new Dictionary<ProductTreeLine, decimal>();

        public Dictionary<string, string> ItemECodigoRoteiro = new Dictionary<string, string>();

        /// <summary>
        /// A plain field, so a new instance holds the default pair with a null key and a value of
        /// 0.
        /// </summary>
        public KeyValuePair<ProductTreeLine, decimal> ItemSubEstrutura;

        public decimal TotalSaida { get; set; }

        public decimal QuantidadeVendidaDoItem { get; set; }

        public decimal ValorImportacao { get; set; }

        public decimal ValorMedioSaidas { get; set; }

        public decimal QuantidadeAquisicao { get; set; }

        public decimal ValorParcelaImportada { get; set; }

        public decimal QuantidadeComponentesProducao { get; set; }

        public const string ConteudoImportacaoNacional = "0";

        public const string ConteudoImportacaoSuperior40porcento = "3";

        public const string ConteudoImporacaoInferior40 = "5";

        public const string ConteudoImportacaoSuperior70 = "8";

        public decimal CustoDoItem { get; set; }

        public decimal PrecoMedio { get; set; }

        public decimal ValorMedioEntrada { get; set; }

        public decimal ValorPardelaUsandoMedia { get; set; }

        public decimal PercentualFonte { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow: value properties are copied, but the lists, dictionaries and
        /// referenced objects stay shared, so adding to ItensEstruturados in a clone also changes
        /// the original.
        /// </summary>
        public ParametrosFCIService Clone()
        {
            return MemberwiseClone() as ParametrosFCIService;
        }
    }
}
