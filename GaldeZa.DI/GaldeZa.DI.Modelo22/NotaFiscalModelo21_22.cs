using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.NotaModelo22;

namespace GaldeZa.DI.Modelo22
{
    /// <summary>Uma nota fiscal modelo 21 (comunicação) ou 22 (telecomunicação) de saída, como NotaModelo22Servicos a lê dos movimentos ou das
    /// notas do SAP; para imprimir, gerar o PDF ou mandar por e-mail leva também o prestador (a entidade), o tomador e as configurações.</summary>
    public class NotaFiscalModelo21_22
    {
        public int DocEntry { get; set; }
        public int Entidade { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string Model { get; set; }
        public int ObjType { get; set; }
        public string SeriesStr { get; set; }
        public DateTime DocLanc { get; set; }
        public DateTime DocDate { get; set; }
        public int Serial { get; set; }
        public string TerminalTelefonico { get; set; }
        public string TerminalTelefonicoPrincipal { get; set; }
        public string ChaveDeAcesso { get; set; }
        public int TipoDeUtilizacao { get; set; }
        public string TipoCliente { get; set; }
        public string Situacao { get; set; }
        public string NumeroFiscalEletronico { get; set; }
        public DateTime DataCompetencia { get; set; }
        public decimal ValorTotalFaturaComercial { get; set; }
        public bool NotaValidaParaFiltroPorCaracteristica { get; set; }
        public bool NotaPossuiItemValidoEItemInvalidoParaFiltroPorCaracteristica { get; set; }
        public List<string> ItensCodesDeLinhasValidasParaFiltroCaracteristicas { get; set; }
        public Entidade Prestador { get; set; }
        public Tomador Tomador { get; set; }
        public NotaModelo22Config Configuracoes { get; set; }
    }
}
